<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="WebFormTestTabSLider.aspx.cs" Inherits="NorsaLor.Language.En.TestPage.WebFormTestTabSLider" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>WebFormTestTabSLider</title></head>
<body>
<form id="form1" runat="server">
    <asp:HiddenField ID="selected_tab" runat="server" />
    <asp:HiddenField ID="HfNewProduct" runat="server" />
    <asp:HiddenField ID="HfBestSeller" runat="server" />
    <asp:HiddenField ID="HfOldPrice" runat="server" />
    <asp:HiddenField ID="HfShowItemSale" runat="server" />
    <asp:HiddenField ID="HfShowBestSeller" runat="server" />
    <p><asp:LinkButton ID="Btn_AllProduct" runat="server" OnClick="Btn_AllProduct_Click">All</asp:LinkButton>
        <asp:LinkButton ID="Btn_NewProduct" runat="server" OnClick="Btn_NewProduct_Click">New</asp:LinkButton>
        <asp:LinkButton ID="Btn_BestSeller" runat="server" OnClick="Btn_BestSeller_Click">Best seller</asp:LinkButton>
        <asp:LinkButton ID="Btn_ItemSales" runat="server" OnClick="Btn_ItemSales_Click">On sale</asp:LinkButton></p>
    <div class="tab-products">
    <asp:Repeater ID="Repeater_AllProduct" runat="server" OnItemCommand="Repeater_AllProduct_ItemCommand">
        <ItemTemplate><div class="product"><img src='<%# "/Files/Products/" + Eval("Id") + "/" + Eval("PhotoName") %>' alt="" /> <%# Eval("ProductName") %> <span class="price"><%# Eval("Price", "{0:0.00}") %></span> <del><%# Eval("OldPrice", "{0:0.00}") %></del> <asp:LinkButton ID="Btn_Wishlist" runat="server" CommandName="Wishlist" CommandArgument='<%# Eval("Id") %>'>Add to wishlist</asp:LinkButton></div></ItemTemplate>
    </asp:Repeater>
    </div>
    <h3>New</h3>
    <div class="new-products">
    <asp:Repeater ID="Repeater_NewProduct" runat="server">
        <ItemTemplate><div class="product"><img src='<%# "/Files/Products/" + Eval("Id") + "/" + Eval("PhotoName") %>' alt="" /> <%# Eval("ProductName") %> <span class="price"><%# Eval("Price", "{0:0.00}") %></span> <del><%# Eval("OldPrice", "{0:0.00}") %></del></div></ItemTemplate>
    </asp:Repeater>
    </div>
    <h3>Best seller</h3>
    <div class="best-sellers">
    <asp:Repeater ID="Repeater_BestSeller" runat="server">
        <ItemTemplate><div class="product"><img src='<%# "/Files/Products/" + Eval("Id") + "/" + Eval("PhotoName") %>' alt="" /> <%# Eval("ProductName") %> <span class="price"><%# Eval("Price", "{0:0.00}") %></span> <del><%# Eval("OldPrice", "{0:0.00}") %></del></div></ItemTemplate>
    </asp:Repeater>
    </div>
</form>
</body>
</html>
