<%@ Control Language="C#" AutoEventWireup="true" Inherits="SelsaRen.Comply.WebForms.Reports.ReportViewerWrapper" %>
<%@ Register Assembly="Microsoft.ReportViewer.WebForms" Namespace="Microsoft.Reporting.WebForms" TagPrefix="rsweb" %>
<asp:UpdatePanel ID="updatePanel1" runat="server">
    <ContentTemplate>
        <asp:Button ID="btnFirst" runat="server" Text="|&lt;" OnClick="btnFirst_Click" />
        <asp:Button ID="btnPrevious" runat="server" Text="&lt;" OnClick="btnPrevious_Click" />
        <asp:TextBox ID="txtPageNumber" runat="server" Columns="4" AutoPostBack="true" OnTextChanged="txtPageNumber_TextChanged" />
        <asp:Button ID="btnNext" runat="server" Text="&gt;" OnClick="btnNext_Click" />
        <asp:Button ID="btnLast" runat="server" Text="&gt;|" OnClick="btnLast_Click" />
        <asp:Button ID="btnDownloadMenu" runat="server" Text="Download" OnClientClick="return false;" />
        <img id="Img1" runat="server" alt="PDF" onclick="document.getElementById('<%= hdnExportFormat.ClientID %>').value='PDF';" />
        <img id="Img2" runat="server" alt="Excel" onclick="document.getElementById('<%= hdnExportFormat.ClientID %>').value='Excel';" />
        <img id="Img3" runat="server" alt="Word" onclick="document.getElementById('<%= hdnExportFormat.ClientID %>').value='Word';" />
        <asp:HiddenField ID="hdnExportFormat" runat="server" />
        <asp:Button ID="btnDownload" runat="server" Text="Export" OnClick="btnDownload_Click" />
        <rsweb:ReportViewer ID="reportViewer" runat="server" />
    </ContentTemplate>
</asp:UpdatePanel>
