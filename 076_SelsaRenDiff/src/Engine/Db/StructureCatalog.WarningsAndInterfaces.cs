/*
 * Part of StructureCatalog that prepares the synchronization of matched database objects and
 * exposes the catalog as a collection. Before scripting, the warning generators check what the
 * target compatibility level can accept: unresolved procedure dependencies, CLR and table types,
 * credentials and one special assembly. Their findings go into the project's warning list, or
 * raise an exception in command-line mode. The three SynchronizeCollection overloads turn the
 * selected objects into script text, either streamed in order, keyed by drop/create order, or
 * split into before/after lists. SynchronizeTypes runs the type warnings first and may switch
 * Options.ScriptCompatibility while each CLR type is scripted. Selection and filter state
 * round-trip through XML, and most collection members hand off to the objects field.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using SelsaRen.Diff.Common;
using SelsaRen.Diff.Engine.Db.CatalogObjects;
using SelsaRen.Diff.Engine.Helper;
using SelsaRen.Diff.Engine.Comments;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Logging;
using SelsaRen.Diff.Properties;
using System.IO;
using SelsaRen.Common.Cli;
using SelsaRen.Common.Dependency;
using System.Xml;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Diff.Engine;
using System.Collections.Concurrent;
using System.Globalization;

namespace SelsaRen.Diff.Engine.Db
{
    /// <summary>
    /// Implementing the IStructureCatalog interface for comparing and synchronizing structural objects collections
    /// </summary>
    public partial class StructureCatalog : IStructureCatalog
    {
        #region Fields

        #region Private and Protected Fields

        /// <summary>
        /// Matches exactly 32 hexadecimal digits in either case, with no hyphens or braces; because
        /// the pattern ends with $, one trailing newline after the digits is also accepted. The
        /// instance is static and compiled, so every catalog shares it.
        /// </summary>
        private static readonly Regex isGuid = new Regex("^[0-9a-fA-F]{32}$", RegexOptions.Compiled);

        #endregion

        #endregion
        #region Properties

        #region Private Properties

        /// <summary>
        /// Generates the warnings for invalid objects in procs.
        /// </summary>
        private void GenerateWarningsForInvalidObjectsInProcs()
        {
            // When the option is on, no procedure is examined, so this method adds no warning and
            // throws nothing.
            if (this.CurrentProject.Options.IgnoreInvalidObjects)
            {
                //Dependencies are not ever fetched, why we do not know if procedure is invalid.
                return;
            }
            foreach (CatalogObject obj in Objects)
            {
                // Only procedures that were compared, pass AllowSync and are included in the sync
                // script are checked; equal or deselected procedures add nothing.
                if (obj.ObjectClass == SqlObjClass.Procedure && obj.Compared && AllowSync(obj) && obj.IncludeInSyncScript)
                {
                    // The object is taken from the source when it exists there, otherwise from the
                    // destination. Its dependencies are then read from that same side's database,
                    // so names resolve where the procedure actually lives.
                    SqlObject srcObject = obj.InSource ? obj.SqlObjectSource : obj.SqlObjectDestination;
                    DependencyArray dependencies = obj.InSource ? CurrentProject.SourceDatabase.GetObjectDependencies(srcObject) : CurrentProject.DestinationDatabase.GetObjectDependencies(srcObject);
                    // A null dependency array means the procedure is skipped without any warning.
                    if (dependencies != null)
                    {
                        foreach (Dependency dependency in dependencies)
                        {
                            // A dependency counts as invalid when GetCatalogObjectFromDependency
                            // finds no catalog object for it; each such dependency yields its own
                            // message.
                            if (GetCatalogObjectFromDependency(dependency) == null)
                            {
                                // The name is quoted by SquareQuoted, while the schema is wrapped
                                // in brackets by hand below. With an empty schema the message
                                // shows only the quoted name.
                                string objectName = SqlHelper.SquareQuoted(dependency.ObjectName);
                                if (!string.IsNullOrEmpty(dependency.SchemaName))
                                {
                                    objectName = string.Format("[{0}].{1}", dependency.SchemaName, objectName);
                                }
                                // The procedure's qualified name comes from the same side the
                                // object was taken from, matching the database that reported the
                                // dependency.
                                string message = string.Format(GuiStrings.ProcHasInvalidObject, obj.InSource ? obj.QualifiedName1 : obj.QualifiedName2, objectName);
                                // In GUI mode every unresolved dependency becomes a high-priority
                                // warning and the loop goes on. In command-line mode the first one
                                // throws CliException, which stops the scan and leaves the
                                // remaining procedures unchecked.
                                if (CoreProject.IsGuiMode)
                                {
                                    SelsaRen.Diff.Engine.Comments.Warning warning = new SelsaRen.Diff.Engine.Comments.Warning(message);
                                    warning.Priority = SelsaRen.Diff.Engine.Comments.WarningPriority.High;
                                    warning.SrcObject = srcObject;
                                    warning.ObjectName = srcObject.QualifiedName;
                                    CurrentProject.Warnings.Add(warning);
                                }
                                else
                                {
                                    // The appended hint tells the command-line user which switch
                                    // turns on IgnoreInvalidObjects, the option that makes this
                                    // method return early.
                                    message += "\r\nInvalid object is recognized. Use /ignore_general:iio switch in order to ignore invalid objects";
                                    throw new CliException(ErrorCodes.ExecutionError, message);
                                }
                            }
                        }
                    }
                }
            }
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the add modification script function to database 2.
        /// </summary>
        /// <value>
        /// The add modification script function to database 2.
        /// </value>
        public DelegateAddModificationScript AddModificationScript
        {
            // Plain pass-through to the backing field. A null value is stored as is, and nothing
            // in this file invokes the delegate.
            get { return this.addModificationScript; }
            set
            {
                this.addModificationScript = value;
            }
        }

        /// <summary>
        /// Gets or sets the add modification script function to database 2 on start.
        /// </summary>
        /// <value>
        /// The add modification script function to database 2 on start.
        /// </value>
        public DelegateAddModificationScript AddModificationScriptOnStart
        {
            // Same pass-through as AddModificationScript, but for the delegate that supplies
            // script text for the start of the modification.
            get { return this.addModificationScriptOnStart; }
            set
            {
                this.addModificationScriptOnStart = value;
            }
        }

        /// <summary>
        /// Gets the objects.
        /// </summary>
        /// <value>
        /// The objects.
        /// </value>
        public IMatchedObjectsCollection Objects
        {
            // Read-only view of the matched objects. The synchronization, check and lookup members
            // in this file all enumerate or delegate to this same instance.
            get { return this.objects; }
        }

        /// <summary>
        /// Gets or sets the differences filter as XML.
        /// </summary>
        /// <value>
        /// The differences filter as XML.
        /// </value>
        public string DifferencesFilterAsXml
        {
            get
            {
                // Wraps each structure collection's own filter fragment in a
                // DiffFilterByCollection root, in the order CollectionsByObjectClass.Values yields
                // them. With no collections the result is just the empty root pair.
                StringBuilder sb = new StringBuilder("<DiffFilterByCollection>\r\n");
                foreach (IStructureCollection collection in this.CollectionsByObjectClass.Values)
                {
                    sb.Append(collection.DifferencesFilterAsXml);
                }
                sb.Append("</DiffFilterByCollection>");
                return sb.ToString();
            }

            set
            {
                // Null or empty input is ignored, so every collection keeps the filter it already
                // has.
                if (string.IsNullOrEmpty(value)) return;

                XmlDocument doc = new XmlDocument();
                doc.LoadXml(value);
                // Each child of the root is cast to XmlElement. A non-element child, such as an
                // XML comment, fails that cast, and because there is no catch here the exception
                // reaches the caller.
                foreach (XmlElement node in doc.DocumentElement.ChildNodes)
                {
                    if (node.HasAttribute("ObjectClass"))
                    {
                        // ObjectClass must hold a decimal unsigned number; ulong.Parse throws
                        // FormatException or OverflowException otherwise. Elements without the
                        // attribute are skipped.
                        SqlObjClass o = (SqlObjClass)ulong.Parse(node.GetAttribute("ObjectClass"));
                        // Object classes whose collection is missing or is not an
                        // IStructureCollection are passed over silently, so their filter fragment
                        // is dropped.
                        if (this.CollectionByType(o) is IStructureCollection)
                        {
                            IStructureCollection collection = this.CollectionByType(o) as IStructureCollection;
                            // The whole element, including its ObjectClass attribute, goes to the
                            // collection, which is the shape its own getter produces.
                            collection.DifferencesFilterAsXml = node.OuterXml;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the sync message.
        /// </summary>
        /// <value>
        /// The sync message.
        /// </value>
        public string SyncMessage
        {
            // Plain backing-field property with no validation.
            get { return this.syncMessage; }
            set
            {
                this.syncMessage = value;
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Streams each selected object's sync script straight into the shared writer, in the
        /// collection's enumeration order. The caller owns the writer, so the writer is neither
        /// flushed nor closed here. A null or empty collection writes nothing.
        /// </summary>
        private void SynchronizeCollection(IMatchedObjectsCollection dict, StreamWriter script)
        {
            int j = 0;
            if (dict != null && dict.Count > 0)
            {
                int i = 0;
                foreach (CatalogObject obj in dict)
                {
                    // This counting pass only decides whether the GUI heading message is shown;
                    // the count itself is not used afterwards.
                    if (obj.IncludeInSyncScript && AllowSync(obj)) i++;
                }

                if (i > 0 && CoreProject.IsGuiMode)
                    currentProject.Message(string.Format(strings.Synchronizing, dict.Caption));

                j = 0;
                foreach (CatalogObject obj in dict)
                {

                    // j is counted over every enumerated object, selected or not, so cancellation
                    // is checked before the 1st, 101st, 201st object and so on. For example, 250
                    // objects give three checks.
                    if ((j++ % 100) == 0)
                    {
                        currentProject.CheckCancel();
                    }

                    if (obj.IncludeInSyncScript && AllowSync(obj))
                    {
                        currentProject.UpdateTotalProgress();
                        if (CoreProject.IsGuiMode)
                        {
                            currentProject.UpdateProgress(string.Format(CultureInfo.CurrentCulture, strings.Synchronizing, (obj.QualifiedNameSource != null ? obj.QualifiedNameSource : obj.QualifiedNameDestination)));
                        }
                        // Unlike the keyed overloads, nothing here orders the output; script order
                        // is exactly the order in which the collection enumerates.
                        obj.BuildSyncScript(script);
                    }
                }
            }
        }
        /// <summary>
        /// Renders each selected object into its own script string and stores it under its order
        /// key. With generateDrop true, only destination-only objects are handled, keyed by
        /// DropOrder; with false, all others are handled, keyed by CreateOrder. Calling it once
        /// each way therefore covers every selected object exactly once.
        /// </summary>
        private void SynchronizeCollection(IMatchedObjectsCollection dict, SortedList<long, string> scripts, bool generateDrop)
        {
            int j = 0;
            if (dict != null && dict.Count > 0)
            {
                int i = 0;
                foreach (CatalogObject obj in dict)
                {
                    if (obj.IncludeInSyncScript && AllowSync(obj)) i++;
                }

                if (i > 0 && CoreProject.IsGuiMode)
                    currentProject.Message(string.Format(strings.Synchronizing, dict.Caption));

                j = 0;
                foreach (CatalogObject obj in dict)
                {

                    if ((j++ % 100) == 0)
                    {
                        currentProject.CheckCancel();
                    }

                    if (obj.IncludeInSyncScript && AllowSync(obj))
                    {
                        // This splits the objects between the two calls: drop scripts are produced
                        // only for objects missing from the source, and create or alter scripts
                        // for the rest.
                        if ((generateDrop && obj.InDestinationOnly) || (!generateDrop && !obj.InDestinationOnly))
                        {
                            currentProject.UpdateTotalProgress();
                            if (CoreProject.IsGuiMode)
                            {
                                currentProject.UpdateProgress(string.Format(CultureInfo.CurrentCulture, strings.Synchronizing, (obj.QualifiedNameSource != null ? obj.QualifiedNameSource : obj.QualifiedNameDestination)));
                            }

                            // The summary count is recorded before building, so any summaries
                            // BuildSyncScript adds for this object can be found afterwards.
                            int before = CurrentProject.Summaries.Count;

                            // Each object gets a private stream, which keeps its script separate
                            // from other objects so it can be placed by its order key.
                            MemoryStream memory = new MemoryStream();
                            StreamWriter script = new StreamWriter(memory);
                            obj.BuildSyncScript(script);
                            // StreamWriter buffers its output, so the flush must come before
                            // rewinding. Without it the memory stream could hold only part of the
                            // script, or none of it.
                            script.Flush();
                            memory.Seek(0, SeekOrigin.Begin);

                            string scriptContent;
                            ScriptFormatProvider.MemoryStreamToString(memory, out scriptContent);

                            // Closing the writer also closes the memory stream, so this has to
                            // happen after the content has been read out.
                            script.Close();

                            long topOrder;
                            if (generateDrop)
                            {
                                // SortedList<long,string>.Add throws ArgumentException when the
                                // key is already present, so DropOrder values must be unique
                                // within one list; the same applies to CreateOrder below.
                                scripts.Add(obj.DropOrder, scriptContent);
                                topOrder = obj.DropOrder;
                            }
                            else
                            {
                                scripts.Add(obj.CreateOrder, scriptContent);
                                topOrder = obj.CreateOrder;
                            }

                            // Summaries added while building this object get its order key. For
                            // example, if the count was 5 before and 7 after, indexes 6 and 5
                            // receive TopOrder = topOrder.
                            if (CurrentProject.Summaries.Count > before)
                            {
                                for (int x = CurrentProject.Summaries.Count - 1; x >= before; --x)
                                {
                                    (currentProject.Summaries.Summaries.GetByIndex(x) as SelsaRen.Diff.Engine.Comments.Summary).TopOrder = topOrder;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Asks each selected object for separate before and after scripts. Non-empty before text
        /// is filed under DropOrder in scriptBefore, and non-empty after text under CreateOrder in
        /// scriptAfter. Progress is logged through Logger rather than shown as a GUI message.
        /// </summary>
        private void SynchronizeCollection(IMatchedObjectsCollection dict, SortedList scriptBefore, SortedList scriptAfter)
        {
            int j = 0;
            if (dict != null && dict.Count > 0)
            {
                int i = 0;
                foreach (CatalogObject obj in dict)
                {
                    if (obj.IncludeInSyncScript && AllowSync(obj)) i++;
                }

                // This logs the number of selected objects, for example "Synchronizing 3 Tables",
                // whatever the mode.
                if (i > 0) Logger.Info("Synchronizing " + i + " " + dict.Caption);

                j = 0;

                foreach (CatalogObject obj in dict)
                {

                    if ((j++ % 100) == 0)
                    {
                        currentProject.CheckCancel();
                    }

                    if (obj.IncludeInSyncScript && AllowSync(obj))
                    {
                        currentProject.UpdateTotalProgress();
                        if (CoreProject.IsGuiMode)
                        {
                            currentProject.UpdateProgress(string.Format(CultureInfo.CurrentCulture, strings.Synchronizing, (obj.QualifiedNameSource != null ? obj.QualifiedNameSource : obj.QualifiedNameDestination)));
                        }
                        string before;
                        string after;
                        obj.Synchronize(out before, out after);
                        // Duplicate order keys are skipped, not thrown: the first object with a
                        // given DropOrder or CreateOrder wins, and a later object's text for that
                        // key is discarded.
                        if ((before != null && before.Length > 0) && (!scriptBefore.ContainsKey(obj.DropOrder)))
                            scriptBefore.Add(obj.DropOrder, before);
                        if ((after != null && after.Length > 0) && (!scriptAfter.ContainsKey(obj.CreateOrder)))
                            scriptAfter.Add(obj.CreateOrder, after);
                    }
                }
            }
        }

        /// <summary>
        /// Adds warnings about CLR types that the target cannot take. For targets below Sql2005 or
        /// for SqlAzure, every included source CLR type is flagged. For other targets, the method
        /// looks for an included source CLR type whose assembly and class already back a
        /// destination type that is not being synchronized.
        /// </summary>
        private void GenerateWarningsForTypes()
        {
            // This branch depends on the enum order of ScriptCompatibilityLevel, with SqlAzure
            // listed separately. SqlAzureV12 is not named here, so it falls into whichever branch
            // its enum value selects.
            if (currentProject.SynchronizeCompatibilityLevel < ScriptCompatibilityLevel.Sql2005 || currentProject.SynchronizeCompatibilityLevel == ScriptCompatibilityLevel.SqlAzure)
            {
                //Warnings if CLR type are not supported in 2000 or Azure
                IMatchedObjectsCollection tdict = CollectionByType(SqlObjClass.DataType);
                foreach (CatalogObject obj in tdict)
                {
                    // Only types present in the source and included in the script are considered,
                    // since only those would be created on the target.
                    if (obj.IncludeInSyncScript && obj.InSource)
                    {
                        Sql2005Type type = obj.SqlObjectSource as Sql2005Type;
                        if (type != null && type.IsAssemblyType)
                        {
                            //not supported in Azure
                            if (currentProject.SynchronizeCompatibilityLevel == ScriptCompatibilityLevel.SqlAzure)
                            {
                                // For Azure the warning is added; the type is not removed from the
                                // sync script here.
                                currentProject.Warnings.Add(WarningType.CannotSyncClrToAzure,
                                        SqlHelper.BuildQualifiedName(type.Owner, type.Name),
                                        type);
                            }
                            else //do not support in SQL Server 2000
                            {
                                currentProject.Warnings.Add(WarningType.CannotSyncClrTo2000,
                                        SqlHelper.BuildQualifiedName(type.Owner, type.Name),
                                        type);
                            }
                        }
                    }
                }
            }
            else
            {
                //2005 and 2008, with no limitation on CLR line AND 2005, with no limitation on CLR line
                IMatchedObjectsCollection tdict = CollectionByType(SqlObjClass.DataType);
                // Source types that will be created are collected, along with destination types
                // left out of the sync. System types on both sides are excluded.
                List<Sql2005Type> typesInSource = new List<Sql2005Type>();
                List<Sql2005Type> typesInDestination = new List<Sql2005Type>();
                foreach (CatalogObject obj in tdict)
                {
                    if (obj.IncludeInSyncScript && !obj.IsSystemObject && obj.InSource)
                    {
                        Sql2005Type type = obj.SqlObjectSource as Sql2005Type;
                        if (type != null && type.IsAssemblyType)
                            typesInSource.Add(type);
                    }
                    //fill the destination types that are not included in sync script
                    if (!obj.IncludeInSyncScript && !obj.IsSystemObject && obj.InDestination)
                    {
                        Sql2005Type typeDest = obj.SqlObjectDestination as Sql2005Type;
                        if (typeDest != null && typeDest.IsAssemblyType)
                            typesInDestination.Add(typeDest);
                    }
                }

                //case of duplicates, CLR type exists in destination but with different name
                if (typesInDestination.Count > 0 && typesInSource.Count > 0)
                {
                    foreach (Sql2005Type typeSrc in typesInSource)
                    {
                        foreach (Sql2005Type typeDest in typesInDestination)
                        {
                            // Types match on AssemblyName and AssemblyClass alone, and their names
                            // may differ. Every matching pair adds a warning, so one source type
                            // matching two destination types yields two warnings.
                            if (typeSrc.AssemblyName == typeDest.AssemblyName && typeSrc.AssemblyClass == typeDest.AssemblyClass)
                            {
                                currentProject.Warnings.Add(WarningType.CreatingDuplicateClrType, typeSrc.QualifiedName, typeSrc.AssemblyClass, typeSrc);
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Generates the warnings for credentials 2008.
        /// </summary>
        private void GenerateWarningsForCredentials2008()
        {
            // Applies to every level below Sql2008R2; a null Credential collection simply means
            // nothing is checked.
            if (currentProject.SynchronizeCompatibilityLevel < ScriptCompatibilityLevel.Sql2008R2)
            {
                //Warnings: credential is not supported in 2005
                IMatchedObjectsCollection tdict = CollectionByType(SqlObjClass.Credential);
                // Credentials are not compared (no collection), as NeedLoadObjectClass decides.
                if (tdict != null)
                foreach (CatalogObject obj in tdict)
                {
                    if (obj.IncludeInSyncScript && obj.InSource)
                    {
                        Sql2008Credential creds = obj.SqlObjectSource as Sql2008Credential;
                        // A warning is added only when ProviderName is null or empty. Credentials
                        // that have a provider name pass without one.
                        if (creds != null && String.IsNullOrEmpty(creds.ProviderName))
                        {
                            currentProject.Warnings.Add(WarningType.CredentialProviderNameIsNotSupportedIn2005,
                                    creds.QualifiedName,
                                    creds);
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Generates the warnings for types 2008.
        /// </summary>
        private void GenerateWarningsForTypes2008()
        {
            // Table types are flagged for targets below Sql2008R2, except SqlAzure.
            if (currentProject.SynchronizeCompatibilityLevel < ScriptCompatibilityLevel.Sql2008R2 && currentProject.SynchronizeCompatibilityLevel != ScriptCompatibilityLevel.SqlAzure)
            {
                //comparing to earlied than 10 we should produce warnings for 2008 types
                IMatchedObjectsCollection tdict = CollectionByType(SqlObjClass.DataType);
                foreach (CatalogObject obj in tdict)
                {
                    if (obj.IncludeInSyncScript && obj.InSource)
                    {
                        Sql2008Type type = obj.SqlObjectSource as Sql2008Type;
                        // The check relies on the source object being a Sql2008Type with
                        // IsTableType set; other data types are ignored.
                        if (type != null && type.IsTableType)
                        {
                            currentProject.Warnings.Add(WarningType.CannotSyncTableTypeTo2005,
                                    type.QualifiedName,
                                    type);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Generates the warnings due to lack of old 2008 types.
        /// </summary>
        private void GenerateWarnings2008()
        {
            // Below Sql2008R2, this assembly is reported instead of being scripted silently.
            if (currentProject.SynchronizeCompatibilityLevel < ScriptCompatibilityLevel.Sql2008R2)
            {
                // Warnings: Microsoft.SqlServer.Types is not supported in 2005 or Azure/v12
                IMatchedObjectsCollection tdict = CollectionByType(SqlObjClass.Assembly);
                foreach (CatalogObject obj in tdict)
                {
                    if (obj.IncludeInSyncScript && obj.InSource)
                    {
                        Sql2008Assembly assembly = obj.SqlObjectSource as Sql2008Assembly;
                        // The name comparison is exact and case-sensitive, and the source object
                        // must also be a Sql2008Assembly for the warning to be added.
                        if (assembly != null && obj.Name == "Microsoft.SqlServer.Types")
                        {
                            currentProject.Warnings.Add(WarningType.MicrosoftSqlServerTypesAssemblyCouldNotBeScripted, obj.NameSource, assembly);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Synchronizes the types.
        /// </summary>
        /// <param name="dict">The dictionary with types to synchronize.</param>
        /// <param name="scriptBefore">List of strings enumerator of all scripts before.</param>
        /// <param name="scriptAfter">List of strings enumerator of all scripts after.</param>
        private void SynchronizeTypes(IMatchedObjectsCollection dict, SortedList scriptBefore, SortedList scriptAfter)
        {
            // Warnings if CLR type are not supported in 2005
            GenerateWarningsForTypes();
            //Warning is 2008 type are not supported
            GenerateWarningsForTypes2008();
            //Warnings: 2008 special assemblies is not supported in 2005
            GenerateWarnings2008();

            // The special path runs when the destination server reports a version below Sql2005,
            // is neither Azure level, and scripts are still requested at Sql2005 or higher. Every
            // other combination falls through to the ordinary SynchronizeCollection call.
            if (currentProject.DestinationDatabase.DbVersion < (int)ScriptCompatibilityLevel.Sql2005 && currentProject.DestinationDatabase.DbVersion != (int)ScriptCompatibilityLevel.SqlAzure && currentProject.DestinationDatabase.DbVersion != (int)ScriptCompatibilityLevel.SqlAzureV12 && currentProject.Options.ScriptCompatibility >= ScriptCompatibilityLevel.Sql2005)
            {
                //types have to be synchronized to a different server type (e.g. to SQL Server 2000) so different approach is needed
                if (dict != null && dict.Count > 0)
                {
                    int i = 0;
                    foreach (CatalogObject obj in dict)
                    {
                        if (obj.IncludeInSyncScript && AllowSync(obj)) i++;
                    }

                    // As in SynchronizeCollection, AllowSync only affects whether the heading is
                    // shown. The loop below selects objects by IncludeInSyncScript and excludes
                    // system objects.
                    if (i > 0 && CoreProject.IsGuiMode)
                        currentProject.Message(string.Format(strings.Synchronizing, dict.Caption));

                    foreach (CatalogObject obj in dict)
                    {
                        // Cancellation is checked for every object on this path, not every 100th.
                        currentProject.CheckCancel();

                        if (obj.IncludeInSyncScript && !obj.IsSystemObject)
                        {
                            currentProject.UpdateTotalProgress();
                            // Progress text is updated here in both GUI and command-line mode.
                            currentProject.UpdateProgress(string.Format(CultureInfo.CurrentCulture, strings.Synchronizing, (obj.QualifiedNameSource != null ? obj.QualifiedNameSource : obj.QualifiedNameDestination)));

                            string before;
                            string after;

                            if (obj.InSource)
                            {
                                Sql2005Type objTmp = obj.SqlObjectSource as Sql2005Type;
                                // For a CLR source type, the script compatibility is temporarily
                                // set to the destination's version, cast from its integer
                                // DbVersion, so Synchronize scripts the type for that server.
                                if (objTmp != null && objTmp.IsAssemblyType)
                                    currentProject.Options.ScriptCompatibility = (ScriptCompatibilityLevel)currentProject.DestinationDatabase.DbVersion;
                            }

                            obj.Synchronize(out before, out after);
                            if (before != null && before.Length > 0)
                            {
                                // The non-generic SortedList.Add throws ArgumentException on an
                                // existing key, so on this path DropOrder and CreateOrder values
                                // must be unique.
                                scriptBefore.Add(obj.DropOrder, before);
                            }
                            if (after != null && after.Length > 0)
                            {
                                scriptAfter.Add(obj.CreateOrder, after);
                            }

                            if (obj.InSource)
                            {
                                Sql2005Type objTmp = obj.SqlObjectSource as Sql2005Type;
                                // After a CLR type is scripted, the option is set to Sql2005, not
                                // to whatever value it held before the switch, so later objects
                                // are scripted at that level.
                                if (objTmp != null && objTmp.IsAssemblyType)
                                    currentProject.Options.ScriptCompatibility = ScriptCompatibilityLevel.Sql2005;
                            }
                        }
                    }
                }
            }
            else
            {
                //Synchronize only the objects supported on destination server (e.g. only 2005 types are synchronized to SQL Server 2005)
                this.SynchronizeCollection(dict, scriptBefore, scriptAfter);
            }
        }

        /// <summary>
        /// Determines whether [is object type of objClass value compatible with the target compatibility level].
        /// </summary>
        /// <param name="objClass">The type of object from database scripting engine point of view.</param>
        /// <param name="compatibility">The target compatibility level.</param>
        /// <returns>
        /// Returns whether the object type is compatible with target compatibility.
        /// </returns>
        private static bool IsObjectTypeCompatible(SqlObjClass objClass, ScriptCompatibilityLevel compatibility)
        {
            // Returns whether objects of this class can be scripted for the given level. Both
            // Azure levels defer to CompatibilityHelper. Levels below Sql2005 reject a fixed set
            // of classes, and everything else is accepted.
            if (compatibility == ScriptCompatibilityLevel.SqlAzure)
            {
                return CompatibilityHelper.IsTypeAzureCompatible(objClass);
            }
            else if (compatibility == ScriptCompatibilityLevel.SqlAzureV12)
            {
                return CompatibilityHelper.IsTypeAzureV12Compatible(objClass);
            }
            else if (compatibility < ScriptCompatibilityLevel.Sql2005)
            {
                // Below Sql2005, assemblies, asymmetric and symmetric keys, credentials,
                // certificates, event notifications, triggers, DDL triggers and users are
                // rejected. The repeated comparisons do not change the outcome.
                if (   objClass == SqlObjClass.Assembly
                    || objClass == SqlObjClass.AsymmetricKey
                    || objClass == SqlObjClass.SymmetricKey
                    || objClass == SqlObjClass.Credential
                    || objClass == SqlObjClass.Certificate
                    || objClass == SqlObjClass.SymmetricKey
                    || objClass == SqlObjClass.EventNotification
                    || objClass == SqlObjClass.EventNotification
                    || objClass == SqlObjClass.Trigger
                    || objClass == SqlObjClass.DDLTrigger
                    || objClass == SqlObjClass.Trigger
                    || objClass == SqlObjClass.DDLTrigger
                    || objClass == SqlObjClass.Certificate
                    || objClass == SqlObjClass.AsymmetricKey
                    || objClass == SqlObjClass.AsymmetricKey
                    || objClass == SqlObjClass.SymmetricKey
                    || objClass == SqlObjClass.AsymmetricKey
                    || objClass == SqlObjClass.User
                    || objClass == SqlObjClass.User
                    || objClass == SqlObjClass.User
                    || objClass == SqlObjClass.User
                )
                {
                    return false;
                }
            }
            // Any level that is neither Azure level nor below Sql2005 accepts every object class.
            return true;
        }

        /// <summary>
        /// Synchronization the object list.
        /// </summary>
        /// <param name="isRollback">if set to <c>true</c> [is rollback].</param>
        /// <returns></returns>
        private string SynchronizationObjectList(bool isRollback)
        {
            // Builds the header comment text listing the objects in the script, opening with
            // either the rollback or the synchronization description.
            StringBuilder sb = new StringBuilder();
            if (isRollback)
            {
                sb.Append(strings.RollbackScriptDescription);
            }
            else
            {
                sb.Append(strings.SchemaSynchronizationScriptForObjects);
            }
            // Groups appear in the key order of CollectionsByObjectClass, and object classes whose
            // collection is null are skipped.
            foreach (SqlObjClass orderOfExecution in CollectionsByObjectClass.Keys)
            {
                StringBuilder types = new StringBuilder();
                IMatchedObjectsCollection matchedObjects = CollectionByType(orderOfExecution);
                if (matchedObjects != null)
                {
                    foreach (CatalogObject obj in matchedObjects)
                    {
                        if (obj.NeedToIncludeInScriptHeader)
                        {
                            if (types.Length > 0)
                            {
                                types.Append(", ");
                            }
                            types.Append(obj.FriendlyFullName);
                        }
                    }
                    if (types.Length > 0)
                    {
                        // Groups without any header-worthy object are left out. For example, a
                        // collection with caption "Tables" holding objects A and B becomes a line
                        // "    tables:" followed by "        A, B".
                        sb.AppendFormat("\r\n    {0}:\r\n        {1}\r\n", matchedObjects.Caption.ToLower(), types.ToString());
                    }
                }
            }
            // The trailing blank line separates the list from whatever follows it.
            sb.Append("\r\n");
            return sb.ToString();
        }

        #endregion

        #endregion
        #region Implementation of IStructureCatalog

        /// <summary>
        /// Sets the check to all objects to compare for the current object type.
        /// </summary>
        /// <param name="check">if set to <c>true</c> [then].</param>
        /// <returns>
        /// True if operation is successfull.
        /// </returns>
        public bool SetCheck(bool check)
        {
            // This hands off to the objects collection for the whole catalog, not to a single
            // object type.
            return Objects.SetCheck(check);
        }

        /// <summary>
        /// Sets the check to all objects to synchronize for the current object type.
        /// </summary>
        /// <param name="check">if set to <c>true</c> [check].</param>
        /// <returns>
        /// True if operation is successfull.
        /// </returns>
        public bool SetCheckForSynchronize(bool check)
        {
            foreach (IMatchedObject obj in this.Objects)
            {
                // Only compared objects that differ have their flag changed; equal or uncompared
                // objects keep their current state.
                if (obj.Compared && !obj.Equal)
                {
                    obj.CheckedForSynchronize = check;
                }
            }
            // The result is true whatever the collection held, including when it is empty.
            return true;
        }

        /// <summary>
        /// Gets or sets a value indicating whether [compare all].
        /// </summary>
        /// <value><c>true</c> if [compare all]; otherwise, <c>false</c>.</value>
        /// <exception cref="DiffApplicationException"></exception>
        public bool CompareAll
        {
            get
            {
                // Reading the property always throws DiffApplicationException, so the property
                // works only as a setter.
                throw new DiffApplicationException(strings.PropertyCheckAllBeforeCompareNotSupported);
            }
            set
            {
                // Each per-class collection receives the same value; with no collections nothing
                // changes.
                foreach (IMatchedObjectsCollection collection in CollectionsByObjectClass.Values)
                {
                    collection.CompareAll = value;
                }
            }
        }

        /// <summary>
        /// Check if collection contains a given key
        /// </summary>
        /// <param name="key"></param>
        /// <returns> true if exists</returns>
        public bool Contains(string key)
        {
            // All three Contains overloads simply pass the key parts to the objects collection.
            return objects.Contains(key);
        }

        /// <summary>
        /// Check if collection contains a given value
        /// </summary>
        /// <param name="type"></param>
        /// <param name="owner"></param>
        /// <param name="name"></param>
        /// <returns> true if exists </returns>
        public bool Contains(string type, string owner, string name)
        {
            return objects.Contains(type, owner, name);
        }

        /// <summary>
        /// Check if collection contains a given value
        /// </summary>
        /// <param name="owner"></param>
        /// <param name="name"></param>
        /// <returns> true if exists </returns>
        public bool Contains(string owner, string name)
        {
            return objects.Contains(owner, name);
        }


        /// <summary>
        /// Adds the specified object to the collection
        /// </summary>
        /// <param name="obj"></param>
        /// <returns>true if was successful</returns>
        public bool Add(IMatchedObject obj)
        {
            // The result comes straight from the objects collection; this method does no checks of
            // its own.
            return objects.Add(obj);
        }

        /// <summary>
        /// Gets or sets the <see cref="IMatchedObject"/> at the specified key.
        /// </summary>
        /// <value></value>
        public IMatchedObject this[string key]
        {
            get
            {
                // Both indexers read and write the objects collection directly.
                return objects[key];
            }
            set
            {
                objects[key] = value;
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="IMatchedObject"/> at the specified key.
        /// </summary>
        /// <value></value>
        public IMatchedObject this[int key]
        {
            get
            {
                return objects[key];
            }
            set
            {
                objects[key] = value;
            }
        }


        /// <summary>
        /// Gets the objects as an <see cref="System.Collections.IDictionary"/>
        /// </summary>
        /// <value></value>
        public IDictionary AsIDictionary
        {
            // Both views expose the objects collection's own representations.
            get { return objects.AsIDictionary; }
        }

        /// <summary>
        /// Gets the objects as an <see cref="System.Collections.ICollection"/>
        /// </summary>
        /// <value></value>
        public ICollection AsICollection
        {
            get { return objects.AsICollection; }
        }

        /// <summary>
        /// Sets the check for an object
        /// </summary>
        /// <param name="owner"></param>
        /// <param name="name"></param>
        /// <param name="check"></param>
        /// <returns></returns>
        public bool SetCheck(string owner, string name, bool check)
        {
            return objects.SetCheck(owner, name, check);
        }

        /// <summary>
        /// Reverses the check for all objects
        /// </summary>
        /// <returns></returns>
        public bool ReverseCheck()
        {
            // Despite the name, this calls ResetCheckedForComparison on the objects collection and
            // returns its result.
            return Objects.ResetCheckedForComparison();
        }

        /// <summary>
        /// Indicates if it has objects to compare
        /// </summary>
        public bool HasObjectsToCompare
        {
            get { return Objects.HasObjectsToCompare; }
        }

        /// <summary>
        /// Indicates if it has objects to synchronize
        /// </summary>
        public bool HasObjectsToSynchronize
        {
            get
            {
                // Every element is cast to ComparedObject by the foreach, and an element of
                // another type throws InvalidCastException. The loop stops at the first included
                // object; an empty catalog returns false.
                foreach (ComparedObject o in this.Objects)
                {
                    if (o.IncludeInSyncScript) return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Updates the the check on the current catalog objects from xml data
        /// </summary>
        /// <param name="checkedAsXml"></param>
        /// <param name="ignoreNewObjects"></param>
        public void UpdateSelection(string checkedAsXml, bool ignoreNewObjects)
        {
            // Null or empty input leaves the current selection unchanged.
            if (string.IsNullOrEmpty(checkedAsXml)) return;

            try
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(checkedAsXml);
                foreach (XmlElement node in doc.DocumentElement.ChildNodes)
                {
                    if (node.Name == "OptionGroup")
                    {
                        // An OptionGroup child causes the entire input document, not only that
                        // element, to be given to the options loader.
                        currentProject.Options.Load.AsXml = checkedAsXml;
                    }
                    else
                    {
                        // Every other child element goes to every per-class collection, and each
                        // collection decides whether the fragment applies to it.
                        foreach (SqlObjClass o in this.CollectionsByObjectClass.Keys)
                        {
                            this[o].UpdateSelection(node.OuterXml, ignoreNewObjects);
                        }
                    }
                }
            }
            catch
            {
                // Any failure, from parsing through the collection updates, is replaced by
                // DiffApplicationException and the original exception is discarded. Collections
                // updated before the failure keep their changes.
                throw new DiffApplicationException(strings.CouldNotReadSelectionProfile);
            }
        }

        /// <summary>
        /// Gets as xml the structural difference per object type
        /// </summary>
        public string CheckedAsXml
        {
            get
            {
                StringBuilder strb = new StringBuilder("");
                // CatalogType records the runtime class name of this catalog, so a derived catalog
                // writes its own name.
                strb.AppendFormat("<SelectionProfile CatalogType=\"{0}\">\r\n", this.GetType().Name);
                strb.Append(currentProject.Options.Load.AsXml);
                foreach (SqlObjClass o in this.CollectionsByObjectClass.Keys)
                {
                    // The option XML comes first, followed by each collection's checked state in
                    // key order; UpdateSelection reads back documents laid out this way.
                    strb.Append(this[o].CheckedAsXml);
                }
                strb.AppendFormat("</SelectionProfile>\r\n");
                return strb.ToString();
            }
        }

        #endregion
        #region Implementation of ICollection

        /// <summary>
        /// Copies to.
        /// </summary>
        /// <param name="array">The array.</param>
        /// <param name="index">The index.</param>
        public void CopyTo(Array array, int index)
        {
            // These ICollection members all pass straight through to the objects collection.
            objects.CopyTo(array, index);
        }

        /// <summary>
        /// Gets the count.
        /// </summary>
        /// <value>The count.</value>
        public int Count
        {
            get { return objects.Count; }
        }

        /// <summary>
        /// Gets the sync root.
        /// </summary>
        /// <value>The sync root.</value>
        public object SyncRoot
        {
            get { return objects.SyncRoot; }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is synchronized.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is synchronized; otherwise, <c>false</c>.
        /// </value>
        public bool IsSynchronized
        {
            get { return objects.IsSynchronized; }
        }

        #endregion

        #region Implementation of IEnumerable

        /// <summary>
        /// Gets the enumerator.
        /// </summary>
        /// <returns>the enumerator for the object</returns>
        public IEnumerator GetEnumerator()
        {
            return objects.GetEnumerator();
        }

        #endregion

        /// <summary>
        /// Includes the specified reg exps.
        /// </summary>
        /// <param name="regExps">The reg exps.</param>
        public void Include(string[] regExps)
        {
            // Both Include and Exclude pass the patterns unchanged to the objects collection,
            // which applies them.
            objects.Include(regExps);
        }

        /// <summary>
        /// Excludes the specified reg exps.
        /// </summary>
        /// <param name="regExps">The reg exps.</param>
        public void Exclude(string[] regExps)
        {
            objects.Exclude(regExps);
        }

        /// <summary>
        /// Disconnects all.
        /// </summary>
        public void DisconnectAll()
        {
            // Database1 is closed before Database2; if the first call throws, the second
            // connection stays open.
            CurrentProject.Database1.CloseConnection();
            CurrentProject.Database2.CloseConnection();
        }

        #region Implements IDispose

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or
        /// resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            // Suppressing finalization is safe to do here because Dispose(bool) does no work.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// This overload has no body, so disposing the catalog does not close the database
        /// connections; DisconnectAll does that.
        /// </summary>
        protected void Dispose(bool disposing)
        {
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Logs both sides' source details, then the comparison counters read from the project's
        /// catalog.
        /// </summary>
        private void LogComparingDetails()
        {
            LogDatabaseInfo(currentProject.Database1);
            LogDatabaseInfo(currentProject.Database2);

            Logger.Info(strings.ObjectsHaveBeenCompared + ":");
            // The "n0" format uses the current culture's group separator, so 12345 is written as
            // "12,345" under en-US.
            Logger.Info("\tNumber of objects that are checked for comparison: {0}", currentProject.Catalog.CountCheckedForComparison.ToString("n0"));
            Logger.Info("\tNumber of objects only in source: {0}", currentProject.Catalog.CountMasterOnly.ToString("n0"));
            Logger.Info("\tNumber of objects only in destination: {0}", currentProject.Catalog.CountTargetOnly.ToString("n0"));
            Logger.Info("\tNumber of objects that are different: {0}", currentProject.Catalog.CountDiffer.ToString("n0"));
            Logger.Info("\tNumber of objects that are equal: {0}", currentProject.Catalog.CountEqual.ToString("n0"));
            Logger.Info("\tNumber of objects that are check for synchronization: {0}", currentProject.Catalog.CountCheckedForSynchronize.ToString("n0"));
        }

        private void LogDatabaseInfo(DatabaseMetadataCatalog dbCatalog)
        {
            // Any exception while logging is swallowed, so a failing property read cannot
            // interrupt the comparison that called this.
            try
            {
                if (dbCatalog.IsSource)
                {
                    Logger.Info("Source info:");
                }
                else
                {
                    Logger.Info("Destination info:");
                }

                // A source type not listed here logs only the Source or Destination header line.
                switch (dbCatalog.DatabaseInfo.DiffSourceType)
                {
                    case DiffDataSourceType.Database:
                        LogDbInfo(dbCatalog);
                        break;
                    case DiffDataSourceType.Snapshot:
                        LogSnapshotInfo(dbCatalog);
                        break;
                    case DiffDataSourceType.SourceControl:
                        LogScInfo(dbCatalog);
                        break;
                    case DiffDataSourceType.ScriptFolder:
                        LogScriptFolderInfo(dbCatalog);
                        break;
                }
            }
            catch
            {
            }
        }

        private void LogSnapshotInfo(DatabaseMetadataCatalog dbCatalog)
        {
            Logger.Info("\tSource type: Snapshot");

            // Nothing is logged about the file when it does not exist.
            if (File.Exists(dbCatalog.DatabaseInfo.SnapshotFilename))
            {
                Logger.Info("\tSnapshot file name: '{0}'", dbCatalog.DatabaseInfo.SnapshotFilename);
                // Integer division truncates the size: 1536 bytes is reported as 1 KB, and
                // anything under 1024 bytes as 0 KB.
                Logger.Info("\tSnapshot file size: {0} KB", (new FileInfo(dbCatalog.DatabaseInfo.SnapshotFilename).Length / 1024).ToString("n0"));
            }
        }

        private void LogScriptFolderInfo(DatabaseMetadataCatalog dbCatalog)
        {
            // Only the source type is logged for script folders.
            Logger.Info("\tSource type: Script folder");
        }

        /// <summary>
        /// Gets the size of the script folder.
        /// </summary>
        /// <param name="directoryInfo">The directory info.</param>
        /// <returns></returns>
        private long GetScriptFolderSize(DirectoryInfo directoryInfo)
        {
            // Adds up file lengths recursively. For example, files of 100 and 200 bytes plus a
            // subfolder holding a 50-byte file give 350. Exceptions from GetFiles or
            // GetDirectories are not caught here.
            long dirSize = 0L;
            foreach (FileInfo fileInfo in directoryInfo.GetFiles())
            {
                dirSize += fileInfo.Length;
            }
            foreach (DirectoryInfo di in directoryInfo.GetDirectories())
            {
                dirSize += GetScriptFolderSize(di);
            }
            return dirSize;

        }

        private void LogScInfo(DatabaseMetadataCatalog dbCatalog)
        {
            Logger.Info("\tSource type: Source control");
        }

        private void LogDbInfo(DatabaseMetadataCatalog dbCatalog)
        {
            // Connection details are logged, including the trusted-connection flag and timeout,
            // but no credentials.
            Logger.Info("\tSource type: Database");
            Logger.Info("\tServer version: {0}", dbCatalog.ServerVersion);
            Logger.Info("\tServer name: {0}", dbCatalog.DatabaseInfo.ServerName);
            Logger.Info("\tDatabase name: {0}", dbCatalog.DatabaseInfo.DatabaseName);
            Logger.Info("\tTrusted connection: {0}", dbCatalog.DatabaseInfo.TrustedConnection);
            Logger.Info("\tExecution timeout: {0}", dbCatalog.DatabaseInfo.ExecutionTimeout);
        }



        /// <summary>
        /// Immutable pair of a catalog object and its parent; both references are fixed at
        /// construction.
        /// </summary>
        internal class ParentDep
        {
            private readonly CatalogObject obj;
            private readonly CatalogObject parent;
            internal ParentDep(CatalogObject obj, CatalogObject parent)
            {
                this.obj = obj;
                this.parent = parent;
            }
            internal CatalogObject Obj { get { return obj; } }
            internal CatalogObject Parent { get { return parent; } }
        }
        #endregion

        /// <summary>
        /// Delegate on adding modification script into database 2.
        /// </summary>
        /// <returns></returns>
        public delegate string DelegateAddModificationScript();
    }
}
