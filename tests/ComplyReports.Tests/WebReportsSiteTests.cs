using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace ComplyReports.Tests
{
    // The site as the build lays it out, served by WebHost on a loopback port (no SQL Server here: pages that read the
    // repository say so, as the site does).
    public sealed class WebReportsSite : IDisposable
    {
        private readonly Process m_host;
        private readonly string m_site;
        public readonly CookieContainer Cookies = new CookieContainer();
        public readonly string Root;

        public WebReportsSite() : this(null)
        {
        }

        // editConfig: the site's web.config text as the test wants it
        internal WebReportsSite(Func<string, string> editConfig)
        {
            string outDir = AppDomain.CurrentDomain.BaseDirectory;
            m_site = Path.Combine(Path.GetTempPath(), "web-reports-" + Guid.NewGuid().ToString("N"));
            CopyTree(Path.Combine(outDir, "ComplyWebReports"), m_site);
            if (editConfig != null)
            {
                string config = Path.Combine(m_site, "web.config");
                File.WriteAllText(config, editConfig(File.ReadAllText(config)));
            }
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            Root = "http://127.0.0.1:" + port;
            var start = new ProcessStartInfo("mono", "\"" + Path.Combine(outDir, "WebHost.exe") + "\" \"" + m_site + "\" " + port)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            m_host = Process.Start(start);
            Assert.StartsWith("Serving", m_host.StandardOutput.ReadLine());
        }

        private static void CopyTree(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (string file in Directory.GetFiles(from))
                File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
            foreach (string dir in Directory.GetDirectories(from))
                CopyTree(dir, Path.Combine(to, Path.GetFileName(dir)));
        }

        // GET, or POST of the page's own hidden fields with the given fields, the site's session cookie carried along
        public int Send(string url, out string body, out string location, string page = null, params string[] fields)
        {
            var request = (HttpWebRequest)WebRequest.Create(url.StartsWith("http") ? url : Root + url);
            request.AllowAutoRedirect = false;
            request.Timeout = 60000;
            request.CookieContainer = Cookies;
            if (page != null)
            {
                var form = new List<string>();
                foreach (Match hidden in Regex.Matches(page, "<input type=\"hidden\" name=\"(__[A-Z]+)\" id=\"\\w+\" value=\"([^\"]*)\""))
                    if (Array.IndexOf(fields, hidden.Groups[1].Value) < 0)
                        form.Add(hidden.Groups[1].Value + "=" + Uri.EscapeDataString(hidden.Groups[2].Value));
                for (int i = 0; i < fields.Length; i += 2)
                    form.Add(Uri.EscapeDataString(fields[i]) + "=" + Uri.EscapeDataString(fields[i + 1]));
                byte[] data = Encoding.UTF8.GetBytes(string.Join("&", form));
                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded";
                using (Stream stream = request.GetRequestStream())
                    stream.Write(data, 0, data.Length);
            }
            HttpWebResponse response;
            try
            {
                response = (HttpWebResponse)request.GetResponse();
            }
            catch (WebException ex) when (ex.Response is HttpWebResponse failed)
            {
                response = failed;
            }
            using (response)
            using (var reader = new StreamReader(response.GetResponseStream()))
            {
                body = reader.ReadToEnd();
                location = response.Headers["Location"];
                return (int)response.StatusCode;
            }
        }

        // the name a control of the page posts under (its id, with its containers' prefixes)
        public static string FieldName(string page, string id)
        {
            return Regex.Match(page, "([\\w$]+\\$" + id + ")[\"&]").Groups[1].Value;
        }

        public void Dispose()
        {
            m_host.Kill();
            m_host.WaitForExit(10000);
            Directory.Delete(m_site, true);
        }
    }

    public class WebReportsSiteTests : IClassFixture<WebReportsSite>
    {
        private readonly WebReportsSite m_site;

        public WebReportsSiteTests(WebReportsSite site)
        {
            m_site = site;
        }

        // The session cookie comes back, and a POST reaches the page as a postback: testing the connection of a data source with no name is answered with the
        // check's message (the request signs in no one, the account web.config's empty Admin names).
        [Fact]
        public void DataSourceEdit_PostWithAnEmptyName_AnswersWithItsValidationMessage()
        {
            Assert.Equal(200, m_site.Send("/Reports/Options/DataSourceEdit.aspx", out string page, out _));
            Assert.DoesNotContain("does not have administrator privileges", page);
            Assert.NotNull(m_site.Cookies.GetCookies(new Uri(m_site.Root))["ASP.NET_SessionId"]);

            Assert.Equal(200, m_site.Send("/Reports/Options/DataSourceEdit.aspx", out string answer, out _, page,
                "__EVENTTARGET", WebReportsSite.FieldName(page, "btnTestConnection"),
                WebReportsSite.FieldName(page, "txtDataSourceName"), "",
                WebReportsSite.FieldName(page, "txtServerName"), "db1",
                WebReportsSite.FieldName(page, "txtDatabaseName"), "SelsaRenCrd"));
            Assert.Contains("Please specify a name.", answer);
            Assert.DoesNotContain("Please specify a server", answer);
        }

        // The start page's redirect, followed, reaches the common reports listed by category (the repository unread here:
        // the master page says so).
        [Fact]
        public void StartPage_LeadsToTheCommonReportsListedByCategory()
        {
            Assert.Equal(302, m_site.Send("/Default.aspx", out _, out string location));
            Assert.Equal(200, m_site.Send(location, out string page, out _));

            Assert.Contains("Error: Can't read SelsaRen Audit configuration.", page);
            Assert.Matches("<h3>Change and Activity Auditing</h3>\\s*<div><a href='/Reports/Common/CommonReport.aspx\\?Report=DMLHistory'>DML history</a>", page);
        }

        // The category page lists the security reports by their titles, and every report it links to opens with its title and
        // a description.
        [Fact]
        public void CategoryPage_ListsTheSecurityReportsAndEachReportOpensWithItsDescription()
        {
            Assert.Equal(200, m_site.Send("/Reports/Common/CommonReport.aspx", out string page, out _));

            Assert.Matches("<h3>Security</h3>\\s*" +
                "<div><a href='/Reports/Common/CommonReport.aspx\\?Report=LogExport'>Log export</a></div>\\s*" +
                "<div><a href='/Reports/Common/CommonReport.aspx\\?Report=SuccessfulSqlLogins'>Successful SQL logins</a></div>\\s*" +
                "<div><a href='/Reports/Common/CommonReport.aspx\\?Report=SuccessfulSelectsExecutesAndAccess'>Successful selects, executes and access</a></div>\\s*" +
                "<div><a href='/Reports/Common/CommonReport.aspx\\?Report=ViewSensitiveData'>View sensitive data</a></div>", page);
            MatchCollection links = Regex.Matches(page, "<div><a href='(/Reports/Common/CommonReport.aspx\\?Report=\\w+)'>([^<]+)</a></div>");
            Assert.Equal(11, links.Count);
            foreach (Match link in links)
            {
                Assert.Equal(200, m_site.Send(link.Groups[1].Value, out string report, out _));
                Assert.Matches("<h2>" + Regex.Escape(link.Groups[2].Value) + "</h2>\\s*<p>Shows [^<]+</p>", report);
            }
        }

        // A report's page renders its parameters: the period's date and time boxes, a text box per name and the operation tree;
        // a period that ends before it starts is refused.
        [Fact]
        public void CommonReport_RendersTheParameterControlsOfTheReport()
        {
            Assert.Equal(200, m_site.Send("/Reports/Common/CommonReport.aspx?Report=DDLHistory", out string page, out _));

            Assert.Contains("<h2>DDL history</h2>", page);
            Assert.Contains("value=\"00:00:00.000\" name=\"ctl00$cphMain$parameters$Param0StartTime\"", page);
            Assert.Contains("class=\"ParametersTextBox servername autocomplete\"", page);
            Assert.Contains("Create Table", page);
            Assert.DoesNotContain("Choose a report from the list.", page);

            // generated with the period's end before its start: the page's check answers before any query
            Assert.Equal(200, m_site.Send("/Reports/Common/CommonReport.aspx?Report=DDLHistory", out string answer, out _, page,
                "ctl00$cphMain$parameters$Param0StartDate", "12/15/2026", "ctl00$cphMain$parameters$Param0StartTime", "10:00:00",
                "ctl00$cphMain$parameters$Param0EndDate", "12/14/2026", "ctl00$cphMain$parameters$Param0EndTime", "10:00:00",
                "ctl00$cphMain$ddlOrderByColumn", "StartTime", "ctl00$cphMain$rblOrderByDescending", "true", "ctl00$cphMain$btnGenerate", "Generate"));
            Assert.Contains("<div class=\"error\">Date range is invalid. Start date is after end date.</div>", answer);
        }

        // The user options page reads the signed-in user's options through the repository API: here it stops at the connection.
        [Fact]
        public void UserOptions_ReadsTheUsersOptionsFromTheRepository()
        {
            Assert.Equal(500, m_site.Send("/Reports/Options/UserOptions.aspx", out string page, out _));

            Assert.Contains("SqlException", page);
            Assert.Contains("UserOptionsData.Load (System.String username)", page);
            Assert.Contains("UserOptions.LoadOptions ()", page);
        }
    }

    public class WebReportsSiteSettingsTests
    {
        // A web.config that names neither IntegratedSecurity nor a UserID: the site signs in with integrated security and
        // starts (the start page sends on to the common reports).
        [Fact]
        public void StartPage_WithoutTheSecuritySettings_LeadsToTheCommonReports()
        {
            const string integratedSecurity = "<add key=\"IntegratedSecurity\" value=\"true\" />";
            using (var site = new WebReportsSite(config =>
            {
                Assert.Contains(integratedSecurity, config);
                return config.Replace(integratedSecurity, "");
            }))
            {
                Assert.Equal(302, site.Send("/Default.aspx", out _, out string location));
                Assert.Contains("/Reports/Common/CommonReport.aspx", location);
            }
        }
    }
}
