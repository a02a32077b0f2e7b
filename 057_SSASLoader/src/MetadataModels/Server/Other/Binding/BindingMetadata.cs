/*
 * Base class for each binding model in these files. It keeps a source object, that object's Type
 * and a parent, and on first read it builds a list of attribute pairs from the source object and
 * its Type.
 */
using System;
using System.Collections.Generic;
using AutoMapper;
using SSASLoader.Helpers;

namespace SSASLoader.MetadataModels.Server.Other.Binding
{
    public class BindingMetadata
    {
        private List<AttributeMetadata> m_attributes;
        /// <summary>
        /// Built once from ObjectType and TargetObject through BindingHelper and then cached. While
        /// either of them is null, it returns null and checks again on the next read. [IgnoreMap]
        /// keeps AutoMapper from filling it.
        /// </summary>
        [IgnoreMap] public List<AttributeMetadata> Attributes
        {
            get
            {
                if (m_attributes == null && TargetObject != null && ObjectType != null)
                {
                    try
                    {
                        m_attributes = BindingHelper.GetBindingAttributes(ObjectType, TargetObject);
                    }
                    catch
                    {
                        // Any exception from the helper caches an empty list, so later reads
                        // return it without calling the helper again.
                        m_attributes = new List<AttributeMetadata>();
                    }
                }

                return m_attributes;
            }
        }
        public Type ObjectType { get; set; }
        public object Parent { get; set; }
        public object TargetObject { get; set; }
    }
}
