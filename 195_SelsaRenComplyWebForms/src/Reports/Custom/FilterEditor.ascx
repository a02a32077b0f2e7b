<%@ Control Language="C#" AutoEventWireup="true" Inherits="SelsaRen.Comply.WebForms.Reports.Custom.FilterEditor" %>
<%@ Register TagPrefix="uc" TagName="ExpressionEditor" Src="~/Reports/Custom/ExpressionEditor.ascx" %>
<input type="hidden" id="hdnAvailableColumnsMode" runat="server" />
<input type="hidden" id="hdnCompleteExpression" runat="server" />
<uc:ExpressionEditor ID="expressionEditor" runat="server" />
