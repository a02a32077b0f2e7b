using System;
using System.Collections.Generic;

namespace SelsaRen.Common.SsisLoader
{
    ////<summary>
    ////Represents a collection of elements.
    ////</summary>
    [Serializable]
    public class ElementCollectionHashTable : SortedDictionary<string, ElementCollection>
    {
    }
}
