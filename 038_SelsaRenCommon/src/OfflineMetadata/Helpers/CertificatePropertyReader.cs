/*
 * Extracts a serial number, issuer, subject and start and expiry dates from a certificate byte
 * buffer by stepping through it at fixed offsets. Read must be called before the properties are
 * used; they stay null or default unless Read gets that far. Read returns false as soon as the
 * buffer runs short or a field has an unexpected tag or length. The MemoryStream and BinaryReader
 * over the buffer are created inside Read and released by Dispose.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;

namespace SelsaRen.Common.OfflineMetadata.Helpers
{
	internal class CertificatePropertyReader : IDisposable
	{
		/// <summary>
		/// These are the only tags ReadString accepts: ASCII is decoded as ASCII and UNICODE as
		/// big-endian UTF-16; any other tag yields null.
		/// </summary>
		private const int ASCII = 19;
		private const int UNICODE = 30;

		private readonly byte[] m_buffer;
		private MemoryStream m_stream;
		private BinaryReader m_binaryReader;

		private string m_certificateSerialNumber;
		private string m_issuerName;
		private string m_subject;
		private DateTime m_startDate;
		private DateTime m_expiryDate;

		internal CertificatePropertyReader(byte[] buffer)
		{
			m_buffer = buffer;
		}

		/// <summary>
		/// The finalizer calls Dispose(false), which releases nothing; only Dispose() closes the
		/// reader and the stream.
		/// </summary>
		~CertificatePropertyReader()
		{
			Dispose(false);
		}

		internal string CertificateSerialNumber
		{
			get
			{
				return m_certificateSerialNumber;
			}
		}

		internal string IssuerName
		{
			get
			{
				return m_issuerName;
			}
		}

		internal string Subject
		{
			get
			{
				return m_subject;
			}
		}

		internal DateTime StartDate
		{
			get
			{
				return m_startDate;
			}
		}

		internal DateTime ExpiryDate
		{
			get
			{
				return m_expiryDate;
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Free managed resources.
				if (m_binaryReader != null)
				{
					m_binaryReader.Close();
				}

				if (m_stream != null)
				{
					m_stream.Dispose();
				}
			}
		}

		internal bool Read()
		{
			// Buffers of 46 bytes or fewer are rejected at once, which also keeps the
			// serial-number indices 15 to 30 in range.
			if (m_buffer == null || m_buffer.Length <= 46)
			{
				return false;
			}

			var sb = new StringBuilder();
			// Formats those 16 bytes as uppercase hex pairs with single spaces between them and no
			// trailing space; for example, bytes 0x0A and 0xFF give "0A FF".
			for (var i = 15; i <= 30; i++)
			{
				sb.AppendFormat("{0}{1}",
				                m_buffer[i].ToString("X2", CultureInfo.InvariantCulture),
				                i != 30 ? " " : string.Empty);
			}

			m_certificateSerialNumber = sb.ToString();

			m_stream = new MemoryStream(m_buffer);

			var position = SkipBytes(46, 11);
			if (position >= m_buffer.Length)
			{
				return false;
			}

			m_stream.Position = position;
			m_binaryReader = new BinaryReader(m_stream, Encoding.ASCII);
			m_issuerName = ReadString();
			if (m_issuerName == null)
			{
				return false;
			}
			// Three bytes are skipped before the start date, and one byte is skipped between the
			// two date strings.
			m_stream.Position += 3;

			string startDateTimeString;
			if (!TryReadDateTimeString(out startDateTimeString))
			{
				return false;
			}

			m_startDate = ParseCertificateDateTime(startDateTimeString);
			if (m_stream.Position >= m_stream.Length)
			{
				return false;
			}

			m_binaryReader.ReadByte();

			string expiryDateTimeString;
			if (!TryReadDateTimeString(out expiryDateTimeString))
			{
				return false;
			}

			m_expiryDate = ParseCertificateDateTime(expiryDateTimeString);

			position = SkipBytes(m_stream.Position, 11);
			if (position >= m_buffer.Length)
			{
				return false;
			}

			m_stream.Position = position;

			m_subject = ReadString();

			return m_subject != null;
		}

		private static DateTime ParseCertificateDateTime(string dateTimeString)
		{
			// A trailing Z is dropped. If 12 characters remain, the two-digit-year format is used,
			// otherwise the four-digit one; ParseExact throws if the text does not fit the chosen
			// format.
			dateTimeString = dateTimeString.TrimEnd('Z');
			var format = dateTimeString.Length == 12 ? "yyMMddHHmmss" : "yyyyMMddHHmmss";

			return DateTime.ParseExact(dateTimeString, format, CultureInfo.InvariantCulture);
		}

		private bool TryReadDateTimeString(out string value)
		{
			value = null;
			var remaining = m_stream.Length - m_stream.Position;
			if (remaining < 1)
			{
				return false;
			}

			// BinaryReader.ReadString reads a 7-bit-encoded length prefix, and a single byte below
			// 128 is a complete prefix. Checking that byte here ensures the string fits in the
			// remaining bytes before ReadString consumes them.
			var length = m_buffer[m_stream.Position];
			if (length > 127 || length > remaining - 1)
			{
				return false;
			}

			value = m_binaryReader.ReadString();
			return true;
		}

		/// <summary>
		/// Takes skipBytesCount steps. A step normally moves one byte; it moves two when it starts
		/// at 129 followed by a byte above 128, and three when it starts at 130 followed by 1. The
		/// result may reach or pass the end of the buffer, which callers check.
		/// </summary>
		private long SkipBytes(long index, int skipBytesCount)
		{
			while (skipBytesCount > 0 && index < m_buffer.Length)
			{
				if (index + 1 < m_buffer.Length)
				{
					if ((m_buffer[index] == 129) && (m_buffer[(index + 1)] > 128))
					{
						++index;
					}
					else
					{
						if ((m_buffer[index] == 130) &&
						    (m_buffer[(index + 1)] == 1))
						{
							index += 2;
						}
					}
				}

				--skipBytesCount;
				++index;
			}

			return index;
		}

		/// <summary>
		/// Reads a tag byte and a length byte; a length byte of 129 means the real length is in the
		/// next byte. Returns null at end of stream, on a short read or on an unknown tag.
		/// </summary>
		private string ReadString()
		{
			var tag = m_stream.ReadByte();
			var length = m_stream.ReadByte();
			if (length == 129)
			{
				length = m_stream.ReadByte();
			}

			if (tag < 0 || length < 0)
			{
				return null;
			}

			var bytes = m_binaryReader.ReadBytes(length);
			if (bytes.Length != length)
			{
				return null;
			}

			switch (tag)
			{
				case ASCII:
					return Encoding.ASCII.GetString(bytes);

				case UNICODE:
					return Encoding.BigEndianUnicode.GetString(bytes);

				default:
					return null;
			}
		}
	}
}
