using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace SelsaRen.Comply.Shared.Alerts
{

    /// <summary>
    /// A condition, such as "password is changed". Multiple conditions can be combined to create a tree. A simple case only has one condition, children conditions occur when multiple conditions are present.
    /// A condition or any combination of conditions must evaluate to true to trigger a severity alert
    /// <example>
    /// <code>
    /// SelsaRen.Comply.Shared.Alerts.Condition cond = new Condition();
    /// 
    /// //simple condition
    /// cond.LogicalOperator = LogicalOperator.And;
    /// cond.MatchingOperation = MatchingOperation.StartsWith;
    /// cond.PropertyName = "ObjectName";
    /// cond.Values = new List<object> {"User"};
    /// 
    /// //complex condition
    /// cond.LogicalOperator = LogicalOperator.And;
    /// cond.MatchingOperation = MatchingOperation.StartsWith;
    /// cond.PropertyName = "ObjectType";
    /// //possible to set case sensitivity
    /// cond.IsCaseSensitive = false;
    /// cond.Values = new List<object> {"User"};
    /// cond.NextConditions.Add(new Condition()
    /// {
    ///     LogicalOperator = LogicalOperator.And,
    ///     MatchingOperation = MatchingOperation.NotEquals,
    ///     PropertyName = "SchemaName",
    ///     IsCaseSensitive = false,
    ///     Values = new List<object> { DefaultSchemaName.DBO },
    /// });
    /// cond.NextConditions.Add(new Condition()
    /// {
    ///     LogicalOperator = LogicalOperator.And,
    ///     MatchingOperation = MatchingOperation.NotEquals,
    ///     PropertyName = "SchemaName",
    ///     IsCaseSensitive = true,
    ///     Values = new List<object> { DefaultSchemaName.DBO },
    ///     NextConditions = new List<Condition>
    ///                     {
    ///                         new Condition
    ///                             {
    ///                                 LogicalOperator = LogicalOperator.And,
    ///                                 MatchingOperation = MatchingOperation.StartsWith,
    ///                                 PropertyName = "ObjectName",
    ///                                 Values = new List<object> { "asp" }
    ///                             }
    ///                     }
    /// });
    /// </code>
    /// </example>
    /// </summary>
    [Serializable]
    [DataContract]
    [XmlInclude(typeof (ObjectType))]
    [XmlInclude(typeof(SqlObjectName))]
    [XmlInclude(typeof(List<SqlObjectName>))]
    public class Condition : IExtensibleDataObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Condition"/> class.
        /// </summary>
        public Condition()
        {
            // NextConditions is never null after this constructor, because CopyTo and ToString
            // iterate it without a null check.
            NextConditions = new List<Condition>();
        }

        public Condition(Condition copy)
        {
            // The copy is deep for Values and child conditions, but Tag is shared by reference.
            copy.CopyTo(this);
        }


        /// <summary>
        /// This is resolved on each access, and it is null if PropertyName is not a property of
        /// AuditEvent.
        /// </summary>
        public System.Reflection.PropertyInfo AuditEventProperty { get { return typeof(Packages.AuditEvent).GetProperty(PropertyName); } }

        #region Implementation of IExtensibleDataObject

        /// <summary>
        /// Gets or sets the data used in extended serialization.
        /// </summary>
        public ExtensionDataObject ExtensionData { get; set; }

        #endregion

        public bool HasChildren { get { return NextConditions != null && NextConditions.Count > 0; } }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is case sensitive.
        /// </summary>
        /// <value><c>true</c> if this instance is case sensitive; otherwise, <c>false</c>.</value>
        [DataMember(Order = 201501)]
        public bool IsCaseSensitive { get; set; }

        /// <summary>
        /// Logical operator
        /// </summary>
        [DataMember]
        public LogicalOperator LogicalOperator { get; set; }
        /// <summary>
        /// Specifies how corrct matches should be treated
        /// </summary>
        [DataMember]
        public MatchingOperation MatchingOperation { get; set; }

        [DataMember]
        public List<Condition> NextConditions { get; set; }

        /// <summary>
        /// Gets or sets the type of the parent.
        /// </summary>
        /// <value>The type of the parent.</value>
        [DataMember(Order = 201601)]
        public string ParentType { get; set; }

        [DataMember]
        public string PropertyName { get; set; }

        /// <summary>
        /// Gets or sets the tag.
        /// </summary>
        /// <value>The tag.</value>
        [DataMember]
        public object Tag { get; set; }

        /// <summary>
        /// Values to compare to
        /// </summary>
        [DataMember] public List<object> Values { get; set; }

        public void CopyTo(Condition destination)
        {
            destination.LogicalOperator = LogicalOperator;
            destination.MatchingOperation = MatchingOperation;
            destination.PropertyName = PropertyName;
            destination.ParentType = ParentType;
            destination.Tag = Tag;
            destination.IsCaseSensitive = IsCaseSensitive;
            // A new list is made, so changes to the copy's Values do not affect the source. The
            // elements themselves are shared.
            destination.Values = Values == null ? null : new List<object>(Values);
            // Each child is copied recursively, so the whole tree is cloned.
            destination.NextConditions = new List<Condition>();
            foreach (Condition childCondition in NextConditions)
            {
                var cond = new Condition();
                childCondition.CopyTo(cond);
                destination.NextConditions.Add(cond);
            }
        }

        public bool IsAuditEventProperty(
            System.Linq.Expressions.Expression<Func<Packages.AuditEvent, object>> auditEventProperty)

        {
            // The comparison is by property name only, taken from the lambda expression.
            return AuditEventProperty.Name == @_<Packages.AuditEvent>.Property(auditEventProperty).Name;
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
            // Tag is compared by reference identity, so equal but separate tag objects count as
            // different. ParentType and IsCaseSensitive are not compared at all.
            if (Tag != other.Tag)
                return false;

            //compare values
            if (Values == null)
            {
                if (other.Values != null)
                    return false;
            }
            else
            {
                if(other.Values == null)
                    return false;
                if (Values.Count != other.Values.Count)
                    return false;
                for (int i = 0; i < Values.Count; i++)
                {
                    // dynamic makes the comparison use the runtime type's equality operator. This
                    // lets boxed values such as two separate boxed ints compare by value rather
                    // than by reference.
                    dynamic val = Values[i];
                    dynamic otherVal = other.Values[i];
                    if (val != otherVal)
                        return false;
                }
            }

            //unequal number of next conditions = not equal
            if (NextConditions == null)
            {
                if (other.NextConditions != null)
                    return false;
            }
            else
            {
                if(other.NextConditions == null)
                    return false;
                if (NextConditions.Count != other.NextConditions.Count)
                    return false;

                // Children are compared position by position, so the same conditions in a
                // different order are not equal.
                return !NextConditions
                    .Where((t, i) => !t.IsEqualTo(other.NextConditions[i]))
                    .Any();
            }

            return true;
        }

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>A <see cref="System.String" /> that represents this instance.</returns>
        public override string ToString()
        {
            if (string.IsNullOrWhiteSpace(PropertyName))
                return "";
            // Nested conditions follow on a new line, grouped in parentheses and joined by spaces.
            return "{0} {1} {2} {3} {4}".With(
                LogicalOperator,
                AuditEventProperty.Name,
                MatchingOperation,
                Values==null?"":string.Join(
                    ",",
                    Values.Select(v => v.ToString())),
                NextConditions.Count>0
                    ? "{0} ({1})".With(Environment.NewLine,
                            string.Join(" ", NextConditions.Select(c => c.ToString()))) : ""

                );
        }
    }
}
