using System;
using SelsaRen.Diff.Engine.Comments;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Refactoring.Types
{
    /// <summary>
    /// Compare result element representing a summary element.
    /// </summary>
    public class Summary : IComparable<Summary>
    {
        private readonly ScriptActionType m_actionType;
        private readonly string m_caption;
        private readonly string m_category;
        private readonly int m_categoryId;
        private readonly int m_objectId;
        private readonly string m_qualifiedName;
        private readonly string m_subclassName;
        private readonly string m_subName;
        private readonly SqlSubObject m_subObject;
        private readonly int m_suborder;
        private readonly string m_topClassName;
        private readonly string m_topName;
        private readonly SqlObject m_topObject;
        /// <summary>
        /// The only mutable field. Changing TopOrder changes ordering, equality and the hash code,
        /// so it should not change while the summary sits in a sorted or hashed collection.
        /// </summary>
        private long m_topOrder;

        /// <summary>
        /// Initializes a new instance of the <see cref="Summary"/> class
        /// </summary>
        /// <param name="summary">Sync engine summary object to use</param>
        [System.CLSCompliant(false)]
        public Summary(SelsaRen.Diff.Engine.Comments.Summary summary)
        {
            if (summary == null)
            {
                throw new System.ArgumentNullException("summary");
            }

            // All values are taken from the sync engine summary at construction; the sub object
            // and top object are the same instances the engine summary holds.
            this.m_actionType = summary.ActionType;
            this.m_caption = summary.Caption;
            this.m_category = summary.Category;
            this.m_categoryId = summary.CategoryId;
            this.m_objectId = summary.ObjectId;
            this.m_qualifiedName = summary.QualifiedName;
            this.m_subclassName = summary.SubClassName;
            this.m_subName = summary.SubName;
            this.m_subObject = summary.SubObject;
            this.m_suborder = summary.SubOrder;
            this.m_topClassName = summary.TopClassName;
            this.m_topName = summary.TopName;
            this.m_topObject = summary.TopObject;
            this.m_topOrder = summary.TopOrder;
        }

        /// <summary>
        /// Returns summary action type
        /// </summary>
        [System.CLSCompliant(false)]
        public ScriptActionType ActionType
        {
            get
            {
                return m_actionType;
            }
        }

        /// <summary>
        /// Returns summary caption
        /// </summary>
        public string Caption
        {
            get
            {
                return m_caption;
            }
        }

        /// <summary>
        /// Returns summary category
        /// </summary>
        public string Category
        {
            get
            {
                return m_category;
            }
        }

        /// <summary>
        /// Returns summary category ID
        /// </summary>
        public int CategoryId
        {
            get
            {
                return m_categoryId;
            }
        }

        /// <summary>
        /// Returns summar object ID
        /// </summary>
        public int ObjectId
        {
            get
            {
                return m_objectId;
            }
        }

        /// <summary>
        /// Returns summary qualifeid name
        /// </summary>
        public string QualifiedName
        {
            get
            {
                return m_qualifiedName;
            }
        }

        /// <summary>
        /// Returns summary sub class name
        /// </summary>
        public string SubClassName
        {
            get
            {
                return m_subclassName;
            }
        }

        /// <summary>
        /// Returns summary sub name
        /// </summary>
        public string SubName
        {
            get
            {
                return m_subName;
            }
        }

        /// <summary>
        /// Returns summary subobject
        /// </summary>
        [System.CLSCompliant(false)]
        public SqlSubObject SubObject
        {
            get
            {
                return m_subObject;
            }
        }

        /// <summary>
        /// Returns summary suborder
        /// </summary>
        public int SubOrder
        {
            get
            {
                return m_suborder;
            }
        }

        /// <summary>
        /// Returns summary parent class name
        /// </summary>
        public string TopClassName
        {
            get
            {
                return m_topClassName;
            }
        }

        /// <summary>
        /// Returns summary parent name
        /// </summary>
        public string TopName
        {
            get
            {
                return m_topName;
            }
        }

        /// <summary>
        /// Returns summary parent object
        /// </summary>
        [System.CLSCompliant(false)]
        public SqlObject TopObject
        {
            get
            {
                return m_topObject;
            }
        }

        /// <summary>
        /// Returns summary top oder
        /// </summary>
        public long TopOrder
        {
            get
            {
                return this.m_topOrder;
            }
            internal set {
                this.m_topOrder = value;
            }
        }

        /// <summary>
        /// Compares this instance of <see cref="Summary"/> with another object
        /// </summary>
        /// <param name="summary">Object to compare with</param>
        /// <returns>Comparison result</returns>
        public int CompareTo(Summary summary)
        {
            if (summary == null)
            {
                throw new System.ArgumentNullException("summary");
            }

            // Orders by TopOrder, then SubOrder, and every other field is ignored. So (5, 2) comes
            // before (5, 3), which comes before (6, 0).
            int result = m_topOrder.CompareTo(summary.m_topOrder);
            if (result == 0)
            {
                result = m_suborder.CompareTo(summary.m_suborder);
            }

            return result;
        }

        /// <summary>
        /// Determines whether the specified Object instances are considered equal.
        /// </summary>
        /// <param name="obj">object being compared</param>
        /// <returns>true if the <paramref name="obj"/> and this instance are the same type and have the same value; otherwise, false.</returns>
        public override bool Equals(object obj)
        {
            Summary summary = obj as Summary;
            if (summary != null)
            {
                // Two summaries with the same top and sub order are equal even if caption, name or
                // action differ.
                return this.CompareTo(summary) == 0;
            }

            // A non-Summary or null falls back to reference equality, so it is never equal.
            return base.Equals(obj);
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>A hash code for the current Object.</returns>
        public override int GetHashCode()
        {
            // Built from the same two fields as equality, so equal summaries hash alike.
            return this.m_topOrder.GetHashCode() ^ this.m_suborder.GetHashCode();
        }

        /// <summary>
        /// Checks whether the specified object are the same object instance 
        /// </summary> 
        /// <param name="summary1"><see cref="Summary"/> instance to check</param>
        /// <param name="summary2"><see cref="Summary"/> instance to check</param>
        /// <returns>true if the summary1 and summary2 are the same object instance; otherwise, false.</returns>
        public static bool operator ==(Summary summary1, Summary summary2)
        {
            // The reference check comes first, so two nulls are equal.
            if ((object)summary1 == (object)summary2)
            {
                return true;
            }

            // A null left side with a non-null right side is unequal. A null right side reaches
            // Equals and gives false.
            if ((object)summary1 == null)
            {
                return false;
            }

            return summary1.Equals(summary2);
        }

        /// <summary>
        /// Checks whether the specified object are not the same object instance 
        /// </summary>
        /// <param name="summary1"><see cref="Summary"/> instance to check</param>
        /// <param name="summary2"><see cref="Summary"/> instance to check</param>
        /// <returns>true if the summary1 and summary2 are not the same object instance; otherwise, false.</returns>
        public static bool operator !=(Summary summary1, Summary summary2)
        {
            return !(summary1 == summary2);
        }

        /// <summary>
        /// Compares summary info if lower than other
        /// </summary>
        /// <param name="summary1"><see cref="Summary"/> to check</param>
        /// <param name="summary2"><see cref="Summary"/> to check</param>
        /// <returns>True if summary1 is lower than summary2</returns>
        public static bool operator <(Summary summary1, Summary summary2)
        {
            // This == uses the overloaded operator as a reference null check. A null summary2
            // makes CompareTo throw instead.
            if (summary1 == null)
            {
                throw new System.ArgumentNullException("summary1");
            }

            return summary1.CompareTo(summary2) < 0;
        }

        /// <summary>
        /// Compares summary info if greater than other
        /// </summary>
        /// <param name="summary1"><see cref="Summary"/> to check</param>
        /// <param name="summary2"><see cref="Summary"/> to check</param>
        /// <returns>True if summary1 is greater than summary2</returns>
        public static bool operator >(Summary summary1, Summary summary2)
        {
            if (summary1 == null)
            {
                throw new System.ArgumentNullException("summary1");
            }

            return summary1.CompareTo(summary2) > 0;
        }
    }
}
