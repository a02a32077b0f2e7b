/*
 * Reads every public property of a type from an object into name, value and type records, leaving
 * out properties whose type is ISite or IContainer.
 */
using SSASLoader.MetadataModels.Server.Database.Cube.MeasureGroup.Partition;
using SSASLoader.MetadataModels.Server.Database.Dimension.DimensionBinding;
using SSASLoader.MetadataModels.Server.Other;
using SSASLoader.MetadataModels.Server.Other.ErrorConfiguration;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SSASLoader.Helpers
{
    public static class BindingHelper
    {
        /// <summary>
        /// obj is read through each PropertyInfo of objType, so it must be an instance of that
        /// type. A null property value becomes string.Empty, and any other value is stored through
        /// its ToString, with GetValue run twice for it.
        /// </summary>
        public static List<AttributeMetadata> GetBindingAttributes(Type objType, Object obj)
        {
            return objType.GetProperties()
                .Where(x => x.PropertyType != typeof(System.ComponentModel.ISite) && x.PropertyType != typeof(System.ComponentModel.IContainer))
                .Select(prop => new AttributeMetadata
                {
                    Name = prop.Name,
                    Value = prop.GetValue(obj) != null ? prop.GetValue(obj).ToString() : string.Empty,
                    ValueType = prop.PropertyType
                }).ToList();
        }
    }
}
