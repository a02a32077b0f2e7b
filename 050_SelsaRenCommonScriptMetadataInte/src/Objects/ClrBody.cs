/*
 * Base for routines implemented in a CLR assembly, adding the assembly class, method and
 * execute-as principal to SqlObject. ResolveLinks keeps the base result and, alongside it, maps
 * the assembly name and the principal name to ids. Each miss is logged and recorded as a
 * dependency without changing that result. Until the assembly id is found, SaveData writes nothing
 * of any kind.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;

namespace SelsaRen.Common.ScriptMetadata.Internal.Objects
{
	class ClrBody : SqlObject
	{
        /// <summary>
        /// -1 means the assembly is unresolved, and this is set only when ResolveLinks finds the
        /// assembly.
        /// </summary>
        int m_assemblyId = -1;
		string m_assemblyName = string.Empty;
		string m_executeAsPrincipalName = string.Empty;

        /// <summary>
        /// When false, save kinds other than assemblyModules write nothing.
        /// </summary>
        protected bool m_needSaveIntoObjects = true;

		/// <summary>
		/// Holds DBNull.Value until a principal is resolved, and the saved row turns that into -1
		/// and an empty name.
		/// </summary>
		public object ExecuteAsPrincipalId { get; set; } = DBNull.Value;

		public ClrBody(DataObjectsStore dataObjectsStore, SqlTypes objectClass) : base(dataObjectsStore, objectClass)
		{
		}

		public string AssemblyClass { get; set; }

		public string AssemblyMethod { get; set; }

		public string AssemblyName
		{
			get
			{
				return m_assemblyName;
			}
			set
			{
				m_assemblyName = ProcessStringField(SqlTypes.Assembly, m_assemblyName, value);
			}
		}

		public string ExecuteAsPrincipalName
		{
			get
			{
				return m_executeAsPrincipalName;
			}
			set
			{
				m_executeAsPrincipalName = ProcessStringField(SqlTypes.Principal, m_executeAsPrincipalName, value);
			}
		}

		public bool NullOnNullInput { get; set; }

		internal override bool ResolveLinks(bool generate, List<DependentObject> dependentObjects)
		{
			var result = base.ResolveLinks(generate, dependentObjects);

			DataObject assembly = DataObjectsStore.FindObject(SqlTypes.Assembly, m_assemblyName);
			if (assembly != null)
			{
				m_assemblyId = assembly.Id;
			}
			else
			{
				if (generate)
				{
					DataObjectsStore.SaveError(string.Format("{0} {1} ignored. Assembly [{2}] not found.", ObjectClass, ToString(), m_assemblyName));
				}
				AddDependentObject(dependentObjects, Scripting.SqlObjClass.Assembly, m_assemblyName);
			}
			// With no execute-as name there is nothing more to resolve.
			if (string.IsNullOrEmpty(m_executeAsPrincipalName))
			{
				return result;
			}

			DataObject executeAsPrincipal = DataObjectsStore.FindObject(SqlTypes.Principal, m_executeAsPrincipalName);
			if (executeAsPrincipal != null)
			{
				ExecuteAsPrincipalId = executeAsPrincipal.Id;
			}
			else
			{
				if (generate)
				{
					DataObjectsStore.SaveError(string.Format("{0} {1} ignored. Principal {2} not found.", ObjectClass, ToString(), m_executeAsPrincipalName));
				}
				AddDependentObject(dependentObjects, SqlTypes.Principal, m_executeAsPrincipalName);
			}

			return result;
		}

		internal override bool SaveData(object[] values, SaveDataEnum saveDataEnum)
		{
			if (m_assemblyId < 0)
			{
				return false;
			}
			if (saveDataEnum == SaveDataEnum.assemblyModules)
			{
				values[0] = Id;
				values[1] = m_assemblyId;
				values[2] = AssemblyClass;
				values[3] = AssemblyMethod;
				values[4] = NullOnNullInput;
				values[5] = ExecuteAsPrincipalId == DBNull.Value ? -1 : ExecuteAsPrincipalId;
				values[6] = m_assemblyName;
				// The name is written only when an id was resolved and the name is non-empty. For
				// example, an unresolved principal gives -1 and an empty string.
				values[7] = ExecuteAsPrincipalId == DBNull.Value || string.IsNullOrEmpty(m_executeAsPrincipalName) ? string.Empty : m_executeAsPrincipalName;
				return true;
			}
			return m_needSaveIntoObjects && base.SaveData(values, saveDataEnum);
		}
	}
}
