/*
 * Builds a Visual Studio add-in registration XML document and writes it to the shared add-ins
 * folder under common application data. Main reads a flag string from the first argument and
 * appends one host-application block for each selected Visual Studio version to the static header
 * template. It then appends the add-in footer. The footer's {0} placeholder is filled with the
 * directory of the running executable, so the loader assembly is expected beside it. Errors
 * creating the folder or the file are printed to the console rather than thrown.
 */
using System;
using System.IO;
using System.Globalization;
using System.Reflection;

namespace SelsaRen.Refactor.Msvs2012Registrator
{
	class Program
	{
		static void Main(string[] args)
		{
            string msvsXmlText = string.Empty;
            // Each of the first five characters selects one version, in order 8.0, 9.0, 10.0, 11.0
            // and 12.0. Only 't' selects a version and any other character skips it, so "fttff"
            // registers 9.0 and 10.0. The argument needs at least five characters.
            string vs = args[0];

            if (vs[0] == 't')
            {
                MSVS_XML_TEMPLATE += MSVS2005_XML_TEMPLATE;
            }
            if (vs[1] == 't')
            {
                MSVS_XML_TEMPLATE += MSVS2008_XML_TEMPLATE;
            }
            if (vs[2] == 't')
            {
                MSVS_XML_TEMPLATE += MSVS2010_XML_TEMPLATE;
            }
            if (vs[3] == 't')
            {
                MSVS_XML_TEMPLATE += MSVS2012_XML_TEMPLATE;
            }
            if (vs[4] == 't')
            {
                MSVS_XML_TEMPLATE += MSVS2013_XML_TEMPLATE;
            }

            // The footer must be appended last because it holds the Addin element and closes the
            // Extensibility root.
            MSVS_XML_TEMPLATE += MSVS_FOOTER_XML_TEMPLATE;

            // Only the footer contains a format placeholder, and the version blocks have no
            // braces, so formatting leaves them unchanged.
            msvsXmlText = string.Format(CultureInfo.InvariantCulture, MSVS_XML_TEMPLATE, Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location));            
            
            string xmlFilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), XML_FILE_PATH);
            string xmlFileName = Path.Combine(xmlFilePath, XML_FILE_NAME);

            if (!Directory.Exists(xmlFilePath))
            {
                try
                {
                    Directory.CreateDirectory(xmlFilePath);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "Directory creation error: {0}", ex.Message));
                }
            }

            // This runs even if directory creation failed; the write then fails and its own error
            // is printed. CreateText overwrites any existing file.
            try
            {
                using (StreamWriter msvsStreamWriter = File.CreateText(xmlFileName))
                {
                    msvsStreamWriter.Write(msvsXmlText);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "File creation error: {0}", ex.Message));
            }        
        }

        #region Registrator templates

        /// <summary>
        /// Main appends to this mutable static in place, so after the appends it holds the complete
        /// template.
        /// </summary>
        private static string MSVS_XML_TEMPLATE =
@"<?xml version=""1.0"" encoding=""utf-8"" standalone=""no""?>
				<Extensibility xmlns=""http://schemas.microsoft.com/AutomationExtensibility"">";

        private const string MSVS2005_XML_TEMPLATE =
@"
				<HostApplication>
					<Name>Microsoft Visual Studio Macros</Name>
					<Version>8.0</Version>
				</HostApplication>
				<HostApplication>
					<Name>Microsoft Visual Studio</Name>
					<Version>8.0</Version>
				</HostApplication>";

        private const string MSVS2008_XML_TEMPLATE =
@"
				<HostApplication>
					<Name>Microsoft Visual Studio Macros</Name>
					<Version>9.0</Version>
				</HostApplication>
				<HostApplication>
					<Name>Microsoft Visual Studio</Name>
					<Version>9.0</Version>
				</HostApplication>";

        private const string MSVS2010_XML_TEMPLATE =
@"
				<HostApplication>
					<Name>Microsoft Visual Studio Macros</Name>
					<Version>10.0</Version>
				</HostApplication>
				<HostApplication>
					<Name>Microsoft Visual Studio</Name>
					<Version>10.0</Version>
				</HostApplication>";

        private const string MSVS2012_XML_TEMPLATE =
@"
				<HostApplication>
					<Name>Microsoft Visual Studio Macros</Name>
					<Version>11.0</Version>
				</HostApplication>
				<HostApplication>
					<Name>Microsoft Visual Studio</Name>
					<Version>11.0</Version>
				</HostApplication>";

        private const string MSVS2013_XML_TEMPLATE =
@"
				<HostApplication>
					<Name>Microsoft Visual Studio Macros</Name>
					<Version>12.0</Version>
				</HostApplication>
				<HostApplication>
					<Name>Microsoft Visual Studio</Name>
					<Version>12.0</Version>
				</HostApplication>";

        /// <summary>
        /// {0} is replaced with the executable's directory when the text is formatted.
        /// </summary>
        private const string MSVS_FOOTER_XML_TEMPLATE =
            @"
				<Addin>
					<FriendlyName>SelsaRen Refactor</FriendlyName>
					<Description>The SelsaRen Refactor</Description>
					<Assembly>{0}\SelsaRen.Refactor.MsvsLoader.dll</Assembly>
					<FullClassName>SelsaRen.Refactor.Msvs.MsvsCommandTarget</FullClassName>
					<LoadBehavior>1</LoadBehavior>
					<CommandPreload>0</CommandPreload>
					<CommandLineSafe>0</CommandLineSafe>
				</Addin>
				</Extensibility>";

		private const string XML_FILE_PATH = @"Microsoft\MSEnvShared\AddIns";
		private const string XML_FILE_NAME = "SelsaRen.Refactor.MsvsLoader.Addin";

		#endregion
	}
}
