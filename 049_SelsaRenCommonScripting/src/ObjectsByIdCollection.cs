/*
 * Specialises ObjectsCollection only through construction: each constructor replaces the base
 * dictionary and can set the caption. The three-argument form presizes the dictionary to the given
 * capacity.
 */
using System.Collections.Generic;

namespace SelsaRen.Common.Scripting
{
    public class ObjectsByIdCollection : ObjectsCollection
    {
        internal ObjectsByIdCollection() 
            : base()
        {
            objects = new Dictionary<object, object>();
        }

        internal ObjectsByIdCollection(string caption)
            : base()
        {
            objects = new Dictionary<object, object>();
            Caption = caption;
        }

        internal ObjectsByIdCollection(string caption, int capacity)
            : base()
        {
            objects = new Dictionary<object, object>(capacity);
            Caption = caption;
        }
    }
}
