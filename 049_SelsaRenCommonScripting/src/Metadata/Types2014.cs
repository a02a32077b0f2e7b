using System;
using System.Globalization;
using System.IO;
using System.Reflection;

#pragma warning disable CS1591

namespace SelsaRen.Common.Scripting.Metadata
{
	public class Types2014 : Types2008
	{
		/// <summary>
		/// Ordinal 26 must match the position of is_memory_optimized in types2014.sql.
		/// </summary>
		public const int IS_MEMORY_OPTIMIZED = 26;

        public Types2014()
            : base()
        {
			columns.Add(new MetadataColumn(IS_MEMORY_OPTIMIZED, "is_memory_optimized", typeof(Boolean)));
		}
        public static new string GetQuery()
		{
			var reader = new StreamReader(Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream("SelsaRen.Common.Scripting.Queries2014.types2014.sql"));
			var result = reader.ReadToEnd();
			reader.Close();
			return result;
		}

		public static string GetQuery(string id)
		{
			// Example: id "3" appends "\r\nWHERE t1.user_type_id=3"; the id is inserted as an integer,
			// and the script must end without a WHERE.
			return string.Format(CultureInfo.InvariantCulture, "{0}\r\nWHERE t1.user_type_id={1}", GetQuery(), int.Parse(id, NumberStyles.Integer, CultureInfo.InvariantCulture));
		}
	}
}
