/*
 * Describes a processor by name and manufacturer, with its address width, maximum clock speed and
 * core count; values are assigned only from inside this assembly.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Server
{
    public class ProcessorMetadata
    {
        #region Properties

        public int AddressWidth { get; internal set; }
        public string Manufacturer { get; internal set; }
        public uint MaxClockSpeed { get; internal set; }
        public string Name { get; internal set; }
        public uint NumberOfCores { get; internal set; }

        #endregion
    }
}
