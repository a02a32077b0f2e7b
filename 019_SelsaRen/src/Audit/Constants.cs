/*
 * Holds fixed program-wide strings and the program version, which is read once from the executing
 * assembly's metadata and cached in a static field.
 */
using System;
using System.Reflection;

namespace SelsaRen.Audit
{
    public class Constants
    {
        #region Public Constants

        /// <summary>
        /// Program arguments.
        /// </summary>
        public const string TEST_ARG = "--test";
        public const string PRODUCT = "SelsaRen Audit";
        public const string UNINSTALL_2016_ARG = "--uninstall2016";
        public const string VCL_SKIN_DLL = "VclStylesinno.dll";
        public const string VCL_SKIN_VSF = "Metro.vsf";
        #endregion

        #region Members

        static Version m_version;
        #endregion

        #region Public Properties

        public static string FormattedVersion
        {
            get { return GetVersionString(Version); }
        }

        public static Version Version
        {
            get
            {
                // Filled on first access; later reads reuse the cached value.
                if(m_version == null)
                    m_version = Assembly.GetExecutingAssembly().GetName().Version;
                return m_version;
            }
        }

        public static string VersionString
        {
            get { return Version.ToString(); }
        }
        #endregion

        #region Functions

        public static string GetVersionString(Version v)
        {
            return string.Format("{0}.{1}.{2}", v.Major.ToString("D4"), v.Minor.ToString("D2"), v.Build.ToString("D4"));
        }
        #endregion
    }
}
