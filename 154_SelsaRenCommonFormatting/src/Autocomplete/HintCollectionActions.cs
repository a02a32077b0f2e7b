/*
 * Defines queued hint-collection actions: a base action carrying an action type and an optional
 * wait handle, a variant that also names a hint data source, and an update-event variant that adds
 * the event arguments. Disposing an action closes its wait handle, if it has one.
 */
using SelsaRen.Common.Formatting.Autocomplete.Types;
using SelsaRen.Common.Formatting.Autocomplete.Types.DataSources;

using System;
using System.Threading;

namespace SelsaRen.Common.Formatting.Autocomplete
{
	internal class HintCollectionAction : IDisposable
	{
		public HintCollectionAction(HintCollectionActionType actionType)
		{
			this.ActionType = actionType;
		}

		public HintCollectionAction(HintCollectionActionType actionType, ManualResetEvent manualResetEvent)
		{
			this.ActionType = actionType;
			this.ManualResetEvent = manualResetEvent;
		}
		#region Fields

		public HintCollectionActionType ActionType { get; }

		internal ManualResetEvent ManualResetEvent { get; set; }

		#endregion Fields

		#region Methods

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			// The handle is closed only on explicit disposal and then cleared, so a second Dispose
			// call does nothing.
			if (disposing && ManualResetEvent != null)
			{
				ManualResetEvent.Close();
				ManualResetEvent = null;
			}
		}

		#endregion Methods
	}

	internal class HintCollectionActionDataSource : HintCollectionAction
	{
		public HintCollectionActionDataSource(HintCollectionActionType actionType, IHintDataSource dataSource)
			: base(actionType)
		{
			this.DataSource = dataSource;
		}

		public IHintDataSource DataSource { get; }
	}

	internal class HintCollectionActionUpdateEvent : HintCollectionActionDataSource
	{
		/// <summary>
		/// The sender is cast with as, so a sender that is not a HintDataSource leaves DataSource
		/// null rather than throwing.
		/// </summary>
		public HintCollectionActionUpdateEvent(object sender, HintCollectionUpdateEventArgs arguments)
			: base(HintCollectionActionType.UpdateEvent, sender as HintDataSource)
		{
			this.Arguments = arguments;
		}

		public SelsaRen.Common.Formatting.Autocomplete.Types.HintCollectionUpdateEventArgs Arguments { get; }
	}
}
