/*
 * Message naming an application type and a version, with a byte array for update data.
 */
using System;

namespace SelsaRen.Audit.Shared.Messages
{
    [Serializable]
    public class CommCheckGuiUpdate : CommMessageBase
    {
        #region Constructors

        /// <summary>
        /// Sets MainGui but leaves GuiVersion null, unlike the typed constructor, which stamps
        /// Constants.Version.
        /// </summary>
        public CommCheckGuiUpdate()
        {
            ApplicationType = AuditApplicationType.MainGui;
        }

        public CommCheckGuiUpdate(AuditApplicationType type)
        {
            ApplicationType = type;
            GuiVersion = Constants.Version;
        }

        #endregion

        #region Properties

        public AuditApplicationType ApplicationType { get; set; }

        public Version GuiVersion { get; set; }

        public byte[] UpdateData { get; set; }

        #endregion
    }
}
