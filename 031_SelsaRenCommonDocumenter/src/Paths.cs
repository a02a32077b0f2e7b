/*
 * Names the files involved in help output. RequiredFiles lists the HTML Help compiler executable
 * and its libraries, and ResultFiles names the compiled help, its table of contents and index, and
 * the generated HTML pages. Both classes hold only constants and are abstract, so they cannot be
 * instantiated.
 */
namespace SelsaRen.Common.Documenter
{
    #region Help Output Files

    public abstract class RequiredFiles
    {
        public const string HHA_DLL = "hha.dll";
        public const string HHC_EXE = "hhc.exe";
        public const string ITCC_DLL = "itcc.dll";
        public const string ITIRCL_DLL = "itircl.dll";
        public const string ITSS_DLL = "itss.dll";
    }

    public abstract class ResultFiles
    {
        public const string ABOUT = "about.htm";
        public const string CHM = "apexdoc.chm";
        public const string DB_OBJECT_INDEX = "db_object_index.htm";
        /// <summary>
        /// GLOSSARY and LINKED_SERVERS contain a literal &lt;item&gt; token; angle brackets are not
        /// allowed in Windows file names, so these values cannot be used as file names as they
        /// stand.
        /// </summary>
        public const string GLOSSARY = "glossary_<item>.htm";
        public const string HELP_2 = "apexdoc.HxS";
        public const string HELP_2_LOG = "help2.log";
        public const string HELP_URL = "apexdocNamedURL.HxK";
        public const string INCLUDE_FILES_H2 = "apexdoc.HxF";
        public const string INDEX_KH2 = "apexdocK.HxK";
        public const string LINKED_SERVERS = "linkedservers_<item>.htm";
        public const string SQL_SERVER_OVERVIEW = "sqlserveroverview.htm";
        public const string SQL_STORAGE_INDEX = "sqlstorage_index.htm";
        public const string SSAS_INDEX = "ssas_index.htm";
        /// <summary>
        /// Has the same value as TABLEAU_SERVER_OVERVIEW, so both overview pages get the same file
        /// name within a folder.
        /// </summary>
        public const string SSAS_SERVER_OVERVIEW = "serveroverview.htm";
        public const string SSIS_INDEX = "ssis_index.htm";
        public const string SSIS_PROJECT_FILE = "ssis_project_file.htm";
        public const string SSIS_PROJECTS_INDEX = "ssis_projects_index.htm";
        public const string SSISDB_CATALOG_INDEX = "ssisdb_catalog_index.htm";
        public const string SSRS_INSTANCE_OVERVIEW = "instanceoverview.htm";
        public const string TABLEAU_INDEX = "tableau_index.htm";
        public const string TABLEAU_SERVER_OVERVIEW = "serveroverview.htm";
        public const string TOC = "apexdoc.hhc";
        public const string TOC_H2 = "apexdoc.HxT";
        public const string TOC_HTML = "apexdoc.htm";
    }

    #endregion
}
