<%@ Page Title="My account" Language="C#" MasterPageFile="~/Language/En/Site.Master" AutoEventWireup="true" CodeBehind="MyAccount.aspx.cs" Inherits="SolmeMex.Language.En.Customers.MyAccount" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h1>Welcome <asp:Label ID="LblProfileName" runat="server"></asp:Label></h1>
    <h2>My orders</h2>
    <table class="orders">
        <tr><th>Order</th><th>Items</th><th>Total</th><th></th></tr>
        <asp:Repeater ID="Repeater_Items" runat="server">
            <ItemTemplate>
                <tr><td>#<%# Eval("OrderUID") %></td><td><%# Eval("ItemsCount") %></td><td><%# Eval("OrderTotal", "{0:0.00}") %></td>
                    <td><a href='OrderDetails.aspx?OrderCustID=<%# Eval("OrderGuidInt") %>'>Details</a></td></tr>
            </ItemTemplate>
        </asp:Repeater>
    </table>
    <h2>My profile</h2>
    <p><asp:TextBox ID="TxtFirstName" runat="server" placeholder="First name"></asp:TextBox>
        <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="TxtFirstName" ErrorMessage="Enter the first name" ValidationGroup="Account"></asp:RequiredFieldValidator></p>
    <p><asp:TextBox ID="TxtLastName" runat="server" placeholder="Last name"></asp:TextBox>
        <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="TxtLastName" ErrorMessage="Enter the last name" ValidationGroup="Account"></asp:RequiredFieldValidator></p>
    <p><asp:TextBox ID="TxtUname" runat="server" placeholder="Username"></asp:TextBox>
        <asp:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="TxtUname" ErrorMessage="Enter the username" ValidationGroup="Account"></asp:RequiredFieldValidator></p>
    <p><asp:TextBox ID="TxtEmail" runat="server" placeholder="E-mail"></asp:TextBox>
        <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="TxtEmail" ErrorMessage="Enter the e-mail" ValidationGroup="Account"></asp:RequiredFieldValidator></p>
    <p><asp:LinkButton ID="Btn_Save" runat="server" OnClick="Btn_Save_Click" ValidationGroup="Account">Save</asp:LinkButton></p>
    <h2>Change my password</h2>
    <p><asp:TextBox ID="TxtPass" runat="server" TextMode="Password" placeholder="New password"></asp:TextBox>
        <asp:LinkButton ID="BtnChangePass" runat="server" OnClick="BtnChangePass_Click" ValidationGroup="Account">Change password</asp:LinkButton></p>
    <asp:HiddenField ID="HF_SecurityStamp" runat="server" />
    <p><a href="/Language/En/Customers/Logout">Logout</a></p>
</asp:Content>
