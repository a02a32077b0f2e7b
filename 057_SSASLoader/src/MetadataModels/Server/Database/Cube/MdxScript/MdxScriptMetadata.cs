using SSASLoader.MetadataEnums;
using SSASLoader.MetadataModels.Server;
using SSASLoader.MetadataModels.Server.Database;
using SSASLoader.MetadataModels.Server.Database.Cube;
using SSASLoader.MetadataModels.Server.Database.Cube.MdxScript.CalculationProperty;
using SSASLoader.MetadataModels.Server.Database.Cube.MdxScript.Command;
using System;
using System.Collections.Generic;

namespace SSASLoader.MetadataModels.Server.Database.Cube.MdxScript
{
    public class MdxScriptMetadata : MetadataBase
    {
        public List<CalculationPropertyMetadata> CalculationProperties { get; set; }

        public List<CommandMetadata> Commands { get; set; }

        public bool DefaultScript { get; set; }

        public string Name { get; set; }

        public CubeMetadata Parent { get; set; }

        public DatabaseMetadata ParentDatabase { get; set; }

        public ServerMetadata ParentServer { get; set; }
    }
}
