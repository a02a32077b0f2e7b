/*
 * Holds the outcome for one master/target pair: both objects, their object type, the overall
 * result, and a Differences list that starts out empty.
 */
using System;
using System.Collections.Generic;

namespace SelsaRen.Common.ServerComparer
{
    public class ComparedObject
    {
        public List<Difference> Differences { get; set; } = new List<Difference>();
        public object MasterObject { get; set; }
        public ComparisonResult Result { get; set; }
        public object TargetObject { get; set; }
        public ObjectType Type { get; set; }
    }
}
