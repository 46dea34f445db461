<%@ Page Title="Wishlist" Language="C#" MasterPageFile="~/Language/En/Site.Master" AutoEventWireup="true" CodeBehind="Wishlist.aspx.cs" Inherits="SolmeMex.Language.En.Customers.Wishlist" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h1>Wishlist</h1>
    <table class="wishlist">
        <asp:Repeater ID="Repeater_Items" runat="server" OnItemCommand="Repeater_Items_ItemCommand">
            <ItemTemplate>
                <tr>
                    <td><img src='<%# Common.GeneralUtilities.AppSettings("ProductsImagesUploadPath") + "/Files/Products/" + Eval("ProductId") + "/" + Eval("MainImage") %>' alt="" width="80" /></td>
                    <td><a href='/Language/En/ProductDetails/<%# Eval("ProductId") %>/<%# Common.GeneralUtilities.GetUniqueName((string)Eval("Name")) %>'><%# Eval("Name") %></a></td>
                    <td><%# Eval("Price", "{0:0.00}") %></td>
                    <td><asp:LinkButton ID="Btn_Remove" runat="server" CommandName="delete" CommandArgument='<%# Eval("ProductId") %>' CausesValidation="false">Remove</asp:LinkButton></td>
                </tr>
            </ItemTemplate>
        </asp:Repeater>
    </table>
</asp:Content>
