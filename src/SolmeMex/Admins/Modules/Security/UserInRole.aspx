<%@ Page Title="Users in roles" Language="C#" MasterPageFile="~/Admins/SecurityMaster.Master" AutoEventWireup="true" CodeBehind="UserInRole.aspx.cs" Inherits="SolmeMex.Admins.Modules.Security.UserInRole" EnableEventValidation="false" %>
<%@ Register Src="~/Admins/Usercontrols/Security/SecurityMenu.ascx" TagPrefix="uc" TagName="SecurityMenu" %>
<%@ Register Assembly="SolmeMex" Namespace="SolmeMex.Bases" TagPrefix="site" %>
<asp:Content ContentPlaceHolderID="Content_Title" runat="server">Users in roles</asp:Content>
<asp:Content ContentPlaceHolderID="Content_MapPath" runat="server"><uc:SecurityMenu ID="SecurityMenu" runat="server" /></asp:Content>
<asp:Content ContentPlaceHolderID="Content_Main" runat="server">
    <p><asp:Label ID="LblRoles" runat="server" AssociatedControlID="DdlRoles" Text="Role" />
        <asp:DropDownList ID="DdlRoles" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DdlRoles_SelectedIndexChanged" /></p>
    <table>
        <tr><th>Users without a role</th><th></th><th>Users in the role</th></tr>
        <tr><td><site:ClientListBox ID="Lst_All" runat="server" SelectionMode="Multiple" Rows="12" /></td>
            <td><input type="button" value="&gt;" onclick="moveUsers('<%= Lst_All.ClientID %>', '<%= Lst_Selected.ClientID %>')" /><br />
                <input type="button" value="&lt;" onclick="moveUsers('<%= Lst_Selected.ClientID %>', '<%= Lst_All.ClientID %>')" /></td>
            <td><site:ClientListBox ID="Lst_Selected" runat="server" SelectionMode="Multiple" Rows="12" /></td></tr>
    </table>
    <p><asp:Button ID="BtnSubmit" runat="server" Text="Save" OnClick="BtnSubmit_Click" OnClientClick="selectAllUsers()" /></p>
</asp:Content>
<asp:Content ContentPlaceHolderID="Content_Script" runat="server">
    <script>
        function moveUsers(from, to) {
            var a = document.getElementById(from), b = document.getElementById(to);
            for (var i = a.options.length - 1; i >= 0; i--) if (a.options[i].selected) b.appendChild(a.options[i]);
        }
        // only selected options are posted: the role keeps exactly the users listed on the right
        function selectAllUsers() {
            var s = document.getElementById('<%= Lst_Selected.ClientID %>');
            for (var i = 0; i < s.options.length; i++) s.options[i].selected = true;
        }
    </script>
</asp:Content>
