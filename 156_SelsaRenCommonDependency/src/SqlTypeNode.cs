using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace SelsaRen.Common.Dependency
{
	/// <summary>
	/// Expression node for an Sql type
	/// </summary>
	public class SqlTypeNode : IdentifierNode
	{
		/// <summary>
		/// Set only by CreateXMLSqlTypeNode; it changes both the generated text and equality.
		/// </summary>
		private bool isXMLtype = false;

		/// <summary>
		/// Initializes a new instance of the <see cref="SqlTypeNode"/> class with specified text value and collection of child <see cref="ExpressionNode"/> objects.
		/// </summary>
		/// <param name="text">The text.</param>
		/// <param name="subNodes">The special sub-nodes for an Sql type</param>
		private SqlTypeNode(string text, IEnumerable<ExpressionNode> subNodes)
			: base(text, subNodes)
		{

		}

		#region public method

		/// <summary>
		/// Verifies if this expression node equals to a given expression node.
		/// </summary>
		/// <param name="expressionNode">
		/// An expression node to compare to this instance.
		/// </param>
		/// <returns></returns>
		public override bool Equals(ExpressionNode expressionNode)
		{
			SqlTypeNode type = expressionNode as SqlTypeNode;
			if (type != null && base.Equals(expressionNode) && isXMLtype == type.isXMLtype && this.Childs.Count == type.Childs.Count)
			{
				for (int i = 0; i < this.Childs.Count; i++)
				{
					if (!this.Childs[i].Equals(type.Childs[i]))
					{
						return false;
					}
				}
				return true;
			}
			return false;
		}
		#endregion
		#region protected methods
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

			result.Append(this.ObjectReference.ToInternalString());
			// With two children, ordinary types write "(p, s)". XML types write the two parts separated
			// by a space, for example "(CONTENT" followed by the schema collection identifier.
			if (this.Childs.Count > 0)
			{
				result.Append('(');
				this.Childs[0].GetExpression(false, result);
				if (this.Childs.Count > 1)
				{
					if (!this.isXMLtype)
					{
						result.Append(", ");
					}
					else
					{
						result.Append(' ');
					}
					this.Childs[1].GetExpression(false, result);
				}
				result.Append(')');
			}
		}
		#endregion

		#region internal methods

		/// <summary>
		/// Creates an sql type node with precision sub-nodes.
		/// </summary>
		/// <param name="text">The text.</param>
		/// <param name="subNodes">The sub nodes.</param>
		/// <returns></returns>
		internal static SqlTypeNode CreateSqlTypeNodeWithPrecision(string text, IEnumerable<ExpressionNode> subNodes)
		{
			return new SqlTypeNode(text, subNodes);
		}
		#endregion

		/// <summary>
		/// Creates the XML sql type node.
		/// </summary>
		/// <param name="contentOrDocument">The content or document value.</param>
		/// <param name="xmlSchemaColl">The XML schema coll.</param>
		/// <returns></returns>
		internal static SqlTypeNode CreateXMLSqlTypeNode(string contentOrDocument, string xmlSchemaColl)
		{
			// The CONTENT or DOCUMENT keyword is upper-cased and stored as a constant node, so it
			// is written verbatim.
			contentOrDocument = contentOrDocument.ToUpper(CultureInfo.InvariantCulture);
			var childs = new List<ExpressionNode>();
			childs.Add(new ConstantNode(contentOrDocument, ExpressionConstantType.Integer));
			childs.Add(new IdentifierNode(xmlSchemaColl));

			// The constructor is private, so nodes are created only through these factory methods.
			return new SqlTypeNode("XML", childs) {isXMLtype = true};
		}
	}
}
