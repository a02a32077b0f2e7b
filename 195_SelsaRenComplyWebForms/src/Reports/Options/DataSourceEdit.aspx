<%@ Page Language="C#" MasterPageFile="~/Modal.Master" AutoEventWireup="true" Inherits="SelsaRen.Comply.WebForms.Reports.Options.DataSourceEdit" %>
<asp:Content ContentPlaceHolderID="cphMain" runat="server">
    <asp:UpdatePanel ID="up1" runat="server">
        <ContentTemplate>
            <div id="divContents" runat="server">
                <asp:Label ID="Label9" runat="server" AssociatedControlID="txtDataSourceName" Text="Name:" />
                <asp:TextBox ID="txtDataSourceName" runat="server" /><br />
                <asp:Label ID="Label4" runat="server" AssociatedControlID="txtServerName" Text="Server:" />
                <asp:TextBox ID="txtServerName" runat="server" AutoPostBack="true" OnTextChanged="txtServerName_TextChanged" /><br />
                <asp:Label ID="Label6" runat="server" AssociatedControlID="txtDatabaseName" Text="Database:" />
                <asp:TextBox ID="txtDatabaseName" runat="server" AutoPostBack="true" OnTextChanged="txtDatabaseName_TextChanged" /><br />
                <asp:CheckBox ID="chkIntegratedSecurity" runat="server" Text="Windows authentication" AutoPostBack="true" OnCheckedChanged="chkIntegratedSecurity_CheckedChanged" /><br />
                <asp:Label ID="Label8" runat="server" AssociatedControlID="txtUsername" Text="User name:" />
                <asp:TextBox ID="txtUsername" runat="server" AutoPostBack="true" OnTextChanged="txtUsername_TextChanged" /><br />
                <asp:Label ID="Label5" runat="server" AssociatedControlID="txtPassword" Text="Password:" />
                <asp:TextBox ID="txtPassword" runat="server" TextMode="Password" AutoPostBack="true" OnTextChanged="txtPassword_TextChanged" /><br />
                <asp:LinkButton ID="btnTestConnection" runat="server" Text="Test connection" OnClick="btnTestConnection_Click" />
            </div>
            <asp:Repeater ID="rptErrors" runat="server">
                <ItemTemplate><div class="error"><%# Container.DataItem %></div></ItemTemplate>
            </asp:Repeater>
            <asp:Repeater ID="rptMessages" runat="server">
                <ItemTemplate><div class="message"><%# Container.DataItem %></div></ItemTemplate>
            </asp:Repeater>
            <asp:Button ID="btnDataSourceEditorApply" runat="server" Text="Apply" OnClick="btnDataSourceEditorApply_Click" />
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
