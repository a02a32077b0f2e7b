using System;
using System.Data.SqlClient;
using System.IO;
using System.Reflection;
using System.Security.Principal;
using System.Web;
using System.Web.UI.WebControls;
using SelsaRen.Comply.Reports;
using SelsaRen.Comply.Shared.Helpers;
using SelsaRen.Comply.WebForms.Reports.Options;
using Xunit;
using static ComplyReports.Tests.CustomReportPageTests;

namespace ComplyReports.Tests
{
    // The user options page's Save: its check, then the signed-in user's options through the repository API (no SQL Server
    // here: it stops at the connection).
    public class UserOptionsPageTests
    {
        [Fact]
        public void Save_ChecksTheFormatThenGoesToTheRepositoryForTheSignedInUser()
        {
            var page = new UserOptions();
            // as the site's start (Initializer) does
            ProductUrl.InitializeProductInfo(typeof(UserOptions).Assembly);
            HttpContext.Current = new HttpContext(new HttpRequest("UserOptions.aspx", "http://127.0.0.1/Reports/Options/UserOptions.aspx", ""),
                new HttpResponse(new StringWriter())) { User = new GenericPrincipal(new GenericIdentity("SHOP\\ann"), null) };
            SqlSettings.CrdConnectionString = "Data Source=127.0.0.1,1;Initial Catalog=SelsaRenCrd;Integrated Security=true;Connect Timeout=2";
            try
            {
                var format = Field(page, "txtDateTimeFormat", new TextBox());
                Field(page, "chkShowTimeAsUtc", new CheckBox());
                Field(page, "chkCaseSensitiveSearch", new CheckBox());
                var errors = Field(page, "rptErrors", new Repeater());
                Field(page, "rptMessages", new Repeater());
                MethodInfo save = typeof(UserOptions).GetMethod("btnSave_Click", BindingFlags.Instance | BindingFlags.NonPublic);

                save.Invoke(page, new object[] { null, EventArgs.Empty });
                Assert.Equal(new[] { "Please specify date or time format." }, errors.DataSource);

                format.Text = "yyyy-MM-dd HH:mm";
                var failure = Assert.Throws<TargetInvocationException>(() => save.Invoke(page, new object[] { null, EventArgs.Empty }));
                Assert.IsType<SqlException>(failure.InnerException);
                Assert.Contains("UserOptionsData.Load (System.String username)", failure.InnerException.StackTrace);
            }
            finally
            {
                HttpContext.Current = null;
            }
        }
    }
}
