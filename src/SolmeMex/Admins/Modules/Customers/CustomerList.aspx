<%@ Page Title="Customers" Language="C#" MasterPageFile="~/Admins/AdminMaster.Master" AutoEventWireup="true" CodeBehind="CustomerList.aspx.cs" Inherits="SolmeMex.Admins.Modules.Customers.CustomerList" %>
<asp:Content ContentPlaceHolderID="Content_Title" runat="server">Customers</asp:Content>
<asp:Content ContentPlaceHolderID="Content_Toolbar" runat="server"><a href="CustomerAddEdit.aspx">Add customer</a></asp:Content>
<asp:Content ContentPlaceHolderID="Content_Note" runat="server"><%= HttpUtility.HtmlEncode(Request.QueryString["msg"]) %></asp:Content>
<asp:Content ContentPlaceHolderID="Content_Main" runat="server">
    <asp:Repeater ID="Repeater_CustomerList" runat="server">
        <HeaderTemplate><table><tr><th>First name</th><th>Last name</th><th>Username</th><th>Last login</th><th>Active</th><th></th></tr></HeaderTemplate>
        <ItemTemplate><tr>
            <td><%# HttpUtility.HtmlEncode(Eval("FirstName")) %></td>
            <td><%# HttpUtility.HtmlEncode(Eval("LastName")) %></td>
            <td><%# HttpUtility.HtmlEncode(Eval("UserName")) %></td>
            <td><%# Eval("LastLoginDateUtc", "{0:MM/dd/yyyy HH:mm}") %></td>
            <td><%# Eval("Active") %></td>
            <td><a href="CustomerAddEdit.aspx?id=<%# Eval("Id") %>">Edit</a></td>
        </tr></ItemTemplate>
        <FooterTemplate></table></FooterTemplate>
    </asp:Repeater>
</asp:Content>
