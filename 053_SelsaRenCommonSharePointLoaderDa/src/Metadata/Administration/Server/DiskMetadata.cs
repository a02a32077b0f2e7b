/*
 * Describes one disk volume by caption, name and volume name, with free space and total size as
 * unsigned 64-bit values set only inside this assembly.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Server
{
    public class DiskMetadata
    {
        #region Properties

        public string Caption { get; internal set; }
        public ulong FreeSpace { get; internal set; }
        public string Name { get; internal set; }
        public ulong Size { get; internal set; }
        public string VolumeName { get; internal set; }

        #endregion
    }
}
