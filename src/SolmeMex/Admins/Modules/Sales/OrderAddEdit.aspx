<%@ Page Title="Order" Language="C#" MasterPageFile="~/Admins/AdminMaster.Master" AutoEventWireup="true" CodeBehind="OrderAddEdit.aspx.cs" Inherits="NorsaLor.Admins.Modules.Sales.OrderAddEdit" %>
<asp:Content ContentPlaceHolderID="Content_Title" runat="server">Order #<asp:Label ID="orderidlbl" runat="server"></asp:Label></asp:Content>
<asp:Content ContentPlaceHolderID="Content_Toolbar" runat="server">
    <asp:LinkButton ID="Btn_Save" runat="server" Visible="false">Save</asp:LinkButton>
    <asp:LinkButton ID="Btn_SaveContinue" runat="server" Visible="false">Save and continue</asp:LinkButton>
    <asp:HyperLink ID="BtnCancel" runat="server" NavigateUrl="OrderList.aspx">Back to the list</asp:HyperLink>
    <a href="OrderAddEdit.aspx?OrderID=<%= HttpUtility.UrlEncode(Request.QueryString["OrderID"]) %>&amp;SendMail=1">Send the order mails again</a>
    <asp:LinkButton ID="Btn_Delete" runat="server" OnClick="Btn_Delete_Click1" OnClientClick="return confirm('Delete this order?');">Delete</asp:LinkButton>
</asp:Content>
<asp:Content ContentPlaceHolderID="Content_Main" runat="server">
    <table>
        <tr><th>Date</th><td><asp:Label ID="lblDate" runat="server"></asp:Label></td></tr>
        <tr><th>Total</th><td><asp:Label ID="totallbl" runat="server"></asp:Label></td></tr>
        <tr><th>Payment</th><td><asp:Label ID="LblResult" runat="server"></asp:Label></td></tr>
        <tr><th>Name</th><td><asp:Label ID="namelbl" runat="server"></asp:Label></td></tr>
        <tr><th>E-mail</th><td><asp:Label ID="emaillbl" runat="server"></asp:Label></td></tr>
        <tr><th>Company</th><td><asp:Label ID="companylbl" runat="server"></asp:Label></td></tr>
        <tr><th>Address</th><td><asp:Label ID="addresslbl" runat="server"></asp:Label></td></tr>
        <tr><th>City</th><td><asp:Label ID="citylbl" runat="server"></asp:Label></td></tr>
        <tr><th>State</th><td><asp:Label ID="statelbl" runat="server"></asp:Label></td></tr>
        <tr><th>Country</th><td><asp:Label ID="countrylbl" runat="server"></asp:Label></td></tr>
        <tr><th>Zip code</th><td><asp:Label ID="zipcodelbl" runat="server"></asp:Label></td></tr>
        <tr><th>Mobile</th><td><asp:Label ID="mobilelbl" runat="server"></asp:Label></td></tr>
        <tr><th>Fax</th><td><asp:Label ID="faxlbl" runat="server"></asp:Label></td></tr>
        <tr><th>VAT number</th><td><asp:Label ID="LblVatNumber" runat="server"></asp:Label></td></tr>
    </table>
    <asp:Panel ID="PanelPatment" runat="server" Visible="false"><p>This order has payment transactions.</p></asp:Panel>
    <h2>Items</h2>
    <asp:Repeater ID="Repeater_Items" runat="server">
        <HeaderTemplate><table><tr><th></th><th>Product</th><th>Price</th><th>Quantity</th><th>Total</th></tr></HeaderTemplate>
        <ItemTemplate><tr>
            <td><img height="60" alt="" src="<%# getPath(Convert.ToString(Eval("productMedia")) == "" ? "" : "/Files/Products/" + Eval("ProductId") + "/" + Eval("productMedia")) %>" /></td>
            <td><%# HttpUtility.HtmlEncode(Eval("productName")) %></td>
            <td><%# Eval("productPrice", "{0:0.00}") %></td>
            <td><%# Eval("Quantity") %></td>
            <td><%# getPrice((decimal)Eval("productPrice"), 0, (int)Eval("Quantity")) %></td>
        </tr></ItemTemplate>
        <FooterTemplate></table></FooterTemplate>
    </asp:Repeater>
    <p>Sub total: <%= SubTotal %></p>
    <p>Total: <%= Total %></p>
</asp:Content>
