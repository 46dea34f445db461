<%@ Page Language="C#" MasterPageFile="~/Language/En/Site.Master" AutoEventWireup="true" CodeBehind="Blog-List.aspx.cs" Inherits="NorsaLor.Language.En.BlogsSection.BlogList" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Repeater ID="Repeater_HeaderWord" runat="server"><ItemTemplate><h1><%# Eval("Wpm_PageTitle") %></h1><%# Eval("Wpm_Content") %></ItemTemplate></asp:Repeater>
    <asp:HiddenField ID="HF_CategoryID" runat="server" />
    <asp:HiddenField ID="HfLoadMore_Btn" runat="server" />
    <div class="blogs">
        <asp:Repeater ID="Repeater_BlogDetails" runat="server">
            <ItemTemplate>
                <div class="blog">
                    <img src='<%# Common.GeneralUtilities.AppSettings("BlogsThumbnailImages") + Eval("image") %>' alt="" />
                    <h3><a href='<%# "/Language/En/BlogDetails/" + Eval("BlogUID") + "/" + Common.GeneralUtilities.GetUniqueName((string)Eval("name")) %>'><%# Eval("name") %></a></h3>
                    <p><%# Eval("FirstName") %> <%# Eval("LastName") %>, <%# Eval("AddDate", "{0:dd MMM yyyy}") %></p>
                    <p><%# Eval("Brief") %></p>
                </div>
            </ItemTemplate>
        </asp:Repeater>
    </div>
    <asp:LinkButton ID="Btn_LoadMore" runat="server" OnClick="Btn_LoadMore_Click" CausesValidation="false">Load more</asp:LinkButton>
</asp:Content>
