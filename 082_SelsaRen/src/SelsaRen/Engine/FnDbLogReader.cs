/*
 * Enumerates log operations from a LogSource between two LSN limits, in the direction set by the
 * Backwards flag of the reading hint. Each GetEnumerator call asks the source for a core reader
 * and passes it, with the hint and limits, to a new Enumerator. That Enumerator's MoveToNext then
 * steps the native reader record by record until UpdateCurrent accepts one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using SelsaRen.Common.MsSQL;
using SelsaRen.EngineCore;

namespace SelsaRen.Engine
{
	/// <summary>
	/// An enumerator interface for read a portion
	/// or a whole log
	/// </summary>
	public sealed partial class FnDbLogReader : ILogOperationSourceSequentialReader, ILogOperationSourceRandomReader
	{
		/// <summary>
		/// Enumerator class implementation.
		/// </summary>
		private partial class Enumerator :
			IEnumerator<ILogOperation>
		{
			LogSource m_source;
			Common.FnDbLogReaderHandle m_coreReader;
			private LogReadingHint m_readingHint;
			private ILogOperation m_current;
			private bool m_beforeBeginning;
			private Lsn m_lowerLimit;
			private Lsn m_upperLimit;
			/// <summary>
			/// readingDirection is stored as the whole reading hint. Only its Backwards bit is
			/// tested here to pick the direction.
			/// </summary>
			public Enumerator(LogSource source, Common.FnDbLogReaderHandle coreReader, LogReadingHint readingDirection, Lsn lowerLimit, Lsn upperLimit)
			{
				m_source = source;
				m_coreReader = coreReader;
				m_readingHint = readingDirection;
				m_beforeBeginning = true;
				m_lowerLimit = lowerLimit;
				m_upperLimit = upperLimit;
			}

			ILogOperation IEnumerator<ILogOperation>.Current => m_current;

			/// <summary>
			/// Gets element from the current position.
			/// </summary>
			public virtual object Current => m_current;

			/// <summary>
			/// Returns false if the first read fails, if a later read fails, or once the reader
			/// leaves the limits. Records for which UpdateCurrent returns false are skipped. For
			/// example, two rejected records followed by one accepted record take three reads and
			/// return true.
			/// </summary>
			[return: MarshalAs(UnmanagedType.U1)]
			private unsafe bool MoveToNext()
			{
				var ptr = m_coreReader.Ptr;
				if ((m_readingHint & LogReadingHint.Backwards) == LogReadingHint.Backwards)
				{
					if (!NativeMethods.ReadAndDecompressPrevious(ptr))
						return false;

					while (ReaderWithinLimits(ptr))
					{
						if (UpdateCurrent())
							return true;
						if (!NativeMethods.ReadAndDecompressPrevious(ptr))
							break;
					}
				}
				else if (NativeMethods.ReadAndDecompressNext(ptr))
				{
					while (ReaderWithinLimits(ptr))
					{
						if (UpdateCurrent())
							return true;
						if (!NativeMethods.ReadAndDecompressNext(ptr))
							break;
					}
				}

				return false;
			}

			/// <summary>
			/// Empty, so disposing the enumerator leaves m_coreReader and m_source as they are.
			/// </summary>
			protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
			{
				// CA1063: Implement IDisposable Correctly
			}
			public unsafe void Dispose()
			{
				// CA1063: Implement IDisposable Correctly
				Dispose(true);
				GC.SuppressFinalize(this);
			}
		} // Enumerator

		private LogSource m_source;
		private LogReadingHint m_readingHint;
		private Lsn m_lowerLimit;
		private Lsn m_upperLimit;
		/// <summary>
		/// Every call fetches a core reader from the source, so each enumerator walks the log on
		/// its own reader.
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			return new Enumerator(m_source, m_source.GetCoreFnDbLogReader(), m_readingHint, m_lowerLimit, m_upperLimit);
		}

		IEnumerator<ILogOperation> IEnumerable<ILogOperation>.GetEnumerator()
		{
			return new Enumerator(m_source, m_source.GetCoreFnDbLogReader(), m_readingHint, m_lowerLimit, m_upperLimit);
		}
		public ILogOperationSource Source
		{
			get { return m_source; }
		}

		public LogReadingHint ReadingHint
		{
			get { return m_readingHint; }
		}

		internal FnDbLogReader(
			LogSource source,
			LogReadingHint readingHint,
			Lsn lowerLimit,
			Lsn upperLimit)
		{
			m_source = source;
			m_readingHint = readingHint;
			m_lowerLimit = lowerLimit;
			m_upperLimit = upperLimit;
		}

		/// <summary>
		/// Leaves m_lowerLimit and m_upperLimit at the default Lsn value.
		/// </summary>
		internal FnDbLogReader(LogSource source, LogReadingHint readingHint)
		{
			m_source = source;
			m_readingHint = readingHint;
		}
	} // FnDbLogReader
} // namespace
