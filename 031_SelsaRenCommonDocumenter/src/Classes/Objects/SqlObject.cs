using SelsaRen.Common.Documenter.Classes.Options;
using System;


namespace SelsaRen.Common.Documenter.Classes.Objects
{
    /// <summary>
    /// Class represents documented obejct
    /// </summary>
    public abstract class SqlObject: IComparable
    {
        /// <summary>
        /// Checks if object needs to be documented
        /// </summary>
        public abstract bool Analyzable { get; }

        /// <summary>
        /// Checks if object is checked
        /// </summary>
        public abstract bool Checked { get; set; }

        /// <summary>
        /// Gets database name
        /// </summary>
        public abstract string Database { get; }

        /// <summary>
        /// Checks if object is system
        /// </summary>
        public abstract bool IsSystem { get; }

        /// <summary>
        /// Gets object name.
        /// </summary>
        public abstract string Name { get; }

        /// <summary>
        /// Gets owner name
        /// </summary>
        public abstract string Owner { get; }

        /// <summary>
        /// Gets object page name.
        /// </summary>
        public abstract string PageName { get; }

        /// <summary>
        /// Gets server name
        /// </summary>
        public abstract string Server { get; }

        /// <summary>
        /// Gets object type.
        /// </summary>
        public abstract ObjectType Type { get; }

        /// <summary>
        /// Provides base for all object's path conversion.
        /// Dictionary object collection uses that key.
        /// </summary>
        public virtual string Key
        {
            // The key joins type, owner and name with dots, so for a type whose owner is empty it
            // holds two adjacent dots; selection lookups must build the same string to find the
            // object.
            get { return Type + "." + Owner + "." + Name; }
        }
        /// <summary>
        /// Starts empty and is only read here; a derived class is expected to assign it, since
        /// option lookups are keyed by it.
        /// </summary>
        protected string m_dictKey = string.Empty;
        public DbSnapshots.DatabaseOrigin DbOrigin { get; protected set; }

        /// <summary>
        /// Gets object document path
        /// </summary>
        public string Path { get { return GetRefer(false); } }

        /// <summary>
        /// Gets object document URL
        /// </summary>
        public string Url { get { return GetRefer(true); } }

        /// <summary>
        /// Gets options dictionary key
        /// </summary>
        public string DictKey
        {
            get { return m_dictKey; }
        }

        /// <summary>
        /// Compares object names
        /// </summary>
        /// <param name="obj">object to compare with</param>
        /// <returns>-1 left smaller</returns>
        public int CompareTo(object obj)
        {
            // Assumes the argument is a SqlObject; any other type throws an InvalidCastException,
            // and a null argument throws when Name is read. Ordering follows the current culture,
            // so it can differ between machines.
            return string.Compare(Name, ((SqlObject)obj).Name, StringComparison.CurrentCulture);
        }

        /// <summary>
        /// Gets object analyzable flag
        /// </summary>
        /// <param name="objects">object selection</param>
        /// <param name="obj">object we need a flag for</param>
        /// <returns>result</returns>
        public static bool GetAnalyzable(ObjectSelection objects, SqlObject obj)
        {
            // Search property lists are matched by type name with spaces removed, two dots and the
            // name, using an empty owner, rather than by Key, so their selection entry never
            // carries an owner.
            if (obj.Type == ObjectType.SearchPropertyList)
            {
                string searchPropertyListKey = SqlObjectUtil.GetObjectTypeString(ObjectType.SearchPropertyList).Replace(" ", string.Empty) + ".." + obj.Name;
                return GetAnalyzable(objects, new ObjectIdent(searchPropertyListKey, obj.Name, string.Empty), obj.Type);
            }
            else
            {
                return GetAnalyzable(objects, new ObjectIdent(obj.Key, obj.Name, obj.Owner), obj.Type);
            }
        }

        /// <summary>
        /// Gets object analyzable flag
        /// </summary>
        /// <param name="objects">object selection</param>
        /// <param name="indent">indent of object we need a flag for</param>
        /// <param name="type">type of object we need a flag for</param>
        /// <returns>result</returns>
        public static bool GetAnalyzable(ObjectSelection objects, ObjectIdent indent, ObjectType type)
        {
            bool result = false;
            // An unknown type or a type not marked analyzable always yields false, whatever
            // TreatAsExclude says.
            if (objects.ObjectsByType.ContainsKey(type) && objects.IsAnalyzableType[type])
            {
                // When the type is not select-all, the per-object flag decides; TreatAsExclude
                // inverts the meaning, so a listed and set object is excluded and every other
                // object is included.
                if (!objects.IsSelectAllType[type]) //don't get items in database tables etc.
                {
                    if (objects.ObjectsByType[type].Objects.ContainsKey(indent) && objects.ObjectsByType[type].Objects[indent])
                    {
                        result = !objects.TreatAsExclude;
                    }
                    else
                    {
                        result = objects.TreatAsExclude;
                    }
                }
                else //all objects of this type
                {
                    // Select-all short-circuits the per-object lookup and returns true even if the
                    // object is absent from the list.
                    return true;
                }
            }
            return result;
        }

        /// <summary>
        /// Gets object checked flag
        /// </summary>
        /// <param name="objects">object selection</param>
        /// <param name="obj">object we need a flag for</param>
        /// <returns>result</returns>
        public static bool GetChecked(ObjectSelection objects, SqlObject obj)
        {
            bool result = false;
            if (objects.ObjectsByType.ContainsKey(obj.Type) && objects.IsAnalyzableType[obj.Type])
            {
                ObjectIdent indent = new ObjectIdent(obj.Key, obj.Name, obj.Owner);
                // With select-all set, an object that is not in the list counts as checked.
                result = objects.IsObjectSelected(obj.Type, indent);
            }
            return result;
        }

        /// <summary>
        /// Get safe delimiter
        /// </summary>
        /// <param name="isUrl">specifies whether Url or not</param>
        /// <returns>delimiter</returns>
        public static char GetDelimiter(bool isUrl)
        {
            if (isUrl)
            {
                return '/';
            }
            // Paths use the Windows separator; URLs use the forward slash.
            return '\\';
        }

        /// <summary>
        /// Gets object reference page
        /// </summary>
        /// <param name="isUrl">get URL or path</param>
        /// <returns></returns>
        public virtual string GetRefer(bool isUrl)
        {
            return GetRefer(isUrl, ".htm");
        }

        /// <summary>
        /// Gets object reference page
        /// </summary>
        /// <param name="isUrl">get URL or path</param>
        /// <param name="suffix">object suffix</param>
        /// <returns></returns>
        public virtual string GetRefer(bool isUrl, string suffix)
        {
            char delim = GetDelimiter(isUrl);

            var sb = new System.Text.StringBuilder(string.Empty);
            sb.Append(SqlObjectUtil.GetDirectory(SourceType.DbEngine));
            sb.Append(delim);
            // Server and database segments are added only when their encoded names are non-empty,
            // so server-level objects, whose Database is empty, get a path one level shorter.
            if (!string.IsNullOrEmpty(DocFiles.EncodeFileName(Server)))
            {
                sb.Append(DocFiles.EncodeFileName(Server));
                sb.Append(delim);
            }
            if (!string.IsNullOrEmpty(DocFiles.EncodeFileName(Database)))
            {
                sb.Append(DocFiles.EncodeFileName(Database));
                sb.Append(delim);
            }
            sb.Append(SqlObjectUtil.GetDirectory(Type));
            sb.Append(delim);
            // Example: with server S, database D and page name P, the URL reads
            // engine-dir/S/D/type-dir/P.htm.
            sb.Append(DocFiles.EncodeFileName(PageName));
            sb.Append(suffix);
            return sb.ToString();
        }

        /// <summary>
        /// Sets object checked flag.
        /// </summary>
        /// <param name="objects">object selection</param>
        /// <param name="obj">object we need a flag for</param>
        /// <param name="isChecked">flag to set</param>
        public static void SetChecked(ObjectSelection objects, SqlObject obj, bool isChecked)
        {
            // Unknown objects are ignored silently; this never adds a new entry to the selection.
            if (objects.ObjectsByType.ContainsKey(obj.Type))
            {
                ObjectIdent indent = new ObjectIdent(obj.Key, obj.Name, obj.Owner);
                if (objects.ObjectsByType[obj.Type].Objects.ContainsKey(indent))
                {
                    objects.ObjectsByType[obj.Type].Objects[indent] = isChecked;
                }
            }
        }

        /// <summary>
        /// Documents object
        /// </summary>
        /// <param name="options"></param>
        /// <param name="files"></param>
        /// <param name="index"></param>
        /// <param name="glossary"></param>
        public abstract void Documenting(DocOptions options, DocFiles files, ChmIndex index, Glossary glossary);
    }
}
