<%@ Page Title="Payment" Language="C#" MasterPageFile="~/Language/En/Site.Master" AutoEventWireup="true" CodeBehind="PaymentMessage.aspx.cs" Inherits="NorsaLor.Language.En.Customers.PaymentMessage" %>
<asp:Content ContentPlaceHolderID="head" runat="server"><meta http-equiv="refresh" content="10;url=/Language/En/Customers/MyAccount" /></asp:Content>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h1 class="payment-message"><%: Request.QueryString["msg"] %></h1>
    <p><a class="order-link" href='<%: Request.QueryString["url"] + (Request.QueryString["n"] == null ? "" : "&n=" + Request.QueryString["n"]) %>'>See your order</a> or <a href="/Language/En/Customers/MyAccount">go to my account</a>.</p>
</asp:Content>
