<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="OtherPage.ascx.cs" Inherits="SolmeMex.UserControl.OtherPage" %>
<asp:Repeater ID="Repeater_MenuFooter" runat="server">
    <ItemTemplate>
        <h4><%# Eval("Wpm_PageTitleInMenu") %></h4>
        <ul><asp:Repeater runat="server" DataSource='<%# GetPages((int)Eval("Wpm_PageUID")) %>'><ItemTemplate><li><a href='<%# Eval("Wpm_HttpURL") %>'><%# Eval("Wpm_PageTitleInMenu") %></a></li></ItemTemplate></asp:Repeater></ul>
    </ItemTemplate>
</asp:Repeater>
