/*
 * A node pairing a local file or folder path with its repository path, plus whether the item
 * already exists on the server; folder nodes hold child nodes in SubObjects, which
 * FilesPathsAnalyzer fills to build a tree.
 */
using System.Collections.Generic;
using System.IO;
using SelsaRen.Common.SourceControl.Helpers;
using SelsaRen.Common.SourceControl.Helpers.Types;
using SelsaRen.Common.SourceControl.Interfaces;

namespace SelsaRen.Common.SourceControl.PathAnalyze
{
    public class FileSystemObject
    {
        private readonly string m_localPath;
        private readonly string m_remotePath;
        private readonly string m_name;

        private readonly bool m_isFile;
        private readonly bool m_isExistOnServer;

        private readonly List<FileSystemObject> m_subObjects = new List<FileSystemObject>();

        public FileSystemObject(string localPath, string remotePath, bool isFile, bool isExistOnServer)
        {
            m_localPath = localPath;
            m_remotePath = remotePath;
            m_isFile = isFile;
            m_isExistOnServer = isExistOnServer;
            // Name comes from the local path, not the remote one; a local path ending in a
            // separator gives an empty name.
            m_name = Path.GetFileName(localPath);
        }
        
        public string LocalPath
        {
            get
            {
                return m_localPath;
            }
        }

        public string RemotePath
        {
            get
            {
                return m_remotePath;
            }
        }

        public string Name
        {
            get { return m_name; }
        }

        public bool IsFile
        {
            get
            {
                return m_isFile;
            }
        }

        public bool IsExistOnServer
        {
            get
            {
                return m_isExistOnServer;
            }
        }

        public ICollection<FileSystemObject> SubObjects
        {
            get
            {
                // Returns the backing list itself, so callers add children directly and see each
                // other's changes.
                return m_subObjects;
            }
        }
    }
}
