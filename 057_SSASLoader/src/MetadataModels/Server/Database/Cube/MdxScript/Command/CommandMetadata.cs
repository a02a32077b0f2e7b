using SSASLoader.MetadataEnums;
using SSASLoader.MetadataModels.Server;
using SSASLoader.MetadataModels.Server.Database;
using SSASLoader.MetadataModels.Server.Other;
using System;
using System.Collections.Generic;

namespace SSASLoader.MetadataModels.Server.Database.Cube.MdxScript.Command
{
    public class CommandMetadata
    {
        public List<AnnotationMetadata> Annotations { get; set; }

        public string Text { get; set; }
    }
}
