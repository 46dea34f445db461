<%@ Page Title="Product attribute" Language="C#" MasterPageFile="~/Admins/AdminMaster.Master" AutoEventWireup="true" CodeBehind="ProductAttributeAddEdit.aspx.cs" Inherits="SolmeMex.Admins.Modules.AttributesOfProduct.ProductAttributeAddEdit" %>
<asp:Content ContentPlaceHolderID="Content_Title" runat="server">Product attribute</asp:Content>
<asp:Content ContentPlaceHolderID="Content_Toolbar" runat="server">
    <asp:LinkButton ID="BtnSubmit" runat="server" OnClick="BtnSubmit_Click1">Save</asp:LinkButton>
    <asp:LinkButton ID="Btn_Delete" runat="server" OnClick="Btn_Delete_Click" CausesValidation="false" OnClientClick="return confirm('Delete this attribute?');">Delete</asp:LinkButton>
    <asp:HyperLink ID="BtnCancel" runat="server" NavigateUrl="~/Admins/Modules/AttributesOfProduct/ProductAttributeList.aspx">Cancel</asp:HyperLink>
</asp:Content>
<asp:Content ContentPlaceHolderID="Content_Main" runat="server">
    <asp:HiddenField ID="HF_AttributeID" runat="server" />
    <asp:Repeater ID="RepLanguageTaps" runat="server">
        <HeaderTemplate><ul class="tabs"></HeaderTemplate>
        <ItemTemplate><li><a href='#lang<%# Eval("LangUID") %>'><%# Eval("Name") %></a></li></ItemTemplate>
        <FooterTemplate></ul></FooterTemplate>
    </asp:Repeater>
    <asp:Repeater ID="RepLanguageTapContant" runat="server">
        <ItemTemplate>
            <fieldset id='lang<%# Eval("LangUID") %>'>
                <asp:HiddenField ID="HF_LanguageID" runat="server" Value='<%# Eval("LangUID") %>' />
                <p>Name <asp:TextBox ID="TxtAttributeName" runat="server"></asp:TextBox></p>
                <p>Description <asp:TextBox ID="TxtAttributeDesc" runat="server" TextMode="MultiLine"></asp:TextBox></p>
            </fieldset>
        </ItemTemplate>
    </asp:Repeater>
    <p><asp:CheckBox ID="CH_Active" runat="server" Text="Active" Checked="true" /></p>
</asp:Content>
