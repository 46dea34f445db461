<%@ Page Title="Add Blog" Language="C#" MasterPageFile="~/Admins/AdminMaster.Master" AutoEventWireup="true" CodeBehind="BlogAddEdit.aspx.cs" Inherits="NorsaLor.Admins.Modules.BlogSection.BlogAddEdit" %>
<asp:Content ContentPlaceHolderID="Content_Title" runat="server"><%: Title %></asp:Content>
<asp:Content ContentPlaceHolderID="Content_Toolbar" runat="server"><a href="BlogList.aspx">Back to blogs</a></asp:Content>
<asp:Content ContentPlaceHolderID="Content_Main" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <div class="form">
        <p><label>Category</label> <asp:DropDownList ID="DdlCategoryType" runat="server"></asp:DropDownList>
            <asp:RequiredFieldValidator ID="RequiredFieldValidator6" runat="server" ControlToValidate="DdlCategoryType" InitialValue="0" ErrorMessage="Select a category"></asp:RequiredFieldValidator></p>
        <p><label>Name</label> <asp:TextBox ID="TxtBlogName" runat="server"></asp:TextBox>
            <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="TxtBlogName" ErrorMessage="Enter the name"></asp:RequiredFieldValidator></p>
        <p><label>Brief</label> <asp:TextBox ID="TxtBlogBrief" runat="server" TextMode="MultiLine"></asp:TextBox>
            <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="TxtBlogBrief" ErrorMessage="Enter the brief"></asp:RequiredFieldValidator></p>
        <p><label>Published</label> <asp:DropDownList ID="DdlPublish" runat="server"><asp:ListItem Value="True">Yes</asp:ListItem><asp:ListItem Value="False">No</asp:ListItem></asp:DropDownList></p>
        <p><label>Show in home page</label> <asp:DropDownList ID="DdlShowInHomePage" runat="server"><asp:ListItem Value="True">Yes</asp:ListItem><asp:ListItem Value="False">No</asp:ListItem></asp:DropDownList></p>
        <p><label>Image</label> <asp:FileUpload ID="FileUploadImg" runat="server" /> <asp:Image ID="MainImg" runat="server" Width="120" /></p>
        <p><label>Thumbnail</label> <asp:FileUpload ID="FileUploadImgThumb" runat="server" /> <asp:Image ID="MainImgThumb" runat="server" Width="120" /></p>
        <p><label>Details</label> <asp:TextBox ID="TxtDescription" runat="server" TextMode="MultiLine" Rows="10"></asp:TextBox></p>
        <p><asp:Button ID="BtnSaveInfo" runat="server" Text="Save" OnClick="BtnSaveInfo_Click" /></p>
    </div>
</asp:Content>
