<%@ Page Title="Category" Language="C#" MasterPageFile="~/Admins/AdminMaster.Master" AutoEventWireup="true" CodeBehind="CategoryAddEdit.aspx.cs" Inherits="SolmeMex.Admins.Modules.Categories.CategoryAddEdit" %>
<asp:Content ContentPlaceHolderID="Content_Title" runat="server">Category</asp:Content>
<asp:Content ContentPlaceHolderID="Content_Toolbar" runat="server">
    <asp:Button ID="BtnSubmit" runat="server" Text="Save" OnClick="BtnSubmit_Click1" />
    <asp:LinkButton ID="Btn_Delete" runat="server" OnClick="Btn_Delete_Click1" CausesValidation="false" OnClientClick="return confirm('Delete this category?');">Delete</asp:LinkButton>
    <asp:HyperLink ID="BtnCancel" runat="server" NavigateUrl="~/Admins/Modules/Categories/CategoryList.aspx">Cancel</asp:HyperLink>
</asp:Content>
<asp:Content ContentPlaceHolderID="Content_Main" runat="server">
    <asp:HiddenField ID="HF_CategoryID" runat="server" />
    <p><asp:Label ID="lblParentCategory" runat="server" AssociatedControlID="DdlParentCategory">Parent</asp:Label>
        <asp:DropDownList ID="DdlParentCategory" runat="server"></asp:DropDownList></p>
    <asp:Repeater ID="RepLanguageTaps" runat="server">
        <HeaderTemplate><ul class="tabs"></HeaderTemplate>
        <ItemTemplate><li><a href='#lang<%# Eval("LangUID") %>'><%# Eval("Name") %></a></li></ItemTemplate>
        <FooterTemplate></ul></FooterTemplate>
    </asp:Repeater>
    <asp:Repeater ID="RepLanguageTapContant" runat="server">
        <ItemTemplate>
            <fieldset id='lang<%# Eval("LangUID") %>'>
                <asp:HiddenField ID="HF_LanguageID" runat="server" Value='<%# Eval("LangUID") %>' />
                <p>Name <asp:TextBox ID="TxtCategoryName" runat="server"></asp:TextBox></p>
                <p>Description <asp:TextBox ID="TxtCategoryDesc" runat="server" TextMode="MultiLine"></asp:TextBox></p>
                <p>Meta description <asp:TextBox ID="TxtMetaDescription" runat="server" TextMode="MultiLine"></asp:TextBox></p>
                <p>Meta keywords <asp:TextBox ID="TxtMetaKeywords" runat="server"></asp:TextBox></p>
            </fieldset>
        </ItemTemplate>
    </asp:Repeater>
    <p>Image <asp:FileUpload ID="FileUpload1" runat="server" />
        <asp:Image ID="MainImg" runat="server" ImageUrl="~/Files/default-placeholder-300x300.png" Width="120" />
        <asp:LinkButton ID="BtnImgDel" runat="server" OnClick="BtnImgDel_Click1" CausesValidation="false">Remove image</asp:LinkButton>
        <asp:HiddenField ID="Hf_Image" runat="server" />
        <asp:HiddenField ID="Hf_PictureName" runat="server" />
        <asp:HiddenField ID="Hf_ImageCode" runat="server" /></p>
    <p>Banner <asp:FileUpload ID="FileUpload_Banner" runat="server" />
        <asp:Image ID="BannerImg" runat="server" ImageUrl="~/Files/default-placeholder-300x300.png" Width="120" />
        <asp:LinkButton ID="BtnBannerImgDel" runat="server" OnClick="BtnBannerImgDel_Click1" CausesValidation="false">Remove banner</asp:LinkButton>
        <asp:HiddenField ID="Hf_BannerImage" runat="server" />
        <asp:HiddenField ID="Hf_BannerImageCode" runat="server" /></p>
    <p><asp:CheckBox ID="CH_publish" runat="server" Text="Published" Checked="true" />
        <asp:CheckBox ID="CH_IncludeInTopMenu" runat="server" Text="Include in top menu" />
        <asp:CheckBox ID="CH_ShowOnHomePage" runat="server" Text="Show on home page" /></p>
    <p>Display order <asp:TextBox ID="TxtDisplayOrder" runat="server" Text="1"></asp:TextBox></p>
</asp:Content>
