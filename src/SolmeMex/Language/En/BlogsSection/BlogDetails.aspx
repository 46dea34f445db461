<%@ Page Language="C#" MasterPageFile="~/Language/En/Site.Master" AutoEventWireup="true" CodeBehind="BlogDetails.aspx.cs" Inherits="NorsaLor.Language.En.BlogsSection.BlogDetails" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <p class="breadcrumb"><a href="/Language/En/BlogsSection/BlogList">Blog</a> / <asp:Label ID="LblHeaderLink" runat="server"></asp:Label></p>
    <asp:HiddenField ID="HF_BlogID" runat="server" />
    <div class="blog-post">
        <asp:Repeater ID="Repeater_FillBlogDetails" runat="server">
            <ItemTemplate>
                <img src='<%# Common.GeneralUtilities.AppSettings("BlogsThumbnailImages") + Eval("image") %>' alt="" />
                <h1><%# Eval("name") %></h1>
                <p><%# Eval("FirstName") %> <%# Eval("LastName") %>, <%# Eval("AddDate", "{0:dd MMM yyyy}") %></p>
                <p class="brief"><%# Eval("Brief") %></p>
            </ItemTemplate>
        </asp:Repeater>
        <div class="details"><asp:Label ID="Lbldetails" runat="server"></asp:Label></div>
        <div class="photos">
            <asp:Repeater ID="RepeaterBlogPhotos" runat="server"><ItemTemplate><figure><img src='<%# Common.GeneralUtilities.AppSettings("MediaPhotoGalleryImages") + Eval("Image") %>' alt='<%# Eval("Name") %>' /><figcaption><%# Eval("Name") %> <%# Eval("Description") %></figcaption></figure></ItemTemplate></asp:Repeater>
        </div>
        <div class="videos">
            <asp:Repeater ID="dltVideo" runat="server"><ItemTemplate><div class="video"><h4><%# Eval("Title") %></h4><iframe src='<%# getembed((string)Eval("Embed")) %>' width="560" height="315" allowfullscreen></iframe><p><%# Eval("Brief") %></p></div></ItemTemplate></asp:Repeater>
        </div>
    </div>
    <div class="blog-side">
        <p><asp:TextBox ID="Txt_SearchBlog" runat="server" placeholder="Search the blog"></asp:TextBox>
            <asp:LinkButton ID="Btn_SearchBlog" runat="server" OnClick="Btn_SearchBlog_Click" CausesValidation="false">Search</asp:LinkButton></p>
        <h4>Categories</h4>
        <ul><asp:Repeater ID="Repeater_FillCategory" runat="server" OnItemCommand="Repeater_FillCategory_ItemCommand">
            <ItemTemplate><li><asp:LinkButton ID="Btn_Category" runat="server" CommandName="Filter" CommandArgument='<%# Eval("ID") %>' CausesValidation="false"><%# Eval("CategoryName") %></asp:LinkButton></li></ItemTemplate>
        </asp:Repeater></ul>
        <h4>Recent posts</h4>
        <ul><asp:Repeater ID="Repeater_RecentBlog" runat="server">
            <ItemTemplate><li><img src='<%# Common.GeneralUtilities.AppSettings("BlogsThumbnailImages") + Eval("image") %>' alt="" width="60" /> <a href='<%# "/Language/En/BlogDetails/" + Eval("BlogUID") + "/" + Common.GeneralUtilities.GetUniqueName((string)Eval("name")) %>'><%# Eval("name") %></a> <%# Eval("AddDate", "{0:dd MMM yyyy}") %></li></ItemTemplate>
        </asp:Repeater></ul>
    </div>
</asp:Content>
