/*
 * Describes one kind of SQL object in a type tree, with a parent link, names, an image index and a
 * category. Identity is by reference: Equals compares references and GetHashCode uses the base
 * hash, while CompareTo orders types by full name for sorting. Rules gathers the controller's rule
 * principals whose ObjectType is this very instance and caches them until UpdateRules drops the
 * cache.
 */
using System;

using SelsaRen.Enforce.SqlMetaData;

namespace SelsaRen.Enforce.Engine.Model
{
	public class SqlObjectType : IComparable
	{
		private readonly string             fullName        = string.Empty;
		private readonly int                imageIndex      = -1;
		private readonly string             name;
		private EnforceRulePrincipals rules;

		/******************************** Constructors ********************************/
		public SqlObjectType(SqlObjectTypeScope aRuleTriggerEventType, SqlObjectType aParent, string aName, Png16 anImageIndex, string aFullName) :
			this(aRuleTriggerEventType, aParent, aName, anImageIndex, aFullName, string.Empty)
		{
		}

		internal SqlObjectType(SqlObjectTypeScope aRuleTriggerEventType, SqlObjectType aParent, string aName, Png16 anImageIndex, string aFullName, string category)
		{
			this.ObjectTypeValue    = aRuleTriggerEventType;
			Parent                  = aParent;
			name                    = aName;
			imageIndex              = (int)anImageIndex;
			fullName                = aFullName;
			// IndentLevel counts ancestors by walking Parent links. A root has 0, and a grandchild
			// of a root has 2.
			SqlObjectType ascTypeObj    = Parent;
			IndentLevel             = 0;
			while (ascTypeObj != null)
			{
				IndentLevel++;
				ascTypeObj          = ascTypeObj.Parent;
			}

			Category = category;
		}

		/******************************** Properties ********************************/
		public string Category { get; }
		public string FullName
		{
			get
			{
				return fullName;
			}
		}

		public int    ID
		{
			get
			{
				return (int)this.ObjectTypeValue;
			}
		}

		public int ImageIndex
		{
			get
			{
				return imageIndex;
			}
		}

		public int    IndentLevel { get; }

		public SqlObjectTypeScope Key
		{
			get
			{
				return this.ObjectTypeValue;
			}
		}

		public string Name
		{
			get
			{
				return name;
			}
		}

		public SqlObjectTypeScope ObjectTypeValue { get; }

		public SqlObjectType Parent { get; }

		public EnforceRulePrincipals Rules
		{
			get
			{
				if (rules == null)
				{
					rules = new EnforceRulePrincipals();
				}

				// The list is refilled whenever it is empty, so a type with no matching rules
				// rescans the controller's rules on every read.
				if (rules.Count == 0)
				{
					foreach (EnforceRulePrincipal actRulePrincipal in Controller.Instance.Rules)
					{
						// Reference comparison means only rules pointing at this exact instance
						// are collected, not rules on another instance with the same values.
						if (ReferenceEquals(actRulePrincipal.ObjectType, this))
						{
							rules.Add(actRulePrincipal);
						}
					}
				}

				return rules;
			}
		}

		/******************************** Methods ********************************/
		public int     CompareTo(object obj)
		{
			// The argument must be a SqlObjectType; ordering uses the ordinary string comparison
			// of the full names.
			return fullName.CompareTo(((SqlObjectType)obj).FullName);
		}

		public override bool  Equals(object obj)
		{
			// Two distinct instances with equal values are never equal. Null and DBNull.Value are
			// rejected explicitly.
			bool  outBool = ReferenceEquals(this, obj);

			if (obj == null)
			{
				return false;
			}

			if (obj == DBNull.Value)
			{
				return false;
			}

			return outBool;
		}

		public override int   GetHashCode()
		{
			return base.GetHashCode();
		}

		public override string ToString()
		{
			return FullName;
		}
		#region Internal Methods
		/// <summary>
		/// Dropping the cache makes the next Rules read rebuild the list from the controller.
		/// </summary>
		internal void UpdateRules()
		{
			rules = null;
		}
		#endregion
	}

}
