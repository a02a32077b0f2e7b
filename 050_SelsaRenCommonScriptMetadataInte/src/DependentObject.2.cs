using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.Scripting;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace SelsaRen.Common.ScriptMetadata.Internal
{
	/// <summary>
	/// Specific class for keeping object references which comparsion between simple global SqlObject and DependentObject so graph is working properly
	/// and we need to have few simple properties which will allow them to be used as keys in dictionaries.
	/// </summary>
	internal class DependentObject
	{
		/// <summary>
		/// Identity is class, schema and name; the class is a flags value, so one instance can
		/// stand for several object kinds at once.
		/// </summary>
		private readonly SqlObjClass m_objClass;
		private readonly String m_schema;
		private readonly String m_name;
		private int? m_hashCode;

		/// <summary>
		/// Case-sensitive by default; set before the instance goes into a hash set, since the hash
		/// code is cached on first use.
		/// </summary>
		private StringComparer m_comparer = StringComparer.InvariantCulture;

		/// <summary>
		/// Constructs an instance from SqlObjClass
		/// </summary>
		/// <param name="objClass"></param>
		/// <param name="schema"></param>
		/// <param name="name"></param>
		internal DependentObject(SqlObjClass objClass, String schema, String name)
		{
			m_objClass = objClass;
			m_schema = schema;
			m_name = name;
		}

		/// <summary>
		/// Constructs instance from SqlTypes. It will create SqlObjClass via reverse transformation from GeneralHelper.TypeTransform .
		/// </summary>
		/// <param name="types"></param>
		/// <param name="schema"></param>
		/// <param name="name"></param>
		internal DependentObject(SqlTypes types, String schema, String name)
		{
			m_objClass = 0;
			// Every SqlTypes flag present in types adds its mapped SqlObjClass flags, so a
			// combined type mask yields a combined class mask; an unmapped mask leaves the class
			// at 0.
			foreach (KeyValuePair<SqlTypes, SqlObjClass> kvp in Helpers.GeneralHelper.TypeTransform)
			{
				if ((types & kvp.Key) > 0)
				{
					m_objClass |= kvp.Value;
				}
			}
			m_schema = schema;
			m_name = name;
		}

		public SqlObjClass ObjClass
		{
			get { return m_objClass; }
		}

		public String Schema
		{
			get { return m_schema; }
		}

		public String Name
		{
			get { return m_name; }
		}

		public StringComparer Comparer
		{
			get { return m_comparer; }
			set { m_comparer = value; }
		}

		public override Int32 GetHashCode()
		{
			if (!m_hashCode.HasValue)
			{
				// The class is left out of the hash on purpose, because Equals treats overlapping
				// classes as equal and they must hash alike.
				m_hashCode = Comparer.GetHashCode(this.Name) ^ Comparer.GetHashCode(this.Schema);
			}
			return m_hashCode.Value;
		}

		public override Boolean Equals(Object obj)
		{
			DependentObject other = obj as DependentObject;

			if (other == null)
			{
				return false;
			}

			// Classes only need to share one flag, so a class of 0 never equals anything,
			// including itself.
			if ((this.m_objClass & other.m_objClass) == 0)
			{
				return false;
			}

			return Comparer.Equals(this.m_name, other.m_name) &&
				   Comparer.Equals(this.m_schema, other.m_schema);
		}

		/// <summary>
		/// Method which compares two DependentObject instances, with following check, ObjClass must be exact same
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		public Boolean StrongEquals(Object obj)
		{
			DependentObject other = obj as DependentObject;

			if (other == null)
			{
				return false;
			}

			// Unlike Equals, both class masks must match exactly, yet GetHashCode still ignores
			// the class, so both modes can share one hash.
			if (m_objClass != other.m_objClass)
			{
				return false;
			}

			return Comparer.Equals(m_name, other.m_name) &&
				   Comparer.Equals(m_schema, other.m_schema);
		}

		public override String ToString()
		{
			return String.Format(CultureInfo.InvariantCulture, "{0}: {1}.{2}", m_objClass, m_schema, m_name);
		}
	}
}
