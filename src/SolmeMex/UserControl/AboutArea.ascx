<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="AboutArea.ascx.cs" Inherits="NorsaLor.UserControl.AboutArea" %>
<asp:Repeater ID="Repeater_AboutArea" runat="server"><ItemTemplate><div class="about-area"><h2><%# Eval("Wpm_PageTitle") %></h2><%# Eval("Wpm_Content") %></div></ItemTemplate></asp:Repeater>
