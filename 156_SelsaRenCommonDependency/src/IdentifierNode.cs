using System;
using System.Collections.Generic;
using System.Text;
using SelsaRen.Common.Dependency.Helpers;

namespace SelsaRen.Common.Dependency
{
	/// <summary>
	/// Identifier value with name in [] or name of identifier
	/// </summary>
	/// <seealso cref="ExpressionNode" />
	public class IdentifierNode : ExpressionNode
	{
		private readonly ObjectRef m_objectReference;

		/// <summary>
		/// Returns ColumnName.
		/// </summary>
		public virtual string ColumnName
		{
			get
			{
				return ObjectReference.ObjectName;
			}
		}

		/// <summary>
		/// Returns ObjectName.
		/// </summary>
		public virtual string ObjectName
		{
			get
			{
				return ObjectReference.SchemaName;
			}
		}
		internal ObjectRef ObjectReference
		{
			get
			{
				return m_objectReference;
			}
		}

		/// <summary>
		/// Returns SchemaName.
		/// </summary>
		public virtual string SchemaName
		{
			get
			{
				return ObjectReference.DatabaseName;
			}
		}

		/// <summary>
		/// Identifier node constructor.
		/// </summary>
		/// <param name="text">Name of identifier task.</param>
		internal IdentifierNode(string text)
			: this(text, null)
		{
		}

		/// <summary>
		/// Full identifier node constructor.
		/// </summary>
		/// <param name="text">Name of identifier task.</param>
		/// <param name="subNodes">Sub nodes (parameters).</param>
		protected IdentifierNode(string text, IEnumerable<ExpressionNode> subNodes)
			: base(text, subNodes)
		{
			// The object reference is parsed from the constructor text only once. Later changes to
			// Text do not update it.
			m_objectReference = ExpressionTreeHelper.CreateObjectRef(text);
		}

		/// <summary>
		/// Determines whether the specified object is equal to the current object.
		/// </summary>
		/// <param name="expressionNode">The <see cref="ExpressionNode"/> to compare with the current object.</param>
		/// <returns>true if objects are equal; otherwise, false.</returns>
		public override bool Equals(ExpressionNode expressionNode)
		{
			return expressionNode is IdentifierNode compareNode && ObjectReference.Equals(compareNode.ObjectReference);
		}

		/// <summary>
		/// Gets the expression.
		/// </summary>
		/// <param name="result">The result.</param>
		protected override void GetExpression(StringBuilder result)
		{
			if (result == null)
			{
				throw new ArgumentNullException("result");
			}

			result.Append(ObjectReference.ToInternalString());
		}

		/// <summary>
		/// Adds the part.
		/// </summary>
		/// <param name="name">The name.</param>
		internal void AddPartName(string name)
		{
			// Each call fills the next name part that has not been parsed yet, in the order
			// object, schema, database. A fourth call is ignored.
			if (!ObjectReference.IsParsedObjectName)
			{
				ObjectReference.ObjectName = name;
				ObjectReference.IsParsedObjectName = true;
			}
			else if (!ObjectReference.IsParsedSchemaName)
			{
				ObjectReference.SchemaName = name;
				ObjectReference.IsParsedSchemaName = true;
			}
			else if (!ObjectReference.IsParsedDatabaseName)
			{
				ObjectReference.DatabaseName = name;
				ObjectReference.IsParsedDatabaseName = true;
			}
		}
	}
}
