/*
 * Holds a hierarchy as it appears within a cube dimension. The TMSL mapping fills the identity,
 * hidden and removed flags, state and back references, but not Enabled, OptimizedState or Visible.
 */
using SSASLoader.MetadataEnums;

namespace SSASLoader.MetadataModels.Server.Database.Cube.CubeDimension.CubeHierarchy
{
    public class CubeHierarchyMetadata
    {
        public bool Enabled { get; set; }
        public Other.HierarchyMetadata Hierarchy { get; set; }
        /// <summary>
        /// In the TMSL mapping this is the hierarchy's name.
        /// </summary>
        public string HierarchyId { get; set; }
        public bool IsHidden { get; set; }
        public bool IsRemoved { get; set; }
        public OptimizationTypeMetadata OptimizedState { get; set; }
        public CubeMetadata ParentCube { get; set; }
        public DatabaseMetadata ParentDatabase { get; set; }
        public ServerMetadata ParentServer { get; set; }
        public ObjectStateMetadata State { get; set; }
        public bool Visible { get; set; }
    }
}
