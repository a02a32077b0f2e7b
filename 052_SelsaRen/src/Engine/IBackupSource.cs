using System.Collections.Generic;

namespace SelsaRen.Engine
{
    /// <summary>
    /// The class that represents a database backup source
    /// </summary>
    public interface IBackupSource : IEnumerable<IBackup>
    {
        /// <summary>
        /// Determines whether the backup source is empty
        /// </summary>
        bool Empty { get; }

    }
}
