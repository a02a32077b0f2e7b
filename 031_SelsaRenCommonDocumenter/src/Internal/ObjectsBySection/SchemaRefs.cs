/*
 * Collects one schema's objects into per-class lists, tied to the schema name given at
 * construction. AddObject routes each object by its ObjectClass into the matching list. It ignores
 * objects already present and any class without a case. SchemasRefs creates one instance per
 * distinct schema name within a context, and later finds and sorts these instances by SchemaName.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Documenter.Internal.ObjectsBySection
{
	internal class SchemaRefs
	{
		private readonly List<SqlObject> asymmetricKeys = new List<SqlObject>();
		private readonly List<SqlObject> certificates = new List<SqlObject>();
		private readonly List<SqlObject> symmetricKeys = new List<SqlObject>();

		internal SchemaRefs(string schemaName)
		{
			SchemaName = schemaName;
		}

		public List<SqlObject> DataTypes { get; } = new List<SqlObject>();

		public List<SqlObject> Defaults { get; } = new List<SqlObject>();

		public List<SqlObject> Functions { get; } = new List<SqlObject>();

		/// <summary>
		/// The name is inserted verbatim; schema "dbo" gives "ObjectsBySchema.dbo".
		/// </summary>
		public string LinkSuffix => string.Format(CultureInfo.InvariantCulture, "ObjectsBySchema.{0}", SchemaName);

		public List<SqlObject> Procedures { get; } = new List<SqlObject>();

		public List<SqlObject> Queues { get; } = new List<SqlObject>();

		public List<SqlObject> Rules { get; } = new List<SqlObject>();

		public List<SqlObject> Sequences { get; } = new List<SqlObject>();

		public List<SqlObject> Synonyms { get; } = new List<SqlObject>();

		public List<SqlObject> Tables { get; } = new List<SqlObject>();

		public List<SqlObject> Triggers { get; } = new List<SqlObject>();

		public List<SqlObject> Views { get; } = new List<SqlObject>();

		public List<SqlObject> XmlSchemaCollections { get; } = new List<SqlObject>();

		internal string SchemaName { get; }

		/// <summary>
		/// Classes without a case fall through the switch and are dropped without error.
		/// </summary>
		public void AddObject(SqlObject obj)
		{
			switch (obj.ObjectClass)
			{
				case SqlObjClass.Function:
					AddToList(Functions, obj);
					break;
				case SqlObjClass.Procedure:
					AddToList(Procedures, obj);
					break;
				case SqlObjClass.Rule:
					AddToList(Rules, obj);
					break;
				case SqlObjClass.Table:
					AddToList(Tables, obj);
					break;
				case SqlObjClass.Trigger:
					AddToList(Triggers, obj);
					break;
				case SqlObjClass.View:
					AddToList(Views, obj);
					break;
				case SqlObjClass.AsymmetricKey:
					AddToList(asymmetricKeys, obj);
					break;
				case SqlObjClass.Certificate:
					AddToList(certificates, obj);
					break;
				case SqlObjClass.DataType:
					AddToList(DataTypes, obj);
					break;
				case SqlObjClass.Queue:
					AddToList(Queues, obj);
					break;
				case SqlObjClass.SymmetricKey:
					AddToList(symmetricKeys, obj);
					break;
				case SqlObjClass.Synonym:
					AddToList(Synonyms, obj);
					break;
				case SqlObjClass.XmlSchemaCollection:
					AddToList(XmlSchemaCollections, obj);
					break;
				case SqlObjClass.Sequence:
					AddToList(Sequences, obj);
					break;
				case SqlObjClass.Default:
					AddToList(Defaults, obj);
					break;
			}
		}

		private static void AddToList(ICollection<SqlObject> list, SqlObject obj)
		{
			// Contains uses default equality with a linear scan, so repeated AddObject calls for
			// the same object keep one entry.
			if (!list.Contains(obj))
			{
				list.Add(obj);
			}
		}
	}
}
