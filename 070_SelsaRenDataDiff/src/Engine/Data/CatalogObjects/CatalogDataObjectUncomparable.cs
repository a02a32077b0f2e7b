/*
 * Wraps a pair of table or view objects, one per side and either possibly null, that could not be
 * compared, so that the pair can still be listed with a reason. The constructor sets the object
 * class, the reason, a combined name and owner, and a collection key from whichever sides exist.
 * Name, Owner, Schema and OwningPrincipal return the combined strings. The per-side and
 * source/destination properties read the two stored objects, and Master2Target decides which
 * stored object is the source. ClearMaster and ClearTarget drop one side and rebuild the combined
 * strings. The DDL properties ask the project's catalog scripters for each side's script.
 */
using SelsaRen.Common.Scripting;
using SelsaRen.DataDiff.Engine.Model;
using System.Globalization;

namespace SelsaRen.DataDiff.Engine.Data.CatalogObjects
{
    /// <summary>
    /// Represents an uncomparable Data Catalog object
    /// </summary>
    [System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = false)]
    public sealed class CatalogDataObjectUncomparable
    : ComparedObject
    {
        string
        complexName = string.Empty,
        complexOwner = string.Empty;

        ITabledObject
        object1, object2;

        internal CatalogDataObjectUncomparable(ITabledObject obj1, ITabledObject obj2, ICoreProject aCurrentProject, string theReason)
        : base(obj1, obj2, aCurrentProject)
        {
            // These fields, not the base, are what BuildComplexIds, the DDL properties, and
            // ClearMaster/ClearTarget read and null out.
            this.object1 = obj1;
            this.object2 = obj2;

            // Either side may be null but not both are expected; the class is taken from whichever
            // object exists, and anything that is not a view is treated as a table.
            if ((this.object1 ?? this.object2) is SqlView)
            {
                this.ObjectClass = SqlObjClass.View;
            }
            else
            {
                this.ObjectClass = SqlObjClass.Table;
            }

            // A caller-supplied reason wins. Otherwise presence on both sides means incompatible
            // structures, and presence on one side names that side. For example, theReason null,
            // InMaster true and InTarget false gives "Only in source".
            if (!string.IsNullOrEmpty(theReason))
            {
                this.Reason = theReason;
            }
            else if (this.InMaster && this.InTarget)
            {
                this.Reason = "Incompatible structures";
            }
            else
            {
                this.Reason = "Only in " + (this.InMaster ? "source" : "destination");
            }

            // Runs only after both fields are assigned, because it reads object1 and object2.
            this.BuildComplexIds();

            // A missing side contributes empty owner and name strings. For example, only a master
            // dbo.Orders gives BuildCollectionKey("dbo", "Orders", "", ""). When both objects are
            // null, none of these branches sets the key.
            if (this.object1 != null && this.object2 == null)
            {
                this.CollectionKey = BuildCollectionKey(object1.Owner, object1.Name, string.Empty, string.Empty);
            }
            if (this.object1 == null && this.object2 != null)
            {
                this.CollectionKey = BuildCollectionKey(string.Empty, string.Empty, object2.Owner, object2.Name);
            }
            if (this.object1 != null && this.object2 != null)
            {
                this.CollectionKey = BuildCollectionKey(object1.Owner, object1.Name, object2.Owner, object2.Name);
            }
        }

        /// <summary>
        /// An uncomparable pair is always reported as differing.
        /// </summary>
        protected override bool DifferInternal
        {
            get { return true; }
        }

        public override string MasterDdl
        {
            get
            {
                // Scripts from the master side with the class chosen in the constructor and
                // object1's owner and name, so object1 must be non-null here.
                var script = string.Empty;

                (CurrentProject.Data as DataCatalog).MasterScripter.Script(
                    ObjectClass,
                    object1.Owner,
                    object1.Name,
                    out script);

                return script;
            }
        }

        /// <summary>
        /// Gets the object name.
        /// </summary>
        public override string Name
        {
            get { return this.complexName; }
        }

        public override string Name1
        {
            get
            {
                return this.Obj1 != null ? this.object1.Name : null;
            }
        }

        public override string Name2
        {
            get
            {
                return this.Obj2 != null ? this.object2.Name : null;
            }
        }

        public override string NameDestination
        {
            get
            {
                return this.DestinationObject != null ? this.ObjDestination.Name : null;
            }
        }

        public override string NameSource
        {
            get
            {
                return this.SourceObject != null ? this.ObjSource.Name : null;
            }
        }

        /// <summary>
        /// With Master2Target set, destination is object2 and source is object1. Otherwise the
        /// roles swap, so a target-to-master project treats object1 as the destination.
        /// </summary>
        internal ITabledObject ObjDestination
        {
            get
            {
                return this.CurrentProject.Master2Target ? this.object2 : this.object1;
            }
        }

        internal ITabledObject ObjSource
        {
            get
            {
                return this.CurrentProject.Master2Target ? this.object1 : this.object2;
            }
        }

        public override string Owner
        {
            get { return this.complexOwner; }
        }

        public override string Owner1
        {
            get
            {
                return this.Obj1 != null ? this.object1.Owner : null;
            }
        }

        public override string Owner2
        {
            get
            {
                return this.Obj2 != null ? this.object2.Owner : null;
            }
        }

        public override string OwnerDestination
        {
            get
            {
                return this.DestinationObject != null ? this.ObjDestination.Owner : null;
            }
        }

        public override string OwnerSource
        {
            get
            {
                return this.SourceObject != null ? this.ObjSource.Owner : null;
            }
        }

        /// <summary>
        /// OwningPrincipal and Schema both expose the combined owner, so a mismatch shows as
        /// "owner1/owner2" in each.
        /// </summary>
        public override string OwningPrincipal
        {
            get { return this.complexOwner; }
        }

        /// <summary>
        /// Gets the qualified name.
        /// </summary>
        public override string QualifiedName1
        {
            get
            {
                return this.Obj1 != null ? this.object1.QualifiedName : null;
            }
        }

        public override string QualifiedName2
        {
            get
            {
                return this.Obj2 != null ? this.object2.QualifiedName : null;
            }
        }

        public override string QualifiedNameDestination
        {
            get
            {
                return this.DestinationObject != null ?
                    this.ObjDestination.QualifiedName : null;
            }
        }

        public override string QualifiedNameSource
        {
            get
            {
                return this.SourceObject != null ? this.ObjSource.QualifiedName : null;
            }
        }

        /// <summary>
        /// Gets the reason why this object cannot be compared.
        /// </summary>
        public string Reason { get; } = string.Empty;

        public override string Schema
        {
            get { return this.complexOwner; }
        }

        public override string TargetDdl
        {
            get
            {
                // Mirrors MasterDdl, but uses the target scripter and object2's owner and name, so
                // object2 must be non-null.
                var script = string.Empty;

                (CurrentProject.Data as DataCatalog).TargetScripter.Script(
                    ObjectClass,
                    object2.Owner,
                    object2.Name,
                    out script);

                return script;
            }
        }

        /// <summary>
        /// Rebuilding keeps Name and Owner consistent with the remaining side. After ClearMaster
        /// they come from object2 alone.
        /// </summary>
        internal void ClearMaster()
        {
            this.object1 = null;
            this.BuildComplexIds();
        }

        internal void ClearTarget()
        {
            this.object2 = null;
            this.BuildComplexIds();
        }

        /// <summary>
        /// Name and owner are derived independently. A single present side supplies its value, and
        /// two equal values collapse to one. Two differing values join as "master/target". For
        /// example, dbo.Orders against sales.Orders gives Name "Orders" and Owner "dbo/sales".
        /// </summary>
        private void BuildComplexIds()
        {
            // Resetting first means both strings stay empty when neither object remains, instead
            // of keeping stale values.
            this.complexName = string.Empty;
            this.complexOwner = string.Empty;

            if (this.object1 == null)
            {
                if (this.object2 != null)
                {
                    this.complexName = this.object2.Name;
                }
            }
            else
            {
                if (this.object2 != null && this.object1.Name != this.object2.Name)
                {
                    // The invariant culture keeps the combined text independent of the current
                    // locale.
                    this.complexName = string.Format(
                        CultureInfo.InvariantCulture,
                        "{0}/{1}", this.object1.Name, this.object2.Name);

                }
                else
                {
                    this.complexName = this.object1.Name;
                }
            }

            if (this.object1 == null)
            {
                if (this.object2 != null)
                {
                    this.complexOwner = this.object2.Owner;
                }
            }
            else
            {
                if (this.object2 != null && this.object1.Owner != this.object2.Owner)
                {
                    this.complexOwner = string.Format(
                        CultureInfo.InvariantCulture,
                        "{0}/{1}", this.object1.Owner, this.object2.Owner);

                }
                else
                {
                    this.complexOwner = this.object1.Owner;
                }
            }
        }
    }
}
