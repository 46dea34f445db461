<%@ Page Title="Register" Language="C#" MasterPageFile="~/Language/En/Site.Master" AutoEventWireup="true" CodeBehind="CustomerRegister.aspx.cs" Inherits="NorsaLor.Language.En.Customers.CustomerRegister" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h1>Create an account</h1>
    <p><asp:TextBox ID="TxtFirstName" runat="server" placeholder="First name"></asp:TextBox>
        <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="TxtFirstName" ErrorMessage="Enter the first name" ValidationGroup="Register"></asp:RequiredFieldValidator></p>
    <p><asp:TextBox ID="TxtLastName" runat="server" placeholder="Last name"></asp:TextBox>
        <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="TxtLastName" ErrorMessage="Enter the last name" ValidationGroup="Register"></asp:RequiredFieldValidator></p>
    <p><asp:TextBox ID="TxtEmail" runat="server" placeholder="E-mail"></asp:TextBox>
        <asp:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="TxtEmail" ErrorMessage="Enter the e-mail" ValidationGroup="Register"></asp:RequiredFieldValidator>
        <asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="TxtEmail" ErrorMessage="Enter a valid e-mail" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" ValidationGroup="Register"></asp:RegularExpressionValidator></p>
    <p><asp:TextBox ID="TxtUname" runat="server" placeholder="Username"></asp:TextBox>
        <asp:RequiredFieldValidator ID="RequiredFieldValidator5" runat="server" ControlToValidate="TxtUname" ErrorMessage="Enter the username" ValidationGroup="Register"></asp:RequiredFieldValidator></p>
    <p><asp:TextBox ID="TxtPass" runat="server" TextMode="Password" placeholder="Password"></asp:TextBox>
        <asp:RequiredFieldValidator ID="RequiredFieldValidator_Pass" runat="server" ControlToValidate="TxtPass" ErrorMessage="Enter the password" ValidationGroup="Register"></asp:RequiredFieldValidator></p>
    <asp:HiddenField ID="HF_ID" runat="server" />
    <asp:HiddenField ID="HF_SecurityStamp" runat="server" />
    <p><asp:LinkButton ID="Btn_Save" runat="server" OnClick="Btn_Save_Click1" ValidationGroup="Register">Save</asp:LinkButton></p>
    <p>Already registered? <a href="/Language/En/Customers/CustomerLogin">Login</a></p>
</asp:Content>
