/*
 * Creates Git branches through the NGit client held by a GitControlImplementor and reports every
 * outcome in a SourceControlResponse instead of throwing. CreateBranch checks and normalizes the
 * target path, picks a start commit from the root folder's versions, and creates the branch,
 * either locally or as a tracking branch that is checked out and pushed. It then checks out the
 * implementor's active branch again. Branch names are shown to callers with a "$/" prefix, and
 * TryParsePath strips that prefix from incoming targets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common.Logging;
using SelsaRen.Common.SourceControl;
using SelsaRen.Common.SourceControl.Helpers;
using SelsaRen.Common.SourceControl.Helpers.Types;
using SelsaRen.Common.SourceControl.Interfaces;
using SelsaRen.SourceControl.Git.Properties;

namespace SelsaRen.SourceControl.Git
{
    /// <summary>
    /// Git branch logic 
    /// </summary>
    public class GitControlBranch : ISourceControlBranch
    {
        /// <summary>
        /// Supplies the NGit client, the active branch name, the branch list and the root folder
        /// whose versions give the start commits.
        /// </summary>
        readonly GitControlImplementor m_implementator;
        

        /// <summary>
        /// Source Control Branch class
        /// </summary>
        /// <param name="implementor"></param>
        public GitControlBranch(GitControlImplementor implementor)
        {
            m_implementator = implementor;
        }

        /// <summary>
        /// Create new branch
        /// </summary>
        public ISourceControlResponse CreateBranch(string target, long sourceVersion, string comment = null, bool commitRemotely = false)
        {
            var response = new SourceControlResponse();

            // A null or empty target yields a warning without touching the repository.
            if (string.IsNullOrEmpty(target))
            {
                response.AddWarning(Resources.EMPTY_TARGET_ERROR);
                return response;
            }

            try
            {
                if (string.IsNullOrEmpty(comment))
                {
                    comment = string.Format(Resources.CREATE_BRANCH_COMMENT, "$/" + m_implementator.Activebranch, target);
                }

                string parsedTarget;

                // The target may use the same "$/name" form that BranchesList and CurrentBranch
                // return; if normalization throws, the caller gets a warning instead of an error.
                if (!TryParsePath(target, out parsedTarget))
                {
                    response.AddWarning(Resources.PARSE_TARGET_PATH_ERROR, target);
                    return response;
                }

                GitControlVersion sourceBranch = null;

                // A sourceVersion of -1 means the newest version, chosen by greatest Date; any
                // other value must equal a VersionNumber exactly.
                if (sourceVersion == -1)
                {
                    sourceBranch = RootFolder.Versions.OrderByDescending(v => v.Date).FirstOrDefault() as GitControlVersion;
                }
                else
                {
                    sourceBranch = RootFolder.Versions.FirstOrDefault(v => v.VersionNumber == sourceVersion) as GitControlVersion;
                }

                // The new branch tracks its upstream and is checked out first, so it is the
                // current branch when Push is called with no explicit refs.
                if (commitRemotely)
                {
                    m_implementator.Client.BranchCreate()
                                .SetName(parsedTarget)
                                .SetUpstreamMode(NGit.Api.CreateBranchCommand.SetupUpstreamMode.TRACK)
                                .SetStartPoint(sourceBranch.Commit.Name).Call();

                    m_implementator.Client.Checkout()
                        .SetName(parsedTarget)
                        .Call();

                    try
                    {
                        m_implementator.Client.Push().Call();
                    }
                    catch
                    {
                        // A failed push returns to the active branch here; on success the
                        // checkout below does it.
                        m_implementator.Client.Checkout()
                        .SetName(m_implementator.Activebranch)
                        .Call();
                        // The rethrow lets the outer handlers record the push failure as an error
                        // response.
                        throw;
                    }
                }
                else
                {
                    m_implementator.Client.BranchCreate()
                            .SetName(parsedTarget)
                            .SetStartPoint(sourceBranch.Commit.Name).Call();
                }

                // Both paths end here, so the working tree is back on Activebranch whether or not
                // a push took place.
                m_implementator.Client.Checkout()
                .SetName(m_implementator.Activebranch)
                .Call();

                response.AddSuccess(Resources.BRANCH_WAS_CREATED, target);
            }
            catch (NGit.Api.Errors.RefAlreadyExistsException ex)
            {
                Logger.Exception(ex);
                // An existing branch name is reported as a warning, not an error.
                response.AddWarning(Resources.BRANCH_ALREDY_EXISTS, target);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                // Any other failure becomes an error carrying the message and the exception
                // details.
                response.AddError(Resources.CREATE_BRANCH_FAILED, ex.Message, ExceptionHelper.GetExceptionInfo(ex));
            }

            return response; 
        }

        /// <summary>
        /// Strips every leading '$', then normalizes to the remote delimiter and trims. Any
        /// exception gives false with output left null.
        /// </summary>
        private bool TryParsePath(string input, out string output)
        {
            output = null;

            try
            {
                if (input.StartsWith("$"))
                {
                    input = input.TrimStart("$".ToCharArray());
                }

                output = PathHelper.Normalize(input, PathNormalizeType.RemoteDelimiter | PathNormalizeType.AllTrim);

            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }


        /// <summary>
        /// Get branches list 
        /// </summary>
        public List<string> BranchesList
        {
            get
            {
                // Adds the same "$/" prefix as CurrentBranch, so these names can be passed
                // straight back to CreateBranch.
                return m_implementator.BranchesList.Select(b => "$/" + b).ToList(); 
            }
        }

        /// <summary>
        /// Get root folder
        /// </summary>
        ISourceControlFolder RootFolder
        {
            get
            {
                return m_implementator.Root;
            }
        }

        /// <summary>
        /// Get current branch
        /// </summary>
        public string CurrentBranch
        {
            get
            {
                return "$/" + m_implementator.Activebranch;
            }
        }
    }
}
