/*
 * Describes a filter over audit event properties as a tree. Each node names a property, a matching
 * operation, the values to match and a logical operator, and NextConditions holds its child nodes.
 * Condition is the persisted form: the copy constructor and CopyTo make deep copies, and IsEqualTo
 * compares structure. GuiCondition adds display flags, limits which matching operations fit a
 * property and supplies validation text for each property; when it copies from a Condition it
 * shares that condition's lists instead of cloning them.
 */
#region Directives.
using System.Linq;
using System.Collections.Generic;
using SelsaRen.Comply.Shared.Packages;
using System.Runtime.Serialization;
using System;
using System.Reflection;
using System.Linq.Expressions;
using System.Xml.Serialization;
#endregion

namespace SelsaRen.Comply.Shared.Alerts
{
    /// <summary>
    /// XmlInclude names the types XmlSerializer must know about when they appear among the objects
    /// in Values.
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(ObjectType))]
    [XmlInclude(typeof(List<SqlObjectName>))]
    [XmlInclude(typeof(SqlObjectName))]
    [DataContract]
    public class Condition
    {
        #region Properties

        [DataMember]
        public LogicalOperator LogicalOperator
        {
            get; set;
        }

        [DataMember]
        public MatchingOperation MatchingOperation
        {
            get; set;
        }

        [DataMember]
        public string PropertyName
        {
            get; set;
        }

        [DataMember]
        public List<object> Values
        {
            get; set;
        }

        [DataMember]
        public List<Condition> NextConditions
        {
            get; set;
        }

        /// <summary>
        /// Use tag to pass additional information between UI
        /// </summary>
        [DataMember]
        public object Tag
        {
            get; set;
        }

        /// <summary>
        /// An explicit Order puts this member after the members that have none in the serialized
        /// form; ParentType below uses a higher Order, so it comes after this one.
        /// </summary>
        [DataMember(Order = 201501)]
        public bool IsCaseSensitive { get; set; }

        [DataMember(Order = 201601)]
        public string ParentType { get; set; }

        #endregion

        #region Constructors (+ needed for WCF serialization)
        public Condition()
        {
            // Starting with an empty list lets ToString read NextConditions.Count.
            NextConditions = new List<Condition>();
        }

        /// <summary>
        /// Runs the parameterless constructor first, so NextConditions is an empty list before
        /// CopyTo may replace it.
        /// </summary>
        public Condition(Condition copy) : this()
        {
            copy.CopyTo(this);
        }
        #endregion

        #region Derived properties

        public bool HasChildren
        {
            get
            {
                // Also treats a null list as having no children; a null list can arrive through
                // deserialization, because DataContractSerializer does not run constructors.
                return NextConditions != null && NextConditions.Count > 0;
            }
        }


        public PropertyInfo AuditEventProperty
        {
            get
            {
                // Returns null when PropertyName names no public property of AuditEvent; a null
                // PropertyName makes GetProperty throw.
                return typeof(AuditEvent).GetProperty(PropertyName);
            }
        }
        #endregion

        #region Implementation
        public bool IsAuditEventProperty(Expression<Func<AuditEventData, object>> auditEventProperty)
        {
            // Throws NullReferenceException when AuditEventProperty is null, that is, when
            // PropertyName is not an AuditEvent property.
            return AuditEventProperty.Name == _<AuditEventData>.Property(auditEventProperty).Name;
        }


        /// <summary>
        /// Children are cloned recursively through the copy constructor, and Values goes into a new
        /// list, but the value objects themselves are shared. Values must not be null, because the
        /// List constructor rejects a null source. Tag is not copied, and when the source has no
        /// children the destination keeps whatever NextConditions it already had.
        /// </summary>
        public void CopyTo(Condition destination)
        {
            destination.LogicalOperator = LogicalOperator;
            destination.MatchingOperation = MatchingOperation;
            destination.PropertyName = PropertyName;
            destination.ParentType = ParentType;
            destination.IsCaseSensitive = IsCaseSensitive;
            
            if (HasChildren)
            {
                destination.NextConditions = new List<Condition>(NextConditions.Select(p => new Condition(p)));
            }

            destination.Values = new List<object>(Values);
        }

        /// <summary>
        /// Compares the two operators, PropertyName, Tag by reference, Values element by element
        /// and the children recursively; a null list equals only another null list.
        /// </summary>
        public bool IsEqualTo(Condition other)
        {
            if (other == null)
            {
                return false;
            }

            if (LogicalOperator != other.LogicalOperator)
            {

                return false;
            }

            if (MatchingOperation != other.MatchingOperation)
            {
                return false;
            }

            if (PropertyName != other.PropertyName)
            {
                return false;
            }

            if (Tag != other.Tag)
            {
                return false;
            }

            if (Values == null)
            {
                if (other.Values != null)
                {
                    return false;
                }
            }
            else
            {
                if (other.Values == null)
                {
                    return false;
                }

                if (Values.Count != other.Values.Count)
                {
                    return false;
                }
                for (int i = 0; i < Values.Count; i++)
                {
                    // With dynamic, != is resolved by the runtime types. Two boxed ints 5 and 5,
                    // or two equal strings, therefore count as equal, where a comparison as object
                    // would compare references.
                    dynamic thisValue = Values[i];
                    dynamic otherValue = other.Values[i];

                    if (thisValue != otherValue)
                    {
                        return false;
                    }
                }
            }

            if (NextConditions == null)
            {
                if (other.NextConditions != null)
                {
                    return false;
                }
            }
            else
            {
                if (other.NextConditions == null)
                {
                    return false;
                }

                if (NextConditions.Count != other.NextConditions.Count)
                {
                    return false;
                }
                // Children are paired by index, so the same children in a different order make the
                // two conditions unequal.
                return !this.NextConditions.Where((t, i) => !t.IsEqualTo(other.NextConditions[i])).Any();
            }

            return true;
        }

        public override string ToString()
        {
            // Assumes Values and NextConditions are not null. Example: "And DatabaseName Equals
            // a,b " with no children.
            return "{0} {1} {2} {3} {4}".FormatWith(
                LogicalOperator,
                PropertyName,
                MatchingOperation,
                String.Join(",", Values.Select(v => v.ToString())),
                NextConditions.Count > 0 ? " And ({0})".FormatWith(String.Join(" ", NextConditions.Select(c => c.ToString()))) : "");
        }
        #endregion
    }

    public class GuiCondition : Condition
    {
        #region Properties
        public bool Important
        {
            get; set;
        }
        public bool Favorite
        {
            get; set;
        }
        public bool IndividualUser
        {
            get; set;
        }

        /// <summary>
        /// ObjectType, ServerName and Operation allow only Equals and NotEquals; every other
        /// property gets all six operations.
        /// </summary>
        public IEnumerable<MatchingOperation> MatchingOperations
        {
            get
            {
                if (PropertyName == _<AuditEvent>.Property(p => p.ObjectType).Name
                    || PropertyName == _<AuditEvent>.Property(p => p.ServerName).Name
                    || PropertyName == _<AuditEvent>.Property(p => p.Operation).Name)
                {
                    return new MatchingOperation[] { MatchingOperation.Equals, MatchingOperation.NotEquals };
                }
                return new MatchingOperation[] { MatchingOperation.Equals, MatchingOperation.NotEquals, MatchingOperation.Contains, MatchingOperation.NotContains, MatchingOperation.GreaterThan, MatchingOperation.LessThan };
            }
        }
        public AlertType AlertType { get; set; }
        #endregion

        #region Constructor
        /// <summary>
        /// MatchingOperation and LogicalOperator keep their enum defaults here, and the implicit
        /// base constructor leaves NextConditions as an empty list.
        /// </summary>
        public GuiCondition(Expression<Func<AuditEvent, object>> prop, System.Collections.IEnumerable values = null, bool important = false, bool favorite = false, bool individualUser = false)
        {
            IndividualUser = individualUser;
            PropertyName = _<AuditEvent>.Property(prop).Name;
            Values = values.ToList<object>();
            Important = important;
            Favorite = favorite;
        }

        public GuiCondition()
        {

        }

        /// <summary>
        /// Unlike CopyTo, this assigns the source's Values and NextConditions lists themselves, so
        /// adding to or removing from them on either object changes both. Tag, ParentType and
        /// IsCaseSensitive keep their current values.
        /// </summary>
        public void CopyFrom(Condition c)
        {
            MatchingOperation = c.MatchingOperation;
            Values = c.Values;
            PropertyName = c.PropertyName;
            LogicalOperator = c.LogicalOperator;
            NextConditions = c.NextConditions;
        }

        public GuiCondition(Condition c)
        {
            CopyFrom(c);
        }
        #endregion

        #region Implementation

        /// <summary>
        /// Maps each supported property name to the prompt shown when it has no values; any other
        /// property, including a null PropertyName, throws ArgumentException.
        /// </summary>
        public string ValidationMessage()
        {
            if (PropertyName == _<AuditEvent>.GetName(p => p.DatabaseName))
            {
                return ("Specify at least one database name");
            }
            if (PropertyName == _<AuditEvent>.GetName(p => p.ObjectType))
            {
                return ("Specify at least one object type");
            }
            if (PropertyName == _<AuditEvent>.GetName(p => p.Operation))
            {
                return ("Specify at least one operation name ");
            }
            if (PropertyName == _<AuditEvent>.GetName(p => p.ServerName))
            {
                return ("Specify at least one server name ");
            }
            if (PropertyName == _<AuditEvent>.GetName(p => p.ObjectName))
            {
                return ("Specify at least one object name ");
            }
            if (PropertyName == _<AuditEvent>.GetName(p => p.SchemaName))
            {
                return ("Specify at least one schema name ");
            }
            if (PropertyName == _<AuditEvent>.GetName(p => p.TextData))
            {
                return ("Specify at least one text data value");
            }
            if (PropertyName == _<AuditEvent>.GetName(p => p.AccessList))
            {
                return ("Specify at least one access list name");
            }
            if (PropertyName == _<AuditEvent>.GetName(p => p.ApplicationName))
            {
                return ("Specify at least one application name ");
            }
            if (PropertyName == _<AuditEvent>.GetName(p => p.LoginName))
            {
                return ("Specify at least one login name ");
            }
            throw new ArgumentException("value not supported");
        }
        #endregion
    }    
}
