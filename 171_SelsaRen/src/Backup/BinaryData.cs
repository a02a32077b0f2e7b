/*
 * A Stream over an IBackupDataSource that reports read, seek and write support and keeps its own
 * position in m_position. Seek and the Position setter only change that field. Disposing the
 * stream also releases the data source.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using SelsaRen.Engine;

namespace SelsaRen.Backup
{
	public partial class BinaryData : Stream
	{
		private readonly IBackupDataSource m_data;

		private long m_position;

		public override bool CanRead
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return true;
			}
		}

		public override bool CanSeek
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return true;
			}
		}

		public override bool CanWrite
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return true;
			}
		}

		public override void Flush()
		{
		}

		public override long Position
		{
			get
			{
				return m_position;
			}
			set
			{
				m_position = value;
			}
		}

		public override long Seek(long offset, SeekOrigin origin)
		{
			switch (origin)
			{
				case SeekOrigin.Begin:
					{
						m_position = offset;
						break;
					}
				case SeekOrigin.Current:
					{
						m_position += offset;
						break;
					}
				case SeekOrigin.End:
					{
						// From the end, the offset is added to Length, so Seek(-10,
						// SeekOrigin.End) on a 100-byte stream gives 90.
						m_position = Length + offset;
						break;
					}
			}
			return m_position;
		}

		public void Refresh()
		{
		}

		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				try
				{
					// The finally block disposes m_data even if base disposal throws.
					base.Dispose(true);
				}
				finally
				{
					((IDisposable)m_data).Dispose();
				}
			}
			else
			{
				// On the finalizer path only the base is called, and m_data is not touched.
				base.Dispose(false);
			}
		}
	}
}
