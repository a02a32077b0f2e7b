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
	}
}
