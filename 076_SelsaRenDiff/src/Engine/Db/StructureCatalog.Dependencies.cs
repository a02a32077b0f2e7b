/*
 * Works out which catalog objects must be scripted along with the ones chosen for synchronization,
 * and which extra script actions they need. InvestigateDependencies seeds a work list from
 * compared, syncable objects. It then rescans every catalog object in repeated passes, calling
 * FillNewDependencies for source-side objects and FillParents for destination-side ones, and
 * collects the results into keyed lists. HandleParents walks the parent links and first asks
 * GetAppropriateScriptActionForParentDep for targeted actions such as unbinds, alters or column
 * drop and create; otherwise it may force the parent to be dropped and recreated. Actions
 * accumulate in each object's DependentActions and in the shared unbindSchemaBindingActions list,
 * while parents pulled in are put on the work list, which triggers another pass.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Engine.Db.CatalogObjects;
using SelsaRen.Common.CommonLib;

namespace SelsaRen.Diff.Engine.Db
{
    /// <summary>
    /// Represents collection of <see cref="SelsaRen.Diff.Engine.Db.CatalogObjects.CatalogObject"/> objects
    /// </summary>
    public partial class StructureCatalog : IStructureCatalog
    {
        #region methods

        /// <summary>
        /// A main function for investigating and handling all dependent objects and parents.
        /// If the include dependent objects option is turned on it detects dependent objects.
        /// </summary>
        /// <returns>Returns true if successfully executed</returns>
        private bool InvestigateDependencies()    
        {
            // Returns false before any object is cleared or flagged, so a false result means no
            // investigation took place.
            if (currentProject.DoNotUseParser)
            {
                return false;
            }

            // It does not make sence if there are not objects (we do not have to take care about dependencies)
            if (!HasObjectsToSynchronize)
            {
                return false;
            }
            
            // associates currently listed objects 
            // these filled objects (parents) will be processed 
            // for searching new dependencies - recursively
            System.Collections.ArrayList listForTest = new System.Collections.ArrayList(Objects.Count);
            // Every object's DependentActions is emptied first, so actions from an earlier
            // investigation never pile up with the ones built in this run. Only compared objects
            // that pass AllowSync seed the work list; if none qualify, the loop below never runs,
            // yet the method still returns true.
            foreach (CatalogObject catalObj in Objects)
            {
                catalObj.DependentActions.List.Clear();
                // Objects that were not compared are never seeds, and the pass loop below also
                // skips them.
                if (catalObj.Compared && AllowSync(catalObj))
                {
                    listForTest.Add(catalObj);
                }
            }

            // These keyed lists are reused across passes. newDependents is cleared at the start of
            // each pass and newParents is emptied by HandleParents at its end. processedParent and
            // processedForParents are never cleared here, so they carry over for the whole
            // investigation.
            SortedList<string, ParentDep> newDependents = new SortedList<string, ParentDep>();
            SortedList<string, ParentDep> newParents = new SortedList<string, ParentDep>();
            SortedList<string, string> processedParent = new SortedList<string, string>();
            // Holds destination objects for which FillParents returned true; later passes skip
            // them, so each object's parents are gathered successfully at most once.
            List<CatalogObject> processedForParents = new List<CatalogObject>();

            // The work list is only counted here. Each pass rescans all of Objects, and a further
            // pass happens only when HandleNewDependencies or HandleParents add something after
            // the list was cleared.
            while(listForTest.Count > 0)
            {
                newDependents.Clear();
                foreach (CatalogObject catalObj in Objects)
                {
                    if (!catalObj.Compared)
                    {
                        continue;
                    }
                    // New dependents are looked for only for objects present in the source, only
                    // when a source parser exists, and only when the project asks for dependent
                    // objects.
                    if (catalObj.InSource &&
                        currentProject.SourceDatabase.Parser != null &&
                        currentProject.Options.IncludeDependentObjects)
                    {
                        FillNewDependencies(newDependents, catalObj);
                    }

                    // Parents are gathered from the destination side whatever the
                    // include-dependent-objects option says, so HandleParents still runs its
                    // option-independent checks, such as the schema-binding ones.
                    if (catalObj.InDestination &&
                        currentProject.DestinationDatabase.Parser != null &&
                        !processedForParents.Contains(catalObj))
                    {
                        // A false result leaves the object out of processedForParents, so its
                        // parents are tried again on the next pass.
                        if (FillParents(newParents, processedParent, catalObj))
                        {
                            processedForParents.Add(catalObj);
                        }
                    }
                }

                // Cleared before the handlers run, so only objects they add during this pass keep
                // the loop going.
                listForTest.Clear();
                if (currentProject.Options.IncludeDependentObjects)
                {
                    HandleNewDependencies(listForTest, newDependents);
                }
                // Parents are handled after new dependents, and the option is passed on because
                // HandleParents applies several rules, including queuing, only when dependent
                // objects are included.
                HandleParents(listForTest, newParents, currentProject.Options.IncludeDependentObjects);
            }

            // Final sweep: any object that ended up with dependent actions gets
            // CheckedForSynchronize set to the inverse of TreatSyncListAsExclude. With that option
            // true the flag becomes false; with it false the flag becomes true.
            foreach (CatalogObject catalObj in Objects)
            {
                if (catalObj.DependentActions.List.Count > 0)
                {
                    catalObj.CheckedForSynchronize = !currentProject.Options.CommonGeneral.TreatSyncListAsExclude;
                }
            }

            return true;
        }

        /// <summary>
        /// This function analazyes parent dependency and gets appropriate script action for the dependency if posible.
        /// </summary>
        private bool GetAppropriateScriptActionForParentDep(ParentDep dep)
        {
            // dependency is not provided
            if (dep == null)
            {
                return false;
            }

            // dependent object and parent are not provided
            if (dep.Obj == null || dep.Parent == null)
            {
                return false;
            }

            // The return value tells HandleParents, for rule, default and data type links, whether
            // a targeted action covers the link. False (null input, a forced table recreate, or a
            // function signature using the type) sends it on to the generic handling there.
            // sqlTable is the destination side of the parent table, or null when the table is not
            // in destination, which disables every per-table branch below.
            CatalogTable catalogTable = dep.Parent as CatalogTable;
            SqlTable sqlTable;
            if (catalogTable != null)
            {
                sqlTable = catalogTable.InDestination ? catalogTable.TableDestination : null;      
                // dep.Obj is the referenced object and dep.Parent the table that depends on it;
                // each case reads the destination definition of dep.Obj and does nothing when it
                // is absent or of another type.
                switch (dep.Obj.ObjectClass)
                {
                    case SqlObjClass.Function:
                        {
                            // create script action for every computed column so it can be recreated using new function definition
                            SqlFunction function = dep.Obj.InDestination ? dep.Obj.SqlObjectDestination as SqlFunction : null;
                            if (sqlTable != null && function != null)
                            {
                                foreach (SqlColumn column in sqlTable.Columns)
                                {
                                    // Only computed columns whose expression calls this function
                                    // are affected; other columns are skipped.
                                    if (!column.IsComputed || !DatabaseMetadataCatalog.ContainsFunctionCall(function, column.ComputedText))
                                    {
                                        continue;
                                    }
                                    // When the table is already being fully recreated and the
                                    // function is scripted and differs in its body, forcing the
                                    // function itself to drop, and to create when a source
                                    // definition exists, replaces any per-column actions.
                                    if (catalogTable.NeedFullRecreate &&
                                        dep.Obj.IncludeInSyncScript &&
                                        dep.Obj.Different &&
                                        dep.Obj.Diff.Get(DiffCode.Body))
                                    {
                                        // There is already a drop and create script action for a table. It is enough to keep it.
                                        dep.Obj.EnforceDrop = true;
                                        if (dep.Obj.InSource && dep.Obj.SqlObjectSource != null)
                                        {
                                            dep.Obj.EnforceCreate = true;
                                        }
                                    }
                                    else
                                    {
                                        // Otherwise the column is dropped from the destination
                                        // table and, when the table has a source definition,
                                        // created again against the source table. Both actions are
                                        // recorded on the function's DependentActions, not on the
                                        // table's.
                                        dep.Obj.DependentActions.AddScriptAction(
                                            new ScriptAction(dep.Parent, sqlTable, column, ScriptActionType.Drop, false));

                                        if (dep.Parent.InSource && dep.Parent.SqlObjectSource != null)
                                        {
                                            dep.Obj.DependentActions.AddScriptAction(
                                                new ScriptAction(dep.Parent, dep.Parent.SqlObjectSource, column, ScriptActionType.Create, true));
                                        }
                                    }
                                }
                                // Runs after the computed-column loop and before MatchedDefaults
                                // and MatchedChecks are read below for the sub-object lookups.
                                catalogTable.MatchMembers();

                                // Default constraints that call the function go to the shared
                                // unbindSchemaBindingActions list rather than to one object's
                                // actions. The drop targets the destination constraint. A create
                                // follows only when the table is in source and a matched
                                // sub-object with a source side is found, so a constraint missing
                                // from source is dropped without being recreated.
                                foreach (SqlDefaultConstraint constraint in sqlTable.Defaults)
                                {
                                    if (DatabaseMetadataCatalog.ContainsFunctionCall(function, constraint.Body))
                                    {
                                        unbindSchemaBindingActions.AddScriptAction(
                                            new ScriptAction(dep.Parent, sqlTable, constraint, ScriptActionType.Drop, false));

                                        if (catalogTable.InSource)
                                        {
                                            MatchedTablesSubobjects subObject = CatalogTable.GetMatchedSubObjectBySqlSubObject(constraint, catalogTable.MatchedDefaults, false);
                                            if (subObject != null &&
                                                subObject.InSource)
                                            {
                                                unbindSchemaBindingActions.AddScriptAction(
                                                    new ScriptAction(dep.Parent, catalogTable.SqlObjectSource, subObject.SubObjSource, ScriptActionType.Create, true));
                                            }
                                        }
                                    }
                                }
                                // Check constraints follow the same drop-then-maybe-recreate
                                // pattern, looked up in MatchedChecks instead of MatchedDefaults.
                                foreach (SqlCheckConstraint constraint in sqlTable.Checks)
                                {
                                    if (DatabaseMetadataCatalog.ContainsFunctionCall(function, constraint.Body))
                                    {
                                        unbindSchemaBindingActions.AddScriptAction(
                                            new ScriptAction(dep.Parent, sqlTable, constraint, ScriptActionType.Drop, false));

                                        if (catalogTable.InSource)
                                        {
                                            MatchedTablesSubobjects subObject = CatalogTable.GetMatchedSubObjectBySqlSubObject(constraint, catalogTable.MatchedChecks, false);
                                            if (subObject != null &&
                                                subObject.InSource)
                                            {
                                                unbindSchemaBindingActions.AddScriptAction(
                                                    new ScriptAction(dep.Parent, catalogTable.SqlObjectSource, subObject.SubObjSource, ScriptActionType.Create, true));
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        break;
                    case SqlObjClass.Rule:
                        {
                            // create script action for every rule bound to a column
                            SqlRule rule = dep.Obj.InDestination ? dep.Obj.SqlObjectDestination as SqlRule : null;
                            if (sqlTable != null && rule != null)
                            {
                                foreach (SqlBoundRule boundRule in sqlTable.BoundRules)
                                {
                                    // A bound rule counts only when both its name and owner equal
                                    // the destination rule's. Each match adds an Unbind action to
                                    // the table's own DependentActions, not to the rule's.
                                    if (boundRule.Name == rule.Name &&
                                        boundRule.OwnerName == rule.Owner)
                                    {
                                        dep.Parent.DependentActions.AddScriptAction(
                                            new ScriptAction(dep.Parent, sqlTable, boundRule, ScriptActionType.Unbind, false));
                                    }
                                }
                            }
                        }
                        break;
                    case SqlObjClass.Default:
                        {
                            // create script action for every default bound to a column
                            SqlDefault global = dep.Obj.InDestination ? dep.Obj.SqlObjectDestination as SqlDefault : null;
                            if (sqlTable != null && global != null)
                            {
                                foreach (SqlBoundDefault boundDefault in sqlTable.BoundDefaults)
                                {
                                    // Bound defaults are matched the same way, by name and owner,
                                    // and also produce Unbind actions on the parent table.
                                    if (boundDefault.Name == global.Name &&
                                        boundDefault.OwnerName == global.Owner)
                                    {
                                        dep.Parent.DependentActions.AddScriptAction(
                                            new ScriptAction(dep.Parent, sqlTable, boundDefault, ScriptActionType.Unbind, false));
                                    }
                                }
                            }
                        }
                        break;
                    case SqlObjClass.DataType:
                        {
                            // add script action for every column of this data type, 
                            // or recreate the table if the column type cannot be scripted
                            SqlDataType udt = dep.Obj.InDestination ? dep.Obj.SqlObjectDestination as SqlDataType : null;
                            // Skipped when the table is already marked for a drop, because the
                            // recreate covers all of its columns anyway.
                            if (sqlTable != null && udt != null && !dep.Parent.EnforceDrop)
                            {
                                foreach (SqlColumn column in sqlTable.Columns)
                                {
                                    // Columns are tied to the type by comparing UserTypeId with
                                    // the type's Id.
                                    if (column.UserTypeId == udt.Id)
                                    {
                                        // An empty TypeStatement switches the whole table to drop
                                        // and create. The table is checked for sync and gets
                                        // EnforceDrop, plus EnforceCreate only when a source
                                        // definition exists. Actions collected so far for it are
                                        // discarded, and false is returned so HandleParents
                                        // continues with its generic handling.
                                        if (column.TypeStatement.Length == 0)
                                        {
                                            dep.Parent.CheckedForSynchronize = !currentProject.Options.CommonGeneral.TreatSyncListAsExclude;
                                            dep.Parent.EnforceDrop = true;
                                            if (dep.Parent.InSource && dep.Parent.SqlObjectSource != null)
                                            {
                                                dep.Parent.EnforceCreate = true;
                                            }
                                            // It is enough to use check & drop & create - 
                                            // other scripts will be catched during the next step of the investigation
                                            dep.Parent.DependentActions.List.Clear();
                                            return false;
                                        }

                                        // Each column of the type gets its own Alter action. Alter
                                        // actions added for earlier columns survive only if no
                                        // later column hits the recreate branch above, which
                                        // clears the list.
                                        dep.Parent.DependentActions.AddScriptAction(
                                            new ScriptAction(dep.Parent, sqlTable, column, ScriptActionType.Alter, false));
                                    }
                                }
                            }
                        }
                        break;
                }
            }

            // if parent is a schema bound function or view and the referenced object is changed,
            // schemabinding of the parent has to be removed
            if (dep.Parent.ObjectClass == SqlObjClass.Function ||
                dep.Parent.ObjectClass == SqlObjClass.View)
            {
                // Only changes to tables, functions or views can require removing schema binding
                // from a dependent function or view.
                if (dep.Obj.ObjectClass == SqlObjClass.Table ||
                    dep.Obj.ObjectClass == SqlObjClass.Function ||
                    dep.Obj.ObjectClass == SqlObjClass.View)
                {
                    if (dep.Parent.InDestination && dep.Obj.InDestination)
                    {
                        // The parent and the referenced object must both exist in destination.
                        // Example: a schema-bound view that exists only in destination and is
                        // itself included in the script fails this test, so no unbind is added; a
                        // view present on both sides passes.
                        if (!dep.Parent.InDestinationOnly ||
                            !dep.Parent.IncludeInSyncScript)
                        {
                            // The referenced object must really change: it is not Equal, it is
                            // forced to drop (for instance by the table recreate above), or its
                            // names differ.
                            if (!dep.Obj.Equal ||
                                dep.Obj.EnforceDrop || // Table recreation as part of data type removal
                                dep.Obj.DiffNames)
                            {
                                // check if definition is schemabound
                                ISql2005ModuleObject module = dep.Parent.SqlObjectDestination as ISql2005ModuleObject;
                                if (module != null && module.IsSchemaBound)
                                {
                                    // The unbind goes to the shared unbindSchemaBindingActions
                                    // list and carries no sub-object.
                                    unbindSchemaBindingActions.AddScriptAction(new ScriptAction(dep.Parent, dep.Parent.SqlObjectDestination, null, ScriptActionType.Unbind, false));
                                }
                            }
                        }
                    }
                }
            }

            // if parent is functions and corresponding object is user data type -
            // function with parameters or returning type referencing user data type should be dropped and recreated
            if (dep.Parent.ObjectClass == SqlObjClass.Function &&
                dep.Parent.InDestination)
            {
                SqlFunction function = dep.Parent.SqlObjectDestination as SqlFunction;
                if (function != null)
                {
                    switch (dep.Obj.ObjectClass)
                    {
                        case SqlObjClass.DataType:
                            SqlDataType sourceUdt = dep.Obj.InDestination ? dep.Obj.SqlObjectDestination as SqlDataType : null;
                            if (sourceUdt != null)
                            {
                                // Every parameter is checked, and then the return parameter when
                                // one exists, for a UserTypeId equal to the type's Id; the first
                                // match is enough.
                                bool foundUdt = false;
                                foreach (SqlParameter parameter in function.Parameters)
                                {
                                    if (parameter.UserTypeId == sourceUdt.Id)
                                    {
                                        foundUdt = true;
                                        break;
                                    }

                                }
                                if (!foundUdt && function.ReturnParameter != null && function.ReturnParameter.UserTypeId == sourceUdt.Id)
                                {
                                    foundUdt = true;
                                }
                                if (foundUdt)
                                {
                                    // The function is dropped in destination and, when it has a
                                    // source definition, created again from source. Returning
                                    // false then lets HandleParents apply its generic handling as
                                    // well.
                                    dep.Parent.DependentActions.AddScriptAction(new ScriptAction(dep.Parent, function, null, ScriptActionType.Drop, false));
                                    if (dep.Parent.InSource && dep.Parent.SqlObjectSource != null)
                                    {
                                        dep.Parent.DependentActions.AddScriptAction(new ScriptAction(dep.Parent, dep.Parent.SqlObjectSource, null, ScriptActionType.Create, false));
                                    }
                                    return false;
                                }
                            }
                            break;
                    }
                }
            }

            // if parent is procedures and corresponding object is user data type -
            // procedure with parameters referencing user data type should be dropped and recreated
            if (dep.Parent.ObjectClass == SqlObjClass.Procedure &&
                dep.Parent.InDestination)
            {
                SqlProcedure proc = dep.Parent.SqlObjectDestination as SqlProcedure;
                if (proc != null)
                {
                    switch (dep.Obj.ObjectClass)
                    {
                        case SqlObjClass.DataType:
                            SqlDataType sourceUdt = dep.Obj.InDestination ? dep.Obj.SqlObjectDestination as SqlDataType : null;
                            if (sourceUdt != null)
                            {
                                bool foundUdt = false;
                                foreach (SqlParameter parameter in proc.Parameters)
                                {
                                    if (parameter.UserTypeId == sourceUdt.Id)
                                    {
                                        foundUdt = true;
                                        break;
                                    }

                                }
                                // Procedures have no return parameter to check. After adding Drop
                                // and Create, this branch does not return, so control goes on to
                                // the checks below, where the data type block at the end appends
                                // another Drop and Create pair built from the destination
                                // definition.
                                if (foundUdt)
                                {
                                    dep.Parent.DependentActions.AddScriptAction(new ScriptAction(dep.Parent, proc, null, ScriptActionType.Drop, false));
                                    if (dep.Parent.InSource && dep.Parent.SqlObjectSource != null)
                                    {
                                        dep.Parent.DependentActions.AddScriptAction(new ScriptAction(dep.Parent, dep.Parent.SqlObjectSource, null, ScriptActionType.Create, false));
                                    }
                                }
                            }
                            break;
                    }
                }
            }

            // if parent is user data type and dependent is rule or default
            // than script action for the rule / default bound to the data type
            if (dep.Parent.ObjectClass == SqlObjClass.DataType &&
                dep.Parent.InDestination)
            {
                // udt is null when the destination object is not a SqlDataType; then neither case
                // adds anything.
                SqlDataType udt = dep.Parent.SqlObjectDestination as SqlDataType;
                switch (dep.Obj.ObjectClass)
                {
                    case SqlObjClass.Default:
                        SqlDefault global = dep.Obj.InDestination ? dep.Obj.SqlObjectDestination as SqlDefault : null;
                        if (udt != null &&
                            global != null)
                        {
                            // A type has a single bound default here. It must match the default's
                            // name and owner to get one Unbind action on the type, after which
                            // true is returned at once.
                            SqlBoundDefault boundDefault = udt.BoundDefault;
                            if (boundDefault != null &&
                                boundDefault.Name == global.Name &&
                                boundDefault.OwnerName == global.Owner)
                            {
                                dep.Parent.DependentActions.AddScriptAction(
                                    new ScriptAction(dep.Parent, udt, boundDefault, ScriptActionType.Unbind, false));
                                return true;
                            }
                        }
                        break;
                    case SqlObjClass.Rule:
                        SqlRule rule = dep.Obj.InDestination ? dep.Obj.SqlObjectDestination as SqlRule : null;
                        if (udt != null &&
                            rule != null)
                        {
                            // Rules are handled like defaults: one bound rule, matched by name and
                            // owner, gives one Unbind action and a true result.
                            SqlBoundRule boundRule = udt.BoundRule;
                            if (boundRule != null &&
                                boundRule.Name == rule.Name &&
                                boundRule.OwnerName == rule.Owner)
                            {
                                dep.Parent.DependentActions.AddScriptAction(
                                    new ScriptAction(dep.Parent, udt, boundRule, ScriptActionType.Unbind, false));
                                return true;
                            }
                        }
                        break;
                }
            }

            // Objects other than tables that reference the dependent object must be dropped and recreated
            if (dep.Obj.ObjectClass == SqlObjClass.DataType &&
                dep.Parent.ObjectClass != SqlObjClass.Table)
            {
                // Reached for data type links whose parent is not a table, such as a function
                // using the type outside its signature or a procedure after the parameter check
                // above. Both actions are built from the destination definition. Tables are
                // excluded because their columns were given Alter actions or a full recreate
                // earlier.
                dep.Parent.DependentActions.AddScriptAction(
                    new ScriptAction(dep.Parent, dep.Parent.SqlObjectDestination, null, ScriptActionType.Drop, false));
                dep.Parent.DependentActions.AddScriptAction(
                    new ScriptAction(dep.Parent, dep.Parent.SqlObjectDestination, null, ScriptActionType.Create, false));
            }

            // True means the link was covered by a targeted action or needed nothing more from
            // this method.
            return true;
        }

        /// <summary>
        /// Processes every parent link collected in one pass, then empties the list. Each link that
        /// is not a self-reference first gets a chance at a targeted action from
        /// GetAppropriateScriptActionForParentDep. When that does not report success, generic rules
        /// decide whether the parent is flagged for sync, forced to drop and create, and added to
        /// listForTest so InvestigateDependencies runs another pass. Links skipped with continue
        /// are never queued.
        /// </summary>
        private void HandleParents(ArrayList listForTest, SortedList<string, ParentDep> parents, bool IncludeDependentObjects)
        {
            if (parents.Count > 0)
            {
                foreach (ParentDep dep in parents.Values)
                {
                    // the type and name of a parent and a dependent object is different - 
                    // e.g. index with the same name in different schema  -
                    // script other column dependencies
                    if (dep.Obj.ObjectClass != dep.Parent.ObjectClass ||
                        dep.Obj.Name != dep.Parent.Name ||
                        dep.Obj.Owner != dep.Parent.Owner)
                    {
                        // Stays false for function, view and table dependencies, because those
                        // cases ignore the method's result, so they always reach the generic
                        // handling below.
                        bool foundScriptForParentDep = false; 
                        switch (dep.Obj.ObjectClass)
                        {
                            case SqlObjClass.Rule:
                                // A rule dependency is scripted as an unbind only when the parent
                                // table or data type is not in the script yet, dependents are
                                // included, and the parent is not already being dropped.
                                if ((dep.Parent.ObjectClass == SqlObjClass.Table ||
                                     dep.Parent.ObjectClass == SqlObjClass.DataType) &&
                                    (!dep.Parent.IncludeInSyncScript && IncludeDependentObjects) &&
                                    !dep.Parent.EnforceDrop)
                                {
                                    foundScriptForParentDep = GetAppropriateScriptActionForParentDep(dep);
                                }
                                break;

                            case SqlObjClass.Default:
                                // Defaults use exactly the same conditions as rules.
                                if ((dep.Parent.ObjectClass == SqlObjClass.Table ||
                                     dep.Parent.ObjectClass == SqlObjClass.DataType) &&
                                    (!dep.Parent.IncludeInSyncScript && IncludeDependentObjects) &&
                                    !dep.Parent.EnforceDrop)
                                {
                                    foundScriptForParentDep = GetAppropriateScriptActionForParentDep(dep);
                                }
                                break;

                            case SqlObjClass.Function:
                            case SqlObjClass.View:
                                if (dep.Parent.ObjectClass == SqlObjClass.Table)
                                {
                                    // The && binds tighter than ||. The test is: parent not
                                    // scripted, or parent Equal but differing in names, or the
                                    // function or view itself scripted; in addition, dependents
                                    // must be included and the parent must not be already dropped.
                                    // Example: a scripted table that is Equal with DiffNames
                                    // passes even though its IncludeInSyncScript is true.
                                    if ((!dep.Parent.IncludeInSyncScript ||
                                         dep.Parent.Equal && dep.Parent.DiffNames ||
                                         dep.Obj.IncludeInSyncScript) &&
                                        IncludeDependentObjects &&
                                        !dep.Parent.EnforceDrop)
                                    {
                                        GetAppropriateScriptActionForParentDep(dep);
                                    }
                                }
                                else if ((dep.Parent.ObjectClass == SqlObjClass.View ||
                                          dep.Parent.ObjectClass == SqlObjClass.Function) &&
                                         dep.Parent.InDestination &&
                                         dep.Obj.InDestination)
                                {
                                    // For a schema-bound view or function over another view or
                                    // function, the call matters only for its side effects, such
                                    // as queuing an unbind in unbindSchemaBindingActions.
                                    ISql2005ModuleObject module = dep.Parent.SqlObjectDestination as ISql2005ModuleObject;
                                    if (module != null && module.IsSchemaBound)
                                    {
                                        GetAppropriateScriptActionForParentDep(dep);
                                    }
                                }
                                break;

                            case SqlObjClass.DataType:
                                if ((dep.Parent.ObjectClass == SqlObjClass.Table || 
                                     dep.Parent.ObjectClass == SqlObjClass.Function ||
                                     dep.Parent.ObjectClass == SqlObjClass.Procedure)
                                    && !dep.Parent.EnforceDrop)
                                {
                                    // Data type links go to the targeted logic for tables,
                                    // functions and procedures that are not already being dropped.
                                    // A false result, from a table recreate or a function
                                    // signature hit, still leads to the generic rules.
                                    foundScriptForParentDep = GetAppropriateScriptActionForParentDep(dep);
                                }
                                break;

                            case SqlObjClass.Table:
                                if ((dep.Parent.ObjectClass == SqlObjClass.View ||
                                     dep.Parent.ObjectClass == SqlObjClass.Function) &&
                                    dep.Parent.InDestination &&
                                    dep.Obj.InDestination)
                                {
                                    // A table change matters here only for schema-bound views and
                                    // functions that exist in destination together with the table;
                                    // the unbind decision itself is made inside
                                    // GetAppropriateScriptActionForParentDep.
                                    ISql2005ModuleObject module = dep.Parent.SqlObjectDestination as ISql2005ModuleObject;
                                    if (module != null && module.IsSchemaBound)
                                    {
                                        GetAppropriateScriptActionForParentDep(dep);
                                    }
                                }
                                break;

                        }

                        if (!foundScriptForParentDep)
                        {
                            CatalogObject parent = dep.Parent;
                            // Parents that were never compared are left unchanged and not queued.
                            if (!parent.Compared)
                            {
                                continue;
                            }

                            // only extended properties are different
                            if (dep.Obj.InBoth &&
                                dep.Obj.Different && 
                                dep.Obj.Diff.Get().Length == 1 &&
                                dep.Obj.DiffExtendedProperties)
                            {
                                // Diff.Get() yields the differing codes, so a single code together
                                // with DiffExtendedProperties means nothing else changed. The
                                // parent is then neither flagged nor queued.
                                continue;
                            }

                            // Assembly changes that do not affect dependent objects
                            if(dep.Obj.InBoth &&
                                dep.Obj.Different &&
                               dep.Obj.ObjectClass == SqlObjClass.Assembly &&
                               !dep.Obj.Diff.Get(DiffCode.CLRName) &&
                               !dep.Obj.Diff.Get(DiffCode.ManifestFile) &&
                               !dep.Obj.Diff.Get(DiffCode.Files)  &&
                               !dep.Obj.Diff.Get(DiffCode.Members) &&
                              !dep.Obj.Diff.Get(DiffCode.PermissionSet))
                            {
                                // An assembly that changed, but in none of CLR name, manifest
                                // file, files, members or permission set, does not touch the
                                // parent.
                                continue;
                            }

                            if (parent.ObjectClass == SqlObjClass.Service &&
                                dep.Obj.ObjectClass == SqlObjClass.Queue)
                            {
                                // A service depending on a queue is switched to a full drop and
                                // create, with its targeted actions discarded, whatever the
                                // queue's difference. It is queued further down only when
                                // dependent objects are included.
                                parent.DependentActions.List.Clear();
                                parent.EnforceDrop = true;
                                parent.EnforceCreate = true;  
                            }

                            if(parent.InBoth &&
                               parent.ObjectClass == SqlObjClass.Service &&
                               (dep.Obj.InDestinationOnly || (dep.Obj.InBoth && (dep.Obj.Diff.Get(DiffCode.MessageTypes)  || dep.Obj.Diff.Get(DiffCode.Owner)))) )
                            {
                                // A service present on both sides is also recreated when a
                                // contract it uses exists only in destination, or differs in
                                // message types or owner.
                                if(dep.Obj.ObjectClass == SqlObjClass.Contract)
                                {
                                parent.DependentActions.List.Clear();
                                parent.EnforceDrop = true;
                                parent.EnforceCreate = true;                                      
                                }
                            }

                            // Routes that exist only in destination skip everything below,
                            // including queuing.
                            if(!parent.InDestinationOnly ||
                                parent.ObjectClass != SqlObjClass.Route)             
                            {

                                // only the full text index of the table is different
                                if(dep.Obj.ObjectClass == SqlObjClass.Table &&
                                    dep.Obj.Diff.Get().Length == 1 &&
                                    dep.Obj.Diff.Get()[0] == DiffCode.FulltextIndex)
                                {
                                    // A table whose only difference is its full-text index changes
                                    // nothing for the parent.
                                    continue;
                                }

                                if (IncludeDependentObjects)
                                {
                                    if (!parent.IncludeInSyncScript)
                                    {
                                        // A parent not yet in the script is checked for
                                        // synchronization first; this happens even in the trigger
                                        // case that stops right after.
                                        parent.CheckedForSynchronize = !currentProject.Options.CommonGeneral.TreatSyncListAsExclude;

                                        if (dep.Obj.ObjectClass == SqlObjClass.Table &&
                                            parent.ObjectClass == SqlObjClass.Trigger)
                                        {
                                            // A trigger depending on a table stops here: it is
                                            // marked for sync but neither forced to recreate nor
                                            // queued.
                                            continue;
                                        }

                                        if (parent.InBoth &&
                                            parent.ObjectClass == SqlObjClass.Trigger &&
                                            dep.Obj.ObjectClass == SqlObjClass.View &&
                                            dep.Obj.InDestinationOnly)
                                        {        
                                            // A trigger on both sides that depends on a view
                                            // existing only in destination is switched to drop and
                                            // create.
                                            parent.DependentActions.List.Clear();
                                            parent.EnforceDrop = true;
                                            parent.EnforceCreate = true;        
                                        }

                                        if (parent.InBoth && parent.Equal)
                                        {
                                            // An Equal parent on both sides is skipped entirely,
                                            // without queuing, in two cases: a table whose table
                                            // dependency differs only in columns, and any parent
                                            // whose message type dependency differs only in
                                            // validation.
                                            if (dep.Obj.ObjectClass == SqlObjClass.Table &&
                                                parent.ObjectClass == SqlObjClass.Table &&
                                                dep.Obj.Diff.Get().Length == 1 &&
                                                dep.Obj.Diff.Get()[0] == DiffCode.Columns
                                                ||
                                                dep.Obj.ObjectClass == SqlObjClass.MessageType &&
                                                dep.Obj.Diff.Get().Length == 1 &&
                                                dep.Obj.Diff.Get()[0] == DiffCode.Validation)
                                            {
                                                continue;
                                            }

                                            // Here parent.InBoth is already true, so the test
                                            // reduces to: not an Unknown parent with a full-text
                                            // catalog dependency, and not a table depending on a
                                            // table. Example: an unchanged view over a changed
                                            // table is recreated, while a table over another table
                                            // is only queued.
                                            if ((parent.ObjectClass != SqlObjClass.Unknown ||
                                                 dep.Obj.ObjectClass != SqlObjClass.FulltextCatalog) &&
                                                (!parent.InBoth ||
                                                 parent.ObjectClass != SqlObjClass.Table ||
                                                 dep.Obj.ObjectClass != SqlObjClass.Table))
                                            {
                                                parent.DependentActions.List.Clear();
                                                parent.EnforceDrop = true;
                                                parent.EnforceCreate = true;
                                            }
                                        }
                                    }
                                    else
                                    {

                                        // The parent is already in the script. The link is skipped
                                        // without queuing for a table on both sides that depends
                                        // on a table, or on a function, procedure or view not
                                        // being dropped. When name and owner differences are
                                        // checked, the same applies to a procedure, function, view
                                        // or trigger depending on an Equal table whose SqlObject1
                                        // and SqlObject2 names differ under ordinal comparison.
                                        if(parent.InBoth &&
                                            parent.ObjectClass == SqlObjClass.Table &&
                                            dep.Obj.ObjectClass == SqlObjClass.Table
                                            ||
                                            parent.InBoth &&
                                            parent.ObjectClass == SqlObjClass.Table &&
                                            (dep.Obj.ObjectClass == SqlObjClass.Function ||
                                             dep.Obj.ObjectClass == SqlObjClass.Procedure ||
                                             dep.Obj.ObjectClass == SqlObjClass.View  ) && 
                                            !dep.Obj.EnforceDrop
                                            ||
                                            CurrentProject.Options.CheckDifferencesInNameOwner &&
                                            parent.InBoth &&
                                            (parent.ObjectClass == SqlObjClass.Procedure ||
                                             parent.ObjectClass == SqlObjClass.Function ||
                                             parent.ObjectClass == SqlObjClass.View ||
                                             parent.ObjectClass == SqlObjClass.Trigger) &&
                                            dep.Obj.ObjectClass == SqlObjClass.Table &&
                                            dep.Obj.Equal &&
                                            string.Compare(dep.Obj.SqlObject1.Name, dep.Obj.SqlObject2.Name, StringComparison.Ordinal) != 0)
                                        {
                                            continue;
                                        }

                                        // Every other link forces the scripted parent to drop and
                                        // create. The exceptions are an Unknown parent on a
                                        // full-text catalog and a table on a data type, whose
                                        // columns are handled by the targeted step.
                                        if (parent.ObjectClass != SqlObjClass.Unknown ||
                                            dep.Obj.ObjectClass != SqlObjClass.FulltextCatalog)
                                        {
                                            if (parent.ObjectClass != SqlObjClass.Table ||
                                                dep.Obj.ObjectClass != SqlObjClass.DataType)
                                            {
                                                parent.DependentActions.List.Clear();
                                                parent.EnforceDrop = true;
                                                parent.EnforceCreate = true;
                                            }
                                        }
                                    }

                                    // Queuing the parent makes InvestigateDependencies run another
                                    // pass; Contains keeps it from being added twice in the same
                                    // pass.
                                    if (!listForTest.Contains(parent))
                                    {
                                        listForTest.Add(parent);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Emptied here because InvestigateDependencies reuses the same SortedList across
            // passes and never clears it itself.
            parents.Clear();
        }
        #endregion //methods
    }
}
