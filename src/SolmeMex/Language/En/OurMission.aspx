<%@ Page Language="C#" MasterPageFile="~/Language/En/Site.Master" AutoEventWireup="true" CodeBehind="OurMission.aspx.cs" Inherits="NorsaLor.Language.En.OurMission" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Repeater ID="Repeater_HeaderWord" runat="server"><ItemTemplate><h1><%# Eval("Wpm_PageTitle") %></h1></ItemTemplate></asp:Repeater>
    <asp:Repeater ID="Repeater_About" runat="server"><ItemTemplate><h1><%# Eval("Wpm_PageTitle") %></h1><div class="content"><%# Eval("Wpm_Content") %></div></ItemTemplate></asp:Repeater>
</asp:Content>
