<%@ Page Title="Add Category" Language="C#" MasterPageFile="~/Admins/AdminMaster.Master" AutoEventWireup="true" CodeBehind="BlogCategoriesAddEdit.aspx.cs" Inherits="NorsaLor.Admins.Modules.BlogSection.BlogCategoriesAddEdit" %>
<asp:Content ContentPlaceHolderID="Content_Title" runat="server"><%: Title %></asp:Content>
<asp:Content ContentPlaceHolderID="Content_Toolbar" runat="server"><a href="BlogCategoriesList.aspx">Back to categories</a></asp:Content>
<asp:Content ContentPlaceHolderID="Content_Main" runat="server">
    <div class="form">
        <p><label>Name</label> <asp:TextBox ID="TxtCategoryName" runat="server"></asp:TextBox>
            <asp:RequiredFieldValidator ID="RequiredFieldValidatorCategoryName" runat="server" ControlToValidate="TxtCategoryName" ErrorMessage="Enter the name"></asp:RequiredFieldValidator></p>
        <p><label>URL</label> <asp:TextBox ID="TxtHttpUrl" runat="server"></asp:TextBox>
            <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="TxtHttpUrl" ErrorMessage="Enter the URL"></asp:RequiredFieldValidator></p>
        <p><label>Description</label> <asp:TextBox ID="TxtDescription" runat="server" TextMode="MultiLine"></asp:TextBox></p>
        <p><label>Published</label> <asp:DropDownList ID="DdlPublish" runat="server"><asp:ListItem Value="True">Yes</asp:ListItem><asp:ListItem Value="False">No</asp:ListItem></asp:DropDownList></p>
        <p><label>Show in home page</label> <asp:DropDownList ID="DdlShowInHomePage" runat="server"><asp:ListItem Value="True">Yes</asp:ListItem><asp:ListItem Value="False">No</asp:ListItem></asp:DropDownList></p>
        <p><label>Image</label> <asp:FileUpload ID="FileUploadImg" runat="server" /> <asp:Image ID="MainImg" runat="server" Width="120" /></p>
        <p><asp:Button ID="BtnSaveInfo" runat="server" Text="Save" OnClick="BtnSaveInfo_Click" /></p>
    </div>
</asp:Content>
