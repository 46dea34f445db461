<%@ Page Title="Specification attribute" Language="C#" MasterPageFile="~/Admins/AdminMaster.Master" AutoEventWireup="true" CodeBehind="SpecificationAttributeAddEdit.aspx.cs" Inherits="SolmeMex.Admins.Modules.SpecificationList.SpecificationAttributeAddEdit" %>
<asp:Content ContentPlaceHolderID="Content_Title" runat="server">Specification attribute</asp:Content>
<asp:Content ContentPlaceHolderID="Content_Toolbar" runat="server">
    <asp:LinkButton ID="BtnSubmit" runat="server" OnClick="BtnSubmit_Click" CausesValidation="false">Save</asp:LinkButton>
    <asp:LinkButton ID="Btn_SaveContinue" runat="server" OnClick="Btn_SaveContinue_Click" CausesValidation="false">Save and continue</asp:LinkButton>
    <asp:LinkButton ID="Btn_Delete" runat="server" OnClick="Btn_Delete_Click" CausesValidation="false" OnClientClick="return confirm('Delete this specification attribute?');">Delete</asp:LinkButton>
    <asp:HyperLink ID="BtnCancel" runat="server" NavigateUrl="~/Admins/Modules/SpecificationList/SpecificationAttributeList.aspx">Cancel</asp:HyperLink>
</asp:Content>
<asp:Content ContentPlaceHolderID="Content_Main" runat="server">
    <asp:HiddenField ID="HF_SpecificationID" runat="server" />
    <asp:Repeater ID="RepLanguageTaps" runat="server">
        <HeaderTemplate><ul class="tabs"></HeaderTemplate>
        <ItemTemplate><li><a href='#lang<%# Eval("LangUID") %>'><%# Eval("Name") %></a></li></ItemTemplate>
        <FooterTemplate></ul></FooterTemplate>
    </asp:Repeater>
    <asp:Repeater ID="RepLanguageTapContant" runat="server">
        <ItemTemplate>
            <fieldset id='lang<%# Eval("LangUID") %>'>
                <asp:HiddenField ID="HF_LanguageID" runat="server" Value='<%# Eval("LangUID") %>' />
                <p>Name <asp:TextBox ID="TxtAttributeSpecificationName" runat="server"></asp:TextBox></p>
            </fieldset>
        </ItemTemplate>
    </asp:Repeater>
    <p>Display order <asp:TextBox ID="TxtDisplayOrder" runat="server" Text="1"></asp:TextBox></p>
    <h2>Options</h2>
    <asp:Label ID="LblOptionTabMsg" runat="server">Save the attribute first to add options.</asp:Label>
    <asp:Panel ID="Panel_Options" runat="server">
        <asp:Panel ID="PanelOptions" runat="server">
            <table class="list">
                <asp:Repeater ID="Repeater_OptionsList" runat="server" OnItemCommand="Repeater_OptionsList_ItemCommand">
                    <ItemTemplate>
                        <tr class="option">
                            <td class="name"><%# Eval("Name") %></td>
                            <td><%# Eval("DisplayOrder") %></td>
                            <td><asp:LinkButton ID="BtnEdit" runat="server" CommandName="Edit" CommandArgument='<%# Eval("Id") %>' CausesValidation="false">Edit</asp:LinkButton>
                                <asp:LinkButton ID="BtnDel" runat="server" CommandName="Delete" CommandArgument='<%# Eval("Id") %>' CausesValidation="false">Delete</asp:LinkButton></td>
                        </tr>
                    </ItemTemplate>
                </asp:Repeater>
            </table>
            <p>Option <asp:TextBox ID="TxtOptionTitle" runat="server"></asp:TextBox>
                <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="TxtOptionTitle" ErrorMessage="Enter the option" ValidationGroup="Option"></asp:RequiredFieldValidator>
                Display order <asp:TextBox ID="TxtOptionDisplayOrder" runat="server" Text="1"></asp:TextBox>
                <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="TxtOptionDisplayOrder" ErrorMessage="Enter the order" ValidationGroup="Option"></asp:RequiredFieldValidator></p>
            <asp:HiddenField ID="HF_OptionID" runat="server" />
            <asp:LinkButton ID="BtnSaveOption" runat="server" OnClick="BtnSaveOption_Click" ValidationGroup="Option">Save option</asp:LinkButton>
            <asp:LinkButton ID="BtnCancelOption" runat="server" OnClick="BtnCancelOption_Click" CausesValidation="false">Cancel</asp:LinkButton>
        </asp:Panel>
    </asp:Panel>
</asp:Content>
