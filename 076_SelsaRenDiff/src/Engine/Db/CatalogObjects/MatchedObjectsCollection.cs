/*
 * Holds matched objects of one object class in a list sorted by a string key. The key is built
 * from class, owner and name, or from both sides' owners and names. Items carry two flags,
 * checked-for-comparison and checked-for-synchronize, which the counting and selection members
 * read and set. Reload fills the collection once through the OnReload handler. Compare then runs
 * each selected item's comparison and copies compared items into the Compared collection.
 * Synchronize writes each item's script to the before and after writers. The selection can be
 * saved with CheckedAsXml, restored with UpdateSelection, or narrowed with Include and Exclude
 * patterns.
 */
#undef _TRACE
using System;
using System.Collections;
using System.Xml;
using System.Text;
using System.Globalization;
using System.IO;
using SelsaRen.Diff.Engine.Db.CatalogObjects;
using SelsaRen.Diff.Properties;
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Common;

namespace SelsaRen.Diff.Engine.Db.CatalogObjects
{
    /// <summary>
    /// MatchedObjects.
    /// </summary>
    public class MatchedObjectsCollection : IMatchedObjectsCollection, ICollection, IEnumerable
    {
        /// <summary>
        /// Caption.
        /// </summary>
        string caption = "";

        /// <summary>
        /// CheckAllBeforeCompare.
        /// </summary>
        private bool checkAllBeforeCompare = true;

        /// <summary>
        /// Used to build keys for owner/name lookups, and written into saved selections as its
        /// numeric value.
        /// </summary>
        private SqlObjClass objectClass;

        /// <summary>
        /// Compare adds every compared item here, so this must be assigned before Compare runs
        /// whenever any item can be compared.
        /// </summary>
        private IMatchedObjectsCollection compared;

        /// <summary>
        /// Objects.
        /// </summary>
        protected SortedList objects;

        /// <summary>
        /// Reloaded.
        /// </summary>
        protected bool reloaded = false;

        /// <summary>
        /// Current project.
        /// </summary>
        private CoreProject currentProject;

        /// <summary>
        /// MathcedObjectsCollection.
        /// </summary>      
        public MatchedObjectsCollection()
        {
            // The list is a SortedList keyed by the collection key, so every enumeration, counting
            // pass and default Synchronize follows key sort order.
            objects = new SortedList();
        }

        /// <summary>
        /// MathcedObjectsCollection
        /// </summary>
        /// <param name="caption">caption</param>
        internal MatchedObjectsCollection(string caption)
        {
            objects = new SortedList();
            this.caption = caption;
        }

        #region Properties
        /// <summary>
        /// Loaded.
        /// </summary>
        public bool Loaded
        {
            get
            {
                // True only after the OnReload handler has reported success once.
                return reloaded;
            }
        }

        /// <summary>
        /// CurrentProject.
        /// </summary>
        public CoreProject CurrentProject
        {
            get
            {
                return currentProject;
            }
            set
            {
                currentProject = value;
            }
        }

        /// <summary>
        /// OnReload event.
        /// </summary>
        internal event DelegateOnReloadDictionary OnReload;

        /// <summary>
        /// OnCheckCancel event.
        /// </summary>
        internal event DelegateOnCollectionCheckCancel OnCheckCancel;

        /// <summary>
        /// CheckCancel.
        /// </summary>
        void CheckCancel()
        {
            // Called before each item in Compare. The return value is ignored, so a handler can
            // stop the loop only by throwing.
            if( null != OnCheckCancel)
                OnCheckCancel();
        }

        /// <summary>
        /// OnCanCompareObjectevent.
        /// </summary>
        internal event DelegateCanCompareObject CanCompareObject;

        /// <summary>
        /// CanCompare.
        /// </summary>
        /// <param name="obj">obj.</param>
        /// <returns>true or false.</returns>
        private bool CanCompare(IMatchedObject obj)
        {
            // With no handler attached, every object may be compared.
            return (CanCompareObject == null ? true : CanCompareObject(obj));
        }
                
        /// <summary>
        /// Compared.
        /// </summary>
        public virtual IMatchedObjectsCollection Compared
        {
            get
            {
                return compared;
            }
            set
            {
                compared = value;
            }
        }

        /// <summary>
        /// ObjectClass.
        /// </summary>
        public SqlObjClass ObjectClass
        {
            get
            {
                return this.objectClass;
            }
            set
            {
                objectClass = value;
            }
        }
        
        /// <summary>
        /// Caption.
        /// </summary>
        public string Caption
        {
            get
            {
                return caption;
            }
            set
            {
                caption = value;
            }
        }
        
        /// <summary>
        /// Reload.
        /// </summary>
        /// <returns>true or false.</returns>
        public bool Reload()
        {            
            // After one successful reload, later calls do nothing. With no handler the method
            // returns true, but reloaded stays false, so Loaded keeps reporting false.
            if(reloaded)
                return true;
            if(OnReload != null)
            {
                AppLog.Info(string.Format(CultureInfo.InvariantCulture, strings.ReloadingStarted, Caption));

                // If the handler returns false, so does this method, and reloaded stays false so
                // that the next call tries again.
                if(OnReload(objectClass))
                {
                    reloaded = true;
                    AppLog.Info(string.Format(CultureInfo.InvariantCulture, strings.ListReloaded, Caption));
                    return true;
                }
                return false;
            }
            return true;
        }
        
        /// <summary>
        /// Reload.
        /// </summary>
        /// <param name="forceRefresh">If refresh mus be forced.</param>
        /// <param name="ignoreLoadingScriptFolder">ignoreLoadingScriptFolder.</param>
        /// <returns>true or flase.</returns>
        public bool Reload(bool forceRefresh, bool ignoreLoadingScriptFolder)
        {
            return Reload();
        }

        /// <summary>
        /// Start to Compare.
        /// </summary>
        /// <returns>true or false.</returns>
        public bool Compare()
        {
            foreach(IMatchedObject obj in this)
            {
                CheckCancel();
                // CompareAll is true by default, so every item is compared until Include, Exclude
                // or the setter turns it off.
                if(obj.CheckedForComparison || CompareAll)
                {
                    if(CanCompare(obj))
                    {
                        obj.Compare();
                        // Checking the CollectionKey keeps an item from being added to Compared
                        // twice across repeated Compare runs.
                        if( obj.Compared && !Compared.Contains(obj.CollectionKey))
                            Compared.Add(obj);
                    }
                }
            }
            return true;
        }
        
        /// <summary>
        ///  Synchronize.
        /// </summary>
        /// <returns>true or false.</returns>
        public bool Synchronize(StreamWriter before, StreamWriter after)
        {
            foreach(object obj in this)
                ((IMatchedObject)obj).Synchronize(before, after);

            return true;
        }

        /// <summary>
        /// Synchronize.
        /// </summary>
        /// <returns>true or false.</returns>
        public bool Synchronize(StreamWriter before, StreamWriter after, bool useSequenceOrder)
        {
            // Items are re-sorted by SequenceOrder. SortedList.Add throws on a duplicate key, so
            // two items with the same SequenceOrder make this overload fail before anything is
            // written. The keys are read back as long below.
            SortedList forSort = new SortedList(this.Count);
            
             foreach(IMatchedObject obj in this)
                forSort.Add(obj.SequenceOrder, obj);

            foreach(long key in forSort.Keys)
            {
                IMatchedObject obj = forSort[key] as IMatchedObject;
                obj.Synchronize(before, after);
            }

            forSort.Clear();
            return true;
        }

        /// <summary>
        /// BuildCollectionKey.
        /// </summary>
        /// <param name="type">type.</param>
        /// <param name="owner">owner.</param>
        /// <param name="name">name.</param>
        /// <returns>key value.</returns>
        public static string BuildCollectionKey(string type, string owner, string name)
        {
            // An empty or null owner is written as "NULL". Example: type "Table", owner "" and
            // name "Orders" give "Table.NULL.Orders". An empty name throws.
            if (string.IsNullOrEmpty(name))
                throw new DiffApplicationException(strings.CollectionItemNeedToHaveName);

            return  string.Format(CultureInfo.InvariantCulture, "{0}.{1}.{2}", 
                                    type, 
                                    (owner != null && owner.Length > 0) ? owner : "NULL",
                                    name);
        }

        /// <summary>
        /// CollectionKey.
        /// </summary>
        /// <param name="type">type.</param>
        /// <param name="ownerMaster">ownerMaster.</param>
        /// <param name="nameMaster">nameMaster.</param>
        /// <param name="ownerTarget">ownerTarget.</param>
        /// <param name="nameTarget">nameTarget.</param>
        /// <returns>string.</returns>
        public static string BuildCollectionKey(string type, string ownerMaster, string nameMaster, string ownerTarget, string nameTarget)
        {
            // No "NULL" substitution happens here, so an empty owner leaves an empty segment.
            // Example: ("Table","dbo","A","dbo","B") gives "Table.dbo.A.dbo.B".
            return string.Format(CultureInfo.InvariantCulture, "{0}.{1}.{2}.{3}.{4}", type, ownerMaster, nameMaster, ownerTarget, nameTarget);
        }

        /// <summary>
        /// CollectionCollectionKey.
        /// </summary>
        /// <param name="objectClass">objectClass.</param>
        /// <param name="owner">owner.</param>
        /// <param name="name">name.</param>
        /// <returns>string.</returns>
        public static string BuildCollectionKey(SqlObjClass objectClass, string owner, string name)
        {
            if (string.IsNullOrEmpty(name))
                throw new DiffApplicationException(strings.CollectionItemNeedToHaveName);

            // Formatting an enum with {0} writes its name, so this produces the same key as the
            // string overload given objectClass.ToString(). UpdateSelection relies on this when it
            // looks items up.
            return  string.Format(CultureInfo.InvariantCulture, "{0}.{1}.{2}", 
                objectClass, 
                (owner != null && owner.Length > 0) ? owner : "NULL",
                name);
        }

        /// <summary>
        /// BuildCollectionKey.
        /// </summary>
        /// <param name="objectClass">objectClass.</param>
        /// <param name="ownerMaster">ownerMaster.</param>
        /// <param name="nameMaster">nameMaster.</param>
        /// <param name="ownerTarget">ownerTarget.</param>
        /// <param name="nameTarget">nameTarget.</param>
        /// <returns>string.</returns>
        public static string BuildCollectionKey(SqlObjClass objectClass, string ownerMaster, string nameMaster, string ownerTarget, string nameTarget)
        {
            return string.Format(CultureInfo.InvariantCulture, "{0}.{1}.{2}.{3}.{4}", 
                objectClass, ownerMaster, nameMaster, ownerTarget, nameTarget);
        }


        /// <summary>
        /// ResetCheckedForComparison.
        /// </summary>
        /// <returns>true or false.</returns>
        public bool ResetCheckedForComparison()
        {
            foreach(object obj in this)
                ((IMatchedObject)obj).CheckedForComparison = false;
            return true;
        }
        
        /// <summary>
        /// SetOnChecked.
        /// </summary>
        internal void SetOnChecked()
        {
            foreach(object obj in this)
                ((IMatchedObject)obj).CheckedForComparison = true;
        }
        
        /// <summary>
        /// Count CheckedForSynchronize.
        /// </summary>
        public int CountCheckedForSynchronize
        {
            get
            {
                int n = 0;
                foreach(IMatchedObject obj in this)
                {
                    // Counts checked items that are not Equal, whether or not they have been
                    // compared.
                    if(obj.CheckedForSynchronize && !obj.Equal)
                        n++;
                }
                return n;
            }
        }

        /// <summary>
        /// CountCheckedForComparison.
        /// </summary>
        public int CountCheckedForComparison
        {
            get
            {
                int n = 0;
                foreach(object obj in this)
                {
                    if(((IMatchedObject)obj).CheckedForComparison)
                        n++;
                }
                return n;
            }
        }
        
        /// <summary>
        /// CountCheckedAndDiffer.
        /// </summary>
        public int CountCheckedAndDiffer
        {
            get
            {
                int n = 0;
                foreach(IMatchedObject obj in this)
                {
                    if(obj.Compared && obj.CheckedForComparison)
                    {
                        // Items present on only one side count as differing together with items
                        // that differ on both sides.
                        if(obj.OneSide || obj.Different)
                            n++;
                    }
                }
                return n;
            }
        }

        /// <summary>
        /// CountDiffer.
        /// </summary>
        public int CountDiffer
        {
            get
            {
                int n = 0;
                foreach(IMatchedObject obj in this)
                {
                    if(obj.Compared)
                    {
                        if(obj.OneSide || obj.Different)
                            n++;
                    }
                }
                return n;
            }
        }

        /// <summary>
        /// CountNotEqual.
        /// </summary>
        public int CountNotEqual
        {
            get
            {
                int n = 0;
                foreach(IMatchedObject obj in this)
                {
                    // Unlike CountDiffer, one-sided items are left out; only pairs present on both
                    // sides are counted.
                    if(obj.Compared && obj.InBoth && obj.Different)
                        n++;
                }
                return n;
            }
        }

        /// <summary>
        /// CountEqual.
        /// </summary>
        public int CountEqual
        {
            get
            {
                int n = 0;
                foreach(IMatchedObject obj in this)
                {
                    if(obj.Compared && obj.InBoth && obj.Equal)
                        n++;
                }
                return n;
            }
        }

        /// <summary>
        /// CountMasterOnly.
        /// </summary>
        public int CountMasterOnly
        {
            get
            {
                int n = 0;
                foreach(object obj in this)
                {
                    if(((IMatchedObject)obj).InMasterOnly)
                        n++;
                }
                return n;
            }
        }

        /// <summary>
        /// CountTargetOnly.
        /// </summary>
        public int CountTargetOnly
        {
            get
            {
                int n = 0;
                foreach(object obj in this)
                {
                    if(((IMatchedObject)obj).InTargetOnly)
                        n++;
                }
                return n;
            }
        }

        /// <summary>
        /// HasSomeObjectsToCompare.
        /// </summary>
        public bool HasObjectsToCompare
        {
            get
            {
                // CompareAll makes this true even for an empty collection.
                if(CompareAll)
                    return true;
                foreach(object obj in this)
                {
                    if(((IMatchedObject)obj).CheckedForComparison)
                        return true;
                }
                return false;
            }
        }

        /// <summary>
        /// HasObjectsToSynchronize.
        /// </summary>
        public bool HasObjectsToSynchronize
        {
            get
            {
                foreach(IMatchedObject obj in this)
                {
                    if(obj.CheckedForSynchronize && obj.Compared)
                    {
                        if(!obj.Equal)
                            return true;
                    }
                }
                return false;
            }
        }
        
        /// <summary>
        /// SetCheck.
        /// </summary>
        /// <param name="check">check.</param>
        /// <returns>true or false.</returns>
        public bool SetCheck(bool check)
        {
            foreach(object obj in this)
                ((IMatchedObject)obj).CheckedForComparison = check;
            return true;
        }

        /// <summary>
        /// SetCheckForSynchronize.
        /// </summary>
        /// <param name="check">check.</param>
        /// <returns>true or false.</returns>
        public bool SetCheckForSynchronize(bool check)
        {
            foreach(IMatchedObject obj in this)
            {
                // Only compared items that are not equal change their sync flag; all other items
                // keep their current value.
                if(obj.Compared && !obj.Equal)
                    obj.CheckedForSynchronize = check;
            }
            return true;
        }
        
        /// <summary>
        /// SetCheck.
        /// </summary>
        /// <param name="owner">owner.</param>
        /// <param name="name">name.</param>
        /// <param name="check">check.</param>
        /// <returns>true or false.</returns>
        public bool SetCheck(string owner, string name, bool check)
        {
            bool result = false;
            // With an object class set and the key present, the item is found directly. Here an
            // empty name makes BuildCollectionKey throw.
            if(this.ObjectClass != default(SqlObjClass) && Contains(owner, name))
            {
                IMatchedObject obj = this[BuildCollectionKey(this.ObjectClass, owner, name)];
                if(obj != null)
                {
                    obj.CheckedForComparison = check;
                    result = true;
                }
            }
            else
            {
                // Otherwise every item is scanned. An empty owner matches any owner, so owner ""
                // with name "Orders" flags every item named Orders. The result is true if at least
                // one item matched.
                foreach(IMatchedObject obj in this)
                {
                    if(owner.Length > 0)
                    {
                        if(obj.Owner != owner)
                            continue;
                    }
                    if(obj.Name == name)
                    {
                        obj.CheckedForComparison = check;
                        result = true;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// CompareAll.
        /// </summary>
        public bool CompareAll
        {
            get
            {
                return checkAllBeforeCompare;
            }
            set
            {
                checkAllBeforeCompare = value;
            }
        }

        /// <summary>
        /// Update By Xml.
        /// </summary>
        /// <param name="checkedAsXml">checkedAsXml.</param>
        public void UpdateSelection(string checkedAsXml, bool ignoreNewObjects)
        {
            // A null or empty selection leaves all flags unchanged.
            if(string.IsNullOrEmpty(checkedAsXml))
                return;

            try
            {
                XmlDocument selection = new XmlDocument();
                // With no resolver, external resources referenced by the XML are not fetched while
                // loading.
                selection.XmlResolver = null;
                selection.LoadXml(checkedAsXml);

                bool selectionExists = false;
                // The path is relative to the document node, so it matches only a root element
                // named ObjectsSelection. That is the shape CheckedAsXml writes.
                XmlNodeList selections = selection.SelectNodes("./ObjectsSelection");
                foreach(XmlElement selectionNode in selections)
                {
                    selectionExists = true;
                    string type = "";
                    if(selectionNode.HasAttribute("Type"))
                        type = selectionNode.GetAttribute("Type");

                    // The Type attribute must equal either the Caption or the numeric ObjectClass
                    // value. Blocks that match neither are skipped without error.
                    if(CheckType(type))
                    {
                        // With ignoreNewObjects, all items are cleared first, so items missing
                        // from the saved selection end up unchecked. Without it, all items start
                        // checked, and listed items can switch themselves off with Compare="0".
                        if (ignoreNewObjects)
                        {
                            ResetCheckedForComparison();
                        }
                        else
                        {
                            // 	Set check for Comparison on all collection items and later will set true for all detected from selected
                            SetOnChecked();
                        }

                        XmlNodeList objects = selectionNode.SelectNodes("object");
                        foreach(XmlElement obj in objects)
                        {						
                            string key = "";
                            IMatchedObject item = null;
                    
                            string checkOwner, checkName;
                            SqlObjClass checkType;

                            // Calulate key as name of item
                            if(obj.HasAttribute("Name"))
                            {                                
                                checkOwner = obj.HasAttribute("Owner") ? obj.GetAttribute("Owner") : "";
                                checkName = obj.HasAttribute("Name") ? obj.GetAttribute("Name") : "";
                                checkType = this.ObjectClass;
                                // The single-side key is tried first. If no item has it, the
                                // five-part key with the same owner and name on both sides is
                                // used.
                                key = BuildCollectionKey(checkType.ToString(), checkOwner, checkName);
                                item = this[key];
                                if(item == null)
                                {
						            checkType = this.ObjectClass;
						            key = BuildCollectionKey(checkType.ToString(), checkOwner, checkName, checkOwner, checkName);
                                }
                            }
                            // This is necessary for Alters
                            if(obj.HasAttribute("Name1") && obj.HasAttribute("Name2"))
                            {						
                                // When Name1 and Name2 are both present, the key is replaced by
                                // the two-sided key. An item already found by Name is kept,
                                // however.
                                string checkOwner1 = obj.HasAttribute("Owner1") ? obj.GetAttribute("Owner1") : "";
                                string checkName1 = obj.HasAttribute("Name1") ? obj.GetAttribute("Name1") : "";
						
                                string checkOwner2 = obj.HasAttribute("Owner2") ? obj.GetAttribute("Owner2") : "";
                                string checkName2 = obj.HasAttribute("Name2") ? obj.GetAttribute("Name2") : "";
						
					            checkType = this.ObjectClass;
					            key = BuildCollectionKey(checkType.ToString(), checkOwner1, checkName1, checkOwner2, checkName2);
                            }

                            // Only the last key built is looked up, and only when no item was
                            // found by name.
                            if(item == null)
                                item = this[key];

                            // If item exst, ste it in collection and set on compare true
                            if(item != null)
                            {
                                // Both flags default to true. If the attribute is present, only
                                // the value "1" keeps a flag true; any other value turns it off.
                                item.CheckedForComparison = true;
                                item.CheckedForSynchronize = true;
                                if(obj.HasAttribute("Compare"))
                                    item.CheckedForComparison = obj.GetAttribute("Compare") == "1";
                                if(obj.HasAttribute("Sync"))
                                    item.CheckedForSynchronize = obj.GetAttribute("Sync") == "1";

                                // The item reads any further attributes it needs from its own
                                // element.
                                item.XmlSpecificsProcessor(obj);
                            }
                        }	
                    }
                }

                // XML that parses but has no ObjectsSelection root is treated as an unreadable
                // selection.
                if(selectionExists == false)
                    throw new DiffApplicationException(strings.CouldNotReadSelectionProfile);
            }
            catch
            {
                // Finaly throw a exception
                throw new DiffApplicationException(strings.CouldNotReadSelectionProfile);
            }
        }
        
        /// <summary>
        /// CheckedAsXml.
        /// </summary>
        public virtual string CheckedAsXml
        {
            get
            {				
                StringBuilder returnVal = new StringBuilder();			
                // Type is written as the numeric ObjectClass value, which CheckType accepts when
                // the selection is read back.
                returnVal.AppendFormat(CultureInfo.InvariantCulture, "\t<ObjectsSelection Type=\"{0}\">\r\n", (ulong)ObjectClass);
                foreach(IChecked obj in this)
                    returnVal.AppendFormat(CultureInfo.InvariantCulture, "\t\t{0}\r\n", obj.CheckedAsXml);
                returnVal.Append("\t</ObjectsSelection>\r\n");
                return returnVal.ToString();
            }
        }

        /// <summary>
        /// CheckType.
        /// </summary>
        /// <param name="type">type.</param>
        /// <returns>true or false.</returns>
        private bool CheckType(string type)
        {               
            if(type == this.Caption)
                return true;
            
            // Example: an ObjectClass whose underlying value is 4 matches only the Type text "4",
            // not the enum name.
            if(type == string.Format(CultureInfo.InvariantCulture, "{0}", (ulong)this.ObjectClass))
                return true;

            return false;
        }

        #endregion
        
        #region IDictionary Members
        /// <summary>
        /// Contains.
        /// </summary>
        /// <param name="key">key.</param>
        /// <returns>true or false.</returns>
        public bool Contains(string key)
        {
            return objects.Contains(key);
        }

        /// <summary>
        /// Contains.
        /// </summary>
        /// <param name="type">Type name.</param>
        /// <param name="owner">Owner name.</param>
        /// <param name="name">Name.</param>
        /// <returns>true or false.</returns>
        public bool Contains(string type, string owner, string name)
        {
            return Contains(BuildCollectionKey(type, owner, name));
        }

        /// <summary>
        /// Contains.
        /// </summary>
        /// <param name="owner">Owner name.</param>
        /// <param name="name">Name.</param>
        /// <returns>true or false.</returns>
        public bool Contains(string owner, string name)
        {
            return Contains(BuildCollectionKey(this.ObjectClass, owner, name));
        }

        /// <summary>
        /// Add.
        /// </summary>
        /// <param name="obj">object.</param>
        /// <returns>true or false.</returns>
        public bool Add(IMatchedObject obj)
        {
            // A duplicate key leaves the existing item in place and returns false.
            bool returnVal = !Contains(obj.CollectionKey);
            if(returnVal)
            {
                objects.Add(obj.CollectionKey, obj);
            }
            return returnVal;
        }

        /// <summary>
        /// Remove.
        /// </summary>
        /// <param name="key">key.</param>
        /// <returns>true or false.</returns>
        public bool Remove(string key)
        {
            bool returnVal = Contains(key);
            if(returnVal)
            {
                objects.Remove(key);
            }
            return returnVal;
        }

        /// <summary>
        /// Key.
        /// </summary>
        public IMatchedObject this[string key]
        {
            get
            {
                IMatchedObject returnVal;
                if(Contains(key))
                    returnVal = objects[key] as IMatchedObject;
                else
                    returnVal = null;
                return returnVal;
            }
            set
            {
                // When the key is missing, Add stores the value under its own CollectionKey, which
                // may differ from the key passed in.
                if(Contains(key))
                    objects[key] = value;
                else
                    Add(value);
            }
        }

        /// <summary>
        /// Key.
        /// </summary>
        public IMatchedObject this[int key]
        {
            get
            {
                // The index refers to the sorted key list, so it follows key order rather than
                // insertion order. An out-of-range index throws from the key list.
                object indexKey = GetKeyByIndex(key);
                if(this.objects.Contains(indexKey))
                {
                    return this.objects[indexKey] as IMatchedObject;
                }
                return null;
            }
            set
            {				
                // When the index does not resolve to a stored key, the value is added under its
                // own CollectionKey.
                object indexKey = GetKeyByIndex(key);
                if(this.objects.Contains(indexKey))
                {
                    objects[indexKey] = value;
                }
                else
                    Add(value);
            }
        }

        /// <summary>
        /// GetKeyByIndex.
        /// </summary>
        /// <param name="index">index.</param>
        /// <returns>object.</returns>
        private object GetKeyByIndex(int index)
        {
            IList retVal = objects.GetKeyList();
            if(retVal != null)
                return retVal[index];
            return null;
        }

        /// <summary>
        /// AsIDictionary.
        /// </summary>
        public IDictionary AsIDictionary
        {
            get
            {
                // The internal SortedList is returned as is, so changes made through it change
                // this collection directly.
                return objects;
            }
        }
        
        #endregion
        
        #region ICollection Members

        /// <summary>
        /// AsICollection.
        /// </summary>
        public ICollection AsICollection
        {
            get
            {
                return this;
            }
        }

        /// <summary>
        /// Clear.
        /// </summary>
        public void Clear()
        {
            objects.Clear();
        }

        /// <summary>
        /// CopyTo.
        /// </summary>
        /// <param name="array">array.</param>
        /// <param name="index">index.</param>
        public void CopyTo(Array array, int index)
        {
            objects.CopyTo(array, index);
        }

        /// <summary>
        /// Count.
        /// </summary>
        public int Count
        {
            get
            {
                return objects.Count;
            }
        }

        /// <summary>
        /// SyncRoot.
        /// </summary>
        public object SyncRoot
        {
            get
            {
                return objects.SyncRoot;
            }
        }

        /// <summary>
        /// IsSynchronized.
        /// </summary>
        public bool IsSynchronized
        {
            get
            {
                return objects.IsSynchronized;
            }
        }
        #endregion
        
        #region IEnumerable Members

        /// <summary>
        /// GetEnumerator.
        /// </summary>
        /// <returns>IEnumerator.</returns>
        public IEnumerator GetEnumerator()
        {
            // Enumerates the stored items in key order. Adding or removing items during the
            // enumeration makes the enumerator throw.
            return objects.Values.GetEnumerator();
        }
        #endregion

        #region IncludeExclude
        /// <summary>
        /// Include.
        /// </summary>
        /// <param name="regExps">regExps.</param>
        public void Include(string[] regExps)
        {
            IncludeExclude(regExps, true);
        }
        
        /// <summary>
        /// Exlude.
        /// </summary>
        /// <param name="regExps">regExps.</param>
        public void Exclude(string[] regExps)
        {
            IncludeExclude(regExps, false);
        }
        
        /// <summary>
        /// IncludeExclude.
        /// </summary>
        /// <param name="regExps">regular expressions.</param>
        /// <param name="include">true or false.</param>
        private void IncludeExclude(string[] regExps, bool include)
        {
            // Any include or exclude turns CompareAll off, so from then on only the per-item flags
            // decide what Compare runs.
            this.CompareAll = false;
            // An empty pattern list applies include or exclude to every item.
            if(regExps.Length == 0)
            {
                foreach(IMatchedObject obj in this)
                {
                    if(obj.CheckedForComparison != include)
                        obj.CheckedForComparison = include;
                }
                return;
            }
            for(int i = 0;i < regExps.Length; i++)
            {
                // Each pattern is tested against item names; items already in the wanted state are
                // skipped. Example: Include(["^Ord"]) checks Orders and OrderLines and leaves
                // other items as they were.
                RegExFinder find = new RegExFinder(regExps[i], false);
                foreach(IMatchedObject obj in this)
                {
                    if(obj.CheckedForComparison != include)
                    {
                        if(find.HasMatches(obj.Name))
                            obj.CheckedForComparison = include;
                    }
                }
            }
        }
        #endregion
    }
}
