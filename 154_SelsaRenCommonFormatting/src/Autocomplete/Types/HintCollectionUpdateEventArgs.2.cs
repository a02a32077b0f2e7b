using System;
using System.Collections.Generic;

namespace SelsaRen.Common.Formatting.Autocomplete.Types
{
	using System.Collections.Generic;

	/// <summary>
	/// Represent the hint collection update event args
	/// </summary>
	public class HintCollectionUpdateEventArgs : EventArgs, IDisposable
	{
		#region **** Public ****
		#region **** Constructors ****
		/// <summary>
		/// Initialize new instance of <see cref="HintCollectionUpdateEventArgs"/> class.
		/// </summary>
		/// <param name="updateType">the update type</param>
		/// <param name="hints">the hints</param>
		public HintCollectionUpdateEventArgs(HintCollectionUpdateType updateType, List<IHint> hints)
		{
			// With this constructor, HintCollectionId stays 0 and SourceHintColection stays null.
			this.UpdateType = updateType;
			this.Hints = hints;
		}

		/// <summary>
		/// Initialize new instance of <see cref="HintCollectionUpdateEventArgs"/> class.
		/// </summary>
		/// <param name="updateType">the update type</param>
		/// <param name="hints">the hints</param>
		/// <param name="sourceHintColection">the source hint collection</param>
		public HintCollectionUpdateEventArgs(HintCollectionUpdateType updateType, IList<IHint> hints, HintCollection sourceHintColection)
		{
			// Only the Id is taken from the source. SourceHintColection still has to be set for
			// Dispose to free the list.
			if (sourceHintColection == null)
			{
				throw new ArgumentNullException(nameof(sourceHintColection));
			}
			
			this.UpdateType = updateType;
			this.Hints = hints;
			this.HintCollectionId = sourceHintColection.Id;
		}
		#endregion

		#region **** Properties ****
		/// <summary>
		/// Gets or sets the free list after process
		/// </summary>
		public bool FreeListAfterProcess { get; set; }

		/// <summary>
		/// Gets the hint collection id
		/// </summary>
		public long HintCollectionId { get; internal set; }

		/// <summary>
		/// Gets the hints
		/// </summary>
		public IList<IHint> Hints { get; }

		/// <summary>
		/// Gets or sets the source hint collection
		/// </summary>
		public HintCollection SourceHintColection { get; set; }

		/// <summary>
		/// Gets the update type
		/// </summary>
		public HintCollectionUpdateType UpdateType { get; }
		#endregion

		#region **** Methods ****
		/// <summary>
		/// Dispose class resources
		/// </summary>
		public void Dispose()
		{
			// The list is handed back only when all three are set. Clearing the source and the
			// flag afterwards makes later calls, including the one from the finalizer, do nothing.
			if (FreeListAfterProcess &&
				Hints != null &&
				SourceHintColection != null)
			{
				SourceHintColection.Autocomplete.HintListProvider.FreeList(Hints as List<IHint>);

				SourceHintColection = null;
				FreeListAfterProcess = false;
			}
		}
		#endregion
		#endregion

		#region **** Internals ****
		#region **** Methods ****
		internal IList<IHint> GetHints()
		{
			return Hints;
		}

		internal bool IsRefilterAction()
		{
			// A Modified update without hints counts as a refilter.
			return Hints == null && UpdateType == HintCollectionUpdateType.Modified;
		}
		#endregion
		#endregion

		#region **** Destructors ****
		/// <summary>
		/// Finalizes an instance of the <see cref="HintCollectionUpdateEventArgs"/> class.
		/// </summary>
		~HintCollectionUpdateEventArgs()
		{
			Dispose();
		}

		#endregion
	}
}
