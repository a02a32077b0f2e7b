using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Scripting.Types;

namespace SelsaRen.Common.ScriptMetadata
{
    /// <summary>
    /// Folders, resolver and error text are kept per GetScripter call and handed to each object
    /// script lookup.
    /// </summary>
    public static class PartialScripting
    {
        /// <summary>
        /// Gets the @scripter instance based on the objects from the folders provided by scrpt paths list
        /// </summary>
        /// <param name="scriptPathArray">a list of full paths to the scripts</param>
        /// <param name="errors">parse errors for all the scripts</param>
        /// <param name="alternativeScriptFolderPath">an alternative folder to get an object from if it was not found in the main folder</param>
        /// <param name="resolveFileNameFunc">a function to resolve a file name</param>
        public static IScripting GetScripter(ReadOnlyCollection<string> scriptPathArray, out string errors, string alternativeScriptFolderPath = null, Func<string, SqlObjClass, string, string, string> resolveFileNameFunc = null)
        {
            errors = string.Empty;
            // Cleared before the early returns so errors from a previous call never leak into this
            // one's result.
            string parseErrors = string.Empty;
            if (scriptPathArray == null || scriptPathArray.Count == 0)
            {
                return null;
            }

            //get the first file folder to be used for dependent objects
            string scriptFolderPath = GetScriptFolderPath(scriptPathArray[0]);

            // A missing folder or a path that cannot be parsed yields null; in the latter case the
            // message is not copied into the out parameter.
            if (scriptFolderPath == null)
            {
                return null;
            }

            MetadataSource source = new MetadataSource(scriptPathArray)
            {
                OnParseError = error =>
                {
                    if (!string.IsNullOrEmpty(error))
                    {
                        parseErrors += "\n" + error;
                    }
                },
                GetObjectScript = (objectClass, schema, name) =>
                    GetObjectScript(scriptFolderPath, alternativeScriptFolderPath, resolveFileNameFunc, objectClass, schema, name),
            };

            Scripting.Scripting scripter = new Scripting.Scripting();
            scripter.Init(source);
            // Parse errors arrive through OnParseError during Reload, so errors must be read
            // only after it returns.
            scripter.Reload();
            errors = parseErrors;

            return scripter;
        }

        /// <summary>
        /// Gets the path of the parent folder of the folder that contains the script file path provided
        /// </summary>
        /// <param name="scriptPath">a full file path</param>
        private static string GetScriptFolderPath(string scriptPath)
        {
            try
            {
                // Two levels up: the file's own folder, then its parent, e.g. "C:\s\Tables\t.sql"
                // gives "C:\s".
                string folderPath = Path.GetDirectoryName(Path.GetDirectoryName(scriptPath));
                return !Directory.Exists(folderPath) ? null : folderPath;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Returns a list of types in the case <see cref="SqlObjClass"/> contains combination of flags
        /// </summary>
        private static List<SqlObjClass> GetDependentTypes(SqlObjClass objectClass)
        {
            // x & (x - 1) is zero only when at most one bit is set, e.g. 4 & 3 = 0 but 6 & 5 = 4;
            // a zero value also takes this branch.
            if ((((long)objectClass & ((long)objectClass - 1)) == 0))
            {
                return new List<SqlObjClass>() { objectClass };
            }
            else
            {
                List<SqlObjClass> result = new List<SqlObjClass>();
                // Enum values that are themselves combinations match too whenever they share a bit
                // with objectClass, and are returned alongside the single flags.
                foreach (var item in Enum.GetValues(typeof(SqlObjClass)))
                {
                    if ((long)(objectClass & (SqlObjClass)item) != 0)
                    {
                        result.Add((SqlObjClass)item);
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Tries to get an object script from the <paramref name="scriptFolderPath"/> <paramref name="alternativeScriptFolderPath"/> fodlers 
        /// or returns an empty string
        /// </summary>
        private static string GetObjectScript(string scriptFolderPath, string alternativeScriptFolderPath, Func<string, SqlObjClass, string, string, string> resolveFileNameFunc,
            SqlObjClass objectClass, string schema, string name)
        {
            //try to find files with the scripts for the dependent types and return the file content in the current one is found
            List<SqlObjClass> dependentTypes = GetDependentTypes(objectClass);
            foreach (SqlObjClass type in dependentTypes)
            {
                // For each type the main folder is tried before the fallback one, and the first
                // existing file wins.
                string filePath = resolveFileNameFunc == null ?
                    SqlObjNameHelper.GetObjectFilePath(scriptFolderPath, type, schema, name) :
                    resolveFileNameFunc(scriptFolderPath, type, schema, name);
                //try to get script from the first folder
                if (File.Exists(filePath))
                {
                    return File.ReadAllText(filePath);
                }

                //try to get script from the alternnative folder
                filePath = resolveFileNameFunc == null ?
                    SqlObjNameHelper.GetObjectFilePath(alternativeScriptFolderPath, type, schema, name) :
                    resolveFileNameFunc(alternativeScriptFolderPath, type, schema, name);
                if (File.Exists(filePath))
                {
                    return File.ReadAllText(filePath);
                }
            }

            // An empty string, not null, signals that no script was found in either folder.
            return string.Empty;
        }
    }
}
