/*
 * Creates Mercurial branches through a shared implementor that supplies repositories, the active
 * branch, the login name and the remote URL. CreateBranch checks the target name and path and can
 * first update the working copy to a chosen revision. It then sets the branch, commits, and pushes
 * only on request. Its finally block always updates the working copy back to the implementor's
 * active branch. Branch names exposed here carry a "$/" prefix, and the duplicate check compares
 * against those prefixed names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using SelsaRen.Common.SourceControl;
using SelsaRen.Common.SourceControl.Helpers;
using SelsaRen.Common.SourceControl.Helpers.Types;
using SelsaRen.Common.SourceControl.Interfaces;
using SelsaRen.SourceControl.Mercurial.Properties;
using Mercurial;

namespace SelsaRen.SourceControl.Mercurial
{
    /// <summary>
    /// Provides Mercurial source control specific operations for <see cref="ISourceControlBranch"/> interface
	/// </summary>
    public class MercurialControlBranch : ISourceControlBranch
    {        
        /// <summary>
        /// Every repository, branch name, credential and root folder used by this class comes from
        /// this implementor.
        /// </summary>
        private readonly MercurialControlImplementor m_implementor;
        public MercurialControlBranch(MercurialControlImplementor mercurialControlImplementor)
        {
            m_implementor = mercurialControlImplementor;         
        }   

        /// <summary>   
        /// Creates a new branch from the source provided
        /// </summary>
        /// <param name="target">Path to the new branch</param>
        /// <param name="sourceVersion">Revision number for the source of the branch</param>
        /// <param name="comment">Optional commit comment</param>
        /// <param name="commitRemotely">Specify whether to also commit to the remote server</param>        
        /// <example>
        /// $/$/.== CreateBranch example ==
        /// <code>
        /// const string pathToFolder = "test_MercurialRepo/MyProjectChild";
        /// ISourceControlResponse response = sourceControl.Branch.CreateBranch(pathToFolder, 1);
        /// === CreateBranch example ==/
        /// </code>
        /// </example>
        public ISourceControlResponse CreateBranch(string target, long sourceVersion, string comment = null, bool commitRemotely = false)
        {
            SourceControlResponse sourceControlResponse = new SourceControlResponse();

            // An empty or null target returns a warning before the try block, so the finally block
            // that restores the active branch does not run in this case.
            if (string.IsNullOrEmpty(target))
            {
                sourceControlResponse.AddWarning(Resources.EMPTY_TARGET_ERROR);
                return sourceControlResponse;
            }
                       
            try
            {
                if (string.IsNullOrEmpty(comment))
                {
                    // The generated comment names the current branch with its "$/" prefix,
                    // followed by the raw target as given.
                    comment = string.Format(Resources.CREATE_BRANCH_COMMENT, "$/" + m_implementor.Activebranch, target);
                }

                //Check if the branch name is numeric or already exists
                if (!IsBranchNameValid(target))
                {
                    sourceControlResponse.AddWarning(Resources.BRANCH_NAME_INVALID);
                    return sourceControlResponse;
                }

                string normalizedTargetPath;
                // The normalized path, not the raw target, becomes the Mercurial branch name.
                if (!TryParsePath(target, out normalizedTargetPath))
                {
                    sourceControlResponse.AddWarning(Resources.PARSE_PATH_ERROR, new[] { target });
                    return sourceControlResponse;
                }

                var repo = this.CreateRepository();

                // A value of -1 branches from the current working copy. Any other value is matched
                // against VersionNumber in the root folder's versions, and the working copy is
                // updated to that version's hash first.
                if (sourceVersion != -1)
                {
                    var sourceRevision = RootFoolder.Versions.FirstOrDefault(versionTemp => versionTemp.VersionNumber == sourceVersion);
                    repo.Update(new RevSpec(((MercurialControlVersion)sourceRevision).Hash));                    
                }

                //Now create the new branch                                
                var mercurialCreateBranchCommand = new BranchCommand
                {
                    Name = normalizedTargetPath
                };

                // A Mercurial branch command only marks the working directory; the commit below is
                // what records the new branch.
                var result = repo.Execute(mercurialCreateBranchCommand);

                var mercurialCreateBranchCommitCommand = new PushCommand
                {
                    AllowCreatingNewBranch = true
                };
	            var commitCommand = new CommitCommand();
				// The commit author is replaced with the implementor's login name.
				commitCommand.WithMessage(comment).WithOverrideAuthor(m_implementor.LoginName);
				repo.Commit(commitCommand);

	            // The push runs only when commitRemotely is true, so the new branch is published
	            // only on request.
	            if (commitRemotely)
	                repo.Execute(m_implementor.AuthenticateCommand(mercurialCreateBranchCommitCommand.WithDestination(m_implementor.RemoteUrl)));
                
                sourceControlResponse.AddSuccess(Resources.BRANCH_WAS_CREATED);
            }
            catch (MercurialException mercurialException)
            {
                // Mercurial failures become warnings, while any other exception becomes an error
                // carrying its message.
                sourceControlResponse.AddWarning(mercurialException.Message);
            }
            catch (Exception exception)
            {
                sourceControlResponse.AddError(Resources.CREATE_BRANCH_FAILED, exception.Message);
            }
            finally
            {
                //Change the branch back
                var updateCommand = new UpdateCommand();
                // This runs after success, failure and the early returns inside the try block
                // alike, passing the active branch name as the update target.
                updateCommand.WithAdditionalArgument(m_implementor.Activebranch);
                CreateRepository().Execute(updateCommand);
            }
            return sourceControlResponse;
        }

        private bool TryParsePath(string input, out string output)
        {
            output = null;

            try
            {
                // TrimStart removes every leading '$', so "$$dev" becomes "dev", while a '$'
                // anywhere else is kept.
                if (input.StartsWith("$"))
                    input = input.TrimStart("$".ToCharArray());

                input = PathHelper.Normalize(input, PathNormalizeType.RemoteDelimiter | PathNormalizeType.AllTrim);
                output = input;
            }
            catch (Exception)
            {
                // Any exception from normalization is reported as false, with the output left
                // null.
                return false;
            }
            return true;
        }

        private bool IsBranchNameValid(string name)
        {
            // Names made only of digits, such as "42", are rejected because Mercurial could read
            // them as revision numbers.
            if (Regex.IsMatch(name, @"^\d+$"))
                return false;

            // BranchesList holds "$/"-prefixed names, so a bare "dev" does not match an existing
            // "$/dev".
            if (BranchesList.Contains(name))
                return false;

            return true;
        }

        private Repository CreateRepository()
        {
            return m_implementor.CreateRepository();
        }

        /// <summary>
        /// Gets root folder
        /// </summary>
        private ISourceControlFolder RootFoolder
        {
            get { return m_implementor.Root; }
        }

        /// <summary>
        /// Gets a list of all branches
        /// </summary>
        public List<string> BranchesList
        {
            get
            {
                // Each call builds a new list, turning "default" into "$/default".
                return m_implementor.BranchesList.Select(b => "$/" + b).ToList();
            }
        }
        
        public string CurrentBranch
        {
            get
            {
                return "$/" + m_implementor.Activebranch;
            }
        }
    }
}
