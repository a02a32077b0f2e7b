/*
 * Lists, creates and deletes folders in a Subversion repository as project nodes, using one
 * SharpSvn client. The constructor creates that client and sets its authentication from the
 * implementor's connection info, and every later call reuses it. GetProjects records the
 * repository root URI. AddProject falls back to that root when it is not given an SvnProjectNode,
 * so GetProjects must run first in that case. Listings keep only directory entries, wrapped as
 * SvnProjectNode, whose Data URI drives listing subfolders, creating under them and deleting them.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using SelsaRen.Common.SourceControl.Interfaces.NewImplementation;
using SelsaRen.Common.SourceControl.Properties;

using System.Net;

using SharpSvn;

using SharpSvn.Security;

namespace SelsaRen.SourceControl.Subversion
{
    class SubversionCrudOperations : ICrudOperations, IDisposable
    {
        private SubversionControlImplementor m_subversionImplementor;
        /// <summary>
        /// Created once in the constructor and released in Dispose.
        /// </summary>
        private SvnClient m_client;
        private Uri m_rootUri;

        public SubversionCrudOperations(SubversionControlImplementor subversionImplementor)
        {
            m_subversionImplementor = subversionImplementor;
            m_client = new SvnClient();

            CheckCredentials();
        }

        private void CheckCredentials()
        {
            // Removes any existing authentication handlers, so only the ones set up below apply.
            m_client.Authentication.Clear();

            // Credentials are forced only when both the username and the password are non-empty.
            if (!string.IsNullOrEmpty(m_subversionImplementor.SourceControlConnectionInfo.Username) && !string.IsNullOrEmpty(m_subversionImplementor.SourceControlConnectionInfo.Password))
            {
                m_client.Authentication.ForceCredentials(m_subversionImplementor.SourceControlConnectionInfo.Username, m_subversionImplementor.SourceControlConnectionInfo.Password);
            }

            m_client.Authentication.SslServerTrustHandlers += SvnAuthentication.SubversionWindowsSslServerTrustHandler;
            m_client.Authentication.SslServerTrustHandlers += SvnAuthentication.SubversionFileSslServerTrustHandler;

            // Set even when the username or password is empty.
            m_client.Authentication.DefaultCredentials = new NetworkCredential(m_subversionImplementor.SourceControlConnectionInfo.Username, m_subversionImplementor.SourceControlConnectionInfo.Password);
        }

        public List<ProjectNode> GetProjects()
        {
            m_rootUri = new Uri(m_subversionImplementor.SourceControlConnectionInfo.RepositoryPath + @"/");

            return GetFolders(m_rootUri);
        }

        public List<ProjectNode> GetSubfolders(ProjectNode projectNode)
        {
            SvnProjectNode subversionProjectNode = (SvnProjectNode)projectNode;

            return GetFolders(subversionProjectNode.Data.Uri);
        }

        public List<ProjectNode> GetFolders(Uri uri)
        {
            List<SvnProjectNode> subversionProjectNodes = new List<SvnProjectNode>();

            // If the listing returns false, the method returns an empty list.
            if (m_client.GetList(uri, out System.Collections.ObjectModel.Collection<SvnListEventArgs> listItems))
            {
                // Starts at 1 because the first entry of the listing is the listed folder itself.
                for (int i = 1; i < listItems.Count; i++)
                {
                    var item = listItems[i];

                    if (item.Entry.NodeKind == SvnNodeKind.Directory)
                    {
                        subversionProjectNodes.Add(new SvnProjectNode(item));
                    }
                }
            }

            return subversionProjectNodes.Cast<ProjectNode>().ToList();
        }

        public ProjectNode AddProject(ProjectNode projectNode, string newProjectName, string comment, string tfsProjectType = null)
        {
            Uri uri = m_rootUri;

            if (projectNode is SvnProjectNode subversionProjectNode)
            {
                uri = subversionProjectNode.Data.Uri;
            }

            var svnCreateDirectoryArgs = new SvnCreateDirectoryArgs() { LogMessage = @"Creating directory " + newProjectName };

            // Creates the folder directly in the repository as a commit with the log message
            // above.
            m_client.RemoteCreateDirectory(new Uri(uri, newProjectName), svnCreateDirectoryArgs);

            // Lists the new folder, whose first entry is the folder itself; that entry is wrapped
            // and returned.
            m_client.GetList(new Uri(uri, newProjectName), out System.Collections.ObjectModel.Collection<SvnListEventArgs> listItem);

            return new SvnProjectNode(listItem[0]);
        }

        public bool DeleteProject(ProjectNode projectNode, bool force)
        {
            return RemoteDelete(projectNode, force);
        }

        public bool DeleteFolder(ProjectNode projectNode, bool force)
        {
            return RemoteDelete(projectNode, force);
        }

        /// <summary>
        /// Shared by project and folder deletion, both of which use the same log message. Passing a
        /// node that is not an SvnProjectNode throws at the cast.
        /// </summary>
        private bool RemoteDelete(ProjectNode projectNode, bool force)
        {
            SvnProjectNode svnProjectNode = (SvnProjectNode)projectNode;

            var deleteArgs = new SvnDeleteArgs();

            deleteArgs.LogMessage = GUIStrings.DELETE_PROJECT;
            deleteArgs.Force = force;
            return m_client.RemoteDelete(svnProjectNode.Data.Uri, deleteArgs);
        }

        public void Dispose()
        {
            m_client?.Dispose();
        }

        /// <summary>
        /// Lists directories under any given URI without changing the stored root.
        /// </summary>
        internal List<ProjectNode> GetProjects(Uri tagFolderUri)
        {
            return GetFolders(tagFolderUri);
        }
    }

    /// <summary>
    /// Wraps one listing entry; its URI locates the folder for later calls.
    /// </summary>
    public class SvnProjectNode : ProjectNode
    {
        public SvnProjectNode(SvnListEventArgs data)
        {
            Data = data;
        }

        public SvnListEventArgs Data { get; }

        public override string Text
        {
            get
            {
                return Data.Name;
            }
        }
    }
}
