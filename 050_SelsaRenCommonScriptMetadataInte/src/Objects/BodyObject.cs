/*
 * Holds the body-level settings of a routine, such as its definition text, encryption, schema
 * binding and execute-as principal, on top of SqlObject. SaveData fills three row kinds: a body
 * row, an id-only row for encrypted routines, and for any other kind the base row unless
 * NeedSaveIntoObjects was cleared. ResolveLinks resolves the base links first, then maps the
 * execute-as principal name to an id, recording a dependency when the principal is missing.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects.Interfaces;
using SqlObjClass = SelsaRen.Common.Scripting.SqlObjClass;

namespace SelsaRen.Common.ScriptMetadata.Internal.Objects
{
	/// <summary>
	/// Base for routines with body - stored procedures, functions, triggers
	/// </summary>
	internal class BodyObject : SqlObject, IBodyContent
	{
		/// <summary>
		/// Kept as 0 or 1 behind the bool IsEncrypted, and the encryptedObjects case tests this
		/// field directly.
		/// </summary>
		private int m_isEncrypted;
		private string m_definition = string.Empty;
		private bool m_isSchemaBound;
		private bool m_usesDatabaseCollations;
		private bool m_isRecompiled;
		private bool m_nullOnNullInput;
		/// <summary>
		/// -1 means there is no principal id, and assigning DBNull also turns the value into -1.
		/// </summary>
		private object m_executeAsPrincipalId = -1;
		private string m_executeAsPrincipalName = string.Empty;
        bool m_usesNativeCompilation;

        bool m_needSaveIntoObjects = true;

		/// <summary>
		/// The quoted-identifier and ANSI-null settings are copied from the store when the object
		/// is constructed, so they reflect the store's state at that moment.
		/// </summary>
		protected BodyObject(DataObjectsStore dataObjectsStore, SqlTypes objectClass) : base(dataObjectsStore, objectClass)
		{
			IsQuotedIdentifiers = dataObjectsStore.IsQuotedIdentifiersOn;
			IsAnsiNulls = dataObjectsStore.IsAnsiNullsOn;
		}

		public bool IsEncrypted
		{
			get
			{
				return m_isEncrypted == 1;
			}
			set
			{
				m_isEncrypted = value ? 1 : 0;
			}
		}

		public string Definition
		{
			get
			{
				return m_definition;
			}
			set
			{
				m_definition = value;
			}
		}

		public bool IsSchemaBound
		{
			get
			{
				return m_isSchemaBound;
			}
			set
			{
				m_isSchemaBound = value;
			}
		}

		public bool UsesDatabaseCollations
		{
			get
			{
				return m_usesDatabaseCollations;
			}
			set
			{
				m_usesDatabaseCollations = value;
			}
		}

		public bool IsRecompiled
		{
			get
			{
				return m_isRecompiled;
			}
			set
			{
				m_isRecompiled = value;
			}
		}

		public bool NullOnNullInput
		{
			get
			{
				return m_nullOnNullInput;
			}
			set
			{
				m_nullOnNullInput = value;
			}
		}

		public object ExecuteAsPrincipalId
		{
			get
			{
				return m_executeAsPrincipalId;
			}
			set
			{
				if (value == DBNull.Value)
				{
					m_executeAsPrincipalId = -1;
				}
				else
				{
					m_executeAsPrincipalId = value;
				}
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
				// The comparison runs case-insensitively on the result of ProcessStringField.
				// CALLER, SELF and OWNER are all replaced by the metadata source's current user,
				// so for example "owner" is stored as that user's name and later looked up as a
				// principal.
				m_executeAsPrincipalName = ProcessStringField(SqlTypes.Principal, m_executeAsPrincipalName, value);
				if (string.Compare(m_executeAsPrincipalName, "CALLER", StringComparison.InvariantCultureIgnoreCase) == 0
					|| string.Compare(m_executeAsPrincipalName, "SELF", StringComparison.InvariantCultureIgnoreCase) == 0
					|| string.Compare(m_executeAsPrincipalName, "OWNER", StringComparison.InvariantCultureIgnoreCase) == 0)
				{
					m_executeAsPrincipalName = DataObjectsStore.MetadataSource.CurrentUser;
				}
			}
		}

		public bool UsesNativeCompilation
		{
			get
			{
				return m_usesNativeCompilation;
			}
			set
			{
				m_usesNativeCompilation = value;
			}
		}

		/// <summary>
		/// procedure may been saved in SaveData already
		/// </summary>
		protected internal bool NeedSaveIntoObjects
		{
			get => m_needSaveIntoObjects;
            set => m_needSaveIntoObjects = value;
        }

		internal override bool SaveData(object[] values, SaveDataEnum saveDataEnum)
		{
			switch (saveDataEnum)
			{
				case SaveDataEnum.objectsBodies:
					values[0] = Id;
					// Encryption is written as an int 1 or 0, while the other flags are written as
					// bools.
					values[1] = IsEncrypted ? 1 : 0;
					values[2] = Definition;
					values[3] = IsAnsiNulls;
					values[4] = IsQuotedIdentifiers;
					values[5] = IsSchemaBound;
					values[6] = UsesDatabaseCollations;
					values[7] = IsRecompiled;
					values[8] = NullOnNullInput;
					values[9] = ExecuteAsPrincipalId;
					values[10] = UsesNativeCompilation;
					return true;
				case SaveDataEnum.encryptedObjects:
					if (m_isEncrypted > 0)
					{
						values[0] = Id;
						return true;
					}
					return false;
				default:
					// Any other save kind falls through to the base row, but only while
					// NeedSaveIntoObjects is true.
					return NeedSaveIntoObjects && base.SaveData(values, saveDataEnum);

			}
		}

		internal override bool ResolveLinks(bool generate, List<DependentObject> dependentObjects)
		{
			// A base failure stops resolution only when generating. Otherwise the principal below
			// is still checked, so its dependency is collected too.
			if (!base.ResolveLinks(generate, dependentObjects) && generate)
			{
				return false;
			}
			if (!string.IsNullOrEmpty(m_executeAsPrincipalName))
			{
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
					// A missing principal is logged and recorded but does not fail resolution, and
					// ExecuteAsPrincipalId keeps its earlier value.
					AddDependentObject(dependentObjects, SqlTypes.Principal, m_executeAsPrincipalName);
				}
			}
			return true;
		}
	}
}
