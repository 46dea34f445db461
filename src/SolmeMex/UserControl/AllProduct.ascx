<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="AllProduct.ascx.cs" Inherits="NorsaLor.UserControl.AllProduct" %>
<div class="products all-products">
    <asp:Repeater ID="Repeater_AllProduct" runat="server" OnItemCommand="Repeater_AllProduct_ItemCommand">
        <ItemTemplate>
            <div class="product">
                <img src='<%# Common.GeneralUtilities.AppSettings("ProductsImagesUploadPath") + "/Files/Products/" + Eval("ProductUID") + "/" + Eval("PhotosName") %>' alt="" />
                <a href='<%# "/Language/En/ProductDetails/" + Eval("ProductUID") + "/" + Common.GeneralUtilities.GetUniqueName((string)Eval("ProductName")) %>'><%# Eval("ProductName") %></a>
                <span class="price"><%# Eval("Price", "{0:0.00}") %></span>
                <del runat="server" visible='<%# (decimal)Eval("OldPrice") != 0 %>'><%# Eval("OldPrice", "{0:0.00}") %></del>
                <span runat="server" visible='<%# Eval("MarkAsNew") %>' class="new">New</span>
                <asp:LinkButton ID="Btn_Wishlist" runat="server" CommandName="Wishlist" CommandArgument='<%# Eval("ProductUID") %>' CausesValidation="false">Add to wishlist</asp:LinkButton>
            </div>
        </ItemTemplate>
    </asp:Repeater>
</div>
