using System;
using System.Reflection;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using SelsaRen.Comply.Reports.Custom.Filtering;
using SelsaRen.Comply.Reports.Shared;
using SelsaRen.Comply.Reports.Shared.Columns;
using SelsaRen.Comply.WebForms.Reports.Custom;
using Xunit;

namespace ComplyReports.Tests
{
    // The custom report page's own handlers, below the repository connection its rendering opens (no SQL Server here).
    public class CustomReportPageTests
    {
        internal static T Field<T>(object owner, string name, T value)
        {
            owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(owner, value);
            return value;
        }

        private static object Call(object owner, string name, params object[] args)
        {
            return owner.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(owner, args);
        }

        [Fact]
        public void CustomReport_ChecksItsColumnsAndRunsTheFilterItWasSentAs192sSql()
        {
            var page = new CustomReport();
            var filterEditor = Field(page, "filterEditor", new FilterEditor());
            var displaySelector = Field(page, "displaySelector", new DisplaySelector());
            Field(filterEditor, "hdnCompleteExpression", new HtmlInputHidden());
            Field(displaySelector, "hdnDisplayColumns", new HtmlInputHidden());
            var errors = Field(page, "ServerSideErrors", new HtmlGenericControl("div"));
            var orderBy = Field(page, "ddlOrderByColumn", new DropDownList { Items = { "ServerName", "StartTime" } });
            Field(page, "rblOrderByDescending", new RadioButtonList { Items = { "true", "false" } }).SelectedValue = "true";

            // the filter as the editor's script posts it: login sa, a database not like tempdb%, and no column to show
            filterEditor.FilterExpressionJson = "{\"Operator\":\"AND\",\"Children\":[" +
                "{\"ColumnType\":\"LoginName\",\"IsInverted\":false,\"ExpressionList\":[{\"Operator\":\"Equal\",\"Value\":\"sa\"}]}," +
                "{\"ColumnType\":\"DatabaseName\",\"IsInverted\":true,\"ExpressionList\":[{\"Operator\":\"Like\",\"Value\":\"tempdb%\"}]}]}";
            displaySelector.DisplayColumnsJson = "[]";
            Call(page, "btnGenerate_Click", null, EventArgs.Empty);
            Assert.Equal("Please specify at least one column to display.", ((LiteralControl)Assert.Single(errors.Controls)).Text);

            displaySelector.DisplayColumnsJson = "[[\"StartTime\",\"LoginName\"]]";
            orderBy.SelectedValue = "StartTime";
            var definition = (ReportDefinition)Call(page, "GetDefinition");

            Assert.Equal(ColumnType.StartTime, definition.OrderBy[0].ColumnType);
            Assert.True(definition.OrderBy[0].Descending);
            Assert.Equal("LoginName  IN (@LoginName_0) AND (NOT (DatabaseName LIKE @DatabaseName_1))",
                new SqlExpressionGenerator(definition.Filter, true, false).Expression.Trim());
        }
    }
}
