/*
 * Wraps a user-defined function entry. It copies the assembly location type, assembly name,
 * description and enabled flag by reflection from public or non-public instance properties of the
 * source object.
 */
using System;
using System.Reflection;
using SelsaRen.Common.Logging;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.Excel
{
    public class UserDefinedFunction : BaseMetadata
    {
        #region Properties

        public AssemblyLocation AssemblyLocationType { get; internal set; }
        public string AssemblyName { get; internal set; }
        public string Description { get; internal set; }
        public bool Enabled { get; internal set; }

        #endregion

        #region Constructor

        public UserDefinedFunction(object spObject) : base(spObject)
        {
            Type metadataType = spObject.GetType();

            try
            {
                // Parsed by name, ignoring case, into the local AssemblyLocation enum. Because
                // this read comes first in the shared try, a failure here skips all four fields.
                this.AssemblyLocationType = (AssemblyLocation)Enum.Parse(typeof(AssemblyLocation), metadataType.GetProperty("AssemblyLocationType", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(spObject, null).ToString(), true);
                this.AssemblyName = (string)metadataType.GetProperty("AssemblyName", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(spObject, null);
                this.Description = (string)metadataType.GetProperty("Description", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(spObject, null);
                // The cast unboxes directly, so the source must hold a bool. A mismatch throws, is
                // logged below, and leaves Enabled false.
                this.Enabled = (bool)metadataType.GetProperty("Enabled", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(spObject, null);
            }
            catch (Exception ex)
            {
                Logger.Info("Failed get properties for UserDefinedFunction");
                Logger.Exception(ex);
            }
        }

        #endregion
    }
}
