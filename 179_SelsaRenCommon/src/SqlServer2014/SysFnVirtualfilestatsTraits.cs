/*
 * Exposes the full name, name parts, object type code and four false flags of
 * sys.fn_virtualfilestats as constants, with twelve column ordinals numbered 1 through 12 in
 * declaration order.
 */
using SelsaRen.Common.CommonLib;

namespace SelsaRen.Common.SqlServer2014
{
    public static class SysFnVirtualfilestatsTraits
    {
        public const string FULL_NAME = "[sys].[fn_virtualfilestats]";
        public const int ID = -337551382;
        public const string SCHEMA = "sys";
        public const string NAME = "fn_virtualfilestats";
        /// <summary>
        /// TF, unlike the IF of several neighbouring classes, is the SQL Server code for a
        /// non-inline table-valued function.
        /// </summary>
        public const string TYPE = "TF";
        
    
        public const bool IS_SYSTEM_TABLE = false;
    
        public const bool IS_TABLE = false;
    
        public const bool IS_FAKE_TABLE = false;
            
        public const bool IS_TABLE_FUNCTION = false;
    
        public const int DBID_COLUMN_ID = 1;
  
        public const int FILEID_COLUMN_ID = 2;
  
        public const int TIMESTAMP_COLUMN_ID = 3;
  
        public const int NUMBERREADS_COLUMN_ID = 4;
  
        public const int BYTESREAD_COLUMN_ID = 5;
  
        public const int IOSTALLREADMS_COLUMN_ID = 6;
  
        public const int NUMBERWRITES_COLUMN_ID = 7;
  
        public const int BYTESWRITTEN_COLUMN_ID = 8;
  
        public const int IOSTALLWRITEMS_COLUMN_ID = 9;
  
        /// <summary>
        /// Ordinal 10 is fixed by position after the read and write stall columns, not derived from
        /// them.
        /// </summary>
        public const int IOSTALLMS_COLUMN_ID = 10;
  
        public const int BYTESONDISK_COLUMN_ID = 11;
  
        /// <summary>
        /// Highest ordinal, 12; since IDs run from 1 without gaps, it equals the column count.
        /// </summary>
        public const int FILEHANDLE_COLUMN_ID = 12;
  
   
		
    }
}
