using System;
using System.Collections.Generic;
using System.Linq;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting
{
	/// <summary>
	/// Handles tabs keys with changes tracker
	/// </summary>
	public class ChangesTrackersTabs : IDisposable
	{
		#region Singleton class implementation

		/// <summary>
		/// One shared instance. Every access to the tab map locks on the dictionary itself.
		/// </summary>
		private ChangesTrackersTabs()
		{ }

		~ChangesTrackersTabs()
		{
			// Dispose(false) does nothing, so tabs are freed only through Dispose or FreeTabs.
			Dispose(false);
		}

		#region Singleto instance

		private static readonly ChangesTrackersTabs s_instance = new ChangesTrackersTabs();

		public static ChangesTrackersTabs Instance
		{
			get { return s_instance; }
		}
		#endregion
		#endregion

		#region Private fields

		/// <summary>
		/// Keys are matched by the key objects' own Equals and GetHashCode.
		/// </summary>
		private readonly Dictionary<object, ChangesTrackerTab> m_trackersTabs = new Dictionary<object, ChangesTrackerTab>();
		/// <summary>
		/// Kept so tabs created later by GetChangesTracker get the same handler and interval.
		/// </summary>
		private GetTextRangeHandler m_getTextRangeHandler = null;
		private int? m_waitInterval = null;

		#endregion

		#region ChangesTrackerTabs implementation

		public IEnumerable<object> AllKeys
		{
			get
			{
				lock (m_trackersTabs)
				{
					// A copy, so callers can enumerate it while tabs are added or removed.
					return new List<object>(m_trackersTabs.Keys);
				}
			}
		}

		/// <summary>
		/// Activates the change tracking process for the certain Id
		/// </summary>
		/// <param name="key">The tab Id</param>
		public void Activate(object key)
		{
			// Unknown keys are ignored, here and in Deactivate and ChangeTextProcess.
			lock (m_trackersTabs)
			{
				if (m_trackersTabs.ContainsKey(key))
				{
					m_trackersTabs[key].ChangeTracker.Resume();
				}
			}
		}

		/// <summary>
		/// Deactivates the change tracking process for the certain Id
		/// </summary>
		/// <param name="key">The tab Id</param>
		public void Deactivate(object key)
		{
			lock (m_trackersTabs)
			{
				if (m_trackersTabs.ContainsKey(key))
				{
					m_trackersTabs[key].ChangeTracker.Pause();
				}
			}
		}

		/// <summary>
		/// Change text process for current tab
		/// </summary>
		/// <param name="key">The tab Id</param>
		public void ChangeTextProcess(object key)
		{
			lock (m_trackersTabs)
			{
				if (m_trackersTabs.ContainsKey(key))
				{
					m_trackersTabs[key].ChangeTracker.ChangeTextProcess();
				}
			}
		}

		/// <summary>
		/// Frees all tabs
		/// </summary>
		public void FreeTabs()
		{
			lock (m_trackersTabs)
			{
				foreach (ChangesTrackerTab tab in m_trackersTabs.Values)
				{
					tab.Dispose();
				}
				// Cleared after the loop, because removing entries while enumerating Values would
				// throw.
				m_trackersTabs.Clear();
			}
		}

		#endregion

		#region IDisposable Members

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Removes tab from the collection
		/// </summary>
		/// <param name="key">The key of the tab</param>
		public void RemoveTab(object key)
		{
			lock (m_trackersTabs)
			{
				ChangesTrackerTab tab;
				if (m_trackersTabs.TryGetValue(key, out tab))
				{
					// Disposed before removal, both under the lock.
					tab.Dispose();
					m_trackersTabs.Remove(key);
				}
			}
		}

		#endregion

		/// <summary>
		/// Sets the wait interval for the synchronizing process
		/// </summary>
		/// <param name="waitInterval">The interval of waiting for the synchronizing</param>
		public void SetWaitInterval(int waitInterval)
		{
			lock (m_trackersTabs)
			{
				m_waitInterval = waitInterval;
				foreach (ChangesTrackerTab tab in m_trackersTabs.Values)
				{
					tab.ChangeTracker.WaitInterval = waitInterval;
				}
			}
		}

		/// <summary>
		/// Sets Get Text Range Handler
		/// </summary>
		/// <param name="getTextRangeHandler">Get Text Range Handler</param>
		public void SetGetTextRangeHandler(GetTextRangeHandler getTextRangeHandler)
		{
			lock (m_trackersTabs)
			{
				m_getTextRangeHandler = getTextRangeHandler;
				foreach (ChangesTrackerTab tab in m_trackersTabs.Values)
				{
					tab.GetTextRange = getTextRangeHandler;
				}
			}
		}

		internal GoBlockChangesTrackerSingle GetChangesTracker(object key)
		{
			// Creates the tab on first request with the stored interval and handler; later calls
			// return the same tracker.
			lock (m_trackersTabs)
			{
				if (!m_trackersTabs.ContainsKey(key))
				{
					ChangesTrackerTab tab = new ChangesTrackerTab(key);
					if (m_waitInterval.HasValue)
						tab.ChangeTracker.WaitInterval = m_waitInterval.Value;
					if (m_getTextRangeHandler != null)
						tab.GetTextRange = m_getTextRangeHandler;
					m_trackersTabs[key] = tab;
				}
				return m_trackersTabs[key].ChangeTracker;
			}
		}

		/// <summary>
		/// Dispose this object
		/// </summary>
		/// <param name="disposing"></param>
		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				FreeTabs();
			}
		}
	}

	internal class ChangesTrackerTab : IDisposable
	{
		/// <summary>
		/// Each tab owns one tracker and disposes it; the tracker's text requests are answered
		/// through GetTextRange with this tab's key.
		/// </summary>
		private readonly GoBlockChangesTrackerSingle m_changeTracker = null;
		private readonly object m_key;

		public ChangesTrackerTab(object key)
		{
			m_key = key;
			m_changeTracker = new GoBlockChangesTrackerSingle();
			// The key is added on the way, so one handler can serve every tab.
			m_changeTracker.OnGetTextRange = GetChangedScript;
		}

		~ChangesTrackerTab()
		{
			Dispose(false);
		}

		public GoBlockChangesTrackerSingle ChangeTracker
		{
			get { return m_changeTracker; }
		}

		public GetTextRangeHandler GetTextRange { get; set; }

		#region IDisposable Members

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		#endregion

		/// <summary>
		/// Dispose all used objects
		/// </summary>
		/// <param name="disposing"></param>
		protected virtual void Dispose(bool disposing)
		{
			// Only on explicit Dispose; from the finalizer the tracker is left alone.
			if (disposing)
			{
				m_changeTracker.Dispose();
			}
		}

		private string GetChangedScript(Location startLocation, Location endLocation)
		{
			if (GetTextRange != null)
				return GetTextRange(m_key, startLocation, endLocation);

			// Without a handler the tracker gets an empty script.
			return string.Empty;
		}
	}

	/// <summary>
	/// The custom implementation of the queue with enhanced 
	/// influention to the collection
	/// </summary>
	/// <typeparam name="T">The generic type to use template designe pattern</typeparam>
	class ExtendedQueue<T> : IEnumerable<T> where T: class
	{
		public bool IsEmpty
		{
			// Not synchronized; BackgroundProcessor locks around every call it makes.
			get { return m_data.First == null && m_data.Last == null; }
		}


		private readonly LinkedList<T> m_data = new LinkedList<T>();

		/// <summary>
		/// Remove all task matched the predicate
		/// </summary>
		/// <param name="predicate">The predicate delegate that enables caller method for removing task of the queue</param>
		public void Remove(Predicate<T> predicate)
		{
			// The next node is read before removal, since a removed node no longer links to its
			// neighbours.
			LinkedListNode<T> currNode = m_data.First;
			while (currNode != null)
			{
				if (predicate(currNode.Value))
				{
					LinkedListNode<T> tempNode = currNode.Next;
					m_data.Remove(currNode);
					currNode = tempNode;
				}
				else
					currNode = currNode.Next;
			}
		}

		/// <summary>
		/// Enqueue at the end of the queue the task received
		/// </summary>
		/// <param name="obj">The task to process it with queue thread</param>
		public void Enqueue(T obj)
		{
			m_data.AddLast(obj);
		}

		/// <summary>
		/// Enqueue at the beginning of the queue the task received
		/// </summary>
		/// <param name="obj">The task to process it with queue thread</param>
		public void EnqueueAtFirst(T obj)
		{
			m_data.AddFirst(obj);
		}

		/// <summary>
		/// Dequeue the head of the collection task and return it
		/// </summary>
		/// <returns>The head of the collection</returns>
		public T Dequeue()
		{
			// Callers check IsEmpty first, because RemoveFirst throws on an empty list.
			var tempNode = m_data.First;
			m_data.RemoveFirst();
			if (tempNode != null)
				return tempNode.Value;
			return default(T);
		}

		public void Clear()
		{
			m_data.Clear();
		}

		#region IEnumerable<T> Members

		public IEnumerator<T> GetEnumerator()
		{
			return m_data.GetEnumerator();
		}

		#endregion

		#region IEnumerable Members

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		#endregion

		internal T GetLastItem()
		{
			if (m_data.Last != null)
				return m_data.Last.Value;
			return default(T);
		}

		/// <summary>
		/// Removes the task from the queue
		/// </summary>
		/// <param name="item">The task to process it with queue thread</param>
		public void Remove(T item)
		{
			// Removes the first equal item only; an absent item is ignored.
			m_data.Remove(item);
		}

		/// <summary>
		/// Removes the tasks from the queue that match with predicate
		/// </summary>
		/// <param name="predicate">The predicate that matches the tasks for a queue</param>
		/// <returns>Returns the tasks matched with the predicate</returns>
		public List<T> Dequeue(Predicate<T> predicate)
		{
			// Takes the leading run of matching tasks, or just the head if it does not match: [m,
			// m, x, m] gives [m, m], [x, m] gives [x], and an empty queue gives an empty list.
			List<T> returnResult = new List<T>();
			while (m_data.First != null)
			{
				if (predicate(m_data.First.Value))
				{
					returnResult.Add(m_data.First.Value);
					m_data.RemoveFirst();
				}
				else
				{
					if (returnResult.Count != 0)
						break;

					returnResult.Add(m_data.First.Value);
					m_data.RemoveFirst();
					break;
				}
			}
			return returnResult;
		}

		/// <summary>
		/// Removes the tasks from the queue that match with predicate
		/// </summary>
		/// <param name="predicate">The predicate that matches the tasks for a queue</param>
		/// <param name="maxCount">Matched tasks</param>
		/// <returns>Returns the tasks matched with the predicate</returns>
		public List<T> Dequeue(Predicate<T> predicate, int maxCount)
		{
			// Like Dequeue(predicate) but stops at maxCount: [m, m, m, x] with maxCount 2 gives
			// [m, m]. The check follows each add, so a maxCount below 1 sets no limit.
			List<T> returnResult = new List<T>();
			while (m_data.First != null)
			{
				if (predicate(m_data.First.Value))
				{
					returnResult.Add(m_data.First.Value);
					m_data.RemoveFirst();
				}
				else
				{
					if (returnResult.Count != 0)
						break;

					returnResult.Add(m_data.First.Value);
					m_data.RemoveFirst();
					break;
				}
				if (returnResult.Count == maxCount)
					break;
			}
			return returnResult;
		}
	}

	/// <summary>
	/// The class that implements the functionality of the go block 
	/// in a SQL document
	/// </summary>
	class GoBlock : IComparable<GoBlock>
	{
		/// <summary>
		/// The begin location is fixed; EndLocation can be moved.
		/// </summary>
		private readonly Location m_beginLocation;
		/// <summary>
		/// Contructs a Go Block for a collection of tokens
		/// </summary>
		/// <param name="beginLocation">The begin location of the first token in the collection</param>
		/// <param name="endLocation">The end location of the last token in the collection</param>
		internal GoBlock(Location beginLocation, Location endLocation)
			: this(beginLocation, endLocation, GoBlockState.Unmodified)
		{
		}

		/// <summary>
		/// Constructs a Go Block for a collection of tokens
		/// </summary>
		/// <param name="beginLocation">The begin location of the first token in the collection</param>
		/// <param name="endLocation">The end location of the last token in the collection</param>
		/// <param name="state">The state of the collection of tokens in a list - whether it is recently created, recently 
		/// modified or not modified since previous changes tracked</param>
		internal GoBlock(Location beginLocation, Location endLocation, GoBlockState state)
		{
			m_beginLocation = beginLocation;
			m_endLocation = endLocation;
			Status = state;
		}

		#region IComparable<GoBlock> Members

		public Location BeginLocation
		{
			get { return m_beginLocation; }
		}

		public GoBlockState Status { get; set; }

		private Location m_endLocation;

		public Location EndLocation
		{
			get { return m_endLocation; }
			set { m_endLocation = value; }
		}

		/// <summary>
		/// Implements the Compare To method of the IComparable interface.
		/// Go Blocks are used in Free Change Tracking Process to keep information about
		/// collection of tokens located in a SQL document - those collections are stored in a list.
		/// This method is used to sort and compare begin locations of Go Blocks in a list since it is
		/// important to sort the list in a order by the begin location of the block in order to find the block
		/// that tokens to be inserted for the change tracking process.
		/// </summary>
		/// <param name="other"></param>
		/// <returns></returns>
		public int CompareTo(GoBlock other)
		{
			if (other == null)
				throw new ArgumentNullException("other");

			// Only begin lines are compared, so blocks starting on the same line compare equal. A
			// null argument throws.
			return BeginLocation.Line.CompareTo(other.BeginLocation.Line);
		}

		public override string ToString()
		{
			return m_beginLocation.ToString();
		}
		#endregion
	}
}
