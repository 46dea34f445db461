<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="NavbarMenu.ascx.cs" Inherits="SolmeMex.UserControl.NavbarMenu" %>
<ul class="menu">
<li><a href="/Language/En">Home</a></li>
<asp:Repeater ID="Repeater_SubMenu" runat="server"><ItemTemplate><li><a href='<%# Eval("Wpm_HttpURL") %>' target='<%# Eval("Wpm_PageTarget") %>'><%# Eval("Wpm_PageTitleInMenu") %></a></li></ItemTemplate></asp:Repeater>
</ul>
