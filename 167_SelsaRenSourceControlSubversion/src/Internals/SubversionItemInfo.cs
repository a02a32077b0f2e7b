/*
 * Holds one Subversion item's URI, repository root and node kind, plus an optional revision and
 * lock. Every property has a public setter, so callers can fill or change values after
 * construction.
 */
using System;
using SharpSvn;

namespace SelsaRen.SourceControl.Subversion.Internals
{
    internal class SubversionItemInfo
    {
        long m_revision;
        Uri m_uri;
        Uri m_repositoryRoot;
        SvnNodeKind m_nodeKind;
        SvnLockInfo m_lockInfo;

        /// <summary>
        /// Revision stays 0 and Lock stays null with this constructor, so neither holds real data
        /// until set through its property.
        /// </summary>
        internal SubversionItemInfo(Uri uri, Uri repositoryRoot, SvnNodeKind nodeKind)
        {
            m_uri = uri;
            m_repositoryRoot = repositoryRoot;
            m_nodeKind = nodeKind;
        }

        /// <summary>
        /// Lock may still be null here if the caller passes null.
        /// </summary>
        internal SubversionItemInfo(long revision, Uri uri, Uri repositoryRoot, SvnNodeKind nodeKind, SvnLockInfo lockInfo)
        {
            m_revision = revision;
            m_uri = uri;
            m_repositoryRoot = repositoryRoot;
            m_nodeKind = nodeKind;
            m_lockInfo = lockInfo;
        }

        public Uri Uri
        {
            get { return m_uri; }
            set { m_uri = value; }
        }

        public Uri RepositoryRoot
        {
            get { return m_repositoryRoot; }
            set { m_repositoryRoot = value; }
        }

        public long Revision
        {
            get { return m_revision; }
            set { m_revision = value; }
        }

        public SvnNodeKind NodeKind
        {
            get { return m_nodeKind; }
            set { m_nodeKind = value; }
        }

        public SvnLockInfo Lock
        {
            get { return m_lockInfo; }
            set { m_lockInfo = value; }
        }
    }
}
