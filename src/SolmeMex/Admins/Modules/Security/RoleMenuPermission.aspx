<%@ Page Title="Role permissions" Language="C#" MasterPageFile="~/Admins/SecurityMaster.Master" AutoEventWireup="true" CodeBehind="RoleMenuPermission.aspx.cs" Inherits="SolmeMex.Admins.Modules.Security.RoleMenuPermission" %>
<%@ Register Src="~/Admins/Usercontrols/Security/SecurityMenu.ascx" TagPrefix="uc" TagName="SecurityMenu" %>
<asp:Content ContentPlaceHolderID="Content_Title" runat="server">Role permissions</asp:Content>
<asp:Content ContentPlaceHolderID="Content_MapPath" runat="server"><uc:SecurityMenu ID="SecurityMenu" runat="server" /></asp:Content>
<asp:Content ContentPlaceHolderID="Content_Main" runat="server">
    <%-- Mono registers ScriptManager.RegisterStartupScript's message only when the page has a ScriptManager --%>
    <asp:ScriptManager ID="ScriptManager1" runat="server" EnablePartialRendering="false" />
    <p><asp:Label ID="Lbl_DdlRoles" runat="server" AssociatedControlID="DdlRoles" Text="Role" />
        <asp:DropDownList ID="DdlRoles" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DdlRoles_SelectedIndexChanged" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="DdlRoles" ErrorMessage="Choose a role" /></p>
    <p><asp:Label ID="Lbl_Tree" runat="server" Text="Menu entries" /></p>
    <asp:TreeView ID="TreeView1" runat="server" ShowCheckBoxes="All" ExpandDepth="FullyExpand" />
    <p><asp:LinkButton ID="BtnSubmit" runat="server" OnClick="BtnSubmit_Click"><asp:Label ID="Lbl_BtnSubmit" runat="server" Text="Save" /></asp:LinkButton></p>
</asp:Content>
