<%@ Page Title="User" Language="C#" MasterPageFile="~/Admins/SecurityMaster.Master" AutoEventWireup="true" CodeBehind="UsersAddEdit.aspx.cs" Inherits="SolmeMex.Admins.Modules.Security.UsersAddEdit" %>
<%@ Register Src="~/Admins/Usercontrols/Security/SecurityMenu.ascx" TagPrefix="uc" TagName="SecurityMenu" %>
<asp:Content ContentPlaceHolderID="Content_Title" runat="server">User</asp:Content>
<asp:Content ContentPlaceHolderID="Content_MapPath" runat="server"><uc:SecurityMenu ID="SecurityMenu" runat="server" /></asp:Content>
<asp:Content ContentPlaceHolderID="Content_Main" runat="server">
    <p><asp:Label ID="lblFirstNameL1" runat="server" AssociatedControlID="TxtFirstNameL1" Text="First name" /> <asp:TextBox ID="TxtFirstNameL1" runat="server" /></p>
    <p><asp:Label ID="lblLastNameL1" runat="server" AssociatedControlID="TxtLastNameL1" Text="Last name" /> <asp:TextBox ID="TxtLastNameL1" runat="server" /></p>
    <p><asp:Label ID="lblEmail" runat="server" AssociatedControlID="TxtEmail" Text="E-mail" /> <asp:TextBox ID="TxtEmail" runat="server" /></p>
    <p><asp:Label ID="lblUserName" runat="server" AssociatedControlID="TxtUserName" Text="Username" /> <asp:TextBox ID="TxtUserName" runat="server" /></p>
    <p><asp:Label ID="lblIsActive" runat="server" AssociatedControlID="DdlIsActive" Text="Active" />
        <asp:DropDownList ID="DdlIsActive" runat="server"><asp:ListItem Value="True">Yes</asp:ListItem><asp:ListItem Value="False">No</asp:ListItem></asp:DropDownList></p>
    <p><asp:Label ID="lblIsAdmin" runat="server" AssociatedControlID="DdlIsAdmin" Text="Administrator" />
        <asp:DropDownList ID="DdlIsAdmin" runat="server"><asp:ListItem Value="True">Yes</asp:ListItem><asp:ListItem Value="False">No</asp:ListItem></asp:DropDownList></p>
    <p><asp:Label ID="lblChangePassNextLogin" runat="server" AssociatedControlID="DdlChangePassNextLogin" Text="Change password at next login" />
        <asp:DropDownList ID="DdlChangePassNextLogin" runat="server"><asp:ListItem Value="True">Yes</asp:ListItem><asp:ListItem Value="False">No</asp:ListItem></asp:DropDownList></p>
    <p><asp:LinkButton ID="Btn_ChangePass" runat="server" OnClick="Btn_ChangePass_Click" CausesValidation="false">Change password</asp:LinkButton></p>
    <asp:Panel ID="Panel_Password" runat="server">
        <p><asp:Label ID="lblPassword" runat="server" AssociatedControlID="TxtPassword" Text="Password" /> <asp:TextBox ID="TxtPassword" runat="server" TextMode="Password" /></p>
        <p><asp:Label ID="lblConfirmPassword" runat="server" AssociatedControlID="TxtConfirmPassword" Text="Confirm password" /> <asp:TextBox ID="TxtConfirmPassword" runat="server" TextMode="Password" /></p>
    </asp:Panel>
    <p><asp:Button ID="BtnSubmit" runat="server" Text="Save" OnClick="BtnSubmit_Click" /> <asp:HyperLink ID="BtnCancel" runat="server" NavigateUrl="UsersList.aspx">Cancel</asp:HyperLink></p>
    <asp:HiddenField ID="HF_UserID" runat="server" /><asp:HiddenField ID="HF_SecurityStamp" runat="server" />
</asp:Content>
