/*
 * Extends the Bodies2005 column list with uses_native_compilation at ordinal 10. It loads the same
 * 2014 bodies script as AllBodies2014 but leaves sql_modules untouched unless the flag requests
 * the rewrite.
 */
using System;
using System.Reflection;
using System.Globalization;
using System.IO;

namespace SelsaRen.Common.Scripting.Metadata
{
	public class Bodies2014 : Bodies2005
	{
		internal const int USES_NATIVE_COMPILATION = 10;

		public Bodies2014()
		{
			columns.Add(new MetadataColumn(USES_NATIVE_COMPILATION, "uses_native_compilation", typeof(bool)));
		}
		/// <summary>
		/// Reads the same resource and, when allBobies is true, applies the same all_sql_modules
		/// rewrite as AllBodies2014.GetQuery.
		/// </summary>
		public static new string GetQuery(bool allBobies = false)
		{
			var reader = new StreamReader(Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream("SelsaRen.Common.Scripting.Queries2014.bodies2014.sql"));
			var result = allBobies ? reader.ReadToEnd().Replace("sql_modules", "all_sql_modules") : reader.ReadToEnd();
			reader.Close();
			return result;
		}
        internal static string GetQueryById(int id)
        {
			// Always uses the unrewritten script. The id is appended after a CRLF as a WHERE
			// clause, so the script must end where a WHERE can follow.
			return string.Format(CultureInfo.InvariantCulture, "{0}\r\nWHERE t1.object_id={1}", GetQuery(false), id);
        }
	}
}
