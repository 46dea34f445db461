<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ProductArea.ascx.cs" Inherits="SolmeMex.UserControl.ProductArea" %>
<div class="product-area">
    <asp:HiddenField ID="selected_tab" runat="server" />
    <asp:HiddenField ID="HfNewProduct" runat="server" />
    <asp:HiddenField ID="HfBestSeller" runat="server" />
    <asp:HiddenField ID="HfOldPrice" runat="server" />
    <asp:HiddenField ID="HfShowItemSale" runat="server" />
    <asp:HiddenField ID="HfShowBestSeller" runat="server" />
    <ul class="tabs">
        <li><asp:LinkButton ID="Btn_AllProduct" runat="server" OnClick="Btn_AllProduct_Click" CausesValidation="false">All</asp:LinkButton></li>
        <li><asp:LinkButton ID="Btn_NewProduct" runat="server" OnClick="Btn_NewProduct_Click" CausesValidation="false">New</asp:LinkButton></li>
        <li><asp:LinkButton ID="Btn_BestSeller" runat="server" OnClick="Btn_BestSeller_Click" CausesValidation="false">Best seller</asp:LinkButton></li>
        <li><asp:LinkButton ID="Btn_ItemSales" runat="server" OnClick="Btn_ItemSales_Click" CausesValidation="false">On sale</asp:LinkButton></li>
    </ul>
    <div class="products tab-products">
        <asp:Repeater ID="Repeater_AllProduct" runat="server" OnItemCommand="Repeater_AllProduct_ItemCommand">
            <ItemTemplate>
                <div class="product">
                    <img src='<%# Common.GeneralUtilities.AppSettings("ProductsImagesUploadPath") + "/Files/Products/" + Eval("ProductUID") + "/" + Eval("PhotoID") %>' alt="" />
                    <a href='<%# "/Language/En/ProductDetails/" + Eval("ProductUID") + "/" + Common.GeneralUtilities.GetUniqueName((string)Eval("ProductName")) %>'><%# Eval("ProductName") %></a>
                    <span class="price"><%# Eval("Price", "{0:0.00}") %></span>
                    <del runat="server" visible='<%# (decimal)Eval("OldPrice") != 0 %>'><%# Eval("OldPrice", "{0:0.00}") %></del>
                    <span runat="server" visible='<%# Eval("MarkAsNew") %>' class="new">New</span>
                    <asp:LinkButton ID="Btn_Wishlist" runat="server" CommandName="Wishlist" CommandArgument='<%# Eval("ProductUID") %>' CausesValidation="false">Add to wishlist</asp:LinkButton>
                </div>
            </ItemTemplate>
        </asp:Repeater>
    </div>
    <h3>New products</h3>
    <div class="products new-products">
        <asp:Repeater ID="Repeater_NewProduct" runat="server">
            <ItemTemplate>
                <div class="product">
                    <img src='<%# Common.GeneralUtilities.AppSettings("ProductsImagesUploadPath") + "/Files/Products/" + Eval("ProductUID") + "/" + Eval("PhotoID") %>' alt="" />
                    <a href='<%# "/Language/En/ProductDetails/" + Eval("ProductUID") + "/" + Common.GeneralUtilities.GetUniqueName((string)Eval("ProductName")) %>'><%# Eval("ProductName") %></a>
                    <span class="price"><%# Eval("Price", "{0:0.00}") %></span>
                </div>
            </ItemTemplate>
        </asp:Repeater>
    </div>
    <h3>Best sellers</h3>
    <div class="products best-sellers">
        <asp:Repeater ID="Repeater_BestSeller" runat="server">
            <ItemTemplate>
                <div class="product">
                    <img src='<%# Common.GeneralUtilities.AppSettings("ProductsImagesUploadPath") + "/Files/Products/" + Eval("ProductUID") + "/" + Eval("PhotoID") %>' alt="" />
                    <a href='<%# "/Language/En/ProductDetails/" + Eval("ProductUID") + "/" + Common.GeneralUtilities.GetUniqueName((string)Eval("ProductName")) %>'><%# Eval("ProductName") %></a>
                    <span class="price"><%# Eval("Price", "{0:0.00}") %></span>
                </div>
            </ItemTemplate>
        </asp:Repeater>
    </div>
</div>
