using System;
using System.Collections.Generic;

namespace SelsaRen.Common.SsisLoader
{
    ////<summary>
    ////Represents the properties of an element by name.
    ////</summary>
    [Serializable]
    public class PropertyHashTable : SortedDictionary<string, Property>
    {
    }
}
