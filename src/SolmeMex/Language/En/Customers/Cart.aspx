<%@ Page Title="Shopping cart" Language="C#" MasterPageFile="~/Language/En/Site.Master" AutoEventWireup="true" CodeBehind="Cart.aspx.cs" Inherits="SolmeMex.Language.En.Customers.Cart" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h1>Shopping cart</h1>
    <table class="cart">
        <tr><th>Product</th><th>Price</th><th>Quantity</th><th>Offer</th><th></th></tr>
        <asp:Repeater ID="Repeater_Items" runat="server" OnItemCommand="Repeater_Items_ItemCommand1">
            <ItemTemplate>
                <tr>
                    <td><a href='/Language/En/ProductDetails/<%# Eval("ProductId") %>/<%# Common.GeneralUtilities.GetUniqueName((string)Eval("productName")) %>'><%# Eval("productName") %></a></td>
                    <td><%# Eval("Price", "{0:0.00}") %></td>
                    <td><asp:HiddenField ID="HF_CartID" runat="server" Value='<%# Eval("CartItemUID") %>' />
                        <asp:TextBox ID="Txt_Qty" runat="server" Text='<%# Eval("Quantity") %>'></asp:TextBox></td>
                    <td class="offer"><%# (bool)Eval("BuyNGetNFree") ? "1 free" : "" %></td>
                    <td><asp:LinkButton ID="Btn_Remove" runat="server" CommandName="delete" CommandArgument='<%# Eval("CartItemUID") %>' CausesValidation="false">Remove</asp:LinkButton></td>
                </tr>
            </ItemTemplate>
        </asp:Repeater>
    </table>
    <p><asp:LinkButton ID="BtnUpdateCart" runat="server" OnClick="BtnUpdateCart_Click1" CausesValidation="false">Update cart</asp:LinkButton></p>
    <p>Sub total: <asp:Label ID="LblSubTotal" runat="server"></asp:Label></p>
    <p>Discount: <asp:Label ID="LblDiscount" runat="server"></asp:Label></p>
    <p>Total: <asp:Label ID="LblTotal" runat="server"></asp:Label></p>
    <p><a href="/Language/En/Customers/Checkout">Checkout</a></p>
</asp:Content>
