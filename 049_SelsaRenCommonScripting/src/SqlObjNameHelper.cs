using System;
using System.IO;

namespace SelsaRen.Common.Scripting
{
	/// <summary>
	/// File names for scripted objects.
	/// </summary>
	public static class SqlObjNameHelper
	{
		/// <summary>
		/// destinationPath\ObjectClassName\[owner.]name.sql, with characters that a file name
		/// cannot hold replaced by '_'.
		/// </summary>
		public static string GetObjectFilePath(string destinationPath, ISqlObject obj)
		{
			string name = Scripting.ObjectTypeHasSchema(obj.ObjectClass) && !string.IsNullOrEmpty(obj.Owner)
				? obj.Owner + "." + obj.Name
				: obj.Name;
			foreach (char c in Path.GetInvalidFileNameChars())
				name = name.Replace(c, '_');
			return Path.Combine(Path.Combine(destinationPath, obj.ObjectClassName), name + ".sql");
		}

		public static string GetObjectFilePath(string destinationPath, SqlObjClass type, string schema, string name)
		{
			string fileName = Scripting.ObjectTypeHasSchema(type) && !string.IsNullOrEmpty(schema)
				? schema + "." + name
				: name;
			foreach (char c in Path.GetInvalidFileNameChars())
				fileName = fileName.Replace(c, '_');
			return Path.Combine(Path.Combine(destinationPath, type.ToString()), fileName + ".sql");
		}

		/// <summary>
		/// The class named by a type text such as "PROCEDURE" or "XML SCHEMA COLLECTION" (case and spaces ignored);
		/// Unknown when no class has that name.
		/// </summary>
		public static SqlObjClass GetSQLObjectClass(string typeName)
		{
			SqlObjClass objClass;
			return Enum.TryParse((typeName ?? string.Empty).Replace(" ", string.Empty), true, out objClass) && Enum.IsDefined(typeof(SqlObjClass), objClass)
				? objClass
				: SqlObjClass.Unknown;
		}

		/// <summary>
		/// Reads a table data script path, folder\[schema.]name [Data].sql, back to the table it holds.
		/// </summary>
		public static void ReturnSchemaTypeAndNameFromPath(string path, out SqlObjClass type, out string schema, out string name)
		{
			type = SqlObjClass.Table;
			string fileName = Path.GetFileNameWithoutExtension(path);
			if (fileName.EndsWith(" [Data]", StringComparison.Ordinal))
				fileName = fileName.Substring(0, fileName.Length - " [Data]".Length);
			int dot = fileName.IndexOf('.');
			schema = dot > 0 ? fileName.Substring(0, dot) : string.Empty;
			name = dot > 0 ? fileName.Substring(dot + 1) : fileName;
		}
	}
}
