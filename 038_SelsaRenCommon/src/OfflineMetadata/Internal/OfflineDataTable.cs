/*
 * Wraps a SimpleDataTable so that it can act as a join input or a join result, and declares a
 * seed/increment value type with value equality. OfflineDataTable is itself an Evaluator whose
 * GetResult returns the same instance, so a stored table can be passed wherever an evaluator input
 * is expected.
 */
using SelsaRen.Common.OfflineMetadata.Evaluators;
using SelsaRen.Common.Scripting.Types;
using System.Data;

namespace SelsaRen.Common.OfflineMetadata.Internal
{
	/// <summary>
	/// Two instances are equal when both seed and increment match; the hash XORs the two hashes, so
	/// equal parameters hash alike.
	/// </summary>
	internal struct IdentityParameters
	{
		private decimal m_seed;
		private decimal m_increment;
		internal decimal Seed
		{
			get
			{
				return this.m_seed;
			}
			set
			{
				this.m_seed = value;
			}
		}
		internal decimal Increment
		{
			get
			{
				return this.m_increment;
			}
			set
			{
				this.m_increment = value;
			}
		}

		public static bool operator ==(IdentityParameters value1, IdentityParameters value2)
		{
			return value1.Equals(value2);
		}
		public static bool operator !=(IdentityParameters value1, IdentityParameters value2)
		{
			return !value1.Equals(value2);
		}
		public override bool Equals(object obj)
		{
			if (!(obj is IdentityParameters)) return false;

			var identity = (IdentityParameters)obj;

			return (m_seed == identity.m_seed) && (m_increment == identity.m_increment);
		}
		public override int GetHashCode()
		{
			return m_seed.GetHashCode() ^ m_increment.GetHashCode();
		}

	}

	public class OfflineDataTable : Evaluator
	{
		private readonly SimpleDataTable m_data;

		public OfflineDataTable()
		{
			m_data = new SimpleDataTable();
		}

		/// <summary>
		/// Used by Clone to wrap the copied data without first creating an empty table.
		/// </summary>
		private OfflineDataTable(SimpleDataTable data)
		{
			m_data = data;
		}

		public SimpleDataColumnCollection Columns
		{
			get
			{
				return m_data.Columns;
			}
		}

		public SimpleDataRowCollection Rows
		{
			get
			{
				return m_data.Rows;
			}
		}

		public string Name
		{
			get
			{
				return m_data.Name;
			}

			set
			{
				m_data.Name = value;
			}
		}

		public SimpleDataRow NewRow()
		{
			return m_data.NewRow();
		}

		public void AddRow(object[] values)
		{
			m_data.AddRow(values);
		}
		
		public OfflineDataTable Clone()
		{
			return new OfflineDataTable(m_data.Clone());
		}

		public SimpleDataTableReader GetReader()
		{
			return new SimpleDataTableReader(m_data);
		}

		public DataTable ConvertToDataTable()
		{
			return m_data.ConvertToDataTable();
		}

		/// <summary>
		/// Returns this instance rather than a copy, so a caller that changes the result changes
		/// this table.
		/// </summary>
		public override OfflineDataTable GetResult()
		{
			return this;
		}
	}
}
