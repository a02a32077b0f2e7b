/*
 * Builds a scripting engine from a set of script files and collects the parse errors reported
 * while it loads. GetScripter stores the folder paths and an error accumulator in static fields,
 * then gives MetadataSource two callbacks: ProcessParseErrors appends messages to the accumulator,
 * and GetObjectScript reads object scripts from the stored folders. The errors gathered during
 * Reload are handed back through the out parameter.
 */
using SelsaRen.Common.ScriptMetadata;
using SelsaRen.Common.ScriptMetadata.Internal.Objects;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Scripting.Metadata;
using System;
using System.Collections.ObjectModel;
using System.IO;

namespace SelsaRen.Common.ScriptMetadata
{
	/// <summary>
	/// Partial scripting
	/// </summary>
	public static class PartialScripting
	{
		private static string s_parseErrors = string.Empty;
		private static string s_scriptFolderPath;
		private static string s_alternativeScriptFolderPath;

		/// <summary>
		/// Scritper lader
		/// </summary>
		/// <param name="scriptPathArray">array of scripts to use for scriper</param>
		/// <param name="errors">errors reported by scripper</param>
		/// <param name="alternativeScriptFolderPath">alternative script folderpath</param>
		/// <returns>loaded scripter</returns>
		public static IScripting GetScripter(ReadOnlyCollection<string> scriptPathArray, out string errors, string alternativeScriptFolderPath = null)
		{
			// Static state is reset first, so errors and the alternative folder from an earlier
			// call do not carry over.
			errors = string.Empty;
			s_parseErrors = string.Empty;
			s_alternativeScriptFolderPath = alternativeScriptFolderPath;

			if (scriptPathArray == null || scriptPathArray.Count == 0)
				return null;

			// The script root is two directory levels above the first path, so for
			// root/Tables/a.sql it is root; a null result stops setup.
			s_scriptFolderPath = GetScriptFolderPath(scriptPathArray[0]);
			if (s_scriptFolderPath == null)
				return null;

			MetadataSource metadata = new MetadataSource(scriptPathArray)
			{
				OnParseError = ProcessParseErrors,
				GetObjectScript = GetObjectScript
			};

			SelsaRen.Common.Scripting.Scripting scripting = new SelsaRen.Common.Scripting.Scripting();
			scripting.Init(metadata);
			// Reload runs after Init has wired the callbacks, so any parse errors it reports
			// collect in s_parseErrors before they are copied out below.
			scripting.Reload();

			errors = s_parseErrors;
			return scripting;
		}

		private static string GetScriptFolderPath(string scriptPath)
		{
			try
			{
				string path = Path.GetDirectoryName(Path.GetDirectoryName(scriptPath));
				return Directory.Exists(path) ? path : null;
			}
			catch (Exception ex)
			{
				// A path failure is recorded in the accumulator rather than thrown.
				ProcessParseErrors(ex.Message);
				return null;
			}
		}

		private static void ProcessParseErrors(string error)
		{
			// Each non-empty message gets a leading newline, so collected errors begin with a
			// newline; null or empty messages are ignored.
			if (!string.IsNullOrEmpty(error))
				s_parseErrors += "\n" + error;
		}

		private static string GetObjectScript(SqlObjClass objectClass, string schema, string name)
		{
			// Looks in the main folder first, then in the alternative folder, and returns an empty
			// string when neither file exists.
			string script = SqlObjNameHelper.GetObjectFilePath(s_scriptFolderPath, objectClass, schema, name);
			if (File.Exists(script))
				return File.ReadAllText(script);

			script = SqlObjNameHelper.GetObjectFilePath(s_alternativeScriptFolderPath, objectClass, schema, name);
			if (File.Exists(script))
				return File.ReadAllText(script);

			return string.Empty;
		}
	}
}
