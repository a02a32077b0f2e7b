/*
 * Holds constants for the [dbo].[ufnGetContactInformation] object: its bracketed full name, object
 * ID, schema, bare name, type code, classification flags and one-based ordinals of the five
 * columns it returns.
 */
using System;

namespace SelsaRen.Common.SqlServer2008
{

    public static class DboUfnGetContactInformationTraits
    {
        public const string FULL_NAME = "[dbo].[ufnGetContactInformation]";

        /// <summary>
        /// This ID is positive, unlike the negative IDs of the sys and INFORMATION_SCHEMA views in
        /// these classes.
        /// </summary>
        public const Int32 ID = 1661248973;

        public const string SCHEMA = "dbo";

        public const string NAME = "ufnGetContactInformation";

        /// <summary>
        /// "TF" is the sys.objects type code for a SQL table-valued function, not the "V" used by
        /// the view classes.
        /// </summary>
        public const string TYPE = "TF";

        public const bool IS_SYSTEM_TABLE = (bool)false;

        public const bool IS_TABLE = (bool)false;

        public const bool IS_FAKE_TABLE = (bool)false;

        public const bool IS_TABLE_FUNCTION = (bool)false;


        public const int CONTACTID_COLUMN_ID = 1;

        public const int FIRSTNAME_COLUMN_ID = 2;

        public const int LASTNAME_COLUMN_ID = 3;

        public const int JOBTITLE_COLUMN_ID = 4;

        public const int CONTACTTYPE_COLUMN_ID = 5;

    }

}
