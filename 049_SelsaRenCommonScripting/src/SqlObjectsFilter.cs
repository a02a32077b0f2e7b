using System.Collections.Generic;

namespace SelsaRen.Common.Scripting
{
	/// <summary>
	/// The sys.objects type codes that an object list query reads, written as a quoted list for an
	/// IN clause: 'U', 'V'.
	/// </summary>
	public class SqlObjectsFilter
	{
		private readonly List<string> m_typeCodes = new List<string>();

		public int Length
		{
			get { return m_typeCodes.Count; }
		}

		public IList<string> TypeCodes
		{
			get { return m_typeCodes; }
		}

		internal void Add(params string[] typeCodes)
		{
			m_typeCodes.AddRange(typeCodes);
		}

		public override string ToString()
		{
			return m_typeCodes.Count == 0 ? string.Empty : "'" + string.Join("', '", m_typeCodes.ToArray()) + "'";
		}
	}
}
