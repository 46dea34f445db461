<%@ Page Language="C#" MasterPageFile="~/Language/En/Site.Master" AutoEventWireup="true" CodeBehind="InnerPage.aspx.cs" Inherits="SolmeMex.Language.En.InnerPage" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h1><%: PageData.Wpm_PageTitle %></h1>
    <div class="page-content"><%= PageData.Wpm_Content %></div>
</asp:Content>
