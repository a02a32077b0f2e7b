#region Using Directives

using System;
using System.Xml;
using System.Reflection.Emit;
using SelsaRen.Common.Scripting;
using System.Globalization;
using System.Reflection;




#endregion

namespace SelsaRen.DataDiff.Engine.Model
{
	/// <summary>
	/// An abstract base class for Database Object that can be compared. Instances of this 
	/// class are kept in <see cref="MatchedObjectsCollection"/> classes that keep track of the
	/// lists of <see cref="ComparedObject"/> instances for each object type being compared, like 
	/// <see cref="TableCompareClass"/> or <see cref="ViewCompareClass"/>
	/// </summary>
	/// <remarks>
	/// <para>Derived classes implement comparison of a particular database object type.
	/// </para>
	/// <para>
	/// For example, the <see cref="ViewCompareClass"/> derived class implements comparison of Views
	/// and generation of Data Definition Language for altering a View so that tow views
	/// are in sync.
	/// </para>
	/// <para>
	/// Individual <b>ViewCompareClass</b> instances are kept in <see cref="ViewsCollection"/> which is derived class of
	/// <see cref="MatchedObjectsCollection"/>.
	/// </para>
	/// <para>
	/// Similarly, derived <see cref="TableCompareClass"/> class implements comparison of Tables, with 
	/// derived <see cref="TablesCollection"/> class of <b>MatchedObjectsCollection</b>.
	/// </para>
	/// </remarks>
	[System.Reflection.Obfuscation(Exclude=true, ApplyToMembers=false)]
	public abstract class ComparedObject: IMatchedObject, IChecked, IDiffer
	{

		/// <summary>
		/// Initializes an instance of this class
		/// </summary>
		/// <param name="objMaster">Master object</param>
		/// <param name="objTarget">Target object</param>
		/// <param name="currentProject">Current project</param>
		internal ComparedObject(object objMaster, object objTarget, ICoreProject currentProject)
		{
			// Obj1 is the master side and Obj2 the target side. A null object means that side does
			// not have the object, and InMaster and InTarget depend on this.
			Obj1 = objMaster;
			Obj2 = objTarget;
			CurrentProject = currentProject;
		}

		internal readonly ICoreProject CurrentProject;
		private bool compared;
		private bool different;

        /// <summary>
        /// Returns if the passed object is checked for comparison
        /// </summary>
        /// <for>A <see cref="ComparedObject"/> instance that represents a result of comparison between two database objects
        /// such as <see cref="TableCompareClass"/> that compares 2 tables or <see cref="ViewCompareClass"/> that compared 2 views.</for>
        private bool checkedForComparison = true;

        /// <summary>
        /// Returns if object matches with filter
        /// </summary>
        public bool FilterMatched { get; set; } = true;

        /// <summary>
        /// Returns if object matches with filter for printing
        /// </summary>
        public bool FilterMatchedPrint { get; set; } = true;

        /// <summary>
        /// Returns the Object Class
        /// </summary>
        public SqlObjClass ObjectClass { get; set; } = SqlObjClass.Default;

        /// <summary>
        /// Returns if the passed object is checked for synchronization (to be included in the ALTER statements)
        /// </summary>
        /// <remarks>
        /// By default all objects that are compared are checked for synchronization.
        /// </remarks>
        /// <for>A <see cref="ComparedObject"/> instance that represents a result of comparison between two database objects
        /// such as <see cref="TableCompareClass"/> that compares 2 tables or <see cref="ViewCompareClass"/> that compared 2 views.</for>
        private bool checkedForSynchronize = true;

		/// <summary>
		/// Returns the type of object
		/// </summary>
		public string ObjectType
		{
			get
			{
                return ObjectClass.ToString();
			}
		}

        /// <summary>
        /// Gets a value indicating if synchronization inner should include
        /// </summary>
        internal bool CheckedForSynchronizeInner
        {
            get
            {
                // Unlike CheckedForSynchronize, this does not read Different. It reports the
                // stored choice for any compared object, including equal and one-sided ones, and
                // never throws.
                return compared && checkedForSynchronize;
            }
        }

        /// <summary>
        /// Builds object collection key
        /// </summary>
        public virtual string CollectionKey { get; set; } = string.Empty;

		/// <summary>
		/// Generated Data Definition Language for creating/altering the Master object
		/// </summary>
		public abstract string MasterDdl
		{
			get;
		}


        /// <summary>
        /// Gets destination object
        /// </summary>
        protected object DestinationObject
        {
            get
            {
                // With Master2Target the target is the destination; otherwise the master is.
                // SourceObject is always the opposite side.
                if (CurrentProject.Master2Target)
                    return Obj2;
                else
                    return Obj1;
            }
        }


		/// <summary>
		/// Determined if the object was synchronized, and can be 'skipped' from the 
		/// Data Definition Language script.
		/// </summary>
		public virtual bool IncludeInSyncScript
		{
			get
			{
				// This equals Compared && (CheckedForSynchronize != TreatSyncListAsExclude). The
				// exclude flag inverts what a check means. Because CheckedForSynchronize is false
				// for equal and one-sided objects, those are included only when the flag is set.
				return (Compared &&
					((CheckedForSynchronize && !CurrentProject.Options.CommonGeneral.TreatSyncListAsExclude) ||
					(!CheckedForSynchronize && CurrentProject.Options.CommonGeneral.TreatSyncListAsExclude)));
			}
		}

		/// <summary>
		/// Returns an object from the Master database
		/// </summary>
		protected object Obj1 { get; }

        /// <summary>
        /// Returns an object from the Target database
        /// </summary>
		protected object Obj2 { get; }

        /// <summary>
        /// Gets source object
        /// </summary>
        protected object SourceObject
        {
            get
            {
                if (CurrentProject.Master2Target)
                    return Obj1;
                else
                    return Obj2;
            }
        }

        /// <summary>
        /// Gets a value indicating  check for the project. Used when saving
        /// ssync list
        /// </summary>
        /// <value>The check as XML.</value>
        public virtual string CheckedAsXml
        {
            get
            {
                // Owner and Name are XML-escaped, and the two flags are written as "1" or "0".
                // Example: <object Owner="dbo" Name="A&amp;B" Compare="1" Sync="0"/>.
                return string.Format(CultureInfo.InvariantCulture,
                    "<object Owner=\"{0}\" Name=\"{1}\" Compare=\"{2}\" Sync=\"{3}\"/>",
                     XmlHelper.XmlEncode(Owner), XmlHelper.XmlEncode(Name),
                     CheckedForComparison ? "1" : "0",
                     CheckedForSynchronize ? "1" : "0"
                     );
            }
        }

        /// <summary>
		/// Returns if the passed object is checked for comparison
		/// </summary>
		public virtual bool CheckedForComparison
		{
			get
			{
				return checkedForComparison;
			}
			set
			{
				checkedForComparison = value;
			}
		}

		/// <summary>
		/// Returns if the passed object is checked for synchronization (to be included in the ALTER statements)
		/// </summary>
		public virtual bool CheckedForSynchronize
		{
			get
			{
                // Compared is tested first so Different, which throws before comparison, is never
                // reached for an uncompared object.
                return compared && checkedForSynchronize && Different;
			}
			set
			{
				//assign only if was checked for comparison
				if ((checkedForComparison && !CurrentProject.Options.CommonGeneral.TreatListAsExclude) || 
					(!checkedForComparison && CurrentProject.Options.CommonGeneral.TreatListAsExclude))
					checkedForSynchronize = value;
			}
		}

        /// <summary>
        /// Processe XML specifics
        /// </summary>
        public virtual void XmlSpecificsProcessor(XmlElement element)
        {
        }

		/// <summary>
		/// Indicates if the object was different between the Master and the Target database
		/// </summary>
		public virtual bool Different
		{
			get
			{
				// Reading this before Compare() has run, or while Compared is false, throws.
				if (!Compared)
					throw new ApplicationException("Objects are not compared yet");

				// A one-sided object is never Different, even if DifferInternal reported true.
				return InBoth && different;
			}
		}

		/// <summary>
		/// Drilldown property to <see cref="Different"/>, makes sense on matched objects only
		/// </summary>
		public bool Equal
		{
			get
			{
				// For an object on both sides this reads Different, so it throws before
				// comparison. For a one-sided object it returns false without throwing.
				return InBoth && !Different;
			}
		}

		/// <summary>
		/// Returns True of the object exists in both databases
		/// </summary>
		public bool InBoth
		{
			get
			{
				return InMaster && InTarget;
			}
		}

		/// <summary>
		/// Gets a value indicating destination
		/// </summary>
		/// <value>In destination.</value>
		public bool InDestination
		{
			get
			{
				if (!CurrentProject.Master2Target)
					return InMaster;
				else
					return InTarget;
			}
		}

		/// <summary>
		/// Gets a value indicating  destination only.
		/// </summary>
		/// <value>In destination only.</value>
		public bool InDestinationOnly
		{
			get
			{
				return InDestination && !InSource;
			}
		}

		/// <summary>
		/// Returns True of the object exists in the Master database
		/// </summary>
		public bool InMaster
		{
			get
			{
				return Obj1 != null;
			}
		}

		/// <summary>
		/// Returns True of the object exists only in the Master database
		/// </summary>
		public bool InMasterOnly
		{
			get
			{
				return InMaster && !InTarget;
			}
		}

		/// <summary>
		/// Gets a value indicating InSource
		/// </summary>
		/// <value>In source.</value>
		public bool InSource
		{
			get
			{
                if (!CurrentProject.Master2Target)
                    return InTarget;
                else
                    return InMaster;
            }
		}

		/// <summary>
		/// Gets a value indicating InSourceOnly
		/// </summary>
		/// <value>In source only.</value>
		public bool InSourceOnly
		{
			get
			{
				return InSource && !InDestination;
			}
		}

		/// <summary>
		/// Returns True of the object exists in the Target database
		/// </summary>
		public bool InTarget
		{
			get
			{
				return Obj2 != null;
			}
		}

		/// <summary>
		/// Returns True of the object exists only in the Target database
		/// </summary>
		public bool InTargetOnly
		{
			get
			{
				return InTarget && !InMaster;
			}
		}

		/// <summary>
		/// Returns True if the object really does not exists in one of the databases
		/// </summary>
		public bool OneSide
		{
			get
			{
				// This is also true when the object is absent from both sides, that is, when both
				// objects are null.
				return !InBoth;
			}
		}

        /// <summary>
        /// Builds object collection key
        /// </summary>
        /// <param name="owner">The owner</param>
        /// <param name="name">The name</param>
        /// <returns>Built object collection key</returns>
        public virtual string BuildCollectionKey(string owner, string name)
        {
            // The key depends on ObjectClass, so ObjectClass must be set before the key is built.
            return MatchedObjectsCollection.BuildCollectionKey(ObjectClass, owner, name);
        }

        /// <summary>
        /// Performs the comparison of two database objects
        /// </summary>
        /// <returns>True if successfull</returns>
        public virtual bool Compare()
		{
			// compared is set before DifferInternal is evaluated. If DifferInternal throws, the
			// object stays marked as compared with its previous different value.
			this.compared = true;
			this.different = this.DifferInternal;
			return true;
		}


		/// <summary>
		/// Gets a value indicating true if two database objects were succesfully compared
		/// </summary>
		public virtual bool Compared
		{
			get
			{
				return this.compared;
			}
			set
			{
                // Setting this to true without calling Compare() leaves different at its last
                // stored value, which is false on a new object.
                compared = value;
			}

		}

        /// <summary>
        /// Gets a value indicating owner
        /// </summary>
        /// <value></value>
        public abstract string Owner { get; }

        /// <summary>
        /// Gets a value indicating master object owner
        /// </summary>
        public abstract string Owner1 { get; }

        /// <summary>
        /// Gets a value indicating target object owner
        /// </summary>
        public abstract string Owner2 { get; }

        /// <summary>
        /// Gets a value indicating name of object as is in master or target owner/name pair
        /// </summary>
        public abstract string Name { get; }

        /// <summary>
        /// Gets a value indicating sequence order
        /// </summary>
        /// <value></value>
        public virtual ulong SequenceOrder { get; } = 0;

        /// <summary>
        /// Gets a value indicating master object name
        /// </summary>
        public abstract string Name1 { get; }

        /// <summary>
        /// Gets a value indicating target object name
        /// </summary>
        public abstract string Name2 { get; }

        /// <summary>
        /// Gets a value indicating destination object owner
        /// </summary>
        public abstract string OwnerDestination { get; }

        /// <summary>
        /// Gets a value indicating destination object name
        /// </summary>
        public abstract string NameDestination { get; }

        /// <summary>
        /// Gets a value indicating source object owner
        /// </summary>
        public abstract string OwnerSource { get; }

        /// <summary>
        /// Gets a value indicating source object name
        /// </summary>
        public abstract string NameSource { get; }

        /// <summary>
        /// Gets a value indicating owning principal
        /// </summary>
        /// <value>The owning principal.</value>
        public abstract string OwningPrincipal { get; }

        /// <summary>
        /// Gets a value indicating qualified name of object as is in master or target owner/name pair
        /// </summary>
        public abstract string QualifiedName1 { get; }

        /// <summary>
        /// Gets a value indicating qualified name of master object
        /// </summary>
        public abstract string QualifiedName2 { get; }

        /// <summary>
        /// Gets a value indicating qualified name of destination
        /// </summary>
        public abstract string QualifiedNameDestination { get; }

        /// <summary>
        /// Gets a value indicating qualified name of source
        /// </summary>
        public abstract string QualifiedNameSource { get; }

        /// <summary>
        /// Gets a value indicating schema
        /// </summary>
        public abstract string Schema { get; }

        /// <summary>
        /// Gets a value indicating target DDL
        /// </summary>
        public abstract string TargetDdl { get; }

        /// <summary>
        /// Builds object collection key
        /// </summary>
        /// <param name="owner1">The first owner</param>
        /// <param name="name1">The first object name</param>
        /// <param name="owner2">The second owner</param>
        /// <param name="name2">The second object name</param>
        /// <returns>Built object collection key</returns>
        public virtual string BuildCollectionKey(string owner1, string name1, string owner2, string name2)
        {
            return MatchedObjectsCollection.BuildCollectionKey(ObjectClass, owner1, name1, owner2, name2);
        }

        /// <summary>
        /// Gets a value indicating different internal
        /// </summary>
        /// <value>The bool</value>
        protected abstract bool DifferInternal
        {
            get;
        }

        public virtual bool Synchronize(System.IO.StreamWriter before, System.IO.StreamWriter after)
        {
            return true;
        }
	}
}
