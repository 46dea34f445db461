<%@ Page Title="Product" Language="C#" MasterPageFile="~/Admins/AdminMaster.Master" AutoEventWireup="true" CodeBehind="ProductAddEdit.aspx.cs" Inherits="SolmeMex.Admins.Modules.Products.ProductAddEdit" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<asp:Content ContentPlaceHolderID="Content_Title" runat="server">Product</asp:Content>
<asp:Content ContentPlaceHolderID="Content_Toolbar" runat="server">
    <asp:Button ID="BtnSubmit" runat="server" Text="Save" OnClick="BtnSubmit_Click" />
    <asp:Button ID="Btn_SaveContinue" runat="server" Text="Save and continue" OnClick="Btn_SaveContinue_Click" />
    <asp:LinkButton ID="Btn_Delete" runat="server" OnClick="Btn_Delete_Click" CausesValidation="false" OnClientClick="return confirm('Delete this product?');">Delete</asp:LinkButton>
    <asp:HyperLink ID="HLPreview" runat="server" Target="_blank">Preview</asp:HyperLink>
    <a href="/Admins/Modules/Products/ProductList">Cancel</a>
</asp:Content>
<asp:Content ContentPlaceHolderID="Content_Main" runat="server">
    <asp:HiddenField ID="HF_ProductID" runat="server" />
    <h2>Info</h2>
    <asp:Repeater ID="RepLanguageTaps" runat="server">
        <HeaderTemplate><ul class="tabs"></HeaderTemplate>
        <ItemTemplate><li><a href='#lang<%# Eval("LangUID") %>'><%# Eval("Name") %></a></li></ItemTemplate>
        <FooterTemplate></ul></FooterTemplate>
    </asp:Repeater>
    <asp:Repeater ID="RepLanguageTapContant" runat="server">
        <ItemTemplate>
            <fieldset id='lang<%# Eval("LangUID") %>'>
                <asp:HiddenField ID="HF_LanguageID" runat="server" Value='<%# Eval("LangUID") %>' />
                <p>Name <asp:TextBox ID="TxtName" runat="server"></asp:TextBox></p>
                <p>SKU <asp:TextBox ID="TxtSku" runat="server"></asp:TextBox></p>
                <p>Short description <asp:TextBox ID="TxtShortDescription" runat="server" TextMode="MultiLine"></asp:TextBox></p>
                <p>Full description <asp:TextBox ID="TxtFullDescription" runat="server" TextMode="MultiLine"></asp:TextBox></p>
                <p>Tags <asp:TextBox ID="TxtTags" runat="server"></asp:TextBox></p>
                <p>Meta title <asp:TextBox ID="TxtMetaTitle" runat="server"></asp:TextBox></p>
                <p>Meta keywords <asp:TextBox ID="TxtMetaKeywords" runat="server"></asp:TextBox></p>
                <p>Meta description <asp:TextBox ID="TxtMetaDescription" runat="server" TextMode="MultiLine"></asp:TextBox></p>
            </fieldset>
        </ItemTemplate>
    </asp:Repeater>
    <p><asp:CheckBox ID="CH_Published" runat="server" Text="Published" />
        <asp:CheckBox ID="CH_ShowOnHomePage" runat="server" Text="Show on home page" />
        <asp:CheckBox ID="CH_MarkAsNew" runat="server" Text="Mark as new" />
        <asp:CheckBox ID="CH_DisableBuyButton" runat="server" Text="Disable buy button" />
        <asp:CheckBox ID="CH_DisableWishlistButton" runat="server" Text="Disable wishlist button" />
        <asp:CheckBox ID="CH_AvailableForPreOrder" runat="server" Text="Available for pre-order" />
        <asp:CheckBox ID="CH_CallForPrice" runat="server" Text="Call for price" /></p>
    <p>Available from <asp:TextBox ID="TxtAvailableStartDate" runat="server"></asp:TextBox>
        to <asp:TextBox ID="TxtAvailableEndDate" runat="server"></asp:TextBox></p>
    <p>New from <asp:TextBox ID="TxtMarkAsNewStartDate" runat="server"></asp:TextBox>
        to <asp:TextBox ID="TxtMarkAsNewEndDate" runat="server"></asp:TextBox></p>
    <p>Display order <asp:TextBox ID="TxtDisplayOrder" runat="server" Text="0"></asp:TextBox></p>
    <p>Price <asp:TextBox ID="TxtPrice" runat="server" Text="0"></asp:TextBox>
        Old price <asp:TextBox ID="TxtOldPrice" runat="server" Text="0"></asp:TextBox>
        Discount % <asp:TextBox ID="TxtDiscountPercentage" runat="server" Text="0"></asp:TextBox>
        <asp:Button ID="Btn_Discount" runat="server" Text="Apply discount" OnClick="Btn_Discount_Click" CausesValidation="false" /></p>
    <p>Stock <asp:TextBox ID="TxtStockQuantity" runat="server" Text="0"></asp:TextBox>
        Minimum stock <asp:TextBox ID="TxtMinStockQuantity" runat="server" Text="0"></asp:TextBox></p>
    <p>Categories <asp:ListBox ID="ListCategories" runat="server" SelectionMode="Multiple" Rows="8"></asp:ListBox></p>
    <p>Brand <asp:DropDownList ID="DdlBrand" runat="server"></asp:DropDownList></p>
    <p>Download file <asp:FileUpload ID="FileUpload_DownloaadFile" runat="server" />
        <asp:HyperLink ID="HL_DownloadFile" runat="server" Target="_blank">Download</asp:HyperLink>
        <asp:HiddenField ID="HF_DownloadFileURL" runat="server" /></p>

    <h2>Pictures</h2>
    <asp:Label ID="LblPicturesTabMsg" runat="server">Save the product first to add pictures.</asp:Label>
    <asp:Panel ID="Panel_Pictures" runat="server">
        <table class="list">
            <asp:Repeater ID="Repeater_PicturesList" runat="server" OnItemCommand="Repeater_PicturesList_ItemCommand1">
                <ItemTemplate>
                    <tr class="picture">
                        <td><img src='<%# Eval("PhotoURL") %>' width="80" alt="" /></td>
                        <td class="title"><%# Eval("PhotoTitle") %></td>
                        <td><%# (int)Eval("PhotoTypeID") == 2 ? "Package" : "Gallery" %></td>
                        <td><%# Eval("PhotoOrderBy") %></td>
                        <td><asp:LinkButton ID="BtnEdit" runat="server" CommandName="Edit" CommandArgument='<%# Eval("PhotoID") %>' CausesValidation="false">Edit</asp:LinkButton>
                            <asp:LinkButton ID="BtnDel" runat="server" CommandName="Delete" CommandArgument='<%# Eval("PhotoID") %>' CausesValidation="false">Delete</asp:LinkButton></td>
                    </tr>
                </ItemTemplate>
            </asp:Repeater>
        </table>
        <fieldset>
            <p>Picture <asp:FileUpload ID="FileUpload1" runat="server" />
                <asp:RequiredFieldValidator ID="RequiredFieldValidator_picture" runat="server" ControlToValidate="FileUpload1" ErrorMessage="Choose a picture" ValidationGroup="Picture"></asp:RequiredFieldValidator>
                <asp:Image ID="ImgPicture" runat="server" ImageUrl="/Files/default-placeholder-300x300.png" Width="80" />
                <asp:LinkButton ID="BtnPictureDel" runat="server" Visible="false">Remove</asp:LinkButton></p>
            <p>Title <asp:TextBox ID="TxtPictureTitle" runat="server"></asp:TextBox>
                Order <asp:TextBox ID="TxtPictureOrder" runat="server" Text="1"></asp:TextBox>
                <asp:CheckBox ID="CH_PicturePublished" runat="server" Text="Published" Checked="true" /></p>
            <asp:HiddenField ID="Hf_PictureID" runat="server" />
            <asp:HiddenField ID="Hf_PictureName" runat="server" />
            <asp:HiddenField ID="Hf_ImageCode" runat="server" />
            <asp:Button ID="BtnSavePicture" runat="server" Text="Save picture" OnClick="BtnSavePicture_Click" ValidationGroup="Picture" />
            <asp:Button ID="BtnCancelPicture" runat="server" Text="Cancel" OnClick="BtnCancelPicture_Click" CausesValidation="false" />
            <p>Several pictures at once <telerik:RadAsyncUpload ID="RadAsyncUpload1" runat="server" OnFileUploaded="RadAsyncUpload1_FileUploaded" />
                <asp:Button ID="BtnUpload" runat="server" Text="Upload" CausesValidation="false" /></p>
        </fieldset>
        <fieldset>
            <p>Package picture <asp:FileUpload ID="FileUpload2" runat="server" /></p>
            <p>Title <asp:TextBox ID="TxtPictureTitle2" runat="server"></asp:TextBox>
                Order <asp:TextBox ID="TxtPictureOrder2" runat="server" Text="1"></asp:TextBox>
                <asp:CheckBox ID="CH_PicturePublished2" runat="server" Text="Published" Checked="true" />
                <asp:CheckBox ID="CH_PictureShowInHome" runat="server" Text="Show on home page" /></p>
            <asp:HiddenField ID="Hf_PictureID2" runat="server" />
            <asp:HiddenField ID="Hf_PictureName2" runat="server" />
            <asp:HiddenField ID="Hf_ImageCode2" runat="server" />
            <asp:Button ID="BtnSavePicturePakage" runat="server" Text="Save package picture" OnClick="BtnSavePicturePakage_Click" CausesValidation="false" />
        </fieldset>
    </asp:Panel>

    <h2>Specifications</h2>
    <asp:Label ID="LblSpecificationAttributesTabMsg" runat="server">Save the product first to add specifications.</asp:Label>
    <asp:Panel ID="Panel_SpecificationAttributes" runat="server">
        <table class="list">
            <asp:Repeater ID="Repeater_Specification" runat="server" OnItemCommand="Repeater_Specification_ItemCommand">
                <ItemTemplate>
                    <tr class="specification">
                        <td class="name"><%# Eval("SpecificationName") %></td>
                        <td class="value"><%# Eval("OptionName") %><%# Eval("CustomValue") %></td>
                        <td><%# Eval("DisplayOrder") %></td>
                        <td><asp:LinkButton ID="BtnEdit" runat="server" CommandName="Edit" CommandArgument='<%# Eval("Id") %>' CausesValidation="false">Edit</asp:LinkButton>
                            <asp:LinkButton ID="BtnDel" runat="server" CommandName="Delete" CommandArgument='<%# Eval("Id") %>' CausesValidation="false">Delete</asp:LinkButton></td>
                    </tr>
                </ItemTemplate>
            </asp:Repeater>
        </table>
        <p>Attribute <asp:DropDownList ID="DdlSpecificationAttributes" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DdlSpecificationAttributes_SelectedIndexChanged"></asp:DropDownList>
            Type <asp:DropDownList ID="DdlSpecificationType" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DdlSpecificationOptions_SelectedIndexChanged">
                <asp:ListItem Value="0">Option</asp:ListItem>
                <asp:ListItem Value="10">Custom text</asp:ListItem>
            </asp:DropDownList></p>
        <asp:Panel ID="Panel_SpecificationOption" runat="server"><p>Option <asp:DropDownList ID="DdlSpecificationOptions" runat="server"></asp:DropDownList></p></asp:Panel>
        <asp:Panel ID="Panel_SpecificationFreeText" runat="server" Visible="false"><p>Value <asp:TextBox ID="TxtSpecificationValue" runat="server"></asp:TextBox></p></asp:Panel>
        <p>Display order <asp:TextBox ID="TxtSpecificationDisplayOrder" runat="server" Text="1"></asp:TextBox></p>
        <asp:HiddenField ID="HF_SpecificationID" runat="server" />
        <asp:Button ID="BtnSaveSpecification" runat="server" Text="Save specification" OnClick="BtnSaveSpecification_Click" CausesValidation="false" />
        <asp:Button ID="BtnCancelSpecification" runat="server" Text="Cancel" OnClick="BtnCancelSpecification_Click" CausesValidation="false" />
    </asp:Panel>

    <h2>Attributes</h2>
    <asp:Label ID="lblAttributesTabMsg" runat="server">Save the product first to add attributes.</asp:Label>
    <asp:Panel ID="Panel_Attributes" runat="server">
        <table class="list">
            <asp:Repeater ID="Repeater_Attribute" runat="server" OnItemCommand="Repeater_Attribute_ItemCommand">
                <ItemTemplate>
                    <tr class="attribute">
                        <td class="name"><%# Eval("AttributeName") %></td>
                        <td><%# Eval("TextPrompt") %></td>
                        <td><%# Eval("AttributeControlTypeId") %></td>
                        <td><%# (bool)Eval("IsRequired") ? "Required" : "" %></td>
                        <td><%# Eval("DisplayOrder") %></td>
                        <td><a href='PopupProductAttributeValues.aspx?id=<%# Eval("Id") %>' target="_blank">Values</a>
                            <asp:LinkButton ID="BtnEdit" runat="server" CommandName="Edit" CommandArgument='<%# Eval("Id") %>' CausesValidation="false">Edit</asp:LinkButton>
                            <asp:LinkButton ID="BtnDel" runat="server" CommandName="Delete" CommandArgument='<%# Eval("Id") %>' CausesValidation="false">Delete</asp:LinkButton></td>
                    </tr>
                </ItemTemplate>
            </asp:Repeater>
        </table>
        <p>Attribute <asp:DropDownList ID="DdlAttributes" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DdlAttributes_SelectedIndexChanged"></asp:DropDownList>
            Control <asp:DropDownList ID="DdlControlType" runat="server">
                <asp:ListItem Value="1">Drop-down list</asp:ListItem>
                <asp:ListItem Value="2">Radio buttons</asp:ListItem>
                <asp:ListItem Value="3">Checkboxes</asp:ListItem>
                <asp:ListItem Value="4">Text box</asp:ListItem>
                <asp:ListItem Value="5">Colour squares</asp:ListItem>
                <asp:ListItem Value="6">Size</asp:ListItem>
            </asp:DropDownList></p>
        <p>Text prompt <asp:TextBox ID="TxtAttributeTextPrompt" runat="server"></asp:TextBox>
            Display order <asp:TextBox ID="TxtattributeDisplayOrder" runat="server" Text="1"></asp:TextBox></p>
        <asp:HiddenField ID="HF_AttributeID" runat="server" />
        <asp:Button ID="BtnSaveAttribute" runat="server" Text="Save attribute" OnClick="BtnSaveAttribute_Click" CausesValidation="false" />
        <asp:Button ID="BtnCancelAttribute" runat="server" Text="Cancel" OnClick="BtnCancelAttribute_Click" CausesValidation="false" />
    </asp:Panel>
</asp:Content>
