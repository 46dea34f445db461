<%@ Page Title="Customer" Language="C#" MasterPageFile="~/Admins/AdminMaster.Master" AutoEventWireup="true" CodeBehind="CustomerAddEdit.aspx.cs" Inherits="SolmeMex.Admins.Modules.Customers.CustomerAddEdit" %>
<asp:Content ContentPlaceHolderID="Content_Title" runat="server">Customer</asp:Content>
<asp:Content ContentPlaceHolderID="Content_Toolbar" runat="server">
    <asp:LinkButton ID="Btn_Save" runat="server" OnClick="Btn_Save_Click1">Save</asp:LinkButton>
    <asp:LinkButton ID="Btn_SaveContinue" runat="server" OnClick="Btn_SaveContinue_Click1">Save and continue</asp:LinkButton>
    <asp:HyperLink ID="BtnCancel" runat="server" NavigateUrl="CustomerList.aspx">Cancel</asp:HyperLink>
    <asp:LinkButton ID="Btn_Delete" runat="server" OnClick="Btn_Delete_Click1" CausesValidation="false" OnClientClick="return confirm('Delete this customer?');">Delete</asp:LinkButton>
</asp:Content>
<asp:Content ContentPlaceHolderID="Content_Main" runat="server">
    <p>First name <asp:TextBox ID="TxtFirstName" runat="server"></asp:TextBox>
        <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="TxtFirstName" ErrorMessage="Enter the first name"></asp:RequiredFieldValidator></p>
    <p>Last name <asp:TextBox ID="TxtLastName" runat="server"></asp:TextBox>
        <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="TxtLastName" ErrorMessage="Enter the last name"></asp:RequiredFieldValidator></p>
    <p>Birth date <asp:TextBox ID="TxtBirthdate" runat="server"></asp:TextBox></p>
    <p>E-mail <asp:TextBox ID="TxtEmail" runat="server"></asp:TextBox>
        <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="TxtEmail" ErrorMessage="Enter the e-mail"></asp:RequiredFieldValidator></p>
    <p>Username <asp:TextBox ID="TxtUname" runat="server"></asp:TextBox></p>
    <p>Password <asp:TextBox ID="TxtPass" runat="server" TextMode="Password"></asp:TextBox>
        <asp:RequiredFieldValidator ID="RequiredFieldValidator_Pass" runat="server" ControlToValidate="TxtPass" ErrorMessage="Enter the password"></asp:RequiredFieldValidator>
        <asp:LinkButton ID="BtnChangePass" runat="server" OnClick="BtnChangePass_Click1" CausesValidation="false">Change password</asp:LinkButton></p>
    <p>Gender <asp:RadioButtonList ID="RblGender" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
            <asp:ListItem Value="1">Male</asp:ListItem>
            <asp:ListItem Value="2">Female</asp:ListItem>
        </asp:RadioButtonList>
        <asp:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="RblGender" ErrorMessage="Choose the gender"></asp:RequiredFieldValidator></p>
    <p>Active <asp:DropDownList ID="DdlIsActive" runat="server">
            <asp:ListItem Value="True">Yes</asp:ListItem>
            <asp:ListItem Value="False">No</asp:ListItem>
        </asp:DropDownList></p>
    <p>Change password at next login <asp:DropDownList ID="DdlChangePassNextLogin" runat="server">
            <asp:ListItem Value="False">No</asp:ListItem>
            <asp:ListItem Value="True">Yes</asp:ListItem>
        </asp:DropDownList></p>
    <p><asp:Label ID="LblCreatedDateTitle" runat="server">Created on</asp:Label> <asp:Label ID="LblCreatedDate" runat="server"></asp:Label></p>
    <p><asp:Label ID="LblLastLoginTitle" runat="server">Last login</asp:Label> <asp:Label ID="LblLastLogin" runat="server"></asp:Label></p>
    <asp:HiddenField ID="HF_ID" runat="server" />
    <asp:HiddenField ID="HF_SecurityStamp" runat="server" />

    <h2>Addresses</h2>
    <asp:Repeater ID="Repeater_Addresses" runat="server">
        <HeaderTemplate><table class="addresses"><tr><th>Name</th><th>Address</th><th>City</th><th>E-mail</th><th>Phone</th><th>Zip code</th></tr></HeaderTemplate>
        <ItemTemplate><tr>
            <td><%# HttpUtility.HtmlEncode(Eval("Address.FirstName") + " " + Eval("Address.LastName")) %></td>
            <td><%# HttpUtility.HtmlEncode(Eval("Address.Address1")) %></td>
            <td><%# HttpUtility.HtmlEncode(Eval("Address.City")) %></td>
            <td><%# HttpUtility.HtmlEncode(Eval("Address.Email")) %></td>
            <td><%# HttpUtility.HtmlEncode(Eval("Address.PhoneNumber")) %></td>
            <td><%# HttpUtility.HtmlEncode(Eval("Address.ZipPostalCode")) %></td>
        </tr></ItemTemplate>
        <FooterTemplate></table></FooterTemplate>
    </asp:Repeater>

    <h2>Current shopping cart</h2>
    <asp:Repeater ID="Repeater_Current_Shopping_Cart" runat="server">
        <HeaderTemplate><table class="cart"><tr><th></th><th>Product</th><th>Quantity</th><th>Options</th></tr></HeaderTemplate>
        <ItemTemplate><tr>
            <td><img height="60" alt="" src="<%# Eval("productPhotoUrl") == null ? "/images/no_photo.jpg" : "/Files/Products/" + Eval("Product.Id") + "/" + Eval("productPhotoUrl") %>" /></td>
            <td><%# HttpUtility.HtmlEncode(Eval("productName")) %></td>
            <td><%# Eval("quantity") %></td>
            <td><%# HttpUtility.HtmlEncode(Eval("attributeJson")) %></td>
        </tr></ItemTemplate>
        <FooterTemplate></table></FooterTemplate>
    </asp:Repeater>

    <h2>Orders</h2>
    <asp:Repeater ID="Repeater_OrderList" runat="server">
        <HeaderTemplate><table class="orders"><tr><th>Order #</th><th>Date</th><th>Items</th><th>Total</th><th></th></tr></HeaderTemplate>
        <ItemTemplate><tr>
            <td><%# Eval("OrderGuidInt") %></td>
            <td><%# Eval("CreatedOnUtc", "{0:MM/dd/yyyy HH:mm}") %></td>
            <td><%# Eval("ItemsCount") %></td>
            <td><%# Eval("OrderTotal", "{0:0.00}") %></td>
            <td><a href="/Admins/Modules/Sales/OrderAddEdit.aspx?OrderID=<%# Eval("OrderUID") %>">View</a></td>
        </tr></ItemTemplate>
        <FooterTemplate></table></FooterTemplate>
    </asp:Repeater>
    <p>Total of the orders: <asp:Label ID="lbl_totalorders" runat="server"></asp:Label></p>
</asp:Content>
