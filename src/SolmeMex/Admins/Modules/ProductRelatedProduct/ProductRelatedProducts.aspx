<%@ Page Title="Related products" Language="C#" MasterPageFile="~/Admins/AdminMaster.Master" AutoEventWireup="true" CodeBehind="ProductRelatedProducts.aspx.cs" Inherits="SolmeMex.Admins.Modules.ProductRelatedProduct.ProductRelatedProducts" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<asp:Content ContentPlaceHolderID="Content_Title" runat="server">Related products</asp:Content>
<asp:Content ContentPlaceHolderID="Content_Toolbar" runat="server"><a href="/Admins/Modules/Products/ProductList">Products</a></asp:Content>
<asp:Content ContentPlaceHolderID="Content_Main" runat="server">
    <telerik:RadScriptManager ID="RadScriptManager1" runat="server" />
    <telerik:RadAjaxManager ID="RadAjaxManager1" runat="server" />
    <telerik:RadAjaxLoadingPanel ID="RadAjaxLoadingPanel1" runat="server" />
    <telerik:RadAjaxPanel ID="RadAjaxPanel1" runat="server">
        <p><asp:DropDownList ID="ddlLanguage" runat="server"></asp:DropDownList>
            <asp:DropDownList ID="ddlCategory" runat="server"></asp:DropDownList>
            <asp:DropDownList ID="ddlYears" runat="server"></asp:DropDownList>
            <asp:DropDownList ID="ddlMonths" runat="server"></asp:DropDownList></p>
        <asp:HiddenField ID="hf_ProductID" runat="server" />
        <h2>Products</h2>
        <table class="list products">
            <asp:Repeater ID="Repeater_ProductsList" runat="server" OnItemCommand="Repeater_ProductsList_ItemCommand">
                <ItemTemplate>
                    <tr class="product">
                        <td><img src='/Files/Products/<%# Eval("Id") %>/<%# Eval("MainImage") %>' width="60" alt="" /></td>
                        <td class="name"><%# Eval("ProductName") %></td>
                        <td><%# Eval("StockQuantity") %></td>
                        <td><asp:LinkButton ID="BtnSelect" runat="server" CommandName="Select" CommandArgument='<%# Eval("Id") %>'>Add</asp:LinkButton></td>
                    </tr>
                </ItemTemplate>
            </asp:Repeater>
        </table>
        <h2>Related products</h2>
        <table class="list related">
            <asp:Repeater ID="Repeater_RelatedProductsList" runat="server" OnItemCommand="Repeater_RelatedProductsList_ItemCommand">
                <ItemTemplate>
                    <tr class="product">
                        <td><img src='/Files/Products/<%# Eval("Id") %>/<%# Eval("MainImage") %>' width="60" alt="" /></td>
                        <td class="name"><%# Eval("ProductName") %></td>
                        <td><%# Eval("StockQuantity") %></td>
                        <td><asp:LinkButton ID="BtnDel" runat="server" CommandName="Delete" CommandArgument='<%# Eval("Id") %>'>Remove</asp:LinkButton></td>
                    </tr>
                </ItemTemplate>
            </asp:Repeater>
        </table>
    </telerik:RadAjaxPanel>
</asp:Content>
