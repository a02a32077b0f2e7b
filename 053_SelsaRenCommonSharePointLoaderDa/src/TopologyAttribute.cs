/*
 * A marker attribute with no data, allowed only on properties; its presence alone is the signal.
 */
using System;

namespace SelsaRen.Common.SharePointLoader.Data
{
    [AttributeUsage(AttributeTargets.Property)]
    public class TopologyAttribute : Attribute
    {

    }
}
