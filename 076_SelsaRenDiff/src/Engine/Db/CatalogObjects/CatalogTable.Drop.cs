/*
 * Scripts the removal of a table, either to a writer or into a string. A system-versioned table
 * first has versioning switched off and its history table dropped, then the table itself is
 * dropped; the string overload runs the writer overload against a memory stream and reads the
 * result back.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Engine.Comments;
using SelsaRen.Diff.Engine.Helper;
using Sql2008Table = SelsaRen.Common.Scripting.Sql2008Table;
using Sql2016Table = SelsaRen.Common.Scripting.Sql2016Table;

namespace SelsaRen.Diff.Engine.Db.CatalogObjects
{
	/// <summary>
	/// Catalog object for Table
	/// </summary>
	public sealed partial class CatalogTable : CatalogObject
	{

		void ScriptDrop(SqlTable t, StreamWriter script)
		{
			var t2016 = t as Sql2016Table;
			// SQL Server refuses to drop a system-versioned table while versioning is on, so this
			// must come before the drop.
			if (t2016 != null && t2016.IsSystemVersioned)
			{
				script.Write("ALTER TABLE {0} SET(SYSTEM_VERSIONING = OFF){1}", t.QualifiedName, t.Formater.Delimiter);
				if (t2016.HistoryTable != null)
					t2016.HistoryTable.ScriptDrop(script);
			}
			t.ScriptDrop(script);
		}

		void ScriptDrop(SqlTable t, out string script)
		{
			script = string.Empty;
			MemoryStream mstream = new MemoryStream();
			StreamWriter swr = new StreamWriter(mstream, t.Formater.Options.ScriptEncoding);
			ScriptDrop(t, swr);
			// Flush before rewinding, or text still buffered in the writer is missing from the
			// string.
			swr.Flush();
			mstream.Seek(0, SeekOrigin.Begin);
			ScriptFormatProvider.MemoryStreamToString(mstream, out script);
			swr.Close();
		}
	}
}
