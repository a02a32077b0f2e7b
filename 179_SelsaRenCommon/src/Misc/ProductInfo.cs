using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;
using SelsaRen.Common.Misc;
using SelsaRen.Common.UI.Forms;

namespace SelsaRen.Common.Misc
{
    /// <summary>
    /// Informations about the prerequisite component
    /// </summary>
    public class PrerequisiteInfo
    {
        #region Link class
        /// <summary>
        /// Information about downloadable link and brief description about component if needed
        /// </summary>
        public class Link
        {
            /// <summary>
            /// Display name, download address and an optional note for one prerequisite download.
            /// </summary>
            private string dispayName;
            private string downloadPath;
            private string comment;

            /// <summary>
            /// Initializes a new instance of the <see cref="Link"/> class.
            /// </summary>
            public Link()
                : this(string.Empty, string.Empty)
            {
            }

            /// <summary>
            /// Initializes a new instance of the <see cref="Link"/> class.
            /// </summary>
            /// <param name="text">Display name.</param>
            /// <param name="url">URL to download.</param>
            public Link(string text, string url)
                :this(text, url, string.Empty)
            {
                // Repeats what the chained constructor has already assigned.
                this.dispayName = text;
                this.downloadPath = url;
            }

            /// <summary>
            /// Initializes a new instance of the <see cref="Link"/> class.
            /// </summary>
            /// <param name="text">The text.</param>
            /// <param name="url">The URL.</param>
            /// <param name="comment">The comment.</param>
            public Link(string text, string url, string comment)
            {
                dispayName = text;
                downloadPath = url;
                this.comment = comment;
            }

            /// <summary>
            /// Gets or sets the display name.
            /// </summary>
            /// <value>Display name of the link.</value>
            public string DispayName
            {
                get { return dispayName; }
                set { dispayName = value; }
            }

            /// <summary>
            /// Gets or sets the download path.
            /// </summary>
            /// <value>The download path.</value>
            public string DownloadPath
            {
                get { return downloadPath; }
                set { downloadPath = value; }
            }

            /// <summary>
            /// Gets or sets the comment.
            /// </summary>
            /// <value>The comment.</value>
            public string Comment
            {
                get { return comment; }
                set { comment = value; }
            }
        }
        #endregion Link class

        #region Private members
        private string name;
        /// <summary>
        /// Readonly and exposed through Links, so callers change its contents rather than replace
        /// it; collection initialisers depend on that.
        /// </summary>
        private readonly System.Collections.Generic.List<Link> links = new System.Collections.Generic.List<Link>();
        private string comment = string.Empty;
        #endregion Private members

        #region Constructor and Destructor
        /// <summary>
        /// Initializes a new instance of the <see cref="PrerequisiteInfo"/> class.
        /// </summary>
        public PrerequisiteInfo()
        {
            name = string.Empty;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PrerequisiteInfo"/> class.
        /// </summary>
        /// <param name="name">Name of the prerequisite component.</param>
        /// <param name="links">Download links.</param>
        public PrerequisiteInfo(string name, System.Collections.Generic.IEnumerable<Link> links)
        {
            this.name = name;
            // Throws if links is null.
            this.links.AddRange(links);
        }
        #endregion Constructor and Destructor

        #region Properties
        /// <summary>
        /// Gets or sets the name of prerequisite component.
        /// </summary>
        /// <value>The name of prerequisite component.</value>
        public string Name
        {
            get { return name; }

            set { name = value; }
        }

        /// <summary>
        /// Gets or sets the comment.
        /// </summary>
        /// <value>The comment.</value>
        public string Comment
        {
            get { return comment; }

            set { comment = value; }
        }

        /// <summary>
        /// Gets the links.
        /// </summary>
        /// <value>The links.</value>
        public System.Collections.Generic.List<Link> Links
        {
            get { return links; }
        }

        /// <summary>
        /// Gets the MDAC info.
        /// </summary>
        /// <value>The MDAC info.</value>
        public static PrerequisiteInfo ADO
        {
            get
            {
                // Each read builds a new instance, so changes made by a caller are not shared.
                return new PrerequisiteInfo
                           {
                               Name = "Microsoft Data Access Components",
                               Comment =
                                   "MDAC (ADO) 2.8 or greater is a required prerequisite of this software.",
                               Links = { new Link("Microsoft Data Access Components (MDAC) 2.8",
                               "http://www.microsoft.com/downloads/details.aspx?FamilyID=6c050fe3-c795-4b7d-b037-185d0506396c&DisplayLang=en")}
                           };
            }
        }

        /// <summary>
        /// Gets the MS script runtime info.
        /// </summary>
        /// <value>The MS script runtime info.</value>
        public static PrerequisiteInfo MsScript
        {
            get
            {
                return new PrerequisiteInfo
                           {
                               Name = "Microsoft Script Runtime",
                               Comment =
                                   "Microsoft Windows Script is a required prerequisite of this software.",
                               Links = {new Link("Windows Script Control",
                               "http://www.microsoft.com/downloads/details.aspx?FamilyId=D7E31492-2595-49E6-8C02-1426FEC693AC&displaylang=en")}
                           };
            }
        }
        #endregion Properties
    } 
}
namespace SelsaRen.Common.Misc
{
    /// <summary>
    /// Prerequisite handling class
    /// </summary>
    public class Prerequisite
    {
        #region Constants
        /// <summary>
        /// Prerequisites overview link - for internal use only
        /// </summary>
        internal const string LinkToRequirements = "http://www.sqltoolsvendor.example/requirements.asp";

        private const string linkMDAC = @"http://msdn.microsoft.com/data/ref/mdac/downloads/";
        #endregion Constants

        #region Private members
        private Prerequisite()
        {
        }

        /// <summary>
        /// Declared but not read anywhere in the code shown.
        /// </summary>
        private static readonly Version minAdoVersion = new Version("2.8");
        #endregion Private members

        /// <summary>
        /// Indicates if mode is GUI and not DAC/CMDLINE
        /// </summary>
        public static bool IsGUIMode = true;

        /// <summary>
        /// ADO version
        /// </summary>
        public static string ADOVersion = "";

        /// <summary>
        /// Message for failed prerequisites
        /// </summary>
        public static string Message = "";

        /// <summary>
        /// Check if folder is writeable by current OS user
        /// </summary>
        /// <param name="path">Folder to check</param>
        /// <returns>True if folder is writable, false otherwise</returns>
        public static bool IsFolderWriteable(string path)
        {
            try
            {
                // Creates and deletes a probe file; an existing file with the same name is
                // overwritten and then removed.
                string fileName = path + @"\test_file.tmp";

                using (FileStream fs = File.Create(fileName, 1024))
                {
                    // The UTF8Encoding(true) setting affects GetPreamble only, so just the four
                    // bytes of "Test" are written.
                    Byte[] txt = new UTF8Encoding(true).GetBytes("Test");
                    fs.Write(txt, 0, txt.Length);
                }

                File.Delete(fileName);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Checks the prerequisites that are needed for application to run.
        /// </summary>
        /// <param name="checkADO">if set to <c>true</c> check ADO prerequisite.</param>
        /// <param name="checkWHS">if set to <c>true</c> check Windows Script Host prerequisite.</param>
        /// <returns><c>true</c> if all prerequisites are present, <c>false</c> otherwise.</returns>
        public static bool CheckPreReqsMessage(bool checkADO, bool checkWHS)
        {
            bool installed = CheckPreReqs(checkADO, checkWHS);
            
            if (!installed)
            {
                if (IsGUIMode)
                {
                    MetroMessage.Warning(Message, MessageBoxButtons.OK);
                    return installed;
                }
                else
                {
                    Console.WriteLine(Message);
                }

                return installed;
            }

            return installed;
        }

        /// <summary>
        /// Checks the pre reqs.
        /// </summary>
        /// <param name="checkADO">if set to <c>true</c> [check ado].</param>
        /// <param name="checkWHS">if set to <c>true</c> [check WHS].</param>
        /// <returns></returns>
        public static bool CheckPreReqs(bool checkADO, bool checkWHS)
        {
            // Only the script runtime is checked here; checkADO has no effect in the code shown.
            int numPrereqs = 0;
            bool installed = true;
            StringBuilder sbResult = new StringBuilder();

            if (checkWHS && MissingMSScriptRuntime())
            {
                numPrereqs += 1;
                sbResult.Append("MISSING PRE-REQUISITE ");
                sbResult.Append(numPrereqs);
                sbResult.Append(": Attempting to use Microsoft Script Runtime (scrrun.dll) Component.  Microsoft Windows Script is a required prerequisite of this product\n");
                sbResult.Append("To download this software see http://msdn.microsoft.com/library/default.asp?url=/downloads/list/webdev.asp \n\n");
                installed = false;
            }
            

            if (!installed)
            {
                // The inserts run in reverse order so the header reads "There are N
                // pre-requisite(s) for <product> missing on this computer".
                sbResult.Insert(0, " missing on this computer\n\n");
                sbResult.Insert(0, Application.ProductName);
                sbResult.Insert(0, " pre-requisite(s) for ");
                sbResult.Insert(0, numPrereqs);
                sbResult.Insert(0, "There are ");
            }

            if (sbResult.Length > 0)
            {
                sbResult.AppendFormat("More information on SelsaRen software Pre-requisites can be found on the Download section of sqltoolsvendor.example see {0}.", Prerequisite.LinkToRequirements);
                Message = sbResult.ToString();
            }

            return installed;
        }

        /// <summary>
        /// Checks if Microsoft Script Runtime is installed on machine
        /// </summary>
        /// <returns>True if Microsoft Script Runtime is missing on machine</returns>
        private static bool MissingMSScriptRuntime()
        {
            // The COM object is both created and called once, so a class that is registered but
            // broken still counts as missing.
            Type fileSys = Type.GetTypeFromProgID("Scripting.FileSystemObject");

            if (fileSys != null)
            {
                try
                {
                    object temp = Activator.CreateInstance(fileSys);
                    fileSys.InvokeMember("GetTempName", System.Reflection.BindingFlags.InvokeMethod, null, temp, null);
                    return false;
                }
                catch
                {
                }
            }
            return true;
        }

        /// <summary>
        /// Determines whether MS script runtime installed.
        /// </summary>
        /// <returns>
        /// 	<c>null</c> if MS Script Runtime installed; otherwise, the prerequisite info.
        /// </returns>
        public static PrerequisiteInfo IsMSScriptRuntimeInstalled()
        {
            if (MissingMSScriptRuntime())
            {
                return PrerequisiteInfo.MsScript;
            }

            return null;
        }

        /// <summary>
        /// Determines whether the given .NET 2.0 service pack is installed.
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if the service pack or a later one is installed; otherwise, <c>false</c>.
        /// </returns>
        private static bool IsDotNet2SpInstalled(int servicePackNumber)
        {
            // Reads the SP DWORD of the .NET 2.0 setup key; a missing key or value, or a value of
            // another type, yields false.
            RegistryKey key = null;

            try
            {
                key = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\NET Framework Setup\NDP\v2.0.50727");

                // A missing key makes key null, and the resulting NullReferenceException is caught
                // as a SystemException.
                if ((key.GetValueKind("SP") == RegistryValueKind.DWord) && ((int)key.GetValue("SP") >= servicePackNumber))
                {
                    return true;
                }
            }
            catch (SystemException)
            {
            }
            finally
            {
                if (key != null)
                {
                    key.Close();
                }
            }

            return false;
        }

        /// <summary>
        /// Determines whether .net 2 Installed.
        /// </summary>
        /// <returns>
        /// 	<c>null</c> if .net 2 sp1 Installed; otherwise, the prerequisite info.
        /// </returns>
        public static PrerequisiteInfo IsDotNet2Sp1Installed()
        {
            if (IsDotNet2SpInstalled(1))
            {
                return null;
            }

            return new PrerequisiteInfo()
                               {
                                   Name = "Microsoft .NET Framework 2.0 SP1",
                                   Comment =
                                       "Microsoft .NET Framework 2.0 SP1 or greater is a required prerequisite of this software.",
                                   Links = {new PrerequisiteInfo.Link("Microsoft .NET Framework 2.0 Service Pack 1",
                                                   "http://www.microsoft.com/downloads/details.aspx?familyid=79BC3B77-E02C-4AD3-AACF-A7633F706BA5&displaylang=en")}
                               };
        }
    }
}
