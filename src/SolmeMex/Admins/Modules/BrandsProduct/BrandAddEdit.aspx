<%@ Page Title="Brand" Language="C#" MasterPageFile="~/Admins/AdminMaster.Master" AutoEventWireup="true" CodeBehind="BrandAddEdit.aspx.cs" Inherits="SolmeMex.Admins.Modules.BrandsProduct.BrandAddEdit" %>
<asp:Content ContentPlaceHolderID="Content_Title" runat="server">Brand</asp:Content>
<asp:Content ContentPlaceHolderID="Content_Toolbar" runat="server">
    <asp:Button ID="BtnSubmit" runat="server" Text="Save" OnClick="BtnSubmit_Click1" />
    <asp:LinkButton ID="Btn_Delete" runat="server" OnClick="Btn_Delete_Click1" CausesValidation="false" OnClientClick="return confirm('Delete this brand and its products?');">Delete</asp:LinkButton>
    <asp:HyperLink ID="BtnCancel" runat="server" NavigateUrl="~/Admins/Modules/BrandsProduct/BrandList.aspx">Cancel</asp:HyperLink>
</asp:Content>
<asp:Content ContentPlaceHolderID="Content_Main" runat="server">
    <asp:HiddenField ID="HF_BrandID" runat="server" />
    <asp:Repeater ID="RepLanguageTaps" runat="server">
        <HeaderTemplate><ul class="tabs"></HeaderTemplate>
        <ItemTemplate><li><a href='#lang<%# Eval("LangUID") %>'><%# Eval("Name") %></a></li></ItemTemplate>
        <FooterTemplate></ul></FooterTemplate>
    </asp:Repeater>
    <asp:Repeater ID="RepLanguageTapContant" runat="server">
        <ItemTemplate>
            <fieldset id='lang<%# Eval("LangUID") %>'>
                <asp:HiddenField ID="HF_LanguageID" runat="server" Value='<%# Eval("LangUID") %>' />
                <p>Name <asp:TextBox ID="TxtBrandName" runat="server"></asp:TextBox></p>
                <p>E-mail <asp:TextBox ID="TxtBrandEmail" runat="server"></asp:TextBox></p>
                <p>Description <asp:TextBox ID="TxtBrandDesc" runat="server" TextMode="MultiLine"></asp:TextBox></p>
            </fieldset>
        </ItemTemplate>
    </asp:Repeater>
    <p>Logo <asp:FileUpload ID="FileUpload1" runat="server" />
        <asp:Image ID="MainImg" runat="server" ImageUrl="~/Files/default-placeholder-300x300.png" Width="120" />
        <asp:LinkButton ID="BtnImgDel" runat="server" CausesValidation="false">Remove logo</asp:LinkButton>
        <asp:HiddenField ID="Hf_Logo" runat="server" />
        <asp:HiddenField ID="Hf_LogoCode" runat="server" /></p>
    <p><asp:CheckBox ID="CH_Active" runat="server" Text="Active" Checked="true" />
        <asp:CheckBox ID="CH_ShowOnHome" runat="server" Text="Show on home page" /></p>
    <p>Display order <asp:TextBox ID="TxtDisplayOrder" runat="server" Text="1"></asp:TextBox></p>
</asp:Content>
