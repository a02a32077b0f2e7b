/*
 * Holds backup files in a collection keyed by full path, ignoring case, alongside interfaces for a
 * backup file, its backup sets and their status. Subclasses of BackupFileCollection supply
 * CreateItem to build items and Clone, which can call Copy to fill a new collection with items
 * whose CopyTo ties them to that collection.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace SelsaRen.Common.Db
{
	#region BackupFileCollection

	public abstract class BackupFileCollection : ICollection<IBackupFile>
	{
		/// <summary>
		/// Keys are compared ignoring case, so "C:\a.bak" and "c:\A.BAK" are one entry.
		/// </summary>
		private readonly Dictionary<string, IBackupFile> m_dic = new Dictionary<string, IBackupFile>(
			StringComparer.OrdinalIgnoreCase);

		protected abstract IBackupFile CreateItem(string filePath);

		/// <summary>
		/// The path is made absolute first, so a relative and an absolute path to one file are
		/// duplicates, and a duplicate is silently ignored, unlike Add(IBackupFile), which throws.
		/// The entry is stored under the FilePath of the item CreateItem returns.
		/// </summary>
		public void Add(string filePath)
		{
			string absolutePath = new FileInfo(filePath).FullName;
			if (m_dic.ContainsKey(absolutePath))
				return;

			IBackupFile item = CreateItem(absolutePath);
			m_dic.Add(item.FilePath, item);
		}

		public void AddRange(string[] items)
		{
			foreach (var item in items)
			{
				Add(item);
			}
		}

		public void Add(IBackupFile item)
		{
			if (m_dic.ContainsKey(item.FilePath))
				throw new ArgumentException();

			m_dic.Add(item.FilePath, item);
		}

		public void Clear()
		{
			m_dic.Clear();
		}

		public bool Contains(IBackupFile item)
		{
			IBackupFile foundItem;
			if (!m_dic.TryGetValue(item.FilePath, out foundItem))
				return false;
			// An item counts as present only if it is the very instance stored under its path, not
			// just one with an equal path.
			return (item == foundItem) && m_dic.ContainsKey(item.FilePath);
		}

		public void CopyTo(IBackupFile[] array, int arrayIndex)
		{
			m_dic.Values.CopyTo(array, arrayIndex);
		}

		public bool Remove(IBackupFile item)
		{
			return m_dic.Remove(item.FilePath);
		}

		public int Count
		{
			get { return m_dic.Count; }
		}

		public bool IsReadOnly
		{
			get { return false; }
		}

		#region IEnumerable<IBackupFile> Members
		IEnumerator<IBackupFile> IEnumerable<IBackupFile>.GetEnumerator()
		{
			return m_dic.Values.GetEnumerator();
		}

		#endregion

		#region IEnumerable Members

		public System.Collections.IEnumerator GetEnumerator()
		{
			return ((IEnumerable<IBackupFile>)this).GetEnumerator();
		}

		#endregion

		/// <summary>
		/// Clears the target, then stores each item's CopyTo result for that target straight into
		/// its dictionary, with no duplicate check.
		/// </summary>
		protected void Copy(BackupFileCollection another)
		{
			another.Clear();
			foreach (IBackupFile item in m_dic.Values)
			{
				another.m_dic.Add(item.FilePath, item.CopyTo(another));
			}
		}

		public abstract BackupFileCollection Clone();
		
		
		/// <summary>
		/// Returns null when no entry has that path.
		/// </summary>
		protected IBackupFile this[string fileName]
		{
			get
			{
				IBackupFile item;
				m_dic.TryGetValue(fileName, out item);
				return item;
			}
		}
		public abstract bool AllowMultipleBackupsetSelection { get; }

	}

	#endregion

	public interface IBackupDatasource
	{
		BackupFileCollection BackupInfo { get; }
	}

	public interface IBackupFile
	{
		string FilePath { get; }

		string ErrorStatus { get; }

		bool IsValid { get; }

		IBackupsetInfo[] GetBackupsets();

		BackupFileCollection Parent { get; }

		IBackupFile CopyTo(BackupFileCollection c);
	}

	#region BackupsetStatus

	public enum BackupsetStatus
	{
		Valid,
		Warning,
		Invalid
	};

	#endregion

	public interface IBackupInfo
	{
		string DatabaseName { get; }

		string ServerVersion { get; }
	}

	public interface IBackupsetInfo
	{
		string ServerName { get; }

		string DatabaseName { get; }

		string BackupType { get; }

		string FilePath { get; }

		DateTime Date { get; }

		BackupsetStatus Status { get; }

		string StatusDescription { get; }

		bool Selected { get; set; }
	}
}
