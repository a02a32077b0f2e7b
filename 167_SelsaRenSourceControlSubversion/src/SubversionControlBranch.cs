using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SelsaRen.Common.Logging;
using SelsaRen.Common.SourceControl;
using SelsaRen.Common.SourceControl.Helpers;
using SelsaRen.Common.SourceControl.Helpers.Types;
using SelsaRen.Common.SourceControl.Interfaces;
using SelsaRen.SourceControl.Subversion.Internals;
using SelsaRen.SourceControl.Subversion.Properties;
using SharpSvn;

namespace SelsaRen.SourceControl.Subversion
{
    /// <summary>
    /// Represents a concrete Subversion control branch
    /// </summary>
    public class SubversionControlBranch : ISourceControlBranch
    {
        #region Fields

        readonly SubversionControlImplementor m_implementor;

        #endregion

        #region ISourceControlFile methods implementation

        /// <summary>
        /// Initializes new instance of subversion control branch implementation class
        /// </summary>
        /// <param name="subversionControlImplementor"></param>
        public SubversionControlBranch(SubversionControlImplementor subversionControlImplementor)
        {
            m_implementor = subversionControlImplementor;
        }

        /// <summary>
        /// Creates a branch by specified path name
        /// </summary>
        /// <param name="target">Branch name</param>
        /// <param name="sourceVersion">Version number of the source branch</param>
        /// <param name="comment">Comment</param>
        /// <param name="commitRemotely">determine if changes should be pushed to remote source</param>
        /// <returns></returns>
        public ISourceControlResponse CreateBranch(string target, long sourceVersion, string comment, bool commitRemotely = false)
        {
            SourceControlResponse response = new SourceControlResponse();
            //validates parameters
            if (string.IsNullOrEmpty(target))
            {
                response.AddWarning(Resources.EMPTY_TARGET_ERROR);
                // An empty or null target returns a warning, not an error, before any repository
                // call is made.
                return response;
            }

            try
            {
                //gets valid subversion repository path
                string normalizedPath = null;
                // A parse failure only comes from an exception inside TryParsePath, so most inputs
                // pass and get a leading slash.
                if (!TryParsePath(target, out normalizedPath))
                {
                    response.AddError(Resources.PARSE_TARGET_PATH_ERROR, target);
                    return response;
                }

                //if comment is not provided uses the default one
                if (string.IsNullOrEmpty(comment))
                {
                    // The default comment names the active branch with a "$" prefix, matching the
                    // form CurrentBranch returns.
                    comment = string.Format(Resources.CREATE_BRANCH_COMMENT, "$" + m_implementor.Activebranch, target);
                }

                //gets full path to the repository
                System.Uri sourceUri = new System.Uri((RootFoolder as SubversionControlItem).FullRepositoryPath);
                //gest path to the target
                System.Uri destinationUri = new System.Uri(m_implementor.URL + normalizedPath);
                
                //"normalizes" paths
                SvnTarget sourcePath = SvnTarget.FromUri(sourceUri);
                //existing target path
                System.Uri existingPath = new System.Uri(m_implementor.URL);
                //creates item info for the repository root
                var activeSourceItem = new SubversionItemInfo(existingPath, existingPath, SvnNodeKind.Directory);

                //create a folder structure if needed
                response.Join(CreateFolderIfNeed(existingPath, activeSourceItem, normalizedPath));

                //return on failure
                if (response.IsError || response.IsWarning)
                {
                    // Warnings stop the copy as well as errors, so a partly failed folder creation
                    // never leads to a remote copy.
                    return response;
                }    

                //check if srouce vertion is passed
                SvnCopyArgs parameters = new SvnCopyArgs
                {
                    LogMessage = comment,
                };

                // -1 means no version was passed; the copy then uses SharpSvn's default revision
                // for the source.
                if (sourceVersion != -1)
                {
                    parameters.Revision = new SvnRevision(sourceVersion);
                }

                //copy remote files and folder from source to target path
                if (m_implementor.SvnClient.RemoteCopy(sourcePath, destinationUri, parameters))
                {
                    response.AddSuccess(Resources.BRANCH_WAS_CREATED);
                }
                else
                {
                    // RemoteCopy returned false without throwing, so no failure text is available.
                    response.AddError(Resources.CREATE_BRANCH_FAILED, "Unknow");
                }
                
            }
            catch (Exception ex)
            {
                // Every failure is logged and turned into an error response; the method does not
                // throw.
                Logger.Exception(ex);
                response.AddError(Resources.CREATE_BRANCH_FAILED, ex.Message);
            }

            return response;
        }

        /// <summary>
        /// Checks does a branch that needs to be created exists. If not it creates a parent folder
        /// </summary>
        /// <param name="uri">Repository base uri</param>
        /// <param name="itemInfo">Subversion item parameters</param>
        /// <param name="targetRepoPath">Repository path to the branch</param>
        /// <returns>Subversion operation result</returns>
        private ISourceControlResponse CreateFolderIfNeed(SvnTarget uri, SubversionItemInfo itemInfo, string targetRepoPath)
        {
            ISourceControlResponse response = new SourceControlResponse();

            //collects all folders in the path
            var path = targetRepoPath.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);

            //checks does the repository exists, not including the last elemnt in the path
            if (path.Count() > 1)
            {
                //generates temporary path
                string tempPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
                // A fresh instance on a throwaway temp folder is used so the folder add does not
                // touch the active working copy.
                var subvirsionImplementor = m_implementor.CreateInstance(tempPath, string.Empty);
                try
                {
                    //gets a path to the parent folder that needs to be checked is it exists
                    var rootFolder = subvirsionImplementor.Root;

                    //checks if it exists
                    if (rootFolder.Find("$/" + path.First()) != null)
                    {
                        // Only the first path element is checked; deeper levels are left to the remote
                        // copy.
                        return response;
                    }

                    // For "/a/b" the folder checked and created is "a" under the temp root; for a
                    // single element like "/a" nothing is created.
                    var checkPath = Path.Combine(rootFolder.LocalPath, path.First());

                    //if it does not
                    if (!Directory.Exists(checkPath))
                    {
                        //creates local directory
                        Directory.CreateDirectory(checkPath);
                        // The new local folder is added through the temp instance with a fixed
                        // comment; its result joins the caller's response.
                        ISourceControlResponse addResponse = rootFolder.AddFolder(checkPath, Resources.BRANCH_CREATE_FOLDER);
                        response.Join(addResponse);                   
                    }
                }
                finally
                {
                    // The logout and temp cleanup below also run on the early return for an
                    // existing folder.
                    subvirsionImplementor.Logout();

                    //cleanup temporary directory
                    try
                    {
                        // Cleanup failures are only logged so they cannot turn a successful folder
                        // creation into an error.
                        IOHelper.CleanDirectory(tempPath, true);
                    }
                    catch (Exception ex)
                    {
                        Logger.Exception(ex);
                    }
                }
            }

            return response;
        }

        /// <summary>
        /// Converts string to supported subversion path
        /// </summary>
        /// <param name="input">Path</param>
        /// <param name="output">Converted path</param>
        /// <returns>true if successfull</returns>
        private bool TryParsePath(string input, out string output)
        {
            output = null;

            try
            {
                if (input.StartsWith("$"))
                {
                    // TrimStart removes every leading "$", so "$$/a" becomes "/a".
                    input = input.TrimStart("$".ToCharArray());
                }

                input = PathHelper.Normalize(input, PathNormalizeType.RemoteDelimiter);

                // Ensures the result can be appended straight to the repository URL, e.g.
                // "$/dev/x" becomes "/dev/x".
                if (!input.StartsWith("/"))
                {
                    input = "/" + input;
                }

                output = input;
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }
        
        /// <summary>
        /// Gets list of branches
        /// </summary>
        /// <returns></returns>
        private List<string> GetAllBranches()
        {
            List<string> directories = new List<string>();
            // Only two levels are listed: top-level directories and their direct children.
            var list = GetBranches("");

            foreach (var item in list)
            {
                directories.Add(item);
                // The listing's own entry has an empty path; it is still added but not listed
                // again, which would repeat the root.
                if (!string.IsNullOrEmpty(item))
                {
                    var sublist = GetBranches(item);
                    foreach (var child in sublist)
                    {
                        if (!string.IsNullOrEmpty(child))
                        {
                            // Child names are joined to the parent, e.g. "branches" and "v1"
                            // become "branches/v1".
                            directories.Add(item + "/" + child);
                        }
                    }
                }
            }

            // Each entry becomes "$\" plus the path with leading separators trimmed, e.g.
            // "branches/v1" gives "$\branches\v1".
            return directories.Select(p =>
                PathHelper.Combine(PathNormalizeType.LocalDelimiter, 
                "$", 
                PathHelper.Normalize(p, PathNormalizeType.RemoteDelimiter | PathNormalizeType.LeftTrim))).ToList();
        }

        /// <summary>
        /// Gets list of child branches
        /// </summary>
        /// <param name="uri">parent branch</param>
        /// <returns>child branch</returns>
        private List<string> GetBranches(string uri)
        {
            List<string> directories = new List<string>();
            // An empty argument lists the repository root, since the URL then ends in "/".
            uri = m_implementor.URL + "/" + uri;
            
            if (m_implementor.SvnClient.GetList(uri, out var args))
            {
                // Only directories count as branches; files in the listing are dropped.
                directories.AddRange(args.Where(p => p.Entry.NodeKind == SvnNodeKind.Directory).Select(p => p.Path));
            }
            
            return directories;
        }

        #endregion

        #region ISourceControlBranch properties implementation

        /// <summary>
        /// Gets a root foulder for all branches
        /// </summary>
        ISourceControlFolder RootFoolder => m_implementor.Root;

        /// <summary>
        /// Gets a list of existing branches in the source repository
        /// </summary>
        public List<string> BranchesList => GetAllBranches();

        /// <summary>
        /// Gets the active branch
        /// </summary>
        public string CurrentBranch => "$" + m_implementor.Activebranch;

        #endregion
    }
}
