/*
 * Wraps scripter metadata objects and SMO objects for SQL Server parameters, partition functions
 * and schemes, permissions, rules and schemas in the Enforce object model. Most wrappers keep
 * their source object and build dependent data, such as extended properties, data types or SMO
 * lookups, on first access, then cache it in a field. The collections are filled eagerly in their
 * constructors by walking the database's Scripter lists or an index's or table's SMO partition
 * scheme parameters. Permission sets keep one bit per permission code and compare, print and test
 * overlap by bit index.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Text;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo;
using SelsaRen.Common.Scripting;
using SelsaRen.Enforce.SqlMetaData;
using IScriptable = SelsaRen.Enforce.SqlMetaData.IScriptable;
namespace SelsaRen.Enforce.SqlServer
{
	public sealed class Parameter : DatabaseSubObject
	{
		/// <summary>
		/// All of this parameter's values are read from this scripter object, and it is also handed
		/// to DataType and ExtendedPropertyCollection.
		/// </summary>
		private readonly Sql2005Parameter scripterParameter;

		private DataType dataType;

		private ExtendedPropertyCollection extendedProperties;

		public DataType DataType
		{
			get
			{
				// The DataType is built once from the scripter parameter and the database, and the
				// same instance is returned on later reads.
				if (dataType == null)
				{
					dataType = new DataType(scripterParameter, Database);
				}
				return dataType;
			}
		}

		public string DefaultValue => scripterParameter.DefaultValue;

		public ExtendedPropertyCollection ExtendedProperties
		{
			get
			{
				if (extendedProperties == null)
				{
					// The parent procedure or function and the "PARAMETER" level are passed along,
					// so properties are read at parameter level beneath that parent.
					extendedProperties = new ExtendedPropertyCollection(scripterParameter, ParentSqlObject, "PARAMETER");
				}
				return extendedProperties;
			}
		}

		/// <summary>
		/// The parameter's ID is the scripter object's ColumnId.
		/// </summary>
		public int ID => scripterParameter.ColumnId;

		public bool IsOutputParameter => scripterParameter.IsOutput;

		public SqlServerSubObject Parent { get; }

		protected override RuledObjectBase ParentSqlObject => Parent;

		public override SqlObjectTypeScope SqlObjectType
		{
			get
			{
				// Any parent that is not a UserDefinedFunction is reported as a stored procedure
				// parameter.
				if (Parent is UserDefinedFunction)
				{
					return SqlObjectTypeScope.UserDefinedFunctionParameter;
				}
				return SqlObjectTypeScope.StoredProcedureParameter;
			}
		}

		internal Parameter(Sql2005Parameter p, SqlServerSubObject parentObject, Database db)
			: base(db, p)
		{
			scripterParameter = p;
			Parent = parentObject;
		}
	}
	public sealed class PartitionFunction : DatabaseSubObject, IScriptable
	{
		private ExtendedPropertyCollection extendedProperties;

		private PartitionFunctionParameterCollection parameters;

		/// <summary>
		/// This is internal so that PartitionFunctionParameter can read the function's type
		/// information from it.
		/// </summary>
		internal Sql2005PartitionFunction ScripterFunction { get; }

		public DateTime CreateDate => ScripterFunction.CreateDate;

		public ExtendedPropertyCollection ExtendedProperties
		{
			get
			{
				if (extendedProperties == null)
				{
					extendedProperties = new ExtendedPropertyCollection(ScripterFunction, this);
				}
				return extendedProperties;
			}
		}

		public int ID => ScripterFunction.Id;

		/// <summary>
		/// The scripter's Fanout value is reported as the number of partitions.
		/// </summary>
		public int NumberOfPartitions => ScripterFunction.Fanout;

		public PartitionFunctionParameterCollection PartitionFunctionParameters
		{
			get
			{
				if (parameters == null)
				{
					parameters = new PartitionFunctionParameterCollection(this);
				}
				return parameters;
			}
		}

		public RangeType RangeType
		{
			get
			{
				// A false BoundaryValueOnRight maps to Left and a true one maps to Right.
				if (!ScripterFunction.BoundaryValueOnRight)
				{
					return RangeType.Left;
				}
				return RangeType.Right;
			}
		}

		public object[] RangeValues
		{
			get
			{
				// A new array is built on every read, sized to the boundary count and filled in
				// enumeration order. For example, three boundary values give a three-element
				// array, and writing into that array leaves BoundaryValues unchanged.
				object[] values = new object[ScripterFunction.BoundaryValues.Count];
				int index = 0;
				foreach (Sql2005PartitionFunctionValue value in ScripterFunction.BoundaryValues)
				{
					values[index] = value.BoundaryValue;
					index++;
				}
				return values;
			}
		}

		public override SqlObjectTypeScope SqlObjectType => SqlObjectTypeScope.PartitionFunction;

		internal PartitionFunction(Sql2005PartitionFunction f, Database db)
			: base(db, f)
		{
			ScripterFunction = f;
		}

		public string Script()
		{
			// ScriptCreate returns the script through the out parameter, and it is passed back
			// unchanged.
			ScripterFunction.ScriptCreate(out var script);
			return script;
		}
	}
	public sealed class PartitionFunctionCollection : SqlObjectsBase<PartitionFunction>
	{
		public Database Parent { get; }

		internal PartitionFunctionCollection(Database db)
		{
			Parent = db;
			// The collection is filled only here, with one wrapper for each scripter partition
			// function.
			foreach (Sql2005PartitionFunction partitionFunction in db.Scripter.PartitionFunctions)
			{
				Add(new PartitionFunction(partitionFunction, db));
			}
		}
	}
	public sealed class PartitionFunctionParameter : DatabaseSubObject
	{
		public PartitionFunction Parent { get; }

		/// <summary>
		/// Every property of the parameter reads from the owning function's scripter object,
		/// because that object carries the type data of the function's input parameter.
		/// </summary>
		public string Collation => Parent.ScripterFunction.CollationName;

		public int ID => Parent.ScripterFunction.ParameterId;

		public int Length => Parent.ScripterFunction.MaxLength;

		public int NumericPrecision => Parent.ScripterFunction.TypePrecision;

		public int NumericScale => Parent.ScripterFunction.TypeScale;

		protected override RuledObjectBase ParentSqlObject => Parent;

		public override SqlObjectTypeScope SqlObjectType => SqlObjectTypeScope.PartitionFunctionParameter;

		/// <summary>
		/// The base receives the function's system type name, where the other sub-objects pass
		/// their scripter object or a name.
		/// </summary>
		internal PartitionFunctionParameter(PartitionFunction f)
			: base(f.Database, f.ScripterFunction.SystemTypeName)
		{
			Parent = f;
		}
	}
	public sealed class PartitionFunctionParameterCollection : SqlObjectsBase<PartitionFunctionParameter>
	{
		public PartitionFunction Parent { get; }

		internal PartitionFunctionParameterCollection(PartitionFunction f)
		{
			Parent = f;
			// A partition function collection always holds exactly one parameter.
			Add(new PartitionFunctionParameter(f));
		}
	}
	public sealed class PartitionScheme : DatabaseSubObject, IScriptable
	{
		private readonly Sql2005PartitionScheme scripterScheme;

		private ExtendedPropertyCollection extendedProperties;

		/// <summary>
		/// Holds the file group names once they have been read for the first time.
		/// </summary>
		private StringCollection fileGroups;

		private Microsoft.SqlServer.Management.Smo.PartitionScheme smoScheme;

		public ExtendedPropertyCollection ExtendedProperties
		{
			get
			{
				if (extendedProperties == null)
				{
					extendedProperties = new ExtendedPropertyCollection(scripterScheme, this);
				}
				return extendedProperties;
			}
		}

		public StringCollection FileGroups
		{
			get
			{
				if (fileGroups == null)
				{
					fileGroups = new StringCollection();
					// Names are added in the order the scripter's FileGroups list yields them.
					foreach (Sql2005FileGroup fileGroup in scripterScheme.FileGroups)
					{
						fileGroups.Add(fileGroup.Name);
					}
				}
				return fileGroups;
			}
		}

		public int ID => scripterScheme.Id;

		/// <summary>
		/// This is the only property that needs SMO, so reading it triggers the SmoScheme lookup.
		/// </summary>
		public string NextUsedFileGroup => SmoScheme.NextUsedFileGroup;

		public string PartitionFunction
		{
			get
			{
				// A scheme without a partition function yields an empty string instead of a null
				// reference.
				if (scripterScheme.PartitionFunction == null)
				{
					return string.Empty;
				}
				return scripterScheme.PartitionFunction.Name;
			}
		}

		internal Microsoft.SqlServer.Management.Smo.PartitionScheme SmoScheme
		{
			get
			{
				// The lookup is by Name in the SMO database's PartitionSchemes and is cached. If
				// it returns null, the field stays null and the lookup runs again on the next
				// read.
				if (smoScheme == null)
				{
					smoScheme = Database.SmoDatabase.PartitionSchemes[Name];
				}
				return smoScheme;
			}
		}

		public override SqlObjectTypeScope SqlObjectType => SqlObjectTypeScope.PartitionScheme;

		internal PartitionScheme(Sql2005PartitionScheme s, Database db)
			: base(db, s)
		{
			scripterScheme = s;
		}

		public string Script()
		{
			scripterScheme.ScriptCreate(out var script);
			return script;
		}
	}
	public sealed class PartitionSchemeCollection : SqlObjectsBase<PartitionScheme>
	{
		public Database Parent { get; }

		internal PartitionSchemeCollection(Database db)
		{
			Parent = db;
			foreach (Sql2005PartitionScheme partitionScheme in db.Scripter.PartitionSchemes)
			{
				Add(new PartitionScheme(partitionScheme, db));
			}
		}
	}
	public sealed class PartitionSchemeParameter : DatabaseSubObject
	{
		private readonly Microsoft.SqlServer.Management.Smo.PartitionSchemeParameter smoParameter;

		public int ID => smoParameter.ID;

		public SqlServerSubObject Parent { get; }

		protected override RuledObjectBase ParentSqlObject => Parent;

		public override SqlObjectTypeScope SqlObjectType => SqlObjectTypeScope.PartitionSchemeParameter;

		/// <summary>
		/// The base is named after the SMO parameter, and the parent is the index or table whose
		/// collection creates it.
		/// </summary>
		internal PartitionSchemeParameter(Microsoft.SqlServer.Management.Smo.PartitionSchemeParameter parameter, DatabaseSubObject aParent)
			: base(aParent.Database, parameter.Name)
		{
			smoParameter = parameter;
			Parent = aParent;
		}
	}
	public sealed class PartitionSchemeParameterCollection : SqlObjectsBase<PartitionSchemeParameter>
	{
		public SqlServerSubObject Parent { get; }

		internal PartitionSchemeParameterCollection(Index index)
		{
			Parent = index;
			// Three Parent hops lead from the index to the object that reports the server version.
			// Before SQL Server 2005 the collection stays empty, and SMO is not read at all.
			if (!index.Parent.Parent.Parent.IsSql2005OrGreater)
			{
				return;
			}
			foreach (Microsoft.SqlServer.Management.Smo.PartitionSchemeParameter partitionSchemeParameter in index.SmoIndex.PartitionSchemeParameters)
			{
				Add(new PartitionSchemeParameter(partitionSchemeParameter, index));
			}
		}

		internal PartitionSchemeParameterCollection(Table table)
		{
			Parent = table;
			// A table sits one level closer than an index, so two hops reach the same version
			// check.
			if (!table.Parent.Parent.IsSql2005OrGreater)
			{
				return;
			}
			foreach (Microsoft.SqlServer.Management.Smo.PartitionSchemeParameter partitionSchemeParameter in table.SmoTable.PartitionSchemeParameters)
			{
				Add(new PartitionSchemeParameter(partitionSchemeParameter, table));
			}
		}
	}
	public class PermissionInfo
	{
		private readonly Microsoft.SqlServer.Management.Smo.PermissionInfo smoPermission;

		public string ColumnName => smoPermission.ColumnName;

		public string Grantee => smoPermission.Grantee;

		/// <summary>
		/// The cast maps by underlying numeric value, so PrincipalType members must match SMO's
		/// values. The same holds for GrantorType and PermissionState.
		/// </summary>
		public PrincipalType GranteeType => (PrincipalType)smoPermission.GranteeType;

		public string Grantor => smoPermission.Grantor;

		public PrincipalType GrantorType => (PrincipalType)smoPermission.GrantorType;

		public int ObjectID => smoPermission.ObjectID;

		public string ObjectName => smoPermission.ObjectName;

		public string ObjectSchema => smoPermission.ObjectSchema;

		public PermissionState PermissionState => (PermissionState)smoPermission.PermissionState;

		internal PermissionInfo(Microsoft.SqlServer.Management.Smo.PermissionInfo pi)
		{
			smoPermission = pi;
		}

		public override string ToString()
		{
			return smoPermission.ToString();
		}
	}
	public abstract class PermissionSetBase
	{
		/// <summary>
		/// Each bit index is one permission code, and the number of codes is the BitArray's length.
		/// </summary>
		internal int NumberOfElements => Storage.Length;

		internal BitArray Storage { get; }

		internal PermissionSetBase(int numberOfElements)
		{
			// Every bit starts false, so a new set contains no permissions.
			Storage = new BitArray(numberOfElements);
		}

		internal PermissionSetBase(PermissionSetBase permissionSetBase)
		{
			// The bits are cloned, so the copy and the source can change independently.
			Storage = (BitArray)permissionSetBase.Storage.Clone();
		}

		internal abstract string PermissionEnumToString(int permCode);

		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}
			// Sets of different derived types are never equal, even when their bits match. After
			// this check, the cast below cannot yield null.
			if (GetType() != obj.GetType())
			{
				return false;
			}
			PermissionSetBase permissionSetBase = obj as PermissionSetBase;
			for (int i = 0; i < NumberOfElements; i++)
			{
				if (Storage[i] != permissionSetBase.Storage[i])
				{
					return false;
				}
			}
			return true;
		}

		public override int GetHashCode()
		{
			return Storage.GetHashCode();
		}

		public override string ToString()
		{
			StringBuilder stringBuilder = new StringBuilder();
			AddPermissionList(stringBuilder);
			return stringBuilder.ToString();
		}

		/// <summary>
		/// Appends the names of set bits in index order, separated by ", ". It returns whether any
		/// name was written. For example, with bits 0 and 2 set, it appends name(0), then ", " and
		/// name(2), and returns true. With no bits set, it appends nothing and returns false.
		/// </summary>
		internal bool AddPermissionList(StringBuilder sb)
		{
			bool isFirst = true;
			for (int i = 0; i < Storage.Count; i++)
			{
				if (Storage[i])
				{
					if (isFirst)
					{
						isFirst = false;
					}
					else
					{
						sb.Append(", ");
					}
					sb.Append(PermissionEnumToString(i));
				}
			}
			return !isFirst;
		}

		/// <summary>
		/// Returns true at the first index that is set in both sets. Null input throws
		/// ArgumentNullException, and a set of a different type throws InvalidArgumentException.
		/// </summary>
		internal bool IsOverlappedWith(PermissionSetBase anotherSet)
		{
			if (anotherSet == null)
			{
				throw new ArgumentNullException();
			}
			if (!GetType().Equals(anotherSet.GetType()))
			{
				throw new InvalidArgumentException();
			}
			for (int i = 0; i < NumberOfElements; i++)
			{
				if (Storage[i] && anotherSet.Storage[i])
				{
					return true;
				}
			}
			return false;
		}
	}
	public sealed class Rule : DefaultRuleBase
	{
		private Microsoft.SqlServer.Management.Smo.Rule smoRule;

		public DateTime CreateDate => ScripterRule.CreateDate;

		public DateTime DateLastModified
		{
			get
			{
				// Before SQL Server 2005 this returns DateTime.MinValue without performing the SMO
				// lookup.
				if (!Database.Parent.IsSql2005OrGreater)
				{
					return DateTime.MinValue;
				}
				return SmoRule.DateLastModified;
			}
		}

		public int ID => ScripterRule.Id;

		internal Sql2005Rule ScripterRule { get; }

		internal Microsoft.SqlServer.Management.Smo.Rule SmoRule
		{
			get
			{
				if (smoRule == null)
				{
					// The SMO rule is looked up by name and schema, then cached. A null result is
					// looked up again on the next access.
					smoRule = Database.SmoDatabase.Rules[Name, ScripterRule.SchemaName];
				}
				return smoRule;
			}
		}

		protected override RuledObjectBase ParentSqlObject => Parent;

		internal override Microsoft.SqlServer.Management.Smo.DefaultRuleBase SmoRuleBase => SmoRule;

		public override SqlObjectTypeScope SqlObjectType => SqlObjectTypeScope.Rule;

		internal Rule(Sql2005Rule rule, Database db)
			: base(db, rule)
		{
			ScripterRule = rule;
		}

		/// <summary>
		/// Scans every column of every table and keeps those whose Rule is this exact instance. The
		/// comparison is by reference, so only columns resolved to this wrapper match.
		/// </summary>
		public override Column[] EnumBoundColumns()
		{
			List<Column> list = new List<Column>();
			foreach (Table table in Database.Tables)
			{
				foreach (Column column in table.Columns)
				{
					if (column.Rule == this)
					{
						list.Add(column);
					}
				}
			}
			return list.ToArray();
		}

		public override UserDefinedDataType[] EnumBoundDataTypes()
		{
			List<UserDefinedDataType> list = new List<UserDefinedDataType>();
			// Uses the same reference comparison across the user-defined data types of Parent.
			foreach (UserDefinedDataType userDefinedDataType in Parent.UserDefinedDataTypes)
			{
				if (userDefinedDataType.Rule == this)
				{
					list.Add(userDefinedDataType);
				}
			}
			return list.ToArray();
		}
	}
	public class RuleCollection : SqlObjectsBase<Rule>
	{
		public Rule ActiveRule { get; set; }

		public Database Parent { get; }

		internal RuleCollection(Database aDatabase)
		{
			Parent = aDatabase;
			foreach (Sql2005Rule rule in aDatabase.Scripter.Rules)
			{
				Add(new Rule(rule, aDatabase));
			}
		}
	}
	public sealed class Schema : DatabaseSubObject, IScriptable
	{
		private readonly Sql2005Schema scripterSchema;

		private ExtendedPropertyCollection extendedProperties;

		public ExtendedPropertyCollection ExtendedProperties
		{
			get
			{
				if (extendedProperties == null)
				{
					extendedProperties = new ExtendedPropertyCollection(scripterSchema, this);
				}
				return extendedProperties;
			}
		}

		public int ID => scripterSchema.Id;

		public string Owner => scripterSchema.Owner;

		protected override RuledObjectBase ParentSqlObject => Parent;

		public override SqlObjectTypeScope SqlObjectType => SqlObjectTypeScope.Schema;

		internal Schema(Sql2005Schema schema, Database db)
			: base(db, schema)
		{
			scripterSchema = schema;
		}

		public string Script()
		{
			scripterSchema.ScriptCreate(out var script);
			return script;
		}
	}
	public sealed class SchemaCollection : SqlObjectsBase<Schema>
	{
		public Database Parent { get; }

		internal SchemaCollection(Database aDatabase)
		{
			Parent = aDatabase;
			foreach (Sql2005Schema schema in aDatabase.Scripter.Schemas)
			{
				Add(new Schema(schema, aDatabase));
			}
		}
	}
	public abstract class SchemaSqlObject : DatabaseSubObject
	{
		/// <summary>
		/// The derived schema-scoped classes share this field, which supplies Owner and Schema.
		/// </summary>
		internal readonly ISql2005SchemaScopedObject scripterSqlObject;

		public string Owner => scripterSqlObject.Owner;

		public string Schema => scripterSqlObject.SchemaName;

		/// <summary>
		/// These objects are keyed by QualifiedName rather than by their bare Name.
		/// </summary>
		internal override string Key => QualifiedName;

		internal SchemaSqlObject(Database db, ISql2005SchemaScopedObject obj)
			: base(db, obj)
		{
			scripterSqlObject = obj;
		}

		public override string ToString()
		{
			return QualifiedName;
		}

		internal override void GetDisplayName(StringBuilder sb)
		{
			// When schema qualification is turned off and the schema is "dbo", only the quoted
			// name is written. Otherwise the quoted schema, a '.', and the quoted name are
			// written. For example, an object in "sales" always renders as schema.name, while a
			// "dbo" object drops its schema under this setting.
			if (!SqlMetaData.Enforce.DefaultSchemaQualificationValue && Schema == "dbo")
			{
				RuledObjectBase.MakeIdentifier(sb, Name);
				return;
			}
			RuledObjectBase.MakeIdentifier(sb, Schema);
			sb.Append('.');
			RuledObjectBase.MakeIdentifier(sb, Name);
		}
	}
}
