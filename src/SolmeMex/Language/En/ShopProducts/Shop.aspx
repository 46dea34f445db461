<%@ Page Title="Shop" Language="C#" MasterPageFile="~/Language/En/Site.Master" AutoEventWireup="true" CodeBehind="Shop.aspx.cs" Inherits="SolmeMex.Language.En.ShopProducts.Shop" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h1>Shop</h1>
    <asp:HiddenField ID="HfCategoryID" runat="server" />
    <asp:HiddenField ID="HfLoadMore_Btn" runat="server" />
    <asp:HiddenField ID="HfBrandID" runat="server" />
    <asp:HiddenField ID="HfAttributeColor" runat="server" />
    <asp:HiddenField ID="HfAttributeSize" runat="server" />
    <asp:HiddenField ID="HfProductPrice" runat="server" />
    <asp:HiddenField ID="HfLoadMore" runat="server" />
    <div class="shop-filters">
        <p><asp:TextBox ID="Txt_Search" runat="server" AutoPostBack="true" OnTextChanged="Txt_Search_TextChanged1" placeholder="Search"></asp:TextBox>
            <asp:LinkButton ID="Btn_Search" runat="server" OnClick="Btn_Search_Click" CausesValidation="false">Search</asp:LinkButton></p>
        <h4>Categories</h4>
        <ul>
            <li><asp:LinkButton ID="Btn_GetAllProduct" runat="server" OnClick="Btn_GetAllProduct_Click" CausesValidation="false">All products</asp:LinkButton></li>
            <asp:Repeater ID="Rptr_ProductCategory" runat="server" OnItemCommand="Rptr_ProductCategory_ItemCommand">
                <ItemTemplate><li><asp:LinkButton ID="Btn_Category" runat="server" CommandName="Find" CommandArgument='<%# Eval("CategoryId") %>' CausesValidation="false"><%# Eval("CategoryName") %></asp:LinkButton></li></ItemTemplate>
            </asp:Repeater>
        </ul>
        <asp:ObjectDataSource ID="Ods_Brand" runat="server" TypeName="BelvaNor_Lib.BL.Product_BL" SelectMethod="GetBrands">
            <SelectParameters><asp:Parameter Name="LangId" Type="Int32" DefaultValue="2" /></SelectParameters>
        </asp:ObjectDataSource>
        <asp:Repeater ID="Repeater_Brand" runat="server" DataSourceID="Ods_Brand" OnItemCommand="Repeater_Brand_ItemCommand">
            <HeaderTemplate><h4>Brands</h4><ul></HeaderTemplate>
            <ItemTemplate><li><asp:LinkButton ID="Btn_Brand" runat="server" CommandName="Find" CommandArgument='<%# Eval("BrandID") %>' CausesValidation="false"><%# Eval("BrandName") %></asp:LinkButton></li></ItemTemplate>
            <FooterTemplate></ul></FooterTemplate>
        </asp:Repeater>
        <h4>Colour</h4>
        <asp:ObjectDataSource ID="Ods_Color" runat="server" TypeName="SolmeMex.Language.En.ShopProducts.Shop" SelectMethod="GetAttributeValues">
            <SelectParameters><asp:Parameter Name="Type" Type="Int32" DefaultValue="5" /><asp:Parameter Name="AttributeControlTypeId" Type="Int32" DefaultValue="5" /></SelectParameters>
        </asp:ObjectDataSource>
        <asp:Repeater ID="Repeater_ColorAttribute" runat="server" DataSourceID="Ods_Color" OnItemCommand="Repeater_ColorAttribute_ItemCommand">
            <ItemTemplate><asp:LinkButton ID="Btn_Color" runat="server" CommandName="Filter" CommandArgument='<%# Eval("ColorSquaresRgb") %>' ToolTip='<%# Eval("Name") %>' CausesValidation="false"><span style='background:<%# Eval("ColorSquaresRgb") %>'>&nbsp;&nbsp;&nbsp;</span> <%# Eval("Name") %></asp:LinkButton></ItemTemplate>
        </asp:Repeater>
        <h4>Size</h4>
        <asp:ObjectDataSource ID="Ods_Size" runat="server" TypeName="SolmeMex.Language.En.ShopProducts.Shop" SelectMethod="GetAttributeValues">
            <SelectParameters><asp:Parameter Name="Type" Type="Int32" DefaultValue="6" /><asp:Parameter Name="AttributeControlTypeId" Type="Int32" DefaultValue="6" /></SelectParameters>
        </asp:ObjectDataSource>
        <asp:Repeater ID="RepeaterAttributeValues_Size" runat="server" DataSourceID="Ods_Size" OnItemCommand="RepeaterAttributeValues_Size_ItemCommand">
            <ItemTemplate><asp:LinkButton ID="Btn_Size" runat="server" CommandName="Filter" CommandArgument='<%# Eval("Name") %>' CausesValidation="false"><%# Eval("Name") %></asp:LinkButton></ItemTemplate>
        </asp:Repeater>
        <h4>Price</h4>
        <p><asp:TextBox ID="TxtAmount" runat="server" AutoPostBack="true" OnTextChanged="TxtAmount_TextChanged1" placeholder="0  500"></asp:TextBox>
            <asp:LinkButton ID="BtnPriceFilter" runat="server" OnClick="BtnPriceFilter_Click" CausesValidation="false">Filter</asp:LinkButton></p>
    </div>
    <p><asp:Label ID="LblProductCount" runat="server"></asp:Label> products
        <asp:DropDownList ID="DDl_OrderList" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DDl_OrderList_SelectedIndexChanged">
            <asp:ListItem Value="0">Default sorting</asp:ListItem>
            <asp:ListItem Value="1">Name: A to Z</asp:ListItem>
            <asp:ListItem Value="2">Name: Z to A</asp:ListItem>
            <asp:ListItem Value="3">Price: low to high</asp:ListItem>
            <asp:ListItem Value="4">Price: high to low</asp:ListItem>
        </asp:DropDownList></p>
    <div class="products grid">
        <asp:Repeater ID="Repeater_ProductsShop" runat="server" OnItemCommand="Repeater_ProductsShop_ItemCommand">
            <ItemTemplate>
                <div class="product">
                    <img src='<%# Common.GeneralUtilities.AppSettings("ProductsImagesUploadPath") + "/Files/Products/" + Eval("Productid") + "/" + Eval("Picture") %>' alt="" />
                    <a href='<%# "/Language/En/ProductDetails/" + Eval("Productid") + "/" + Common.GeneralUtilities.GetUniqueName((string)Eval("productname")) %>'><%# Eval("productname") %></a>
                    <span class="price"><%# Eval("price", "{0:0.00}") %></span>
                    <del runat="server" visible='<%# (decimal)Eval("OldPrice") != 0 %>'><%# Eval("OldPrice", "{0:0.00}") %></del>
                    <span runat="server" visible='<%# (decimal)Eval("Discount") != 0 %>'>-<%# Eval("Discount", "{0:0}") %>%</span>
                    <span runat="server" visible='<%# Eval("MarkAsNew") %>' class="new">New</span>
                    <asp:LinkButton ID="Btn_Wishlist" runat="server" CommandName="Wishlist" CommandArgument='<%# Eval("Productid") %>' CausesValidation="false">Add to wishlist</asp:LinkButton>
                </div>
            </ItemTemplate>
        </asp:Repeater>
    </div>
    <div class="products list">
        <asp:Repeater ID="Repeater_ProductShopSide" runat="server">
            <ItemTemplate>
                <div class="product">
                    <a href='<%# "/Language/En/ProductDetails/" + Eval("Productid") + "/" + Common.GeneralUtilities.GetUniqueName((string)Eval("productname")) %>'><%# Eval("productname") %></a>
                    <span class="sku"><%# Eval("SKU") %></span> <span class="price"><%# Eval("price", "{0:0.00}") %></span>
                    <p><%# Eval("ProductDescription") %></p>
                </div>
            </ItemTemplate>
        </asp:Repeater>
    </div>
    <asp:LinkButton ID="Btn_LoadMore" runat="server" OnClick="Btn_LoadMore_Click" CausesValidation="false">Load more</asp:LinkButton>
</asp:Content>
