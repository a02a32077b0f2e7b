namespace SelsaRen.Common.Formatting.Autocomplete.Types
{
	using System;
	using System.Collections.Generic;

	/// <summary>
	/// Provides event args for updating hint collection
	/// </summary>
	public class HintCollectionUpdateEventArgs : EventArgs, IDisposable
	{
		private readonly HintCollectionUpdateType m_updateType;
		private readonly IList<IHint> m_hints;
		private long m_hintCollectionId;
		private HintCollection m_sourceHintColection;

		/// <summary>
		/// Initialize instance of <see cref="HintCollectionUpdateEventArgs"/>
		/// </summary>
		/// <param name="updateType">The type of the update</param>
		/// <param name="hints">The hint collection</param>
		public HintCollectionUpdateEventArgs(HintCollectionUpdateType updateType, List<IHint> hints)
		{
			m_updateType = updateType;
			m_hints = hints;
		}

		/// <summary>
		/// Initialize instance of <see cref="HintCollectionUpdateEventArgs"/>
		/// </summary>
		/// <param name="updateType">The type of update</param>
		/// <param name="hints">The hint collection</param>
		/// <param name="sourceHintColection">The source hint collection</param>
		public HintCollectionUpdateEventArgs(HintCollectionUpdateType updateType, IList<IHint> hints, HintCollection sourceHintColection)
		{
			// Only the collection's id is stored here; SourceHintColection is left for the caller
			// to assign.
			if(sourceHintColection == null)
			{
				throw new ArgumentNullException("sourceHintColection");
			}

			m_updateType = updateType;
			m_hints = hints;
			m_hintCollectionId = sourceHintColection.Id;
		}

		/// <summary>
		/// Destructs the instance of <see cref="HintCollectionUpdateEventArgs"/>
		/// </summary>
		~HintCollectionUpdateEventArgs()
		{
			// The finalizer runs the same Dispose, so a list not yet returned is still freed; a
			// second call does nothing.
			Dispose();
		}

		/// <summary>
		/// Determines whether is refilter action
		/// </summary>
		internal bool IsRefilterAction()
		{
			// A Modified update with no hint list signals a refilter rather than a change of
			// items.
			return m_hints == null && m_updateType == HintCollectionUpdateType.Modified;
		}

		/// <summary>
		/// Gets the update type
		/// </summary>
		public HintCollectionUpdateType UpdateType
		{
			get { return m_updateType; }
		}

		/// <summary>
		/// Gets the hints
		/// </summary>
		public IList<IHint> Hints
		{
			get { return m_hints; }
		}

		/// <summary>
		/// Gets the hint collection id
		/// </summary>
		public long HintCollectionId
		{
			get { return m_hintCollectionId; }
			internal set { m_hintCollectionId = value; }
		}
        
		/// <summary>
		/// Gets or sets a value indicating whether to free list after process
		/// </summary>
		public bool FreeListAfterProcess { get; set; }

		/// <summary>
		/// Gets or sets the source hint collection
		/// </summary>
		public HintCollection SourceHintColection
		{
			get { return m_sourceHintColection; }
			set { m_sourceHintColection = value; }
		}

		/// <summary>
		/// Gets the hints
		/// </summary>
		internal IList<IHint> GetHints()
		{
			return m_hints;
		}
        
		public void Dispose()
		{
			// Frees the list at most once: clearing the source and the flag makes later calls do
			// nothing. All three conditions must hold.
			if (FreeListAfterProcess && m_hints != null && m_sourceHintColection != null)
			{
				m_sourceHintColection.Autocomplete.HintListProvider.FreeList(m_hints as List<IHint>);
				m_sourceHintColection = null;
				FreeListAfterProcess = false;
			}
		}
	}
}
