<%@ Page Title="Attribute values" Language="C#" MasterPageFile="~/Admins/AdminPopup.Master" AutoEventWireup="true" CodeBehind="PopupProductAttributeValues.aspx.cs" Inherits="SolmeMex.Admins.Modules.Products.PopupProductAttributeValues" %>
<asp:Content ContentPlaceHolderID="Content_Title" runat="server">Attribute values</asp:Content>
<asp:Content ContentPlaceHolderID="Content_Main" runat="server">
    <table class="list">
        <asp:Repeater ID="RepeaterAttributeValue" runat="server" OnItemCommand="RepeaterAttributeValue_ItemCommand1">
            <ItemTemplate>
                <tr class="value">
                    <td class="name"><%# Eval("Name") %></td>
                    <td class="color"><%# Eval("ColorSquaresRgb") %></td>
                    <td><%# Eval("DisplayOrder") %></td>
                    <td><asp:LinkButton ID="BtnEdit" runat="server" CommandName="Edit" CommandArgument='<%# Eval("Id") %>' CausesValidation="false">Edit</asp:LinkButton>
                        <asp:LinkButton ID="BtnDel" runat="server" CommandName="Delete" CommandArgument='<%# Eval("Id") %>' CausesValidation="false">Delete</asp:LinkButton></td>
                </tr>
            </ItemTemplate>
        </asp:Repeater>
    </table>
    <p>Name <asp:TextBox ID="TxtValueName" runat="server"></asp:TextBox>
        <asp:RequiredFieldValidator ID="RequiredFieldValidator11" runat="server" ControlToValidate="TxtValueName" ErrorMessage="Enter the name"></asp:RequiredFieldValidator></p>
    <asp:Panel ID="Panel_Color" runat="server">
        <p>Colour (RGB) <asp:TextBox ID="TxtColor" runat="server"></asp:TextBox>
            <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="TxtColor" ErrorMessage="Enter the colour"></asp:RequiredFieldValidator></p>
    </asp:Panel>
    <p>Display order <asp:TextBox ID="TxtattributeDisplayOrder" runat="server"></asp:TextBox></p>
    <asp:HiddenField ID="HF_ProductAttributeMappingId" runat="server" />
    <asp:HiddenField ID="HF_AttributeValueID" runat="server" />
    <asp:LinkButton ID="BtnSaveAttribute" runat="server" OnClick="BtnSaveAttribute_Click1">Save</asp:LinkButton>
    <asp:LinkButton ID="BtnCancelAttribute" runat="server" OnClick="BtnCancelAttribute_Click1" CausesValidation="false">Cancel</asp:LinkButton>
</asp:Content>
