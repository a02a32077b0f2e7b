using SSASLoader.MetadataEnums;
using SSASLoader.MetadataModels.Server;
using SSASLoader.MetadataModels.Server.Database;
using SSASLoader.MetadataModels.Server.Other;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace SSASLoader.MetadataModels.Server.Database.Cube
{
    public class TranslationMetadata
    {
        public List<AnnotationMetadata> Annotations { get; set; }

        public string Caption { get; set; }

        public string Description { get; set; }

        public string DisplayFolder { get; set; }

        public CultureInfo Language { get; set; }
    }
}
