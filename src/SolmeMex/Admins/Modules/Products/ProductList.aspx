<%@ Page Title="Products" Language="C#" MasterPageFile="~/Admins/AdminMaster.Master" AutoEventWireup="true" CodeBehind="ProductList.aspx.cs" Inherits="SolmeMex.Admins.Modules.Products.ProductList" %>
<asp:Content ContentPlaceHolderID="Content_Title" runat="server">Products</asp:Content>
<asp:Content ContentPlaceHolderID="Content_Toolbar" runat="server">
    <a href="/Admins/Modules/Products/ProductAddEdit.aspx">Add</a>
    <asp:LinkButton ID="BtnDeleteAll" runat="server" OnClick="BtnDeleteAll_Click" OnClientClick="return confirm('Delete all products?');">Delete all</asp:LinkButton>
</asp:Content>
<asp:Content ContentPlaceHolderID="Content_Main" runat="server">
    <p><asp:Label ID="lblParentCategory" runat="server" AssociatedControlID="DdlParentCategory">Category</asp:Label>
        <asp:DropDownList ID="DdlParentCategory" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DdlParentCategory_SelectedIndexChanged"></asp:DropDownList>
        <asp:Label ID="lblBrand" runat="server" AssociatedControlID="DdlBrand">Brand</asp:Label>
        <asp:DropDownList ID="DdlBrand" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DdlBrand_SelectedIndexChanged"></asp:DropDownList></p>
    <table class="list">
        <tr><th></th><th>Name</th><th>SKU</th><th>Brand</th><th>Stock</th><th>Published</th><th>Home page</th><th></th></tr>
        <asp:Repeater ID="Repeater_ProductsList" runat="server" OnItemCommand="Repeater_ProductsList_ItemCommand1">
            <ItemTemplate>
                <tr class="product">
                    <td><img src='/Files/Products/<%# Eval("Id") %>/<%# Eval("MainImage") %>' width="60" alt="" /></td>
                    <td class="name"><a href='ProductAddEdit.aspx?id=<%# Eval("Id") %>'><%# Eval("ProductName") %></a></td>
                    <td><%# Eval("Sku") %></td>
                    <td><%# Eval("BrandName") %></td>
                    <td><%# Eval("StockQuantity") %></td>
                    <td><asp:LinkButton ID="BtnPublish" runat="server" CommandName="Publish" CommandArgument='<%# Eval("Id") %>' CssClass="published"><%# (bool)Eval("Published") ? "Yes" : "No" %></asp:LinkButton></td>
                    <td><asp:LinkButton ID="BtnHome" runat="server" CommandName="ShowOnHomePage" CommandArgument='<%# Eval("Id") %>' CssClass="home"><%# (bool)Eval("ShowOnHomePage") ? "Yes" : "No" %></asp:LinkButton></td>
                    <td><a href='/Admins/Modules/ProductRelatedProduct/ProductRelatedProducts.aspx?id=<%# Eval("Id") %>'>Related products</a>
                        <asp:LinkButton ID="BtnDel" runat="server" CommandName="Del" CommandArgument='<%# Eval("Id") %>' OnClientClick="return confirm('Delete this product?');">Delete</asp:LinkButton></td>
                </tr>
            </ItemTemplate>
        </asp:Repeater>
    </table>
</asp:Content>
