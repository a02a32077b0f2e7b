<%@ Control Language="C#" AutoEventWireup="true" Inherits="SelsaRen.Comply.WebForms.Reports.Custom.ExpressionEditor" %>
<%@ Register TagPrefix="uc" TagName="OperationFilter" Src="~/Reports/Common/OperationFilter.ascx" %>
<div id="OperationParameterContainer" runat="server">
    <uc:OperationFilter ID="operationFilter" runat="server" />
</div>
