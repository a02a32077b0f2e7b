/*
 * Keeps a set of backup files keyed by file path, compared case-insensitively, and exposes it as
 * an ICollection of IBackupFile. Subclasses supply the concrete item type through CreateItem and
 * the copy logic through Clone, which can use Copy to fill a fresh collection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using SelsaRen.Common.Settings;

namespace SelsaRen.DataDiff.Engine.Backup
{
	public abstract class BackupFileCollection : ICollection<IBackupFile>
	{
		/// <summary>
		/// Ordinal case-insensitive keys, so "C:\a.bak" and "c:\A.BAK" count as one entry.
		/// </summary>
		readonly Dictionary<string, IBackupFile> m_dic = new Dictionary<string, IBackupFile>(StringComparer.OrdinalIgnoreCase);

		public abstract bool AllowMultipleBackupsetSelection { get; }

		public abstract BackupFileCollection Clone();

		protected BackupFileCollection()
		{
		}

		protected abstract IBackupFile CreateItem(string filePath);

		protected IBackupFile this[string fileName]
		{
			get
			{
				IBackupFile result;
				m_dic.TryGetValue(fileName, out result);
				return result;
			}
		}

		public void Add(IBackupFile item)
		{
			// A duplicate path is an error here, unlike Add(string), which ignores it.
			if (m_dic.ContainsKey(item.FilePath))
			{
				throw new ArgumentException();
			}

			m_dic.Add(item.FilePath, item);
		}

		public void Clear()
		{
			m_dic.Clear();
		}

		public bool Contains(IBackupFile item)
		{
			IBackupFile other;
			// True only when the stored entry is the very same instance, since == on an interface
			// compares references.
			return m_dic.TryGetValue(item.FilePath, out other)
				&& item == other
				&& m_dic.ContainsKey(item.FilePath);
		}

		public void CopyTo(IBackupFile[] array, int arrayIndex)
		{
			m_dic.Values.CopyTo(array, arrayIndex);
		}

		public int Count
		{
			get
			{
				return m_dic.Count;
			}
		}

		public bool IsReadOnly
		{
			get
			{
				return false;
			}
		}

		public bool Remove(IBackupFile item)
		{
			return m_dic.Remove(item.FilePath);
		}

		public IEnumerator GetEnumerator()
		{
			return ((IEnumerable<IBackupFile>)this).GetEnumerator();
		}

		IEnumerator<IBackupFile> IEnumerable<IBackupFile>.GetEnumerator()
		{
			return m_dic.Values.GetEnumerator(); 
		}

		/// <summary>
		/// Turns the path into an absolute one with FileInfo before checking it, so relative and
		/// absolute forms of one file collapse into one entry; a repeated path is skipped silently.
		/// </summary>
		public void Add(string filePath)
		{
			var fi = new FileInfo(filePath);
			var src = fi.FullName;
			if (m_dic.ContainsKey(src))
			{
				return;
			}
			var f = CreateItem(src);
			m_dic.Add(f.FilePath, f);
		}

		public void AddRange(string[] items)
		{
			foreach (var item in items)
			{
				this.Add(item);
			}
		}

		protected void Copy(BackupFileCollection another)
		{
			// The target is emptied first, then gets each item's CopyTo(another) result under the
			// same path key.
			another.Clear();
			foreach (var item in m_dic.Values)
			{
				another.m_dic.Add(item.FilePath, item.CopyTo(another));
			}
		}
	}
}
