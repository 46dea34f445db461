<%@ Page Title="Dashboard" Language="C#" MasterPageFile="~/Admins/AdminMaster.Master" AutoEventWireup="true" CodeBehind="Default.aspx.cs" Inherits="SolmeMex.Admins.Default" %>
<asp:Content ContentPlaceHolderID="Content_Title" runat="server">Dashboard</asp:Content>
<asp:Content ContentPlaceHolderID="Content_Main" runat="server"><p>Welcome to the back office.</p></asp:Content>
