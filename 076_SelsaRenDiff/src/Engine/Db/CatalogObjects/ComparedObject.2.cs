namespace SelsaRen.Diff.Engine.Db.CatalogObjects
{
	using SelsaRen.Common.Scripting;
	using Engine;
	using Engine.Comments;
	using System;
	using System.Globalization;
	using System.IO;
	using System.Xml;
	using SelsaRen.Diff.Common;
	using Helper;
	using Microsoft.Data.SqlClient;
	using Properties;
	using System.Linq;
	using File = System.IO.File;

	/// <summary>
	/// Represents a general base class of the all objects matched by the synchronization framework
	/// </summary>
	public abstract class ComparedObject : IMatchedObject, IChecked, IDiffer
	{
		/// <summary>
		/// Represents if the object is checked in the list of objects for comparison
		/// Used only by GUI
		/// </summary>
		public virtual bool CheckedForComparison { get; set; } = true;

		/// <summary>
		/// Represents if the object is checked in the list of objects for synchronization
		/// Used only by GUI
		/// </summary>
		public virtual bool CheckedForSynchronize { get; set; } = true;

		/// <summary>
		/// Represents if the Object is Filtered
		/// </summary>
		public bool FilterMatched { get; set; } = true;

		/// <summary>
		/// activates for printing 
		/// </summary>
		public bool FilterMatchedPrint { get; set; } = true;
		/// <summary>
		/// Represents whether the objects are compared for the synchronization
		/// </summary>
		private bool compared;
		/// <summary>
		/// Represents whether the two objects are different
		/// </summary>
		protected bool different;
		/// <summary>
		/// Represents the first object from the pair
		/// </summary>
		protected object obj1;
		/// <summary>
		/// Represents the second object from the pair
		/// </summary>
		protected object obj2;
		/// <summary>
		/// Represents the type of all objects
		/// </summary>
		private string objectTypeString;
		/// <summary>
		/// Represents a sequence order of the objects:
		/// 1 - if object is in Source database
		/// 2 - if object is in Destination database
		/// 3 - if object is in both databases
		/// </summary>
		protected ulong sequenceOrder;
		/// <summary>
		/// Represents project that is associated with the object
		/// </summary>
		public readonly CoreProject CurrentProject;
		/// <summary>
		/// Represents the object that the framework considers as the destination object
		/// </summary>
		protected object DestinationObject => CurrentProject.Master2Target ? obj2 : obj1;
		/// <summary>
		/// Retrieves the owner of this object
		/// </summary>
		public string DisplayOwner => !string.IsNullOrEmpty(DisplayOwner1) ? DisplayOwner1 : DisplayOwner2;
		/// <summary>
		/// Retrieves a value indicating if this object is matched and should be counted as a part of synchronization
		/// </summary>
		public virtual bool IncludeInSyncScript
		{
			get
			{
				// The effect is CheckedForSynchronize XOR TreatSyncListAsExclude. With exclude
				// mode on, checked objects are left out. Objects that are not compared are never
				// included.
				return Compared && ((CheckedForSynchronize && !CurrentProject.Options.CommonGeneral.TreatSyncListAsExclude) ||
					(!CheckedForSynchronize && CurrentProject.Options.CommonGeneral.TreatSyncListAsExclude));
			}
		}
		/// <summary>
		/// Retrieves a value indicating whether the objects differ
		/// </summary>
		protected abstract bool DifferInternal
		{
			get;
		}

		/// <summary>
		/// Processes object specific data of an xml element
		/// </summary>
		/// <param name="element">Xml element</param>
		public virtual void XmlSpecificsProcessor(XmlElement element)
		{
		}

		/// <summary>
		/// Retrieves a value indicating if the object is counted as a part of difference
		/// </summary>
		public virtual bool Different
		{
			get
			{
				// Reading the difference before Compare() has run is an error, not a silent false.
				if (!Compared)
				{
					throw new DiffApplicationException(string.Format(
						CultureInfo.InvariantCulture, strings.ObjectsAreNotComparedYet, CollectionKey));
				}

				// Objects present on one side only never count as Different, even after
				// comparison. Equal therefore also stays false for them.
				return InBoth && different;
			}
		}

		/// <summary>
		/// Retrieves a value indicating whether the objects are equal
		/// </summary>
		public bool Equal => InBoth && !Different;

        /// <summary>
        /// Retrieves a value indicating whether the object exists in both catalogues
        /// </summary>
        public virtual bool InBoth => InMaster && InTarget;

        /// <summary>
        /// Retrieves a value indicating whether the object exists in the destination catalogue
        /// </summary>
        public bool InDestination => CurrentProject.Master2Target ? InTarget : InMaster;

        /// <summary>
        /// Retrieves a value indicating whether the object exists only in the destination catalogue
        /// </summary>
        public bool InDestinationOnly => InDestination && !InSource;

        /// <summary>
        /// Retrieves a value indicating whether the object exists in the master catalogue
        /// </summary>
        public virtual bool InMaster => obj1 != null;

        /// <summary>
        /// Retrieves a value indicating whether the object exists only in the master catalogue
        /// </summary>
        public bool InMasterOnly => InMaster && !InTarget;

        /// <summary>
        /// Retrieves a value indicating whether the object exists in the source catalogue
        /// </summary>
        public bool InSource => CurrentProject.Master2Target ? InMaster : InTarget;

        /// <summary>
        /// Retrieves a value indicating whether the object exists only in the source catalogue
        /// </summary>
        public bool InSourceOnly => InSource && !InDestination;

        /// <summary>
        /// Retrieves a value indicating whether the object exists in the target catalogue
        /// </summary>
        public virtual bool InTarget => obj2 != null;

        /// <summary>
        /// Retrieves a value indicating whether the object exists only in the target catalogue
        /// </summary>
        public bool InTargetOnly => InTarget && !InMaster;

        /// <summary>
        /// Retrieves a value indicating whether the object exists only in the one catalogue
        /// </summary>
        public bool OneSide => !InBoth;

        /// <summary>
        /// Represents a master (source) DDL as string
        /// </summary>
        public abstract bool Synchronize(StreamWriter before, StreamWriter after);

        public abstract string MasterDdl { get; }

        /// <summary>
        /// Represents a target (destination) DDL as string
        /// </summary>
        public abstract string TargetDdl { get; }

        /// <summary>
        /// Retrieves the name of this object
        /// </summary>
        public abstract string Name { get; }

        /// <summary>
        /// Retrieves the name of the first object
        /// </summary>
        public abstract string Name1 { get; }

        /// <summary>
        /// Retrieves the name of the second object
        /// </summary>
        public abstract string Name2 { get; }

        /// <summary>
        /// Retrieves the name of the object in destination database
        /// </summary>
        public abstract string NameDestination { get; }

        /// <summary>
        /// Retrieves the name of the object in source database
        /// </summary>
        public abstract string NameSource { get; }

        /// <summary>
        /// Retrieves the owner of this object
        /// </summary>
        public abstract string Owner { get; }

        /// <summary>
        /// Retrieves the owner of the first object
        /// </summary>
        public abstract string Owner1 { get; }

        /// <summary>
        /// Retrieves the owner of the second object
        /// </summary>
        public abstract string Owner2 { get; }

        /// <summary>
        /// Retrieves the owner of the object in destination database
        /// </summary>
        public abstract string OwnerDestination { get; }

        /// <summary>
        /// Retrieves the owner of the object in source database
        /// </summary>
        public abstract string OwnerSource { get; }

        /// <summary>
        /// Retrieves the owning principal of the object if the object has multiple owners, or one of the owner(s) if not
        /// </summary>
        public abstract string OwningPrincipal { get; }

        /// <summary>
        /// Retrieves the qualified name of the first object
        /// </summary>
        public abstract string QualifiedName1 { get; }

        /// <summary>
        /// Retrieves the qualified name of the second object
        /// </summary>
        public abstract string QualifiedName2 { get; }

        /// <summary>
        /// Retrieves the qualified name of the object in destination database
        /// </summary>
        public abstract string QualifiedNameDestination { get; }

        /// <summary>
        /// Retrieves the qualified name of the object in source database
        /// </summary>
        public abstract string QualifiedNameSource { get; }

        /// <summary>
        /// Retrieves database schema to which the object is associated (only for Sql 2005)
        /// </summary>
        public abstract string Schema { get; }

        /// <summary>
        /// Represents a generalized collection key of the objects pair
        /// </summary>
        protected string collectionKey = string.Empty;

        /// <summary>
        /// Object class describes type of table for scripting
        /// </summary>
        protected SqlObjClass objectClass = SqlObjClass.Table;

        /// <summary>
        /// Initializes new instance of the <see cref="ComparedObject"/> class
        /// </summary>
        /// <param name="objMaster">The first object</param>
        /// <param name="objTarget">The second object</param>
        /// <param name="currentProject">Project that is associated with the object</param>
        internal ComparedObject(object objMaster, object objTarget, CoreProject currentProject)
        {
            // obj1 is always the master and obj2 the target. Source and destination are derived
            // from these through Master2Target.
            obj1 = objMaster;
            obj2 = objTarget;
            CurrentProject = currentProject;
        }

        /// <summary>
        /// Represents the object that the framework considers as the source object
        /// </summary>
        protected object SourceObject => CurrentProject.Master2Target ? obj1 : obj2;

        /// <summary>
        /// Retrieves a string representation of the DDL object for use on GUI
        /// </summary>
        /// <param name="owner">Object owner</param>
        /// <param name="name">Name of the object</param>
        /// <returns>String representation of the DDL object for use on GUI</returns>
        public virtual string BuildCollectionKey(string owner, string name)
        {
            return MatchedObjectsCollection.BuildCollectionKey(ObjectClass, owner, name);
        }

        /// <summary>
        /// Retrieves a generalized collection key of the objects pair
        /// </summary>
		public virtual string CollectionKey => collectionKey;

        /// <summary>
        /// Retrieves a string representation of the object indicating whether the object is checked
        /// Used only by GUI
        /// </summary>
        public virtual string CheckedAsXml
        {
            get
            {
                return string.Format(
                    CultureInfo.InvariantCulture, 
                    @"<object Owner=""{0}"" Name=""{1}"" Compare=""{2}"" Sync=""{3}""/>",
                    XmlHelper.XmlEncode(Owner),
                    XmlHelper.XmlEncode(Name), 
                    (CheckedForComparison) ? "1" : "0",
                    (CheckedForSynchronize) ? "1" : "0");
            }
        }

        /// <summary>
        /// Performs the comparison of child objects to this object
        /// </summary>
        public virtual bool Compare()
        {
            // Compare sets compared before reading DifferInternal, so an override of Different
            // called from within sees the object as compared.
            compared = true;
            // The difference is captured once here, so later changes are not reflected until
            // Compare runs again.
            different = DifferInternal;
            return true;
        }

        /// <summary>
        /// Retrieves a value indicating whether the objects are compared for the synchronization
        /// </summary>
        public virtual bool Compared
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
        /// Retrieves an owner of the first database object
        /// </summary>
        public string DisplayOwner1 => !IsSchemaBasedClass() ? null : Owner1;

        /// <summary>
        /// Retrieves an owner of the second database object
        /// </summary>
        public string DisplayOwner2 => !IsSchemaBasedClass() ? null : Owner2;

        /// <summary>
        /// Represents type of table for scripting
        /// </summary>
        public SqlObjClass ObjectClass => objectClass;

        /// <summary>
        /// Retrieves the string representation of the management object type
        /// </summary>
        public string ObjectType
        {
            get
            {
                // The type text is worked out lazily and cached. ObjectClass is assumed not to
                // change after the first read.
                if (objectTypeString == null)
                {
		        // Extended properties get a readable label, and every other class uses its enum
		        // name.
		        if( ObjectClass == SqlObjClass.Unknown )
		        {
			        objectTypeString = "Database extended properties";
				}
		        else
		        {
			        objectTypeString = ObjectClass.ToString();
				}
                }

                return objectTypeString;
            }
        }

        /// <summary>
        /// Retrieves a sequence order of the objects
        /// 1 - if object is in Source database 
        /// 2 - if object is in Destination database 
        /// 3 - if object is in both databases
        /// </summary>
        public virtual ulong SequenceOrder => sequenceOrder;

        /// <summary>
        /// Builds a collection key from the owners and names of both objects
        /// </summary>
        /// <param name="owner1">Owner of the first object</param>
        /// <param name="name1">Name of the first object</param>
        /// <param name="owner2">Owner of the second object</param>
        /// <param name="name2">Name of the second object</param>
        /// <returns>Built Collection Key</returns>
        public virtual string BuildCollectionKey(string owner1, string name1, string owner2, string name2)
        {
            return MatchedObjectsCollection.BuildCollectionKey(ObjectClass, owner1, name1, owner2, name2);
        }

        /// <summary>
        /// Determines whether the object class is schema-based
        /// </summary>
        /// <returns>True if schema-based, false otherwise</returns>
        protected bool IsSchemaBasedClass()
        {
            // Only these classes have an owner schema to show. For all others DisplayOwner1/2 are
            // null, so DisplayOwner is also null.
            switch (ObjectClass)
            {
                case SqlObjClass.Table:
                case SqlObjClass.DataType:
                case SqlObjClass.Procedure:
                case SqlObjClass.View:
                case SqlObjClass.Function:
                case SqlObjClass.Schema:
                case SqlObjClass.Trigger:
                case SqlObjClass.Unknown:
				case SqlObjClass.Sequence:
			case SqlObjClass.ExternalResourcePool:
			{
				    return true;
			    }
            }

            return false;
        }
    }
}
