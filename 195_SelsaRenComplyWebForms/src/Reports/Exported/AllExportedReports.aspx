<%@ Page Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" Inherits="SelsaRen.Comply.WebForms.Reports.Exported.AllExportedReports" %>
<%@ Register TagPrefix="uc" TagName="ExportedReportsList" Src="~/Reports/Exported/ExportedReportsList.ascx" %>
<asp:Content ContentPlaceHolderID="cphMain" runat="server">
    <asp:UpdatePanel ID="up1" runat="server">
        <ContentTemplate>
            <uc:ExportedReportsList ID="exportedReportsList" runat="server" />
            <asp:Label ID="lblInfo" runat="server" Visible="false" />
            <asp:LinkButton ID="btnRemoveAll" runat="server" Text="Remove all" OnClick="btnRemoveAll_Click" Visible="false" />
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
