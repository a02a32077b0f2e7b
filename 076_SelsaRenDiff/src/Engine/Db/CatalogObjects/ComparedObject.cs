/*
 * Base for one compared pair of database objects. It holds the master and target wrappers and
 * derives presence flags from whether each is null. Those flags are mapped to source and
 * destination according to the project's Master2Target direction. Compare records the result of
 * DifferInternal, and Different refuses to answer until Compare has run. The class also carries
 * the user's compare and synchronize selections, their XML form, and whether the object goes into
 * the sync script.
 */
using System.Globalization;
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Common;
using SelsaRen.Diff.Engine.Helper;
using SelsaRen.Diff.Properties;

namespace SelsaRen.Diff.Engine.Db.CatalogObjects
{
    public abstract class ComparedObject : IMatchedObject, IChecked, IDiffer
    {
        /// <summary>
        /// obj1 is the master wrapper and obj2 the target wrapper; a null means the object is
        /// absent on that side, and every In* property is derived from this.
        /// </summary>
        protected object obj1, obj2;     // instances of the wrapper classes

        private bool compared = false;
        protected bool different = false;

        internal readonly CoreProject CurrentProject;

        /// <summary>
        /// Starts empty; CollectionKey returns this field, and the constructor does not set it.
        /// </summary>
        protected string collectionKey = "";

        protected ulong sequenceOrder = 0;

        private bool filterMatched = true;
        private bool filterMatchedPrint = true;

        protected SqlObjClass objectClass = SqlObjClass.SQL_UNKNOWN;

        private string objectTypeString;

        /// <summary>
        /// Either side may be null, for an object that exists in only one database, but not both
        /// for a meaningful pair.
        /// </summary>
        internal ComparedObject(object objMaster, object objTarget, CoreProject currentProject)
        {
            obj1 = objMaster;
            obj2 = objTarget;
            CurrentProject = currentProject;
        }

        // change status from IMatchedObject
        public virtual bool InMaster
        {
            get { return obj1 != null; }
        }
        public virtual bool InTarget
        {
            get { return obj2 != null; }
        }
        public virtual bool InBoth
        {
            get { return InMaster && InTarget; }
        }
        public bool InMasterOnly
        {
            get { return InMaster && (InTarget == false); }
        }
        public bool InTargetOnly
        {
            get { return InTarget && (InMaster == false); }
        }

        /// <summary>
        /// Direction-dependent: with Master2Target true, InSource equals InMaster; with it false,
        /// InSource equals InTarget. InDestination takes the other side.
        /// </summary>
        public bool InSource
        {
            get { return CurrentProject.Master2Target ? InMaster : InTarget; }
        }
        public bool InDestination
        {
            get { return CurrentProject.Master2Target ? InTarget : InMaster; }
        }
        public bool InSourceOnly
        {
            get { return (InSource && !InDestination); }
        }
        public bool InDestinationOnly
        {
            get { return InDestination && (InSource == false); }
        }

        /// <summary>
        /// Reading this before Compare throws, because it goes through Different.
        /// </summary>
        public bool Equal
        {
            get { return InBoth && !Different; }
        }

        /// <summary>
        /// Throws until Compared is set. A one-sided object always reports false here, even if the
        /// different flag was set.
        /// </summary>
        public virtual bool Different
        {
            get
            {
                if (Compared == false)
                    throw new DiffApplicationException(string.Format(CultureInfo.InvariantCulture, strings.ObjectsAreNotComparedYet, this.CollectionKey));

                return (InBoth && different);
            }
        }

        public bool OneSide
        {
            get { return InBoth == false; }
        }

        public virtual bool Compared
        {
            get { return compared; }
            set { compared = value; }
        }


        // common infos
        public abstract string Name1
        {
            get;
        }
        public abstract string Name2
        {
            get;
        }
        public abstract string Name
        {
            get;
        }

        public abstract string NameSource
        {
            get;
        }
        public abstract string NameDestination
        {
            get;
        }

        public abstract string Owner1
        {
            get;
        }
        public abstract string Owner2
        {
            get;
        }
        public abstract string Owner
        {
            get;
        }
        public abstract string OwningPrincipal
        {
            get;
        }
        public abstract string Schema
        {
            get;
        }
        public abstract string OwnerSource
        {
            get;
        }
        public abstract string OwnerDestination
        {
            get;
        }

        public abstract string QualifiedName1
        {
            get;
        }
        public abstract string QualifiedName2
        {
            get;
        }
        public abstract string QualifiedNameSource
        {
            get;
        }
        public abstract string QualifiedNameDestination
        {
            get;
        }

        // key obtained from 'ObjectClass', 'Owner' and 'Name' properties
        public virtual string CollectionKey
        {
            get { return collectionKey; }
        }

        /// <summary>
        /// Keys include ObjectClass, so objectClass must already be set for a key to name the right
        /// class.
        /// </summary>
        public virtual string BuildCollectionKey(string owner, string name)
        {
            return MatchedObjectsCollection.BuildCollectionKey(ObjectClass, owner, name);
        }
        public virtual string BuildCollectionKey(string owner1, string name1, string owner2, string name2)
        {
            return MatchedObjectsCollection.BuildCollectionKey(ObjectClass, owner1, name1, owner2, name2);
        }

        // Actual comparision process
        public virtual bool Compare()
        {
            compared = true;
            different = DifferInternal;

            return true;
        }

        // checks if the difference(diff) list notes differencies between the objects represented by the class instance
        protected abstract bool DifferInternal
        {
            get;
        }


        public virtual ulong SequenceOrder
        {
            get { return sequenceOrder; }
        }

        /// <summary>
        /// Like InSource, picks obj1 or obj2 according to Master2Target; DestinationObject picks
        /// the other one.
        /// </summary>
        protected object SourceObject
        {
            get { return CurrentProject.Master2Target ? obj1 : obj2; }
        }

        protected object DestinationObject
        {
            get { return CurrentProject.Master2Target ? obj2 : obj1; }
        }

        /// <summary>
        /// By default an object is selected for comparison but not for synchronization.
        /// </summary>
        bool checkedForComparison = true;
        bool checkedForSynchronize = false;

        /// <summary>
        /// SQL_UNKNOWN counts as schema-based here; for classes not listed, the display owners are
        /// null.
        /// </summary>
        protected bool IsSchemaBasedClass()
        {
            switch (ObjectClass)
            {
                case SqlObjClass.SQL_UNKNOWN:
                case SqlObjClass.SQL_TABLE:
                case SqlObjClass.SQL_VIEW:
                case SqlObjClass.SQL_PROCEDURE:
                case SqlObjClass.SQL_FUNCTION:
                case SqlObjClass.SQL_TRIGGER:
                case SqlObjClass.SQL_SYNONYM:
                case SqlObjClass.SQL_TYPE:
                case SqlObjClass.SQL_XMLSCHEMACOLLECTION:
                case SqlObjClass.SQL_UDDT:
                case SqlObjClass.SQL_SEQUENCE:
                case SqlObjClass.SQL_ASSEMBLY:
                    return true;
                default:
                    return false;
            }
        }

        public string DisplayOwner1
        {
            get { return IsSchemaBasedClass() ? Owner1 : null; }
        }

        public string DisplayOwner2
        {
            get { return IsSchemaBasedClass() ? Owner2 : null; }
        }

        /// <summary>
        /// Prefers the master-side owner and falls back to the target-side owner when the first is
        /// null or empty.
        /// </summary>
        public string DisplayOwner
        {
            get { return string.IsNullOrEmpty(DisplayOwner1) ? DisplayOwner2 : DisplayOwner1; }
        }

        public bool FilterMatched
        {
            get { return filterMatched; }
            set { filterMatched = value; }
        }
        public bool FilterMatchedPrint
        {
            get { return filterMatchedPrint; }
            set { filterMatchedPrint = value; }
        }

        public SqlObjClass ObjectClass
        {
            get { return objectClass; }
        }

        /// <summary>
        /// Computed on first read and then cached; only database extended properties get a readable
        /// label, and every other class uses its enum name.
        /// </summary>
        public string ObjectType
        {
            get
            {
                if (objectTypeString == null)
                {
                    if (ObjectClass == SqlObjClass.SQL_EX_PROPERTIES_DATABASE)
                        objectTypeString = "Database extended properties";
                    else
                        objectTypeString = ObjectClass.ToString();
                }

                return objectTypeString;
            }
        }

        /// <summary>
        /// Owner and Name are XML-encoded and the flags are written as 1 or 0. An object checked
        /// for compare only gives Compare="1" Sync="0".
        /// </summary>
        public virtual string CheckedAsXml
        {
            get
            {
                return string.Format(CultureInfo.InvariantCulture, "<object Owner=\"{0}\" Name=\"{1}\" Compare=\"{2}\" Sync=\"{3}\"/>",
                                     XmlHelper.XmlEncode(Owner), XmlHelper.XmlEncode(Name),
                                     CheckedForComparison ? "1" : "0",
                                     CheckedForSynchronize ? "1" : "0");
            }
        }


        /// <summary>
        /// Extension point that does nothing here; overrides can add their own XML details.
        /// </summary>
        public virtual void XmlSpecificsProcessor(System.Xml.XmlElement element)
        {
        }

        public virtual bool CheckedForComparison
        {
            get { return checkedForComparison; }
            set { checkedForComparison = value; }
        }

        public virtual bool CheckedForSynchronize
        {
            get { return checkedForSynchronize; }
            set { checkedForSynchronize = value; }
        }

        /// <summary>
        /// With TreatSyncListAsExclude on, a check means "leave out", so included means compared
        /// and not checked. Otherwise it means compared and checked. An uncompared object is never
        /// included.
        /// </summary>
        public virtual bool IncludeInSyncScript
        {
            get
            {
                return CurrentProject.Options.CommonGeneral.TreatSyncListAsExclude
                    ? (Compared && (!CheckedForSynchronize))
                    : (Compared && (CheckedForSynchronize));
            }
        }
    }
}
