<%@ Page Title="Blog video" Language="C#" MasterPageFile="~/Admins/AdminMaster.Master" AutoEventWireup="true" CodeBehind="BlogVideoaddedit.aspx.cs" Inherits="NorsaLor.Admins.Modules.BlogSection.BlogVideoaddedit" %>
<asp:Content ContentPlaceHolderID="Content_Title" runat="server">Blog video</asp:Content>
<asp:Content ContentPlaceHolderID="Content_Toolbar" runat="server"><a href='BlogVideoList.aspx?BlogID=<%: Request.QueryString["BlogID"] %>'>Back to videos</a></asp:Content>
<asp:Content ContentPlaceHolderID="Content_Main" runat="server">
    <div class="form">
        <p><label>Title</label> <asp:TextBox ID="txtTitle" runat="server"></asp:TextBox>
            <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txtTitle" ErrorMessage="Enter the title"></asp:RequiredFieldValidator></p>
        <p><label>Brief</label> <asp:TextBox ID="txtBrief" runat="server" TextMode="MultiLine"></asp:TextBox></p>
        <p><label>Visible</label> <asp:DropDownList ID="DdlIsActive" runat="server"><asp:ListItem Value="True">Yes</asp:ListItem><asp:ListItem Value="False">No</asp:ListItem></asp:DropDownList></p>
        <p><label>Show in home page</label> <asp:DropDownList ID="DdlShowInHome" runat="server"><asp:ListItem Value="True">Yes</asp:ListItem><asp:ListItem Value="False">No</asp:ListItem></asp:DropDownList></p>
        <div id="DivVideoURL" runat="server"><p><label>YouTube link</label> <asp:TextBox ID="txtvideoURL" runat="server" placeholder="https://www.youtube.com/watch?v=..."></asp:TextBox>
            <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtvideoURL" ErrorMessage="Enter the video link"></asp:RequiredFieldValidator></p></div>
        <p><asp:Button ID="BtnSave" runat="server" Text="Save" OnClick="BtnSave_Click" /></p>
    </div>
</asp:Content>
