/*
 * Gives typed access over CollectionBase's untyped storage for documentable SQL objects. Derived
 * collections supply the documenting, reload and metadata members, while this class adds typed
 * indexers, a typed enumerator and Add.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using SelsaRen.Common.Logging;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Controls.Classes;

namespace SelsaRen.Common.Documenter.Classes.Objects
{
    public abstract class BaseCollection<TBaseObject>: CollectionBase,IBaseCollection where TBaseObject : SqlObject
    {
        #region Public abstract methods
        public abstract void Documenting(DocOptions options, DocFiles files, StatusReporting status, ChmToc toc, ChmIndex index, Glossary glossary);
        #endregion
        #region Properties
        public abstract string DocumentingString
        {
            get;
        }
        public abstract string ReloadingString
        {
            get;
        }
        public abstract void ReloadList(MsSQL.Db.MsSQLConnection db, SelectionCollection objects);
        public abstract void ReloadMetadata(MsSQL.Db.MsSQLConnection db, ObjectSelection objects, StatusReporting status);
        public abstract SqlVersion StartCompatibility
        {
            get;
        }
        public abstract ObjectType Type
        {
            get;
        }
        public TBaseObject this[int index]
        {
            get
            {
                return (TBaseObject)List[index];
            }
        }

        /// <summary>
        /// Matches Name using ordinal comparison that ignores case. Returns the first match, or
        /// null when nothing matches or the list is empty.
        /// </summary>
        public TBaseObject this[string name]
        {
            get
            {
                foreach (TBaseObject m in List)
                {
                    if (String.Compare(m.Name, name, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        return m;
                    }
                }
                return null;
            }
        }
        #endregion

        /// <summary>
        /// The items, typed.
        /// </summary>
        public new System.Collections.Generic.IEnumerator<TBaseObject> GetEnumerator()
        {
            // Hides CollectionBase's non-generic enumerator, so foreach over this type yields
            // TBaseObject items taken from List.
            foreach (TBaseObject item in List)
                yield return item;
        }

        #region Public methods
        /// <summary>
        /// Returns the index at which List.Add placed the item.
        /// </summary>
        public int Add(TBaseObject value)
        {
            return List.Add(value);
        }
        #endregion
    }
}
