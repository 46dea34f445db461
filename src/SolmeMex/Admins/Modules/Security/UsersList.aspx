<%@ Page Title="Users" Language="C#" MasterPageFile="~/Admins/SecurityMaster.Master" AutoEventWireup="true" CodeBehind="UsersList.aspx.cs" Inherits="SolmeMex.Admins.Modules.Security.UsersList" %>
<%@ Register Src="~/Admins/Usercontrols/Security/SecurityMenu.ascx" TagPrefix="uc" TagName="SecurityMenu" %>
<asp:Content ContentPlaceHolderID="Content_Title" runat="server">Users</asp:Content>
<asp:Content ContentPlaceHolderID="Content_Toolbar" runat="server"><a href="UsersAddEdit.aspx">New user</a></asp:Content>
<asp:Content ContentPlaceHolderID="Content_MapPath" runat="server"><uc:SecurityMenu ID="SecurityMenu" runat="server" /></asp:Content>
<asp:Content ContentPlaceHolderID="Content_Main" runat="server">
    <table class="list">
        <tr><th>#</th><th>Name</th><th>Username</th><th>Active</th><th>Admin</th><th></th></tr>
        <asp:Repeater ID="Repeater_UsersList" runat="server">
            <ItemTemplate>
                <tr><td><%# Eval("Id") %></td><td><%# Eval("UserFullName") %></td><td><%# Eval("Username") %></td><td><%# Eval("Active") %></td><td><%# Eval("IsAdmin") %></td>
                    <td><a href="UsersAddEdit.aspx?id=<%# Eval("Id") %>">Edit</a></td></tr>
            </ItemTemplate>
        </asp:Repeater>
    </table>
</asp:Content>
