/*
 * Holds per-statement state for refactors: the current schema, and whether an object body is open
 * along with the data sources collected for it. It also carries metadata, a script objects handler
 * and a statement counter, which this class only stores.
 */
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Helpers;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors
{
    internal class RefactorContext
    {
        internal List<DataSource> BodyDataSources { get; } = new List<DataSource>();

        internal RefactorContext()
        {
            Clear();
        }

        internal RefactorContext(ScriptObjectsHandler scriptObjectsHandler)
            : this()
        {
            ScriptObjectsHandler = scriptObjectsHandler;
        }

        internal string CurrentSchema { get; set; }

        internal bool InObjectBody { get; private set; }

        internal MetadataHelper MetadataHelper { get; set; }

        internal ScriptObjectsHandler ScriptObjectsHandler { get; }

        internal int StatementNumber { get; set; }

        internal void Clear()
        {
            CurrentSchema = string.Empty;

            // BodyDataSources is emptied only while InObjectBody is set; otherwise the list is
            // left as it is.
            if (InObjectBody)
            {
                BodyDataSources.Clear();
                InObjectBody = false;
            }
        }

        internal ObjectName CreateObjectName(Token token)
        {
            ObjectName objName = ObjectName.GetObjectName(token);

            // A name parsed without a schema takes CurrentSchema. After Clear that is empty, so
            // the schema stays empty until a caller sets CurrentSchema.
            if (string.IsNullOrEmpty(objName.SchemaName))
            {
                objName.SchemaName = CurrentSchema;
            }

            return objName;
        }

        internal void EnterInBody()
        {
            InObjectBody = true;
        }
    }
}
