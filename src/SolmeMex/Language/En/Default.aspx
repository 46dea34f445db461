<%@ Page Language="C#" MasterPageFile="~/Language/En/MasterPage/Home.Master" AutoEventWireup="true" CodeBehind="Default.aspx.cs" Inherits="SolmeMex.Language.En.Default" %>
<%@ Register Src="~/UserControl/AboutArea.ascx" TagPrefix="uc" TagName="AboutArea" %>
<%@ Register Src="~/UserControl/AreaWrapper.ascx" TagPrefix="uc" TagName="AreaWrapper" %>
<%@ Register Src="~/UserControl/BlogArea.ascx" TagPrefix="uc" TagName="BlogArea" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <uc:AboutArea runat="server" />
    <uc:AreaWrapper runat="server" />
    <uc:BlogArea runat="server" />
</asp:Content>
