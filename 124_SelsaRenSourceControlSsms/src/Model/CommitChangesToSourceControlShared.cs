/*
 * Commits the objects selected on the commit page in the shared model, where each object maps to a
 * single file in the source control folder and no backup copies are kept. CommitChanges writes
 * scripts for new and changed objects straight into the source control path and registers one path
 * per object with the source control system. It then calls the base class's Commit.
 * RemoveCommittedObjects later passes only the real database objects among the committed entries
 * to the committed-objects operation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common.Scripting;
using SelsaRen.SourceControl.SC;
using SelsaRen.SourceControl.SC.Interfaces;
using SelsaRen.SourceControl.Ssms.WrapperClasses;
using SelsaRen.Common.SourceControl.Interfaces;
using SelsaRen.Common.SourceControl.UI.Core;
using SelsaRen.SourceControl.StaticData;
using SelsaRen.Common.SourceControl.Interfaces.Types;
using SelsaRen.SourceControlTool;
using SelsaRen.SourceControlTool.ObjectModels;

namespace SelsaRen.SourceControl.Ssms.Model
{
    internal class CommitChangesToSourceControlShared : CommitChangesBase
    {
        private readonly IList<ICommitPageObject> m_changesForSourceControl;
        private readonly IDatabaseMappingInfo m_dmi;
        private readonly ICommittedObjectsOperation m_committedObjectsOperation;
        private readonly ISourceControlOperation m_sourceControlOperation;

        public CommitChangesToSourceControlShared(string comment, IList<ICommitPageObject> changesForSourceControl,
            IDatabaseMappingInfo dmi, ICommittedObjectsOperation committedObjectsOperation, ISourceControlOperation sourceControlOperation) : 
            base(comment, dmi, sourceControlOperation.FileSystemOperations())
        {
            m_changesForSourceControl = changesForSourceControl;
            m_dmi = dmi;
            m_committedObjectsOperation = committedObjectsOperation;
            m_sourceControlOperation = sourceControlOperation;
        }

        public override ISourceControlResponse CommitChanges(ISetProgress2 set, int totalProgress)
        {
            int progress = 1;
            bool successfulCopyToLocalRepo = true;
            ISourceControlResponse scr = null;
            // Without a source control system, null is returned and no file is touched.
            ISourceControlSystem nsc = m_dmi.SCSystemForDBWithoutConnection;

            if (nsc == null)
            {
                return null;
            }

            try
            {
                foreach (ICommitPageObject cpo in m_changesForSourceControl)
                {
                    // A false result from IfCanceling is treated as cancellation: only the
                    // changeset is reset, because no files were backed up here to restore.
                    if (!set.IfCanceling())
                    {
                        nsc.ResetChangeset();
                        throw new CanceledByUserException();
                    }

                    // The counter starts at 1 and advances after each object whose registration
                    // did not fail.
                    set.SetStepProgress(progress, totalProgress, cpo.Name);
                    var omi = CreateObjectMappingInfo(cpo);

                    // ConflictResolved and any other unlisted change types add nothing for that
                    // object, yet progress still advances.
                    switch (cpo.ChangeType)
                    {
                        case ChangeType.OnlyInDatabase:
                        case ChangeType.Restored:
                            // For new objects, the directory is prepared before WriteScript writes
                            // into the source control path.
                            FileOperations.CreateDirectoryIfNotExists(omi.SourceControlPath);
                            m_sourceControlOperation.WriteScript(omi, omi.SourceControlPath, OptionalAction.SkipIfUneditable);
                            scr = PrepareForCommit(omi, nsc, cpo, CommitChangeType.Add, ref successfulCopyToLocalRepo);
                            break;
                        case ChangeType.ChangedInDatabase:
                        case ChangeType.DifferentFile:
                        case ChangeType.Rename:
                            m_sourceControlOperation.WriteScript(omi, omi.SourceControlPath, OptionalAction.SkipIfUneditable);
                            scr = PrepareForCommit(omi, nsc, cpo, CommitChangeType.Modify, ref successfulCopyToLocalRepo);
                            break;
                        case ChangeType.Deleted:
                        case ChangeType.BrokenReferences:
                            IObjectMappingInfo omiForFile;
                            // Real database object types get a fresh mapping built from schema,
                            // name and type only. Entries of type All keep the mapping from
                            // CreateObjectMappingInfo.
                            if (cpo.ObjectType != SqlObjClass.All)
                            {
                                omiForFile = new ObjectMappingInfo(m_dmi, cpo.Schema, cpo.Name, cpo.ObjectType);
                            }
                            else
                            {
                                omiForFile = omi;
                            }
                            scr = PrepareForCommit(omiForFile, nsc, cpo, CommitChangeType.Delete, ref successfulCopyToLocalRepo);
                            break;
                    }
                    // A failed registration stops the loop without resetting the changeset, and
                    // Commit receives false.
                    if (!successfulCopyToLocalRepo)
                        break;
                    progress++;
                    set.SetStepProgress(progress);
                }
            }
            catch (CanceledByUserException)
            {
                // Cancellation is rethrown to the caller. Any other exception is logged and yields
                // null, so no commit is attempted.
                throw;
            }
            catch (Exception e)
            {
                LogHelper.LogException("Error occurred while committing objects in shared model.", e);
                return null;
            }

            return Commit(successfulCopyToLocalRepo, nsc, scr, m_dmi, set);
        }

        /// <summary>
        /// Wraps the object's single source control path in the list that the base overload
        /// expects.
        /// </summary>
        private ISourceControlResponse PrepareForCommit(IObjectMappingInfo omi, ISourceControlSystem nsc, ICommitPageObject cpo, CommitChangeType changeType, 
            ref bool successfulCopyToLocalRepo)
        {
            var paths = new List<string> { omi.SourceControlPath };
            return AddChangeForCommit(nsc, paths, cpo, changeType, ref successfulCopyToLocalRepo);
        }

        protected override void RemoveCommittedObjects()
        {
            // Entries of type Unknown or All, such as migration scripts, are filtered out, so the
            // operation sees only database objects.
            var committedObjects = ListOfCommittedChanges.Where(cpo =>
                                                                cpo.ObjectType != SqlObjClass.Unknown &&
                                                                cpo.ObjectType != SqlObjClass.All).ToList();

            m_committedObjectsOperation.CommittedOperation(m_dmi, committedObjects);
        }

        /// <summary>
        /// Adds a change for committing to source control
        /// </summary>
        /// <param name="nsc">Source control instance</param>
        /// <param name="paths">Path for commit</param>
        /// <param name="changeType">Type of change performed</param>
        /// <param name="resolutionType">Resolution type</param>
        /// <returns>Source control response</returns>
        protected override ISourceControlResponse AddChangeForCommit(ISourceControlSystem nsc, IList<string> paths,
            CommitChangeType changeType, string resolutionType)
        {
            // Only paths[0] is used; the shared model has no last-changes file.
            return nsc.AddChangeForCommitting(paths[0], changeType, resolutionType);
        }

        public override void Undo()
        {
            
        }
    }
}
