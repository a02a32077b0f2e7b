using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using SelsaRen.Generate.Addin;
using Xunit;

namespace Debug.Tests
{
    public class GenerateLaunchTests
    {
        // GEN: the Generate command starts the data generator beside the add-in with "addin" and the selected node's server,
        // database, login and password, each quoted for the command line (the generator itself is missing: a script
        // that writes down its arguments takes its place for this test). The add-in finds its folder by cutting "file:\"
        // off its code base, the Windows form of the URI; under Mono that leaves the folder's path without its leading
        // slash, which names the folder from the root directory.
        [Fact]
        public void LaunchApp_starts_the_generator_with_the_nodes_connection_quoted()
        {
            string folder = Path.GetDirectoryName(new Uri(typeof(AddinMethods).Assembly.CodeBase).LocalPath);
            string generator = Path.Combine(folder, "SelsaRenGenerate.exe");
            string written = Path.Combine(Path.GetTempPath(), "generate-args-" + Guid.NewGuid().ToString("N"));
            File.WriteAllText(generator, "#!/bin/sh\nfor a in \"$@\"; do echo \"$a\"; done > '" + written + "'\n");
            Process.Start("chmod", "+x \"" + generator + "\"").WaitForExit();
            try
            {
                var node = new SqlNode("Customers", "dbo", "", "", "Table", "",
                    new Session("Data Source=SALES\\SQL2019;Initial Catalog=Shop;User ID=auditor;Password=pa\"ss"));

                string current = Environment.CurrentDirectory;
                Environment.CurrentDirectory = "/";
                try
                {
                    new AddinMethods(null).LaunchApp(node);
                }
                finally
                {
                    Environment.CurrentDirectory = current;
                }

                for (int i = 0; i < 100 && !File.Exists(written); i++)
                    Thread.Sleep(100);
                Thread.Sleep(200);
                Assert.Equal(new[] { "addin", "SALES\\SQL2019", "Shop", "auditor", "pa\"ss" }, File.ReadAllLines(written));
            }
            finally
            {
                File.Delete(generator);
                File.Delete(written);
            }
        }

        [Fact]
        public void LaunchApp_keeps_empty_login_slots_before_a_users_name_under_integrated_security()
        {
            string folder = Path.GetDirectoryName(new Uri(typeof(AddinMethods).Assembly.CodeBase).LocalPath);
            string generator = Path.Combine(folder, "SelsaRenGenerate.exe");
            string written = Path.Combine(Path.GetTempPath(), "generate-args-" + Guid.NewGuid().ToString("N"));
            File.WriteAllText(generator, "#!/bin/sh\nfor a in \"$@\"; do echo \"$a\"; done > '" + written + "'\n");
            Process.Start("chmod", "+x \"" + generator + "\"").WaitForExit();
            try
            {
                var node = new SqlNode("", "", "", "", "User", "", new Session("Data Source=SALES;Initial Catalog=Shop;Integrated Security=true"))
                {
                    ObjectName = "reader", SqlObjectClass = SelsaRen.Common.Scripting.SqlObjClass.User
                };

                string current = Environment.CurrentDirectory;
                Environment.CurrentDirectory = "/";
                try
                {
                    new AddinMethods(null).LaunchApp(node);
                }
                finally
                {
                    Environment.CurrentDirectory = current;
                }

                for (int i = 0; i < 100 && !File.Exists(written); i++)
                    Thread.Sleep(100);
                Thread.Sleep(200);
                Assert.Equal(new[] { "addin", "SALES", "Shop", "", "", "reader" }, File.ReadAllLines(written));
            }
            finally
            {
                File.Delete(generator);
                File.Delete(written);
            }
        }
    }
}
