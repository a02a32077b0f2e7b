using System;
using System.Globalization;
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Common;
using SelsaRen.Diff.Engine.Comments;
using SelsaRen.Diff.Engine.Helper;
using SelsaRen.Diff.Properties;

namespace SelsaRen.Diff.Engine.Db.CatalogObjects
{
	/// <summary>
	/// Class for matching two sub objects in master and target schemas
	/// </summary>
	internal class MatchedTablesSubobjects : IDiffer
	{
		/// <summary>
		/// Sub object in master
		/// </summary>
		private SqlSubObject sObj1;

		/// <summary>
		/// Sub object in target
		/// </summary>
		private SqlSubObject sObj2;

		/// <summary>
		/// Catalog object that contains two sub objects in master and target schemas
		/// </summary>
		internal readonly CatalogObject CatalogObject;

        /// <summary>
        /// Current comparison project object
        /// </summary>
        private CoreProject currentProject;

        /// <summary>
        /// Current comparison project object
        /// </summary>
        public CoreProject CurrentProject
        {
            get
            {
                return this.currentProject;
            }
        }

        /// <summary>
        /// Bulild a matched pair of sub objects for the catalog object
        /// </summary>
        /// <param name="aCTable">Catalog object</param>
        /// <param name="aSobj1">Sub object from master</param>
        /// <param name="aSobj2">Sub object from target</param>
        /// <param name="onCompare">Comparison delegate</param>
        /// <param name="currentProject">Current comparison project object</param>
		internal MatchedTablesSubobjects(CatalogObject aCTable, SqlSubObject aSobj1,
			SqlSubObject aSobj2, Helper.DelegateOnCompareSubObjects onCompare, CoreProject currentProject)
		{
			// Either sub object may be null, meaning it exists on one side only; the pair is never
			// rejected here, only when the key is built or a checked accessor is read.
			sObj1 = aSobj1;
			sObj2 = aSobj2;
			CatalogObject = aCTable;
			this.currentProject = currentProject;
			// Subscribing with += leaves the event null when a null delegate is passed, which
			// DifferInternal later reports as uninitialized.
			this.onCompare += onCompare;
		}

		/// <summary>
		/// Key value for collections operations based on sub objects pair key
		/// </summary>
		public string CollectionKey
		{
			// Rebuilt on every read, so the key follows any later change to the wrapped sub
			// objects' own keys.
			get { return BuildKey(sObj1, sObj2); }
		}

		/// <summary>
		/// Builds sub object key
		/// </summary>
		private static string BuildKey(SqlSubObject sobj)
		{
			// A missing side contributes an empty segment, so a master-only pair keys as "X - "
			// and a target-only pair as " - X".
			if (sobj == null)
				return "";

			var bound = sobj as SqlBoundObject;
			// Bound objects are keyed by key plus column, so the same rule or default bound to two
			// columns yields two distinct pairs, e.g. "R1_ColA" and "R1_ColB".
			if (bound != null)
				return string.Format(CultureInfo.InvariantCulture, "{0}_{1}", bound.Key, bound.ColumnName);

			var permission = sobj as SqlPermission;
			if (permission != null)
				return permission.CollectionKey.ToString();

			// Indexes are keyed by numeric id rather than name, formatted invariantly so the key
			// does not depend on the UI culture.
			var index = sobj as SqlIndex;
			if (index != null)
				return index.Id.ToString(CultureInfo.InvariantCulture);
                
			return sobj.Key;
		}

		/// <summary>
		/// Build key value based on two subobjects
		/// </summary>
		private static string BuildKey(SqlSubObject sobj1, SqlSubObject sobj2)
		{
			// A pair with no object on either side has no meaningful key and is treated as a
			// programming error.
			if (sobj1 == null && sobj2 == null)
				throw new DiffApplicationException(strings.BothSubobjectsAreNull);
			return string.Format(CultureInfo.InvariantCulture, "{0} - {1}", BuildKey(sobj1), BuildKey(sobj2));
		}

		/// <summary>
		/// Verify that master object exists
		/// </summary>
		private void CheckObj1()
		{
			if (sObj1 == null)
				throw new DiffApplicationException(strings.MissingMasterObject);
		}

		/// <summary>
		/// Verify that target object exists
		/// </summary>
		private void CheckObj2()
		{
			if (sObj2 == null)
				throw new DiffApplicationException(strings.MissingTargetObject);
		}

		/// <summary>
		/// Master project's sub object
		/// </summary>
        internal SqlSubObject SubObj1
		{
			get
			{
				// Unlike sObj1, this accessor throws when the master side is absent; use InMaster
				// first for one-sided pairs.
				CheckObj1();
				return sObj1;
			}
		}

        /// <summary>
        /// Target project's sub object
        /// </summary>
        internal SqlSubObject SubObj2
        {
            get
            {
                CheckObj2();
                return sObj2;
            }
		}

        /// <summary>
        /// Source project's sub object
        /// </summary>
        private SqlSubObject SObjS
        {
            get
            {
                // Raw field access, so this returns null for a missing side instead of throwing as
                // SubObjSource does.
                return CurrentProject.Master2Target ? sObj1 : sObj2;
            }
        }

        /// <summary>
        /// Destination project's sub object
        /// </summary>
        private SqlSubObject SObjD
        {
            get
            {
                return CurrentProject.Master2Target ? sObj2 : sObj1;
            }
        }

        /// <summary>
        /// Source project's sub object
        /// </summary>
		internal SqlSubObject SubObjSource
		{
			get
			{
                // Goes through the checked accessors, so it throws when the chosen side is
                // missing.
                return CurrentProject.Master2Target ? SubObj1 : SubObj2;
			}
		}

        /// <summary>
        /// Destination project's sub object
        /// </summary>
        internal SqlSubObject SubObjDestination
        {
            get
            {
                return CurrentProject.Master2Target ? SubObj2 : SubObj1;
            }
        }

		/// <summary>
		/// Calls the delegate that was set for comparing sub objects
		/// </summary>
		protected virtual bool DifferInternal
		{
			get
			{
				if (onCompare == null)
					throw new DiffApplicationException(strings.UsingOfUninitializedOnCompareDelegate);
				// The delegate reports equality, hence the negation; it is only reached via
				// Different after InBoth, so SubObj1 and SubObj2 will not throw there.
				return !onCompare(SubObj1, SubObj2, CatalogObject);
			}
		}

		/// <summary>
		/// Dalegate that was set for comparing sub objects
		/// </summary>
		private event DelegateOnCompareSubObjects onCompare;

		/// <summary>
		/// Return true if two subobjects are different. If one or both not exists returns false.
		/// </summary>
		public bool Different
		{
			// Short-circuit matters: DifferInternal would throw for a one-sided pair, so InBoth
			// must be tested first.
			get { return InBoth && DifferInternal; }
		}

		/// <summary>
		/// If a subobject was droped
		/// </summary>
		public bool Droped { get; set; }

		/// <summary>
		/// If a subobject was created
		/// </summary>
		public bool Created { get; set; }

		/// <summary>
		/// True if master object exists
		/// </summary>
		public virtual bool InMaster
		{
			get { return sObj1 != null; }
		}

		/// <summary>
		/// True if target object exists
		/// </summary>
		public virtual bool InTarget
		{
			get { return sObj2 != null; }
		}

		/// <summary>
		/// True if master and target objects exist
		/// </summary>
		public virtual bool InBoth
		{
			get { return InMaster && InTarget; }
		}

		/// <summary>
		/// True only if master sub object exists
		/// </summary>
		public bool InMasterOnly
		{
			get { return InMaster && !InTarget; }
		}

		/// <summary>
		/// True only if target sub object exists
		/// </summary>
		public bool InTargetOnly
		{
			get { return InTarget && !InMaster; }
		}

        /// <summary>
        /// True if source sub object exists
        /// </summary>
		public bool InSource
		{
			// Master2Target decides which physical side is the source; with it false, master is
			// the destination.
			get { return CurrentProject.Master2Target ? InMaster : InTarget; }
		}

        /// <summary>
        /// True if destination sub object exists
        /// </summary>
		public bool InDestination
		{
			get { return CurrentProject.Master2Target ? InTarget : InMaster; }
		}

        /// <summary>
        /// True only if source sub object exists
        /// </summary>
		public bool InSourceOnly
		{
			get { return InSource && !InDestination; }
		}

        /// <summary>
        /// True only if destination sub object exists
        /// </summary>
		public bool InDestinationOnly
		{
			get { return InDestination && !InSource; }
		}

		/// <summary>
		/// True only if sub objects are equal
		/// </summary>
		public bool Equal
		{
			// Both Equal and Different are false for a one-sided pair; use OneSide to detect that
			// case.
			get { return InBoth && !Different; }
		}

		/// <summary>
		/// True only if only one object exists
		/// </summary>
		public bool OneSide
		{
			get { return !InBoth; }
		}
	}
}
