<%@ Page Language="C#" MasterPageFile="~/Language/En/Site.Master" AutoEventWireup="true" CodeBehind="ProductDetails.aspx.cs" Inherits="SolmeMex.Language.En.ProductDetailsArea.ProductDetails" EnableEventValidation="false" %>
<%@ Register Assembly="AjaxControlToolkit" Namespace="AjaxControlToolkit" TagPrefix="ajaxToolkit" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server"></asp:ScriptManager>
    <p class="breadcrumb"><a href="/Language/En">Home</a> / <a href="/Language/En/ShopProducts/Shop">Shop</a> / <asp:Label ID="LblHeaderLink" runat="server"></asp:Label></p>
    <asp:HiddenField ID="HfProductID" runat="server" />
    <asp:HiddenField ID="HF_ProductName" runat="server" />
    <asp:HiddenField ID="HF_Price" runat="server" />
    <asp:HiddenField ID="HF_OldPrice" runat="server" />
    <asp:HiddenField ID="HF_StockQuantity" runat="server" />
    <asp:HiddenField ID="HF_Sku" runat="server" />
    <asp:HiddenField ID="HF_ShortDescription" runat="server" />
    <asp:HiddenField ID="HF_FullDescription" runat="server" />
    <asp:HiddenField ID="HF_CategoryID" runat="server" />
    <asp:HiddenField ID="HF_CategoryName" runat="server" />
    <asp:HiddenField ID="HF_SizeGuideImg" runat="server" />
    <asp:HiddenField ID="HF_SecurityStamp" runat="server" />
    <div class="product-images">
        <asp:Repeater ID="Repeater_ProductImg" runat="server"><ItemTemplate><img src='<%# Eval("PhotoURL") %>' alt='<%# Eval("PhotoTitle") %>' /></ItemTemplate></asp:Repeater>
        <div class="thumbs"><asp:Repeater ID="Repeater_ProductThumbImg" runat="server"><ItemTemplate><img src='<%# Eval("PhotoURL") %>' alt='<%# Eval("PhotoTitle") %>' width="80" /></ItemTemplate></asp:Repeater></div>
    </div>
    <div class="product-info">
        <h1><%: HF_ProductName.Value %></h1>
        <p class="price"><%: HF_Price.Value %> <del><%: HF_OldPrice.Value %></del></p>
        <p>SKU: <span class="sku"><%: HF_Sku.Value %></span> | Category: <span class="category"><%: HF_CategoryName.Value %></span> | In stock: <span class="stock"><%: HF_StockQuantity.Value %></span></p>
        <p class="short-description"><%: HF_ShortDescription.Value %></p>
        <asp:Repeater ID="Repeater_Attributes" runat="server">
            <ItemTemplate>
                <div class="attribute">
                    <asp:HiddenField ID="HF_ProductAttribute_MappingID" runat="server" Value='<%# Eval("Pro_ProAttrMap_Id") %>' />
                    <asp:HiddenField ID="HF_ProductAttributeId" runat="server" Value='<%# Eval("ProductAttributeId") %>' />
                    <asp:HiddenField ID="HF_AttributeName" runat="server" Value='<%# Eval("AttributeName") %>' />
                    <asp:HiddenField ID="HF_AttributeControlTypeId" runat="server" Value='<%# Eval("AttributeControlTypeId") %>' />
                    <label><%# Eval("AttributeName") %></label> <span class="prompt"><%# Eval("TextPrompt") %></span>
                    <asp:DropDownList ID="DropDownList1" runat="server" Visible='<%# (int)Eval("AttributeControlTypeId") == 1 %>' DataTextField="Name" DataValueField="Id"
                        DataSource='<%# GetAttributeValues(1, (int)Eval("AttributeControlTypeId"), (int)Eval("Pro_ProAttrMap_Id")) %>'></asp:DropDownList>
                    <asp:RadioButtonList ID="RadioButtonList1" runat="server" Visible='<%# (int)Eval("AttributeControlTypeId") == 2 %>' DataTextField="Name" DataValueField="Id" RepeatLayout="Flow"
                        DataSource='<%# GetAttributeValues(2, (int)Eval("AttributeControlTypeId"), (int)Eval("Pro_ProAttrMap_Id")) %>'></asp:RadioButtonList>
                    <input type="checkbox" id="ch_YesNo" runat="server" visible='<%# (int)Eval("AttributeControlTypeId") == 3 %>' />
                    <asp:TextBox ID="TextBox1" runat="server" Visible='<%# (int)Eval("AttributeControlTypeId") == 4 %>'></asp:TextBox>
                    <asp:Repeater ID="Repeater_ColorAttr" runat="server" DataSource='<%# GetAttributeValues(5, (int)Eval("AttributeControlTypeId"), (int)Eval("Pro_ProAttrMap_Id")) %>'>
                        <ItemTemplate><asp:RadioButton ID="RadioButtonColor" runat="server" GroupName="Color" TabIndex='<%# Convert.ToInt16(Eval("Id")) %>' Val='<%# Eval("ColorSquaresRgb") %>' Text='<%# Eval("Name") %>' /></ItemTemplate>
                    </asp:Repeater>
                    <asp:Repeater ID="Repeater_SizeAttr" runat="server" DataSource='<%# GetAttributeValues(6, (int)Eval("AttributeControlTypeId"), (int)Eval("Pro_ProAttrMap_Id")) %>'>
                        <ItemTemplate><asp:RadioButton ID="RadioButtonSize" runat="server" GroupName="Size" TabIndex='<%# Convert.ToInt16(Eval("Id")) %>' Text='<%# Eval("Name") %>' /></ItemTemplate>
                    </asp:Repeater>
                </div>
            </ItemTemplate>
        </asp:Repeater>
        <p>Quantity: <asp:TextBox ID="TxtQty" runat="server" Text="1" AutoPostBack="true" OnTextChanged="TxtQty_TextChanged"></asp:TextBox></p>
        <p><asp:LinkButton ID="Btn_AddToshoppingCart" runat="server" OnClick="Btn_AddToshoppingCart_Click1" CausesValidation="false">Add to cart</asp:LinkButton>
            <asp:LinkButton ID="Btn_AddToWishlist" runat="server" OnClick="Btn_AddToWishlist_Click" CausesValidation="false">Add to wishlist</asp:LinkButton></p>
        <div class="full-description"><%= HF_FullDescription.Value %></div>
    </div>
    <div class="reviews">
        <h3>Reviews of <asp:Label ID="LblReviewProductName" runat="server"></asp:Label></h3>
        <asp:Repeater ID="Rptr_ReviewRate" runat="server">
            <ItemTemplate><div class="review"><strong><%# Eval("RevFirstName") %> <%# Eval("RevLastName") %></strong> <span class="rate"><%# Eval("RevRate") %>/5</span> <span><%# Eval("RevDate", "{0:dd MMM yyyy}") %></span><p><%# Eval("RevText") %></p></div></ItemTemplate>
        </asp:Repeater>
        <h4>Rate this product</h4>
        <ajaxToolkit:Rating ID="RatingProduct" runat="server" MaxRating="5" AutoPostBack="true" OnClick="RatingProduct_Click" StarCssClass="star" WaitingStarCssClass="star-waiting" FilledStarCssClass="star-filled" EmptyStarCssClass="star-empty" />
        <p><asp:TextBox ID="TxtCommentRate" runat="server" TextMode="MultiLine" placeholder="Your review"></asp:TextBox></p>
        <p><asp:LinkButton ID="Btn_RatingStars" runat="server" OnClick="Btn_RatingStars_Click" CausesValidation="false">Submit review</asp:LinkButton></p>
    </div>
    <div class="related-products">
        <h3>Related products</h3>
        <asp:Repeater ID="Repeater_RelatedProduct" runat="server">
            <ItemTemplate>
                <div class="product">
                    <img src='<%# Eval("MainImage") %>' alt="" />
                    <a href='<%# "/Language/En/ProductDetails/" + Eval("ProductId") + "/" + Common.GeneralUtilities.GetUniqueName((string)Eval("ProductName")) %>'><%# Eval("ProductName") %></a>
                    <span class="price"><%# Eval("ProductPrice", "{0:0.00}") %></span>
                    <span runat="server" visible='<%# Eval("MarkNew") as bool? == true %>' class="new">New</span>
                </div>
            </ItemTemplate>
        </asp:Repeater>
    </div>
</asp:Content>
