using SelsaRen.Enforce.SqlMetaData;
using SelsaRen.Enforce.SqlScript;
using SelsaRen.Enforce.SqlServer;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml;

namespace SelsaRen.Enforce.SqlScript
{
    #region Script parts

    /// <summary>
    /// The base class for all SQL batch components
    /// </summary>
    public abstract class ScriptPart
    {

        /// <summary>
        /// A class that represents a SQL batch
        /// </summary>
        public Batch Batch { get; protected set; }

        /// <summary>
        /// The number of characters the element starts after
        /// </summary>
        public int CharNumber => Stick.GetIntAttrVal("char_pos").Value;

        /// <summary>
        /// The intermediate grammar parser representation of the SQL grammar component
        /// </summary>
        public virtual string Definition => Stick.Text();

        /// <summary>
        /// Collection of expressions which appear inside the element
        /// </summary>
        public IReadOnlyCollection<Expression> Expressions => LazyLoadedExpressions();

        /// <summary>
        /// Determines if the component contains a non-equal operator; either != or &lt;&gt;
        /// </summary>
        public bool HasNotEqualOperator => Stick.Text().ContainsIgnoreCase("!=", "<>");

        /// <summary>
        /// The length of the element
        /// </summary>
        public int? Length => Stick.GetIntAttrVal("length");

        /// <summary>
        /// The line number on which the element starts
        /// </summary>
        public int Line => Stick.GetIntAttrVal("line").Value;

        /// <summary>
        /// The number of characters from the previous line feed
        /// </summary>
        public int Position => Stick.GetIntAttrVal("position").Value;

        /// <summary>
        /// A class that represents a SQL script containing this statement
        /// </summary>
        public virtual SQLScript SqlScript { get; }

        /// <summary>
        /// The intermediate grammar parser representation of the SQL grammar component
        /// </summary>
        public XmlElement Stick { get; protected set; }

        internal readonly Server server;
        protected ScriptPart parent;

        protected ScriptPart(SQLScript sqlScript, Batch batch, Server srv, XmlElement stick, ScriptPart parent)
        {
            Stick = stick;
            SqlScript = sqlScript;
            Batch = batch;
            this.parent = parent;
            server = srv;
        }

        /// <summary>
        /// The string representation of the element as it appeared in the original SQL text
        /// </summary>
        public override string ToString()
        {
            return Stick.Text();
        }

        IReadOnlyCollection<Expression> LazyLoadedExpressions()
        {
            List<Expression> lstExprs = new List<Expression>();

            // Only one of stmt and parent is set; the other stays null, depending on which kind of
            // part this is.
            Statement stmt = this is Statement ? this as Statement : null;
            StatementsPart parent = this is StatementsPart ? this as StatementsPart : null;

            foreach (XmlElement stickElt in Stick.SubSticks(".//*"))
            {
                // The element name is matched loosely, so any node whose name contains
                // "expression" or "condition" counts. Nested matches are collected as well, so one
                // expression can appear inside another in the list. Empty-text nodes are skipped.
                if (stickElt.Name.ContainsIgnoreCase("expression", "condition"))
                    if (stickElt.Text() != "")
                        lstExprs.Add(new Expression(stmt, stickElt, parent));
            }

            return lstExprs;
        }
    }
    #endregion
}
