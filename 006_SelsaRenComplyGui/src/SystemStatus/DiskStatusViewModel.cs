using System.Windows;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.SystemStatus.StatusTypes;

namespace SelsaRen.Comply.Gui.SystemStatus
{
    /// <summary>
    /// Disk status view model
    /// </summary>
    public class DiskStatusViewModel
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="diskStatus">DiskStatus object</param>
        public DiskStatusViewModel(DiskStatus diskStatus)
        {
            // A null disk status is accepted; each property then falls back to "n\a".
            DiskStatus = diskStatus;            
        }

        /// <summary>
        /// Available free space in bytes
        /// </summary>
        public string AvailableFreeSpace
        {
            get
            {
                if (DiskStatus == null) return "n\\a";

                // Byte counts are turned into readable size text by FileSystemHelper rather than
                // shown as raw numbers.
                return FileSystemHelper.StrFormatByteSize(DiskStatus.AvailableFreeSpace);
            }
        }

        /// <summary>
        /// Disk status WMI object
        /// </summary>
        public DiskStatus DiskStatus { get; set; }

        /// <summary>
        /// Drive letter
        /// </summary>
        public string DriveLetter
        {
            get
            {
                if (DiskStatus == null) return "n\\a";

                return DiskStatus.DriveLetter;
            }
        }

        /// <summary>
        /// Temporary folder
        /// </summary>
        public string TemporaryFolder
        {
            get
            {
                if (DiskStatus == null) return "n\\a";

                return DiskStatus.TemporaryFolder;
            }
        }

        /// <summary>
        /// Total free space in bytes
        /// </summary>
        public string TotalFreeSpace
        {
            get
            {
                if (DiskStatus == null) return "n\\a";

                return FileSystemHelper.StrFormatByteSize(DiskStatus.TotalFreeSpace);
            }
        }

        /// <summary>
        /// Total size in bytes
        /// </summary>
        public string TotalSize
        {
            get
            {
                if (DiskStatus == null) return "n\\a";

                return FileSystemHelper.StrFormatByteSize(DiskStatus.TotalSize);
            }
        }

        /// <summary>
        /// Volume name
        /// </summary>
        public string VolumeLabel
        {
            get
            {
                if (DiskStatus == null) return "n\\a";

                return DiskStatus.VolumeLabel;
            }
        }

        /// <summary>
        /// Volume label visibility
        /// </summary>
        public Visibility VisibilityVolumeLabel
        {
            get
            {
                // Reads VolumeLabel, so a null DiskStatus gives "n\a" and the label stays visible;
                // only an empty or null label from a present status collapses it.
                if (string.IsNullOrEmpty(VolumeLabel)) return Visibility.Collapsed;
                return Visibility.Visible;
            }
        }
    }
}
