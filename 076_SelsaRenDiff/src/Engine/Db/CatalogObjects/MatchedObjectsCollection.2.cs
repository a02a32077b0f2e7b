/*
 * Holds matched database objects of one object class in a SortedList keyed by a collection key of
 * the form type.owner.name or type.ownerMaster.nameMaster.ownerTarget.nameTarget, and enumerates
 * them in key order. Callers fill it through Add or the indexers, may Reload it through the
 * OnReload handler, then run Compare, which compares the selected objects and copies those that
 * report Compared into the Compared collection. The CheckedForComparison and CheckedForSynchronize
 * flags on each object decide what is compared and synchronized. They are set in bulk, by owner
 * and name, by regular expressions, or from an XML selection profile that CheckedAsXml writes and
 * UpdateSelection reads back. Synchronize then asks each object to write its script to the before
 * and after streams.
 */
using System;
using System.IO;

using System.Xml;
using System.Text;
using System.Globalization;

using System.Collections;
using SelsaRen.Diff.Common;
using SelsaRen.Common.MsSQL;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Diff.Engine.Db.CatalogObjects
{
    public class MatchedObjectsCollection : IMatchedObjectsCollection, ICollection, IEnumerable
    {
        /// <summary>
        /// Values are IMatchedObject instances keyed by their CollectionKey, and the list's default
        /// comparer fixes the order in which every loop in this class visits them.
        /// </summary>
        protected SortedList objects;
        /// <summary>
        /// Reload sets this only after the OnReload handler reports success, and Loaded reports it.
        /// </summary>
        protected bool reloaded = false;

        public string Caption { get; set; } = "";

        /// <summary>
        /// While true, Compare and HasObjectsToCompare treat every object as selected. Include and
        /// Exclude clear it, after which only CheckedForComparison decides.
        /// </summary>
        public bool CompareAll { get; set; } = true;

        public MatchedObjectsCollection() :
            base()
        {
            objects = new SortedList();
        }

        internal MatchedObjectsCollection(string caption) :
            this()
        {
            Caption = caption;
        }

        /// <summary>
        /// Receives each object that reports Compared after Compare, so it must be assigned before
        /// Compare reaches such an object.
        /// </summary>
        public virtual IMatchedObjectsCollection Compared { get; set; }

        public CoreProject CurrentProject { get; set; }

        /// <summary>
        /// ICollection Interface Implementation
        /// </summary>
        public void CopyTo(Array array, int index)
        {
            objects.CopyTo(array, index);
        }

        public int Count
        {
            get
            {
                return objects.Count;
            }
        }

        public bool IsSynchronized
        {
            get
            {
                return objects.IsSynchronized;
            }
        }

        public object SyncRoot
        {
            get
            {
                return objects.SyncRoot;
            }
        }

        /// <summary>
        /// Yields values rather than keys, in key order, which is why the foreach loops below can
        /// cast each item to IMatchedObject.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return objects.Values.GetEnumerator();
        }

        /// <summary>
        /// Files the object under its own CollectionKey. A duplicate key leaves the existing object
        /// in place and returns false.
        /// </summary>
        public bool Add(IMatchedObject obj)
        {
            if (!Contains(obj.CollectionKey))
            {
                objects.Add(obj.CollectionKey, obj);
                return true;
            }
            else
                return false;
        }

        public ICollection AsICollection
        {
            get
            {
                return this;
            }
        }

        /// <summary>
        /// Returns the inner SortedList itself, so writes through it go straight to the list
        /// without passing through Add.
        /// </summary>
        public IDictionary AsIDictionary
        {
            get
            {
                return objects;
            }
        }

        /// <summary>
        /// Writes an ObjectsSelection element whose Type is the numeric ObjectClass, plus one line
        /// for each object holding that object's own CheckedAsXml. CheckType accepts this Type when
        /// the profile is read back.
        /// </summary>
        public virtual string CheckedAsXml
        {
            get
            {
                StringBuilder sb = new StringBuilder();

                sb.AppendFormat(CultureInfo.InvariantCulture, "\t<ObjectsSelection Type=\"{0}\">\r\n",
                    (ulong)ObjectClass);

                // The cast requires every stored object to implement IChecked.
                foreach (IChecked obj in this)
                {
                    sb.AppendFormat(CultureInfo.InvariantCulture, "\t\t{0}\r\n", obj.CheckedAsXml);
                }

                sb.Append("\t</ObjectsSelection>\r\n");

                return sb.ToString();
            }
        }

        public void Clear()
        {
            objects.Clear();
        }

        /// <summary>
        /// Invokes the OnCheckCancel handler, if any, before each object. An object is compared
        /// when it is checked or CompareAll is set, and only if CanCompareObject allows it. The
        /// method returns true whatever the outcome.
        /// </summary>
        public bool Compare()
        {
            foreach (IMatchedObject obj in this)
            {
                CheckCancel();

                if (obj.CheckedForComparison || CompareAll)
                {
                    if (CanCompare(obj))
                    {
                        obj.Compare();
                        // Only objects that report Compared are copied, and the Contains check
                        // stops a repeated Compare from adding the same key twice.
                        if (obj.Compared && !Compared.Contains(obj.CollectionKey))
                            Compared.Add(obj);
                    }
                }
            }

            return true;
        }

        public bool Contains(string key)
        {
            return objects.Contains(key);
        }

        /// <summary>
        /// Both overloads build the three-part key, so an empty or null name throws from
        /// BuildCollectionKey instead of returning false.
        /// </summary>
        public bool Contains(string type, string owner, string name)
        {
            return Contains(BuildCollectionKey(type, owner, name));
        }

        public bool Contains(string owner, string name)
        {
            return Contains(BuildCollectionKey(ObjectClass, owner, name));
        }

        /// <summary>
        /// Counts objects that were compared, are checked, and either exist on one side only or
        /// differ. CountDiffer below applies the same test without the checked condition.
        /// </summary>
        public int CountCheckedAndDiffer
        {
            get
            {
                int i = 0;
                foreach (IMatchedObject obj in this)
                {
                    if (obj.Compared && obj.CheckedForComparison)
                    {
                        if (obj.OneSide || obj.Different) i++;
                    }
                }
                return i;
            }
        }

        public int CountCheckedForComparison
        {
            get
            {
                int i = 0;
                foreach (IMatchedObject obj in this)
                {
                    if (obj.CheckedForComparison)
                        i++;
                }
                return i;
            }
        }

        public int CountCheckedForSynchronize
        {
            get
            {
                int i = 0;
                foreach (IMatchedObject obj in this)
                {
                    if (obj.Compared && obj.CheckedForSynchronize && !obj.Equal)
                        i++;
                }
                return i;
            }
        }

        public int CountDiffer
        {
            get
            {
                int i = 0;
                foreach (IMatchedObject obj in this)
                {
                    if (obj.Compared)
                    {
                        if (obj.OneSide || obj.Different) i++;
                    }
                }
                return i;
            }
        }

        /// <summary>
        /// Unlike CountDiffer, CountEqual and CountNotEqual count only objects present on both
        /// sides.
        /// </summary>
        public int CountEqual
        {
            get
            {
                int i = 0;
                foreach (IMatchedObject obj in this)
                {
                    if (obj.Compared && obj.InBoth && obj.Equal)
                        i++;
                }
                return i;
            }
        }

        public int CountMasterOnly
        {
            get
            {
                int i = 0;
                foreach (IMatchedObject obj in this)
                {
                    if (obj.InMasterOnly)
                        i++;
                }
                return i;
            }
        }

        public int CountNotEqual
        {
            get
            {
                int i = 0;
                foreach (IMatchedObject obj in this)
                {
                    if (obj.Compared && obj.InBoth && obj.Different)
                        i++;
                }
                return i;
            }
        }

        public int CountTargetOnly
        {
            get
            {
                int i = 0;
                foreach (IMatchedObject obj in this)
                {
                    if (obj.InTargetOnly)
                        i++;
                }
                return i;
            }
        }

        public void Exclude(string[] regExps)
        {
            IncludeExclude(regExps, false);
        }

        /// <summary>
        /// With CompareAll set this returns true even for an empty collection.
        /// </summary>
        public bool HasObjectsToCompare
        {
            get
            {
                if (CompareAll)
                    return true;

                foreach (IMatchedObject obj in this)
                {
                    if (obj.CheckedForComparison)
                        return true;
                }
                return false;
            }
        }

        public bool HasObjectsToSynchronize
        {
            get
            {
                foreach (IMatchedObject obj in this)
                {
                    if (obj.CheckedForSynchronize && obj.Compared && !obj.Equal)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        public void Include(string[] regExps)
        {
            IncludeExclude(regExps, true);
        }

        /// <summary>
        /// The getter returns null for an unknown key. The setter replaces the value under an
        /// existing key without checking the new object's CollectionKey. For a new key it calls
        /// Add, which files the object under its own CollectionKey rather than under the given key.
        /// </summary>
        public IMatchedObject this[string key]
        {
            get
            {
                if (Contains(key))
                    return objects[key] as IMatchedObject;
                else
                    return null;
            }
            set
            {
                if (Contains(key))
                {
                    objects[key] = value;
                }
                else
                    Add(value);
            }
        }

        /// <summary>
        /// Positions follow sorted key order, so index 0 is the smallest key. An index outside
        /// 0..Count-1 makes the key list throw ArgumentOutOfRangeException.
        /// </summary>
        public IMatchedObject this[int key]
        {
            get
            {
                object keyVal = GetKeyByIndex(key);
                if (objects.Contains(keyVal))
                    return objects[keyVal] as IMatchedObject;
                else
                    return null;
            }
            set
            {
                object keyVal = GetKeyByIndex(key);
                if (objects.Contains(keyVal))
                    objects[keyVal] = value;
                else
                    Add(value);
            }
        }

        public bool Loaded
        {
            get
            {
                return reloaded;
            }
        }

        public SqlObjClass ObjectClass { get; set; }

        /// <summary>
        /// With no OnReload handler this returns true without setting reloaded, so Loaded stays
        /// false. A handler that returns false leaves reloaded false, and the next call tries
        /// again. After a success, every later call returns true at once.
        /// </summary>
        public bool Reload()
        {
            if (reloaded)
                return true;

            if (OnReload != null)
            {
                AppLog.Info(String.Format(CultureInfo.InvariantCulture, SelsaRen.Diff.Properties.strings.ReloadingStarted,
                    Caption));
                if (OnReload(ObjectClass))
                {
                    reloaded = true;
                    AppLog.Info(String.Format(CultureInfo.InvariantCulture, SelsaRen.Diff.Properties.strings.ListReloaded,
                        Caption));
                    return true;
                }
                else
                    return false;
            }
            else
                return true;
        }

        public bool Reload(bool forceRefresh, bool ignoreLoadingScriptFolder)
        {
            return Reload();
        }

        public bool Remove(string key)
        {
            if (Contains(key))
            {
                objects.Remove(key);
                return true;
            }
            else
                return false;
        }

        public bool ResetCheckedForComparison()
        {
            foreach (IMatchedObject obj in this)
                obj.CheckedForComparison = false;

            return true;
        }

        public bool SetCheck(bool check)
        {
            foreach (IMatchedObject obj in this)
                obj.CheckedForComparison = check;

            return true;
        }

        /// <summary>
        /// When ObjectClass is set and the three-part key exists, exactly that object is updated.
        /// Otherwise every object is scanned: an empty owner matches any owner, the name must match
        /// exactly, and every match is set. A non-None ObjectClass with an empty name throws from
        /// BuildCollectionKey. The result says whether any object was set.
        /// </summary>
        public bool SetCheck(string owner, string name, bool check)
        {
            bool ret = false;
            if ((ObjectClass != SqlObjClass.None) && Contains(owner, name))
            {
                IMatchedObject obj = this[BuildCollectionKey(ObjectClass, owner, name)];
                if (obj != null)
                {
                    obj.CheckedForComparison = check;
                    ret = true;
                }
            }
            else
            {
                foreach (IMatchedObject m in this)
                {
                    if ((owner.Length > 0) && (m.Owner != owner))
                        continue;

                    if (m.Name == name)
                    {
                        m.CheckedForComparison = check;
                        ret = true;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Only compared objects that are not Equal get the new value; equal or uncompared objects
        /// keep theirs.
        /// </summary>
        public bool SetCheckForSynchronize(bool check)
        {
            foreach (IMatchedObject obj in this)
            {
                if (obj.Compared && !obj.Equal)
                {
                    obj.CheckedForSynchronize = check;
                }
            }
            return true;
        }

        public bool Synchronize(StreamWriter before, StreamWriter after)
        {
            foreach (IMatchedObject obj in this)
                obj.Synchronize(before, after);

            return true;
        }

        /// <summary>
        /// Runs objects in ascending SequenceOrder rather than key order. Two objects with the same
        /// SequenceOrder make SortedList.Add throw ArgumentException.
        /// </summary>
        public bool Synchronize(StreamWriter before, StreamWriter after, bool useSequenceOrder)
        {
            SortedList list = new SortedList(Count);
            foreach (IMatchedObject obj in this)
                list.Add(obj.SequenceOrder, obj);

            foreach (long key in list.Keys)
                (list[key] as IMatchedObject).Synchronize(before, after);

            list.Clear();
            return true;
        }

        /// <summary>
        /// Decode selection profile
        /// </summary>
        /// <param name="checkedAsXml"></param>
        /// <param name="ignoreNewObjects">If it is set to true
        /// new objects (not on both sides) will be removed</param>
        /// <param name="bitwise">Flag with the object type we want to sync leave empty if we want to SkipAll</param>
        public void UpdateSelection(string checkedAsXml, bool ignoreNewObjects, long bitwise = 0)
        {
            // A null or empty profile leaves every flag unchanged.
            if (string.IsNullOrEmpty(checkedAsXml))
                return;

            try
            {
                XmlDocument xml = new XmlDocument();
                // A null resolver keeps LoadXml from fetching external DTDs or entities that the
                // profile refers to.
                xml.XmlResolver = null;
                xml.LoadXml(checkedAsXml);
                bool bValid = false;
                // The path is relative to the document node, so it matches only a root element
                // named ObjectsSelection. Without one, bValid stays false and the method throws.
                foreach (XmlElement nodeParent
                    in xml.SelectNodes("./ObjectsSelection"))
                {
                    bValid = true;
                    string type = "";
                    if (nodeParent.HasAttribute("Type"))
                        type = nodeParent.GetAttribute("Type");
                    // An element whose Type is neither Caption nor the numeric ObjectClass is
                    // skipped with no flags touched.
                    if (CheckType(type))
                    {
                        // Resetting first means only objects listed in the profile end up checked.
                        // Otherwise every object starts checked, and the profile can only uncheck
                        // objects through Compare attributes.
                        if (ignoreNewObjects)
                            ResetCheckedForComparison();
                        else
                            SetOnChecked();
                        // bitwise sets CheckedForSynchronize by object class before the entries
                        // are read. A matching entry then sets the flag true again unless its Sync
                        // attribute says otherwise.
                        if (bitwise > 0)
                            ApplyCheckedForSync(bitwise);

                        foreach (XmlElement obj in nodeParent.SelectNodes("object"))
                        {
                            string coll_key = "";
                            IMatchedObject kObj = null;

                            // A single-name entry is first tried as type.owner.name. If no object
                            // has that key, the five-part key with owner and name repeated is kept
                            // for the lookup below. For class name X, owner "" and name "T" give
                            // "X.NULL.T" first, then "X..T..T".
                            if (obj.HasAttribute("Name"))
                            {
                                string owner = obj.HasAttribute("Owner") ? obj.GetAttribute("Owner") : "";
                                string name = obj.HasAttribute("Name") ? obj.GetAttribute("Name") : "";
                                coll_key = BuildCollectionKey(ObjectClass.ToString(), owner,
                                    name);
                                kObj = this[coll_key];
                                if (kObj == null)
                                    coll_key = BuildCollectionKey(ObjectClass.ToString(), owner,
                                    name, owner, name);
                                // Last two statements we need just in case that under flag None but
                                // with name1 and name2 flags we have Column, Index or ForeignKey flag
                            }
                            // When Name1 and Name2 are present, the five-part pair key replaces
                            // coll_key. An object already found by Name is kept, and a key that
                            // matches nothing gives null, so the entry is ignored.
                            if (obj.HasAttribute("Name1") && obj.HasAttribute("Name2"))
                            {
                                string ownerMaster = obj.HasAttribute("Owner1") ? obj.GetAttribute("Owner1") : "";
                                string nameMaster = obj.HasAttribute("Name1") ? obj.GetAttribute("Name1") : "";
                                string ownerTarget = obj.HasAttribute("Owner2") ? obj.GetAttribute("Owner2") : "";
                                string nameTarget = obj.HasAttribute("Name2") ? obj.GetAttribute("Name2") : "";
                                coll_key = BuildCollectionKey(ObjectClass.ToString(), ownerMaster,
                                    nameMaster, ownerTarget, nameTarget);
                            }

                            if (kObj == null)
                                kObj = this[coll_key];
                            if (kObj != null)
                            {
                                // Listing an object selects it for both comparison and
                                // synchronization unless its Compare or Sync attribute overrides
                                // that. Any value other than "1" means false.
                                kObj.CheckedForComparison = true;
                                kObj.CheckedForSynchronize = true;

                                if (obj.HasAttribute("Compare"))
                                    kObj.CheckedForComparison = obj.GetAttribute("Compare") == "1" ? true : false;
                                if (obj.HasAttribute("Sync"))
                                    kObj.CheckedForSynchronize = obj.GetAttribute("Sync") == "1" ? true : false;
                                kObj.XmlSpecificsProcessor(obj);
                            }
                        }
                    }
                }
                if (!bValid)
                    throw new DiffApplicationException(
                        SelsaRen.Diff.Properties.strings.CouldNotReadSelectionProfile);
            }
            catch
            {
                // Every failure in the try block, whether malformed XML, a missing root or the
                // throw above, surfaces as a DiffApplicationException with the same message. Flags
                // changed before the failure stay changed.
                throw new DiffApplicationException(
                    SelsaRen.Diff.Properties.strings.CouldNotReadSelectionProfile);
            }

        }

        /// <summary>
        /// An empty owner becomes NULL, so empty and null owners share a key: type "Table", owner
        /// "" and name "T" give "Table.NULL.T". A null or empty name throws.
        /// </summary>
        public static string BuildCollectionKey(string type, string owner, string name)
        {
            if ((name != null) && (name.Length > 0))
                return string.Format(CultureInfo.InvariantCulture, "{0}.{1}.{2}", type,
                    (owner != null) && (owner.Length > 0) ? owner : "NULL", name);
            else
                throw new DiffApplicationException(
                    SelsaRen.Diff.Properties.strings.CollectionItemNeedToHaveName);
        }

        /// <summary>
        /// The five-part form does no NULL substitution, so empty owners stay empty, as in
        /// "Table..T..T".
        /// </summary>
        public static string BuildCollectionKey(string type, string ownerMaster, string nameMaster,
            string ownerTarget, string nameTarget)
        {
            return string.Format(CultureInfo.InvariantCulture, "{0}.{1}.{2}.{3}.{4}", type,
                ownerMaster, nameMaster, ownerTarget, nameTarget);
        }

        /// <summary>
        /// Formatting the enum through {0} gives the same text as ObjectClass.ToString(), so keys
        /// built here match those UpdateSelection builds with the string overloads.
        /// </summary>
        public static string BuildCollectionKey(SqlObjClass objectClass, string owner, string name)
        {
            if ((name != null) && (name.Length > 0))
                return string.Format(CultureInfo.InvariantCulture, "{0}.{1}.{2}", objectClass,
                    (owner != null) && (owner.Length > 0) ? owner : "NULL", name);
            else
                throw new DiffApplicationException(
                    SelsaRen.Diff.Properties.strings.CollectionItemNeedToHaveName);
        }

        public static string BuildCollectionKey(SqlObjClass objectClass, string ownerMaster, 
            string nameMaster, string ownerTarget, string nameTarget)
        {
            return string.Format(CultureInfo.InvariantCulture, "{0}.{1}.{2}.{3}.{4}", objectClass,
                ownerMaster, nameMaster, ownerTarget, nameTarget);
        }

        /// <summary>
        /// When no handler is attached, CanCompare lets every object through.
        /// </summary>
        internal event DelegateCanCompareObject CanCompareObject;

        internal event DelegateOnCollectionCheckCancel OnCheckCancel;

        internal event DelegateOnReloadDictionary OnReload;

        internal void SetOnChecked()
        {
            foreach (object obj in this)
                ((IMatchedObject)obj).CheckedForComparison = true;
        }

        private void ApplyCheckedForSync(long bitwise)
        {
            foreach (IMatchedObject i in this)
            {
                // An object gets the sync flag when its class shares any bit with the mask. Class
                // value 4 with mask 6 gives 4 & 6 = 4, so true; with mask 3 it gives 0, so false.
                i.CheckedForSynchronize = ((bitwise & (long)i.ObjectClass) > 0);
            }
        }

        private bool CanCompare(IMatchedObject obj)
        {
            return (CanCompareObject == null) || CanCompareObject(obj);
        }

        private void CheckCancel()
        {
            if (OnCheckCancel != null)
                OnCheckCancel();
        }

        /// <summary>
        /// Accepts a Type attribute equal to Caption or to the decimal text of ObjectClass, which
        /// is the form CheckedAsXml writes.
        /// </summary>
        private bool CheckType(string type)
        {
            if (type == Caption)
                return true;
            if (type == String.Format(CultureInfo.InvariantCulture, "{0}", (ulong)ObjectClass))
                return true;

            return false;
        }

        private object GetKeyByIndex(int index)
        {
            IList list = objects.GetKeyList();
            if (list != null)
                return list[index];
            else
                return null;
        }

        /// <summary>
        /// Clearing CompareAll makes the flags set here decide what Compare visits. An empty
        /// pattern array applies the include value to every object. Otherwise each pattern is
        /// matched against "Schema.Name": matched objects get the include value and unmatched ones
        /// keep theirs, so results add up across patterns and across calls.
        /// </summary>
        private void IncludeExclude(string[] regExps, bool include)
        {
            CompareAll = false;
            if (regExps.Length == 0)
            {
                foreach (IMatchedObject obj in this)
                    if (obj.CheckedForComparison != include)
                        obj.CheckedForComparison = include;
                return;
            }

            for (int i = 0; i < regExps.Length; i++)
            {
                RegExFinder regExp = new RegExFinder(regExps[i], false);
                foreach (IMatchedObject obj in this)
                {
                    // Matching uses Schema, whereas the collection keys and SetCheck use Owner.
                    string name = obj.Schema + "." + obj.Name;
                    if (obj.CheckedForComparison != include && regExp.HasMatches(name))
                        obj.CheckedForComparison = include;
                }
            }
        }
    }
}
