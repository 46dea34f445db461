<%@ Page Title="Specification attributes" Language="C#" MasterPageFile="~/Admins/AdminMaster.Master" AutoEventWireup="true" CodeBehind="SpecificationAttributeList.aspx.cs" Inherits="SolmeMex.Admins.Modules.SpecificationList.SpecificationAttributeList" %>
<asp:Content ContentPlaceHolderID="Content_Title" runat="server">Specification attributes</asp:Content>
<asp:Content ContentPlaceHolderID="Content_Toolbar" runat="server"><a href="/Admins/Modules/SpecificationList/SpecificationAttributeAddEdit.aspx">Add</a></asp:Content>
<asp:Content ContentPlaceHolderID="Content_Main" runat="server">
    <table class="list">
        <tr><th>Name</th><th>Order</th></tr>
        <asp:Repeater ID="Repeater_attributesList" runat="server">
            <ItemTemplate>
                <tr class="specification"><td class="name"><a href='SpecificationAttributeAddEdit.aspx?id=<%# Eval("Id") %>'><%# Eval("Name") %></a></td><td><%# Eval("DisplayOrder") %></td></tr>
            </ItemTemplate>
        </asp:Repeater>
    </table>
</asp:Content>
