<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="LogoFooter.ascx.cs" Inherits="SolmeMex.UserControl.LogoFooter" %>
<div class="footer-about">
<asp:Repeater ID="Reppeater_AboutUSFooter" runat="server"><ItemTemplate><%# Eval("Wpm_Content") %></ItemTemplate></asp:Repeater>
</div>
