<%@ Page Title="Order details" Language="C#" MasterPageFile="~/Language/En/Site.Master" AutoEventWireup="true" CodeBehind="OrderDetails.aspx.cs" Inherits="SolmeMex.Language.En.Customers.OrderDetails" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Panel ID="Panel_New" runat="server"><h2>Thank you, your order has been placed.</h2></asp:Panel>
    <h1>Order #<asp:Label ID="orderidlbl" runat="server"></asp:Label></h1>
    <p>Date: <asp:Label ID="lblDate" runat="server"></asp:Label></p>
    <p>Total: <asp:Label ID="totallbl" runat="server"></asp:Label></p>
    <h2>Billing address</h2>
    <p>Name: <asp:Label ID="namelbl" runat="server"></asp:Label></p>
    <p>E-mail: <asp:Label ID="emaillbl" runat="server"></asp:Label></p>
    <p>Mobile: <asp:Label ID="mobilelbl" runat="server"></asp:Label></p>
    <p>Company: <asp:Label ID="companylbl" runat="server"></asp:Label></p>
    <p>Address: <asp:Label ID="addresslbl" runat="server"></asp:Label></p>
    <p>City: <asp:Label ID="citylbl" runat="server"></asp:Label></p>
    <p>State: <asp:Label ID="statelbl" runat="server"></asp:Label></p>
    <p>Country: <asp:Label ID="countrylbl" runat="server"></asp:Label></p>
    <p>Zip code: <asp:Label ID="zipcodelbl" runat="server"></asp:Label></p>
    <p>Fax: <asp:Label ID="faxlbl" runat="server"></asp:Label></p>
    <p>VAT number: <asp:Label ID="LblVatNumber" runat="server"></asp:Label></p>
    <table class="order-items">
        <tr><th></th><th>Product</th><th>Quantity</th><th>Price</th></tr>
        <asp:Repeater ID="Repeater_Items" runat="server">
            <ItemTemplate>
                <tr><td><img src='<%# getPath((string)Eval("PhotoName") ?? "") %>' alt="" width="60" /></td><td><%# Eval("ProductName") %></td>
                    <td><%# Eval("Quantity") %></td><td><%# getPrice((decimal)Eval("Price"), 0, (int)Eval("Quantity")) %></td></tr>
            </ItemTemplate>
        </asp:Repeater>
    </table>
    <p>Sub total: <%= SubTotal %></p>
    <p>Total: <%= Total %></p>
</asp:Content>
