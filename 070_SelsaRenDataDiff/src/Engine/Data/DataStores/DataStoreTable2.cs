/*
 * Adds to the base table store the columns of the second data source, readers[1] and to[1]. It
 * types each column, records its type code and initializes the serializer with the full type-code
 * list.
 */
using System;
using SelsaRen.Common.Scripting;
using System.Data;
using SelsaRen.Common.Shared;
using SelsaRen.Common.MsSQL.Db;

namespace SelsaRen.DataDiff.Engine.Data.DataStores
{
	internal class DataStoreTable2 : DataStoreTable
	{
		#region Fields
		#region Private

		ISqlTabledObjectColumn[] columnsCache2;

		#endregion
		#endregion

		#region Constructors

		internal DataStoreTable2(DataSerializer serializer)
			: base(serializer)
		{
		}

		#endregion

		#region Methods
		#region Internal

		internal override void BeginInsert(IDataReader[] readers, ITabledObject[] to)
		{
			base.BeginInsert(readers, to);
			IDataReader reader = readers[1];
			InitColumnsCache(to[1].Columns, reader, out columnsCache2);
			// Field 0 of the reader is skipped. Field i matches columnsCache2[i - 1], and null
			// entries are ignored.
			for (int i = 1; i < reader.FieldCount; i++)
			{
				ISqlTabledObjectColumn sc = columnsCache2[i - 1];
				if (sc != null)
				{
					Type type;
					TypeCode typeCode;
					// Falls back to the reader's own field type when the serialization map gives
					// none.
					if (!SerializationMap.GetDataType(sc, out type, out typeCode))
					{
						type = reader.GetFieldType(i);
						typeCode = Type.GetTypeCode(type);
					}

					IColumn col = sc;

					// Column names carry the UniqueFieldPart suffix, and the caption keeps the
					// plain name. A name that already exists is reported through OnColumnAddError
					// and gets no type code.
					if (!Rows.Columns.Contains(col.Name + UniqueFieldPart))
					{
						Rows.Columns.Add(col.Name + UniqueFieldPart, type).Caption = col.Name;
						TypeCodes.Add(typeCode);
					}
					else
					{
						OnColumnAddError(col);
					}
				}
			}
			// Runs after every column is added, so the serializer sees the base columns' type
			// codes plus these ones.
			Serializer.Init((TypeCode[])TypeCodes.ToArray(typeof(TypeCode)));
		}
		#endregion
		#endregion
	}
}
