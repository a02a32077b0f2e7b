/*
 * Collects the steps of a synchronization script and writes them to a string or a stream; each
 * step creates, drops or changes the disabled state of a whole SQL object or one of its
 * subobjects. ScriptActionsList stores actions in a dictionary under each action's Key, so a
 * second action with the same key is kept, replaced or rejected against the first. Foreign keys
 * and references share one key shape built from both table names and the constraint name, without
 * the action type. A create and a disable of the same constraint therefore collide, and Contains
 * uses this to drop redundant pairs. Script writes every stored action in the dictionary's
 * enumeration order.
 */
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Engine.Helper;

namespace SelsaRen.Diff.Engine.Db.CatalogObjects
{
    public class ScriptAction
    {
        /// <summary>
        /// Source or destination is held in this one flag; InDestination only reads and writes its
        /// inverse.
        /// </summary>
        public bool InSource { get; set; } = true;

        public string Key { get; set; } = "";

        internal ScriptAction(CatalogObject catalogObject, SqlObject sqlObject, SqlSubObject subObject,
            ScriptActionType actionType, bool inSource)
        {
            ScriptObject = catalogObject;
            SqlScriptObject = sqlObject;
            SubObject = subObject;
            ActionType = actionType;
            InSource = inSource;
            // Key is computed once here, and the list stores the action under this value. Changing
            // SubObject, SqlScriptObject or ActionType later through their setters does not
            // refresh it.
            Key = BuildKey();
        }

        public ScriptActionType ActionType { get; set; }

        public bool InDestination
        {
            get { return !InSource; }
            set { InSource = !value; }
        }

        public CatalogObject ScriptObject { get; set; }

        public SqlObject SqlScriptObject { get; set; }

        public SqlSubObject SubObject { get; set; }

        /// <summary>
        /// With a subobject, only Create, Drop and ChangeDisabledState produce script; any other
        /// type returns false with an empty string. Without a subobject the whole SqlScriptObject
        /// is scripted, and only Create and Drop are supported.
        /// </summary>
        public bool BuildScript(out string script)
        {
            script = "";
            if (SubObject != null)
            {
                switch (ActionType)
                {
                    case ScriptActionType.Create:
                        return SubObject.ScriptCreate(out script);
                    case ScriptActionType.Drop:
                        return SubObject.ScriptDrop(out script);
                    case ScriptActionType.ChangeDisabledState:
                        var constraint = SubObject as SqlConstraint;
                        if (constraint != null)
                        {
                            // The disable-state script is the formatter's summary line, then the
                            // check-before-drop text, then the enable or disable statement. A
                            // subobject that is not a constraint leaves the string empty yet still
                            // returns true.
                            script = constraint.Formater.ProcessSummary(ActionType, constraint);
                            script += constraint.CheckBeforeDropStatement;
                            script += constraint.ScriptDisableState("");
                        }

                        return true;
                }
                return false;
            }
            switch (ActionType)
            {
                case ScriptActionType.Create:
                    return SqlScriptObject.ScriptCreate(out script);
                case ScriptActionType.Drop:
                    return SqlScriptObject.ScriptDrop(out script);
                default:
                    return false;
            }
        }

        /// <summary>
        /// A nonzero order replaces the parent's Order while this action is written, and the
        /// finally block restores the saved value even if scripting throws. An order of 0 keeps the
        /// parent's own order.
        /// </summary>
        public bool Script(StreamWriter scriptStream, long order)
        {
            if (SubObject != null)
            {
                var tmpOrder = SubObject.Parent.Order;
                if (order != 0)
                    SubObject.Parent.Order = order;
                try
                {
                    switch (ActionType)
                    {
                        case ScriptActionType.Create:
                            return SubObject.ScriptCreate(scriptStream);
                        case ScriptActionType.Drop:
                            {
                                var reference = SubObject as SqlReference;
                                if (reference != null)
                                {
                                    // A reference is dropped through the table holding the foreign
                                    // key, so Parent is switched to FKTable and that table's Order
                                    // is set for the drop, even when order is 0. Parent is put
                                    // back before the finally block runs, so the finally restores
                                    // the original parent's order, not FKTable's.
                                    var tmpParent = SubObject.Parent;
                                    reference.Parent = reference.FKTable;
                                    var tmpParentOrder = reference.Parent.Order;
                                    reference.Parent.Order = order;
                                    var result = SubObject.ScriptDrop(scriptStream);
                                    reference.Parent.Order = tmpParentOrder;
                                    reference.Parent = tmpParent;
                                    return result;
                                }
                                return SubObject.ScriptDrop(scriptStream);
                            }
                        case ScriptActionType.ChangeDisabledState:
                            var constraint = SubObject as SqlConstraint;
                            if (constraint != null)
                            {
                                scriptStream.Write( constraint.Formater.ProcessSummary(ActionType, constraint));
                                constraint.ScriptCheckBeforeDrop(scriptStream);
                                scriptStream.Write(constraint.ScriptDisableState(""));
                                // In the stream form, only foreign keys and references get a
                                // delimiter after the disable statement; BuildScript adds none.
                                if (constraint is SqlForeignKey || constraint is SqlReference)
                                {
                                    scriptStream.Write(constraint.Formater.Delimiter);
                                }
                            }

                            return true;
                    }
                    return false;
                }
                finally
                {
                    SubObject.Parent.Order = tmpOrder;
                }
            }
            switch (ActionType)
            {
                case ScriptActionType.Create:
                    return SqlScriptObject.ScriptCreate(scriptStream);
                case ScriptActionType.Drop:
                    return SqlScriptObject.ScriptDrop(scriptStream);
                default:
                    return false;
            }
        }

        /// <summary>
        /// Foreign keys and references key on the two tables and the constraint name only, such as
        /// "FKdbo.Orders-dbo.Customers-FK_Orders_Customers", whatever the action type. Bound
        /// objects get a "BO" prefix and their column name. Other subobjects join qualified name,
        /// class name, key and action type with dashes, as in "dbo.Orders-...-Create". Whole
        /// objects become "dbo.Orders-Create-Body".
        /// </summary>
        internal string BuildKey()
        {
            if (SubObject != null)
            {
                var result = BuildKeyForForeignReference(SubObject);
                if (string.IsNullOrEmpty(result))
                {
                    var bo = SubObject as SqlBoundObject;
                    if (bo != null)
                        return string.Format(CultureInfo.InvariantCulture, "BO{0}-{1}-{2}-{3}-{4}",
                            SqlScriptObject.QualifiedName, SubObject.ObjectClassName, SubObject.Key, bo.ColumnName, ActionType);

                    return string.Format(CultureInfo.InvariantCulture, "{0}-{1}-{2}-{3}", SqlScriptObject.QualifiedName,
                        SubObject.ObjectClassName, SubObject.Key, ActionType);
                }
                return result;
            }
            return string.Format(CultureInfo.InvariantCulture, "{0}-{1}-Body", SqlScriptObject.QualifiedName, ActionType);
        }

        /// <summary>
        /// Returns an empty string for anything other than a foreign key or reference, which
        /// BuildKey and RemoveActionsByObject read as "no foreign-reference key".
        /// </summary>
        internal static string BuildKeyForForeignReference(SqlSubObject subObject)
        {
            var foreignKey = subObject as SqlForeignKey;
            if (foreignKey != null)
            {
                return string.Format(CultureInfo.InvariantCulture, "FK{0}-{1}-{2}",
                    foreignKey.FKTable.QualifiedName, foreignKey.RefTable.QualifiedName,
                    foreignKey.Name);
            }

            var reference = subObject as SqlReference;
            if (reference != null)
            {
                return string.Format(CultureInfo.InvariantCulture, "FK{0}-{1}-{2}", reference.FKTable.QualifiedName, reference.RefTable.QualifiedName,
                    reference.Name);
            }

            return "";
        }
    }

    public class ScriptActionsList : IEnumerable
    {
        /// <summary>
        /// Keyed by ScriptAction.Key; AddScriptAction never stores a null or empty key.
        /// </summary>
        public Dictionary<string, ScriptAction> List { get; } = new Dictionary<string, ScriptAction>();

        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        public IEnumerator GetEnumerator()
        {
            return List.Values.GetEnumerator();
        }

        /// <summary>
        /// Returns false for a null action, an empty key, or a destination-side action whose match
        /// is already found; a source-side action replaces the found one. When Contains sets
        /// noNeedAddAction, nothing is stored but true is still returned. Example: with a foreign
        /// key's Create stored, adding its ChangeDisabledState keeps the Create and returns true.
        /// In the reverse order, Contains removes the disable action and the Create is stored
        /// instead.
        /// </summary>
        public bool AddScriptAction(ScriptAction action)
        {
            if (action == null) 
                return false;
            if (string.IsNullOrEmpty(action.Key))
                return false;
            bool noNeedAddAction;
            var founded = Contains(action, out noNeedAddAction);
            if (!noNeedAddAction)
            {
                if (founded)
                {
                    if (!action.InSource)
                        return false;

                    List.Remove(action.Key);
                }
                List.Add(action.Key, action);
            }
            return true;
        }

        public bool AddScriptAction(CatalogObject catalogObject, SqlObject sqlObject, SqlSubObject subObject,
            ScriptActionType actionType, bool inSource)
        {
            var obj = new ScriptAction(catalogObject, sqlObject, subObject, actionType, inSource);
            var added = AddScriptAction(obj);
            return added;
        }

        /// <summary>
        /// Reports whether a matching action is already stored and, through noNeedAddAction,
        /// whether adding this one would be redundant. It can also remove an entry as a side
        /// effect.
        /// </summary>
        public bool Contains(ScriptAction action, out bool noNeedAddAction)
        {
            noNeedAddAction = false;
            ScriptAction existingAction;
            List.TryGetValue(action.Key, out existingAction);
            if (existingAction != null)
            {
                if (existingAction.SubObject != null)
                {
                    if ((existingAction.SubObject is SqlReference || existingAction.SubObject is SqlForeignKey) && existingAction.ActionType == ScriptActionType.ChangeDisabledState &&
                    action.ActionType == ScriptActionType.Create)
                    {
                        // A Create arriving after a disable-state change of the same foreign key
                        // or reference supersedes it. The old entry is removed here, and returning
                        // false lets the caller store the Create in its place.
                        List.Remove(action.Key);
                        return false; // No sense to add and create and delete the same script (Sync)
                    }
                }
                if (existingAction.SubObject != null)
                {
                    if ((existingAction.SubObject is SqlReference || existingAction.SubObject is SqlForeignKey) && existingAction.ActionType == ScriptActionType.Create &&
                    action.ActionType == ScriptActionType.ChangeDisabledState)
                    {
                        // The reverse order keeps the stored Create and tells the caller to add
                        // nothing.
                        noNeedAddAction = true; // No sense to add and create, then drop or DisableCheckConstraint the same script (Sync)
                    }
                }
                // Any other entry with the same key counts as already present.
                if (!noNeedAddAction)
                    return true;
            }
            // With no same-key entry, foreign keys and references are still compared against every
            // stored foreign key or reference by the table-and-name key, in one linear pass over
            // all values. This pass also runs in the Create-then-disable case above, and there it
            // returns true for the stored Create.
            var foreignKey = action.SubObject as SqlForeignKey;
            if (foreignKey != null)
            {
                var key = string.Format(CultureInfo.InvariantCulture, "FK{0}-{1}-{2}",
                    foreignKey.FKTable.QualifiedName, foreignKey.RefTable.QualifiedName, foreignKey.Name);

                foreach (var scriptAction in List.Values)
                {
                    var scriptActionForeignKey = scriptAction.SubObject as SqlForeignKey;
                    if (scriptActionForeignKey != null)
                    {
                        var actionKey = string.Format(CultureInfo.InvariantCulture, "FK{0}-{1}-{2}",
                            scriptActionForeignKey.FKTable.QualifiedName, scriptActionForeignKey.RefTable.QualifiedName, scriptActionForeignKey.Name);

                        if (key == actionKey)
                        {
                            return true;
                        }
                    }

                    var scriptActionReference = scriptAction.SubObject as SqlReference;
                    if (scriptActionReference != null)
                    {
                        string actionKey = "FK" + scriptActionReference.FKTable.QualifiedName + "-" +
                                           scriptActionReference.RefTable.QualifiedName + "-" + scriptActionReference.Name + "";
                        if (key == actionKey)
                        {
                            return true;
                        }
                    }
                }
            }

            var reference = action.SubObject as SqlReference;
            if (reference != null)
            {
                var key = string.Format(CultureInfo.InvariantCulture, "FK{0}-{1}-{2}",
                    reference.FKTable.QualifiedName, reference.RefTable.QualifiedName, reference.Name);

                foreach (var scriptAction in List.Values)
                {
                    var scriptActionForeignKey = scriptAction.SubObject as SqlForeignKey;
                    if (scriptActionForeignKey != null)
                    {
                        var actionKey = string.Format(CultureInfo.InvariantCulture, "FK{0}-{1}-{2}",
                            scriptActionForeignKey.FKTable.QualifiedName, scriptActionForeignKey.RefTable.QualifiedName, scriptActionForeignKey.Name);

                        if (key == actionKey)
                        {
                            return true;
                        }
                    }

                    var scriptActionReference = scriptAction.SubObject as SqlReference;
                    if (scriptActionReference != null)
                    {
                        var actionKey = string.Format(CultureInfo.InvariantCulture, "FK{0}-{1}-{2}",
                            scriptActionReference.FKTable.QualifiedName, scriptActionReference.RefTable.QualifiedName, scriptActionReference.Name);

                        if (key == actionKey)
                        {
                            return true;
                        }
                    }
                }
            }


            return false;
        }

        /// <summary>
        /// Removes only the entry under the foreign-reference key, which every action type for that
        /// constraint shares. Other subobjects give an empty key, which is never stored, so nothing
        /// is removed for them.
        /// </summary>
        public void RemoveActionsByObject(SqlSubObject subObject)
        {
            var foreignKey = ScriptAction.BuildKeyForForeignReference(subObject);
            if (List.ContainsKey(foreignKey))
            {
                List.Remove(foreignKey);
            }
        }

        /// <summary>
        /// Each action is written with order 0, so parents keep their own order, except reference
        /// drops, which set FKTable's Order to 0 for the drop. Per-action results are ignored and
        /// true is always returned.
        /// </summary>
        public bool Script(StreamWriter scriptStream)
        {
            foreach (ScriptAction action in List.Values)
                action.Script(scriptStream, 0);
            return true;
        }
    }
}
