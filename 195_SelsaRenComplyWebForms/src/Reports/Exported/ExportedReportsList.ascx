<%@ Control Language="C#" AutoEventWireup="true" Inherits="SelsaRen.Comply.WebForms.Reports.Exported.ExportedReportsList" %>
<asp:UpdatePanel ID="updatePanel1" runat="server">
    <ContentTemplate>
        <asp:GridView ID="grdExportedReports" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="20"
            OnRowCreated="grdExportedReports_RowCreated" OnPageIndexChanging="grdExportedReports_PageIndexChanging" OnRowCommand="grdExportedReports_RowCommand">
            <Columns>
                <asp:BoundField DataField="ReportName" HeaderText="Report" />
                <asp:BoundField DataField="RequestedOn" HeaderText="Requested" />
                <asp:BoundField DataField="StatusText" HeaderText="Status" />
                <asp:HyperLinkField DataTextField="ExportedReportFilename" DataNavigateUrlFields="ExportedReportFilename" DataNavigateUrlFormatString="~/Reports/Exported/GetExportedReport.ashx?Path={0}" HeaderText="File" />
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:LinkButton runat="server" CommandName="Remove" CommandArgument='<%# ((SelsaRen.Comply.Reports.Exporting.ExportedReport)Container.DataItem).GetReportNameUnique() %>' Text="Remove" />
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
            <PagerTemplate>
                <asp:LinkButton ID="LinkButton2" runat="server" CommandName="Page" CommandArgument="Prev" Text="&lt; Previous" />
                <asp:LinkButton ID="LinkButton3" runat="server" CommandName="Page" CommandArgument="Next" Text="Next &gt;" />
            </PagerTemplate>
        </asp:GridView>
        <asp:Button ID="btnRefresh" runat="server" Text="Refresh" OnClick="btnRefresh_Click" />
    </ContentTemplate>
</asp:UpdatePanel>
