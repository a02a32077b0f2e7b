using Mercurial;
using SelsaRen.SourceControl.Mercurial.Enums;

namespace SelsaRen.SourceControl.Mercurial.Entities
{
    /// <summary>
    /// Describes difference of a single item between two versions.
    /// </summary>
    public class DiffEntity
    {
        #region :: Variables ::
        /// <summary>
        /// The fields are readonly and set only in the constructor, so a DiffEntity never changes
        /// after it is built.
        /// </summary>
        private readonly ActionType m_changeType;
        private readonly string m_diffText;
        private readonly string m_path;
        #endregion


        /// <summary>
        /// Initializes a new instance of the SelsaRen.SourceControl.Mercurial.Entities.DiffEntity class.
        /// </summary>
        /// <param name="status">Status of the item.</param>
        /// <param name="fileDiff">Differences between item's version in database and on physical location.</param>
        public DiffEntity(FileStatus status, string fileDiff)
        {
            // Path and change kind both come from the one status record, so they always describe
            // the same item.
            m_path = status.Path;
            m_changeType = (ActionType)status.State;
            // The diff text is stored exactly as passed in; null or empty input is kept and
            // returned unchanged by Diff.
            m_diffText = fileDiff;
        }

        /// <summary>
        /// Gets the ChangeType of an item.
        /// </summary>
        public ActionType ChangeType
        {
            get { return m_changeType; }
        }

        /// <summary>
        /// Gets the path of an item.
        /// </summary>
        public string Path
        {
            get { return m_path; }
        }

        /// <summary>
        /// Gets the difference of an item.
        /// </summary>
        public string Diff
        {
            get { return m_diffText; }
        }
    }
}
