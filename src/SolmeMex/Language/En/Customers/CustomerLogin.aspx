<%@ Page Title="Login" Language="C#" MasterPageFile="~/Language/En/Site.Master" AutoEventWireup="true" CodeBehind="CustomerLogin.aspx.cs" Inherits="NorsaLor.Language.En.Customers.CustomerLogin" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h1>Login</h1>
    <p><asp:TextBox ID="TxtUserName" runat="server" placeholder="Username"></asp:TextBox></p>
    <p><asp:TextBox ID="TxtPassword" runat="server" TextMode="Password" placeholder="Password"></asp:TextBox></p>
    <p><asp:CheckBox ID="Ch_remember" runat="server" Text="Remember me" /></p>
    <p><asp:LinkButton ID="Btn_Login" runat="server" OnClick="Btn_Login_Click1">Login</asp:LinkButton></p>
    <asp:HiddenField ID="HF_ID" runat="server" />
    <asp:HiddenField ID="HF_SecurityStamp" runat="server" />
    <p>No account yet? <a href="/Language/En/Customers/CustomerRegister">Register</a> or
        <asp:LinkButton ID="Btn_Guest" runat="server" OnClick="LoginGuest_Click" CausesValidation="false">continue as a guest</asp:LinkButton></p>
</asp:Content>
