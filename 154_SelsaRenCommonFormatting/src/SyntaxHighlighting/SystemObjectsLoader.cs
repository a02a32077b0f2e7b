/*
 * Provides per-server-version catalogs of system extended procedures read from text resources
 * embedded in this assembly. Each of the four catalogs is loaded on first request and then kept in
 * a static field. Each non-empty resource line becomes a procedure ScriptObject in schema "sys",
 * and the lines are added to a new ScriptObjectMetadataHelper in one batch.
 */
using System.IO;
using System.Reflection;
using SelsaRen.Common.Formatting.Metadata;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Formatting.Helpers;
using System.Collections.Generic;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting
{
    internal class SystemObjectsLoader
    {
        /// <summary>
        /// These must match the embedded resource names exactly; otherwise loading logs an error
        /// and yields an empty helper.
        /// </summary>
        private const string EXTENDED_PROCEDURES2000 = "SelsaRen.Common.Formatting.SyntaxHighlighting.SystemObjects.ExtendedProcedures2000";
        private const string EXTENDED_PROCEDURES2005 = "SelsaRen.Common.Formatting.SyntaxHighlighting.SystemObjects.ExtendedProcedures2005";
        private const string EXTENDED_PROCEDURES2008 = "SelsaRen.Common.Formatting.SyntaxHighlighting.SystemObjects.ExtendedProcedures2008";
        private const string EXTENDED_PROCEDURES2012 = "SelsaRen.Common.Formatting.SyntaxHighlighting.SystemObjects.ExtendedProcedures2012";

        private static ScriptObjectMetadataHelper s_systemObjects2000;
        private static ScriptObjectMetadataHelper s_systemObjects2005;
        private static ScriptObjectMetadataHelper s_systemObjects2008;
        private static ScriptObjectMetadataHelper s_systemObjects2012;

        /// <summary>
        /// The helper is cached even when its resource is missing, because an empty helper is still
        /// non-null, so a failed load is not retried.
        /// </summary>
        private static ScriptObjectMetadataHelper SystemObjects2000 => s_systemObjects2000 ?? (s_systemObjects2000 = LoadSystemObjects2000());

        private static ScriptObjectMetadataHelper SystemObjects2005 => s_systemObjects2005 ?? (s_systemObjects2005 = LoadSystemObjects2005());

        private static ScriptObjectMetadataHelper SystemObjects2008 => s_systemObjects2008 ?? (s_systemObjects2008 = LoadSystemObjects2008());

        private static ScriptObjectMetadataHelper SystemObjects2012 => s_systemObjects2012 ?? (s_systemObjects2012 = LoadSystemObjects2012());

        /// <summary>
        /// Only exact matches pick the middle buckets. Below 90 gives the first catalog, 90 gives
        /// the second and 100 gives the third. Anything else, such as 95, 105 or the 110 default
        /// used by SyntaxHighlighterTab, gives the last one.
        /// </summary>
        internal static ScriptObjectMetadataHelper GetSystemObjectMetadata(int serverVersion)
        {
            if (serverVersion < 90)
                return SystemObjects2000;
            else if (serverVersion == 90)
                return SystemObjects2005;
            else if (serverVersion == 100)
                return SystemObjects2008;
            else 
                return SystemObjects2012;
        }

        private static void LoadSystemObject(string resource, ScriptObjectMetadataHelper metadataHelper)
        {
            // Returns null when no resource of that name is embedded.
            Stream fileStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resource);
            if (fileStream == null)
            {
                FormattingLogger.Instance.Error("Not loading system objects from {0}", resource);
                return;
            }
            StreamReader stream = new StreamReader(fileStream);
            List<SyntaxHighlighting.ScriptObjects.ScriptObject> objects = new List<SyntaxHighlighting.ScriptObjects.ScriptObject>();
            while (!stream.EndOfStream)
            {
                string procedure = stream.ReadLine();
                // Blank lines are skipped, and other lines are used as names exactly as read,
                // without trimming.
                if (!string.IsNullOrEmpty(procedure))
                {
                    ScriptObjects.ScriptObject scriptObject = new SyntaxHighlighting.ScriptObjects.ScriptObject(null, metadataHelper);
                    scriptObject.Name = procedure;
                    // Every loaded object is a procedure in the "sys" schema whatever the line
                    // holds.
                    scriptObject.SchemaName = "sys";
                    // Marked as not needing a column reload.
                    scriptObject.NeedReloadColumns = false;
                    scriptObject.ObjectType = SqlTypes.Procedure;
                    scriptObject.IsDropped = false;
                    objects.Add(scriptObject);
                }
            }

            // Closing the reader also closes the underlying resource stream.
            stream.Close();
            // All objects are added in one batch after the whole resource has been read.
            metadataHelper.AddObjects(objects.ToArray());
        }

        private static ScriptObjectMetadataHelper LoadSystemObjects2000()
        {
            ScriptObjectMetadataHelper metadataHelper = new ScriptObjectMetadataHelper();
            LoadSystemObject(EXTENDED_PROCEDURES2000, metadataHelper);

            return metadataHelper;
        }

        private static ScriptObjectMetadataHelper LoadSystemObjects2005()
        {
            ScriptObjectMetadataHelper metadataHelper = new ScriptObjectMetadataHelper();
            LoadSystemObject(EXTENDED_PROCEDURES2005, metadataHelper);

            return metadataHelper;
        }

        private static ScriptObjectMetadataHelper LoadSystemObjects2008()
        {
            ScriptObjectMetadataHelper metadataHelper = new ScriptObjectMetadataHelper();
            LoadSystemObject(EXTENDED_PROCEDURES2008, metadataHelper);

            return metadataHelper;
        }

        private static ScriptObjectMetadataHelper LoadSystemObjects2012()
        {
            ScriptObjectMetadataHelper metadataHelper = new ScriptObjectMetadataHelper();
            LoadSystemObject(EXTENDED_PROCEDURES2012, metadataHelper);

            return metadataHelper;
        }
    }
}
