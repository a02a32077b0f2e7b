<%@ Control Language="C#" AutoEventWireup="true" Inherits="SelsaRen.Comply.WebForms.Reports.CommonReportParameters" %>
<%@ Register TagPrefix="uc" TagName="OperationFilter" Src="~/Reports/Common/OperationFilter.ascx" %>
<div id="divContainer" runat="server" class="parameters">
    <table>
        <tr id="ParametersContainer" runat="server"></tr>
    </table>
    <uc:OperationFilter ID="operationFilter" runat="server" />
</div>
