/*
 * Turns view and function schema-binding actions into script text: each object is scripted as an
 * ALTER without SCHEMABINDING for the pre-change script and, when its definition is kept, re-bound
 * in the post-change script. ProcessUnbindingObjects orders the queued actions in
 * unbindSchemaBindingActions and hands each ALTER action to UnbindSchemaBindingObject. It writes
 * constraint drop scripts for table sub-objects straight into the before list. Results go into two
 * SortedLists keyed by long order values. Summaries are added to CurrentProject for each unbind
 * and rebind. CompareByTopOrderUserAddRolesForCreate orders those summaries.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Properties;
using System.Collections;
using SelsaRen.Diff.Engine.Db.CatalogObjects;
using SelsaRen.Diff.Engine.Db;
using System.IO;
using CommonLib = SelsaRen.Common.CommonLib;
using SelsaRen.Diff.Engine.Comments;
using SelsaRen.Common.Dependency;

namespace SelsaRen.Diff.Engine.Db
{
    /// <summary>
    /// Implements functionality of the structure catalog.
    /// </summary>
    public partial class StructureCatalog : IStructureCatalog, ICatalog, CatalogObjects.IMatchedObjectsCollection, ICollection, IEnumerable, IDisposable
    {
        /// <summary>
        /// Appends the unbinding script to before and any rebinding script to after; unbindOrder
        /// becomes the TopOrder of the unbind summary.
        /// </summary>
        protected void UnbindSchemaBindingObject(CatalogObjects.ScriptAction action, ref string before, ref string after, long unbindOrder)
        {
            // Only views and functions whose script object is a SqlCommentedObject are handled;
            // anything else leaves before and after untouched.
            if (action.ScriptObject == null || action.SqlScriptObject == null)
                return;
            if (action.SqlScriptObject.ObjectClass != SqlObjClass.View &&
                action.SqlScriptObject.ObjectClass != SqlObjClass.Function)
                return;
            SqlCommentedObject sqlComObj = action.SqlScriptObject as SqlCommentedObject;
            if (sqlComObj == null)
                return;

            // The shared formatter options are switched off for this script and restored
            // afterwards, so later scripting of the same object is unaffected.
            bool oldCheck = sqlComObj.Body.Formater.Options.CheckForExistence;
            sqlComObj.Body.Formater.Options.CheckForExistence = false;
            MemoryStream stream = new MemoryStream();
            StreamWriter writer = new StreamWriter(stream);
            // The ALTER text is written to an in-memory stream, which is rewound before being read
            // back as a string.
            sqlComObj.Body.ScriptAlter(sqlComObj.Body, writer);
            writer.Flush();
            stream.Seek(0, SeekOrigin.Begin);
            string streamString = string.Empty;
            ScriptFormatProvider.MemoryStreamToString(stream, out streamString);

            // Strips the schema binding clause from the scripted ALTER, giving the statement that
            // releases the binding.
            CatalogObject.RemoveSchemaBinding(ref streamString);

            action.ScriptObject.isUnbinded = true;

            writer.Close();
            sqlComObj.Body.Formater.Options.CheckForExistence = oldCheck;

            before += streamString;
            Summary binding = new Summary(string.Format(GuiStrings.SummaryUnbindEx, 
                sqlComObj.Owner, sqlComObj.Name), GuiStrings.SummaryUnbind, sqlComObj, null);
            CurrentProject.Summaries.Add(binding, 1);

            binding.TopOrder = unbindOrder;
            action.ScriptObject.isUnbinded = true;

            // A rebind is scripted only when the object is not forced to be created and its body
            // is unchanged: equal, or different without the ANSI or Body diff codes.
            if (action.ScriptObject != null && !action.ScriptObject.EnforceCreate)
            {
                if (action.ScriptObject.Equal ||
                    action.ScriptObject.Different &&
                    !action.ScriptObject.Diff.Get(DiffCode.ANSI) &&
                    !action.ScriptObject.Diff.Get(DiffCode.Body))
                {
                    oldCheck = sqlComObj.Body.Formater.Options.CheckForExistence;
                    sqlComObj.Body.Formater.Options.CheckForExistence = false;
                    string script = string.Empty;

                    // IncludeError and UseBlankDelimiter are saved here and restored right after
                    // scripting, as CheckForExistence is.
                    bool includeError = sqlComObj.Body.Formater.Options.IncludeError;
                    bool useBlankDelimiter = sqlComObj.Body.Formater.Options.UseBlankDelimiter;

                    sqlComObj.Body.Formater.Options.IncludeError = false;
                    sqlComObj.Body.Formater.Options.UseBlankDelimiter = true;
                    // This ALTER keeps the schema binding, unlike the unbinding script, and is
                    // wrapped for execution as dynamic SQL.
                    sqlComObj.Body.ScriptAlter(sqlComObj.Body, out script);
                    script = sqlComObj.Body.Formater.EncloseInExecuteSql(script);

                    sqlComObj.Body.Formater.Options.IncludeError = includeError;
                    sqlComObj.Body.Formater.Options.UseBlankDelimiter = useBlankDelimiter;

                    stream = new MemoryStream();
                    writer = new StreamWriter(stream);

                    // Index creation is appended only for views that compare equal and have at
                    // least one index.
                    if (action.ScriptObject.Equal)
                    {
                        SqlView view = action.SqlScriptObject as SqlView;
                        if (view != null &&
                            view.Indexes.Count > 0)
                        {
                            view.ScriptCreateIndexes(writer);
                        }
                    }

                    writer.Flush();
                    stream.Seek(0, SeekOrigin.Begin);
                    streamString = string.Empty;
                    ScriptFormatProvider.MemoryStreamToString(stream, out streamString);
                    writer.Close();
                    sqlComObj.Body.Formater.Options.CheckForExistence = oldCheck;
                    after += script;
                    after += streamString;

                    Summary binded = new Summary(string.Format(GuiStrings.SummaryBindEx, sqlComObj.Owner,
                        sqlComObj.Name), GuiStrings.SummaryBind,
                        sqlComObj, null);
                    CurrentProject.Summaries.Add(binded, 1);
                    // The rebind summary takes the object's CreateOrder, so it sorts among
                    // creation steps rather than with the unbind step.
                    binded.TopOrder = action.ScriptObject.CreateOrder;
                }
            }
        }

        private void ProcessUnbindingObjects(SortedList scriptBefore, SortedList scriptAfter,
            long beforeTransactionMaxOrder)
        {
            // Drop actions get keys counting up from long.MinValue and ALTER actions get keys
            // counting down from long.MaxValue. As a result, all drops come first in queue order,
            // then ALTERs in reverse queue order.
            SortedList<long, CatalogObjects.ScriptAction> orderedList = new SortedList<long, CatalogObjects.ScriptAction>();
            long minOrder = long.MaxValue;
            long maxOrder = long.MinValue;
            foreach (CatalogObjects.ScriptAction action in unbindSchemaBindingActions.List.Values)
            {
                if (action.ActionType == ScriptActionType.Alter)
                {
                    orderedList.Add(minOrder--, action);
                }
                else if (action.ActionType == ScriptActionType.Drop)
                {
                    orderedList.Add(maxOrder++, action);
                }
                else if (action.ActionType == ScriptActionType.Alter)
                {
                    orderedList.Add(action.ScriptObject.CreateOrder, action);
                }
            }
            int i = 0;

            foreach (CatalogObjects.ScriptAction action in orderedList.Values)
            {
                // Orders fall as i rises, e.g. beforeTransactionMaxOrder 100 with 3 actions gives
                // 103, 102, 101, all above the existing before entries.
                long order = beforeTransactionMaxOrder + orderedList.Count - i;
                if (action.ActionType == ScriptActionType.Alter)
                {
                    string before = string.Empty;
                    string after = string.Empty;
                    UnbindSchemaBindingObject(action, ref before, ref after, order);

                    // The before script is keyed by the computed order, while the after script is
                    // keyed by CreateOrder and skipped if that key is already present. The
                    // non-generic SortedList rejects duplicate keys.
                    scriptBefore.Add(order, before);
                    if (!string.IsNullOrEmpty(after) && action.ScriptObject != null && !scriptAfter.ContainsKey(action.ScriptObject.CreateOrder))
                    {
                        scriptAfter.Add(action.ScriptObject.CreateOrder, after);
                    }
                }
                else if (action.ActionType == ScriptActionType.Alter)
                {
                    CatalogTable table = action.ScriptObject as CatalogTable;
                    if (table != null &&
                        action.SubObject != null && !table.NeedFullRecreate && !table.EnforceCreate)
                    {
                        if (!scriptAfter.ContainsKey(long.MaxValue - i))
                        {
                            scriptAfter.Add(long.MaxValue - i, table.ScriptCreateConstraint(action.SubObject));
                        }

                        table.createdSqlConstraints.Add(action.SubObject);
                    }
                }
                else if (action.ActionType == ScriptActionType.Drop)
                {
                    CatalogTable table = action.ScriptObject as CatalogTable;
                    if (table != null &&
                        action.SubObject != null)
                    {
                        // Keys from long.MinValue + i sort ahead of every unbinding script. The
                        // ContainsKey check stops a duplicate-key exception.
                        if (!scriptBefore.ContainsKey(long.MinValue + i))
                        {
                            scriptBefore.Add(long.MinValue + i, table.ScriptDropConstraint(action.SubObject));
                        }

                        table.droppedSqlConstraints.Add(action.SubObject);
                    }
                }
                i++;
            }

        }

        /// <summary>
        /// Sorts summaries by TopOrder, then by SubOrder, returning -1, 0 or 1. A null summary
        /// counts as having TopOrder and SubOrder of 1.
        /// </summary>
        private int CompareByTopOrderUserAddRolesForCreate(Summary x, Summary y)
        {
            long xTop = 1;
            long yTop = 1;

            if (x != null) xTop = x.TopOrder;
            if (y != null) yTop = y.TopOrder;
            // For example, two summaries with TopOrder 5 and SubOrders 2 and 7 compare as -1.
            if (xTop == yTop)
            {
                return Math.Sign((x != null ? x.SubOrder : 1) - (y != null ? y.SubOrder : 1));
            }
            else
            {
                return Math.Sign(xTop - yTop);
            }
        }
 
    }
}
