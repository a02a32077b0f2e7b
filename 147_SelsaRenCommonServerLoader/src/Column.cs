/*
 * Wraps one SQL Server column and serves its properties from one of two sources: a live SMO Column
 * when built from one, or attributes cached from a snapshot once FromXml has handed it a
 * SnapReader. Every property getter asks InternalLoad first; a non-null reader makes it cache the
 * whole attribute set on the first call and return true, so the getter reads the cached value by
 * name, and otherwise the getter falls through to GetProperty on the SMO object. ToXml writes the
 * same attribute names back out and then serialises the child objects, which is why the name
 * strings in the getters, ToXml and InternalLoad must stay identical.
 */
using System.Xml;
using Microsoft.SqlServer.Management.Smo;

namespace SelsaRen.Common.ServerLoader;

/// <summary>
/// The generic argument fixes the SMO type that every GetProperty lambda below receives, so each x
/// in those lambdas is an SMO Column.
/// </summary>
public class Column : SqlNamedObject<Microsoft.SqlServer.Management.Smo.Column>, ISqlObject
{
	/// <summary>
	/// Live-mode constructor: the SMO column and its parent wrapper go to the base class, and no
	/// reader is set, so getters use the GetProperty branch until FromXml is called.
	/// </summary>
	internal Column(Microsoft.SqlServer.Management.Smo.Column OriginalObject, SqlObjectBase Parent) : base(OriginalObject, Parent)
	{
	}

	/// <summary>
	/// Snapshot-mode constructor: nothing is wrapped here, so cached values only become readable
	/// after FromXml has stored a reader.
	/// </summary>
	public Column()
	{
	}

	public bool AnsiPaddingStatus
	{
		get
		{
			bool result;
			// Same two-way pattern as every getter below: InternalLoad returns true exactly when a
			// reader is present, after loading the full attribute set once, and false in live
			// mode.
			if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
			{
				// The lazy-load template options are passed again here, so the name must match the
				// attribute written by ToXml and read in InternalLoad.
				result = XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad,
					"AnsiPaddingStatus");
			}
			else
			{
				// Live path: the lambda selects the property from the wrapped SMO column rather
				// than from the snapshot.
				result = GetProperty<bool>((x) => x.AnsiPaddingStatus);
			}

			return result;
		}
	}

	/// <summary>
	/// Declared nullable because a column may carry no collation, in which case either source can
	/// yield null.
	/// </summary>
	public string? Collation
	{
		get
		{
			string result;
			if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
			{
				result = XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad,
					"Collation");
			}
			else
			{
				result = GetProperty<string>((x) => x.Collation);
			}

			return result;
		}
	}

	/// <summary>
	/// Paired with ColumnEncryptionKeyName; both come from the same source chosen by InternalLoad,
	/// so they stay consistent within one mode.
	/// </summary>
	public int ColumnEncryptionKeyID
	{
		get
		{
			int result;
			if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
			{
				result = XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad,
					"ColumnEncryptionKeyID");
			}
			else
			{
				result = GetProperty<int>((x) => x.ColumnEncryptionKeyID);
			}

			return result;
		}
	}

	/// <summary>
	/// Returned type is non-nullable string, yet both branches pass through whatever the source
	/// holds, including null.
	/// </summary>
	public string ColumnEncryptionKeyName
	{
		get
		{
			string result;
			if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
			{
				result = XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad,
					"ColumnEncryptionKeyName");
			}
			else
			{
				result = GetProperty<string>((x) => x.ColumnEncryptionKeyName);
			}

			return result;
		}
	}

	/// <summary>
	/// Computed and ComputedText below are read independently; nothing here checks that text exists
	/// only when Computed is true.
	/// </summary>
	public bool Computed
	{
		get
		{
			bool result;
			if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
			{
				result = XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad,
					"Computed");
			}
			else
			{
				result = GetProperty<bool>((x) => x.Computed);
			}

			return result;
		}
	}

	/// <summary>
	/// Holds the computed expression text as the source stores it, or null.
	/// </summary>
	public string? ComputedText
	{
		get
		{
			string result;
			if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
			{
				result = XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad,
					"ComputedText");
			}
			else
			{
				result = GetProperty<string>((x) => x.ComputedText);
			}

			return result;
		}
	}

	public DataType DataType
	{
		get
		{
			DataType result;
			if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
			{
				// Snapshot path returns the object cached by InternalLoad, which supplied an empty
				// DataType(null, this) factory when the snapshot had none.
				result = XmlSerializationHelper.GetPropertyObjectCached<DataType?>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad,
					"DataType");
			}
			else
			{
				// Live path always wraps, even when SMO reports no data type, so callers get a
				// DataType object rather than null here.
				var dataType = GetProperty<Microsoft.SqlServer.Management.Smo.DataType?>((x) => x.DataType);
				// Passing this as parent links the wrapper back to the column for its own later
				// reads.
				result = new DataType(dataType, this);
			}

			return result;
		}
	}

	public string? Default
	{
		get
		{
			string result;
			if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
			{
				result = XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad,
					"Default");
			}
			else
			{
				result = GetProperty<string>((x) => x.Default);
			}

			return result;
		}
	}

	public DefaultConstraint DefaultConstraint
	{
		get
		{
			DefaultConstraint result;
			if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
			{
				// Unlike DataType, the cached DefaultConstraint is typed nullable and read without
				// a factory, so it depends on what InternalLoad stored.
				result = XmlSerializationHelper.GetPropertyObjectCached<DefaultConstraint?>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad,
					"DefaultConstraint");
			}
			else
			{
				var constraint = GetProperty<Microsoft.SqlServer.Management.Smo.DefaultConstraint?>((x) => x.DefaultConstraint);
				// Live path keeps null for a column with no default constraint instead of wrapping
				// a null SMO object, so callers must null-check this property.
				if (constraint != null)
				{
					result = new DefaultConstraint(constraint, this);
				}
				else
				{
					result = null;
				}
			}

			return result;
		}
	}

	public string? DefaultSchema
	{
		get
		{
			string result;
			if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
			{
				result = XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad,
					"DefaultSchema");
			}
			else
			{
				result = GetProperty<string>((x) => x.DefaultSchema);
			}

			return result;
		}
	}

	/// <summary>
	/// Returns the algorithm text as stored, or null when the source has none.
	/// </summary>
	public string? EncryptionAlgorithm
	{
		get
		{
			string result;
			if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
			{
				result = XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad,
					"EncryptionAlgorithm");
			}
			else
			{
				result = GetProperty<string>((x) => x.EncryptionAlgorithm);
			}

			return result;
		}
	}

	public ColumnEncryptionType EncryptionType
	{
		get
		{
			ColumnEncryptionType result;
			if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
			{
				// Snapshot branch parses the attribute into the enum; live branch takes the SMO
				// enum value directly.
				result = XmlSerializationHelper.GetPropertyCached<ColumnEncryptionType>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad,
					"EncryptionType");
			}
			else
			{
				result = GetProperty<Microsoft.SqlServer.Management.Smo.ColumnEncryptionType>((x) => x.EncryptionType);
			}

			return result;
		}
	}

	public ExtendedPropertyCollection ExtendedProperties
	{
		get
		{
			ExtendedPropertyCollection result;
			if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
			{
				// Cached collection comes from InternalLoad, which creates an empty
				// ExtendedPropertyCollection(null, this) when the snapshot lacks one.
				result = XmlSerializationHelper.GetPropertyObjectCached<ExtendedPropertyCollection?>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad,
					"ExtendedProperties");
			}
			else
			{
				var properties = GetProperty<Microsoft.SqlServer.Management.Smo.ExtendedPropertyCollection?>((x) => x.ExtendedProperties);
				// Live path wraps the SMO collection each time the getter runs, so repeated reads
				// produce separate wrapper objects.
				result = new ExtendedPropertyCollection(properties, this);
			}

			return result;
		}
	}

	/// <summary>
	/// Enum read from whichever source is active, as with EncryptionType.
	/// </summary>
	public GeneratedAlwaysType GeneratedAlwaysType
	{
		get
		{
			GeneratedAlwaysType result;
			if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
			{
				result = XmlSerializationHelper.GetPropertyCached<GeneratedAlwaysType>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad,
					"GeneratedAlwaysType");
			}
			else
			{
				result = GetProperty<Microsoft.SqlServer.Management.Smo.GeneratedAlwaysType>((x) => x.GeneratedAlwaysType);
			}

			return result;
		}
	}

	/// <summary>
	/// This ID comes from the column data and is separate from UniqId, which InternalLoad reads and
	/// which links child objects in the snapshot.
	/// </summary>
	public int ID
	{
		get
		{
			int result;
			if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
			{
				result = XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad,
					"ID");
			}
			else
			{
				result = GetProperty<int>((x) => x.ID);
			}

			return result;
		}
	}

	public bool Identity
	{
		get
		{
			bool result;
			if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
			{
				result = XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad,
					"Identity");
			}
			else
			{
				result = GetProperty<bool>((x) => x.Identity);
			}

			return result;
		}
	}

	/// <summary>
	/// Kept as long, with IdentitySeed, because SQL Server identities may be bigint; a column
	/// declared IDENTITY(100, 5) yields IdentitySeed 100 and IdentityIncrement 5.
	/// </summary>
	public long IdentityIncrement
	{
		get
		{
			long result;
			if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
			{
				result = XmlSerializationHelper.GetPropertyCached<long>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad,
					"IdentityIncrement");
			}
			else
			{
				result = GetProperty<long>((x) => x.IdentityIncrement);
			}

			return result;
		}
	}

	/// <summary>
	/// Read in the same way as IdentityIncrement and meaningful alongside Identity being true.
	/// </summary>
	public long IdentitySeed
	{
		get
		{
			long result;
			if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
			{
				result = XmlSerializationHelper.GetPropertyCached<long>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad,
					"IdentitySeed");
			}
			else
			{
				result = GetProperty<long>((x) => x.IdentitySeed);
			}

			return result;
		}
	}

	/// <summary>
	/// Boolean flags from here down follow the same pattern with no extra handling.
	/// </summary>
	public bool InPrimaryKey
	{
		get
		{
			bool result;
			if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
			{
				result = XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad,
					"InPrimaryKey");
			}
			else
			{
				result = GetProperty<bool>((x) => x.InPrimaryKey);
			}

			return result;
		}
	}

	public bool IsColumnSet
	{
		get
		{
			bool result;
			if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
			{
				result = XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad,
					"IsColumnSet");
			}
			else
			{
				result = GetProperty<bool>((x) => x.IsColumnSet);
			}

			return result;
		}
	}

	public bool IsDeterministic
	{
		get
		{
			bool result;
			if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
			{
				result = XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad,
					"IsDeterministic");
			}
			else
			{
				result = GetProperty<bool>((x) => x.IsDeterministic);
			}

			return result;
		}
	}

	public bool IsEncrypted
	{
		get
		{
			bool result;
			if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
			{
				result = XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad,
					"IsEncrypted");
			}
			else
			{
				result = GetProperty<bool>((x) => x.IsEncrypted);
			}

			return result;
		}
	}

	public bool IsFileStream
	{
		get
		{
			bool result;
			if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
			{
				result = XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad,
					"IsFileStream");
			}
			else
			{
				result = GetProperty<bool>((x) => x.IsFileStream);
			}

			return result;
		}
	}

	public bool IsForeignKey
	{
		get
		{
			bool result;
			if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
			{
				result = XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad,
					"IsForeignKey");
			}
			else
			{
				result = GetProperty<bool>((x) => x.IsForeignKey);
			}

			return result;
		}
	}

	public bool IsFullTextIndexed
	{
		get
		{
			bool result;
			if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
			{
				result = XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad,
					"IsFullTextIndexed");
			}
			else
			{
				result = GetProperty<bool>((x) => x.IsFullTextIndexed);
			}

			return result;
		}
	}

	public bool IsHidden
	{
		get
		{
			bool result;
			if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
			{
				result = XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad,
					"IsHidden");
			}
			else
			{
				result = GetProperty<bool>((x) => x.IsHidden);
			}

			return result;
		}
	}

	public bool IsMasked
	{
		get
		{
			bool result;
			if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
			{
				result = XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad,
					"IsMasked");
			}
			else
			{
				result = GetProperty<bool>((x) => x.IsMasked);
			}

			return result;
		}
	}

	public bool IsPersisted
	{
		get
		{
			bool result;
			if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
			{
				result = XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad,
					"IsPersisted");
			}
			else
			{
				result = GetProperty<bool>((x) => x.IsPersisted);
			}

			return result;
		}
	}

	public bool IsPrecise
	{
		get
		{
			bool result;
			if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
			{
				result = XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad,
					"IsPrecise");
			}
			else
			{
				result = GetProperty<bool>((x) => x.IsPrecise);
			}

			return result;
		}
	}

	public bool IsSparse
	{
		get
		{
			bool result;
			if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
			{
				result = XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad,
					"IsSparse");
			}
			else
			{
				result = GetProperty<bool>((x) => x.IsSparse);
			}

			return result;
		}
	}

	/// <summary>
	/// Masking text, or null, read independently of the IsMasked flag.
	/// </summary>
	public string? MaskingFunction
	{
		get
		{
			string result;
			if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
			{
				result = XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad,
					"MaskingFunction");
			}
			else
			{
				result = GetProperty<string>((x) => x.MaskingFunction);
			}

			return result;
		}
	}

	public bool NotForReplication
	{
		get
		{
			bool result;
			if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
			{
				result = XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad,
					"NotForReplication");
			}
			else
			{
				result = GetProperty<bool>((x) => x.NotForReplication);
			}

			return result;
		}
	}

	public bool Nullable
	{
		get
		{
			bool result;
			if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
			{
				result = XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad,
					"Nullable");
			}
			else
			{
				result = GetProperty<bool>((x) => x.Nullable);
			}

			return result;
		}
	}

	public bool RowGuidCol
	{
		get
		{
			bool result;
			if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
			{
				result = XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad,
					"RowGuidCol");
			}
			else
			{
				result = GetProperty<bool>((x) => x.RowGuidCol);
			}

			return result;
		}
	}

	/// <summary>
	/// Rule and RuleSchema are separate strings; nothing here combines them into a qualified name.
	/// </summary>
	public string? Rule
	{
		get
		{
			string result;
			if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
			{
				result = XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad,
					"Rule");
			}
			else
			{
				result = GetProperty<string>((x) => x.Rule);
			}

			return result;
		}
	}

	public string? RuleSchema
	{
		get
		{
			string result;
			if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
			{
				result = XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad,
					"RuleSchema");
			}
			else
			{
				result = GetProperty<string>((x) => x.RuleSchema);
			}

			return result;
		}
	}

	/// <summary>
	/// Kept as the raw int from the source with no mapping.
	/// </summary>
	public int StatisticalSemantics
	{
		get
		{
			int result;
			if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
			{
				result = XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad,
					"StatisticalSemantics");
			}
			else
			{
				result = GetProperty<int>((x) => x.StatisticalSemantics);
			}

			return result;
		}
	}

	/// <summary>
	/// Overrides the base Name so it too comes from the snapshot when a reader is present; ToString
	/// and ToXml both depend on it.
	/// </summary>
	public override string? Name
	{
		get
		{
			string result;
			if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
			{
				result = XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad,
					"Name");
			}
			else
			{
				result = GetProperty<string>((x) => x.Name);
			}

			return result;
		}
	}

	/// <summary>
	/// Stores the reader and parent id but defers loading, so the first getter call pays the cost
	/// unless ForceLoad asks for it now.
	/// </summary>
	public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
	{
		// After this assignment every getter takes the snapshot branch, since InternalLoad now
		// sees a non-null reader.
		m_reader = reader;
		m_parentId = parentId;
		// Forced load uses the options passed here; a lazy first read would instead load with the
		// lazy-load template.
		if (options.ForceLoad)
		{
			InternalLoad(m_reader, options);
		}
	}

	/// <summary>
	/// Yields the column name, which is null if the source has none.
	/// </summary>
	public override string? ToString()
	{
		return Name;
	}

	/// <summary>
	/// Serialises every scalar property as an attribute, then the child objects under this column's
	/// UniqId.
	/// </summary>
	public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
	{
		// The parent id supplied by the caller goes on the start element so the reader can attach
		// this column to its owner.
		WriteStartElement(w, parentId);
		// Each value is read through GetValueSafe around the property getter, so a value is
		// fetched from whichever source is active at the time ToXml runs.
		XmlSerializationHelper.WriteAttributeString(w, "AnsiPaddingStatus", GetValueSafe<bool>(() => AnsiPaddingStatus));
		XmlSerializationHelper.WriteAttributeString(w, "Collation", GetValueSafe<string>(() => Collation));
		XmlSerializationHelper.WriteAttributeString(w, "ColumnEncryptionKeyID", GetValueSafe<int>(() => ColumnEncryptionKeyID));
		XmlSerializationHelper.WriteAttributeString(w, "ColumnEncryptionKeyName", GetValueSafe<string>(() => ColumnEncryptionKeyName));
		XmlSerializationHelper.WriteAttributeString(w, "Computed", GetValueSafe<bool>(() => Computed));
		XmlSerializationHelper.WriteAttributeString(w, "ComputedText", GetValueSafe<string>(() => ComputedText));
		XmlSerializationHelper.WriteAttributeString(w, "Default", GetValueSafe<string>(() => Default));
		XmlSerializationHelper.WriteAttributeString(w, "DefaultSchema", GetValueSafe<string>(() => DefaultSchema));
		XmlSerializationHelper.WriteAttributeString(w, "EncryptionAlgorithm", GetValueSafe<string>(() => EncryptionAlgorithm));
		XmlSerializationHelper.WriteAttributeString(w, "EncryptionType", GetValueSafe<ColumnEncryptionType>(() => EncryptionType));
		XmlSerializationHelper.WriteAttributeString(w, "GeneratedAlwaysType", GetValueSafe<GeneratedAlwaysType>(() => GeneratedAlwaysType));
		XmlSerializationHelper.WriteAttributeString(w, "ID", GetValueSafe<int>(() => ID));
		XmlSerializationHelper.WriteAttributeString(w, "Identity", GetValueSafe<bool>(() => Identity));
		XmlSerializationHelper.WriteAttributeString(w, "IdentityIncrement", GetValueSafe<long>(() => IdentityIncrement));
		XmlSerializationHelper.WriteAttributeString(w, "IdentitySeed", GetValueSafe<long>(() => IdentitySeed));
		XmlSerializationHelper.WriteAttributeString(w, "InPrimaryKey", GetValueSafe<bool>(() => InPrimaryKey));
		XmlSerializationHelper.WriteAttributeString(w, "IsColumnSet", GetValueSafe<bool>(() => IsColumnSet));
		XmlSerializationHelper.WriteAttributeString(w, "IsDeterministic", GetValueSafe<bool>(() => IsDeterministic));
		XmlSerializationHelper.WriteAttributeString(w, "IsFileStream", GetValueSafe<bool>(() => IsFileStream));
		XmlSerializationHelper.WriteAttributeString(w, "IsForeignKey", GetValueSafe<bool>(() => IsForeignKey));
		XmlSerializationHelper.WriteAttributeString(w, "IsFullTextIndexed", GetValueSafe<bool>(() => IsFullTextIndexed));
		XmlSerializationHelper.WriteAttributeString(w, "IsHidden", GetValueSafe<bool>(() => IsHidden));
		XmlSerializationHelper.WriteAttributeString(w, "IsMasked", GetValueSafe<bool>(() => IsMasked));
		XmlSerializationHelper.WriteAttributeString(w, "IsPersisted", GetValueSafe<bool>(() => IsPersisted));
		XmlSerializationHelper.WriteAttributeString(w, "IsPrecise", GetValueSafe<bool>(() => IsPrecise));
		XmlSerializationHelper.WriteAttributeString(w, "IsSparse", GetValueSafe<bool>(() => IsSparse));
		XmlSerializationHelper.WriteAttributeString(w, "MaskingFunction", GetValueSafe<string>(() => MaskingFunction));
		XmlSerializationHelper.WriteAttributeString(w, "NotForReplication", GetValueSafe<bool>(() => NotForReplication));
		XmlSerializationHelper.WriteAttributeString(w, "Nullable", GetValueSafe<bool>(() => Nullable));
		XmlSerializationHelper.WriteAttributeString(w, "RowGuidCol", GetValueSafe<bool>(() => RowGuidCol));
		XmlSerializationHelper.WriteAttributeString(w, "Rule", GetValueSafe<string>(() => Rule));
		XmlSerializationHelper.WriteAttributeString(w, "RuleSchema", GetValueSafe<string>(() => RuleSchema));
		XmlSerializationHelper.WriteAttributeString(w, "StatisticalSemantics", GetValueSafe<int>(() => StatisticalSemantics));
		XmlSerializationHelper.WriteAttributeString(w, "Name", GetValueSafe<string>(() => Name));
		// IsEncrypted sits after Name here and in InternalLoad, out of step with the getter order;
		// only the attribute name, not position, links them.
		XmlSerializationHelper.WriteAttributeString(w, "IsEncrypted", GetValueSafe<bool>(() => IsEncrypted));
		// State and UserData come from the base class and are stored as attributes like the
		// column's own values.
		XmlSerializationHelper.WriteAttributeString(w, "State", GetValueSafe<SQLState>(() => State));
		XmlSerializationHelper.WriteAttributeString(w, "UserData", GetValueSafe<object>(() => UserData));
		// Children are written only after WriteEndElement, each tagged with UniqId rather than the
		// caller's parent id.
		WriteEndElement(w);
		// Null-conditional calls skip any child that is absent, such as a DefaultConstraint
		// returned as null from the live path.
		Urn?.ToXml(w, UniqId, options);
		ExtendedProperties?.ToXml(w, UniqId, options);
		DataType?.ToXml(w, UniqId, options);
		DefaultConstraint?.ToXml(w, UniqId, options);
		Properties?.ToXml(w, UniqId, options);
	}

	/// <summary>
	/// Returns whether snapshot data is in use, loading every attribute and child into the cache on
	/// the first call with a reader.
	/// </summary>
	protected override bool InternalLoad(SnapReader? reader, SnapOptions options)
	{
		// No reader means live mode; getters take the SMO branch on false.
		if (reader == null)
		{
			return false;
		}

		if (!m_loaded)
		{
			// The flag is set before any read, so a call arriving during this block, such as a
			// getter re-entering, sees it set and returns true without reloading.
			m_loaded = true;
			// UniqId is assigned to the object first because the child objects read below are
			// keyed by it.
			UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
			// Results of these reads are discarded; the calls matter for filling the cache that
			// getters later query by the same names.
			XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "AnsiPaddingStatus");
			XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Collation");
			XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "ColumnEncryptionKeyID");
			XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "ColumnEncryptionKeyName");
			XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "Computed");
			XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "ComputedText");
			XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Default");
			XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "DefaultSchema");
			XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "EncryptionAlgorithm");
			XmlSerializationHelper.GetPropertyCached<ColumnEncryptionType>(reader, this, options, "EncryptionType");
			XmlSerializationHelper.GetPropertyCached<GeneratedAlwaysType>(reader, this, options, "GeneratedAlwaysType");
			XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "ID");
			XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "Identity");
			XmlSerializationHelper.GetPropertyCached<long>(reader, this, options, "IdentityIncrement");
			XmlSerializationHelper.GetPropertyCached<long>(reader, this, options, "IdentitySeed");
			XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "InPrimaryKey");
			XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsColumnSet");
			XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsDeterministic");
			XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsFileStream");
			XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsForeignKey");
			XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsFullTextIndexed");
			XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsHidden");
			XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsMasked");
			XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsPersisted");
			XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsPrecise");
			XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsSparse");
			XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "MaskingFunction");
			XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "NotForReplication");
			XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "Nullable");
			XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "RowGuidCol");
			XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Rule");
			XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "RuleSchema");
			XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "StatisticalSemantics");
			XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Name");
			XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsEncrypted");
			XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State");
			XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData");
			// Object-valued children are read with GetPropertyObjectCached; Urn gets no factory,
			// unlike the four that follow.
			XmlSerializationHelper.GetPropertyObjectCached<Urn?>(reader, this, options, "Urn");
			// The factory supplies an empty collection owned by this column when the snapshot
			// holds none, matching what the ExtendedProperties getter expects.
			XmlSerializationHelper.GetPropertyObjectCached<ExtendedPropertyCollection?>(reader, this, options, "ExtendedProperties",
				() => new ExtendedPropertyCollection(null, this));
			XmlSerializationHelper.GetPropertyObjectCached<DataType?>(reader, this, options, "DataType", () => new DataType(null, this));
			XmlSerializationHelper.GetPropertyObjectCached<DefaultConstraint?>(reader, this, options, "DefaultConstraint", () =>
				new DefaultConstraint(null, this)
			);
			// Property collection is built with only the parent, unlike the other factories that
			// also take a null original object.
			XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection?>(reader, this, options, "Properties", () =>
				new SqlPropertyCollection(this)
			);
		}

		// Reached on every call with a reader, including repeat calls after the first load, so
		// getters keep reading the cache.
		return true;
	}
}
