// Stand-in for the native backup/log engine of 082/171 (decompiled native code that cannot build): the engine's own types that the managed backup (024) and log export (084) parts hold; every call into the engine refuses.
using System;
using SelsaRen.Engine;

namespace std
{
	/// <summary>
	/// A native string of the engine; its layout is the engine's and not known here.
	/// </summary>
	public struct basic_string
	{
	}

	/// <summary>
	/// A native record of the engine; its layout is the engine's and not known here.
	/// </summary>
	public struct OpaqueRecord16_26
	{
	}
}

/// <summary>
/// The engine's message levels, as the engine reports them.
/// </summary>
public enum _LoggingLevel
{
	Debug,
	Info,
	Warning,
	Error,
	Fatal,
}

namespace SelsaRen.Engine
{
	/// <summary>
	/// The kind of source rows are read from.
	/// </summary>
	public enum DataSourceType
	{
		Database,
		Backup,
		TransactionLog,
		DetachedLog,
	}

	/// <summary>
	/// A source the engine reads tables and rows from; only the engine opens one.
	/// </summary>
	public abstract class DataSource
	{
		public abstract DataSourceType SourceType { get; }

		public abstract string Name { get; }
	}

	/// <summary>
	/// The name and id of a table as the engine read them from a source.
	/// </summary>
	[Serializable]
	public sealed class TableName
	{
		public TableName(int id, string schema, string name, bool isSystem)
		{
			Id = id;
			Schema = schema;
			Name = name;
			IsSystem = isSystem;
		}

		public int Id { get; }

		public string Schema { get; }

		public string Name { get; }

		public bool IsSystem { get; }

		public string FullName => "[" + Schema + "].[" + Name + "]";
	}

	/// <summary>
	/// A row record held by the engine; decoding it is the engine's work, so it refuses.
	/// </summary>
	public sealed unsafe class CoreRow : IDisposable
	{
		public CoreRow(std.OpaqueRecord16_26* record)
		{
			throw new NativeEngineUnavailableException();
		}

		public void Dispose()
		{
		}
	}

	/// <summary>
	/// An operation running in the engine; only the engine starts one.
	/// </summary>
	public sealed class CoreOperation : IDisposable
	{
		private CoreOperation()
		{
		}

		public void Dispose()
		{
		}
	}
}

namespace SelsaRen.Engine
{
	/// <summary>
	/// Reads the engine's native strings; only the engine knows their layout, so it refuses.
	/// </summary>
	public static class NativeString
	{
		public static unsafe string ToManaged(std.basic_string* value)
		{
			throw new NativeEngineUnavailableException();
		}
	}

	/// <summary>
	/// Holds a monitor for the length of a using block (the engine's scoped lock).
	/// </summary>
	public sealed class Lock : IDisposable
	{
		private readonly object m_monitor;

		public Lock(object monitor)
		{
			m_monitor = monitor;
			System.Threading.Monitor.Enter(m_monitor);
		}

		public void Dispose()
		{
			System.Threading.Monitor.Exit(m_monitor);
		}
	}
}
