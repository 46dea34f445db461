<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="SecurityMenu.ascx.cs" Inherits="SolmeMex.Admins.Usercontrols.Security.SecurityMenu" %>
<ul class="security-menu">
    <li><a href="/Admins/Modules/Security/UsersList">Users</a></li>
    <li><a href="/Admins/Modules/Security/RolesList">Roles</a></li>
    <li><a href="/Admins/Modules/Security/UserInRole">Users in roles</a></li>
    <li><a href="/Admins/Modules/Security/RoleMenuPermission">Role permissions</a></li>
</ul>
