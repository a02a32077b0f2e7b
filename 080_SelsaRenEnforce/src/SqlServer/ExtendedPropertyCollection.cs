using System;

using SelsaRen.Common.Scripting;
using SelsaRen.Enforce.SqlMetaData;

namespace SelsaRen.Enforce.SqlServer
{
    /// <summary>
    /// Extended Property collection
    /// </summary>
    public sealed class ExtendedPropertyCollection : SqlObjectsBase<ExtendedProperty>
    {
        // NOTE: Just retrieve the extproperties for this object (don't go deeper as
        // embedded objects (columns, parameters, constraints etc)

        /// <summary>
        /// Creates a new instance of the ExtendedPropertyCollection
        /// </summary>
        /// <param name="obj">SqlObject</param>
        /// <param name="parent">Parent of the object</param>
        internal ExtendedPropertyCollection(SqlObject obj, RuledObjectBase parent)
        {
            // Object types listed here have no sub-objects, so their own properties carry no
            // level-1 type; every other type takes the default branch.
            switch (parent.SqlObjectType)
            {
                case SqlObjectTypeScope.Assembly:
                case SqlObjectTypeScope.DatabaseDdlTrigger:
                case SqlObjectTypeScope.DatabaseRole:
                case SqlObjectTypeScope.ApplicationRole:
                case SqlObjectTypeScope.User:
                case SqlObjectTypeScope.Schema:
                case SqlObjectTypeScope.Service:
                case SqlObjectTypeScope.Contract:
                case SqlObjectTypeScope.MessageType:
                case SqlObjectTypeScope.EventNotification:
                case SqlObjectTypeScope.RemoteServiceBinding:
                case SqlObjectTypeScope.PartitionFunction:
                case SqlObjectTypeScope.PartitionScheme:
                case SqlObjectTypeScope.Route:
                    foreach (SqlExProperty prop in obj.ExProperties)
                    {
                        // Only properties with a null level-1 type belong to the object itself;
                        // any property with a level-1 type is left out.
                        if (prop.Level1Type == null) Add(new ExtendedProperty(prop, parent));
                    }
                    break;
                default:
                    // NOTE: This has subobjects and hence the level1 type is not NULL 
                    foreach (SqlExProperty prop in obj.ExProperties)
                    {
                        // Keeps only properties set directly on this object: no level-2 type and a
                        // level-1 type equal to the object's class name, compared
                        // case-insensitively.
                        if ((prop.Level2Type == null) && (String.Compare(prop.Level1Type as string, obj.ObjectClassName, true) == 0))
                        {
                            Add(new ExtendedProperty(prop, parent));
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Creates a new instance of the ExtendedPropertyCollection
        /// </summary>
        /// <param name="trigger">Parent of the object</param>
        internal ExtendedPropertyCollection(Trigger trigger)
        {
            // Trigger properties are matched on two levels: level 2 must name the trigger's class
            // and level 1 the trigger's parent class.
            foreach (SqlExProperty prop in trigger.ScripterTrigger.ExProperties)
            {
                if (String.Compare(prop.Level2Type as string, trigger.ScripterTrigger.ObjectClassName, true) == 0)
                {
                    if (String.Compare(prop.Level1Type as string, trigger.ScripterTrigger.Parent.ObjectClassName, true) == 0)
                        Add(new ExtendedProperty(prop, trigger));
                }
            }
        }

        /// <summary>
        /// Creates a new instance of the ExtendedPropertyCollection
        /// </summary>
        /// <param name="sqlSubObject">SqlObject</param>
        /// <param name="parent">Parent of the object</param>
        /// <param name="level2Type">Level 2 type of the object</param>
        internal ExtendedPropertyCollection(SqlSubObject sqlSubObject, RuledObjectBase parent, string level2Type)
        {
            // Properties of a sub-object are stored on its owning object, so a parent that is not
            // a SqlObject yields an empty collection.
            if (sqlSubObject.Parent is SqlObject)
            {
                foreach (SqlExProperty prop in ((SqlObject)sqlSubObject.Parent).ExProperties)
                {
                    // Both the level-2 type and the sub-object name are compared
                    // case-insensitively; a null level-2 value never equals a non-null argument.
                    if (String.Compare(prop.Level2Type as string, level2Type, true) == 0 &&
                        String.Compare(prop.Level2Name as string, sqlSubObject.Name, true) == 0)
                    {
                        Add(new ExtendedProperty(prop, parent));
                    }
                }
            }
        }
    }

}
