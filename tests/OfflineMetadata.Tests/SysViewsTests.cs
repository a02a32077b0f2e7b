using System.Data.SqlTypes;
using System.Linq;
using System.Text;
using SelsaRen.Common.OfflineMetadata;
using SelsaRen.Common.Scripting.Types;
using SelsaRen.Engine;
using Xunit;

namespace OfflineMetadata.Tests
{
	// 038's system views rebuilt from the stored system tables of a database read offline (held
	// here in memory, with the SQL types the engine hands out).
	public class SysViewsTests
	{
		private readonly MemoryDataSource m_source = new MemoryDataSource();

		[Fact]
		public void Numbered_procedures_come_from_the_object_values_with_their_text_decoded()
		{
			var values = m_source.AddTable("[sys]", "[sysobjvalues]", ("valclass", DatabaseFieldType.TinyInt), ("objid", DatabaseFieldType.Int),
				("subobjid", DatabaseFieldType.Int), ("valnum", DatabaseFieldType.Int), ("value", DatabaseFieldType.SqlVariant), ("imageval", DatabaseFieldType.VarBinary));
			m_source.AddRow(values, new SqlByte(1), new SqlInt32(300), new SqlInt32(1), new SqlInt32(0), null, Text("CREATE PROCEDURE dbo.p AS SELECT 1"));
			m_source.AddRow(values, new SqlByte(1), new SqlInt32(300), new SqlInt32(2), new SqlInt32(0), null, Text("CREATE PROCEDURE dbo.p;2 AS SELECT 2"));
			m_source.AddRow(values, new SqlByte(1), new SqlInt32(300), new SqlInt32(3), new SqlInt32(1), null, Text("not the definition"));
			m_source.AddRow(values, new SqlByte(42), new SqlInt32(301), new SqlInt32(2), new SqlInt32(0), null, Text("another class"));

			var procedures = new SysViews<IOfflineDataSource>(m_source).SysNumberedProcedures2005;

			// number 1 is the procedure itself; only value 0 of each number is its text
			var row = Assert.Single(procedures.Rows.Cast<SimpleDataRow>());
			Assert.Equal(300, row["object_id"]);
			Assert.Equal((short)2, row["procedure_number"]);
			Assert.Equal("CREATE PROCEDURE dbo.p;2 AS SELECT 2", row["definition"]);
		}

		[Fact]
		public void Extended_properties_of_a_2005_or_later_source_take_the_2000_loaders_shape()
		{
			var xprops = m_source.AddTable("[sys]", "[sysxprops]", ("class", DatabaseFieldType.TinyInt), ("id", DatabaseFieldType.Int),
				("subid", DatabaseFieldType.Int), ("name", DatabaseFieldType.SysName), ("value", DatabaseFieldType.SqlVariant));
			m_source.AddRow(xprops, new SqlByte(1), new SqlInt32(101), new SqlInt32(0), new SqlString("MS_Description"), new SqlString("Orders"));
			m_source.AddRow(xprops, new SqlByte(1), new SqlInt32(101), new SqlInt32(2), new SqlString("MS_Description"), new SqlString("Customer"));

			var properties = new SysViews<IOfflineDataSource>(m_source).ExtendedProperties;

			Assert.Equal(new object[] { 101, 101 }, properties.Rows.Cast<SimpleDataRow>().Select(r => r["parent_id"]));
			Assert.Equal(new object[] { 0, 2 }, properties.Rows.Cast<SimpleDataRow>().Select(r => r["parent_smallid"]));
			Assert.Equal("Customer", properties.Rows[1]["property_value"]);
			Assert.Equal("MS_Description", properties.Rows[0]["property_name"]);
		}

		[Fact]
		public void A_source_without_tables_is_refused_with_the_reason()
		{
			var error = Assert.Throws<System.NotSupportedException>(() => new SelsaRen.Common.BackupMetadata.BackupMetadataSource(new MemoryDataSource()).TryConnect());

			Assert.Equal("Data cannot be loaded from data source. Error message: it holds no tables", error.Message);
		}

		[Fact]
		public void Event_notification_types_of_an_offline_source_come_from_the_embedded_list()
		{
			// sys.event_notification_event_types of a 2008 source (the memory source's version)
			var types = new SysViews<IOfflineDataSource>(m_source).SysEventNotificationEventTypes;

			var createTable = types.Rows.Cast<SimpleDataRow>().Single(r => "CREATE_TABLE".Equals(r["type_name"]));
			Assert.Equal(21, createTable["type"]);
		}

		[Fact]
		public void Asymmetric_keys_take_their_sid_from_the_first_eight_bytes_of_the_thumbprint()
		{
			var keys = m_source.AddTable("[sys]", "[sysasymkeys]", ("id", DatabaseFieldType.Int), ("name", DatabaseFieldType.SysName), ("thumbprint", DatabaseFieldType.VarBinary),
				("bitlength", DatabaseFieldType.Int), ("algorithm", DatabaseFieldType.Char), ("modified", DatabaseFieldType.DateTime), ("pkey", DatabaseFieldType.VarBinary),
				("encrtype", DatabaseFieldType.Char), ("pukey", DatabaseFieldType.VarBinary));
			m_source.AddTable("[sys]", "[syssingleobjrefs]", ("class", DatabaseFieldType.TinyInt), ("depid", DatabaseFieldType.Int), ("depsubid", DatabaseFieldType.Int),
				("indepid", DatabaseFieldType.Int), ("indepsubid", DatabaseFieldType.Int), ("status", DatabaseFieldType.Int));
			byte[] thumbprint = Enumerable.Range(1, 20).Select(b => (byte)b).ToArray();
			m_source.AddRow(keys, new SqlInt32(256), new SqlString("SalesKey"), new SqlBytes(thumbprint), new SqlInt32(2048), new SqlString("3R"), null, null, new SqlString("MK"), new SqlBytes(new byte[] { 1 }));

			var key = Assert.Single(new SysViews<IOfflineDataSource>(m_source).SysAsymmetricKeys2005.Rows.Cast<SimpleDataRow>());

			Assert.Equal(new byte[] { 1, 3, 0, 0, 0, 0, 0, 9, 2, 0, 0, 0, 1, 2, 3, 4, 5, 6, 7, 8 }, key["sid"]);
			Assert.Equal("S-1-9-2-67305985-134678021", key["string_sid"]);
		}

		[Fact]
		public void Column_permissions_of_a_2000_source_carry_a_column_past_the_first_byte()
		{
			m_source.Version = SqlServerVersion.Sql2000;
			var permissions = m_source.AddTable("[dbo]", "[syspermissions]", ("id", DatabaseFieldType.Int), ("grantee", DatabaseFieldType.SmallInt), ("grantor", DatabaseFieldType.SmallInt),
				("actadd", DatabaseFieldType.SmallInt), ("actmod", DatabaseFieldType.SmallInt), ("seladd", DatabaseFieldType.VarBinary), ("selmod", DatabaseFieldType.VarBinary),
				("updadd", DatabaseFieldType.VarBinary), ("updmod", DatabaseFieldType.VarBinary), ("refadd", DatabaseFieldType.VarBinary), ("refmod", DatabaseFieldType.VarBinary));
			// a grant on the column whose bit is the top one of the bitmap's second byte
			m_source.AddRow(permissions, new SqlInt32(101), new SqlInt16(5), new SqlInt16(1), new SqlInt16(0), new SqlInt16(0), new SqlBytes(new byte[] { 0x00, 0x80 }), null, null, null, null, null);

			var permission = Assert.Single(new SysViews<IOfflineDataSource>(m_source).SysPermissions.Rows.Cast<SimpleDataRow>());

			Assert.Equal(new byte[] { 0x00, 0x00, 0x01 }, permission["columns"]);
		}

		[Fact]
		public void Objects_of_a_2000_source_keep_views_without_an_index_row_unique_constraints_and_row_counts()
		{
			m_source.Version = SqlServerVersion.Sql2000;
			var objects = m_source.AddTable("[dbo]", "[sysobjects]", ("name", DatabaseFieldType.SysName), ("id", DatabaseFieldType.Int), ("xtype", DatabaseFieldType.Char),
				("uid", DatabaseFieldType.SmallInt), ("info", DatabaseFieldType.SmallInt), ("status", DatabaseFieldType.Int), ("base_schema_ver", DatabaseFieldType.Int),
				("replinfo", DatabaseFieldType.Int), ("parent_obj", DatabaseFieldType.Int), ("crdate", DatabaseFieldType.DateTime), ("ftcatid", DatabaseFieldType.SmallInt));
			m_source.AddRow(objects, new SqlString("Orders"), new SqlInt32(101), new SqlString("U "), new SqlInt16(1), new SqlInt16(0), new SqlInt32(0), new SqlInt32(0), new SqlInt32(0), new SqlInt32(0), new SqlDateTime(2020, 1, 1), new SqlInt16(0));
			m_source.AddRow(objects, new SqlString("OpenOrders"), new SqlInt32(102), new SqlString("V "), new SqlInt16(1), new SqlInt16(0), new SqlInt32(0), new SqlInt32(0), new SqlInt32(0), new SqlInt32(0), new SqlDateTime(2020, 1, 1), new SqlInt16(0));
			m_source.AddRow(objects, new SqlString("UQ_Orders_Number"), new SqlInt32(103), new SqlString("UQ"), new SqlInt16(1), new SqlInt16(2), new SqlInt32(0), new SqlInt32(0), new SqlInt32(0), new SqlInt32(101), new SqlDateTime(2020, 1, 1), new SqlInt16(0));
			// sysindexes: id, status, indid, groupid, rowcnt, OrigFillFactor and name at their positions (1, 2, 4, 8, 12, 18, 26)
			var indexes = m_source.AddTable("[dbo]", "[sysindexes]", Enumerable.Range(1, 26).Select(i => ("c" + i, i == 12 ? DatabaseFieldType.BigInt : DatabaseFieldType.Int)).ToArray());
			var heap = new object[26];
			heap[0] = new SqlInt32(101); heap[1] = new SqlInt32(0); heap[3] = new SqlInt16(0); heap[7] = new SqlInt16(1); heap[11] = new SqlInt64(7); heap[17] = new SqlByte(0); heap[25] = new SqlString("Orders");
			m_source.AddRow(indexes, heap);

			var views = new SysViews<IOfflineDataSource>(m_source);

			Assert.Equal(7L, Assert.Single(views.SysIndexes.Rows.Cast<SimpleDataRow>())["rowcnt"]);
			var view = Assert.Single(views.Views.Rows.Cast<SimpleDataRow>());
			Assert.Equal(102, view["view_id"]);
			Assert.Equal(0, view["view_rows"]);
			Assert.Equal(103, Assert.Single(views.SysConstraints2000.Rows.Cast<SimpleDataRow>())["constid"]);
			Assert.Equal(101, Assert.Single(views.SubObjects.Rows.Cast<SimpleDataRow>())["parent_id"]);
		}

		[Fact]
		public void Indexes_of_a_2008_R2_source_take_the_2008_loaders_columns()
		{
			AddObjectAndIndexTables();
			m_source.Version = SqlServerVersion.Sql2008R2;

			var indexes = new SysViews<IOfflineDataSource>(m_source).Indexes;

			// hash buckets, compression delay and the index's compression are the 2014 and 2016 loaders' columns
			Assert.Equal("data_space_is_default", indexes.Columns[indexes.Columns.Count - 1].Name);
		}

		[Fact]
		public void Users_leave_out_the_principal_with_id_zero()
		{
			var owners = m_source.AddTable("[sys]", "[sysowners]", ("id", DatabaseFieldType.Int), ("name", DatabaseFieldType.SysName), ("type", DatabaseFieldType.Char),
				("sid", DatabaseFieldType.VarBinary), ("dfltsch", DatabaseFieldType.SysName), ("status", DatabaseFieldType.Int), ("created", DatabaseFieldType.DateTime), ("modified", DatabaseFieldType.DateTime));
			m_source.AddTable("[sys]", "[syssingleobjrefs]", ("class", DatabaseFieldType.TinyInt), ("depid", DatabaseFieldType.Int), ("depsubid", DatabaseFieldType.Int),
				("indepid", DatabaseFieldType.Int), ("indepsubid", DatabaseFieldType.Int), ("status", DatabaseFieldType.Int));
			m_source.AddRow(owners, new SqlInt32(0), new SqlString("public"), new SqlString("R"), new SqlBytes(new byte[] { 1 }), null, new SqlInt32(0), new SqlDateTime(2020, 1, 1), new SqlDateTime(2020, 1, 1));
			m_source.AddRow(owners, new SqlInt32(5), new SqlString("clerk"), new SqlString("S"), new SqlBytes(new byte[] { 2 }), new SqlString("dbo"), new SqlInt32(0), new SqlDateTime(2020, 1, 1), new SqlDateTime(2020, 1, 1));

			var user = Assert.Single(new SysViews<IOfflineDataSource>(m_source).Users.Rows.Cast<SimpleDataRow>());

			Assert.Equal("clerk", user["principal_name"]);
		}

		[Fact]
		public void Views_of_a_2005_or_later_source_hand_out_their_summed_row_count_as_a_bigint()
		{
			AddObjectAndIndexTables();

			var views = new SysViews<IOfflineDataSource>(m_source).Views.GetReader();

			// the loader reads the count as a long; a bit column turns every count into true or false
			Assert.Equal(typeof(long), views.GetFieldType(2));
		}

		[Fact]
		public void External_tables_are_read_from_the_external_tables_view()
		{
			m_source.Version = SqlServerVersion.Sql2016;

			var tables = new SysViews<IOfflineDataSource>(m_source).ExternalTables;

			Assert.Equal("object_id", tables.Columns[0].Name);
		}

		// the stored tables, empty, that the object, index and partition views of a 2005 or later source read
		private void AddObjectAndIndexTables()
		{
			m_source.AddTable("[sys]", "[sysschobjs]", ("id", DatabaseFieldType.Int), ("name", DatabaseFieldType.SysName), ("nsid", DatabaseFieldType.Int), ("nsclass", DatabaseFieldType.TinyInt),
				("status", DatabaseFieldType.Int), ("type", DatabaseFieldType.Char), ("pid", DatabaseFieldType.Int), ("pclass", DatabaseFieldType.TinyInt), ("intprop", DatabaseFieldType.Int),
				("created", DatabaseFieldType.DateTime), ("modified", DatabaseFieldType.DateTime));
			m_source.AddTable("[sys]", "[sysobjvalues]", ("valclass", DatabaseFieldType.TinyInt), ("objid", DatabaseFieldType.Int), ("subobjid", DatabaseFieldType.Int),
				("valnum", DatabaseFieldType.Int), ("value", DatabaseFieldType.SqlVariant), ("imageval", DatabaseFieldType.VarBinary));
			m_source.AddTable("[sys]", "[syssingleobjrefs]", ("class", DatabaseFieldType.TinyInt), ("depid", DatabaseFieldType.Int), ("depsubid", DatabaseFieldType.Int),
				("indepid", DatabaseFieldType.Int), ("indepsubid", DatabaseFieldType.Int), ("status", DatabaseFieldType.Int));
			m_source.AddTable("[sys]", "[sysidxstats]", ("id", DatabaseFieldType.Int), ("indid", DatabaseFieldType.Int), ("name", DatabaseFieldType.SysName), ("status", DatabaseFieldType.Int),
				("intprop", DatabaseFieldType.Int), ("fillfact", DatabaseFieldType.TinyInt), ("type", DatabaseFieldType.TinyInt), ("tinyprop", DatabaseFieldType.TinyInt), ("dataspace", DatabaseFieldType.Int));
			m_source.AddTable("[sys]", "[sysrowsets]", ("rowsetid", DatabaseFieldType.BigInt), ("ownertype", DatabaseFieldType.TinyInt), ("idmajor", DatabaseFieldType.Int), ("idminor", DatabaseFieldType.Int),
				("numpart", DatabaseFieldType.Int), ("status", DatabaseFieldType.Int), ("fgidfs", DatabaseFieldType.SmallInt), ("rcrows", DatabaseFieldType.BigInt), ("cmprlevel", DatabaseFieldType.TinyInt));
		}

		private static SqlBytes Text(string text) => new SqlBytes(Encoding.Unicode.GetBytes(text));
	}
}
