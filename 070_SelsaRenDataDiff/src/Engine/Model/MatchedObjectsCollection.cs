using SelsaRen.Common.Logging;
using SelsaRen.Common.Scripting;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.XPath;
using RegExFinder = SelsaRen.Diff.Common.RegExFinder;

namespace SelsaRen.DataDiff.Engine.Model
{
	/// <summary>
	/// List of objects mapped between two databases
	/// </summary>
	public class MatchedObjectsCollection : IMatchedObjectsCollection, ICollection
	{
        /// <summary>
        /// Members SortedList
        /// </summary>
        SortedList objects;

        /// <summary>
        /// Caption
        /// </summary>
        public string Caption { get; set; } = "";

        /// <summary>
        /// Collection of unmapped objects for database 1
        /// </summary>
        public List<ISqlObject> UnmappedObjects1 { get; } = new List<ISqlObject>();

        /// <summary>
        /// Collection of unmapped objects for database 2
        /// </summary>
        public List<ISqlObject> UnmappedObjects2 { get; } = new List<ISqlObject>();
        
        /// <summary>
		/// Class Constructor
		/// </summary>
		public MatchedObjectsCollection()
		{
			// Entries live in a SortedList keyed by CollectionKey, so enumeration, the integer
			// indexer and CheckedAsXml output all follow ordinal key order rather than insertion
			// order.
			objects = new System.Collections.SortedList();
		}

		/// <summary>
		/// Class Constructor
		/// </summary>
		internal MatchedObjectsCollection(string caption)
		{
			objects = new System.Collections.SortedList();
			this.Caption = caption;
		}

		/// <summary>
		/// Compared object collection
		/// </summary>
		public virtual IMatchedObjectsCollection Compared { get; set; }

		/// <summary>
		/// Gets and sets current diff project
		/// </summary>
		public ICoreProject CurrentProject { get; set; }

		/// <summary>
		/// Copy To
		/// </summary>
		/// <param name="array">The Array</param>
		/// <param name="index">Int32</param>
		public void CopyTo(Array array, Int32 index)
		{
			this.objects.CopyTo(array, index);
		}

		/// <summary>
		/// Count items in collection
		/// </summary>
		public int Count
		{
			get
			{
				return this.objects.Count;
			}
		}

		/// <summary>
		/// IsSynchronized
		/// </summary>
		public Boolean IsSynchronized
		{
			get
			{
				return this.objects.IsSynchronized;
			}
		}

		/// <summary>
		/// SyncRoot
		/// </summary>
		public Object SyncRoot
		{
			get
			{
				return this.objects.SyncRoot;
			}
		}

		/// <summary>
		/// Enumerator
		/// </summary>
		/// <returns></returns>
		public IEnumerator GetEnumerator()
		{
			return (objects.Values.GetEnumerator());
		}

		/// <summary>
		/// Adds new object
		/// </summary>
		/// <param name="obj">Matched object</param>
		public bool Add(IMatchedObject obj)
		{
			if (!this.Contains(obj.CollectionKey))
			{
				objects.Add(obj.CollectionKey, obj);
				return true;
			}

			return false;
		}

		/// <summary>
		/// Transforms to implementator of ICollection
		/// </summary>
		public ICollection AsICollection
		{
			get
			{
				return this;
			}
		}
		
		/// <summary>
		/// Transforms to implementator of IDictionary
		/// </summary>
		public IDictionary AsIDictionary
		{
			get
			{
				return objects;
			}
		}

		/// <summary>
		/// Gets and sets checked items as xml
		/// </summary>
		public virtual string CheckedAsXml
		{
			get
			{
				StringBuilder result = new StringBuilder();

				// The Type attribute is written as the numeric SqlObjClass value; CheckType
				// accepts either this number or the Caption when the profile is read back.
				result.AppendFormat("\t<ObjectsSelection Type=\"{0}\">\r\n", (ulong)ObjectClass);
				result.AppendFormat("\t\t<UnmappedObjects1>\r\n");
				foreach (ISqlObject sqlObject in UnmappedObjects1)
				{
					result.AppendFormat(CultureInfo.InvariantCulture,
						"\t\t\t<object Owner=\"{0}\" Name=\"{1}\"/>\r\n",
						XmlHelper.XmlEncode(sqlObject.Owner), XmlHelper.XmlEncode(sqlObject.Name));
				}
				result.AppendFormat("\t\t</UnmappedObjects1>\r\n");
				result.AppendFormat("\t\t<UnmappedObjects2>\r\n");
				foreach (ISqlObject sqlObject in UnmappedObjects2)
				{
					result.AppendFormat(CultureInfo.InvariantCulture,
						"\t\t\t<object Owner=\"{0}\" Name=\"{1}\"/>\r\n",
						XmlHelper.XmlEncode(sqlObject.Owner), XmlHelper.XmlEncode(sqlObject.Name));
				}
				result.AppendFormat("\t\t</UnmappedObjects2>\r\n");

				// Each matched object writes its own element, so the shape of the nodes read back
				// by the setter is set by IChecked implementations, not by this class.
				foreach (IChecked item in this)
				{
					result.AppendFormat("\t\t{0}\r\n", item.CheckedAsXml);
				}
				result.Append("\t</ObjectsSelection>\r\n");
				return result.ToString();
			}

			set
			{
				// A null or empty profile leaves every current check state untouched rather than
				// clearing it.
				if (string.IsNullOrEmpty(value))
					return;

				try
				{
					XmlDocument document = new XmlDocument();
					// Resolver is cleared so external entities and DTDs in a profile are not
					// fetched while loading.
					document.XmlResolver = null;
					document.LoadXml(value);
					bool somethingLoaded = false;
					// The path is relative to the document node, so the profile root itself must
					// be ObjectsSelection; a root with any other name loads nothing and ends in
					// the "Could not read" exception below.
					foreach (XmlElement node in document.SelectNodes("./ObjectsSelection"))
					{
						somethingLoaded = true;
						string type = "";
						if (node.HasAttribute("Type"))
						{
							type = node.GetAttribute("Type");
						}

						// Sections whose Type matches neither this collection's Caption nor its
						// numeric class are skipped silently, which lets one profile hold sections
						// for several collections.
						if (CheckType(type))
						{
							foreach (XmlElement checkedNode in node.SelectNodes("object"))
							{
								string key = "";
								IMatchedObject matchedObject = null;
								if (checkedNode.HasAttribute("Name"))
								{
									string owner = checkedNode.HasAttribute("Owner") ? checkedNode.GetAttribute("Owner") : "";
									string name = checkedNode.HasAttribute("Name") ? checkedNode.GetAttribute("Name") : "";
									// The single-name form is tried first as a three-part key; if
									// no such entry exists it falls back to a five-part key with
									// the same owner and name on both sides, e.g. "Table.dbo.T"
									// then "Table.dbo.T.dbo.T".
									key = BuildCollectionKey(ObjectClass.ToString(), owner, name);
									matchedObject = this[key];
									if (matchedObject == null)
										key = BuildCollectionKey(ObjectClass.ToString(), owner, name, owner, name);
								}
								// When Name1 and Name2 are present they override the key built
								// above, but only take effect if the single-name lookup did not
								// already find an object.
								if (checkedNode.HasAttribute("Name1") && checkedNode.HasAttribute("Name2"))
								{
									string ownerMaster = checkedNode.HasAttribute("Owner1") ? checkedNode.GetAttribute("Owner1") : "";
									string nameMaster = checkedNode.HasAttribute("Name1") ? checkedNode.GetAttribute("Name1") : "";
									string ownerTarget = checkedNode.HasAttribute("Owner2") ? checkedNode.GetAttribute("Owner2") : "";
									string nameTarget = checkedNode.HasAttribute("Name2") ? checkedNode.GetAttribute("Name2") : "";
									key = BuildCollectionKey(ObjectClass.ToString(), ownerMaster, nameMaster, ownerTarget, nameTarget);
								}

								if (matchedObject == null)
								{
									matchedObject = this[key];
									// With case ignored, a linear scan replaces the exact lookup;
									// the first key equal ignoring case wins, and this scan also
									// runs when the exact lookup already succeeded.
									if (CurrentProject.Options.DataComparison.IgnoreCaseInDataNames)
									{
										foreach (IMatchedObject iterObj in this)
										{
											if (string.Compare(iterObj.CollectionKey, key, true) == 0)
											{
												matchedObject = iterObj;
												break;
											}
										}
									}
								}

								// Profile entries whose key matches no object in the collection
								// are ignored without error.
								if (matchedObject != null)
								{
									// in case nothing is checked
									matchedObject.CheckedForComparison = true;
									// Both flags default to true so an entry without Compare or
									// Sync attributes still counts as selected.
									matchedObject.CheckedForSynchronize = true;

									if (checkedNode.HasAttribute("Compare"))
										matchedObject.CheckedForComparison = checkedNode.GetAttribute("Compare") == "1";

									if (checkedNode.HasAttribute("Sync"))
										matchedObject.CheckedForSynchronize = checkedNode.GetAttribute("Sync") == "1";

									matchedObject.XmlSpecificsProcessor(checkedNode);

									// Flags are applied again after XmlSpecificsProcessor, so the
									// Compare and Sync attributes win over anything that processor
									// changed.
									if (checkedNode.HasAttribute("Compare"))
										matchedObject.CheckedForComparison = checkedNode.GetAttribute("Compare") == "1";

									if (checkedNode.HasAttribute("Sync"))
										matchedObject.CheckedForSynchronize = checkedNode.GetAttribute("Sync") == "1";
								}

							}
						}
					}

					// A profile that parses but has no ObjectsSelection root is rejected the same
					// way as malformed XML.
					if (!somethingLoaded)
						throw new ApplicationException("Could not read selection profile");
				}
				catch (XmlException)
				{
					throw new ApplicationException("Could not read selection profile");
				}
				catch (XPathException)
				{
					throw new ApplicationException("Could not read selection profile");
				}
			}
		}

		/// <summary>
		/// Clear the collection
		/// </summary>
		public void Clear()
		{
			objects.Clear();
            UnmappedObjects1.Clear();
            UnmappedObjects2.Clear();
        }

		/// <summary>
		/// Compares selected objects
		/// </summary>
		public bool Compare()
		{
			foreach (IMatchedObject obj in this)
			{
				CheckCancel();
				// CompareAll always returns false, so only objects checked for comparison are
				// compared here.
				if (obj.CheckedForComparison || CompareAll)
				{
					if (CanCompare(obj))
					{
						obj.Compare();
						// Objects are added to Compared only once per key, so repeated Compare
						// calls do not duplicate entries; Compared must be set before this runs.
						if (obj.Compared && !Compared.Contains(obj.CollectionKey))
							Compared.Add(obj);
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Gets and Sets flag that indicating does all objects should be compared
		/// </summary>
		public bool CompareAll
		{
			// Fixed at false and the setter discards its value; every selection-driven path here
			// therefore depends solely on the per-object flags.
			get { return false; }
			set { }
		}

		/// <summary>
		/// Checks for specified key exists in collection
		/// </summary>
		/// <param name="key">Key to be checked</param>
		public bool Contains(string key)
		{
			return this.objects.Contains(key);
		}

		/// <summary>
		/// Checks for specified type, schema and name exists in collection
		/// </summary>
		/// <param name="type">Type to be checked</param>
		/// <param name="owner">Owner to be checked</param>
		/// <param name="name">Name to be checked</param>
		public bool Contains(string type, string owner, string name)
		{
			return this.Contains(BuildCollectionKey(type, owner, name));
		}

		/// <summary>
		/// Checks for specified type, schema and name exists in collection
		/// </summary>
		/// <param name="owner">Owner to be checked</param>
		/// <param name="name">Name to be checked</param>
		public bool Contains(string owner, string name)
		{
			return this.Contains(BuildCollectionKey(ObjectClass, owner, name));
		}

		/// <summary>
		/// Counts checked objects which objects doesn't match
		/// </summary>
		public int CountCheckedAndDiffer
		{
			get
			{
				int result = 0;
				foreach (IMatchedObject obj in this)
				{
					if (obj.Compared && obj.CheckedForComparison)
					{
						// An object present in only one database counts as differing even though
						// its rows were never matched.
						if (obj.OneSide || obj.Different)
							result++;
					}
				}
				return result;
			}
		}

		/// <summary>
		/// Counts checked objects for comparison
		/// </summary>
		public int CountCheckedForComparison
		{
			get
			{
				int result = 0;
				foreach (IMatchedObject obj in this)
				{
					if (obj.CheckedForComparison)
						result++;
				}
				return result;
			}
		}

		/// <summary>
		/// Counts checked objects for synchronize
		/// </summary>
		public int CountCheckedForSynchronize
		{
			get
			{
				int result = 0;
				foreach (IMatchedObject obj in this)
				{
					if (obj.CheckedForSynchronize)
						result++;
				}
				return result;
			}
		}

		/// <summary>
		/// Counts objects wich does not match
		/// </summary>
		public int CountDiffer
		{
			get
			{
				int result = 0;
				foreach (IMatchedObject obj in this)
				{
					if (obj.Compared)
					{
						if (obj.OneSide || obj.Different)
							result++;
					}
				}
				return result;
			}
		}

		/// <summary>
		/// Counts objects wich matches
		/// </summary>
		public int CountEqual
		{
			get
			{
				int result = 0;
				foreach (IMatchedObject obj in this)
				{
					if (obj.Compared && obj.InBoth && obj.Equal)
						result++;
				}
				return result;
			}
		}

		/// <summary>
		/// Counts objects wich are in master database only
		/// </summary>
		public int CountMasterOnly
		{
			get
			{
				int result = 0;
				foreach (IMatchedObject obj in this)
				{
					if (obj.InMasterOnly)
						result++;
				}
				return result;
			}
		}

		/// <summary>
		/// Counts objects wich does not match but objects exist in both dbs
		/// </summary>
		public int CountNotEqual
		{
			get
			{
				int result = 0;
				foreach (IMatchedObject obj in this)
				{
					if (obj.Compared && obj.InBoth && obj.Different)
						result++;
				}
				return result;
			}
		}

		/// <summary>
		/// Counts objects wich are in destination database only
		/// </summary>
		public int CountTargetOnly
		{
			get
			{
				int result = 0;
				foreach (IMatchedObject obj in this)
				{
					if (obj.InTargetOnly)
						result++;
				}
				return result;
			}
		}

		/// <summary>
		/// Filters exclude by expression
		/// </summary>
		public void Exclude(string[] regExps)
		{
			IncludeExclude(regExps, false);
		}

		/// <summary>
		/// Property indicating does any object in collection is checked for comparison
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

		/// <summary>
		/// Property indicating does any object in collection is checked for synchronize
		/// </summary>
		public bool HasObjectsToSynchronize
		{
			get
			{
				foreach (IMatchedObject obj in this)
				{
					// Objects already equal or not yet compared are excluded, as a sync script
					// would have nothing to do for them.
					if (obj.CheckedForSynchronize && obj.Compared && !obj.Equal)
						return true;
				}
				return false;
			}
		}

		/// <summary>
		/// Filters include by expression
		/// </summary>
		public void Include(string[] regExps)
		{
			IncludeExclude(regExps, true);
		}

		/// <summary>
		/// Public Matched Object indexer. Gets object by the key
		/// </summary>
		public IMatchedObject this[String key]
		{
			get
			{
				if (this.Contains(key))
					return this.objects[key] as IMatchedObject;

				return null;
			}

			set
			{
				if (this.Contains(key))
					this.objects[key] = value;
				else
					this.Add(value);
			}
		}

		/// <summary>
		/// Public Matched Object indexer. Gets object by the index
		/// </summary>
		public IMatchedObject this[Int32 key]
		{
			get
			{
                // Index is a position in the sorted key list; an index outside 0..Count-1 throws
                // from the key list rather than returning null.
                Object index = this.GetKeyByIndex(key);
                
                if (this.objects.Contains(index))
					return this.objects[index] as IMatchedObject;

				return null;
			}

			set
			{
                Object index = this.GetKeyByIndex(key);

                if (this.objects.Contains(index))
					this.objects[index] = value;
				else
					this.Add(value);
			}
		}

		/// <summary>
		/// Property indicating does a collection is loaded
		/// </summary>
		public bool Loaded { get; private set; }

		/// <summary>
		/// Object class
		/// </summary>
		public SqlObjClass ObjectClass { get; set; }

		/// <summary>
		/// Load a collection
		/// </summary>
		public bool Reload()
		{
			// Once a reload succeeds it is never repeated; nothing here resets Loaded.
			if (this.Loaded)
				return true;

			if (OnReload != null)
			{
				Logger.Info(string.Format(CultureInfo.CurrentCulture, "Reloading {0} started", Caption));
				if (this.OnReload(this.ObjectClass))
				{
					this.Loaded = true;
					Logger.Info(string.Format(CultureInfo.CurrentCulture, "{0} list reloaded", Caption));
					return true;
				}
				else
					return false;
			}
			// With no reload handler attached the collection is reported as loaded without setting
			// Loaded.
			return true;
		}

		/// <summary>
		/// Removes specified item for specified key from the collection
		/// </summary>
		public bool Remove(string key)
		{
			if (Contains(key))
			{
				objects.Remove(key);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Sets checked for comparison to false
		/// </summary>
		public bool ResetCheckedForComparison()
		{
			foreach (IMatchedObject obj in this)
				obj.CheckedForComparison = false;

			return true;
		}

		/// <summary>
		/// Sets check
		/// </summary>
		public bool SetCheck(bool check)
		{
			foreach (IMatchedObject obj in this)
				obj.CheckedForComparison = check;

			return true;
		}

		/// <summary>
		/// Sets check for the specifed object
		/// </summary>
		public bool SetCheck(string owner, string name, bool check)
		{
			bool result = false;
			// The fast keyed lookup is used only when the class is known; otherwise all objects
			// are scanned and an empty owner matches any owner.
			if (this.ObjectClass != SqlObjClass.All && this.Contains(owner, name))
			{
				IMatchedObject obj = this[BuildCollectionKey(this.ObjectClass, owner, name)];
				if (obj != null)
				{
					obj.CheckedForComparison = check;
					result = true;
				}
			}
			else
			{
				foreach (IMatchedObject obj in this)
				{
					if ((owner.Length <= 0 || obj.Owner == owner) && obj.Name == name)
					{
						obj.CheckedForComparison = check;
						result = true;
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Sets checked for syncronize to false
		/// </summary>
		public bool SetCheckForSynchronize(bool check)
		{
			foreach (IMatchedObject obj in this)
			{
				if (obj.Compared && !obj.Equal)
					obj.CheckedForSynchronize = check;
			}
			return true;
		}

		/// <summary>
		/// Synchronize objects between two collections
		/// </summary>
		/// <param name="before">Objects drop script</param>
		/// <param name="after">Object create script</param>
		public bool Synchronize(StreamWriter before, StreamWriter after)
		{
			foreach (IMatchedObject obj in this)
			{
				obj.Synchronize(before, after);
			}
			return true;
		}

		/// <summary>
		/// Synchronize objects between two collections
		/// </summary>
		/// <param name="before">Objects drop script</param>
		/// <param name="after">Object create script</param>
		/// <param name="useSequenceOrder">Use or not sequence order</param>
		public bool Synchronize(StreamWriter before, StreamWriter after, bool useSequenceOrder)
		{
			// SequenceOrder values must be unique; SortedList.Add throws on a duplicate key. The
			// useSequenceOrder argument is not consulted.
			SortedList ordered = new SortedList(this.Count);
			foreach (IMatchedObject obj in this)
				ordered.Add(obj.SequenceOrder, obj);

			foreach (long key in ordered.Keys)
				(ordered[key] as IMatchedObject).Synchronize(before, after);

			ordered.Clear();

			return true;
		}
        
		/// <summary>
		/// Builds collection index/key
		/// </summary>
		public static string BuildCollectionKey(string type, string owner, string name)
		{
            if (name != null && name.Length > 0)
                return String.Format(CultureInfo.InvariantCulture, "{0}.{1}.{2}", type, ((owner != null && owner.Length > 0) ? owner : "NULL"), name);
            
            throw new ApplicationException("Collection item need to have name");
        }

		/// <summary>
		/// Builds collection index/key
		/// </summary>
		public static string BuildCollectionKey(string type, string ownerMaster, string nameMaster, string ownerTarget, string nameTarget)
		{
			// The five-part form keeps empty parts as empty text, so ("Table", "", "A", "", "B")
			// gives "Table..A..B", not NULL.
			return String.Format(CultureInfo.InvariantCulture, "{0}.{1}.{2}.{3}.{4}", type, ownerMaster, nameMaster, ownerTarget, nameTarget);
		}

		/// <summary>
		/// Builds collection index/key
		/// </summary>
		public static string BuildCollectionKey(SqlObjClass objectClass, string owner, string name)
		{
            if (name != null && name.Length > 0)
                return String.Format(CultureInfo.InvariantCulture, "{0}.{1}.{2}", objectClass, ((owner != null && owner.Length > 0) ? owner : "NULL"), name);

            throw new ApplicationException("Collection item need to have name");
        }

		/// <summary>
		/// Builds collection index/key
		/// </summary>
		public static string BuildCollectionKey(SqlObjClass objectClass, string ownerMaster, string nameMaster, string ownerTarget, string nameTarget)
		{
			return String.Format(CultureInfo.InvariantCulture, "{0}.{1}.{2}.{3}.{4}", objectClass, ownerMaster, nameMaster, ownerTarget, nameTarget);
		}

		/// <summary>
		/// Get new objects count addded to the previous DiffProject objects selection 
		/// depending on the Matched object collection type class
		/// </summary>
		public int GetNumberOfNewObjects(Common.DiffProject proj)
		{
			if (this.Count == 0)
				return 0;

			// Starts from the full count and subtracts each profile entry that maps to an existing
			// object; what remains is treated as new since the profile was saved.
			int count = this.Count;
			XmlNode s = proj.GetCheckedAsXmlNode(this.ObjectClass);
			if (s == null)
				return 0;
		
			var objects = s.SelectNodes("./object").OfType<XmlElement>();
			foreach (XmlElement checkedNode in objects)
			{
				string key = "";
				if (checkedNode.HasAttribute("Name"))
				{
					string owner = checkedNode.HasAttribute("Owner") ? checkedNode.GetAttribute("Owner") : "";
					string name = checkedNode.HasAttribute("Name") ? checkedNode.GetAttribute("Name") : "";
					key = BuildCollectionKey(this.ObjectClass, owner, name);
				}
				if (checkedNode.HasAttribute("Name1") && checkedNode.HasAttribute("Name2"))
				{
					string ownerMaster = checkedNode.HasAttribute("Owner1") ? checkedNode.GetAttribute("Owner1") : "";
					string nameMaster = checkedNode.HasAttribute("Name1") ? checkedNode.GetAttribute("Name1") : "";
					string ownerTarget = checkedNode.HasAttribute("Owner2") ? checkedNode.GetAttribute("Owner2") : "";
					string nameTarget = checkedNode.HasAttribute("Name2") ? checkedNode.GetAttribute("Name2") : "";
					key = BuildCollectionKey(this.ObjectClass, ownerMaster, nameMaster, ownerTarget, nameTarget);
				}
				// A profile node with neither Name nor the Name1/Name2 pair leaves the key empty,
				// and the lookup simply finds nothing.
				if (this[key] != null)
					count--;
			}

			return count;
		}

		internal event DelegateCanCompareObject CanCompareObject;
		internal event DelegateOnCollectionCheckCancel OnCheckCancel;
		internal event DelegateOnReloadDictionary OnReload;

        #region Private Methods

        private Boolean CanCompare(IMatchedObject obj)
		{
			if (this.CanCompareObject != null)
				return this.CanCompareObject(obj);

			return true;
		}

		private void CheckCancel()
		{
			if (this.OnCheckCancel != null)
				this.OnCheckCancel();
		}

		/// <summary>
		/// Check for type; type argument could be caption or the numeric value of SqlObjClass
		/// </summary>
		/// <param name="type"></param>
		/// <returns></returns>
		private bool CheckType(string type)
		{
			if (type == this.Caption)
				return true;
			if (type == string.Format(CultureInfo.InvariantCulture, "{0}", (ulong)this.ObjectClass))
				return true;

			return false;
		}
		
        private object GetKeyByIndex(Int32 index)
        {
            IList indexes = this.objects.GetKeyList();

            if (indexes != null)
                return indexes[index];

            return null;
        }
        
		/// <summary>
		/// Include/Exclude items
		/// </summary>
		/// <param name="regExps">List of expressions to process</param>
		/// <param name="include">True - include</param>
		private void IncludeExclude(string[] regExps, bool include)
		{
			this.CompareAll = false;
			for (int i = 0; i < regExps.Length; i++)
			{
				RegExFinder finder = new RegExFinder(regExps[i], false);
				foreach (IMatchedObject obj in this)
				{
					// Patterns are matched against "Schema.Name"; objects already in the requested
					// state are skipped so a later pattern never reverses an earlier one in the
					// same call.
					string name = string.Format("{0}.{1}", obj.Schema, obj.Name);
					if (obj.CheckedForComparison != include)
						if (finder.HasMatches(name))
						{
							obj.CheckedForComparison = include;
							obj.CheckedForSynchronize = include;
						}
				}
			}
		}

        #endregion
    }
}
