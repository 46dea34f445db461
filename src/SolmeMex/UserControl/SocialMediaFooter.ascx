<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="SocialMediaFooter.ascx.cs" Inherits="SolmeMex.UserControl.SocialMediaFooter" %>
<ul class="social">
<asp:Repeater ID="Repeater_SocialMedia" runat="server"><ItemTemplate><li><a href='<%# Eval("SocialURL") %>' target="_blank"><img src='<%# Common.GeneralUtilities.AppSettings("SocialMedia") + Eval("SocialIcon") %>' alt='<%# Eval("SocialName") %>' /></a></li></ItemTemplate></asp:Repeater>
</ul>
