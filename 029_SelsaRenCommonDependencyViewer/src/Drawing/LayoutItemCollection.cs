/*
 * Typed list of LayoutItem entries on top of CollectionBase; Add returns the new index, and the
 * indexer casts stored objects back.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace SelsaRen.Common.DependencyViewer.Drawing
{
    [Serializable()]
    public class LayoutItemCollection : System.Collections.CollectionBase
    {
        public LayoutItem this[int index] => (LayoutItem) (List[index]);

        public int Add(LayoutItem value)
        {
            return List.Add(value);
        }
    }
}
