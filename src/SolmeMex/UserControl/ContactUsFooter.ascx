<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ContactUsFooter.ascx.cs" Inherits="NorsaLor.UserControl.ContactUsFooter" %>
<div class="footer-contact">
    <h4>Quick contact</h4>
    <p><asp:TextBox ID="txtname" runat="server" placeholder="Name"></asp:TextBox>
        <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtname" ErrorMessage="Enter your name" ValidationGroup="FooterContact"></asp:RequiredFieldValidator>
        <asp:Label ID="txtusrerror" runat="server"></asp:Label></p>
    <p><asp:TextBox ID="txtMobile" runat="server" placeholder="Mobile"></asp:TextBox>
        <asp:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="txtMobile" ErrorMessage="Enter your mobile" ValidationGroup="FooterContact"></asp:RequiredFieldValidator></p>
    <p><asp:TextBox ID="txtmail" runat="server" placeholder="E-mail"></asp:TextBox>
        <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txtmail" ErrorMessage="Enter your e-mail" ValidationGroup="FooterContact"></asp:RequiredFieldValidator>
        <asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="txtmail" ErrorMessage="Enter a valid e-mail" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" ValidationGroup="FooterContact"></asp:RegularExpressionValidator></p>
    <p><asp:TextBox ID="txtRequirement" runat="server" TextMode="MultiLine" placeholder="Message"></asp:TextBox></p>
    <asp:HyperLink ID="HL_Ref" runat="server"></asp:HyperLink>
    <p><asp:LinkButton ID="Btn_Send" runat="server" OnClick="Btn_Send_Click" ValidationGroup="FooterContact">Send</asp:LinkButton></p>
</div>
