/*
 * Describes one database file and scripts it as an ALTER DATABASE ... ADD FILE or ADD LOG FILE
 * statement. The text in Description follows ALTER DATABASE as it stands. Size, MaxSize and
 * non-percentage growth are multiplied by 8 and written in KB, so the stored values count 8 KB
 * units. The FILESTREAM type omits SIZE and FILEGROWTH, and a TO FILEGROUP clause is added only
 * when a file group object is attached.
 */
using System;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using System.IO;

namespace SelsaRen.Common.Scripting
{
	/// <summary>
	/// A file used for system or user data storage.
	/// </summary>
	public class SqlFile : SqlObject
	{

		//file type
		internal static readonly Byte ROWS = 0;
		/// <summary>
		/// Compared against Type in ScriptCreate: LOG picks ADD LOG FILE and FILESTREAM drops SIZE
		/// and FILEGROWTH.
		/// </summary>
		internal static readonly Byte LOG = 1;
		internal static readonly Byte FILESTREAM = 2;
		internal static readonly Byte FULLTEXT = 4;

		private string filename;
		private int size;
		private int maxSize;
		private int fileGrowth;
		private int groupId;
		private SqlFileGroup sqlFileGroup;
		private bool isGrowthInPercentage;
		private string typeDescription;
		private byte type;
        /// <summary>
        /// Creates a new SqlFile
        /// </summary>
        internal SqlFile()
        {
        }
        /// <summary>
        /// Class name
        /// </summary>
        public override string ObjectClassName
        {
            get
            {
                return "File";
            }
        }
        /// <summary>
        /// Filename
        /// </summary>
        public string Filename
        {
            get
            {
                return filename;
            }
            set
            {
                filename = value;
            }
        }
        /// <summary>
        /// File size
        /// </summary>
        public int Size
        {
            get
            {
                return size;
            }
            set
            {
                size = value;
            }
        }
        /// <summary>
        /// Maximum size
        /// </summary>
        public int MaxSize
        {
            get
            {
                return maxSize;
            }
            set
            {
                maxSize = value;
            }
        }
        /// <summary>
        /// Growth
        /// </summary>
        public int FileGrowth
        {
            get
            {
                return fileGrowth;
            }
            set
            {
                fileGrowth = value;
            }
        }
        /// <summary>
        /// File group identifier
        /// </summary>
        public int GroupId
        {
            get
            {
                return groupId;
            }
            set
            {
                groupId = value;
            }
        }
        /// <summary>
        /// SqlFile group
        /// </summary>
        public SqlFileGroup SqlFileGroup
        {
            get
            {
                return sqlFileGroup;
            }
            set
            {
                sqlFileGroup = value;
            }
        }
        /// <summary>
        /// Is growth in percentage
        /// </summary>
        public bool IsGrowthInPercentage
        {
            get
            {
                return isGrowthInPercentage;
            }
            set
            {
                isGrowthInPercentage = value;
            }
        }
        /// <summary>
        /// Type description
        /// </summary>
        public string TypeDescription
        {
            get
            {
                return typeDescription;
            }
            set
            {
                typeDescription = value;
            }
        }
        /// <summary>
        /// Type
        /// </summary>
        public byte Type
        {
            get
            {
                return type;
            }
            set
            {
                type = value;
            }
        }

        /// <summary>
        /// Written unquoted straight after ALTER DATABASE.
        /// </summary>
        internal string Description { get; set; }

        /// <summary>
        /// Create the SqlFile file
        /// </summary>
        /// <param name="script">The resulting script</param>
        /// <returns>Whether the operation ended successfully</returns>
        public override bool ScriptCreate(out string script)
        {
            StringBuilder builder = new StringBuilder();
            builder.AppendLine("ALTER DATABASE " + Description);
            // Only the LOG type gets ADD LOG FILE; every other type, including FILESTREAM and
            // FULLTEXT, gets ADD FILE.
            builder.AppendLine(Type == LOG ? "ADD LOG FILE(" : "ADD FILE(");
            builder.AppendLine("\tNAME = " + Name + ",");
            // A null filename becomes an empty string, and quotes are doubled inside the N''
            // literal.
            builder.AppendLine("\tFILENAME = N'" + (Filename ?? string.Empty).Replace("'", "''") + "',");
            
            if (Type != FILESTREAM)
            {
                // Size 128 is written as "SIZE = 1024KB,".
                builder.AppendLine(string.Format("\tSIZE = {0}KB,", Size * 8));
            }

            // A negative MaxSize means UNLIMITED; 256 gives "2048KB" and 0 gives "0KB".
            string maxSize = MaxSize < 0 ? "UNLIMITED" : string.Format("{0}KB", MaxSize * 8);
            // In the default unchecked context MaxSize * 8 wraps negative once MaxSize exceeds
            // 268435455, so GB is used: 268435456 gives 268435456 / 128 / 1024 = 2048, written
            // "2048GB".
            if (MaxSize > 0 && ((MaxSize * 8) < 0) )
            {
                maxSize = string.Format("{0}GB", (MaxSize / 128 / 1024));
            }
            // Append leaves the line open so the next step adds either a comma and line break or a
            // bare line break for FILESTREAM.
            builder.Append("\tMAXSIZE = " + maxSize);

            if (Type != FILESTREAM)
            {
                builder.AppendLine(",");
                // Percentage growth is written as a raw number, 10 gives "10%"; otherwise 128
                // gives "1024KB".
                string fileGrowth = IsGrowthInPercentage ? string.Format("{0}%", FileGrowth) : string.Format("{0}KB", FileGrowth * 8);
                builder.AppendLine("\tFILEGROWTH = " + fileGrowth);
            }
            else
            {
                builder.AppendLine();
            }

            builder.AppendLine("\t)");
            // Uses the attached file group object rather than GroupId; the name is bracketed
            // without escaping.
            if (sqlFileGroup != null)
            {
                builder.AppendLine("TO FILEGROUP [" + SqlFileGroup.Name + "]");
            }

            script = builder.ToString();
            return true;
        }
    }
}
