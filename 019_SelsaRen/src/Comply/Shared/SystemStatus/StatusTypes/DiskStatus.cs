namespace SelsaRen.Comply.Shared.SystemStatus.StatusTypes
{
    using System;
    using System.IO;
    using System.Runtime.Serialization;

    using SelsaRen.Common.Logging;

    /// <summary>
    /// Free-space figures for the drive that holds the temporary folder.
    /// </summary>
    [DataContract]
    public class DiskStatus : Status
    {
        #region Constructors

        public DiskStatus(string tempFolder)
        {
            this.TemporaryFolder = tempFolder;
            // GetPathRoot gives the root, e.g. "C:\\" for "C:\\Temp\\Audit", or an empty string
            // for a relative path; only null is rejected here.
            this.DriveLetter = Path.GetPathRoot(tempFolder);
            if (this.DriveLetter == null)
            {
                throw new ArgumentException("Could not determine the drive letter from supplied argument");
            }
        }

        #endregion Constructors

        #region Properties

        [DataMember]
        public long AvailableFreeSpace { get; set; }

        [DataMember]
        public string DriveLetter { get; set; }

        [DataMember]
        public string TemporaryFolder { get; set; }

        [DataMember]
        public long TotalFreeSpace { get; set; }

        [DataMember]
        public long TotalSize { get; set; }

        public override StatusType Type => StatusType.DiskSpace;

        [DataMember(Name = "Type")]
        private StatusType TypeData
        {
            get { return this.Type; }
            set { }
        }

        [DataMember]
        public string VolumeLabel { get; set; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Copies all measured values; DriveLetter is derived again from TemporaryFolder by the
        /// constructor.
        /// </summary>
        public DiskStatus Clone()
        {
            return new DiskStatus(this.TemporaryFolder)
                   {
                       AvailableFreeSpace = this.AvailableFreeSpace,
                       TotalFreeSpace = this.TotalFreeSpace,
                       TotalSize = this.TotalSize,
                       VolumeLabel = this.VolumeLabel
                   };
        }

        /// <summary>
        /// Fills the values from the live drive; failures are logged and rethrown so the caller
        /// sees them, and values set before the failure stay in place.
        /// </summary>
        public override void Refresh()
        {
            try
            {
                Logger.Debug("Checking disk space...");

                // DriveInfo accepts a root such as "C:\\"; an unusable root throws here.
                var drvInfo = new DriveInfo(this.DriveLetter);

                this.AvailableFreeSpace = drvInfo.AvailableFreeSpace;
                this.TotalFreeSpace = drvInfo.TotalFreeSpace;
                this.TotalSize = drvInfo.TotalSize;
                this.VolumeLabel = drvInfo.VolumeLabel;
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                throw;
            }
        }
        
        #endregion Methods
    }
}
