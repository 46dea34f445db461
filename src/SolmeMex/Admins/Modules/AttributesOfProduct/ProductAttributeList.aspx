<%@ Page Title="Product attributes" Language="C#" MasterPageFile="~/Admins/AdminMaster.Master" AutoEventWireup="true" CodeBehind="ProductAttributeList.aspx.cs" Inherits="SolmeMex.Admins.Modules.AttributesOfProduct.ProductAttributeList" %>
<asp:Content ContentPlaceHolderID="Content_Title" runat="server">Product attributes</asp:Content>
<asp:Content ContentPlaceHolderID="Content_Toolbar" runat="server"><a href="/Admins/Modules/AttributesOfProduct/ProductAttributeAddEdit.aspx">Add</a></asp:Content>
<asp:Content ContentPlaceHolderID="Content_Main" runat="server">
    <table class="list">
        <asp:Repeater ID="Repeater_attributesList" runat="server">
            <ItemTemplate>
                <tr class="attribute"><td class="name"><a href='ProductAttributeAddEdit.aspx?id=<%# Eval("Id") %>'><%# Eval("Name") %></a></td></tr>
            </ItemTemplate>
        </asp:Repeater>
    </table>
</asp:Content>
