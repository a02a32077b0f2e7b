using SSASLoader.MetadataEnums;
using SSASLoader.MetadataModels.Server;
using SSASLoader.MetadataModels.Server.Database;
using SSASLoader.MetadataModels.Server.Database.Cube;
using System;
using System.Collections.Generic;

namespace SSASLoader.MetadataModels.Server.Database.Cube.StandardAction
{
    public class ActionMetadata : MetadataBase
    {
        public string Application { get; set; }

        public string Caption { get; set; }

        public bool CaptionIsMdx { get; set; }

        public string Condition { get; set; }

        public string Expression { get; set; }

        public ActionInvocationMetadata Invocation { get; set; }

        public string Name { get; set; }

        public string Target { get; set; }

        public ActionTargetTypeMetadata TargetType { get; set; }

        public List<TranslationMetadata> Translations { get; set; }

        public ActionTypeMetadata Type { get; set; }
    }
}
