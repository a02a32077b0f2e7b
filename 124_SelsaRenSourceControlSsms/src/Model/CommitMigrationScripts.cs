/*
 * Validates and records the commit state of migration scripts, which appear on the commit page as
 * entries of type All whose object path starts with "MigrationScripts". CommitPossible compares
 * checked and unchecked scripts with checked and unchecked database objects. It throws when a
 * script and an object it names would be split between commit and no-commit. CommitScripts marks
 * the chosen script files as committed in their JSON and remembers each file.
 * RevertMigScriptsAsNotCommitted then writes those same files back as not committed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SelsaRen.Common.SourceControl.UI;
using SelsaRen.SourceControlTool;
using SelsaRen.SourceControl.SC;
using SelsaRen.Common.Scripting;
using SelsaRen.SourceControlUI;
using SelsaRen.SourceControl.Ssms.Properties;
using Newtonsoft.Json;
using SelsaRen.SourceControlTool.ObjectModels;

namespace SelsaRen.SourceControl.Ssms.Model
{
    internal class CommitMigrationScripts : ICommitMigrationScripts
    {
        private readonly IDatabaseMappingInfo m_dmi;
        private readonly IMigrationScriptsCommon m_migrationScriptsCommon;
        /// <summary>
        /// Both script lists are taken once in the constructor, so later changes to the check boxes
        /// are not seen by this instance.
        /// </summary>
        private readonly List<ICommitPageObject> m_checkedMigScripts;
        private readonly List<ICommitPageObject> m_uncheckedMigScripts;
        private readonly IWin32Window m_parent;
        /// <summary>
        /// Files marked by CommitScripts; the list is never cleared, so a revert covers every file
        /// marked over this instance's life.
        /// </summary>
        private readonly List<string> m_migScripts = new List<string>();

        public CommitMigrationScripts(IDatabaseMappingInfo dmi, IMigrationScriptsCommon migCommon, IWin32Window parent)
        {
            m_dmi = dmi;
            m_migrationScriptsCommon = migCommon;
            m_checkedMigScripts = m_dmi.CommitPageDatasource.Where(cpo => cpo.CheckedForProcessing
                                                                          && cpo.ObjectType == SqlObjClass.All 
                                                                          && cpo.ObjectPath.StartsWith("MigrationScripts")).ToList();

            m_uncheckedMigScripts = m_dmi.CommitPageDatasource.Where(cpo => !cpo.CheckedForProcessing
                                                                            && cpo.ObjectType == SqlObjClass.All 
                                                                            && cpo.ObjectPath.StartsWith("MigrationScripts")).ToList();

            m_parent = parent;
        }

        internal void CommitPossible()
        {
            // With no migration scripts on the commit page, there is nothing to validate.
            if (!m_checkedMigScripts.Any() && !m_uncheckedMigScripts.Any())
            {
                return;
            }

            // Excluding All and Unknown leaves only database objects in both lists.
            List<ICommitPageObject> uncheckedObjInAC = m_dmi.CommitPageDatasource.Where(cpo => !cpo.CheckedForProcessing 
                                                                                               && cpo.ObjectType != SqlObjClass.All 
                                                                                               && cpo.ObjectType != SqlObjClass.Unknown).ToList();

            List<ICommitPageObject> checkedObjInAC = m_dmi.CommitPageDatasource.Where(cpo => cpo.CheckedForProcessing 
                                                                                             && cpo.ObjectType != SqlObjClass.All 
                                                                                             && cpo.ObjectType != SqlObjClass.Unknown).ToList();

            // Local contents are used for OnlyInDatabase scripts, and contents from the source
            // control MigrationScripts folder for Deleted scripts.
            List<string> migScripts = m_migrationScriptsCommon.GetMigScriptFiles(m_dmi.MigrationScriptsPath);
            List<MigrationScriptContent> migScriptContentsLocal = m_migrationScriptsCommon.LoadMigrationScriptContents(migScripts);

            string sourceLocationForDbPath = m_dmi.SourceControlPath + "\\MigrationScripts";
            List<string> migScriptsFromSource = m_migrationScriptsCommon.GetMigScriptFiles(sourceLocationForDbPath);

            List<MigrationScriptContent> migScriptContentsSource;
            // A null file list becomes an empty content list, so later lookups run against no
            // source contents.
            if (migScriptsFromSource != null)
            {
                migScriptContentsSource = m_migrationScriptsCommon.LoadMigrationScriptContents(migScriptsFromSource);
            }
            else
            {
                migScriptContentsSource = new List<MigrationScriptContent>();
            }
           
            ProcessMigrationScriptsForTheirRespectiveObjects(checkedObjInAC, uncheckedObjInAC, migScriptContentsLocal, 
                                                             migScriptContentsSource);
        }

        private void ProcessMigrationScriptsForTheirRespectiveObjects(List<ICommitPageObject> checkedObjInAC, List<ICommitPageObject> uncheckedObjInAC, 
                                                                      List<MigrationScriptContent> migScriptContentsLocal, List<MigrationScriptContent> migScriptContentsSource)
        {
            // If any script is checked, each checked script is tested against the unchecked
            // objects. Otherwise every checked object is tested against every unchecked script.
            if (m_checkedMigScripts.Any())
            {
                foreach (ICommitPageObject migScript in m_checkedMigScripts)
                {
                    if (migScript.ChangeType == ChangeType.OnlyInDatabase)
                    {
                        // Committing a script whose action is delete needs a Yes on the warning;
                        // No aborts the whole commit with OperationCanceledException.
                        if (migScript.ActionType == ActionType.delete && DialogResult.No == 
                            MetroMessageSC.Warning(m_parent, GuiStrings.DELETE_MIGRATION_SCRIPT_WARNING, MessageBoxButtons.YesNo))
                        {
                            throw new OperationCanceledException();
                        }

                        // A checked create script with no checked database object at all is
                        // rejected with the dependent-objects message.
                        if (!checkedObjInAC.Any())
                        {                           
                            if (migScript.ActionType == ActionType.create)
                            {
                                throw new ArgumentException(GuiStrings.MIGRATION_SCRIPTS_DEPENDENT_OBJS);
                            }
                        }
                        else
                        {
                            FindDependentObject(uncheckedObjInAC, migScript, migScriptContentsLocal);
                        }
                    }

                    if (migScript.ChangeType == ChangeType.Deleted)
                    {
                        FindDependentObject(uncheckedObjInAC, migScript, migScriptContentsSource);
                    }
                }
            }
            else
            {
                // For example, 2 checked objects and 3 unchecked scripts give 6 comparisons, and
                // the first match throws.
                foreach (ICommitPageObject checkedObj in checkedObjInAC)
                {
                    foreach (ICommitPageObject uncheckedMigScript in m_uncheckedMigScripts)
                    {
                        if (uncheckedMigScript.ChangeType == ChangeType.OnlyInDatabase)
                        {
                            GetDependentObj(migScriptContentsLocal, uncheckedMigScript, checkedObj);
                        }

                        if (uncheckedMigScript.ChangeType == ChangeType.Deleted)
                        {
                            GetDependentObj(migScriptContentsSource, uncheckedMigScript, checkedObj);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only scripts whose change type is OnlyInDatabase are compared; for any other change
        /// type, the loop tests nothing.
        /// </summary>
        private void FindDependentObject(IEnumerable<ICommitPageObject> uncheckedObjInAC, ICommitPageObject checkedMigScript, 
                                         List<MigrationScriptContent> migScriptContentsLocal)
        {
            foreach (ICommitPageObject uncheckedObj in uncheckedObjInAC)
            {
                if (checkedMigScript.ChangeType == ChangeType.OnlyInDatabase)
                {
                    GetDependentObj(migScriptContentsLocal, checkedMigScript, uncheckedObj);
                }
            }
        }
       
        /// <summary>
        /// Looks up the script's content by name and builds "Schema.Name" for the object, for
        /// example "dbo.T". The ArgumentException is thrown if the script's current name is
        /// "dbo.T". It is also thrown when the script has a non-empty old name equal to "dbo.T".
        /// The comparisons are case-sensitive.
        /// </summary>
        private void GetDependentObj(List<MigrationScriptContent> migScriptContents, IMappedObject uncheckedMigScript, IMappedObject checkedObj)
        {
            MigrationScriptContent affectedMigScriptContent = migScriptContents.Find(mig => mig.Name.Equals(uncheckedMigScript.Name));

            string checkedObjectFullyQualifiedName = $"{checkedObj.Schema}.{checkedObj.Name}";

            if (!string.IsNullOrEmpty(affectedMigScriptContent.OldFullyQualifiedName))
            {
                if (affectedMigScriptContent.OldFullyQualifiedName.Equals(checkedObjectFullyQualifiedName))
                {
                    throw new ArgumentException(GuiStrings.MIGRATION_SCRIPTS_DEPENDENT_OBJS);
                }

                if (affectedMigScriptContent.FullyQualifiedName.Equals(checkedObjectFullyQualifiedName))
                {
                    throw new ArgumentException(GuiStrings.MIGRATION_SCRIPTS_DEPENDENT_OBJS);
                }
            }
             
            if (affectedMigScriptContent.FullyQualifiedName.Equals(checkedObjectFullyQualifiedName))
            {
                throw new ArgumentException(GuiStrings.MIGRATION_SCRIPTS_DEPENDENT_OBJS);
            }
        }
        
        /// <summary>
        /// A null file list from GetMigScriptFiles leaves every script unchanged.
        /// </summary>
        public void CommitScripts(IList<string> migrationScriptsNames)
        {
            var migScripts = m_migrationScriptsCommon.GetMigScriptFiles(m_dmi.MigrationScriptsPath);
            if (migScripts == null)
            {
                return;
            }

            foreach (string migScriptPath in migScripts)
            {
                string migScriptJson = File.ReadAllText(migScriptPath);
                MigrationScriptContent migScriptContent = JsonConvert.DeserializeObject<MigrationScriptContent>(migScriptJson);

                // Scripts already marked committed are skipped, so they are neither rewritten nor
                // added to the revert list.
                if (!migScriptContent.Commited)
                {
                    if (migrationScriptsNames.Contains(migScriptContent.Name))
                    {
                        WriteMigScriptContent(migScriptContent, migScriptPath, true);
                        m_migScripts.Add(migScriptPath);
                    }
                }
            }
        }

        /// <summary>
        /// Rereads each remembered file and writes it back through the default commited argument,
        /// which is false.
        /// </summary>
        public void RevertMigScriptsAsNotCommitted()
        {
            foreach (var migScript in m_migScripts)
            {
                var migScriptContent = JsonConvert.DeserializeObject<MigrationScriptContent>(File.ReadAllText(migScript));
                WriteMigScriptContent(migScriptContent, migScript);
            }
        }

        /// <summary>
        /// When the third argument is omitted, commited is false, so such calls mark the script as
        /// not committed.
        /// </summary>
        private void WriteMigScriptContent(MigrationScriptContent migScriptContent, string file, bool commited = false)
        {
            migScriptContent.Commited = commited;
            string migJsonContent = JsonConvert.SerializeObject(migScriptContent, Formatting.Indented);

            // For the five listed system names, the indented JSON gets a trailing newline; any
            // other name gets the JSON exactly. The name match is case-sensitive.
            if (m_dmi.SourceControlSystemForDB.Name.Equals("Subversion") ||
                m_dmi.SourceControlSystemForDB.Name.Equals("Team Foundation Server") ||
                m_dmi.SourceControlSystemForDB.Name.Equals("Mercurial") ||
                m_dmi.SourceControlSystemForDB.Name.Equals("Git") ||
                m_dmi.SourceControlSystemForDB.Name.Equals("Working folder"))
            {
                File.WriteAllText(file, migJsonContent + Environment.NewLine);
            }
            else
            {
                File.WriteAllText(file, migJsonContent);
            }
        }
    }
}
