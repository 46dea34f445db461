<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="MainSlider.ascx.cs" Inherits="SolmeMex.Language.En.UserControls.MainSlider" %>
<div class="slider">
<asp:Repeater ID="Repeater_MainSlider" runat="server">
    <ItemTemplate>
        <div class="slide">
            <img src='<%# Common.GeneralUtilities.AppSettings("HomeSliderMain") + Eval("SlidePhotoName") %>' alt='<%# Eval("SlideTitle") %>' />
            <h2><%# Eval("SlideTitle") %></h2>
            <h3><%# Eval("SlideSubTitle") %></h3>
            <p><%# Eval("SlideDescription") %></p>
            <a href='<%# Eval("SlideURL") %>'><%# Eval("SlideButtonTitle") %></a>
        </div>
    </ItemTemplate>
</asp:Repeater>
</div>
