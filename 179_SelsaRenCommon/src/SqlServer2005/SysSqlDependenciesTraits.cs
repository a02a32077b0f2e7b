/*
 * Holds compile-time constants for [sys].[sql_dependencies]: bracketed full name, a fixed negative
 * ID, schema and name parts, type code "V", four false flags, and ordinals 1 through 9 for its
 * columns.
 */
using System.Security.Permissions;
using System.Security.Cryptography.X509Certificates;
using System.Xml.Serialization;
using System.Security.AccessControl;
using System.Windows.Forms;
using System;
using System.Drawing.Imaging;

namespace SelsaRen.Common.SqlServer2005
{
    public static class SysSqlDependenciesTraits 
    {
        /* Object traits */

        public const string FULL_NAME = "[sys].[sql_dependencies]";  
        public const int ID = -422;
        
        public const string SCHEMA = "sys";
        public const string NAME = "sql_dependencies";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;

        public const bool IS_TABLE_FUNCTION = false; 

        /* Column traits */
        
        public const int CLASS_COLUMN_ID = 1;
        public const int CLASS_DESC_COLUMN_ID = 2;
        public const int OBJECT_ID_COLUMN_ID = 3;
        /// <summary>
        /// COLUMN_ID_COLUMN_ID is the ordinal, 4, of a column itself named column_id; the doubled
        /// suffix comes from the naming pattern of appending _COLUMN_ID to each column name.
        /// </summary>
        public const int COLUMN_ID_COLUMN_ID = 4;
        public const int REFERENCED_MAJOR_ID_COLUMN_ID = 5;
        public const int REFERENCED_MINOR_ID_COLUMN_ID = 6;
        /// <summary>
        /// The three IS_* flags take ordinals 7 through 9, closing the list.
        /// </summary>
        public const int IS_SELECTED_COLUMN_ID = 7;
        public const int IS_UPDATED_COLUMN_ID = 8;
        public const int IS_SELECT_ALL_COLUMN_ID = 9;
    }
}
