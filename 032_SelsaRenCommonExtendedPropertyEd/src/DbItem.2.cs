/*
 * Models one row of a database-object tree whose extended-property description can be edited. Each
 * DbItem wraps a SqlObject with its display type, owner, category, last-update text and
 * description. Items either stand at the root or point to a parent item, and DbItems holds
 * children. ObjectLevel turns the type name into a depth of 0, 1 or 2, and for triggers and event
 * notifications it also uses the wrapped object's scripting class. SortValue ranks categories for
 * ordering.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.ExtendedPropertyEditor
{
    public class DbItem
    {
        private readonly string owner;
        private readonly string name;
        private readonly string objectType;
        /// <summary>
        /// Starts true, so every item counts as matching until a filter sets it to false.
        /// </summary>
        private bool filterMatched = true;
        public string Name { get => name; }
        public string Owner { get => owner; }
        public string ObjectType { get => objectType; }
        public bool FilterMatched { get => filterMatched; set => filterMatched = value; }
        /// <summary>
        /// Both sort keys start empty rather than null and change only through their setters.
        /// </summary>
        private string categorySort = string.Empty;
        private string objectTypeSort = string.Empty;
        public string CategorySort { get => categorySort; set => categorySort = value; }
        public string ObjectTypeSort { get => objectTypeSort; set => objectTypeSort = value; }
        /// <summary>
        /// Returns 2 for child objects, 1 for schema-scoped objects and 0 otherwise. For example,
        /// type "Trigger" whose SqlObject class maps to Table yields 2. A trigger whose class maps
        /// to anything other than Table or View falls through to the final switch and yields 0.
        /// </summary>
        public int ObjectLevel
        {
            get
            {
                switch (ObjectType)
                {
                    // These names are matched as exact, case-sensitive strings before any lookup,
                    // so they return 2 without touching SqlObject.
                    case "Parameter":
                    case "Index":
                    case "Check constraint":
                    case "Default constraint":
                    case "Primary key":
                    case "Foreign key":
                    case "Xml index":
                    case "Column":
                        return 2;
                }

                // If resolving the type name or the scripting class throws, the catch swallows it
                // and the property falls through to return 0.
                try
                {
                    var type = SqlObjectUtil.GetObjectTypeByName(ObjectType);
                    if (type == global::SelsaRen.Common.ExtendedPropertyEditor.ObjectType.EventNotification)
                    {
                        // An event notification counts as a child only when its object class
                        // resolves to Queue; otherwise it reaches the switch and gets 0.
                        var parentType = SqlObjectUtil.GetObjectTypeByScriptingClass(sqlObject.ObjectClass);
                        if (parentType == global::SelsaRen.Common.ExtendedPropertyEditor.ObjectType.Queue)
                        {
                            return 2;
                        }
                    }

                    if (type == global::SelsaRen.Common.ExtendedPropertyEditor.ObjectType.Trigger)
                    {
                        var parentType = SqlObjectUtil.GetObjectTypeByScriptingClass(sqlObject.ObjectClass);
                        if (parentType == global::SelsaRen.Common.ExtendedPropertyEditor.ObjectType.Table ||
                            parentType == global::SelsaRen.Common.ExtendedPropertyEditor.ObjectType.View)
                        {
                            return 2;
                        }
                    }

                    // Reached for every resolved type not already returned as a child; only the
                    // listed kinds are level 1.
                    switch (type)
                    {
                        case global::SelsaRen.Common.ExtendedPropertyEditor.ObjectType.View:
                        case global::SelsaRen.Common.ExtendedPropertyEditor.ObjectType.Table:
                        case global::SelsaRen.Common.ExtendedPropertyEditor.ObjectType.Default:
                        case global::SelsaRen.Common.ExtendedPropertyEditor.ObjectType.Rule:
                        case global::SelsaRen.Common.ExtendedPropertyEditor.ObjectType.Function:
                        case SelsaRen.Common.ExtendedPropertyEditor.ObjectType.Procedure:
                        case global::SelsaRen.Common.ExtendedPropertyEditor.ObjectType.Queue:
                        case global::SelsaRen.Common.ExtendedPropertyEditor.ObjectType.Service:
                        case global::SelsaRen.Common.ExtendedPropertyEditor.ObjectType.Sequence:
                        {
                            return 1;
                        }
                        default:
                        {
                            return 0;
                        }
                    }
                }
                catch (Exception)
                {
                    // ignor
                }

                return 0;
            }
        }
        public SqlObject SqlObject { get => sqlObject; }
        public string Description
        {
            get => description;
            set => description = value;
        }
        public string DescriptionOnCreate
        {
            get => descriptionOnCreate;
            set => descriptionOnCreate = value;
        }
        public bool Modified
        {
            get => modified;
            set => modified = value;
        }
        public string Category { get => category; }
        public string LastUpdate { get => lastUpdate; }
        public DbItem ParentDbItem { get => parentDbItem; }
        public List<DbItem> DbItems { get => dbItems; }
        private readonly SqlObject sqlObject;
        private string description;
        private readonly string lastUpdate;
        private readonly string category;

        private readonly DbItem parentDbItem;
        /// <summary>
        /// Created empty at construction, so DbItems is never null; this class never adds items to
        /// it.
        /// </summary>
        private readonly List<DbItem> dbItems = new List<DbItem>();
        private string descriptionOnCreate;
        private bool modified;

        /// <summary>
        /// Root item: the name comes from obj.Name and ParentDbItem stays null.
        /// </summary>
        public DbItem(SqlObject obj, string objectType, string owner, string description, string category, string lastUpdate)
        {
            sqlObject = obj;
            name = obj.Name;
            this.objectType = objectType;
            this.owner = owner;
            Description = description;
            // Keeps the description passed in, so it stays as the starting value even after
            // Description is set again.
            descriptionOnCreate = Description;
            this.category = category;
            this.lastUpdate = lastUpdate;
        }

        /// <summary>
        /// Child item: the name is passed separately and the parent is recorded, but this item is
        /// not added to parent.DbItems.
        /// </summary>
        public DbItem(DbItem parent, SqlObject obj, string name, string objectType, string owner, string description, string category, string lastUpdate)
        {
            sqlObject = obj;
            parentDbItem = parent;
            this.name = name;
            this.objectType = objectType;
            this.owner = owner;
            Description = description;
            descriptionOnCreate = Description;
            this.category = category;
            this.lastUpdate = lastUpdate;
        }

        /// <summary>
        /// Ranks categories as Tables 1, Views 2, Programmability 3, Security 4 and Other 5. Any
        /// other text gives 6, including null or a different case such as "tables".
        /// </summary>
        public int SortValue
        {
            get
            {
                if (Category == "Tables") return 1;

                if (Category == "Views") return 2;

                if (Category == "Programmability") return 3;

                if (Category == "Security") return 4;

                if (Category == "Other") return 5;

                return 6;
            }
        }
    }
}
