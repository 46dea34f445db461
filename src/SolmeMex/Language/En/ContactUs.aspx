<%@ Page Title="Contact Us" Language="C#" MasterPageFile="~/Language/En/Site.Master" AutoEventWireup="true" CodeBehind="ContactUs.aspx.cs" Inherits="SolmeMex.Language.En.ContactUs" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Repeater ID="Repeater_HeaderWord" runat="server"><ItemTemplate><h1><%# Eval("Wpm_PageTitle") %></h1></ItemTemplate></asp:Repeater>
    <div class="contact-content"><%= ContactusContent %></div>
    <asp:Repeater ID="Repeater_Contact_Map" runat="server"><ItemTemplate><div class="contact-map"><%# Eval("Wpm_Content") %></div></ItemTemplate></asp:Repeater>
    <p><asp:TextBox ID="txtname" runat="server" placeholder="Name"></asp:TextBox>
        <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtname" ErrorMessage="Enter your name" ValidationGroup="Contact"></asp:RequiredFieldValidator>
        <asp:Label ID="txtusrerror" runat="server"></asp:Label></p>
    <p><asp:TextBox ID="txtMobile" runat="server" placeholder="Mobile"></asp:TextBox>
        <asp:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="txtMobile" ErrorMessage="Enter your mobile" ValidationGroup="Contact"></asp:RequiredFieldValidator></p>
    <p><asp:TextBox ID="txtmail" runat="server" placeholder="E-mail"></asp:TextBox>
        <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txtmail" ErrorMessage="Enter your e-mail" ValidationGroup="Contact"></asp:RequiredFieldValidator>
        <asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="txtmail" ErrorMessage="Enter a valid e-mail" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" ValidationGroup="Contact"></asp:RegularExpressionValidator></p>
    <p><asp:TextBox ID="txtCompanyName" runat="server" placeholder="Company"></asp:TextBox></p>
    <p><asp:TextBox ID="txtRequirement" runat="server" TextMode="MultiLine" placeholder="Message"></asp:TextBox></p>
    <asp:HyperLink ID="HL_Ref" runat="server"></asp:HyperLink>
    <p><asp:Image ID="Img_Captcha" runat="server" ImageUrl="~/Language/En/Captcha.aspx" AlternateText="Verification code" />
        <asp:TextBox ID="txtVerificationCode" runat="server" placeholder="Verification code"></asp:TextBox>
        <asp:Label ID="lblCaptchaMessage" runat="server" EnableViewState="false"></asp:Label></p>
    <p><asp:LinkButton ID="Btn_Send" runat="server" OnClick="Btn_Send_Click" ValidationGroup="Contact">Send</asp:LinkButton></p>
</asp:Content>
