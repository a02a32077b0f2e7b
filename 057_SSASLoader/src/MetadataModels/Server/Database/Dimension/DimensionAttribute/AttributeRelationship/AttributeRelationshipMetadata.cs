using System;
using System.Collections.Generic;

namespace SSASLoader.MetadataModels.Server.Database.Dimension.DimensionAttribute.AttributeRelationship
{
    /// <summary>
    /// One relationship between a parent attribute and a referenced attribute in the same
    /// dimension, with its cardinality, optionality and visibility.
    /// </summary>
    public class AttributeRelationshipMetadata
    {
        /// <summary>
        /// The referenced attribute
        /// </summary>
        public DimensionAttributeMetadata Attribute { get; set; }
        
        /// <summary>
        /// The ID of the referenced attribute.
        /// </summary>
        public string AttributeId { get; set; }

        /// <summary>
        /// The direction or ratio of the attribute's relationship
        /// </summary>
        public MetadataEnums.CardinalityMetadata Cardinality { get; set; }

        /// <summary>
        /// The name of the attribute relationship
        /// </summary>
        public string Name { get; set; }
        
        /// <summary>
        /// A value indicating whether a referenced attribute is optional or mandatory
        /// </summary>
        public MetadataEnums.OptionalityMetadata Optionality { get; set; }

        /// <summary>
        /// Defines if an attribute relationship may be changed by incremental ProcessDimension commands that specify Update
        /// </summary>
        public MetadataEnums.OverrideBehaviorMetadata OverrideBehavior { get; set; }
        
        /// <summary>
        /// The parent attribute
        /// </summary>
        public DimensionAttributeMetadata Parent { get; set; }
        
        /// <summary>
        /// Back-references up the ownership chain let this object reach the server without being
        /// handed a connection.
        /// </summary>
        public DatabaseMetadata ParentDatabase { get; set; }
        
        public DimensionMetadata ParentDimension { get; set; }
        
        public ServerMetadata ParentServer { get; set; }

        /// <summary>
        /// An identifier or label that categorizes the relationship between the related attributes
        /// </summary>
        public MetadataEnums.RelationshipTypeMetadata RelationshipType { get; set; }

        /// <summary>
        /// The translations for the attribute relationship properties
        /// </summary>
        public List<Cube.TranslationMetadata> Translations { get; set; }

        /// <summary>
        /// Defines if the attribute relationships are visible
        /// </summary>
        public bool Visible { get; set; }
    }
}
