/*
 * Tracks unique constraints being generated so that new names can be checked against those already
 * taken. Assigning Unique records that constraint's name and id. IsNameUnique then reports whether
 * a name is still free.
 */
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Scripting;
using System.Collections.Generic;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.ChangeTableStructure
{
	internal class GeneratedUniqueContext
	{
		private readonly Dictionary<string, string> m_generatedNames;
		private SqlUnique m_unique;

		public GeneratedUniqueContext(MetadataHelper helper)
		{
			m_generatedNames = new Dictionary<string, string>(helper);
		}

		public int LastUniqueId { get; private set; }

		public SqlUnique Unique
		{
			get { return m_unique; }
			// A null value clears Unique but keeps LastUniqueId and every name recorded so far.
			set
			{
				m_unique = value;
				if (m_unique != null)
				{
					LastUniqueId = m_unique.Id;
					// Dictionary.Add throws ArgumentException if this name was already recorded,
					// so each assigned unique must carry a new name.
					m_generatedNames.Add(m_unique.Name, m_unique.Name);
				}
			}
		}

		public bool IsNameUnique(string name)
		{
			return !m_generatedNames.ContainsKey(name);
		}
	}
}
