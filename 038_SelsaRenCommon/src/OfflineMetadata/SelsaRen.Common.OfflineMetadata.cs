/*
 * Builds the in-memory rows for the sys.certificates and sys.asymmetric_keys views from raw system
 * tables read through m_dataSource, the data source both methods share. Each method declares the
 * output columns, reads its source table row by row if the table exists, and maps each field by
 * its ColumnId onto the output columns. After each row's fields are read, it derives a SID from
 * the thumbprint. The filled table then passes through a chain of left joins, each JoinEvaluator
 * wrapping the previous one, which adds principal_id and attested_by, plus provider_type for
 * asymmetric keys on two versions.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlTypes;
using System.Globalization;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Xml.Linq;
using SelsaRen.Common.OfflineMetadata.Evaluators;
using SelsaRen.Common.OfflineMetadata.Expressions;
using SelsaRen.Common.OfflineMetadata.Helpers;
using SelsaRen.Common.OfflineMetadata.Internal;
using SelsaRen.Common.OfflineMetadata.Internal.Enums;
using SelsaRen.Common.OfflineMetadata.Predicates;
using SelsaRen.Common.Scripting.Types;
using SelsaRen.Engine;
using Microsoft.SqlServer.Server;
using ColumnType = SelsaRen.Common.Scripting.Types.ColumnType;

namespace SelsaRen.Common.OfflineMetadata {
	#pragma warning disable CS0109

	public partial class SysViews<TDataSource>
		where TDataSource : IOfflineDataSource {
		#region Private

		/// <summary>
		/// The columns declared here fix the view's schema even when the source table is absent, so
		/// the joins below always see the same input columns.
		/// </summary>
		private OfflineDataTable LoadSysCertificates2005() {
			OfflineDataTable tableResult = new OfflineDataTable();

			tableResult.Name = "sys.certificates";
			tableResult.Columns.Add(new SimpleDataColumn("certificate_id", ColumnType.IntColumn));
			tableResult.Columns.Add(new SimpleDataColumn("name", ColumnType.StringColumn));
			tableResult.Columns.Add(new SimpleDataColumn("pvt_key_encryption_type", ColumnType.StringColumn));
			tableResult.Columns.Add(new SimpleDataColumn("pvt_key_encryption_type_desc", ColumnType.StringColumn));
			tableResult.Columns.Add(new SimpleDataColumn("is_active_for_begin_dialog", ColumnType.BoolColumn));
			tableResult.Columns.Add(new SimpleDataColumn("issuer_name", ColumnType.StringColumn));
			tableResult.Columns.Add(new SimpleDataColumn("cert_serial_number", ColumnType.StringColumn));
			tableResult.Columns.Add(new SimpleDataColumn("sid", ColumnType.BytesColumn));
			tableResult.Columns.Add(new SimpleDataColumn("subject", ColumnType.StringColumn));
			tableResult.Columns.Add(new SimpleDataColumn("expiry_date", ColumnType.DateTimeColumn));
			tableResult.Columns.Add(new SimpleDataColumn("start_date", ColumnType.DateTimeColumn));
			tableResult.Columns.Add(new SimpleDataColumn("thumbprint", ColumnType.BytesColumn));

			// GetTable may return null; the view then stays empty but still goes through the
			// joins, which add their columns to an empty result.
			ITable table = OfflineDataReaderHelper.GetTable(m_dataSource, "[sys].[syscerts]");

			if (table != null) {
				using (ITableDataReader reader = m_dataSource.GetTableReader(table)) {
					while (reader.Read()) {
						SimpleDataRow row = tableResult.NewRow();

						// Fields arrive in reader order, and each ColumnId selects which output
						// column it fills; ids not listed in the switch are skipped.
						foreach (IField field in reader.CurrentRow) {
							switch (field.ColumnId) {
								case 1:
									row["certificate_id"] = ((SqlInt32) field.GetValue()).Value;
									break;
								case 2:
									row["name"] = OfflineDataReaderHelper.GetValue(field);
									break;
								case 7:
									row["pvt_key_encryption_type"] = ((SqlString) field.GetValue()).Value;

									// Each two-letter code gets a readable description; a code not
									// listed here leaves pvt_key_encryption_type_desc unset for
									// the row.
									switch (row["pvt_key_encryption_type"].ToString()) {
										case "NA":
											row["pvt_key_encryption_type_desc"] = "NO_PRIVATE_KEY";
											break;
										case "MK":
											row["pvt_key_encryption_type_desc"] = "ENCRYPTED_BY_MASTER_KEY";
											break;
										case "PW":
											row["pvt_key_encryption_type_desc"] = "ENCRYPTED_BY_PASSWORD";
											break;
										case "SK":
											row["pvt_key_encryption_type_desc"] = "ENCRYPTED_BY_SERVICE_MASTER_KEY";
											break;
									}
									break;
								case 9:
									int pvtKeyProperties = ((SqlInt32) field.GetValue()).Value;
									// The row is active only when bit 0 of the properties is
									// clear: 0 gives (~0 & 1) = 1, so true, while 1 gives (~1 & 1)
									// = 0, so false.
									row["is_active_for_begin_dialog"] = ((~ pvtKeyProperties) & 0x00000001) > 0;
									break;
								case 5:
									row["thumbprint"] = OfflineDataReaderHelper.ReadSqlBytes(field);
									break;
								case 8:
									// The reader parses the binary certificate blob, and one Read
									// call fills all five certificate properties copied below; the
									// using block disposes it once they are taken.
									using (CertificatePropertyReader certificatePropertyReader = new CertificatePropertyReader(OfflineDataReaderHelper.ReadSqlBytes(field))) {
										certificatePropertyReader.Read();

										row["cert_serial_number"] = certificatePropertyReader.CertificateSerialNumber;
										row["issuer_name"] = certificatePropertyReader.IssuerName;
										row["start_date"] = certificatePropertyReader.StartDate;
										row["expiry_date"] = certificatePropertyReader.ExpiryDate;
										row["subject"] = certificatePropertyReader.Subject;
									}
									break;
							}
						}

						// The SID is built after the field loop so the thumbprint is already set
						// whatever order the fields came in. It is a 32-byte buffer: the fixed
						// 12-byte prefix, then the thumbprint from offset 12 on.
						byte[] sourceSid = new byte[]{1, 6, 0, 0, 0, 0, 0, 9, 1, 0, 0, 0};
						byte[] sidBuffer = new byte[32];
						sourceSid.CopyTo(sidBuffer, 0);
						((byte[]) row["thumbprint"]).CopyTo(sidBuffer, 12);
						row["sid"] = sidBuffer;

						tableResult.Rows.Add(row);
					}
				}
			}

			// A left join keeps every certificate row and adds r.indepid as principal_id from the
			// rows that ReadSysSingleObjRefsTable returns for 62, matching certificate_id to
			// depid.
			JoinConfigurator principalIdConfigurator =
				new JoinConfigurator(JoinType.Left, "certificate_id", "depid", "c", "r",
					new[] {
						new ColumnSelector("c.*"),
						new ColumnSelector("r.indepid", "principal_id")
					});
			JoinEvaluator joinWithPrincipals = new JoinEvaluator(tableResult, ReadSysSingleObjRefsTable(62), principalIdConfigurator);

			JoinConfigurator attestedByConfigurator =
				new JoinConfigurator(JoinType.Left, "certificate_id", "object_id", "c", "v",
					new[] {
						new ColumnSelector("c.*"),
						new ColumnSelector("v.value", "attested_by")
					});
			// The second left join wraps the first and adds v.value as attested_by, matching
			// certificate_id to object_id; GetResult runs the whole chain.
			return new JoinEvaluator(joinWithPrincipals, ReadSysObjValuesStringDefinition2005(33), attestedByConfigurator).GetResult();
		}

		/// <summary>
		/// Follows the same read-then-join pattern as the certificate loader, but with different
		/// source column ids, a 20-byte SID and an extra string_sid column.
		/// </summary>
		private OfflineDataTable LoadSysAsymmetricKeys2005() {
			OfflineDataTable tableResult = new OfflineDataTable();
			tableResult.Name = "sys.asymmetric_keys";
			tableResult.Columns.Add(new SimpleDataColumn("asymmetric_key_id", ColumnType.IntColumn));
			tableResult.Columns.Add(new SimpleDataColumn("name", ColumnType.StringColumn));
			tableResult.Columns.Add(new SimpleDataColumn("pvt_key_encryption_type", ColumnType.StringColumn));
			tableResult.Columns.Add(new SimpleDataColumn("pvt_key_encryption_type_desc", ColumnType.StringColumn));
			tableResult.Columns.Add(new SimpleDataColumn("thumbprint", ColumnType.BytesColumn));
			tableResult.Columns.Add(new SimpleDataColumn("algorithm", ColumnType.StringColumn));
			tableResult.Columns.Add(new SimpleDataColumn("algorithm_desc", ColumnType.StringColumn));
			tableResult.Columns.Add(new SimpleDataColumn("key_length", ColumnType.IntColumn));
			tableResult.Columns.Add(new SimpleDataColumn("sid", ColumnType.BytesColumn));
			tableResult.Columns.Add(new SimpleDataColumn("string_sid", ColumnType.StringColumn));
			tableResult.Columns.Add(new SimpleDataColumn("public_key", ColumnType.BytesColumn));

			ITable table = OfflineDataReaderHelper.GetTable(m_dataSource, "[sys].[sysasymkeys]");

			if (table != null) {
				using (ITableDataReader reader = m_dataSource.GetTableReader(table)) {
					while (reader.Read()) {
						SimpleDataRow row = tableResult.NewRow();

						foreach (IField field in reader.CurrentRow) {
							switch (field.ColumnId) {
								case 1:
									row["asymmetric_key_id"] = ((SqlInt32) field.GetValue()).Value;
									break;
								case 2:
									row["name"] = OfflineDataReaderHelper.GetValue(field);
									break;
								case 8:
									row["pvt_key_encryption_type"] = ((SqlString) field.GetValue()).Value;

									switch (row["pvt_key_encryption_type"].ToString()) {
										case "NA":
											row["pvt_key_encryption_type_desc"] = "NO_PRIVATE_KEY";
											break;
										case "MK":
											row["pvt_key_encryption_type_desc"] = "ENCRYPTED_BY_MASTER_KEY";
											break;
										case "PW":
											row["pvt_key_encryption_type_desc"] = "ENCRYPTED_BY_PASSWORD";
											break;
										case "SK":
											row["pvt_key_encryption_type_desc"] = "ENCRYPTED_BY_SERVICE_MASTER_KEY";
											break;
									}
									break;
								case 3:
									row["thumbprint"] = OfflineDataReaderHelper.ReadSqlBytes(field);
									break;
								case 5:
									row["algorithm"] = ((SqlString) field.GetValue()).Value;

									// Only the codes 1R, 2R and 3R map to an algorithm_desc; any
									// other code leaves that column unset.
									switch (row["algorithm"].ToString()) {
										case "1R":
											row["algorithm_desc"] = "RSA_512";
											break;
										case "2R":
											row["algorithm_desc"] = "RSA_1024";
											break;
										case "3R":
											row["algorithm_desc"] = "RSA_2048";
											break;
									}
									break;
								case 4:
									row["key_length"] = ((SqlInt32) field.GetValue()).Value;
									break;
								case 9:
									row["public_key"] = OfflineDataReaderHelper.ReadSqlBytes(field);
									break;
							}
						}

						// The thumbprint is read after the field loop, so this needs column 3 to
						// have appeared in the row.
						byte[] thumbprint = (byte[]) row["thumbprint"];

						// The 12-byte prefix fills the start of the SID buffer, and the thumbprint
						// bytes go in after it at offset 12.
						byte[] sourceSid = new byte[]{1, 3, 0, 0, 0, 0, 0, 9, 2, 0, 0, 0};
						byte[] sidBuffer = new byte[20];
						sourceSid.CopyTo(sidBuffer, 0);
						// Here the buffer is 20 bytes, so only the first 8 thumbprint bytes are copied.
						// The string_sid code below also reads indexes 0 to 7, so at least 8 bytes
						// are required.
						Array.Copy(thumbprint, 0, sidBuffer, 12, 8);
						row["sid"] = sidBuffer;

						// Each group of four thumbprint bytes is printed highest index first,
						// which reads it as a little-endian unsigned 32-bit value. For example,
						// bytes 01 02 03 04 give the hex text "04030201", and that parses to
						// 67305985.
						string strSidPart1 = string.Format(CultureInfo.InvariantCulture, "{0:X2}{1:X2}{2:X2}{3:X2}", thumbprint[3],
							thumbprint[2], thumbprint[1], thumbprint[0]);
						string strSidPart2 = string.Format(CultureInfo.InvariantCulture, "{0:X2}{1:X2}{2:X2}{3:X2}", thumbprint[7],
							thumbprint[6], thumbprint[5], thumbprint[4]);
						// The two values are parsed as long, so a group such as FFFFFFFF stays
						// positive (4294967295). The result has the form S-1-9-2-{first}-{second}.
						row["string_sid"] = string.Format(CultureInfo.InvariantCulture, "S-1-9-2-{0}-{1}",
							long.Parse(strSidPart1, NumberStyles.HexNumber, CultureInfo.InvariantCulture),
							long.Parse(strSidPart2, NumberStyles.HexNumber, CultureInfo.InvariantCulture));

						tableResult.Rows.Add(row);
					}
				}
			}

			// This join and the one below match the ones for certificates, but use 64 for the
			// object references and 34 for the string definitions.
			ColumnSelector[] columnsForPrincipals = {
				new ColumnSelector("a.*"),
				new ColumnSelector("r.indepid", "principal_id")
			};

			JoinConfigurator principalIdConfigurator =
				new JoinConfigurator(JoinType.Left, "asymmetric_key_id", "depid", "a", "r", columnsForPrincipals);
			JoinEvaluator joinWithPrincipals =
				new JoinEvaluator(tableResult, ReadSysSingleObjRefsTable(64), principalIdConfigurator);

			ColumnSelector[] columnsForAttestedBy = {
				new ColumnSelector("a.*"),
				new ColumnSelector("v.value", "attested_by")
			};

			JoinConfigurator attestedByConfigurator =
				new JoinConfigurator(JoinType.Left, "asymmetric_key_id", "object_id", "a", "v", columnsForAttestedBy);
			JoinEvaluator joinWithStringDefinition = new JoinEvaluator(joinWithPrincipals, ReadSysObjValuesStringDefinition2005(34), attestedByConfigurator);

			// The provider_type column is added only for the Sql2008 and Sql2008R2 versions; every
			// other version returns the result of the two joins without that column.
			if (m_dataSource.Version == SqlServerVersion.Sql2008 ||
				m_dataSource.Version == SqlServerVersion.Sql2008R2) {
				List<Predicate> predicates = new List<Predicate>();
				predicates.Add(new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression("class"), new ConstExpression(31)));
				predicates.Add(new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression("subobject_id"), new ConstExpression(0)));
				predicates.Add(new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression("value_number"), new ConstExpression(3)));

				// All three comparisons, class 31, subobject_id 0 and value_number 3, must hold
				// for an object value row to reach the provider-type join.
				Predicate predicate = new LogicalBinaryOperator(LogicalOperation.And, predicates);

				List<ColumnSelector> columnsForProviderType = new List<ColumnSelector>();
				columnsForProviderType.Add(new ColumnSelector("a.*"));
				// provider_type is computed from the right-hand value column. The predicate tests
				// that value for DBNull, with DBNull and "CRYPTOGRAPHIC PROVIDER" passed as the
				// two results, so a present value yields the constant string.
				columnsForProviderType.Add(new ColumnSelector(new JoinExpression(JoinDataSource.Right, new SimpleCaseUnaryExpression(
                    new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression("value"), new ConstExpression(DBNull.Value)), 
                        new ConstExpression(DBNull.Value), new ConstExpression("CRYPTOGRAPHIC PROVIDER"))), "provider_type", ColumnType.StringColumn));

				JoinConfigurator providerTypeConfigurator =
					new JoinConfigurator(JoinType.Left, "asymmetric_key_id", "object_id", "a", "vpt", columnsForProviderType);
				// This third left join, aliased vpt, wraps the principal and attested_by joins, so
				// all three joins run when GetResult is called.
				return new JoinEvaluator(joinWithStringDefinition, ReadSysObjValuesStringDefinition2005(predicate), providerTypeConfigurator).GetResult();
			}

			return joinWithStringDefinition.GetResult();
		}

		#endregion
	}

	#pragma warning restore CS0109
}
