/*
 * Copies the current branch's depot tree into a new target path with the Perforce populate
 * command. If the target's first path segment matches no existing depot or branch, a local depot
 * is created first. CreateBranch checks the target, converts both paths to depot syntax with
 * TryParsePath, and optionally pins the source to a version from the root folder. It then calls
 * CreateDepotIfNeed and runs populate from the workspace root. GetAllBranches backs both the depot
 * check and BranchesList. Server access, the workspace and the root folder all come from the
 * shared implementor.
 */
using SelsaRen.Common.SourceControl;
using SelsaRen.Common.SourceControl.Helpers;
using SelsaRen.Common.SourceControl.Helpers.Types;
using SelsaRen.Common.SourceControl.Interfaces;
using SelsaRen.Common.SourceControl.Interfaces.Types;
using SelsaRen.SourceControl.Perforce.Properties;
using Perforce.P4;
using System;
using System.Collections.Generic;
using System.Linq;


namespace SelsaRen.SourceControl.Perforce
{
    public class PerforceControlBranch : ISourceControlBranch
    {
        #region Fields

        /// <summary>
        /// Shared implementor that supplies the server connection, workspace, root folder, login
        /// name and Activebranch; this class only reads from it.
        /// </summary>
        private readonly PerforceControlImplementor m_implementor;

        #endregion


        public PerforceControlBranch(PerforceControlImplementor implementor)
        {
            m_implementor = implementor;
        }


        /// <summary>
        /// A sourceVersion of -1 means the head of the current branch. A number that matches no
        /// entry in RootFoolder.Versions also ends up as head, because FirstOrDefault returns null.
        /// </summary>
        public ISourceControlResponse CreateBranch(string target, long sourceVersion, string comment, bool commitRemotely = false)
        {
            var response = new SourceControlResponse();
            // An empty target only adds a warning and never reaches the server.
            if (string.IsNullOrEmpty(target))
            {
                response.AddWarning(Resources.EMPTY_TARGET_ERROR);
                return response;
            }
            try
            {
                string targetPath = null;
                if (!TryParsePath(target, out targetPath))
                {
                    response.AddWarning(Resources.PARSE_TARGET_PATH_ERROR, target);
                    return response;
                }
                string sourcePath = null;
                // The source is the path the root folder is currently mapped to, converted the
                // same way as the target.
                if (!TryParsePath(this.CurrentBranch, out sourcePath))
                {
                    response.AddError(Resources.PARSE_TARGET_PATH_ERROR, target);
                    return response;
                }
                if (string.IsNullOrEmpty(comment))
                    comment = string.Format(Resources.CREATE_BRANCH_COMMENT, "$/" + m_implementor.Activebranch, target);
                var workspace = m_implementor.Workspace;
                ISourceControlVersion targetVersion = null;
                if (sourceVersion != -1)
                    targetVersion = this.RootFoolder.Versions.FirstOrDefault(v => v.VersionNumber == sourceVersion);
                // The depot must exist before populate can write under the target, so a failed
                // depot check or creation is returned as is and populate is not run.
                var depotResponse = CreateDepotIfNeed(target);
                if (depotResponse.IsError)
                    return depotResponse;
                var command = m_implementor.ServerRepository.Connection.CreateCommand("populate", true,
                    CreateArgsForPopulation(comment, sourcePath, targetPath, targetVersion));
                // The working directory is set to the workspace root before the command runs.
                command.Connection.CurrentWorkingDirectory = workspace.Root;
                var output = command.Run();
                if (output.Success)
                    response.AddSuccess(Resources.BRANCH_WAS_CREATED);
                else
                    response.AddWarning(Resources.CREATE_BRANCH_FAILED, (string[])output.ErrorList);
            }
            catch (Exception ex)
            {
                response.AddError(Resources.CREATE_BRANCH_FAILED, ex.Message);
            }
            return response;
        }

        /// <summary>
        /// Returns an empty response when the depot already exists or was created; any exception
        /// becomes an error.
        /// </summary>
        private ISourceControlResponse CreateDepotIfNeed(string target)
        {
            var result = new SourceControlResponse();
            try
            {
                var depotName = GetFirstSegment(target);
                // The check is case-insensitive and matches the whole first segment, so an
                // existing "$/AbcDef" does not satisfy a target under "$/Abc".
                if (this.GetAllBranches().Any(s => s.Equals("$/" + depotName, StringComparison.OrdinalIgnoreCase)
                    || s.StartsWith("$/" + depotName + "/", StringComparison.OrdinalIgnoreCase)))
                    return result;
                // The new local depot is named after the first segment, owned by the logged-in
                // user, and mapped to "<name>/...".
                var depot = new Depot
                {
                    Id = depotName,
                    Owner = m_implementor.LoginName,
                    Type = DepotType.Local,
                    Map = depotName + "/..."
                };
                m_implementor.ServerRepository.CreateDepot(depot);
            }
            catch (Exception ex)
            {
                result.AddError(Resources.CREATE_BRANCH_FAILED, ex.Message);
            }
            return result;
        }

        /// <summary>
        /// Strips one leading "$" and one leading "/", so "$/Proj/Dev" becomes "Proj/Dev" and
        /// yields "Proj". A path with no delimiter is returned whole.
        /// </summary>
        private string GetFirstSegment(string path)
        {
            if (path.StartsWith("$"))
                path = path.Remove(0, 1);
            if (path.StartsWith("/"))
                path = path.Remove(0, 1);
            path = PathHelper.Normalize(path, PathNormalizeType.RemoteDelimiter);
            return path.Split('/').First();
        }

        /// <summary>
        /// Example: comment "c", source "//Proj/Main/..." and version 42 give -o, -d "c",
        /// "//Proj/Main/...@42", "//Proj/Dev/...". With no version the source has no "@" suffix.
        /// </summary>
        private string[] CreateArgsForPopulation(string comment, string source, string target, ISourceControlVersion sourceVersion)
        {
            if (string.IsNullOrEmpty(comment))
                comment = "<Create branch>";
            var result = new List<string>();
            result.Add("-o");
            // The flag and the quoted description are passed together as a single argument string.
            result.Add("-d \"" + comment + "\"");
            if (sourceVersion == null)
                result.Add(source);
            else
                result.Add(string.Format("{0}@{1}", source, sourceVersion.VersionNumber));
            result.Add(target);
            return result.ToArray();
        }

        /// <summary>
        /// Returns false only when the conversion throws, for example on a null input. Any result
        /// that succeeds starts with "//" and ends with "/...".
        /// </summary>
        private bool TryParsePath(string input, out string output)
        {
            output = null;
            try
            {
                if (input.StartsWith("$"))
                    input = input.TrimStart("$".ToCharArray());
                input = PathHelper.Normalize(input, PathNormalizeType.RemoteDelimiter | PathNormalizeType.DoubleRemoteDelimiter);
                if (!input.StartsWith("//"))
                    input = "//" + input;
                // Appending "/..." makes the path cover the whole subtree; a path that already
                // ends this way is not extended twice.
                if (!input.EndsWith("/..."))
                    input += "/...";
                output = input;
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        private List<string> GetAllBranches()
        {
            var depots = m_implementor.ServerRepository.GetDepots();
            var result = new List<string>();
            GetDepotDirsCmdOptions options = new GetDepotDirsCmdOptions(GetDepotDirsCmdFlags.None, null);
            foreach (var depot in depots)
            {
                var path = depot.Map.Replace("/...", "");
                result.Add(PathHelper.Combine(PathNormalizeType.RemoteDelimiter, "$", path));
                var depotPath = "//" + path + "/*";
                var branchesName = m_implementor.ServerRepository.GetDepotDirs(options, new string[] { depotPath });
                foreach (var branch in branchesName)
                {
                    var normalized = PathHelper.Normalize(branch, 
                        PathNormalizeType.AllTrim);
                    result.Add(PathHelper.Combine(PathNormalizeType.RemoteDelimiter, "$", normalized));
                }
            }
            return result;
        }

        #region Properties

        private ISourceControlFolder RootFoolder
        {
            get
            {
                return m_implementor.Root;
            }
        }

        /// <summary>
        /// Each read queries the server again rather than returning a cached list.
        /// </summary>
        public List<string> BranchesList
        {
            get
            {
                return GetAllBranches();
            }
        }

        public string CurrentBranch
        {
            get
            {
                return RootFoolder.GetRootRepoPath;
            }
        }

        #endregion
    }
}
