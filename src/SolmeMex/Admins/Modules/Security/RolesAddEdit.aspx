<%@ Page Title="Role" Language="C#" MasterPageFile="~/Admins/SecurityMaster.Master" AutoEventWireup="true" CodeBehind="RolesAddEdit.aspx.cs" Inherits="SolmeMex.Admins.Modules.Security.RolesAddEdit" %>
<%@ Register Src="~/Admins/Usercontrols/Security/SecurityMenu.ascx" TagPrefix="uc" TagName="SecurityMenu" %>
<asp:Content ContentPlaceHolderID="Content_Title" runat="server">Role</asp:Content>
<asp:Content ContentPlaceHolderID="Content_MapPath" runat="server"><uc:SecurityMenu ID="SecurityMenu" runat="server" /></asp:Content>
<asp:Content ContentPlaceHolderID="Content_Main" runat="server">
    <p><asp:Label ID="lblRoleName" runat="server" AssociatedControlID="TxtRoleName" Text="Role name" /> <asp:TextBox ID="TxtRoleName" runat="server" /></p>
    <p><asp:Button ID="BtnSubmit" runat="server" Text="Save" OnClick="BtnSubmit_Click" /> <asp:HyperLink ID="BtnCancel" runat="server" NavigateUrl="RolesList.aspx">Cancel</asp:HyperLink></p>
    <asp:HiddenField ID="HF_RoleID" runat="server" /><asp:HiddenField ID="HF_SecurityStamp" runat="server" />
</asp:Content>
