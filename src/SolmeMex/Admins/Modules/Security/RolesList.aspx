<%@ Page Title="Roles" Language="C#" MasterPageFile="~/Admins/SecurityMaster.Master" AutoEventWireup="true" CodeBehind="RolesList.aspx.cs" Inherits="SolmeMex.Admins.Modules.Security.RolesList" %>
<%@ Register Src="~/Admins/Usercontrols/Security/SecurityMenu.ascx" TagPrefix="uc" TagName="SecurityMenu" %>
<asp:Content ContentPlaceHolderID="Content_Title" runat="server">Roles</asp:Content>
<asp:Content ContentPlaceHolderID="Content_Toolbar" runat="server"><a href="RolesAddEdit.aspx">New role</a></asp:Content>
<asp:Content ContentPlaceHolderID="Content_MapPath" runat="server"><uc:SecurityMenu ID="SecurityMenu" runat="server" /></asp:Content>
<asp:Content ContentPlaceHolderID="Content_Main" runat="server">
    <table class="list">
        <tr><th>#</th><th>Name</th><th></th></tr>
        <asp:Repeater ID="Repeater_RolesList" runat="server" OnItemCommand="Repeater_RolesList_ItemCommand">
            <ItemTemplate>
                <tr><td><%# Eval("Id") %></td><td><%# Eval("Name") %></td>
                    <td><a href="RolesAddEdit.aspx?id=<%# Eval("Id") %>">Edit</a>
                        <asp:LinkButton ID="BtnDelete" runat="server" CommandName="Delete" CommandArgument='<%# Eval("Id") %>' OnClientClick="return confirm('Delete this role?');">Delete</asp:LinkButton></td></tr>
            </ItemTemplate>
        </asp:Repeater>
    </table>
</asp:Content>
