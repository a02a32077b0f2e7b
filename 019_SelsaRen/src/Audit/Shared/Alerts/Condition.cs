/*
 * Describes one node of a condition tree over AuditEvent properties: a logical operator, a
 * matching operation, a property name and a list of values, with child nodes in NextConditions.
 * The class is serializable both as a data contract and through XmlSerializer, and the XmlInclude
 * attributes name the concrete types allowed in the object-typed Values and Tag. CopyTo and the
 * copy constructor rebuild the whole child tree. IsEqualTo compares two trees node by node, and
 * ToString renders a tree as text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using SelsaRen.Audit.Shared.Packages;

namespace SelsaRen.Audit.Shared.Alerts
{
    [Serializable]
    [DataContract]
    [XmlInclude(typeof(SqlObjectName))]
    [XmlInclude(typeof(ObjectType))]
    [XmlInclude(typeof(List<SqlObjectName>))]
    public class Condition : IExtensibleDataObject
    {
        /// <summary>
        /// Items are typed as object, so XML serialization depends on the XmlInclude list above to
        /// handle SqlObjectName and ObjectType values.
        /// </summary>
        [DataMember]
        public List<Object> Values { get; set; } = new List<object>();

        public Condition()
        {
            // NextConditions must be non-null, because CopyTo iterates it and ToString reads its
            // Count without a null check.
            NextConditions = new List<Condition>();
        }

        public Condition(Condition copy)
        {
            // The Values initializer runs first and CopyTo then replaces it, so the new instance
            // shares no lists with the copy.
            copy.CopyTo(this);
        }

        public PropertyInfo AuditEventProperty
        {
            // The property is resolved by name on every access, so it is null when PropertyName is
            // null or names no public AuditEvent property.
            get { return typeof(AuditEvent).GetProperty(PropertyName); }
        }

        /// <summary>
        /// Holds members the data contract serializer did not recognize, so they survive a read and
        /// write round trip.
        /// </summary>
        public ExtensionDataObject ExtensionData { get; set; }

        public bool HasChildren
        {
            get { return NextConditions != null && NextConditions.Count > 0; }
        }

        /// <summary>
        /// Members with an explicit Order are serialized after the members that have none, so this
        /// one and ParentType come last.
        /// </summary>
        [DataMember(Order = 201501)]
        public bool IsCaseSensitive { get; set; }

        [DataMember]
        public LogicalOperator LogicalOperator { get; set; }

        [DataMember]
        public MatchingOperation MatchingOperation { get; set; }

        [DataMember]
        public List<Condition> NextConditions { get; set; }

        [DataMember(Order = 201601)]
        public string ParentType { get; set; }

        [DataMember]
        public string PropertyName { get; set; }

        [DataMember]
        public Object Tag { get; set; }

        /// <summary>
        /// The source's Values and NextConditions must be non-null, because the list constructor
        /// and the foreach both dereference them.
        /// </summary>
        public void CopyTo(Condition destination)
        {
            destination.LogicalOperator = LogicalOperator;
            destination.MatchingOperation = MatchingOperation;
            destination.PropertyName = PropertyName;
            destination.ParentType = ParentType;
            destination.Tag = Tag;
            destination.IsCaseSensitive = IsCaseSensitive;
            // Only the list is new; the value objects in it are shared with the source.
            destination.Values = new List<object>(Values);
            destination.NextConditions = new List<Condition>();
            // Each child is copied recursively into a fresh Condition, which makes the copied tree
            // independent at every depth.
            foreach (var n in NextConditions)
            {
                var c = new Condition();
                n.CopyTo(c);
                destination.NextConditions.Add(c);
            }
        }

        /// <summary>
        /// Compares the property named by the lambda with this condition's AuditEventProperty by
        /// name, so true means PropertyName selects that same AuditEvent property.
        /// </summary>
        public bool IsAuditEventProperty(Expression<Func<AuditEvent, Object>> auditEventProperty)
        {
            var name = Meta.GetName(auditEventProperty);
            var property = typeof(AuditEvent).GetProperty(name);

            return AuditEventProperty.Name == property.Name;
        }

        public bool IsEqualTo(Condition other)
        {
            if (other == null)
                return false;
            if (LogicalOperator != other.LogicalOperator)
                return false;
            if (MatchingOperation != other.MatchingOperation)
                return false;
            if (PropertyName != other.PropertyName)
                return false;
            // Tag is typed as object, so this uses reference equality rather than the runtime
            // type's value comparison.
            if (Tag != other.Tag)
                return false;
            if (Values == null)
            {
                if (other.Values != null)
                    return false;
            }
            else
            {
                if (other.Values == null)
                    return false;
                if (Values.Count != other.Values.Count)
                    return false;
                for (var i = 0; i < Values.Count; i++)
                {
                    // With dynamic, the != operator is chosen from the runtime types, so strings
                    // and numbers compare by value rather than by reference.
                    dynamic value = Values[i];
                    dynamic othervalue = other.Values[i];
                    if (value != othervalue)
                        return false;
                }
            }

            if (NextConditions == null)
            {
                if (other.NextConditions != null)
                    return false;
            }
            else
            {
                if (other.NextConditions == null)
                    return false;
                if (NextConditions.Count != other.NextConditions.Count)
                    return false;
                // Children are compared pairwise by index with recursive IsEqualTo; any mismatch
                // makes Any true and the result false.
                return !NextConditions.Where((t, i) => !t.IsEqualTo(other.NextConditions[i])).Any();
            }

            return true;
        }

        public override string ToString()
        {
            if (string.IsNullOrWhiteSpace(PropertyName))
                return "";

            // For LogicalOperator And, PropertyName Name, a Contains operation and values a and b,
            // this gives "And Name Contains a,b", followed by the child conditions in parentheses
            // on a new line if there are any.
            return $"{LogicalOperator} {PropertyName} {MatchingOperation} {(Values == null ? "" : string.Join(",", Values.Select(v=>v.ToString())))} {(NextConditions.Count > 0 ? $"{Environment.NewLine} ({string.Join(" ", NextConditions.Select(c => c.ToString()))})" : "")}";
        }
    }
}
