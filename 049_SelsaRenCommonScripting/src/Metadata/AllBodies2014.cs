/*
 * Extends the AllBodies2005 column list with uses_native_compilation at ordinal 10. It also
 * supplies the 2014 bodies query with every sql_modules reference rewritten to all_sql_modules.
 * GetQueryById appends a CRLF and a filter, so id 7 gives "WHERE t1.object_id=7".
 */
using System;
using System.Reflection;
using System.Globalization;
using System.IO;

namespace SelsaRen.Common.Scripting.Metadata
{
	public class AllBodies2014 : AllBodies2005
	{
		internal const int USES_NATIVE_COMPILATION = 10;

		public AllBodies2014()
		{
			columns.Add(new MetadataColumn(USES_NATIVE_COMPILATION, "uses_native_compilation", typeof(bool)));
		}
		public new static string GetQuery()
		{
			StreamReader reader = new StreamReader(Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream("SelsaRen.Common.Scripting.Queries2014.bodies2014.sql"));
			string result = reader.ReadToEnd().Replace("sql_modules", "all_sql_modules");
			reader.Close();
			return result;
		}
		internal static string GetQueryById(int id)
		{
			return string.Format(CultureInfo.InvariantCulture, "{0}\r\nWHERE t1.object_id={1}", GetQuery(), id);
		}
	}
}
