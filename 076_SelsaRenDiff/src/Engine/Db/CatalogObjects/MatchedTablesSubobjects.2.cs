/*
 * Pairs one table subobject from the master side (sObj1) with its counterpart from the target side
 * (sObj2), and answers which side holds it and whether the two differ. Presence comes straight
 * from null checks on the two fields. The project's Master2Target flag maps master and target onto
 * source and destination. Difference is decided by the compare delegate given to the constructor,
 * and that delegate is consulted only once both sides exist. CollectionKey joins one key per side
 * so the pair can be stored in a keyed collection.
 */
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Security;
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Common;
using SelsaRen.Diff.Engine.Helper;
using SelsaRen.Diff.Properties;

namespace SelsaRen.Diff.Engine.Db.CatalogObjects
{
    internal class MatchedTablesSubobjects : IDiffer
    {
        internal readonly CatalogObject CatalogObject;
        private SqlSubObject sObj1;
        private SqlSubObject sObj2;

        internal MatchedTablesSubobjects(CatalogObject aCTable, SqlSubObject aSobj1, SqlSubObject aSobj2,
            DelegateOnCompareSubObjects onCompare, CoreProject currentProject)
        {
            sObj1 = aSobj1;
            sObj2 = aSobj2;
            CatalogObject = aCTable;
            CurrentProject = currentProject;
            // Subscribing a null delegate leaves the event null, and DifferInternal then throws on
            // first use rather than failing here.
            this.onCompare += onCompare;
        }

        public string CollectionKey
        {
            // For example, an index with Id 7 that exists only on master gives "7 - ", while a
            // pair with both sides null throws.
            get { return BuildKey(sObj1, sObj2); }
        }

        public bool Created { get; set; }

        public CoreProject CurrentProject { get; }

        protected virtual bool DifferInternal
        {
            get
            {
                if (onCompare == null)
                    throw new DiffApplicationException(strings.UsingOfUninitializedOnCompareDelegate);
                // The delegate returns true for a matching pair, hence the negation. SubObj1 and
                // SubObj2 throw on a missing side, so callers reach this through Different, which
                // checks InBoth first.
                return !(onCompare(SubObj1, SubObj2, CatalogObject));
            }
        }

        public bool Droped { get; set; }

        private SqlSubObject SObjD
        {
            get
            {
                if (!CurrentProject.Master2Target)
                    return sObj1;

                return sObj2;
            }
        }

        private SqlSubObject SObjS
        {
            get
            {
                if (!CurrentProject.Master2Target)
                    return sObj2;

                return sObj1;
            }
        }

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        internal SqlSubObject SubObj1
        {
            get
            {
                CheckObj1();
                return sObj1;
            }
        }

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        internal SqlSubObject SubObj2
        {
            get
            {
                CheckObj2();
                return sObj2;
            }
        }

        internal SqlSubObject SubObjDestination
        {
            // With Master2Target set, the target side (sObj2) is the destination and master is the
            // source; otherwise the roles swap. Unlike InDestination, this throws when the chosen
            // side is missing.
            get { return CurrentProject.Master2Target ? SubObj2 : SubObj1; }
        }

        internal SqlSubObject SubObjSource
        {
            get { return CurrentProject.Master2Target ? SubObj1 : SubObj2; }
        }

        public bool Different
        {
            // The && short-circuits, so for a one-sided pair the delegate never runs and the
            // throwing getters are never touched.
            get { return (InBoth && DifferInternal); }
        }

        public bool Equal
        {
            // Equal and Different never both hold, and a one-sided pair is neither.
            get { return (InBoth && !Different); }
        }

        public virtual bool InBoth
        {
            get { return (InMaster && InTarget); }
        }

        public bool InDestination
        {
            get { return CurrentProject.Master2Target ? InTarget : InMaster; }
        }

        public bool InDestinationOnly
        {
            // InDestination and InSource always name opposite sides, so this is true exactly when
            // only the destination side exists.
            get { return (InDestination && !InSource); }
        }

        public virtual bool InMaster
        {
            get { return (sObj1 != null); }
        }

        public bool InMasterOnly
        {
            get { return (InMaster && !InTarget); }
        }

        public bool InSource
        {
            get { return CurrentProject.Master2Target ? InMaster : InTarget; }
        }

        public bool InSourceOnly
        {
            get { return (InSource && !InDestination); }
        }

        public virtual bool InTarget
        {
            get { return (sObj2 != null); }
        }

        public bool InTargetOnly
        {
            get { return (InTarget && !InMaster); }
        }

        public bool OneSide
        {
            get { return (!InBoth); }
        }

        private event DelegateOnCompareSubObjects onCompare;

        /// <summary>
        /// Type tests run in this order: a bound object keys on its Key plus column name, a
        /// permission on its CollectionKey, an index on its numeric Id, and anything else on its
        /// plain Key. A missing side yields an empty string, so the pair key still forms.
        /// </summary>
        private static string BuildKey(SqlSubObject sobj)
        {
            if (sobj == null)
                return "";
            var bo = sobj as SqlBoundObject;
            if (bo != null)
                return string.Format(CultureInfo.InvariantCulture, "{0}_{1}", bo.Key, bo.ColumnName);
            var key = sobj as SqlPermission;
            if (key != null)
                return key.CollectionKey.ToString();

            var index = sobj as SqlIndex;
            if (index != null)
                return index.Id.ToString(CultureInfo.InvariantCulture);

            return sobj.Key;
        }

        private static string BuildKey(SqlSubObject sobj1, SqlSubObject sobj2)
        {
            if (sobj1 == null && sobj2 == null)
                throw new DiffApplicationException(strings.BothSubobjectsAreNull);
            return string.Format(CultureInfo.InvariantCulture, "{0} - {1}", BuildKey(sobj1),
                BuildKey(sobj2));
        }

        private void CheckObj1()
        {
            if (sObj1 == null)
                throw new DiffApplicationException(strings.MissingMasterObject);
        }

        private void CheckObj2()
        {
            if (sObj2 == null)
                throw new DiffApplicationException(strings.MissingTargetObject);
        }
    }
}
