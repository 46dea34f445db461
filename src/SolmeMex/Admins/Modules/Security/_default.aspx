<%@ Page Title="Security" Language="C#" MasterPageFile="~/Admins/SecurityMaster.Master" AutoEventWireup="true" CodeBehind="_default.aspx.cs" Inherits="SolmeMex.Admins.Modules.Security._default" %>
<%@ Register Src="~/Admins/Usercontrols/Security/SecurityMenu.ascx" TagPrefix="uc" TagName="SecurityMenu" %>
<asp:Content ContentPlaceHolderID="Content_Title" runat="server">Security</asp:Content>
<asp:Content ContentPlaceHolderID="Content_Main" runat="server"><uc:SecurityMenu ID="SecurityMenu" runat="server" /></asp:Content>
