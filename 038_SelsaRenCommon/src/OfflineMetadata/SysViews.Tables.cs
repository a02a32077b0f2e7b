/*
 * Builds in-memory copies of SQL Server catalog tables from an offline database source, for both
 * the 2016-and-later and the 2000 layouts. One group of methods composes evaluators (select,
 * where, join, order by) over reads of sysobjvalues and sysclsobjs and reshapes the results into
 * metadata-shaped tables. A second group opens raw tables through m_dataSource, walks every row
 * with a table reader, and maps fields by name or column id, deriving flag columns from status
 * bits. XML index paths need two passes: Load2016XmlIndexPaths relies on sorted input so each
 * object/index pair's parameter blob arrives before its path rows, and parsePathParams decodes
 * that blob into arrays keyed by path index. The public properties load their table on first get
 * and cache it in a field for later calls.
 */
#region Usings

using System;
using System.Collections.Generic;
using SelsaRen.Common.OfflineMetadata.Evaluators;

using SelsaRen.Common.OfflineMetadata.Internal;
using SelsaRen.Common.OfflineMetadata.Internal.Enums;
using SelsaRen.Common.OfflineMetadata.Expressions;
using SelsaRen.Common.OfflineMetadata.Helpers;
using SelsaRen.Common.OfflineMetadata.Predicates;
using SelsaRen.Common.Scripting.Metadata;
using SelsaRen.Common.Scripting.Types;
using SelsaRen.Engine;

#endregion

namespace SelsaRen.Common.OfflineMetadata
{
    public partial class SysViews<TDataSource>
        where TDataSource : IOfflineDataSource
    {
        #region Tables

        /// <summary>
        /// Reads and returns microsoft.sys.xml_index_namespaces table for SQL Server 2016 and later.
        /// </summary>
        private OfflineDataTable Load2016XmlIndexNamespaces()
        {
            // read values from sys.sysobjvalues
            Evaluator src = ReadSysObjValuesStringDefinition2005(109);

            //map columns
            List<ColumnSelector> columns = new List<ColumnSelector>();

            //columns required by metadata xml class
            columns.Add(new ColumnSelector("object_id"));
            // The pass-through columns keep their source names; only is_default_uri is
            // synthesized.
            columns.Add(new ColumnSelector("subobject_id"));
            // is_default_uri is a constant false for every projected row, typed as a bool column.
            columns.Add(new ColumnSelector(new ConstExpression(false), "is_default_uri",
                ColumnType.BoolColumn));
            columns.Add(new ColumnSelector("definition"));
            columns.Add(new ColumnSelector("value"));

            // perform projection onto new table
            SelectEvaluator eval = new SelectEvaluator(src, columns);
            // GetResult runs the projection over the rows read for value class 109 and returns the
            // new table.
            return eval.GetResult();
        }

        /// <summary>
        /// Parses index paths which are in sysobjvalues->SQL_XML_INDEX_STORAGE_PATH_INDICES->definition
        /// </summary>
        private OfflineDataTable Load2016XmlIndexPaths()
        {
            // If the sorted source comes back null, this table is returned with no columns and no
            // rows.
            OfflineDataTable xmlInd = new OfflineDataTable();

            // index paths are stored in sysobjvalues where valclass = 108
            Predicate p1 = new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression("class"),
                new ConstExpression(108));

            // sort results
            OfflineDataTable src = new OrderByEvaluator(this.ReadSysObjValuesByteDefinition2005(p1), new OrderByConfigurator(new[]
                                                                                                                   {
                                                                                                                           new OrderByExpression
                                                                                                                               (true, "object_id"),
                                                                                                                           new OrderByExpression
                                                                                                                               (true, "subobject_id"),
                                                                                                                           new OrderByExpression
                                                                                                                               (true, "value_number"),
                                                                                                                   })).GetResult().GetResult();

            // create new table
            var meta = new XmlIndexPath2017() as IMetadataObject;

            // The sort by object_id, subobject_id and value_number puts each pair's value_number 0
            // row (the parameter blob) ahead of its path rows, and the loop below depends on that
            // order to have the parameters parsed before they are needed.
            if (src != null)
            {
                // map columns
                foreach (var c in meta.Columns)
                {
                    // Column names and types come from the XmlIndexPath2017 metadata, so every row
                    // below writes into columns defined here.
                    SimpleDataColumn c1 = new SimpleDataColumn(c.Name, TypeHelper.GetColumnType(c.DataType));
                    xmlInd.Columns.Add(c1);
                }

                // paramsDic holds the decoded parameters for the most recent blob row only; objid
                // and subobjid start at -1, so path rows seen before any blob row get just the
                // base columns.
                Dictionary<int, object[]> paramsDic = new Dictionary<int, object[]>();
                int objid = -1, subobjid = -1;
                foreach (SimpleDataRow sdr in src.Rows)
                {
                    // value_number acts as the path id; 0 marks the blob row, and any other value
                    // is a path row.
                    var enc_path = (int)sdr["value_number"];

                    if (enc_path == 0)
                    {
                        // new set of parameters
                        paramsDic.Clear();
                        // The blob's entries are keyed 1, 2, 3... in the order parsePathParams
                        // meets them, matching the value_number of the path rows that follow.
                        parsePathParams(sdr["definition"] as byte[], paramsDic);
                        objid = (int)sdr["object_id"];
                        subobjid = (int)sdr["subobject_id"];
                    }
                    else
                    {
                        // Every non-zero row yields exactly one output row, whether or not
                        // parameters are found for it.
                        SimpleDataRow tar = xmlInd.NewRow();
                        // map values to table
                        var oid = (int)sdr["object_id"];
                        var soid = (int)sdr["subobject_id"];
                        tar["object_id"] = oid;
                        tar["index_id"] = soid;
                        tar["path_id"] = enc_path;
                        tar["path"] = sdr["value"] as string;
                        // is_node defaults to false and only a type 1 parameter entry turns it on.
                        tar["is_node"] = false;

                        // Parameters apply only when this row belongs to the same object/index
                        // pair as the last blob row, so a pair without a blob row gets no stale
                        // data from the previous pair.
                        if (oid == objid && soid == subobjid)
                            if (paramsDic.ContainsKey(enc_path))
                            {
                                // Entry layout from parsePathParams: [0] index, [1] kind 1..3, [2]
                                // name, [3] singleton flag, [4] length as short, [5] precision,
                                // [6] scale, [7] user type id, [8] system type id.
                                object[] tup = paramsDic[enc_path];
                                // parsePathParams throws on any unknown entry code, so the kind is
                                // always 1, 2 or 3 and one case below always matches.
                                int type = (int)tup[1];
                                switch (type)
                                {
                                    // Kind 1 (node path) sets is_node and path type 0.
                                    case 1:
                                        tar["is_node"] = true;
                                        tar["path_type"] = (byte)0;
                                        break;
                                    // Kind 2 (xquery type) also uses path type 0 but leaves
                                    // is_node false.
                                    case 2:
                                        tar["path_type"] = (byte)0;
                                        break;
                                    // Kind 3 (string method) is the only kind with path type 1.
                                    case 3:
                                        tar["path_type"] = (byte)1;
                                        break;
                                }

                                // The name is the UTF-16 string parsePathParams read from the
                                // blob.
                                tar["name"] = tup[2] as string;
                                tar["is_singleton"] = tup[3];
                                if (type == 3)
                                {
                                    // For kind 3 the boxed short from the blob is stored as is in
                                    // max_length.
                                    tar["max_length"] = tup[4];
                                }
                                else
                                {
                                    // The unboxing cast works because every path in
                                    // parsePathParams stores slot 4 as a short; it is then widened
                                    // for xquery_max_length, e.g. a stored 0 becomes int 0.
                                    var i = (short)tup[4];
                                    tar["xquery_max_length"] = (int)i;
                                }

                                // Precision, scale and type ids stay at their byte default of 0
                                // unless the entry was a string method.
                                tar["precision"] = tup[5];
                                tar["scale"] = tup[6];
                                tar["user_type_id"] = tup[7];
                                tar["system_type_id"] = tup[8];
                                // For xquery type paths, the path row's own definition bytes hold
                                // the type description, decoded as UTF-16 little-endian.
                                if (type == 2)
                                {
                                    var buf = sdr["definition"] as byte[];
                                    if (buf != null)
                                    {
                                        tar["xquery_type_description"] =
                                            System.Text.Encoding.Unicode.GetString(buf);

                                    }
                                }
                            }

                        // add row to our new table
                        xmlInd.Rows.Add(tar);
                    }
                }
            }

            // Rows keep the source sort order, grouped by object and index, then by path id.
            return xmlInd;
        }

        /// <summary>
        /// Reads encoded values and column definitions of microsoft.sys.xml_index_paths
        /// </summary>
        /// <param name="buf">This maps into sys.sysobjvalues definition column</param>
        /// <param name="listToFill">Dictionary where this method will fill 
        /// <paramref name="buf"/> encoded information, keyed by path index</param>
        private static void parsePathParams(byte[] buf, Dictionary<int, object[]> listToFill)
        {
            // Any exception from parsing, including a read past the end of the blob, is rethrown
            // to the caller, so one malformed blob fails the whole path table load.
            try
            {
                // The stream's Position is shared by the Seek calls and the BinaryReader reads, so
                // every skip and read advances the same cursor.
                var buffer = new System.IO.MemoryStream(buf);
                object[] temp = null;
                // The counter runs across the whole blob, including past code 0 separators, so
                // keys stay unique within one call.
                int first_arr_index = 0;

                // Disposing the reader also disposes the memory stream.
                using (System.IO.BinaryReader br = new System.IO.BinaryReader(buffer))
                {
                    // skip the leading header
                    buffer.Seek(29, System.IO.SeekOrigin.Current);
                    // True means the next entry is preceded by the standard fixed header that must
                    // be skipped; an entry that already consumed a shorter lead-in sets it false.
                    bool lengthHeaderRead = true;

                    // The loop stops once fewer than two bytes remain, so the final byte is never
                    // read as an entry code.
                    while (buffer.Position < buffer.Length - 1)
                    {
                        // skip the header preceding the next param entry
                        if (lengthHeaderRead)
                        {
                            // This header is skipped only when no shorter lead-in was consumed at
                            // the end of the previous entry.
                            buffer.Seek(37, System.IO.SeekOrigin.Current); ;
                        }

                        // param entry code
                        byte code = br.ReadByte();
                        // A zero code ends one parameter list; its trailer is skipped and the next
                        // entry gets the full header again.
                        if (code == 0)
                        {
                            // we are at the end of one parameters list
                            buffer.Seek(9, System.IO.SeekOrigin.Current);
                            lengthHeaderRead = true;
                        }
                        else
                        {
                            // Each non-zero code creates one entry, numbered from 1.
                            first_arr_index++;
                            temp = new object[9];
                            // Defaults cover the fields that some entry kinds never read: byte
                            // zeros for precision, scale and type ids, and a short zero for the
                            // length.
                            temp[5] = temp[6] = temp[7] = temp[8] = (byte)0;
                            temp[4] = (short)0; // defaults for sizes
                            temp[3] = false; // IsSingleton
                            // Slot 0 repeats the dictionary key for the entry.
                            temp[0] = first_arr_index;

                            // Codes come in pairs per kind; the second code of each pair (150,
                            // 148, 164) also marks the entry as singleton below.
                            if (code == 146 || code == 150)
                            {
                                temp[1] = 1; // node path
                            }
                            else if (code == 144 || code == 148)
                            {
                                temp[1] = 2; // xquery type
                            }
                            else if (code == 160 || code == 164)
                            {
                                temp[1] = 3; // string method
                            }
                            else
                            {
                                // Any other code aborts the parse through the catch below.
                                throw new Exception("todo");
                            }

                            // Singleton is decided by code alone, independent of the kind checks
                            // above.
                            if (code == 150 || code == 148 || code == 164)
                            {
                                temp[3] = true; // is singleton
                            }

                            // Only the xquery type codes carry a 16-bit length here: skip 13
                            // bytes, read 2, skip 20.
                            if (code == 144 || code == 148)
                            {
                                // xquery max length
                                buffer.Seek(13, System.IO.SeekOrigin.Current);
                                // This length becomes xquery_max_length for kind 2 rows.
                                short len = br.ReadInt16();
                                temp[4] = len;
                                buffer.Seek(20, System.IO.SeekOrigin.Current);
                            }

                            // string length prefix
                            buffer.Seek(4, System.IO.SeekOrigin.Current);
                            // The prefix is a single byte, so a name holds at most 255 bytes.
                            byte str_len = br.ReadByte();
                            // Three bytes separate the length byte from the name's first
                            // character.
                            buffer.Seek(3, System.IO.SeekOrigin.Current);

                            // read path name
                            string tmp1 = System.Text.Encoding.Unicode.GetString(buf, (int)
                                buffer.Position, str_len);
                            // str_len counts bytes, not characters, because GetString takes a byte
                            // count; a length of 10 yields a 5-character UTF-16 name.
                            temp[2] = tmp1;
                            // GetString reads straight from the array and does not move the
                            // stream, so the name has to be skipped explicitly.
                            buffer.Seek(str_len, System.IO.SeekOrigin.Current);

                            // what follows next are path type modifiers
                            if (code == 160 || code == 164)
                            {
                                // String method entries carry type modifiers after a 5-byte gap.
                                buffer.Seek(5, System.IO.SeekOrigin.Current);

                                // The first byte read goes to the system type id slot and the
                                // second to the user type id slot.
                                byte p1 = br.ReadByte();
                                byte p2 = br.ReadByte();

                                // Slot 7 is user type id and slot 8 is system type id, reversing
                                // the read order.
                                temp[7] = p2;
                                temp[8] = p1;

                                // Three bytes separate the type ids from scale and precision.
                                buffer.Seek(3, System.IO.SeekOrigin.Current);

                                // scale and precision
                                byte tmp_scale = br.ReadByte();
                                // Scale is stored before precision in the blob, so the two reads
                                // are swapped when saved.
                                byte tmp_precision = br.ReadByte();

                                temp[5] = tmp_precision;
                                temp[6] = tmp_scale;

                                // This replaces the default length and later becomes max_length
                                // for kind 3 rows.
                                short maxl2 = br.ReadInt16();

                                temp[4] = maxl2;

                                // After the fixed trailer, a 6-byte lead-in replaces the standard
                                // header when more entries follow, so lengthHeaderRead is cleared
                                // to avoid skipping twice.
                                buffer.Seek(43, System.IO.SeekOrigin.Current);
                                if (buffer.Position < buffer.Length - 1)
                                {
                                    buffer.Seek(6, System.IO.SeekOrigin.Current);
                                    // With this false, the next loop pass reads the entry code
                                    // right away.
                                    lengthHeaderRead = false;

                                }
                            }
                            else
                            {
                                // The trailer length depends on kind: 15 bytes for xquery types
                                // and 42 for node paths.
                                if (code == 144 || code == 148)
                                {
                                    buffer.Seek(15, System.IO.SeekOrigin.Current);
                                }
                                else
                                {
                                    // Node path codes reach this branch, since string method codes
                                    // were handled above.
                                    buffer.Seek(42, System.IO.SeekOrigin.Current);
                                }


                                // As in the string method branch, a shorter 8-byte lead-in
                                // replaces the standard header when bytes remain.
                                if (buffer.Position < buffer.Length - 1)
                                {
                                    buffer.Seek(8, System.IO.SeekOrigin.Current);
                                    // With this false, the next loop pass reads the entry code
                                    // right away.
                                    lengthHeaderRead = false;
                                }


                            }

                            // Dictionary.Add throws on a duplicate key; the caller clears the
                            // dictionary before each call, and the increasing counter keeps keys
                            // distinct.
                            listToFill.Add(first_arr_index, temp);
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                // Rethrowing here passes the failure up to Load2016XmlIndexPaths.
                throw ex;
            }
        }


        /// <summary>
        /// Reads database scoped credentials for SQL Server 2016 and later.
        /// </summary>
        private OfflineDataTable Load2016DatabaseScopedCredentialsTables(IMetadataObject obj)
        {
            // dt stays without columns when the join below returns null.
            OfflineDataTable dt = new OfflineDataTable();

            // Both conditions are AND-ed to select the credential rows from sysclsobjs.
            var p1 = new List<Predicate>();

            // where sysclsobjs.class = 57
            p1.Add(new ComparisonPredicate(ComparisonOperator.Equals,
                new ColumnExpression("class"), new ConstExpression(57)));

            // and sysclsobjs.type = 1
            p1.Add(new ComparisonPredicate(ComparisonOperator.Equals,
                new ColumnExpression("type"), new ConstExpression("1\0")));

            // One AND node over the list applies every comparison to each row.
            Predicate p = new LogicalBinaryOperator(LogicalOperation.And, p1);
            // The filtered sysclsobjs rows form the left side of the join, so each matching
            // credential produces output.
            var src = new WhereEvaluator(this.SysClsObjs, p);

            // The second set of conditions picks one value row per object from sysobjvalues:
            // subobject 0, value number 1.
            var p2 = new List<Predicate>();

            p2.Add(new ComparisonPredicate(ComparisonOperator.Equals,
                new ColumnExpression("class"), new ConstExpression(28)));

            p2.Add(new ComparisonPredicate(ComparisonOperator.Equals,
                new ColumnExpression("subobject_id"), new ConstExpression(0)));

            p2.Add(new ComparisonPredicate(ComparisonOperator.Equals,
                new ColumnExpression("value_number"), new ConstExpression(1)));

            // All three comparisons must hold for a value row to be read.
            Predicate p5 = new LogicalBinaryOperator(LogicalOperation.And, p2);

            // fetch credential identities
            var src3 = ReadSysObjValuesStringDefinition2005(p5);

            // t1.* keeps every credential column, and the value column is renamed so it does not
            // clash with left-side names.
            var mapping = new List<ColumnSelector>();
            mapping.Add(new ColumnSelector("t1.*"));
            mapping.Add(new ColumnSelector("ov.value", "ovvalue"));

            // A left join on id = object_id keeps credentials that have no value row.
            OfflineDataTable src4 = new JoinEvaluator(src,
                src3,
                new JoinConfigurator(JoinType.Left, "id", "object_id", "t1",
                    "ov",
                    mapping)).GetResult();

            // Columns come from the caller's metadata object, so the three names written below
            // must exist in it.
            if (src4 != null)
            {
                // map columns
                foreach (var c in obj.Columns)
                {
                    // TypeHelper maps each metadata data type to the offline column type.
                    SimpleDataColumn c1 = new SimpleDataColumn(c.Name, TypeHelper.GetColumnType(c.DataType));
                    dt.Columns.Add(c1);
                }

                // map values
                foreach (SimpleDataRow sdr in src4.Rows)
                {
                    // Only three columns are filled; any other metadata columns keep the default
                    // value of a new row.
                    SimpleDataRow tar = dt.NewRow();
                    // The id is cast as an int, so a row whose id is not a boxed int throws here.
                    tar["credential_id"] = (int)sdr["id"];
                    tar["name"] = sdr["name"] as string;
                    // Any non-string value, such as that of an unmatched join row, becomes null.
                    tar["credential_identity"] = sdr["ovvalue"] as string;
                    // Rows are added in join order and sorted by credential id afterwards.
                    dt.Rows.Add(tar);
                }
            }

            // sort by credential id
            dt = new OrderByEvaluator(dt, new OrderByConfigurator(new[]
                                                                  {
                                                                      new OrderByExpression(true, "credential_id")
                                                                  })).GetResult();

            // done
            return dt;
        }

        /// <summary>
        /// Reads sql server created tables into offline data tables where there
        /// is no predefined metadata
        /// </summary>
        private OfflineDataTable Load2016SomeSysTables(IMetadataObject obj)
        {
            // The table is named after the metadata object's system table so later lookups can
            // find it.
            var dt = new OfflineDataTable();
            // The same name is used to locate the raw table in the data source.
            dt.Name = obj.SysTableName;

            // map columns
            foreach (var mc in obj.Columns)
            {
                // Each metadata column is added to the table before rows are read.
                SimpleDataColumn sdc = new SimpleDataColumn(mc.Name, TypeHelper.GetColumnType(mc.DataType));
                // Columns are created up front, so a missing source table still yields an empty
                // table with the full schema.
                dt.Columns.Add(sdc);
            }

            // read the table
            var src = OfflineDataReaderHelper.GetTable(m_dataSource, obj.SysTableName);
            // A null lookup means the table is absent, and the empty table is returned as is.
            if (src != null)
            {
                // The using block disposes the reader even if a field assignment throws.
                using (var reader = m_dataSource.GetTableReader(src))
                {
                    // Each Read call advances to the next raw row until the table is exhausted.
                    while (reader.Read())
                    {
                        SimpleDataRow sdr = dt.NewRow();
                        // The row is added before it is filled; values are then written into the
                        // added row.
                        dt.Rows.Add(sdr);

                        foreach (var field in reader.CurrentRow)
                        {
                            // Fields are matched by name, so every field the reader returns must
                            // match a metadata column name.
                            sdr[field.Name] = field.GetValue();
                        }
                    }
                }
            }

            // done
            return dt;
        }

        /// <summary>
        /// List of all non-system database users and application roles defined in
        /// a specific database. On SQL Server 2000 this represents sysusers
        /// </summary>
        private OfflineDataTable LoadSysUsers2000()
        {
            // The column set below is fixed and does not depend on what the source table holds.
            OfflineDataTable dt = new OfflineDataTable();
            dt.Name = "sysusers";
            dt.Columns.Add(new SimpleDataColumn("uid", ColumnType.ShortColumn));
            dt.Columns.Add(new SimpleDataColumn("status", ColumnType.ShortColumn));
            dt.Columns.Add(new SimpleDataColumn("name", ColumnType.StringColumn));
            dt.Columns.Add(new SimpleDataColumn("sid", ColumnType.BytesColumn));
            dt.Columns.Add(new SimpleDataColumn("createdate", ColumnType.DateTimeColumn));
            dt.Columns.Add(new SimpleDataColumn("updatedate", ColumnType.DateTimeColumn));
            dt.Columns.Add(new SimpleDataColumn("altuid", ColumnType.ShortColumn));
            // The is* flag columns and hasdbaccess are computed from status and uid rather than
            // read from the source.
            dt.Columns.Add(new SimpleDataColumn("hasdbaccess", ColumnType.IntColumn));
            dt.Columns.Add(new SimpleDataColumn("islogin", ColumnType.IntColumn));
            dt.Columns.Add(new SimpleDataColumn("isntname", ColumnType.IntColumn));
            dt.Columns.Add(new SimpleDataColumn("isntgroup", ColumnType.IntColumn));
            dt.Columns.Add(new SimpleDataColumn("isntuser", ColumnType.IntColumn));
            dt.Columns.Add(new SimpleDataColumn("issqluser", ColumnType.IntColumn));
            dt.Columns.Add(new SimpleDataColumn("isaliased", ColumnType.IntColumn));
            dt.Columns.Add(new SimpleDataColumn("issqlrole", ColumnType.IntColumn));
            dt.Columns.Add(new SimpleDataColumn("isapprole", ColumnType.IntColumn));
            // The bracketed owner-qualified name is how the helper locates the raw table.
            var src = OfflineDataReaderHelper.GetTable(m_dataSource,
                                                             "[dbo].[sysusers]");
            // If sysusers is absent, the table is returned with its schema and no rows.
            if (src != null)
            {
                using (var reader = m_dataSource.GetTableReader(src))
                {
                    while (reader.Read())
                    {
                        var sdr = dt.NewRow();
                        dt.Rows.Add(sdr);
                        // uid is reset for each row and read from column 1; the flags in case 2
                        // use it, so they are correct only when column 1 comes before column 2 in
                        // CurrentRow, otherwise uid is still 0.
                        short uid = 0;
                        foreach (var field in reader.CurrentRow)
                        {
                            switch (field.ColumnId)
                            {
                                case 1: // uid
                                    // The value is unboxed from SqlInt16 before storing, so the
                                    // column holds a plain short.
                                    uid = ((System.Data.SqlTypes.SqlInt16)field.GetValue()).Value;
                                    sdr["uid"] = uid;
                                    break;
                                case 2: // status
                                    short status = ((System.Data.SqlTypes.SqlInt16)field.GetValue()).Value;
                                    sdr["status"] = status;
                                    // Worked example: status 12 gives hasdbaccess 0 (bit 2 clear),
                                    // isntname 1, isntgroup 0 and isntuser 1, since 12 & 12 == 12;
                                    // status 4 gives isntgroup 1 and isntuser 0.
                                    sdr["hasdbaccess"] = (status & 2) > 0 ? 1 : 0;
                                    // islogin is 1 only when bit 32 is clear and uid lies in
                                    // 1..16383; uid 5 with status 0 gives 1, uid 16400 gives 0.
                                    sdr["islogin"] = (status & 32) != 0 ||
                                                     uid <= 0 ||
                                                     uid >= 16384 ?
                                                            0 : 1;
                                    sdr["isntname"] = (status & 4) > 0 ? 1 : 0;
                                    sdr["isntgroup"] = (status & 12) == 4 ? 1 : 0;
                                    sdr["isntuser"] = (status & 12) == 12 ? 1 : 0;
                                    // The mask 60 covers bits 4, 8, 16 and 32; issqluser is 1 only
                                    // when all are clear and uid lies in 1..16383.
                                    sdr["issqluser"] = (status & 60) != 0 || uid <= 0 || uid >= 16384 ? 0 : 1;
                                    sdr["isaliased"] = (status & 16) > 0 ? 1 : 0;
                                    // issqlrole is 1 when uid is 0 or at least 16384; every other
                                    // uid, including negatives, gives 0.
                                    sdr["issqlrole"] = uid != 0 && uid < 16384 ? 0 : 1;
                                    // isapprole uses the same bit 32 that forces islogin and
                                    // issqluser to 0.
                                    sdr["isapprole"] = (status & 32) > 0 ? 1 : 0;
                                    break;
                                case 3: // name
                                    // The helper converts the raw field value for the name column.
                                    sdr["name"] = OfflineDataReaderHelper.GetValue(field);
                                    break;
                                case 4: //sid
                                    // Null sids become DBNull; others are read as a byte array.
                                    sdr["sid"] = field.IsNull ?
                                                    (object)DBNull.Value : OfflineDataReaderHelper.ReadSqlBytes(field);
                                    break;
                                // Column id 5 has no case, and any other unlisted column id is
                                // ignored.
                                case 6: // createdate
                                    sdr["createdate"] = field.IsNull ? (object)DBNull.Value :
                                                            ((System.Data.SqlTypes.SqlDateTime)field.GetValue()).Value;
                                    break;
                                case 7: // updatedate
                                    sdr["updatedate"] = field.IsNull ? (object)DBNull.Value :
                                                    ((System.Data.SqlTypes.SqlDateTime)field.GetValue()).Value;
                                    break;
                                case 8: // altuid
                                    // A null altuid becomes DBNull rather than an unboxing
                                    // failure.
                                    sdr["altuid"] = field.IsNull ? (object)DBNull.Value :
                                                ((System.Data.SqlTypes.SqlInt16)field.GetValue()).Value;
                                    break;
                            }
                        }
                    }
                }
            }
            // Rows keep the order the reader returned them.
            return dt;
        }

        /// <summary>
        /// Reads dbo.syscomments table for SQL Server 2000 databases
        /// </summary>
        private OfflineDataTable LoadSysComments2000()
        {
            // The table is left unnamed, unlike the sysusers table.
            OfflineDataTable dt = new OfflineDataTable();

            // map columns
            dt.Columns.Add(new SimpleDataColumn("id", ColumnType.IntColumn));
            dt.Columns.Add(new SimpleDataColumn("number", ColumnType.ShortColumn));
            dt.Columns.Add(new SimpleDataColumn("colid", ColumnType.ShortColumn));
            dt.Columns.Add(new SimpleDataColumn("status", ColumnType.ShortColumn));
            // ctext keeps the raw bytes while text holds the decoded string when it can be
            // decoded.
            dt.Columns.Add(new SimpleDataColumn("ctext", ColumnType.BytesColumn));
            dt.Columns.Add(new SimpleDataColumn("encrypted", ColumnType.BoolColumn));
            dt.Columns.Add(new SimpleDataColumn("compressed", ColumnType.BoolColumn));
            // text stays unset for encrypted rows and rows with null ctext.
            dt.Columns.Add(new SimpleDataColumn("text", ColumnType.StringColumn));
            // If syscomments is absent, the table is returned with its schema and no rows.
            var src = OfflineDataReaderHelper.GetTable(m_dataSource, "[dbo].[syscomments]");
            if (src != null)
            {
                using (var reader = m_dataSource.GetTableReader(src))
                {
                    while (reader.Read())
                    {
                        var sdr = dt.NewRow();
                        dt.Rows.Add(sdr);
                        foreach (var field in reader.CurrentRow)
                        {
                            // Column ids map to source columns; ids with no case are ignored.
                            switch (field.ColumnId)
                            {
                                case 1: // id
                                    sdr["id"] = ((System.Data.SqlTypes.SqlInt32)field.GetValue()).Value;
                                    break;
                                case 2: // number
                                    sdr["number"] = ((System.Data.SqlTypes.SqlInt16)field.GetValue()).Value;
                                    break;
                                case 3: // colid
                                    sdr["colid"] = ((System.Data.SqlTypes.SqlInt16)field.GetValue()).Value;
                                    break;
                                case 4: // status
                                    short status = ((System.Data.SqlTypes.SqlInt16)field.GetValue()).Value;
                                    sdr["status"] = status;
                                    // Bit 1 of status marks encrypted text and bit 2 marks
                                    // compressed text; status 3 sets both.
                                    sdr["encrypted"] = (status & 1) == 1;
                                    sdr["compressed"] = (status & 2) == 2;
                                    break;
                                case 5:
                                    // This case reads the flags set in case 4, so column 4 must
                                    // come before column 5 in CurrentRow.
                                    if (!field.IsNull)
                                    {
                                        // Raw bytes are stored for every non-null row, encrypted
                                        // or not.
                                        sdr["ctext"] = OfflineDataReaderHelper.ReadSqlBytes(field);
                                        // Encrypted text is not decoded and stays available only
                                        // as bytes.
                                        if (!(bool)sdr["encrypted"])
                                        {
                                            if ((bool)sdr["compressed"])
                                            {
                                                // Compressed text is decoded with code page 1252.
                                                sdr["text"] = OfflineDataReaderHelper.ReadSqlBytes
                                             (field, System.Text.Encoding.GetEncoding(1252));
                                            }
                                            else
                                            {
                                                // Uncompressed text is decoded as UTF-16
                                                // little-endian.
                                                sdr["text"] = OfflineDataReaderHelper.ReadSqlBytes
                                             (field, System.Text.Encoding.Unicode);
                                            }
                                        }
                                    }
                                    break;
                            }
                        }
                    }
                }
            }
            // Rows keep the order the reader returned them.
            return dt;
        }

        /// <summary>
        /// Lazily loaded sysconstraints table for SQL Server 2000.
        /// </summary>
        public OfflineDataTable SysConstraints2000
        {
            // The first get runs the load and caches the table in the backing field; later gets
            // return the same instance.
            get
            {
                // A load that returns null leaves the field null, so the next get tries again.
                if (sysConstraints2000 is null)
                {
                    sysConstraints2000 = LoadSysConstraints2000();
                }

                return sysConstraints2000;
            }
        }

        /// <summary>
        /// Lazily loaded sysreferences table for SQL Server 2000.
        /// </summary>
        public OfflineDataTable SysReferences2000
        {
            // Same caching scheme as SysConstraints2000, backed by sysReferences2000.
            get
            {
                if (sysReferences2000 is null)
                {
                    sysReferences2000 = LoadSysReferences2000();
                }

                return sysReferences2000;
            }
        }

        /// <summary>
        /// sys.sysxlogins is basically sys.syslogins
        /// Lazy loading; either read or defaulted to an empty, ready-to-fill table.
        /// </summary>
        public OfflineDataTable SysXLogins2000
        {
            // The table is built once and cached; later gets reuse it.
            get
            {
                if (sysxlogins2000 is null)
                {
                    // The existence check decides between reading the real table and building an
                    // empty placeholder.
                    if (OfflineDataReaderHelper.GetTable(m_dataSource,
                                                              "[dbo].[sysxlogins]") != null)
                    {
                        // LoadTable reads the whole raw sysxlogins table from the data source.
                        sysxlogins2000 = LoadTable(m_dataSource, "[dbo].[sysxlogins]");
                    }
                    else
                    {
                        // Without a source table, the nine fixed columns still exist, so callers
                        // can query by column name and simply find no rows.
                        sysxlogins2000 = new OfflineDataTable();
                        sysxlogins2000.Columns.Add(new SimpleDataColumn("srvid", ColumnType.ShortColumn));
                        sysxlogins2000.Columns.Add(new SimpleDataColumn("sid", ColumnType.BytesColumn));
                        sysxlogins2000.Columns.Add(new SimpleDataColumn("xstatus", ColumnType.ShortColumn));
                        sysxlogins2000.Columns.Add(new SimpleDataColumn("xdate1", ColumnType.DateTimeColumn));
                        sysxlogins2000.Columns.Add(new SimpleDataColumn("xdate2", ColumnType.DateTimeColumn));
                        sysxlogins2000.Columns.Add(new SimpleDataColumn("name", ColumnType.StringColumn));
                        sysxlogins2000.Columns.Add(new SimpleDataColumn("password", ColumnType.BytesColumn));
                        sysxlogins2000.Columns.Add(new SimpleDataColumn("dbid", ColumnType.ShortColumn));
                        sysxlogins2000.Columns.Add(new SimpleDataColumn("language", ColumnType.StringColumn));
                    }
                }

                return sysxlogins2000;
            }
        }

        /// <summary>
        /// Bodies of encrypted objects, loaded on first use.
        /// </summary>
        public OfflineDataTable BodiesEncrypted
        {
            // The first get runs LoadBodies2000 with true and caches its result for later gets.
            get
            {
                if (bodies_encrypted is null)
                {
                    bodies_encrypted = LoadBodies2000(true);
                }

                return bodies_encrypted;
            }
        }

        /// <summary>
        /// Lazily loads LoadObjectCount2000's table on first get and caches it in
        /// objects_count2000; a null result is reloaded on the next get.
        /// </summary>
        public OfflineDataTable ObjectsCount2000
        {
            get
            {
                if (objects_count2000 is null)
                {
                    objects_count2000 = LoadObjectCount2000();
                }

                return objects_count2000;
            }
        }

        #endregion
    }
}
