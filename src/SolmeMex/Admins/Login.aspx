<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Login.aspx.cs" Inherits="SolmeMex.Admins.Login" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Back office login</title>
    <link id="style_components" runat="server" rel="stylesheet" href="~/Admins/Styles/components.css" />
    <script>function MessageShow(m) { alert(m); }</script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:Panel ID="Panel_login" runat="server" DefaultButton="BtnLogin">
            <h1>Login</h1>
            <p><asp:TextBox ID="TxtUsername" runat="server" placeholder="Username"></asp:TextBox>
                <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="TxtUsername" ErrorMessage="Enter the username" ValidationGroup="Login"></asp:RequiredFieldValidator></p>
            <p><asp:TextBox ID="TxtPassword" runat="server" TextMode="Password" placeholder="Password"></asp:TextBox>
                <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="TxtPassword" ErrorMessage="Enter the password" ValidationGroup="Login"></asp:RequiredFieldValidator></p>
            <p><asp:CheckBox ID="Ch_remember" runat="server" Text="Remember me" /></p>
            <p><asp:Button ID="BtnLogin" runat="server" Text="Login" OnClick="BtnLogin_Click" ValidationGroup="Login" /></p>
        </asp:Panel>
        <asp:Panel ID="Panel_Reset" runat="server" Visible="false" DefaultButton="BtnResetPass">
            <h1>Set a new password</h1>
            <p><asp:TextBox ID="TxtPasswordReset" runat="server" TextMode="Password" placeholder="New password"></asp:TextBox></p>
            <p><asp:TextBox ID="TxtConfirmPassword" runat="server" TextMode="Password" placeholder="Confirm password"></asp:TextBox></p>
            <p><asp:Button ID="BtnResetPass" runat="server" Text="Save" OnClick="BtnResetPass_Click" /></p>
            <asp:HiddenField ID="HF_ID" runat="server" />
        </asp:Panel>
    </form>
</body>
</html>
