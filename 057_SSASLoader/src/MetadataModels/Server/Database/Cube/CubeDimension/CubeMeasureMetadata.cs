/*
 * Holds a calculated measure of a cube dimension. It is filled either from a tabular model measure
 * or from MDX script command text together with calculation property annotations.
 */
using SSASLoader.MetadataEnums;

namespace SSASLoader.MetadataModels.Server.Database.Cube.CubeDimension
{
    public class CubeMeasureMetadata
    {
        /// <summary>
        /// Holds either the tabular measure Expression or the MDX command text.
        /// </summary>
        public string Command { get; set; }
        public DataTypeMetadata DataType { get; set; }
        public string Format { get; set; }
        public string FormatString { get; set; }
        /// <summary>
        /// Filled from the "IsPrivate" annotation on the MDX path.
        /// </summary>
        public bool InDefaultFieldSet { get; set; }
        public bool IsHidden { get; set; }
        public bool IsRemoved { get; set; }
        public bool IsSimpleMeasure { get; set; }
        public string MeasureType { get; set; }
        public string Name { get; set; }
        public ObjectStateMetadata State { get; set; }
        public string Description { get; set; }
    }
}
