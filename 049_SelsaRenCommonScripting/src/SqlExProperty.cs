/*
 * Models one SQL Server extended property: its name, its value and up to three level type/name
 * pairs that place it on a database, schema, object or child object. It generates the T-SQL to
 * add, update and drop it, and the EXISTS test used to guard those scripts. Every script branches
 * on Formater.Options.ScriptCompatibility. Pre-2005 levels are mapped to the sp_ procedures'
 * USER/TYPE layout and read from dbo.sysproperties, while 2005 and later use SCHEMA layout and
 * sys.extended_properties. The formatted value is cached in a field that the writer-based
 * ScriptCreate overwrites, through ReformatValue and then ReformatValueToBinary, when writing the
 * script fails. CollectionKey is likewise computed once and cached.
 */
using SelsaRen.Common.Scripting;
using System;
using System.Collections;
using System.Data.SqlTypes;
using System.Globalization;
using System.Reflection;
using System.Text;

namespace SelsaRen.Common.Scripting
{
	/// <summary>
	/// SQL extended property class
	/// </summary>
	public class SqlExProperty : SqlSubObject
	{
		#region Fields

		#region Private

		/// <summary>
		/// Cache for CollectionKey. It is filled on first read and is never cleared by this class.
		/// </summary>
		private string collectionKey = String.Empty;

		/// <summary>
		/// Raw level type/name pairs as loaded or deserialized. Type values are compared as strings
		/// such as "SCHEMA", "USER", "TYPE" or "INDEX"; a null type means that level is not used.
		/// </summary>
		private object level0Type = null;
		private object level0Name = null;
		private object level1Type = null;
		private object level1Name = null;
		private object level2Type = null;
		private object level2Name = null;
		/// <summary>
		/// Backing field for Value. The ValueType setter may replace a string here with a converted
		/// object.
		/// </summary>
		private object propertyValue = null;

		/// <summary>
		/// Starts at -1 and is only read or written through SubobjectId.
		/// </summary>
		private int subObjectId = -1;
		
		#endregion

		#region Public

		/// <summary>
		/// Class name
		/// </summary>
		public const string CLASS_NAME = "Extended Property";

		#endregion

		#endregion

		#region Properties

		#region Public

		/// <summary>
		/// Builds a dot-joined key from the three level pairs plus Name. Null type fields become
		/// the literal text NULL, and names go through Formater.GetFormatedValue. Because the
		/// result is cached, changing a level or the Name after the first read does not change the
		/// key.
		/// </summary>
		internal string CollectionKey
		{
			get
			{
				if (collectionKey.Length == 0)
				{
					// For example, types SCHEMA/TABLE/null with names dbo/T/null and Name P give
					// "SCHEMA.{dbo}.TABLE.{T}.NULL.{null}.{P}", where each brace is whatever
					// GetFormatedValue returns for that value.
					collectionKey = String.Format(CultureInfo.InvariantCulture,
												  "{0}.{1}.{2}.{3}.{4}.{5}.{6}",
												  level0Type ?? "NULL",
												  Formater.GetFormatedValue(level0Name),
												  level1Type ?? "NULL",
												  Formater.GetFormatedValue(level1Name),
												  level2Type ?? "NULL",
												  Formater.GetFormatedValue(level2Name),
												  Formater.GetFormatedValue(Name));
				}
				return collectionKey;
			}
		}

		/// <summary>
		/// Returns Key
		/// </summary>
		public override string Key
		{
			get
			{
				// Key and CollectionKey are the same string, so two properties with equal levels
				// and name share a key.
				return CollectionKey;
			}
		}

		/// <summary>
		/// The six level properties are plain pass-throughs marked for XML serialization. Setting
		/// them does not reset the cached CollectionKey or formatedValue.
		/// </summary>
		[XmlSerializable]
		public object Level0Type
		{
			get { return level0Type; }
			set { level0Type = value; }
		}

		[XmlSerializable]
		public object Level0Name
		{
			get { return level0Name; }
			set { level0Name = value; }
		}

		[XmlSerializable]
		public object Level1Type
		{
			get { return level1Type; }
			set { level1Type = value; }
		}

		[XmlSerializable]
		public object Level1Name
		{
			get { return level1Name; }
			set { level1Name = value; }
		}

		[XmlSerializable]
		public object Level2Type
		{
			get { return level2Type; }
			set { level2Type = value; }
		}

		[XmlSerializable]
		public object Level2Name
		{
			get { return level2Name; }
			set { level2Name = value; }
		}

		/// <summary>
		/// Plain pass-through, but FormatedValue caches its text on first read, so a later change
		/// of Value is not reflected in ScriptCreate.
		/// </summary>
		[XmlSerializable]
		public object Value
		{
			get { return propertyValue; }
			set { propertyValue = value; }
		}

		/// <summary>
		/// The getter reports the runtime type of Value. The setter converts the value and
		/// therefore needs Value already set as a string: it only converts when propertyValue is
		/// currently a string.
		/// </summary>
		[XmlSerializable]
		public string ValueType
		{
			get
			{
				return Value.GetType().FullName;
			}
			set
			{
				// The type name is resolved only within the calling assembly. If it is not found
				// there, the value stays unchanged.
				Type type = Assembly.GetCallingAssembly().GetType(value);
				if (type != null && propertyValue is string)
				{
					propertyValue = XmlSerializationHelper.GetAppropriateValue(type, (string)propertyValue);
				}
			}
		}

		#region Overrides for Properties

		/// <summary>
		/// Determines whether <paramref name="subObjectToMatch"/> matches current sql extended property object.
		/// </summary>
		/// <param name="subObjectToMatch">The sub object to match.</param>
		/// <returns>
		/// 	<c>true</c> if matches; otherwise, <c>false</c>.
		/// </returns>
		public override bool Matches(SqlSubObject subObjectToMatch)
		{
			// Any non-SqlExProperty argument is a mismatch. Otherwise base.Matches must hold and
			// all six level values must compare equal through CompareObject; a null on both sides
			// counts as equal.
			SqlExProperty typedSubObjectToMatch = subObjectToMatch as SqlExProperty;
			if(typedSubObjectToMatch == null)
			{
				return false;
			}

			// The level fields are objects, so they are compared by value here, as Equals below
			// also does.
			return base.Matches(subObjectToMatch) &&
				(CompareObject(Level0Type, typedSubObjectToMatch.Level0Type)
				&& CompareObject(Level0Name, typedSubObjectToMatch.Level0Name)
				&& CompareObject(Level1Type, typedSubObjectToMatch.Level1Type)
				&& CompareObject(Level1Name, typedSubObjectToMatch.Level1Name)
				&& CompareObject(Level2Type, typedSubObjectToMatch.Level2Type)
				&& CompareObject(Level2Name, typedSubObjectToMatch.Level2Name));
		}

		/// <summary>
		/// Returns the class name of the object
		/// </summary>
		public override string ObjectClassName
		{
			get
			{
				return CLASS_NAME;
			}
		}
		#endregion

		#region Scripts

		/// <summary>
		/// Returns ExistsStatement
		/// </summary>
		public override string ExistsStatement
		{
			get
			{
				// When this option is on, the check uses ::fn_listextendedproperty with the same
				// positional arguments as the sp_ procedures, whatever the compatibility level.
				if (Formater.Options.UseFnListExtendedProperty)
				{
					#region sp_ compatibility
					// No parent means a database-level property, so all six level arguments are
					// NULL.
					if (this.Parent == null)
					{
						//select * from ::fn_listextendedproperty(N'Extended property on database', NULL, NULL, NULL, NULL, NULL, NULL);
						return String.Format(CultureInfo.InvariantCulture,
							"EXISTS(SELECT * FROM ::fn_listextendedproperty (N{0}, NULL, NULL, NULL, NULL, NULL, NULL))",
							Formater.SqlQuoted(this.Name));
					}
					else if (this.Parent.ObjectClass == SqlObjClass.DataType)
					{
						// A data type's property may be stored either directly under TYPE at level
						// 0, or under SCHEMA owner with TYPE at level 1. The UNION finds it under
						// either layout, so only the owner placed in the SCHEMA form needs
						// resolving.
						string owner = this.Parent.Owner;
						// Owner resolution used again in FormatedLevel0Name. In Sync scripts with
						// ManageOwners, ExcludeAlways forces "dbo".
						// ExcludeIfDifferentFromConnected does so when the parent owner differs
						// from Formater.CurrentUser. ExcludeIfDifferentFromDbo does so when the
						// owner is not "dbo". Any other mode keeps the parent's owner.
						if (this.Formater.Options.ManageOwners
							&& this.Formater.Options.ScriptType == ObjectScriptType.Sync)
						{
							switch (this.Formater.Options.IncludingOwnersType)
							{
								case IncludingOwners.ExcludeAlways:
									owner = "dbo";
									break;
								case IncludingOwners.ExcludeIfDifferentFromConnected:
									if (this.Parent.Owner != this.Formater.CurrentUser)
										owner = "dbo";
									break;
								case IncludingOwners.ExcludeIfDifferentFromDbo:
									if (this.Parent.Owner != "dbo")
										owner = "dbo";
									break;
							}
						}
						else if (this.Formater.Options.UseMappedOwners
							&& this.Parent != null
							&& !String.IsNullOrEmpty(this.Parent.MappedOwner))
						{
							// Mapped owners apply only when the Sync owner management above is off
							// and a non-empty mapped owner exists.
							owner = this.Parent.MappedOwner;
						}
						//select * from ::fn_listextendedproperty(N'EXPROP', N'SCHEMA', N'dbo', N'TYPE', N'TYPE', NULL, NULL);
						//UNION
						//SELECT * FROM ::fn_listextendedproperty(N'EXPROP', N'TYPE', N'TYPE', NULL, NULL, NULL, NULL)
						return String.Format(CultureInfo.InvariantCulture,
							"EXISTS(SELECT * FROM ::fn_listextendedproperty (N{0}, 'TYPE', N{1}, NULL, NULL, NULL, NULL) UNION SELECT * FROM ::fn_listextendedproperty (N{0}, 'SCHEMA', N{2}, 'TYPE', N{1}, NULL, NULL))",
							Formater.SqlQuoted(this.Name), 
							Formater.SqlQuoted(this.Parent.Name),
							Formater.SqlQuoted(owner));
					}
					else
					{
						// The general case passes the remapped level pairs from the Formated*
						// properties, so this check uses the same argument forms as the sp_
						// script.
						return String.Format(CultureInfo.InvariantCulture,
							"EXISTS(SELECT * FROM ::fn_listextendedproperty (N{0}, {1}, {2}, {3}, {4}, {5}, {6}))",
							Formater.SqlQuoted(this.Name),
							this.FormatedLevel0Type,
							this.FormatedLevel0Name,
							this.FormatedLevel1Type,
							this.FormatedLevel1Name,
							this.FormatedLevel2Type,
							this.FormatedLevel2Name);
					}
					#endregion
				}
				else if (this.Formater.Options.ScriptCompatibility >= ScriptCompatibilityLevel.Sql2005)
				{
					// A non-string Level0Type gives null here, and the switch then takes its
					// default branch.
					string level0 = Level0Type == null ? String.Empty : Level0Type as String;
					#region SCHEMA
					switch (level0)
					{
						case "SCHEMA":
							// SCHEMA with no level 1 is a property on the schema itself, looked up
							// through SCHEMA_ID of the level-0 name.
							if (Level1Type == null)
							{
								//WHERE class = 3 and name = of_Name and major_id = SCHEMA_ID(of_Schema);
								return String.Format(CultureInfo.InvariantCulture,
									"EXISTS(SELECT * FROM sys.extended_properties ep WHERE ep.[class]=3 AND ep.[name]=N{0} AND ep.[major_id]=SCHEMA_ID({1}))",
									Formater.SqlQuoted(this.Name),
									this.FormatedLevel0Name);
							}
							// With a level-2 type present, every inner case returns, so the
							// level-1 switch below is only reached for SCHEMA/object properties
							// without a child.
							if (Level2Type != null)
							{
								string level2 = Level2Type == null ? String.Empty : Level2Type as String;
								switch (level2)
								{
									// Child lookups identify the owning object by
									// Parent.QualifiedName through OBJECT_ID. They match the child
									// by name in the catalog view joined on major_id/minor_id,
									// because minor_id holds the child's id rather than its name.
									case "PARAMETER":
										//WHERE class = 2 and name = of_Name and major_id = OBJECT_ID(of_Schema_Object_No) and minor_id = parameter_id = of_Schema_Child;
										return String.Format(CultureInfo.InvariantCulture,
											"EXISTS(SELECT * FROM sys.extended_properties ep INNER JOIN sys.parameters p ON (ep.[major_id]=p.[object_id] AND ep.[minor_id] = p.[parameter_id]) WHERE ep.[class]=2 AND ep.[name]=N{0} AND ep.[major_id]=OBJECT_ID(N{1}) AND p.[name]={2})",
											Formater.SqlQuoted(this.Name),
											Formater.SqlQuoted(this.Parent.QualifiedName),
											this.FormatedLevel2Name);
									case "INDEX":
										//WHERE class = 7 and name = of_Name and major_id = OBJECT_ID(of_Schema_Object_No) and minor_id = index_id = of_Schema_Child;
										return String.Format("EXISTS(SELECT * FROM sys.extended_properties ep INNER JOIN sys.indexes i ON (ep.[major_id]=i.[object_id] AND ep.[minor_id] = i.[index_id]) WHERE ep.[class]=7 AND ep.[name]=N{0} AND ep.[major_id]=OBJECT_ID(N{1}) AND i.[name]={2})",
											Formater.SqlQuoted(this.Name),
											Formater.SqlQuoted(this.Parent.QualifiedName),
											this.FormatedLevel2Name);
									case "COLUMN":
										//WHERE class = 1 and name = of_Name and major_id = OBJECT_ID(of_Schema_Object_No) and minor_id = child_id = of_Schema_Child;
										return String.Format(CultureInfo.InvariantCulture,
											"EXISTS(SELECT * FROM sys.extended_properties ep INNER JOIN sys.columns c ON (ep.[major_id]=c.[object_id] AND ep.[minor_id] = c.[column_id]) WHERE ep.[class]=1 AND ep.[name]=N{0} AND ep.[major_id]=OBJECT_ID(N{1}) AND c.[name]={2})",
											Formater.SqlQuoted(this.Name),
											Formater.SqlQuoted(this.Parent.QualifiedName),
											this.FormatedLevel2Name);
									// This case matches only the notification name from level 2
									// and does not filter by the parent object.
									case "EVENT NOTIFICATION":
										//WHERE class = 1 and major_id = OBJECT_ID(of_Schema_Object_No) and name = of_Name
										return String.Format(CultureInfo.InvariantCulture,
											"EXISTS(SELECT * FROM sys.extended_properties ep INNER JOIN sys.event_notifications en ON ep.[major_id]=en.[object_id] WHERE ep.[class]=1 AND ep.[name]=N{0} AND en.[name]={1})",
											Formater.SqlQuoted(this.Name),
											this.FormatedLevel2Name);
									// A constraint is its own object, so it is found through
									// sys.objects by parent_object_id and name, with minor_id 0.
									case "CONSTRAINT":
										return String.Format(CultureInfo.InvariantCulture,
											"EXISTS(SELECT * FROM sys.extended_properties ep INNER JOIN sys.objects o ON ep.[major_id]=o.[object_id] WHERE ep.[class]=1 AND ep.[name]=N{0} AND o.[parent_object_id]=OBJECT_ID(N{1}) AND o.[name]={2} AND ep.[minor_id]=0)",
											Formater.SqlQuoted(this.Name),
											Formater.SqlQuoted(this.Parent.QualifiedName),
											this.FormatedLevel2Name);
									// Any other level-2 type falls back to a property on the
									// parent object itself, with minor_id 0; the level-2 name is
									// not used.
									default:
										return String.Format(CultureInfo.InvariantCulture,
											"EXISTS(SELECT * FROM sys.extended_properties ep WHERE ep.[class]=1 AND ep.[name]=N{0} AND ep.[major_id]=OBJECT_ID(N{1}) AND ep.[minor_id]=0)",
											Formater.SqlQuoted(this.Name),
											Formater.SqlQuoted(this.Parent.QualifiedName));
								}
							}
							// Reached only for SCHEMA with a level-1 type and no level-2 type.
							string level1 = Level1Type == null ? String.Empty : Level1Type as String;
							switch (level1)
							{
								// Types and XML schema collections are matched by name only,
								// joined through their own catalog id column rather than
								// OBJECT_ID.
								case "TYPE":
									//WHERE class = 6 and name = of_Name and major_id = TYPE_ID(of_Schema_Object);
									return String.Format(CultureInfo.InvariantCulture,
										"EXISTS(SELECT * FROM sys.extended_properties ep INNER JOIN sys.types t ON ep.[major_id]=t.[user_type_id] WHERE ep.[class]=6 AND ep.[name]=N{0} AND t.[name]={1})",
										Formater.SqlQuoted(this.Name),
										this.FormatedLevel1Name);
								case "XML SCHEMA COLLECTION":
									//WHERE class = 10 and name = of_Name and major_id = XML_SCHEMA_COLLECTION_ID(of_Schema_Object);
									return String.Format(CultureInfo.InvariantCulture,
										"EXISTS(SELECT * FROM sys.extended_properties ep INNER JOIN sys.xml_schema_collections x ON ep.[major_id]=x.[xml_collection_id] WHERE ep.[class]=10 AND ep.[name]=N{0} AND x.[name]={1})",
										Formater.SqlQuoted(this.Name),
										this.FormatedLevel1Name);
								case "EVENT NOTIFICATION":
									return String.Format(CultureInfo.InvariantCulture,
										"EXISTS(SELECT * FROM sys.extended_properties ep INNER JOIN sys.event_notifications en ON ep.[major_id]=en.[object_id] WHERE ep.[class]=1 AND ep.[name]=N{0} AND en.[name]={1})",
										Formater.SqlQuoted(this.Name),
										this.FormatedLevel1Name);
								// Ordinary schema objects such as tables and procedures use
								// OBJECT_ID of the parent's qualified name, with minor_id 0 for
								// the object itself.
								default:
									return String.Format(CultureInfo.InvariantCulture,
										"EXISTS(SELECT * FROM sys.extended_properties ep WHERE ep.[class]=1 AND ep.[name]=N{0} AND ep.[major_id]=OBJECT_ID(N{1}) AND ep.[minor_id]=0)",
										Formater.SqlQuoted(this.Name),
										Formater.SqlQuoted(this.Parent.QualifiedName));
							}
					#endregion
						// In this mode USER at level 0 addresses the database principal by USER_ID
						// of the level-0 name.
						case "USER":
							return String.Format(CultureInfo.InvariantCulture,
								"EXISTS(SELECT * FROM sys.extended_properties ep WHERE ep.[class]=4 AND ep.[name]=N{0} AND ep.[major_id]=USER_ID({1}))",
								Formater.SqlQuoted(this.Name),
								this.FormatedLevel0Name);
						// ASSEMBLY alone is a property on the assembly; with a level-1 type it
						// falls to the parent object's OBJECT_ID.
						case "ASSEMBLY":
							if(Level1Type == null)
							{
								//WHERE class = 5 and name = of_Name and major_id = ASSEMBLY_ID(of_Schema)
								return String.Format(CultureInfo.InvariantCulture,
									"EXISTS(SELECT * FROM sys.extended_properties ep INNER JOIN sys.assemblies a ON ep.[major_id]=a.[assembly_id] WHERE ep.[class]=5 AND ep.[name]=N{0} AND a.[name]={1})",
									Formater.SqlQuoted(this.Name),
									this.FormatedLevel0Name);
							}
							else
							{
								//WHERE class = 1 and name = of_Name and major_id = OBJECT_ID(of_Schema_Object_No)
								return String.Format(CultureInfo.InvariantCulture,
									"EXISTS(SELECT * FROM sys.extended_properties ep WHERE ep.[class]=1 AND ep.[name]=N{0} AND ep.[major_id]=OBJECT_ID(N{1}))",
									Formater.SqlQuoted(this.Name),
									Formater.SqlQuoted(this.Parent.QualifiedName));
							}
						#region MESSAGE TYPE
						// The Service Broker, partition and similar cases below each match by name
						// against their own catalog view and class value, using the level-0 name.
						case "MESSAGE TYPE":
							//WHERE class = 15 and name = of_Name and major_id = SERVICE_MESSAGE_TYPE_ID(of_Schema);
							return String.Format(CultureInfo.InvariantCulture,
												 "EXISTS(SELECT * FROM sys.extended_properties ep INNER JOIN sys.service_message_types mt ON ep.[major_id]=mt.[message_type_id] WHERE ep.[class]=15 AND ep.[name]=N{0} AND mt.[name]={1})",
												 Formater.SqlQuoted(this.Name),
												 this.FormatedLevel0Name);
						#endregion
						#region CONTRACT
						case "CONTRACT":
							//WHERE class = 16 and name = of_Name and major_id = SERVICE_CONTRACT_ID(of_Schema);
							return String.Format(CultureInfo.InvariantCulture,
								"EXISTS(SELECT * FROM sys.extended_properties ep INNER JOIN sys.service_contracts sc ON ep.[major_id]=sc.[service_contract_id] WHERE ep.[class]=16 AND ep.[name]=N{0} AND sc.[name]={1})",
								Formater.SqlQuoted(this.Name),
								this.FormatedLevel0Name);
						#endregion
						#region SERVICE
						case "SERVICE":
							//WHERE class = 17 and name = of_Name and major_id = SERVICE_ID(of_Schema);
							return String.Format(CultureInfo.InvariantCulture,
								"EXISTS(SELECT * FROM sys.extended_properties ep INNER JOIN sys.services s ON ep.[major_id]=s.[service_id] WHERE ep.[class]=17 AND ep.[name]=N{0} AND s.[name]={1})",
								Formater.SqlQuoted(this.Name),
								this.FormatedLevel0Name);
						#endregion
						#region REMOTE SERVICE BINDING
						case "REMOTE SERVICE BINDING":
							//WHERE class = 18 and name = of_Name and major_id = REMOTE_SERVICE_BINDING_ID(of_Schema)
							return String.Format(CultureInfo.InvariantCulture,
								"EXISTS(SELECT * FROM sys.extended_properties ep INNER JOIN sys.remote_service_bindings rb ON ep.[major_id]=rb.[remote_service_binding_id] WHERE ep.[class]=18 AND ep.[name]=N{0} AND rb.[name]={1})",
								Formater.SqlQuoted(this.Name),
								this.FormatedLevel0Name);
						#endregion
						#region ROUTE
						case "ROUTE":
							//WHERE class = 19 and name = of_Name and major_id = ROUTE_ID(of_Schema);
							return String.Format(CultureInfo.InvariantCulture,
								"EXISTS(SELECT * FROM sys.extended_properties ep INNER JOIN sys.routes r ON ep.[major_id]=r.[route_id] WHERE ep.[class]=19 AND ep.[name]=N{0} AND r.[name]={1})",
								Formater.SqlQuoted(this.Name),
								this.FormatedLevel0Name);
						#endregion
						#region PARTITION SCHEME
						case "PARTITION SCHEME":
							//WHERE class = 20 and name = of_Name and major_id = PARTITION_SCHEME_ID(of_Schema);
							return String.Format(CultureInfo.InvariantCulture,
												 "EXISTS(SELECT * FROM sys.extended_properties ep INNER JOIN sys.partition_schemes ps ON ep.[major_id]=ps.[data_space_id] WHERE ep.[class]=20 AND ep.[name]=N{0} AND ps.[name]={1})",
												 Formater.SqlQuoted(this.Name),
												 this.FormatedLevel0Name);
						#endregion
						#region PARTITION FUNCTION
						case "PARTITION FUNCTION":
							//WHERE class = 21 and name = of_Name and major_id = PARTITION_FUNCTION_ID(of_Schema);
							return String.Format(CultureInfo.InvariantCulture,
								"EXISTS(SELECT * FROM sys.extended_properties ep INNER JOIN sys.partition_functions pf ON ep.[major_id]=pf.[function_id] WHERE ep.[class]=21 AND ep.[name]=N{0} AND pf.[name]={1})",
								 Formater.SqlQuoted(this.Name),
								 this.FormatedLevel0Name);
						#endregion
						// Any unrecognised or missing level-0 type ends here. With no parent it is
						// a database-level check; otherwise it is a check on the parent object.
						default:
							if(Parent == null)
							{
								//WHERE class = 0 AND name = of_Name
								return String.Format(CultureInfo.InvariantCulture,
									"EXISTS(SELECT * FROM sys.extended_properties ep WHERE ep.[class]=0 AND ep.[name]=N{0})",
									Formater.SqlQuoted(this.Name));
							}
							else
							{
								// Database DDL triggers are not schema-scoped, so OBJECT_ID on a
								// name would not find them. They are matched by name in
								// sys.triggers with parent_class 0 instead.
								if(this.Parent.ObjectClass == SqlObjClass.DDLTrigger)
								{
									return String.Format(CultureInfo.InvariantCulture,
										"EXISTS(SELECT * FROM sys.extended_properties ep INNER JOIN sys.triggers t ON ep.[major_id]=t.[object_id] WHERE ep.[class]=1 AND ep.[name]=N{0} AND t.[name]=N{1} AND ep.[minor_id]=0 AND t.[parent_class]=0)",
										Formater.SqlQuoted(this.Name),
										Formater.SqlQuoted(this.Parent.Name));
								}
							    return String.Format(CultureInfo.InvariantCulture,
							        "EXISTS(SELECT * FROM sys.extended_properties ep WHERE ep.[class]=1 AND ep.[name]=N{0} AND ep.[major_id]=OBJECT_ID(N{1}) AND ep.[minor_id]=0)",
							        Formater.SqlQuoted(this.Name), Formater.SqlQuoted(this.Parent.QualifiedName));
							}
					}
				}
				else
				{
					// Pre-2005 path against dbo.sysproperties. A non-string level-0 type also
					// lands in the default branch.
					string level0 = Level0Type == null ? String.Empty : Level0Type as String;
					#region TYPE
					switch (level0)
					{
						// A data type property is matched through systypes by the formatted
						// level-0 name.
						case "TYPE":
							//WHERE uid=of_Owner_Id AND xusertype=type_id
							return String.Format(	CultureInfo.InvariantCulture,
													"EXISTS (SELECT * FROM dbo.sysproperties ep INNER JOIN dbo.systypes t ON ep.[smallid]=t.[xusertype] WHERE ep.[name]=N{0} AND ep.[type]=1 AND t.[name]={1})",
													Formater.SqlQuoted(this.Name),
													this.FormatedLevel0Name);
						#endregion
						#region USER
						// SCHEMA and USER share handling here. Without a level-1 type the property
						// belongs to the user row in sysusers.
						case "SCHEMA":
						case "USER":
							if (Level1Type == null)
							{
								//WHERE uid=of_Name_Id
								return String.Format(	CultureInfo.InvariantCulture,
														"EXISTS (SELECT * FROM dbo.sysproperties ep INNER JOIN dbo.sysusers u ON ep.[smallid]=u.[uid] WHERE ep.[name]=N{0} AND ep.[type]=2 AND u.[name]={1})",
														Formater.SqlQuoted(this.Name),
														this.FormatedLevel0Name);
							}
							// Leaving the switch only happens for SCHEMA/USER with a level-1 type.
							// Control then continues to the level-2 switch for object and child
							// properties.
							break;
					#endregion
						// Other level-0 types only check the property name, so this matches a
						// sysproperties row with that name on any target.
						default:
							return String.Format(	CultureInfo.InvariantCulture,
													"EXISTS (SELECT * FROM dbo.sysproperties ep WHERE ep.[name]=N{0})",
													Formater.SqlQuoted(this.Name));
					}
					#region COLUMN
					// A missing or non-string level-2 type selects the default, which checks the
					// parent object itself.
					string level2 = Level2Type == null ? String.Empty : Level2Type as String;
					switch (level2)
					{
						case "COLUMN":
							//WHERE type=4 AND o.id=of_Object_Id AND smallid = colid;
							return String.Format(	CultureInfo.InvariantCulture,
													"EXISTS (SELECT * FROM dbo.sysproperties ep INNER JOIN dbo.sysobjects o ON ep.[id]=o.[id] INNER JOIN dbo.syscolumns c ON (ep.[smallid]=c.[colid] AND o.[id]=c.[id]) WHERE ep.[name]=N{0} AND ep.[type]=4 AND o.[id]=OBJECT_ID(N{1}) AND c.[name]={2})",
													Formater.SqlQuoted(this.Name),
													Formater.SqlQuoted(this.Parent.QualifiedName), this.FormatedLevel2Name);
						// Parameters are checked exactly like columns through syscolumns, matching
						// by colid and name.
						case "PARAMETER":
							//WHERE type=4 AND o.id=of_Object_Id AND smallid = colid;
							return String.Format(CultureInfo.InvariantCulture,
													"EXISTS (SELECT * FROM dbo.sysproperties ep INNER JOIN dbo.sysobjects o ON ep.[id]=o.[id] INNER JOIN dbo.syscolumns c ON (ep.[smallid]=c.[colid] AND o.[id]=c.[id]) WHERE ep.[name]=N{0} AND ep.[type]=4 AND o.[id]=OBJECT_ID(N{1}) AND c.[name]={2})",
													Formater.SqlQuoted(this.Name),
													Formater.SqlQuoted(this.Parent.QualifiedName), this.FormatedLevel2Name);
						case "INDEX":
							//WHERE type=6 AND o.id=of_Object_Id AND smallid = i.indid
							return String.Format(	CultureInfo.InvariantCulture,
													"EXISTS (SELECT * FROM dbo.sysproperties ep INNER JOIN dbo.sysobjects o ON ep.[id]=o.[id] INNER JOIN dbo.sysindexes i ON (ep.[smallid]=i.[indid] AND o.[id]=i.[id]) WHERE ep.[name]=N{0} AND ep.[type]=6 AND o.[id]=OBJECT_ID(N{1}) AND i.[name]={2})",
													Formater.SqlQuoted(this.Name),
													Formater.SqlQuoted(this.Parent.QualifiedName), this.FormatedLevel2Name);
						// A constraint is checked as its own sysobjects row whose parent_obj is
						// the parent object.
						case "CONSTRAINT":
							//type=3 AND smallid=0 AND o.parent_obj=of_Object_Id;
							return String.Format(	CultureInfo.InvariantCulture,
													"EXISTS (SELECT * FROM dbo.sysproperties ep INNER JOIN dbo.sysobjects o ON ep.[id]=o.[id] WHERE ep.[name]=N{0} AND ep.[type]=3 AND o.[parent_obj]=OBJECT_ID(N{1}) AND o.[name]={2} AND ep.[smallid]=0)",
													Formater.SqlQuoted(this.Name),
													Formater.SqlQuoted(this.Parent.QualifiedName), this.FormatedLevel2Name);
						// TRIGGER and the default produce the same object-level query on the
						// parent, with smallid 0; the level-2 name is not used.
						case "TRIGGER":
							//WHERE type=3 AND smallid=0 AND o.id=of_Object_Id;
							return String.Format(	CultureInfo.InvariantCulture,
													"EXISTS (SELECT * FROM dbo.sysproperties ep INNER JOIN dbo.sysobjects o ON ep.[id]=o.[id] WHERE ep.[name]=N{0} AND ep.[type]=3 AND o.[id]=OBJECT_ID(N{1}) AND ep.[smallid]=0)",
													Formater.SqlQuoted(this.Name),
													Formater.SqlQuoted(this.Parent.QualifiedName));
						default:
							//WHERE type=3 AND smallid=0 AND o.id=of_Object_Id;
							return String.Format(CultureInfo.InvariantCulture,
								"EXISTS (SELECT * FROM dbo.sysproperties ep INNER JOIN dbo.sysobjects o ON ep.[id]=o.[id] WHERE ep.[name]=N{0} AND ep.[type]=3 AND o.[id]=OBJECT_ID(N{1}) AND ep.[smallid]=0)",
								Formater.SqlQuoted(this.Name),
								Formater.SqlQuoted(this.Parent.QualifiedName));
					}
					#endregion
				}
			}
		}
		#endregion
		#region Scripts helpers

		/// <summary>
		/// Returns true if it is created successfully.
		/// </summary>
		/// <param name="script">Stream writer where the script will be stored.</param>
		/// <returns></returns>
		public override bool ScriptCreate(System.IO.StreamWriter script)
		{
			// Writes nothing, yet reports success, when the property is incompatible with the
			// target level, or when extended properties or this property's parent kind are ignored
			// and IgnoreOptions is off.
			if(!IsCompatibleProperty
				|| ((Formater.Options.IgnoreExtendedProperties || IgnorePropertyForScript) && (!Formater.Options.IgnoreOptions)))
			{
				return true;
			}

			bool error = false;
			string scriptText = String.Empty;
			// The summary header is only written for properties attached to a parent object.
			if (Parent != null)
			{
				script.Write(Formater.ProcessSummary(ScriptActionType.Create, this));
			}
			// The flush comes before ScriptCheckBeforeCreate writes to the same stream, so the
			// summary precedes the existence guard.
			script.Flush();
			ScriptCheckBeforeCreate(script);
			
			try
			{
				// First attempt: the cached FormatedValue is passed through the stream's encoding.
				// Any exception, from generating or writing, moves on to the next format.
				scriptText = ProcessStringThroughUnicodeStream(ScriptCreate(), script.Encoding);
				script.Write(scriptText);
				script.Flush();
			}
			catch
			{
				error = true;
			}
			// Second attempt: ReformatValue replaces the cached formatedValue, and ScriptCreate()
			// picks it up because FormatedValue only recomputes when the cache is empty.
			if (error)
			{
				try
				{
					error = false;
					ReformatValue();//Try to create extended property with different string format
					scriptText = ProcessStringThroughUnicodeStream(ScriptCreate(), script.Encoding);
					script.Write(scriptText);
					script.Flush();
				}
				catch
				{
					error = true;
				}
			}
			// Third attempt: the string value becomes a binary literal built from its UTF-8 bytes.
			if (error)
			{
				//If we failed to create the extended property, then we will create it as binary data
				try
				{
					ReformatValueToBinary();
					// This attempt writes ScriptCreate() directly, without the encoding pass used
					// in the first two attempts.
					script.Write(ScriptCreate());
					script.Flush();
				}
				catch (Exception e)
				{
					// If all three attempts fail, the wrapped exception carries scriptText from
					// the last attempt that produced text; it is empty if none did.
					throw new ApplicationException(String.Format(CultureInfo.InvariantCulture,
						Properties.Resources.OBJECTSCRIPTEXCEPTION, e.Message, scriptText), e);
				}
			}
			return true;
		}

		/// <summary>
		/// Returns true if it is saved successfully.
		/// </summary>
		/// <param name="anotherObject">Object with new values</param>
		/// <param name="script">Stream writer where the script will be stored.</param>
		/// <returns></returns>
		public override bool ScriptAlter(object anotherObject, System.IO.StreamWriter script)
		{
			// Same skip rules as ScriptCreate. No summary or guard is written here because the
			// string ScriptAlter() adds its own summary.
			if(!IsCompatibleProperty
				|| ((Formater.Options.IgnoreExtendedProperties || IgnorePropertyForScript) && (!Formater.Options.IgnoreOptions)))
			{
				return true;
			}

			// The anotherObject argument is not read; the update uses this instance's own Value.
			script.Write(ProcessStringThroughUnicodeStream(ScriptAlter(), script.Encoding));
			script.Flush();
			return true;
		}

		/// <summary>
		/// Returns true if it is dropped successfully.
		/// </summary>
		/// <param name="script">Stream writer where the script will be stored.</param>
		/// <returns></returns>
		public override bool ScriptDrop(System.IO.StreamWriter script)
		{
			// Same skip rules as ScriptCreate, with no fallback: a failure in generating or
			// writing propagates to the caller.
			if(!IsCompatibleProperty
				|| ((Formater.Options.IgnoreExtendedProperties || IgnorePropertyForScript) && (!Formater.Options.IgnoreOptions)))
			{
				return true;
			}
			// The summary is written only with a parent. It is flushed before
			// ScriptCheckBeforeDrop so the guard follows it in the stream.
			if (Parent != null)
			{
				script.Write(Formater.ProcessSummary(ScriptActionType.Drop, this));
			}
			script.Flush();
			// The guard comes first, then the drop statement, so any IF wrapping the guard emits
			// applies to the drop.
			ScriptCheckBeforeDrop(script);
			script.Write(ProcessStringThroughUnicodeStream(ScriptDrop(), script.Encoding));
			script.Flush();
			return true;
		}
		#endregion

		/// <summary>
		/// Returns CheckBeforeDropStatement
		/// </summary>
		public override string CheckBeforeDropStatement
		{
			get 
			{
				// Properties with a parent use the base class guard. Only database-level
				// properties build the guard from ExistsStatement here.
				if (Parent != null)
				{
					return base.CheckBeforeDropStatement;
				}
				if (NeedCheckBeforeDrop)
				{
					// For example, this produces "IF (EXISTS(SELECT ...))" followed by CRLF, so
					// the drop statement written next runs only when the property is found.
					return String.Format(CultureInfo.InvariantCulture,
						"IF ({0})\r\n", this.ExistsStatement);
				}
				return String.Empty;
			}
		}

		/// <summary>
		/// Returns CheckBeforeCreateStatement
		/// </summary>
		public override string CheckBeforeCreateStatement
		{
			get
			{
				if (Parent != null)
				{
					return base.CheckBeforeCreateStatement;
				}
				// The create guard is the negation, "IF NOT (...)", so the add runs only when the
				// property is absent.
				if (NeedCheckBeforeCreate)
				{
					return String.Format(CultureInfo.InvariantCulture,
						"IF NOT ({0})\r\n", this.ExistsStatement);
				}
				return String.Empty;
			}
		}

		/// <summary>
		/// Returns FormatedLevel0Type
		/// </summary>
		public string FormatedLevel0Type
		{
			get
			{
				// A non-string level-0 type becomes null here and is passed on unchanged unless
				// Parent is a data type.
				string level0TypeToReturn = level0Type as String;
				// Pre-2005 branch. For the sp_ layout, a data type's property is addressed as TYPE
				// at level 0, and SCHEMA is renamed USER.
				if (this.Formater.Options.ScriptCompatibility < ScriptCompatibilityLevel.Sql2005
					&& this.Formater.Options.ScriptCompatibility > 0)
				{
					//Sp_ compatibility
					if (Parent.ObjectClass == SqlObjClass.DataType)
					{
						level0TypeToReturn = "TYPE";
					}
					else if (level0TypeToReturn == "SCHEMA")
					{
						level0TypeToReturn = "USER";
					}
				}
				else
				{
					// For 2005 and later, or no level set, a data type moves under SCHEMA, and
					// USER becomes SCHEMA unless the parent is itself a principal (User, Role or
					// AppRole).
					if (Parent.ObjectClass == SqlObjClass.DataType)
					{
						level0TypeToReturn = "SCHEMA";
					}
					else if (level0TypeToReturn == "USER"
							  && Parent.ObjectClass != SqlObjClass.User
							  && Parent.ObjectClass != SqlObjClass.Role
							  && Parent.ObjectClass != SqlObjClass.AppRole)
					{
						level0TypeToReturn = "SCHEMA";
					}
				}
				return this.Formater.GetFormatedValue(level0TypeToReturn);
			}
		}

		/// <summary>
		/// Returns FormatedLevel0Name
		/// </summary>
		public string FormatedLevel0Name
		{
			get
			{
				// The type is read first only to choose a branch; every branch replaces it with a
				// name before returning.
				string level0NameToReturn = level0Type as String;
				if (this.Formater.Options.ScriptCompatibility < ScriptCompatibilityLevel.Sql2005
					&& this.Formater.Options.ScriptCompatibility > ScriptCompatibilityLevel.None)
				{
					// Matches FormatedLevel0Type's TYPE mapping: a data type stored under SCHEMA
					// uses its level-1 name, the type name, at level 0.
					if (level0NameToReturn == "SCHEMA" && Parent.ObjectClass == SqlObjClass.DataType)
					{
						level0NameToReturn = Level1Name as String;
					}
					else
					{
						level0NameToReturn = level0Name as String;
					}
					// For owner-based levels on ordinary objects, the owner name may be replaced
					// by "dbo" or a mapped owner. This follows the same rules as the data type
					// branch in ExistsStatement.
					if (((level0Type as String) == "USER" || (level0Type as String) == "SCHEMA")
						&& Parent != null
						&& Parent.ObjectClass != SqlObjClass.User
						&& Parent.ObjectClass != SqlObjClass.DataType)
					{
						if (this.Formater.Options.ManageOwners
							&& this.Formater.Options.ScriptType == ObjectScriptType.Sync)
						{
							level0NameToReturn = level0Name as String;
							switch (this.Formater.Options.IncludingOwnersType)
							{
								case IncludingOwners.ExcludeAlways:
									level0NameToReturn = "dbo";
									break;
								case IncludingOwners.ExcludeIfDifferentFromConnected:
									if (this.Parent.Owner != this.Formater.CurrentUser)
										level0NameToReturn = "dbo";
									break;
								case IncludingOwners.ExcludeIfDifferentFromDbo:
									if (this.Parent.Owner != "dbo")
										level0NameToReturn = "dbo";
									break;
							}
						}
						else if (this.Formater.Options.UseMappedOwners
							&& !String.IsNullOrEmpty(this.Parent.MappedOwner))
						{
							// Mapped owners apply only when Sync owner management did not apply.
							level0NameToReturn = this.Parent.MappedOwner;
						}
					}
				}
				else if (level0NameToReturn == "TYPE" && Parent.ObjectClass == SqlObjClass.DataType)
				{
					level0NameToReturn = Parent.Owner;
				}
				else
				{
					// Schema parents are excluded so that a schema's own property keeps its own
					// name instead of an owner substitute.
					if (level0NameToReturn == "SCHEMA"
						&& this.Formater.Options.ManageOwners
						&& Parent.ObjectClass != SqlObjClass.Schema
						&& this.Formater.Options.ScriptType == ObjectScriptType.Sync)
					{
						level0NameToReturn = level0Name as String;
						switch (this.Formater.Options.IncludingOwnersType)
						{
							case IncludingOwners.ExcludeAlways:
								level0NameToReturn = "dbo";
								break;
							case IncludingOwners.ExcludeIfDifferentFromConnected:
								if (this.Parent.Owner != this.Formater.CurrentUser)
									level0NameToReturn = "dbo";
								break;
							case IncludingOwners.ExcludeIfDifferentFromDbo:
								if (this.Parent.Owner != "dbo")
									level0NameToReturn = "dbo";
								break;
						}
					}
					else if (level0NameToReturn == "SCHEMA"
						&& this.Formater.Options.UseMappedOwners
						&& this.Parent != null
						&& !String.IsNullOrEmpty(this.Parent.MappedOwner)
						&& !(this.Parent is ISql2005ServerScopedObject)
						&& !(this.Parent is ISql2005Schema))
					{
						level0NameToReturn = this.Parent.MappedOwner;
					}
					else
					{
						// Any other level-0 type simply uses the stored level-0 name.
						level0NameToReturn = level0Name as String;
					}
				}
				// A non-null name is emitted as a Unicode literal by prefixing N to the formatted
				// value; null passes to GetFormatedValue without the prefix.
				if (level0NameToReturn != null) return "N" + this.Formater.GetFormatedValue(level0NameToReturn);
				return this.Formater.GetFormatedValue(level0NameToReturn);
			}
		}

		/// <summary>
		/// Returns FormatedLevel1Type
		/// </summary>
		public string FormatedLevel1Type
		{
			get
			{
				// For data types the level-1 pair mirrors level 0. Pre-2005 it is cleared because
				// TYPE already sits at level 0; from 2005 on it becomes TYPE under the owning
				// schema.
				object level1TypeToReturn = level1Type;
				if (this.Formater.Options.ScriptCompatibility < ScriptCompatibilityLevel.Sql2005
					&& this.Formater.Options.ScriptCompatibility > ScriptCompatibilityLevel.None)
				{
				    if (Parent.ObjectClass == SqlObjClass.DataType)
				    {
				        level1TypeToReturn = null;
				    }
				}
				else
				{
					if (Parent.ObjectClass == SqlObjClass.DataType)
					{
						level1TypeToReturn = "TYPE";
					}
				}
				return Formater.GetFormatedValue(level1TypeToReturn);
			}
		}

		/// <summary>
		/// Returns FormatedLevel1Name
		/// </summary>
		public string FormatedLevel1Name
		{
			get
			{
				// Pre-2005 the type name already sits at level 0, so level 1 is cleared; otherwise
				// Parent.Name supplies the type name for the TYPE entry.
				object level1NameToReturn = level1Name;
				if(this.Formater.Options.ScriptCompatibility < ScriptCompatibilityLevel.Sql2005
					&& this.Formater.Options.ScriptCompatibility > ScriptCompatibilityLevel.None)
				{
					if(Parent.ObjectClass == SqlObjClass.DataType)
					{
						level1NameToReturn = null;
					}
				}
				else
				{
					if(Parent.ObjectClass == SqlObjClass.DataType)
					{
						level1NameToReturn = Parent.Name;
					}
				}
				// Same N prefix rule as FormatedLevel0Name.
				if (level1NameToReturn != null) return "N" + Formater.GetFormatedValue(level1NameToReturn);
				return Formater.GetFormatedValue(level1NameToReturn);
			}
		}

		/// <summary>
		/// FormatedLevel2Type
		/// </summary>
		public string FormatedLevel2Type
		{
			get
			{
				// Level 2 is never remapped, because the pre-2005 and 2005 layouts only differ in
				// levels 0 and 1.
				return Formater.GetFormatedValue(level2Type);
			}
		}

		/// <summary>
		/// Returns FormatedLevel2Name
		/// </summary>
		public string FormatedLevel2Name
		{
			get
			{
				// The level-2 name gets the N prefix when present, as the other names do.
				if (level2Name != null) return "N" + Formater.GetFormatedValue(level2Name);
				return Formater.GetFormatedValue(level2Name);
			}
		}

		#region Scripts properties

		/// <summary>
		/// Returns ScriptDrop
		/// </summary>
		public string ScriptDrop()
		{
			// Returns an empty string under the same ignore rules as the writer overload, so a
			// direct caller gets no statement.
			if((Formater.Options.IgnoreExtendedProperties || IgnorePropertyForScript)
				&& (!Formater.Options.IgnoreOptions))
			{
				return string.Empty;
			}
			StringBuilder script = new StringBuilder();
			script.AppendFormat("EXEC sp_dropextendedproperty N{0}", Formater.SqlQuoted(this.Name));
			// Without a parent only the name is passed, which addresses a database-level property;
			// otherwise all three level pairs follow in positional order.
			if (Parent != null)
			{
				script.AppendFormat(", {0}, {1}", FormatedLevel0Type, this.FormatedLevel0Name);
				script.AppendFormat(", {0}, {1}", this.FormatedLevel1Type, this.FormatedLevel1Name);
				script.AppendFormat(", {0}, {1}", this.FormatedLevel2Type, this.FormatedLevel2Name);
			}
			// The statement is terminated with Formater.Delimiter.
			script.Append(Formater.Delimiter);
			return script.ToString();
		}


		/// <summary>
		/// Returns FormatedValue
		/// </summary>
		public string FormatedValue
		{
			get
			{
				// Computed only while the cache is empty. ReformatValue and ReformatValueToBinary
				// fill the cache directly, which is how ScriptCreate's retries change the emitted
				// value.
				if (formatedValue.Length <= 0)
				{
					formatedValue = Formater.GetFormatedValue(Value);
					// String values get an N prefix so they are scripted as Unicode literals;
					// other types use GetFormatedValue as is.
					if (Value is string || Value is SqlString)
					{
						formatedValue = "N" + formatedValue;
					}
				}
				return formatedValue;
			}
		}
		private string formatedValue = String.Empty;

		/// <summary>
		/// Alternative text for string values used by the second create attempt. Unlike
		/// FormatedValue, the quoted result has no N prefix.
		/// </summary>
		private void ReformatValue()
		{
			if (!Formater.IsNull(Value)
				&& (Value is string || Value is SqlString))
			{
				System.IO.MemoryStream ms = new System.IO.MemoryStream();
				try
				{
					//Write value into memory stream through the unicode
					byte[] data = System.Text.Encoding.Unicode.GetBytes(Value as string);
					// The string is written as UTF-16 bytes and read back through
					// ScriptFormatProvider.MemoryStreamToString into the cache.
					ms.Write(data, 0, data.Length);
					ms.Flush();
					ScriptFormatProvider.MemoryStreamToString(ms, out formatedValue);
				}
				finally
				{
					ms.Close();
				}
				// The text read back is then quoted with SqlQuoted.
				formatedValue = Formater.SqlQuoted(formatedValue);
			}
			else
			{
				// Non-string values just get their default formatting, the same as FormatedValue
				// without a prefix.
				formatedValue = Formater.GetFormatedValue(Value);
			}
		}

		/// <summary>
		/// Identity comparison without the base class: all six levels plus Name must match through
		/// CompareObject, and a non-SqlExProperty is never equal.
		/// </summary>
		internal bool Equals(SqlSubObject subobjectToMatch)
		{
			SqlExProperty casted = subobjectToMatch as SqlExProperty;
			if(casted == null)
			{
				return false;
			}
			return CompareObject(Level0Type, casted.Level0Type)
				   && CompareObject(Level0Name, casted.Level0Name)
				   && CompareObject(Level1Type, casted.Level1Type)
				   && CompareObject(Level1Name, casted.Level1Name)
				   && CompareObject(Level2Type, casted.Level2Type)
				   && CompareObject(Level2Name, casted.Level2Name)
				   && CompareObject(Name, casted.Name);
		}

		/// <summary>
		/// Two nulls are equal, and one null is unequal. Otherwise object.Equals decides, so a
		/// boxed int 1 and a boxed long 1 compare unequal.
		/// </summary>
		private static bool CompareObject(Object obj1, Object obj2)
		{
			if(obj1 == null && obj2 == null)
			{
				return true;
			}
			if(obj1 == null || obj2 == null)
			{
				return false;
			}
			return obj1.Equals(obj2);
		}

		/// <summary>
		/// Last-resort value for string properties: the UTF-8 bytes are formatted however Formater
		/// formats a byte array.
		/// </summary>
		private void ReformatValueToBinary()
		{
			if (!Formater.IsNull(Value)
				&& (Value is string || Value is SqlString))
			{
				byte[] data = System.Text.Encoding.UTF8.GetBytes(Value as string);
				formatedValue = Formater.GetFormatedValue(data);
			}
			else
			{
				formatedValue = Formater.GetFormatedValue(Value);
			}
		}

		/// <summary>
		/// Runs text through a StreamWriter using the target encoding and reads it back with the
		/// same encoding. The caller therefore gets the text as the output stream would store it,
		/// and an exception here counts as a failed attempt in ScriptCreate.
		/// </summary>
		public string ProcessStringThroughUnicodeStream(string source, Encoding encoding)
		{
			string proceesed = source;
			System.IO.MemoryStream ms = new System.IO.MemoryStream();
			// The temporary writer wraps the memory stream. Only the memory stream is closed in
			// finally.
			System.IO.StreamWriter tempScript = new System.IO.StreamWriter(ms, encoding);
			try
			{
				tempScript.Write(proceesed);
				tempScript.Flush();
				// The writer must be flushed first, or the memory stream would be empty when it is
				// read.
				ScriptFormatProvider.MemoryStreamToString(ms, out proceesed, encoding);
			}
			finally
			{
				ms.Close();
			}
			return proceesed;
		}
		#endregion

		/// <summary>
		/// Returns is extended property should be ignored for scrit
		/// </summary>
		public bool IgnorePropertyForScript
		{
			get
			{
				// A property is skipped when it belongs to a check, foreign key, index, primary
				// key, unique or default constraint whose matching Ignore option is on. Without a
				// ParentSubObject it is never skipped here.
				if (ParentSubObject != null)
				{
					if (Formater.Options.IgnoreChecks && ParentSubObject is SqlCheckConstraint)
					{
						return true;
					}
					if (Formater.Options.IgnoreForeignKeys && ParentSubObject is SqlForeignKey)
					{
						return true;
					}
					if (Formater.Options.IgnoreIndexes && ParentSubObject is SqlIndex)
					{
						return true;
					}
					if (Formater.Options.IgnorePrimaryKeys && ParentSubObject is SqlPrimaryKey)
					{
						return true;
					}
					if (Formater.Options.IgnoreUniques && ParentSubObject is SqlUnique)
					{
						return true;
					}
					if (Formater.Options.IgnoreDefaults && ParentSubObject is SqlDefaultConstraint)
					{
						return true;
					}
				}
				return false;
			}
		}

		/// <summary>
		/// Returns script that will create current sql extended property
		/// </summary>
		public string ScriptCreate()
		{
			// Ignore rules: IgnoreOptions being on overrides both IgnoreExtendedProperties and the
			// parent-kind check.
			if((Formater.Options.IgnoreExtendedProperties || IgnorePropertyForScript) && (!Formater.Options.IgnoreOptions))
			{
				return string.Empty;
			}
			StringBuilder script = new StringBuilder();
			// The name is quoted and prefixed with N, and the value comes from the cached
			// FormatedValue, so it reflects any reformatting done by the writer overload.
			script.AppendFormat("EXEC sp_addextendedproperty N{0}, {1}", Formater.SqlQuoted(this.Name), this.FormatedValue);
			// The level pairs are added only with a parent, as in ScriptDrop, so both statements
			// address the same target.
			if (Parent != null)
			{
				script.AppendFormat(", {0}, {1}", FormatedLevel0Type, this.FormatedLevel0Name);
				script.AppendFormat(", {0}, {1}", this.FormatedLevel1Type, this.FormatedLevel1Name);
				script.AppendFormat(", {0}, {1}", this.FormatedLevel2Type, this.FormatedLevel2Name);
			}
			script.Append(Formater.Delimiter);
			return script.ToString();
		}
		
		/// <summary>
		/// Returns script that contain statements for alter of the extended property
		/// </summary>
		public string ScriptAlter()
		{
			if ((Formater.Options.IgnoreExtendedProperties || IgnorePropertyForScript) && (!Formater.Options.IgnoreOptions))
			{
				return string.Empty;
			}
			StringBuilder script = new StringBuilder();
			if (Parent != null)
			{
				script.Append(Formater.ProcessSummary(ScriptActionType.Alter, this));
			}
			// Unlike ScriptCreate, the name and value are formatted directly without an N prefix,
			// and the cached FormatedValue is not used.
			script.AppendFormat("EXEC sp_updateextendedproperty {0}, {1}", Formater.SqlQuoted(Name), Formater.GetFormatedValue(Value));
			if (Parent != null)
			{
				script.AppendFormat(",{0}, {1}", FormatedLevel0Type, FormatedLevel0Name);
				script.AppendFormat(",{0}, {1}", FormatedLevel1Type, FormatedLevel1Name);
				// The level-2 pair is formatted raw here rather than through
				// FormatedLevel2Type/Name, so the name carries no N prefix.
				script.AppendFormat(",{0}, {1}", Formater.GetFormatedValue(level2Type), Formater.GetFormatedValue(level2Name));
			}
			script.Append(Formater.Delimiter);
			return script.ToString();
		}

		/// <summary>
		/// Returns false if extended property is not compatible with compatibility level
		/// </summary>
		/// <param name="compatibility">Compatibility lvl</param>
		/// <returns></returns>
		public override bool IsCompatible(ScriptCompatibilityLevel compatibility)
		{
			// The decision uses Formater.Options.ScriptCompatibility. For 2005 and later, or None,
			// an INDEX-level property is excluded when a statistics object of the parent table or
			// view has that name.
			if (this.Formater.Options.ScriptCompatibility >= ScriptCompatibilityLevel.Sql2005
				|| this.Formater.Options.ScriptCompatibility <= ScriptCompatibilityLevel.None)
			{
				if(Level2Name != null && Level2Type as string == "INDEX"
					&& (Parent.ObjectClass == SqlObjClass.Table || Parent.ObjectClass == SqlObjClass.View))
				{
					// Tables and views keep statistics in separate collections. Any other parent
					// leaves this null, and the property stays compatible.
					System.Collections.ICollection statisticsCollection = null;
					SqlTable table = Parent as SqlTable;
					if(table != null)
					{
						statisticsCollection = table.Statistics.AsICollection;
					}
					else
					{
						SqlView view = Parent as SqlView;
						if(view != null)
						{
							statisticsCollection = view.Statistics.AsICollection;
						}
					}
					if(statisticsCollection != null)
					{
						string statisticsName = Level2Name as string;
						// A name match means the level-2 entry is a statistics object, not an
						// index, and the property is treated as incompatible.
						foreach(SqlStatistics statistics in statisticsCollection)
						{
							if(statistics.Name == statisticsName)
							{
								return false;
							}
						}
					}
				}
			}
			else if(this.Formater.Options.ScriptCompatibility >= ScriptCompatibilityLevel.Sql2000)
			{
				// At the SQL 2000 level, properties on XML indexes of a Sql2005Table are dropped
				// by name match against its XmlIndexes.
				if(Level2Name != null && Level2Type as string == "INDEX" && Parent.ObjectClass == SqlObjClass.Table)
				{//XML Indexes does not appear in SQL2000
					Sql2005Table table = Parent as Sql2005Table;
					if(table != null)
					{
						string xmlIndexName = Level2Name as string;
						foreach(Sql2005XmlIndex xmlIndex in table.XmlIndexes)
						{
							if(xmlIndex.Name == xmlIndexName)
							{
								return false;
							}
						}
					}
				}
			}
			else
			{
				// Levels above None but below Sql2000 make every extended property incompatible.
				return false;
			}
			return true;
		}

		/// <summary>
		/// Returns true if extended property is compatible with current script compatibility
		/// </summary>
		public bool IsCompatibleProperty
		{
			get
			{
				// Checks against the currently configured compatibility level; the create, alter
				// and drop writers all consult this first.
				return IsCompatible(this.Formater.Options.ScriptCompatibility);
			}
		}
		#endregion

		#region Non-serializable properties

		/// <summary>
		/// Returns or sets the sub object the extended property belongs to
		/// </summary>
		public SqlSubObject ParentSubObject
		{
			get { return parentSubObject; }
			set { parentSubObject = value; }
		}
		/// <summary>
		/// Not serialized. It is set by whoever attaches the property to a constraint or index, and
		/// only IgnorePropertyForScript reads it.
		/// </summary>
		private SqlSubObject parentSubObject;
		#endregion

		#region Serializable properties

		/// <summary>
		/// MajorId, MinorId and PropertyType are stored and serialized but not read anywhere in
		/// this class's scripting.
		/// </summary>
		[XmlSerializable]
		public int MajorId
		{
			get { return majorId; }
			set { majorId = value; }
		}
		private int majorId;

		[XmlSerializable]
		public int MinorId
		{
			get { return minorId; }
			set { minorId = value; }
		}
		private int minorId;

		[XmlSerializable]
		public int PropertyType
		{
			get { return propertyType; }
			set { propertyType = value; }
		}
		private int propertyType;

		/// <summary>
		/// Internal accessor for subObjectId, which starts at -1.
		/// </summary>
		internal int SubobjectId
		{
			get { return subObjectId; }
			set { subObjectId = value; }
		}

		#endregion

		#endregion
	}
}
