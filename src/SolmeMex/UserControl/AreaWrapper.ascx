<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="AreaWrapper.ascx.cs" Inherits="NorsaLor.UserControl.AreaWrapper" %>
<asp:Repeater ID="Repeater_WrapperArea" runat="server"><ItemTemplate><div class="wrapper-area"><h2><%# Eval("Wpm_PageTitle") %></h2><%# Eval("Wpm_Content") %></div></ItemTemplate></asp:Repeater>
