/*
 * Represents an object defined by a script statement. It carries its own dependency list, the
 * index of the script it came from and its position there, where -1 means no position. Join merges
 * another description of the same object into this one. It combines the base data, promotes the
 * use to create while keeping the earliest create position, and appends the other's dependencies.
 * Clone copies dependencies, columns, dependency type and script index into a new instance.
 */
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.Scripting;
using System.Collections.Generic;

namespace SelsaRen.Common.Dependency
{
    /// <summary>
    /// Represent a dependency objects that contains in the script(CREATE or ALTER)
    /// </summary>
    public class ParsedObject : Dependency
    {
        #region Public properties

        public DependencyArray Dependencies
        {
            get { return dependencies; }
            set { dependencies = value; }
        }

        /// <summary>
        /// Set only through SetObjectOrderNumber or by Join taking over another object's create
        /// position.
        /// </summary>
        public int ObjectOrderNumber
        {
            get;
            private set;
        } = -1;

        internal ParsedObjectUseType ParsedObjectUses
        {
            get { return parsedObjectUses; }
            set { parsedObjectUses = value; }
        }

        public int ScriptIndex
        {
            get;
            private set;
        }

        #endregion Public properties

        #region Private fields

        private ParsedObjectUseType parsedObjectUses;
        private DependencyArray dependencies = new DependencyArray();

        #endregion Private fields

        #region Constructors

        /// <summary>
        /// Every instance starts with DependencyType.createStatement; Clone then overwrites it with
        /// the source's type.
        /// </summary>
        internal ParsedObject(ObjectRef objRef, ItemClass itemClass, ISqlObject sqlObject)
            : base(objRef, DependencyType.createStatement, itemClass, sqlObject)
        { }

        #endregion Constructors

        #region Overridden methods

        /// <summary>
        /// The clone is built from this object as its ObjectRef with no SQL object.
        /// ObjectOrderNumber and ParsedObjectUses are not copied, so they stay at -1 and the
        /// default. Columns are cleared and then refilled so the clone holds exactly this object's
        /// column entries.
        /// </summary>
        internal ParsedObject Clone()
        {
            var parsedObject = new ParsedObject(this, ObjectType, null)
            {
                Dependencies = Dependencies.Clone()
            };

            parsedObject.Columns.Clear();
            parsedObject.Columns.AddRange(Columns);
            parsedObject.DependencyType = DependencyType;
            parsedObject.ScriptIndex = ScriptIndex;
            return parsedObject;
        }

        #endregion Overridden methods

        #region Implemented methods

        internal void Join(ParsedObject other)
        {
            base.Join(other);

            if (other.ParsedObjectUses == ParsedObjectUseType.create)
            {
                // A create statement wins over other uses; between two creates the earliest one by
                // script index, then order number, is kept. Example: script 2 object 5 against
                // script 1 object 9 keeps script 1. ParsedObjectUses becomes create once a create is joined.
                if (parsedObjectUses != ParsedObjectUseType.create || CompareScriptIndex(ScriptIndex, other.ScriptIndex, ObjectOrderNumber, other.ObjectOrderNumber) > 0)
                {
                    parsedObjectUses = ParsedObjectUseType.create;
                    ScriptIndex = other.ScriptIndex;
                    ObjectOrderNumber = other.ObjectOrderNumber;
                }
            }
            // Other's dependencies are appended whether or not its create position was taken, with
            // no check for duplicates.
            foreach (var dependency in other.Dependencies)
            {
                dependencies.Add(dependency);
            }
        }

        internal void SetObjectOrderNumber(int inObjectOrderNumber)
        {
            ObjectOrderNumber = inObjectOrderNumber;
        }

        internal void SetScriptIndex(int inScriptIndex)
        {
            ScriptIndex = inScriptIndex;
        }

        #endregion Implemented methods

        #region Private methods
        /// <summary>
        /// Orders by script index first and breaks ties by order number; a positive result means
        /// the first position comes later.
        /// </summary>
        private static int CompareScriptIndex(int script1, int script2, int orderObject1, int orderObject2)
        {
            int result = script1.CompareTo(script2);
            if (result == 0)
                result = orderObject1.CompareTo(orderObject2);
            return result;
        }

        #endregion Private methods

    }
}
