/*
 * Compares and scripts one column of a data diff between a master table and a target table. The
 * constructor looks at the SQL native type of each side's column and builds the pieces the diff
 * needs: SELECT, ORDER BY, SET and WHERE text fragments, a delegate that compares a master value
 * with a target value, formatters that turn a value into a T-SQL literal, and a compatibility flag
 * for each direction. The project's Master2Target flag is read on every property access, so the
 * Destination* and Source* properties switch between the master and target variants without
 * rebuilding anything. CacheOptions copies the synchronization options into fields that
 * FormatDateTime and IsDestinationColumnForSetEmpty depend on, so it has to run before scripting.
 * Long text and binary values are scripted in chunks: a big-value formatter returns the first
 * block and sets OnScriptSplittedData, callers pull further blocks while HasSplittedDataToScript
 * is true, and Reset clears that cursor before the next value.
 */
using System;
using System.Data.SqlTypes;
using System.Globalization;
using System.Text;
using SelsaRen.Common.Scripting;
using SelsaRen.DataDiff.Engine.Data.CatalogObjects;
using Microsoft.SqlServer.Types;

namespace SelsaRen.DataDiff.Engine.Data
{
	/// <summary>
	/// The chunking cursor (bigValuePosition, bigValueLength, bigValueBlockSize, bigValueFormatter)
	/// lives in instance fields. One instance can therefore split only one value at a time, and
	/// scripting a second big value overwrites the cursor of the first.
	/// </summary>
	internal class CatalogDataColumnHelper
	{
		/// <summary>
		/// Stays true until CacheOptions runs. After that it is true only when the destination SET
		/// format is an empty string, and GetColumnForSetFormat returns an empty string only when
		/// both the source and destination columns are sql_variant.
		/// </summary>
		internal bool IsDestinationColumnForSetEmpty { get; private set; } = true;

		/// <summary>
		/// The initializers are replaced in the constructor. For image, text, ntext, xml and
		/// spatial columns, and for some cross-type pairs, the ORDER BY expression converts the
		/// value to a 512-length type, so rows are sorted only on that prefix.
		/// </summary>
		internal string MasterColumnForOrderByFormat { get; } = string.Empty;

		/// <summary>
		/// The fragment can add a second column to the select list: a checksum or a constant 0 for
		/// binary types, and a text or duplicate value for CLR types. Readers of the result set
		/// have to account for that extra column on each side.
		/// </summary>
		internal string MasterColumnForSelectFormat { get; } = string.Empty;

		internal string TargetColumnForOrderByFormat { get; } = string.Empty;

		internal string TargetColumnForSelectFormat { get; } = string.Empty;

		/// <summary>
		/// The constructor computes every format, comparer and flag once from the two column
		/// definitions. Later changes to the project's data comparison options therefore do not
		/// reach the comparers already chosen here, although the Destination* properties still
		/// follow Master2Target live.
		/// </summary>
		internal CatalogDataColumnHelper(CatalogDataColumn column, ICoreProject project)
		{
			masterUsesWriteText = (targetUsesWriteText = false);

			// Must be assigned before the calls below. GetColumnComparer and
			// GetColumnForSelectFormat read project.Options, and they would fail on a null
			// project.
			this.project = project;

            // Must be assigned before GetColumnForScriptFormatter runs. For real and float columns
            // that method calls GetFloatFormatForScript or GetRealFormatForScript, which look up
            // the opposite column through catalog.
            catalog = column;

			// Each side's SELECT fragment depends only on its own column type and the UseChecksum
			// option.
			MasterColumnForSelectFormat = GetColumnForSelectFormat(column.MasterColumn);
			TargetColumnForSelectFormat = GetColumnForSelectFormat(column.TargetColumn);

			// The opposite column is passed in because uniqueidentifier, real and float columns
			// are converted differently depending on the other side's type. This keeps both sides
			// sorting on comparable expressions. Example: a uniqueidentifier master against an
			// nvarchar target sorts on CONVERT(nvarchar(512), …) rather than on the raw GUID.
			MasterColumnForOrderByFormat = GetColumnForOrderByFormat(column.MasterColumn, column.TargetColumn);
			TargetColumnForOrderByFormat = GetColumnForOrderByFormat(column.TargetColumn, column.MasterColumn);

			// GetColumnForSetFormat takes (source, destination). The target format is for writing
			// master values into the target, and the master format for the reverse. Example: a
			// master nvarchar column against a target ntext column gives the target format "N{0}".
			targetColumnForSetFormat = GetColumnForSetFormat(column.MasterColumn, column.TargetColumn);
			masterColumnForSetFormat = GetColumnForSetFormat(column.TargetColumn, column.MasterColumn);

			// WHERE formats depend only on the column being filtered, which is the destination
			// column when a statement is scripted.
			masterColumnForWhereFormat = GetColumnForWhereFormat(column.MasterColumn);
			targetColumnForWhereFormat = GetColumnForWhereFormat(column.TargetColumn);

			// Compare invokes the master-to-target delegate with the master value first. The
			// static comparers negate their result when they call the comparison on the
			// target-side object, so the sign always reads from the master's point of view.
			masterToTargetColumnComparer = GetColumnComparer(column.MasterColumn, column.TargetColumn);
			targetToMasterColumnComparer = GetColumnComparer(column.TargetColumn, column.MasterColumn);


			// The returned delegate formats a value whole, as key columns need. The out formatter
			// may split a long value into chunks. The out flag marks the image, text and ntext
			// types that take the write-text path.
			masterKeyColumnForScriptFormatter = GetColumnForScriptFormatter(column.MasterColumn, out masterColumnForScriptFormatter, out masterUsesWriteText);

			targetKeyColumnForScriptFormatter = GetColumnForScriptFormatter(column.TargetColumn, out targetColumnForScriptFormatter, out targetUsesWriteText);

			// Compatibility is directional: a varchar source fits every destination type, but an
			// image source fits only image, varbinary, binary and timestamp.
			// IsDestinationColumnSynchronizable picks the flag that matches the current direction.
			isMasterToTargetColumnCompatible = IsColumnTypesCompatible(column.MasterColumn, column.TargetColumn);

			isTargetToMasterColumnCompatible = IsColumnTypesCompatible(column.TargetColumn, column.MasterColumn);
		}

		/// <summary>
		/// When Master2Target is false, data flows from target to master, so the master's SET
		/// format (built with the target as source) is the one returned.
		/// </summary>
		internal string DestinationColumnForSetFormat
		{
			get
			{

				if (!project.Master2Target)
				{
					return masterColumnForSetFormat;
				}
				return targetColumnForSetFormat;
			}
		}

		/// <summary>
		/// Returns the WHERE format of whichever side is currently the destination.
		/// </summary>
		internal string DestinationColumnForWhereFormat
		{
			get
			{

				if (!project.Master2Target)
				{
					return masterColumnForWhereFormat;
				}
				return targetColumnForWhereFormat;
			}
		}

		/// <summary>
		/// This is the whole-value formatter of the destination side, used where a value must not
		/// be split.
		/// </summary>
		internal OnColumnForScriptDelegate DestinationKeyColumnForScriptFormatter
		{
			get
			{

				if (!project.Master2Target)
				{
					return masterKeyColumnForScriptFormatter;
				}
				return targetKeyColumnForScriptFormatter;
			}
		}

		/// <summary>
		/// Key columns are scripted whole inside WHERE clauses, so they never take the write-text
		/// path, whatever their type.
		/// </summary>
		internal bool DestinationUsesWriteText
		{
			get
			{

				if (catalog.IsInComparisonKey)
				{
					return false;
				}
				if (!project.Master2Target)
				{
					return masterUsesWriteText;
				}
				return targetUsesWriteText;
			}
		}

		/// <summary>
		/// True while the chunk cursor has not reached the end of the current value. Example: a
		/// 20000-unit binary value with 8000-unit blocks leaves position at 8000, then 16000, then
		/// 20000; at that point 20000 &gt; 20000 is false and splitting ends. Key columns never
		/// report split data.
		/// </summary>
		public bool HasSplittedDataToScript
		{
			get
			{
				
				if (!catalog.IsInComparisonKey && OnScriptSplittedData != null)
				{
					return bigValueLength > bigValuePosition;
				}
				return false;
			}
		}

		/// <summary>
		/// A destination column that the server fills itself cannot receive scripted values.
		/// Temporal GENERATED ALWAYS columns (seen through Sql2016Column), computed columns and
		/// timestamp columns give false. Any other column returns the compatibility flag for the
		/// current direction.
		/// </summary>
		internal bool IsDestinationColumnSynchronizable
		{
			get
			{
				
                ISqlTabledObjectColumn destinationColumn = catalog.DestinationColumn as ISqlTabledObjectColumn;
				if (!(((destinationColumn as Sql2016Column) is Sql2016Column column && column.GeneratedAlwaysType != TemporalColumnGeneratedAlwaysType.NotApplicable)
					|| destinationColumn.IsComputed || destinationColumn.IsTimestamp))
				{
					if (!project.Master2Target)
					{
						return isTargetToMasterColumnCompatible;
					}
					return isMasterToTargetColumnCompatible;
				}
				return false;
			}
		}

		/// <summary>
		/// Set to the parameterless FormatBigValue whenever a big-value formatter starts splitting.
		/// Reset does not clear it, so HasSplittedDataToScript relies on the cursor values to stop.
		/// </summary>
		public ScriptSplittedData OnScriptSplittedData { get; private set; }

		/// <summary>
		/// Returns the source side's data formatter, the one that may split long values, as opposed
		/// to the key formatter used for the destination.
		/// </summary>
		internal OnColumnForScriptDelegate SourceColumnForScriptFormatter
		{
			get
			{

				if (!project.Master2Target)
				{
					return targetColumnForScriptFormatter;
				}
				return masterColumnForScriptFormatter;
			}
		}

		/// <summary>
		/// Takes a snapshot of the synchronization options. Call it again after those options
		/// change, because FormatDateTime reads the cached fields and not the live options.
		/// </summary>
		public void CacheOptions() 
		{
			// The destination is resolved now, so the cached flag reflects Master2Target as it was
			// at this call.
			IsDestinationColumnForSetEmpty = DestinationColumnForSetFormat == string.Empty;

			dateTimeFormat = project.Options.DataSynchronization.DateTimeFormat;
			// Widens millisecond precision to seven fraction digits for values that carry
			// sub-millisecond ticks. Example: "yyyyMMdd HH:mm:ss.fff" becomes "yyyyMMdd
			// HH:mm:ss.fffffff". Every "fff" in the format is replaced.
			dateTimeFormatEx = project.Options.DataSynchronization.DateTimeFormat.Replace("fff", "fffffff");

			// Three exact format strings get dedicated FormatDateTimeHelper routines. Any other
			// format leaves the delegate null, and FormatDateTime then falls back to
			// DateTime.ToString with the configured format.
			if (string.Compare(dateTimeFormat, "yyyyMMdd") == 0)
			{
				onFormatDateTimeSpecific = new FormatDateTimeSpecific(FormatDateTimeHelper.FormatDateTimeSpecific11);
			}
			else if (string.Compare(dateTimeFormat, "yyyyMMdd HH:mm:ss") == 0)
			{
				onFormatDateTimeSpecific = new FormatDateTimeSpecific(FormatDateTimeHelper.FormatDateTimeSpecific12);
			}
			else if (string.Compare(dateTimeFormat, "yyyyMMdd HH:mm:ss.fff") == 0)
			{
				onFormatDateTimeSpecific = new FormatDateTimeSpecific(FormatDateTimeHelper.FormatDateTimeSpecific13);
			}
			else
			{
				onFormatDateTimeSpecific = null;
			}
		}

		/// <summary>
		/// Returns the master-relative sign: negative when master sorts first, 0 when equal,
		/// positive when target sorts first. Option shortcuts are checked first, then nulls, then
		/// the comparer chosen at construction.
		/// </summary>
		public int Compare(object masterValue, object targetValue, CatalogDataColumn dataColumn, ICoreProject currentProject)
		{
			if (currentProject != null)
			{
				// When both sides are computed columns and the option is on, the values are
				// reported equal without looking at them.
				if (currentProject.Options.DataComparison.IgnoreComputedColumnsCached 
                    && dataColumn.MasterColumn.IsComputed 
                    && dataColumn.TargetColumn.IsComputed)
				{
					return 0;
				}
				// Only a BigString facing a DBNull is normalised here. The DBNull side becomes an
				// empty BigString, so an empty text value and a NULL reach the string comparer and
				// can compare equal. Plain string values are not affected.
				if (currentProject.Options.DataComparison.TreatEmptyStringsAndNullsAsEqualCached)
				{
					if (masterValue is BigString bigMasterString && targetValue is DBNull)
					{
						targetValue = new BigString(new BinaryReaderStringProvider(0L, new char[0]));
					}

					if (masterValue is DBNull && targetValue is BigString bigTargetString)
					{
						masterValue = new BigString(new BinaryReaderStringProvider(0L, new char[0]));
					}
				}
			}
            
			// CompareNulls returns 2 as a sentinel meaning neither value is null. Any other result
			// is already the final answer.
			int nullComparison = CatalogDataColumnHelper.CompareNulls(masterValue, targetValue);
			if (nullComparison != 2)
			{
				return nullComparison;
			}
			return masterToTargetColumnComparer.Invoke(masterValue, targetValue);
		}

		/// <summary>
		/// Maps a .NET type code to a SQL type name. Single and Double both give "float", and any
		/// type code not listed, such as String, gives an empty string.
		/// </summary>
		public static string ConvertValueTypeToDBType(TypeCode tc)
		{
			switch (tc)
			{
				case TypeCode.Boolean:
					return "bit";
				case TypeCode.Int32:
					return "int";
				case TypeCode.Double:
					return "float";
				case TypeCode.Byte:
					return "tinyint";
				case TypeCode.Int16:
					return "smallint";
				case TypeCode.Int64:
					return "bigint";
				case TypeCode.Single:
					return "float";
				case TypeCode.Decimal:
					return "decimal";
				case TypeCode.DateTime:
					return "datetime";
			}
			return string.Empty;
		}

		/// <summary>
		/// Clears the chunk cursor. With length and position both 0, HasSplittedDataToScript
		/// becomes false until another big value starts splitting.
		/// </summary>
		public void Reset()
		{
			bigValuePosition = 0;
			bigValueLength = 0;
			bigValueBlockSize = 0;
			bigValueFormatter = null;
		}

		/// <summary>
		/// The fallback comparer for type pairs that GetColumnComparer does not map. The checks run
		/// in order and the first matching pair decides. Some branches convert both values and call
		/// this method again, so that they end in a typed branch above.
		/// </summary>
		protected static int CompareAnythings(object obj1, object obj2)
		{
			int nullComparison = CatalogDataColumnHelper.CompareNulls(obj1, obj2);
			if (nullComparison != 2)
			{
				return nullComparison;
			}

			// Ordinal comparison uses UTF-16 code units. Case and culture are not considered, so
			// "a" and "A" differ.
			if (obj1 is string objectString1 && obj2 is string objectString2)
			{
				return string.Compare(objectString1, objectString2, StringComparison.Ordinal);
			}

			if (obj1 is byte[] bytesString1 && obj2 is byte[] bytesString2)
			{
				// Byte arrays are compared by SqlHelper.BytesArraysBinCompare.
				return SqlHelper.BytesArraysBinCompare(bytesString1, bytesString2);
			}

			// DateTime equality and ordering compare Ticks only, so the Kind of the value does not
			// take part.
			if (obj1 is DateTime && obj2 is DateTime)
			{
				DateTime datetime1 = (DateTime)obj1;
				DateTime datetime2 = (DateTime)obj2;
				if (!(datetime1 == datetime2))
				{
					if (!(datetime1 < datetime2))
					{
						return 1;
					}
					return -1;
				}
				return 0;
			}
			else if (obj1 is TimeSpan && obj2 is TimeSpan)
			{
				return SqlHelper.CompareTime((TimeSpan)obj1, (TimeSpan)obj2);
			}

			// DateTimeOffset comparison uses the UTC instant, so 10:00+02:00 and 08:00+00:00
			// compare equal.
			if (obj1 is DateTimeOffset && obj2 is DateTimeOffset)
			{
				DateTimeOffset datetimeOffset1 = (DateTimeOffset)obj1;
				DateTimeOffset datetimeOffset2 = (DateTimeOffset)obj2;
				if (!(datetimeOffset1 == datetimeOffset2))
				{
					if (!(datetimeOffset1 < datetimeOffset2))
					{
						return 1;
					}
					return -1;
				}
				return 0;
			}

			// SqlDate.CompareTo receives the boxed second value.
			if (obj1 is SqlDate && obj2 is SqlDate)
			{
				SqlDate sqlDate1 = (SqlDate)obj1;
				return sqlDate1.CompareTo(obj2);
			}

			// Orders false before true, so master true against target false gives 1.
			if (obj1 is bool objectValue1 && obj2 is bool objectValue2)
			{
				if (objectValue1 != objectValue2)
				{
					if (objectValue1)
					{
						return 1;
					}
					return -1;
				}
				return 0;
			}

			// Bool and the narrow integer types mix here through Int32. Example: master true
			// against target (int)1 becomes 1 against 1 and returns 0. A long or decimal on either
			// side skips this branch and reaches the decimal branch further down.
			if (obj1 is bool || obj1 is byte || obj1 is short || obj1 is int)
			{
				if (obj2 is bool || obj2 is byte || obj2 is short || obj2 is int)
				{
					int i1 = Convert.ToInt32(obj1, CultureInfo.InvariantCulture);
					int i2 = Convert.ToInt32(obj2, CultureInfo.InvariantCulture);
					if (i1 != i2)
					{
						if (i1 >= i2)
						{
							return 1;
						}
						return -1;
					}
					return 0;
				}
			}
            
			// Equal doubles return 0. Unequal ones are ordered by ordinal comparison of their
			// invariant text, not by numeric order, in the same way as the SqlDecimal branch
			// below.
			if (obj1 is double && obj2 is double)
			{
				double double1 = (double)obj1;
				double double2 = (double)obj2;
				if (double1 != double2)
				{
					string str1 = Convert.ToString(obj1, CultureInfo.InvariantCulture);
					string str2 = Convert.ToString(obj2, CultureInfo.InvariantCulture);
					return string.Compare(str1, str2, StringComparison.Ordinal);
				}
				return 0;
			}

			// Runs when either side is a float. Both values go through invariant text and are
			// parsed back as float, so a double is narrowed. Example: float 0.1f against double
			// 0.1 gives "0.1" on both sides, both parse to 0.1f, and the result is 0. A master
			// that does not parse gives -1 and a target that does not parse gives 1.
			if (obj1 is float || obj2 is float)
			{
				string str1;
				if (obj1 is float)
				{
					str1 = ((float)obj1).ToString("R", CultureInfo.InvariantCulture);
				}
				else
				{
					str1 = Convert.ToString(obj1, CultureInfo.InvariantCulture);
				}

				string str2;
				if (obj2 is float)
				{
					str2 = ((float)obj2).ToString("R", CultureInfo.InvariantCulture);
				}
				else
				{
					str2 = Convert.ToString(obj2, CultureInfo.InvariantCulture);
				}

				float single1;
				if (!float.TryParse(str1, NumberStyles.Float, CultureInfo.InvariantCulture, out single1))
				{
					return -1;
				}
				float single2;
				if (!float.TryParse(str2, NumberStyles.Float, CultureInfo.InvariantCulture, out single2))
				{
					return 1;
				}
				if (single1 != single2)
				{
					if (!(single1 < single2))
					{
						return 1;
					}
					return -1;
				}
				return 0;
			}

			// Any pair drawn from bool, byte, short, int, long and decimal is widened to decimal.
			// Example: long 5 against decimal 5.00m compares equal. Bool becomes 1 or 0.
			if ((obj1 is bool || obj1 is byte || obj1 is short || obj1 is int || obj1 is long || obj1 is decimal) 
                    && (obj2 is bool || obj2 is byte || obj2 is short || obj2 is int || obj2 is long || obj2 is decimal))
			{
				decimal decimal1 = Convert.ToDecimal(obj1, CultureInfo.InvariantCulture);
				decimal decimal2 = Convert.ToDecimal(obj2, CultureInfo.InvariantCulture);
				if (decimal1 != decimal2)
				{
					if (!(decimal1 < decimal2))
					{
						return 1;
					}
					return -1;
				}
				return 0;
			}

			// SqlDecimal is compared as invariant text with trailing fraction zeros trimmed, so "1.50" and
			// "1.5" match. The comparison is ordinal on text, not numeric.
			if (obj1 is SqlDecimal || obj2 is SqlDecimal)
			{
				string str1 = Convert.ToString(obj1, CultureInfo.InvariantCulture);
				str1 = str1.Contains(".") ? str1.TrimEnd('0') : str1;
				string str2 = Convert.ToString(obj2, CultureInfo.InvariantCulture);
				str2 = str2.Contains(".") ? str2.TrimEnd('0') : str2;
				return string.Compare(str1, str2, StringComparison.Ordinal);
			}

			// GUIDs are compared on the bytes from Guid.ToByteArray, whose first three fields are
			// little-endian. This order differs from the SqlGuid order used by CompareGuidToGuid.
			if (obj1 is Guid && obj2 is Guid)
			{
				byte[] byteArray1 = ((Guid)obj1).ToByteArray();
				byte[] byteArray2 = ((Guid)obj2).ToByteArray();
				return SqlHelper.BytesArraysBinCompare(byteArray1, byteArray2);
			}

			// The cast assumes SpatialCLRType values implement IComparable. The cast throws if
			// they do not.
			if (obj1 is SpatialCLRType && obj2 is SpatialCLRType)
			{
				return ((IComparable)obj1).CompareTo(obj2);
			}

			// Reached by mixed convertible pairs, such as a string against an int. Both values are
			// printed and parsed as decimal with the current culture, then compared again through
			// the decimal branch. Example: "12" against 12 becomes 12m against 12m and returns 0.
			// A master that does not parse gives -1 and a target that does not parse gives 1.
			if (obj1 is IConvertible && obj2 is IConvertible)
			{
				decimal decimalNumber1;
				if (!decimal.TryParse(obj1.ToString(), out decimalNumber1))
				{
					return -1;
				}
				decimal decimalNumber2;
				if (!decimal.TryParse(obj2.ToString(), out decimalNumber2))
				{
					return 1;
				}
				return CatalogDataColumnHelper.CompareAnythings(decimalNumber1, decimalNumber2);
			}

			// The last resort converts both values to invariant text, with DateTime in ISO form,
			// and compares them as strings. Any exception from the conversion or the recursive
			// call is replaced by an ApplicationException that names both runtime types. Neither
			// value can be null here, because CompareNulls has already handled that.
			try
			{
				string str1;
				if (obj1 is DateTime)
				{
					str1 = SqlHelper.ISOFormatedDateTime((DateTime)obj1, true, true);
				}
				else
				{
					str1 = Convert.ToString(obj1, CultureInfo.InvariantCulture);
				}

				string str2;
				if (obj2 is DateTime)
				{
					str2 = SqlHelper.ISOFormatedDateTime((DateTime)obj2, true, true);
				}
				else
				{
					str2 = Convert.ToString(obj2, CultureInfo.InvariantCulture);
				}
				return CatalogDataColumnHelper.CompareAnythings(str1, str2);
			}
			catch
			{
				throw new ApplicationException("Unrecognized or incompatible types " + obj1.GetType()?.ToString() + "/" + obj2.GetType()?.ToString());
			}
		}

		/// <summary>
		/// The ASCII encoding replaces characters outside ASCII with '?'. The blob compares itself
		/// against those bytes and the result is negated, so the sign stays master-relative.
		/// </summary>
		protected static int CompareASCIIStringToBlob(object masterValue, object targetValue)
		{
			byte[] bytes = Encoding.ASCII.GetBytes((string)masterValue);
			BigBinaryData bigTarget = (BigBinaryData)targetValue;
			return -bigTarget.Compare(bytes);
		}

		/// <summary>
		/// The string is encoded as ASCII and compared byte by byte with the target array, in
		/// master-then-target order.
		/// </summary>
		protected static int CompareASCIIStringToByteArray(object masterValue, object targetValue)
		{
			return SqlHelper.BytesArraysBinCompare(new ASCIIEncoding().GetBytes((string)masterValue), (byte[])targetValue);
		}

		/// <summary>
		/// Unlike CompareASCIIStringToBlob, the blob is already the master here, so its Compare
		/// result is returned without negation.
		/// </summary>
		protected static int CompareBlobToASCIIString(object masterValue, object targetValue)
		{
			BigBinaryData bigMaster = (BigBinaryData)masterValue;
			byte[] bytes = Encoding.ASCII.GetBytes((string)targetValue);
			return bigMaster.Compare(bytes);
		}

		/// <summary>
		/// Encoding.Unicode is UTF-16 little-endian, two bytes per character, so a blob matches
		/// nchar text only if it holds that exact encoding.
		/// </summary>
		protected static int CompareBlobToString(object masterValue, object targetValue)
		{
			BigBinaryData bigMaster = (BigBinaryData)masterValue;
			byte[] bytes = Encoding.Unicode.GetBytes((string)targetValue);
			return bigMaster.Compare(bytes);
		}

		/// <summary>
		/// Mirrors CompareASCIIStringToByteArray with the argument roles swapped, so no negation is
		/// needed.
		/// </summary>
		protected static int CompareByteArrayToASCIIString(object masterValue, object targetValue)
		{
			return SqlHelper.BytesArraysBinCompare((byte[])masterValue, new ASCIIEncoding().GetBytes((string)targetValue));
		}

		/// <summary>
		/// The target text is encoded as UTF-16 little-endian before the byte comparison.
		/// </summary>
		protected static int CompareByteArrayToString(object masterValue, object targetValue)
		{
			return SqlHelper.BytesArraysBinCompare((byte[])masterValue, new UnicodeEncoding().GetBytes((string)targetValue));
		}

		/// <summary>
		/// A master that is not BigBinaryData returns -1 whatever the target holds. A target of
		/// another type reaches BigBinaryData.Compare as null.
		/// </summary>
		protected static int CompareClrTypeToClrType(object masterValue, object targetValue)
		{
			BigBinaryData bigSource = masterValue as BigBinaryData;

			if (bigSource == null)
			{
				return -1;
			}
			return bigSource.Compare(targetValue as BigBinaryData);
		}

		/// <summary>
		/// Convert.ToDateTime returns a DateTime argument unchanged. The culture argument matters
		/// only when a value arrives as a string.
		/// </summary>
		protected static int CompareDateTimeToDateTime(object masterValue, object targetValue)
		{
			return Convert.ToDateTime(masterValue).CompareTo(Convert.ToDateTime(targetValue, CultureInfo.InvariantCulture));
		}

		/// <summary>
		/// Money, smallmoney and decimal values arrive either as SqlDecimal or as a boxed
		/// System.Decimal. The latter is wrapped, so both sides compare as SqlDecimal. Any other
		/// boxed type fails the (decimal) cast.
		/// </summary>
		protected static int CompareDecimalToDecimal(object masterValue, object targetValue)
		{
			SqlDecimal sqlDecimalMaster;
			if (masterValue is SqlDecimal)
			{
				sqlDecimalMaster = (SqlDecimal)masterValue;
			}
			else
			{
				sqlDecimalMaster = new SqlDecimal((decimal)masterValue);
			}
			SqlDecimal sqlDecimalTarget;
			if (targetValue is SqlDecimal)
			{
				sqlDecimalTarget = (SqlDecimal)targetValue;
			}
			else
			{
				sqlDecimalTarget = new SqlDecimal((decimal)targetValue);
			}
			return sqlDecimalMaster.CompareTo(sqlDecimalTarget);
		}

		/// <summary>
		/// Both values are rounded to 15 significant digits by printing them with E14 and parsing
		/// them back. Example: 0.1+0.2 (0.30000000000000004) prints as 3.00000000000000E-001 and
		/// equals 0.3. The extremes skip rounding because double.MaxValue rounds to
		/// 1.79769313486232E+308, which lies beyond the double range. Formatting and parsing both
		/// use the current culture, so the text round-trips consistently.
		/// </summary>
		protected static int CompareFloatToFloat(object masterValue, object targetValue)
		{
			double d1 = Convert.ToDouble(masterValue, CultureInfo.InvariantCulture);
			double d2 = Convert.ToDouble(targetValue, CultureInfo.InvariantCulture);

			if (d1 == double.MinValue || d2 == double.MinValue || d1 == double.MaxValue || d2 == double.MaxValue)
			{
				return d1.CompareTo(d2);
			}

			string d1S = string.Format("{0:E14}", Convert.ToDouble(masterValue, CultureInfo.InvariantCulture));
			string d2S = string.Format("{0:E14}", Convert.ToDouble(targetValue, CultureInfo.InvariantCulture));
			return double.Parse(d1S).CompareTo(double.Parse(d2S));
		}

		/// <summary>
		/// Selected by the CompareFloatsWithMaxPrecision option. The full double values are
		/// compared, so 0.1+0.2 and 0.3 differ.
		/// </summary>
		protected static int CompareFloatToFloatMaxPrecision(object masterValue, object targetValue)
		{
			double d1 = Convert.ToDouble(masterValue, CultureInfo.InvariantCulture);
			double d2 = Convert.ToDouble(targetValue, CultureInfo.InvariantCulture);

			return d1.CompareTo(d2);

		}

		/// <summary>
		/// The master may be a Guid or its string form. The string form is parsed with new
		/// Guid(string), which throws on malformed text, and its ToByteArray bytes are compared
		/// with the target array.
		/// </summary>
		protected static int CompareGuidToByteArray(object masterValue, object targetValue)
		{
			if (masterValue is Guid)
			{
				return SqlHelper.BytesArraysBinCompare(((Guid)masterValue).ToByteArray(), (byte[])targetValue);
			}
			return SqlHelper.BytesArraysBinCompare(new Guid((string)masterValue).ToByteArray(), (byte[])targetValue);
		}

		/// <summary>
		/// SqlGuid.CompareTo uses SQL Server's uniqueidentifier ordering, which weighs the last six
		/// bytes first, so this order matches the server's ORDER BY on such columns. Values that
		/// are not both Guids fall back to ordinal comparison of their invariant text.
		/// </summary>
		protected static int CompareGuidToGuid(object masterValue, object targetValue)
		{
			if (masterValue is Guid && targetValue is Guid)
			{
				return new SqlGuid((Guid)masterValue).CompareTo(new SqlGuid((Guid)targetValue));
			}
			return string.Compare(Convert.ToString(masterValue, CultureInfo.InvariantCulture), 
                Convert.ToString(targetValue, CultureInfo.InvariantCulture), StringComparison.Ordinal);
		}

		/// <summary>
		/// A Guid prints in lowercase hyphenated form, and the comparison is ordinal and
		/// case-sensitive. Target text holding the same GUID in uppercase therefore compares as
		/// different.
		/// </summary>
		protected static int CompareGuidToString(object masterValue, object targetValue)
		{
			return string.Compare(Convert.ToString(masterValue, CultureInfo.InvariantCulture), (string)targetValue, StringComparison.Ordinal);
		}

		/// <summary>
		/// Every member of the integer family, including bit, is widened to long, so tinyint 7 and
		/// bigint 7 compare equal.
		/// </summary>
		protected static int CompareIntToInt(object masterValue, object targetValue)
		{
			return Convert.ToInt64(masterValue, CultureInfo.InvariantCulture).CompareTo(Convert.ToInt64(targetValue, CultureInfo.InvariantCulture));
		}

		/// <summary>
		/// Treats a null reference and DBNull alike. Both null gives 0, master null alone gives -1,
		/// target null alone gives 1, and 2 means neither is null.
		/// </summary>
		protected static int CompareNulls(object masterValue, object targetValue)
		{
			DBNull dbnullMaster = masterValue as DBNull;
			if (masterValue == null)
			{
				dbnullMaster = DBNull.Value;
			}
			DBNull dbnullTarget = targetValue as DBNull;
			if (targetValue == null)
			{
				dbnullTarget = DBNull.Value;
			}

			if (dbnullMaster != null || dbnullTarget != null)
			{
				if (dbnullMaster != null && dbnullTarget == null)
				{
					return -1;
				}
				if (dbnullMaster == null && dbnullTarget != null)
				{
					return 1;
				}
				return 0;
			}
			return 2;
		}

		/// <summary>
		/// Converting float to double is exact, so a real value compares equal to a float column
		/// only when the double holds the same binary value.
		/// </summary>
		protected static int CompareRealToReal(object masterValue, object targetValue)
		{
			return Convert.ToDouble(masterValue, CultureInfo.InvariantCulture).CompareTo(Convert.ToDouble(targetValue, CultureInfo.InvariantCulture));
		}

		/// <summary>
		/// The master text becomes UTF-16 little-endian bytes. The blob compares itself against
		/// them and the result is negated to stay master-relative.
		/// </summary>
		protected static int CompareStringToBlob(object masterValue, object targetValue)
		{
			byte[] bytes = Encoding.Unicode.GetBytes((string)masterValue);
			BigBinaryData bigTarget = (BigBinaryData)targetValue;
			return -bigTarget.Compare(bytes);
		}

		/// <summary>
		/// The master text is encoded as UTF-16 little-endian and compared byte by byte with the
		/// target array.
		/// </summary>
		protected static int CompareStringToByteArray(object masterValue, object targetValue)
		{
			return SqlHelper.BytesArraysBinCompare(new UnicodeEncoding().GetBytes((string)masterValue), (byte[])targetValue);
		}

		/// <summary>
		/// Ordinal, case-sensitive comparison, used when neither text option is on.
		/// </summary>
		protected static int CompareStringToString(object masterValue, object targetValue)
		{
			return string.Compare((string)masterValue, (string)targetValue, StringComparison.Ordinal);
		}

		/// <summary>
		/// OrdinalIgnoreCase folds case by invariant upper-casing, without culture-specific rules.
		/// </summary>
		protected static int CompareStringToStringIgnoringCase(object masterValue, object targetValue)
		{
			return string.Compare((string)masterValue, (string)targetValue, StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// TrimEnd with an empty array removes every trailing white-space character, not just
		/// spaces. Example: "ab\t" and "ab " both become "ab" and compare equal.
		/// </summary>
		protected static int CompareStringToStringIgnoringTrailingSpaces(object masterValue, object targetValue)
		{
			return string.Compare(((string)masterValue).TrimEnd(Array.Empty<char>()), ((string)targetValue).TrimEnd(Array.Empty<char>()), StringComparison.Ordinal);
		}

		/// <summary>
		/// Combines the trailing white-space trim with OrdinalIgnoreCase, so "AB " and "ab" compare
		/// equal.
		/// </summary>
		protected static int CompareStringToStringIgnoringTrailingSpacesAndCase(object masterValue, object targetValue)
		{
			return string.Compare(((string)masterValue).TrimEnd(Array.Empty<char>()), ((string)targetValue).TrimEnd(Array.Empty<char>()), StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// Turns a value of any type into a T-SQL literal for sql_variant and unmapped columns.
		/// Bool is tested before the integer types, so it becomes 0 or 1. Byte, DateTimeOffset and
		/// other types not listed fall through to Convert.ToString with the current culture.
		/// </summary>
		protected static string FormatAnything(object obj)
		{
			if (obj is DBNull)
			{
				return "NULL";
			}
			if (obj is string stringObj)
			{
				// String values are passed through SqlHelper.SqlQuoted.
				return SqlHelper.SqlQuoted(stringObj);
			}
			if (obj is bool objectValue)
			{
				if (!objectValue)
				{
					return "0";
				}
				return "1";
			}
			
            // DateTime is written in ISO form and quoted, so the literal does not depend on the
            // cached format options.
            if (obj is DateTime)
			{
				return SqlHelper.SqlQuoted(SqlHelper.ISOFormatedDateTime((DateTime)obj, true, true));
			}
			if (obj is Guid)
			{
				return SqlHelper.SqlQuoted(obj.ToString());
			}

			// Binary values are written as a 0x prefix followed by the output of
			// SqlHelper.Bytes2HEX.
			if (obj is byte[])
			{
				return "0x" + SqlHelper.Bytes2HEX((byte[])obj);
			}
			// The "R" round-trip format with the invariant culture keeps enough digits to parse
			// back to the same double, with '.' as the separator.
			if (obj is double)
			{
				return ((double)obj).ToString("R", CultureInfo.InvariantCulture);
			}
			if (obj is float)
			{
				return ((float)obj).ToString("R", CultureInfo.InvariantCulture);
			}
			if (obj is short)
			{
				return ((short)obj).ToString(CultureInfo.InvariantCulture);
			}
			if (obj is int)
			{
				return ((int)obj).ToString(CultureInfo.InvariantCulture);
			}
			if (obj is long)
			{
				return ((long)obj).ToString(CultureInfo.InvariantCulture);
			}
			if (obj is decimal)
			{
				return ((decimal)obj).ToString(CultureInfo.InvariantCulture);
			}
			// TimeSpan prints in its invariant c-format, for example 01:02:03, and is quoted.
			if (obj is TimeSpan)
			{
				return SqlHelper.SqlQuoted(Convert.ToString(obj));
			}
			return Convert.ToString(obj);
		}

		/// <summary>
		/// Missing values are expected as DBNull. Any other value has to be a boxed bool for the
		/// cast to succeed.
		/// </summary>
		protected static string FormatBool(object obj)
		{
			if (obj is DBNull)
			{
				return "NULL";
			}
			if (!(bool)obj)
			{
				return "0";
			}
			return "1";
		}

		/// <summary>
		/// Missing values are expected as DBNull. Any other value is cast to byte[] and written as
		/// a 0x prefix with the Bytes2HEX output.
		/// </summary>
		protected static string FormatByteArray(object obj)
		{
			if (obj is DBNull)
			{
				return "NULL";
			}
			return "0x" + SqlHelper.Bytes2HEX((byte[])obj);
		}

		/// <summary>
		/// Date values use the configured format read live from the options, not the values cached
		/// by CacheOptions. A SqlDate is unwrapped to its Date first.
		/// </summary>
		protected string FormatDate(object obj)
		{
			if (obj is DBNull)
			{
				return "NULL";
			}

			if (obj is SqlDate)
			{
				SqlDate sqlDate = (SqlDate)obj;
				return SqlHelper.SqlQuoted(sqlDate.Date.ToString(project.Options.DataSynchronization.DateTimeFormat, CultureInfo.InvariantCulture));
			}
			return SqlHelper.SqlQuoted(((DateTime)obj).ToString(project.Options.DataSynchronization.DateTimeFormat, CultureInfo.InvariantCulture));
		}

		/// <summary>
		/// Chooses among three renderings of a datetime. Values with sub-millisecond ticks use the
		/// widened seven-digit format when the configured format contains fff. Otherwise the
		/// fast-path delegate from CacheOptions is used if present, and the plain configured format
		/// if not.
		/// </summary>
		protected string FormatDateTime(object obj)
		{
			if (obj is DBNull)
			{
				return "NULL";
			}

			// Ten thousand ticks make one millisecond. If truncating Ticks to whole milliseconds
			// changes it, the value has a sub-millisecond part. Example: 12.3456789 seconds loses
			// 0.0006789 s, so it is written with fffffff as …12.3456789 instead of …12.345.
			if (((DateTime)obj).Ticks / 10000L * 10000L != ((DateTime)obj).Ticks && project.Options.DataSynchronization.DateTimeFormat.Contains("fff"))
			{
				return SqlHelper.SqlQuoted(((DateTime)obj).ToString(dateTimeFormatEx, CultureInfo.InvariantCulture));
			}

			if (onFormatDateTimeSpecific != null)
			{
				return SqlHelper.SqlQuoted(onFormatDateTimeSpecific((DateTime)obj));
			}
			return SqlHelper.SqlQuoted(((DateTime)obj).ToString(project.Options.DataSynchronization.DateTimeFormat, CultureInfo.InvariantCulture));
		}

		/// <summary>
		/// The offset is written in SqlHelper's ISO form and quoted, so the cached date format
		/// options do not apply.
		/// </summary>
		protected static string FormatDateTimeOffset(object obj)
		{
			if (obj is DBNull)
			{
				return "NULL";
			}
			string value = SqlHelper.ISOFormatedDateTimeOffset((DateTimeOffset)obj);
			return SqlHelper.SqlQuoted(value);
		}

		/// <summary>
		/// A SqlDecimal uses its own ToString. A System.Decimal uses the invariant culture, so the
		/// separator is '.' whatever the machine locale.
		/// </summary>
		protected static string FormatDecimal(object obj)
		{
			if (obj is DBNull)
			{
				return "NULL";
			}

			if (obj is SqlDecimal)
			{
				return ((SqlDecimal)obj).ToString();
			}
			return ((decimal)obj).ToString(CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// The "R" format keeps full round-trip precision, so the scripted value parses back to the
		/// same double.
		/// </summary>
		protected static string FormatDouble(object obj)
		{
			if (obj is DBNull)
			{
				return "NULL";
			}
			return ((double)obj).ToString("R", CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Wraps the round-trip text in customFloatFormat. Example: with column precision 53 the
		/// format is "CONVERT(float(53), {0})" and 1.5 scripts as CONVERT(float(53), 1.5).
		/// customFloatFormat must already have been set by GetFloatFormatForScript.
		/// </summary>
		protected string FormatDoubleForBinaryColumn(object obj)
		{
			if (obj is DBNull)
			{
				return "NULL";
			}
			return string.Format(CultureInfo.InvariantCulture, customFloatFormat, ((double)obj).ToString("R", CultureInfo.InvariantCulture));
		}

		/// <summary>
		/// A real value is cast to float and written in round-trip form with the invariant culture.
		/// </summary>
		protected static string FormatFloat(object obj)
		{
			if (obj is DBNull)
			{
				return "NULL";
			}
			return ((float)obj).ToString("R", CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// The real counterpart of FormatDoubleForBinaryColumn. It relies on the "CONVERT(real,
		/// {0})" pattern set by GetRealFormatForScript.
		/// </summary>
		protected string FormatFloatForBinaryColumn(object obj)
		{
			if (obj is DBNull)
			{
				return "NULL";
			}
			return string.Format(CultureInfo.InvariantCulture, customFloatFormat, ((float)obj).ToString("R", CultureInfo.InvariantCulture));
		}

		/// <summary>
		/// A Guid prints in lowercase hyphenated form and is quoted.
		/// </summary>
		protected static string FormatGuid(object obj)
		{
			if (obj is DBNull)
			{
				return "NULL";
			}
			return SqlHelper.SqlQuoted(obj.ToString());
		}

		/// <summary>
		/// Every integer type, and any value Convert.ToInt64 accepts, goes through long, so a byte
		/// and a long with the same value script the same way.
		/// </summary>
		protected static string FormatInt(object obj)
		{
			if (obj is DBNull)
			{
				return "NULL";
			}
			return Convert.ToInt64(obj, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// DisplayData is returned as is, with no quoting added here.
		/// </summary>
		protected static string FormatSpatial(object obj)
		{
			if (obj is DBNull)
			{
				return "NULL";
			}
			SpatialCLRType sqlTypeSpatial = (SpatialCLRType)obj;
			return sqlTypeSpatial.DisplayData;
		}

		/// <summary>
		/// The value must be a string; SqlHelper.SqlQuoted produces the literal.
		/// </summary>
		protected static string FormatString(object obj)
		{
			if (obj is DBNull)
			{
				return "NULL";
			}
			return SqlHelper.SqlQuoted((string)obj);
		}

		/// <summary>
		/// The value must implement IBigValueFormatter and is formatted whole. In a T-SQL literal,
		/// a backslash directly before a line break continues the line. Turning backslash+CRLF into
		/// two backslashes+CRLF+CRLF means the server drops one backslash and one CRLF, so the
		/// stored XML keeps its original backslash and line break.
		/// </summary>
		protected static string FormatXml(object obj)
		{
			if (obj is DBNull || obj == null)
			{
				return "NULL";
			}
            
            IBigValueFormatter bigValueFormatter = (IBigValueFormatter)obj;
            return (bigValueFormatter.GetFormattedValue(0, bigValueFormatter.Length)).Replace("\\\r\n", "\\\\\r\n\r\n");
		}

		/// <summary>
		/// Chooses the comparer by master type, then target type. Text types with the two text
		/// options get one of four variants. A pair that is not listed, or nvarchar against a
		/// non-spatial CLR type, ends in CompareAnythings.
		/// </summary>
		internal OnColumnCompareDelegate GetColumnComparer(ISqlTabledObjectColumn masterColumn, ISqlTabledObjectColumn targetColumn)
		{
			switch (masterColumn.NativeTypeId)
			{
				case NativeTypeId.Image:
					switch (targetColumn.NativeTypeId)
					{
						case NativeTypeId.Image:
						case NativeTypeId.Varbinary:
							// Image values are compared as BigBinaryData against varbinary blobs,
							// and against fixed binary or timestamp arrays.
							return new OnColumnCompareDelegate(CatalogDataColumnHelper.CompareBlobs);
						case NativeTypeId.Binary:
						case NativeTypeId.Timestamp:
							return new OnColumnCompareDelegate(CatalogDataColumnHelper.CompareBlobToByteArray);
						case NativeTypeId.Text:
						case NativeTypeId.Varchar:
							return new OnColumnCompareDelegate(CatalogDataColumnHelper.CompareBlobToBigASCIIString);
						case NativeTypeId.Char:
							return new OnColumnCompareDelegate(CatalogDataColumnHelper.CompareBlobToASCIIString);
						case NativeTypeId.Ntext:
						case NativeTypeId.Nvarchar:
						case NativeTypeId.Xml:
							return new OnColumnCompareDelegate(CatalogDataColumnHelper.CompareBlobToBigString);
						case NativeTypeId.Nchar:
							return new OnColumnCompareDelegate(CatalogDataColumnHelper.CompareBlobToString);
					}
					break;
				case NativeTypeId.Text:
					switch (targetColumn.NativeTypeId)
					{
						case NativeTypeId.Text:
						case NativeTypeId.Ntext:
						case NativeTypeId.Varchar:
						case NativeTypeId.Nvarchar:
						case NativeTypeId.Xml:
							// The four branches cover the combinations of IgnoreTrailingSpaces and
							// IgnoreCaseInText in a fixed order. The final return is the case
							// where both options are on. The same pattern repeats for every text
							// pair below.
							if (!project.Options.DataComparison.IgnoreTrailingSpaces && !project.Options.DataComparison.IgnoreCaseInText)
							{
								return new OnColumnCompareDelegate(CatalogDataColumnHelper.CompareBigStringToBigString);
							}
							if (project.Options.DataComparison.IgnoreTrailingSpaces && !project.Options.DataComparison.IgnoreCaseInText)
							{
								return new OnColumnCompareDelegate(CatalogDataColumnHelper.CompareBigStringToBigStringIgnoringTrailingSpaces);
							}
							if (!project.Options.DataComparison.IgnoreTrailingSpaces && project.Options.DataComparison.IgnoreCaseInText)
							{
								return new OnColumnCompareDelegate(CatalogDataColumnHelper.CompareBigStringToBigStringIgnoringCase);
							}
							return new OnColumnCompareDelegate(CatalogDataColumnHelper.CompareBigStringToBigStringIgnoringTrailingSpacesAndCase);
						case NativeTypeId.Char:
						case NativeTypeId.Nchar:
							if (!project.Options.DataComparison.IgnoreTrailingSpaces && !project.Options.DataComparison.IgnoreCaseInText)
							{
								return new OnColumnCompareDelegate(CatalogDataColumnHelper.CompareBigStringToString);
							}
							if (project.Options.DataComparison.IgnoreTrailingSpaces && !project.Options.DataComparison.IgnoreCaseInText)
							{
								return new OnColumnCompareDelegate(CatalogDataColumnHelper.CompareBigStringToStringIgnoringTrailingSpaces);
							}
							if (!project.Options.DataComparison.IgnoreTrailingSpaces && project.Options.DataComparison.IgnoreCaseInText)
							{
								return new OnColumnCompareDelegate(CatalogDataColumnHelper.CompareBigStringToStringIgnoringCase);
							}
							return new OnColumnCompareDelegate(CatalogDataColumnHelper.CompareBigStringToStringIgnoringTrailingSpacesAndCase);
						case NativeTypeId.Binary:
						case NativeTypeId.Timestamp:
							// Text compared with binary or blob data uses the ASCII encoding.
							// Ntext, nvarchar and xml use UTF-16 instead.
							return new OnColumnCompareDelegate(CatalogDataColumnHelper.CompareBigASCIIStringToByteArray);
						case NativeTypeId.Image:
						case NativeTypeId.Varbinary:
							return new OnColumnCompareDelegate(CatalogDataColumnHelper.CompareBigASCIIStringToBlob);
					}
					break;
				case NativeTypeId.Ntext:
					switch (targetColumn.NativeTypeId)
					{
						case NativeTypeId.Text:
						case NativeTypeId.Ntext:
						case NativeTypeId.Varchar:
						case NativeTypeId.Nvarchar:
						case NativeTypeId.Xml:
							if (!project.Options.DataComparison.IgnoreTrailingSpaces && !project.Options.DataComparison.IgnoreCaseInText)
							{
								return new OnColumnCompareDelegate(CatalogDataColumnHelper.CompareBigStringToBigString);
							}
							if (project.Options.DataComparison.IgnoreTrailingSpaces && !project.Options.DataComparison.IgnoreCaseInText)
							{
								return new OnColumnCompareDelegate(CatalogDataColumnHelper.CompareBigStringToBigStringIgnoringTrailingSpaces);
							}
							if (!project.Options.DataComparison.IgnoreTrailingSpaces && project.Options.DataComparison.IgnoreCaseInText)
							{
								return new OnColumnCompareDelegate(CatalogDataColumnHelper.CompareBigStringToBigStringIgnoringCase);
							}
							return new OnColumnCompareDelegate(CatalogDataColumnHelper.CompareBigStringToBigStringIgnoringTrailingSpacesAndCase);
						case NativeTypeId.Char:
						case NativeTypeId.Nchar:
							if (!project.Options.DataComparison.IgnoreTrailingSpaces && !project.Options.DataComparison.IgnoreCaseInText)
							{
								return new OnColumnCompareDelegate(CatalogDataColumnHelper.CompareBigStringToString);
							}
							if (project.Options.DataComparison.IgnoreTrailingSpaces && !project.Options.DataComparison.IgnoreCaseInText)
							{
								return new OnColumnCompareDelegate(CatalogDataColumnHelper.CompareBigStringToStringIgnoringTrailingSpaces);
							}
							if (!project.Options.DataComparison.IgnoreTrailingSpaces && project.Options.DataComparison.IgnoreCaseInText)
							{
								return new OnColumnCompareDelegate(CatalogDataColumnHelper.CompareBigStringToStringIgnoringCase);
							}
							return new OnColumnCompareDelegate(CatalogDataColumnHelper.CompareBigStringToStringIgnoringTrailingSpacesAndCase);
						case NativeTypeId.Binary:
						case NativeTypeId.Timestamp:
							return new OnColumnCompareDelegate(CatalogDataColumnHelper.CompareStringToByteArray);
						case NativeTypeId.Image:
						case NativeTypeId.Varbinary:
							return new OnColumnCompareDelegate(CatalogDataColumnHelper.CompareBigStringToBlob);
					}
					break;
				case NativeTypeId.Uniqueidentifier:
					switch (targetColumn.NativeTypeId)
					{
						case NativeTypeId.Uniqueidentifier:
							// Uniqueidentifier against binary types compares GUID bytes. Against
							// character types it compares the GUID's text form.
							return new OnColumnCompareDelegate(CatalogDataColumnHelper.CompareGuidToGuid);
						case NativeTypeId.Varbinary:
							return new OnColumnCompareDelegate(CatalogDataColumnHelper.CompareGuidToBlob);
						case NativeTypeId.Binary:
							return new OnColumnCompareDelegate(CatalogDataColumnHelper.CompareGuidToByteArray);
						case NativeTypeId.Char:
						case NativeTypeId.Nchar:
							return new OnColumnCompareDelegate(CatalogDataColumnHelper.CompareGuidToString);
						case NativeTypeId.Varchar:
						case NativeTypeId.Nvarchar:
							return new OnColumnCompareDelegate(CatalogDataColumnHelper.CompareGuidToBigString);
					}
					break;
				case NativeTypeId.Varbinary:
					switch (targetColumn.NativeTypeId)
					{
						case NativeTypeId.Text:
						case NativeTypeId.Varchar:
							return new OnColumnCompareDelegate(CatalogDataColumnHelper.CompareBlobToBigASCIIString);
						case NativeTypeId.Char:
							return new OnColumnCompareDelegate(CatalogDataColumnHelper.CompareBlobToASCIIString);
						case NativeTypeId.Real:
							// A varbinary master against a real or float target compares the blob
							// with the BitConverter bytes of the number.
							return new OnColumnCompareDelegate(CatalogDataColumnHelper.CompareBlobToFloat);
						case NativeTypeId.Float:
							return new OnColumnCompareDelegate(CatalogDataColumnHelper.CompareBlobToDouble);
						case NativeTypeId.Ntext:
						case NativeTypeId.Nvarchar:
						case NativeTypeId.Xml:
							return new OnColumnCompareDelegate(CatalogDataColumnHelper.CompareBlobToBigString);
						case NativeTypeId.Nchar:
							return new OnColumnCompareDelegate(CatalogDataColumnHelper.CompareBlobToString);
						case NativeTypeId.Image:
						case NativeTypeId.Varbinary:
							return new OnColumnCompareDelegate(CatalogDataColumnHelper.CompareBlobs);
						case NativeTypeId.Binary:
						case NativeTypeId.Timestamp:
							return new OnColumnCompareDelegate(CatalogDataColumnHelper.CompareBlobToByteArray);
					}
					break;
				case NativeTypeId.Binary:
					switch (targetColumn.NativeTypeId)
					{
						case NativeTypeId.Text:
						case NativeTypeId.Varchar:
							return new OnColumnCompareDelegate(CatalogDataColumnHelper.CompareByteArrayToBigASCIIString);
						case NativeTypeId.Char:
							return new OnColumnCompareDelegate(CatalogDataColumnHelper.CompareByteArrayToASCIIString);
						case NativeTypeId.Real:
							return new OnColumnCompareDelegate(CatalogDataColumnHelper.CompareByteArrayToFloat);
						case NativeTypeId.Float:
							return new OnColumnCompareDelegate(CatalogDataColumnHelper.CompareByteArrayToDouble);
						case NativeTypeId.Ntext:
						case NativeTypeId.Nvarchar:
						case NativeTypeId.Xml:
							return new OnColumnCompareDelegate(CatalogDataColumnHelper.CompareByteArrayToBigString);
						case NativeTypeId.Nchar:
							return new OnColumnCompareDelegate(CatalogDataColumnHelper.CompareByteArrayToString);
						case NativeTypeId.Varbinary:
							return new OnColumnCompareDelegate(CatalogDataColumnHelper.CompareByteArrayToBlob);
						case NativeTypeId.Binary:
						case NativeTypeId.Timestamp:
							return new OnColumnCompareDelegate(CatalogDataColumnHelper.CompareByteArrayToByteArray);
						case NativeTypeId.Image:
							return new OnColumnCompareDelegate(CatalogDataColumnHelper.CompareByteArrayToBlob);
					}
					break;
				case NativeTypeId.Varchar:
					switch (targetColumn.NativeTypeId)
					{
						case NativeTypeId.Image:
						case NativeTypeId.Varbinary:
							return new OnColumnCompareDelegate(CatalogDataColumnHelper.CompareBigASCIIStringToBlob);
						case NativeTypeId.Binary:
						case NativeTypeId.Timestamp:
							return new OnColumnCompareDelegate(CatalogDataColumnHelper.CompareBigASCIIStringToByteArray);
						case NativeTypeId.Text:
						case NativeTypeId.Ntext:
						case NativeTypeId.Varchar:
						case NativeTypeId.Nvarchar:
						case NativeTypeId.Xml:
							if (!project.Options.DataComparison.IgnoreTrailingSpaces && !project.Options.DataComparison.IgnoreCaseInText)
							{
								return new OnColumnCompareDelegate(CatalogDataColumnHelper.CompareBigStringToBigString);
							}
							if (project.Options.DataComparison.IgnoreTrailingSpaces && !project.Options.DataComparison.IgnoreCaseInText)
							{
								return new OnColumnCompareDelegate(CatalogDataColumnHelper.CompareBigStringToBigStringIgnoringTrailingSpaces);
							}
							if (!project.Options.DataComparison.IgnoreTrailingSpaces && project.Options.DataComparison.IgnoreCaseInText)
							{
								return new OnColumnCompareDelegate(CatalogDataColumnHelper.CompareBigStringToBigStringIgnoringCase);
							}
							return new OnColumnCompareDelegate(CatalogDataColumnHelper.CompareBigStringToBigStringIgnoringTrailingSpacesAndCase);
						case NativeTypeId.Char:
						case NativeTypeId.Nchar:
							if (!project.Options.DataComparison.IgnoreTrailingSpaces && !project.Options.DataComparison.IgnoreCaseInText)
							{
								return new OnColumnCompareDelegate(CatalogDataColumnHelper.CompareBigStringToString);
							}
							if (project.Options.DataComparison.IgnoreTrailingSpaces && !project.Options.DataComparison.IgnoreCaseInText)
							{
								return new OnColumnCompareDelegate(CatalogDataColumnHelper.CompareBigStringToStringIgnoringTrailingSpaces);
							}
							if (!project.Options.DataComparison.IgnoreTrailingSpaces && project.Options.DataComparison.IgnoreCaseInText)
							{
								return new OnColumnCompareDelegate(CatalogDataColumnHelper.CompareBigStringToStringIgnoringCase);
							}
							return new OnColumnCompareDelegate(CatalogDataColumnHelper.CompareBigStringToStringIgnoringTrailingSpacesAndCase);
					}
					break;
				case NativeTypeId.Char:
					switch (targetColumn.NativeTypeId)
					{
						case NativeTypeId.Image:
						case NativeTypeId.Varbinary:
							return new OnColumnCompareDelegate(CatalogDataColumnHelper.CompareASCIIStringToBlob);
						case NativeTypeId.Binary:
						case NativeTypeId.Timestamp:
							return new OnColumnCompareDelegate(CatalogDataColumnHelper.CompareASCIIStringToByteArray);
						case NativeTypeId.Text:
						case NativeTypeId.Ntext:
						case NativeTypeId.Varchar:
						case NativeTypeId.Nvarchar:
						case NativeTypeId.Xml:
							return new OnColumnCompareDelegate(CatalogDataColumnHelper.CompareStringToBigString);
						case NativeTypeId.Char:
						case NativeTypeId.Nchar:
							if (!project.Options.DataComparison.IgnoreTrailingSpaces && !project.Options.DataComparison.IgnoreCaseInText)
							{
								return new OnColumnCompareDelegate(CatalogDataColumnHelper.CompareStringToString);
							}
							if (project.Options.DataComparison.IgnoreTrailingSpaces && !project.Options.DataComparison.IgnoreCaseInText)
							{
								return new OnColumnCompareDelegate(CatalogDataColumnHelper.CompareStringToStringIgnoringTrailingSpaces);
							}
							if (!project.Options.DataComparison.IgnoreTrailingSpaces && project.Options.DataComparison.IgnoreCaseInText)
							{
								return new OnColumnCompareDelegate(CatalogDataColumnHelper.CompareStringToStringIgnoringCase);
							}
							return new OnColumnCompareDelegate(CatalogDataColumnHelper.CompareStringToStringIgnoringTrailingSpacesAndCase);
					}
					break;
				case NativeTypeId.Nvarchar:
					switch (targetColumn.NativeTypeId)
					{
						case NativeTypeId.Image:
						case NativeTypeId.Varbinary:
							return new OnColumnCompareDelegate(CatalogDataColumnHelper.CompareBigStringToBlob);
						case NativeTypeId.Binary:
						case NativeTypeId.Timestamp:
							return new OnColumnCompareDelegate(CatalogDataColumnHelper.CompareBigStringToByteArray);
						case NativeTypeId.Clr:
							// Only geometry and geography CLR targets get a comparer here. Other
							// CLR types break out of the switch and reach CompareAnythings.
							if (targetColumn.UserTypeId == UserTypeId.Geometry || targetColumn.UserTypeId == UserTypeId.Geography)
							{
								return new OnColumnCompareDelegate(CatalogDataColumnHelper.CompareBigStringToSpatial);
							}
							break;
						case NativeTypeId.Text:
						case NativeTypeId.Ntext:
						case NativeTypeId.Varchar:
						case NativeTypeId.Nvarchar:
						case NativeTypeId.Xml:
							if (!project.Options.DataComparison.IgnoreTrailingSpaces && !project.Options.DataComparison.IgnoreCaseInText)
							{
								return new OnColumnCompareDelegate(CatalogDataColumnHelper.CompareBigStringToBigString);
							}
							if (project.Options.DataComparison.IgnoreTrailingSpaces && !project.Options.DataComparison.IgnoreCaseInText)
							{
								return new OnColumnCompareDelegate(CatalogDataColumnHelper.CompareBigStringToBigStringIgnoringTrailingSpaces);
							}
							if (!project.Options.DataComparison.IgnoreTrailingSpaces && project.Options.DataComparison.IgnoreCaseInText)
							{
								return new OnColumnCompareDelegate(CatalogDataColumnHelper.CompareBigStringToBigStringIgnoringCase);
							}
							return new OnColumnCompareDelegate(CatalogDataColumnHelper.CompareBigStringToBigStringIgnoringTrailingSpacesAndCase);
						case NativeTypeId.Char:
						case NativeTypeId.Nchar:
							if (!project.Options.DataComparison.IgnoreTrailingSpaces && !project.Options.DataComparison.IgnoreCaseInText)
							{
								return new OnColumnCompareDelegate(CatalogDataColumnHelper.CompareBigStringToString);
							}
							if (project.Options.DataComparison.IgnoreTrailingSpaces && !project.Options.DataComparison.IgnoreCaseInText)
							{
								return new OnColumnCompareDelegate(CatalogDataColumnHelper.CompareBigStringToStringIgnoringTrailingSpaces);
							}
							if (!project.Options.DataComparison.IgnoreTrailingSpaces && project.Options.DataComparison.IgnoreCaseInText)
							{
								return new OnColumnCompareDelegate(CatalogDataColumnHelper.CompareBigStringToStringIgnoringCase);
							}
							return new OnColumnCompareDelegate(CatalogDataColumnHelper.CompareBigStringToStringIgnoringTrailingSpacesAndCase);
					}
					break;
				case NativeTypeId.Nchar:
					switch (targetColumn.NativeTypeId)
					{
						case NativeTypeId.Image:
						case NativeTypeId.Varbinary:
							return new OnColumnCompareDelegate(CatalogDataColumnHelper.CompareStringToBlob);
						case NativeTypeId.Binary:
						case NativeTypeId.Timestamp:
							return new OnColumnCompareDelegate(CatalogDataColumnHelper.CompareStringToByteArray);
						case NativeTypeId.Text:
						case NativeTypeId.Ntext:
						case NativeTypeId.Varchar:
						case NativeTypeId.Nvarchar:
						case NativeTypeId.Xml:
							if (!project.Options.DataComparison.IgnoreTrailingSpaces && !project.Options.DataComparison.IgnoreCaseInText)
							{
								return new OnColumnCompareDelegate(CatalogDataColumnHelper.CompareStringToBigString);
							}
							if (project.Options.DataComparison.IgnoreTrailingSpaces && !project.Options.DataComparison.IgnoreCaseInText)
							{
								return new OnColumnCompareDelegate(CatalogDataColumnHelper.CompareStringToBigStringIgnoringTrailingSpaces);
							}
							if (!project.Options.DataComparison.IgnoreTrailingSpaces && project.Options.DataComparison.IgnoreCaseInText)
							{
								return new OnColumnCompareDelegate(CatalogDataColumnHelper.CompareStringToBigStringIgnoringCase);
							}
							return new OnColumnCompareDelegate(CatalogDataColumnHelper.CompareStringToBigStringIgnoringTrailingSpacesAndCase);
						case NativeTypeId.Char:
						case NativeTypeId.Nchar:
							if (!project.Options.DataComparison.IgnoreTrailingSpaces && !project.Options.DataComparison.IgnoreCaseInText)
							{
								return new OnColumnCompareDelegate(CatalogDataColumnHelper.CompareStringToString);
							}
							if (project.Options.DataComparison.IgnoreTrailingSpaces && !project.Options.DataComparison.IgnoreCaseInText)
							{
								return new OnColumnCompareDelegate(CatalogDataColumnHelper.CompareStringToStringIgnoringTrailingSpaces);
							}
							if (!project.Options.DataComparison.IgnoreTrailingSpaces && project.Options.DataComparison.IgnoreCaseInText)
							{
								return new OnColumnCompareDelegate(CatalogDataColumnHelper.CompareStringToStringIgnoringCase);
							}
							return new OnColumnCompareDelegate(CatalogDataColumnHelper.CompareStringToStringIgnoringTrailingSpacesAndCase);
					}
					break;
				case NativeTypeId.Xml:
					switch (targetColumn.NativeTypeId)
					{
						case NativeTypeId.Image:
						case NativeTypeId.Varbinary:
							return new OnColumnCompareDelegate(CatalogDataColumnHelper.CompareBigStringToBlob);
						case NativeTypeId.Binary:
						case NativeTypeId.Timestamp:
							return new OnColumnCompareDelegate(CatalogDataColumnHelper.CompareBigStringToByteArray);
						case NativeTypeId.Text:
						case NativeTypeId.Ntext:
						case NativeTypeId.Varchar:
						case NativeTypeId.Nvarchar:
						case NativeTypeId.Xml:
							if (!project.Options.DataComparison.IgnoreTrailingSpaces && !project.Options.DataComparison.IgnoreCaseInText)
							{
								return new OnColumnCompareDelegate(CatalogDataColumnHelper.CompareBigStringToBigString);
							}
							if (project.Options.DataComparison.IgnoreTrailingSpaces && !project.Options.DataComparison.IgnoreCaseInText)
							{
								return new OnColumnCompareDelegate(CatalogDataColumnHelper.CompareBigStringToBigStringIgnoringTrailingSpaces);
							}
							if (!project.Options.DataComparison.IgnoreTrailingSpaces && project.Options.DataComparison.IgnoreCaseInText)
							{
								return new OnColumnCompareDelegate(CatalogDataColumnHelper.CompareBigStringToBigStringIgnoringCase);
							}
							return new OnColumnCompareDelegate(CatalogDataColumnHelper.CompareBigStringToBigStringIgnoringTrailingSpacesAndCase);
						case NativeTypeId.Char:
						case NativeTypeId.Nchar:
							if (!project.Options.DataComparison.IgnoreTrailingSpaces && !project.Options.DataComparison.IgnoreCaseInText)
							{
								return new OnColumnCompareDelegate(CatalogDataColumnHelper.CompareBigStringToString);
							}
							if (project.Options.DataComparison.IgnoreTrailingSpaces && !project.Options.DataComparison.IgnoreCaseInText)
							{
								return new OnColumnCompareDelegate(CatalogDataColumnHelper.CompareBigStringToStringIgnoringTrailingSpaces);
							}
							if (!project.Options.DataComparison.IgnoreTrailingSpaces && project.Options.DataComparison.IgnoreCaseInText)
							{
								return new OnColumnCompareDelegate(CatalogDataColumnHelper.CompareBigStringToStringIgnoringCase);
							}
							return new OnColumnCompareDelegate(CatalogDataColumnHelper.CompareBigStringToStringIgnoringTrailingSpacesAndCase);
					}
					break;
				case NativeTypeId.Tinyint:
				case NativeTypeId.Smallint:
				case NativeTypeId.Int:
				case NativeTypeId.Bit:
				case NativeTypeId.Bigint:
					switch (targetColumn.NativeTypeId)
					{
						case NativeTypeId.Tinyint:
						case NativeTypeId.Smallint:
						case NativeTypeId.Int:
						case NativeTypeId.Bit:
						case NativeTypeId.Bigint:
							// Any integer-family pair, bit included, compares as long through
							// CompareIntToInt.
							return new OnColumnCompareDelegate(CatalogDataColumnHelper.CompareIntToInt);
					}
					break;
				case NativeTypeId.Datetime2:
				case NativeTypeId.Smalldatetime:
				case NativeTypeId.Datetime:
					switch (targetColumn.NativeTypeId)
					{
						case NativeTypeId.Datetime2:
						case NativeTypeId.Smalldatetime:
						case NativeTypeId.Datetime:
							return new OnColumnCompareDelegate(CatalogDataColumnHelper.CompareDateTimeToDateTime);
					}
					break;
				case NativeTypeId.Money:
				case NativeTypeId.Decimal:
				case NativeTypeId.Smallmoney:
					switch (targetColumn.NativeTypeId)
					{
						case NativeTypeId.Money:
						case NativeTypeId.Decimal:
						case NativeTypeId.Smallmoney:
							return new OnColumnCompareDelegate(CatalogDataColumnHelper.CompareDecimalToDecimal);
					}
					break;
				case NativeTypeId.Real:
					switch (targetColumn.NativeTypeId)
					{
						case NativeTypeId.Image:
						case NativeTypeId.Varbinary:
							return new OnColumnCompareDelegate(CatalogDataColumnHelper.CompareFloatToBlob);
						case NativeTypeId.Binary:
						case NativeTypeId.Timestamp:
							return new OnColumnCompareDelegate(CatalogDataColumnHelper.CompareFloatToByteArray);
						case NativeTypeId.Float:
							// The CompareFloatsWithMaxPrecision option chooses between 15-digit
							// rounding and exact double comparison for float targets. A
							// real-to-real pair always compares exactly after widening.
							if (!project.Options.DataComparison.CompareFloatsWithMaxPrecision)
							{
								return new OnColumnCompareDelegate(CatalogDataColumnHelper.CompareFloatToFloat);
							}
							return new OnColumnCompareDelegate(CatalogDataColumnHelper.CompareFloatToFloatMaxPrecision);
						case NativeTypeId.Real:
							return new OnColumnCompareDelegate(CatalogDataColumnHelper.CompareRealToReal);
					}
					break;
				case NativeTypeId.Float:
					switch (targetColumn.NativeTypeId)
					{
						case NativeTypeId.Image:
						case NativeTypeId.Varbinary:
							return new OnColumnCompareDelegate(CatalogDataColumnHelper.CompareDoubleToBlob);
						case NativeTypeId.Binary:
						case NativeTypeId.Timestamp:
							return new OnColumnCompareDelegate(CatalogDataColumnHelper.CompareDoubleToByteArray);
						case NativeTypeId.Float:
							if (!project.Options.DataComparison.CompareFloatsWithMaxPrecision)
							{
								return new OnColumnCompareDelegate(CatalogDataColumnHelper.CompareFloatToFloat);
							}
							return new OnColumnCompareDelegate(CatalogDataColumnHelper.CompareFloatToFloatMaxPrecision);
						case NativeTypeId.Real:
							return new OnColumnCompareDelegate(CatalogDataColumnHelper.CompareRealToReal);
					}
					break;
				case NativeTypeId.Clr:
					switch (targetColumn.NativeTypeId)
					{
						case NativeTypeId.Clr:
							// A CLR master is mapped to a comparer only when the target is also
							// CLR. Every other target falls through to CompareAnythings.
							return new OnColumnCompareDelegate(CatalogDataColumnHelper.CompareClrTypeToClrType);
					}
					break;
			}
			// Every type pair without an explicit mapping ends up in the generic type-sniffing
			// comparer.
			return new OnColumnCompareDelegate(CatalogDataColumnHelper.CompareAnythings);
		}

		/// <summary>
		/// Builds the ORDER BY expression for one side, given the other side's type. Example: a
		/// uniqueidentifier against another uniqueidentifier sorts on the bare quoted name. Against
		/// binary or varbinary it uses CONVERT(varbinary, …), and against anything else
		/// CONVERT(nvarchar(512), …). Long types are cut to 512, so values that share that prefix
		/// tie in the sort.
		/// </summary>
		internal static string GetColumnForOrderByFormat(IColumn masterColumn, IColumn slaveColumn)
		{

			switch (((ISqlTabledObjectColumn)masterColumn).NativeTypeId)
			{
				case NativeTypeId.Image:
					return "CONVERT(varbinary(512)," + SqlHelper.SquareQuoted(masterColumn.Name) + ")";
				case NativeTypeId.Text:
					return "CONVERT(varchar(512)," + SqlHelper.SquareQuoted(masterColumn.Name) + ")";
				case NativeTypeId.Ntext:
					return "CONVERT(nvarchar(512)," + SqlHelper.SquareQuoted(masterColumn.Name) + ")";
				case NativeTypeId.Uniqueidentifier:
					switch (((ISqlTabledObjectColumn)slaveColumn).NativeTypeId)
					{
						case NativeTypeId.Uniqueidentifier:
							break;
						case NativeTypeId.Varbinary:
						case NativeTypeId.Binary:
							return "CONVERT(varbinary," + SqlHelper.SquareQuoted(masterColumn.Name) + ")";
						default:
							return "CONVERT(nvarchar(512)," + SqlHelper.SquareQuoted(masterColumn.Name) + ")";
					}
					break;
				case NativeTypeId.Xml:
					// XML and spatial CLR values are first converted to nvarchar(max), then
					// shortened to 512 characters for sorting.
					return "CONVERT(nvarchar(512),CONVERT(nvarchar(max)," + SqlHelper.SquareQuoted(masterColumn.Name) + "))";
				// Real and float are converted only when the other side is binary, so both sides
				// sort as varbinary. Otherwise they sort by their numeric value.
				case NativeTypeId.Real:
				case NativeTypeId.Float:
					switch (((ISqlTabledObjectColumn)slaveColumn).NativeTypeId)
					{
						case NativeTypeId.Varbinary:
						case NativeTypeId.Binary:
							return "CONVERT(varbinary," + SqlHelper.SquareQuoted(masterColumn.Name) + ")";
					}
					break;
				case NativeTypeId.Clr:
					switch (((ISqlTabledObjectColumn)masterColumn).UserTypeId)
					{
						case UserTypeId.Geometry:
						case UserTypeId.Geography:
							return "CONVERT(nvarchar(512),CONVERT(nvarchar(max)," + SqlHelper.SquareQuoted(masterColumn.Name) + "))";
					}
					break;
			}
			return SqlHelper.SquareQuoted(masterColumn.Name);
		}

		/// <summary>
		/// Returns the whole-value formatter and passes out a possibly splitting formatter and the
		/// write-text flag. When no splitting formatter is chosen, the out formatter falls back to
		/// the whole-value one, so callers never receive null.
		/// </summary>
		internal OnColumnForScriptDelegate GetColumnForScriptFormatter(ISqlTabledObjectColumn column, out OnColumnForScriptDelegate bigValuesFormatter, out bool useWriteText)
		{
			useWriteText = false;
			bigValuesFormatter = null;
			OnColumnForScriptDelegate formatter;
			switch (column.NativeTypeId)
			{
				// Image sets the write-text flag and splits through FormatBigBinaryValue. Its key
				// formatter still writes the value whole.
				case NativeTypeId.Image:
					useWriteText = true;
					bigValuesFormatter = new OnColumnForScriptDelegate(FormatBigBinaryValue);
					formatter = new OnColumnForScriptDelegate(CatalogDataColumnHelper.FormatBigValue);
					break;
				case NativeTypeId.Binary:
				case NativeTypeId.Timestamp:
					formatter = new OnColumnForScriptDelegate(FormatByteArray);
					break;
				case NativeTypeId.Varbinary:
					{
						// A Length of -1 marks varbinary(max). Only non-FILESTREAM max columns
						// split. Sized varbinary and FILESTREAM columns are written whole by
						// FormatBigValue.
						if (column.Length == -1)
						{
							Sql2008Column columnVarBinaryMax = column as Sql2008Column;
							if (columnVarBinaryMax == null || !columnVarBinaryMax.IsFilestream)
							{
								bigValuesFormatter = new OnColumnForScriptDelegate(FormatBigBinaryValue);
							}
						}
						
						formatter = new OnColumnForScriptDelegate(CatalogDataColumnHelper.FormatBigValue);
						break;
					}
				// Text and ntext set the write-text flag and split through FormatBigStringValue,
				// which compares the value's length with the destination column's Precision.
				case NativeTypeId.Text:
				case NativeTypeId.Ntext:
					useWriteText = true;
					bigValuesFormatter = new OnColumnForScriptDelegate(FormatBigStringValue);
					formatter = new OnColumnForScriptDelegate(CatalogDataColumnHelper.FormatBigValue);
					break;
				case NativeTypeId.Char:
				case NativeTypeId.Nchar:
					formatter = new OnColumnForScriptDelegate(FormatString);
					break;
				// Varchar and nvarchar split like text and ntext but leave the write-text flag
				// false.
				case NativeTypeId.Varchar:
				case NativeTypeId.Nvarchar:
					bigValuesFormatter = new OnColumnForScriptDelegate(FormatBigStringValue);
					formatter = new OnColumnForScriptDelegate(CatalogDataColumnHelper.FormatBigValue);
					break;
				case NativeTypeId.Clr:
					{
						// Geometry and geography are written through DisplayData. Other CLR types
						// are written as quoted text when they have text, and through DisplayData
						// when they do not.
						int userType = column.UserTypeId;
						if (userType == UserTypeId.Geometry || userType == UserTypeId.Geography)
						{
							formatter = new OnColumnForScriptDelegate(FormatSpatial);
						}
						else
						{
							formatter = new OnColumnForScriptDelegate(FormatClr);
						}
						break;
					}
				case NativeTypeId.Uniqueidentifier:
					formatter = new OnColumnForScriptDelegate(FormatGuid);
					break;
				case NativeTypeId.Tinyint:
				case NativeTypeId.Smallint:
				case NativeTypeId.Int:
				case NativeTypeId.Bigint:
					formatter = new OnColumnForScriptDelegate(FormatInt);
					break;
				case NativeTypeId.Bit:
					formatter = new OnColumnForScriptDelegate(FormatBool);
					break;
				case NativeTypeId.Datetime2:
				case NativeTypeId.Smalldatetime:
				case NativeTypeId.Datetime:
					formatter = new OnColumnForScriptDelegate(FormatDateTime);
					break;
				case NativeTypeId.Date:
					formatter = new OnColumnForScriptDelegate(FormatDate);
					break;
				case NativeTypeId.Datetimeoffset:
					formatter = new OnColumnForScriptDelegate(FormatDateTimeOffset);
					break;
				case NativeTypeId.Real:
					// Real and float formatters depend on the opposite column's type, which is why
					// catalog must be set before this call.
					formatter = GetRealFormatForScript(column);
					break;
				case NativeTypeId.Float:
					formatter = GetFloatFormatForScript(column);
					break;
				case NativeTypeId.SqlVariant:
					formatter = new OnColumnForScriptDelegate(FormatAnything);
					break;
				case NativeTypeId.Money:
				case NativeTypeId.Decimal:
				case NativeTypeId.Numeric:
				case NativeTypeId.Smallmoney:
					formatter = new OnColumnForScriptDelegate(FormatDecimal);
					break;
				case NativeTypeId.Xml:
					formatter = new OnColumnForScriptDelegate(FormatXml);
					break;
				default:
					formatter = new OnColumnForScriptDelegate(FormatAnything);
					break;
			}
			if (bigValuesFormatter == null)
			{
				bigValuesFormatter = formatter;
			}
			return formatter;
		}

		/// <summary>
		/// Builds the select-list fragment for one side. A spatial CLR column is selected twice,
		/// the second time through a CASE expression. Other CLR types add their ToString() text as
		/// a second column.
		/// </summary>
		internal string GetColumnForSelectFormat(ISqlTabledObjectColumn column)
		{
			string quotedName = SqlHelper.SquareQuoted(column.Name);
			switch (column.NativeTypeId)
			{
				case NativeTypeId.Clr:
					if (column.UserTypeId == UserTypeId.Geography || column.UserTypeId == UserTypeId.Geometry)
					{
						return string.Format(CultureInfo.InvariantCulture, "{0}, case when {0} is null then null else {0} end", quotedName);
					}
					return string.Format(CultureInfo.InvariantCulture, "{0}, case when {0} is null then null else {0}.ToString() end", quotedName);
				case NativeTypeId.Image:
				case NativeTypeId.Varbinary:
				case NativeTypeId.Binary:
					// With UseChecksum, the value is cut to 128 bytes and kept under its own name,
					// and BINARY_CHECKSUM of the full value follows, so long blobs are compared by
					// prefix plus checksum. Without it, the full value is followed by a constant 0
					// so the column count stays the same.
					if (project.Options.DataComparison.UseChecksum)
					{
						return string.Format(CultureInfo.InvariantCulture, "CONVERT(varbinary(128), {0}) as {0}, BINARY_CHECKSUM(CONVERT(varbinary(max), {0}))", quotedName);
					}
					return string.Format(CultureInfo.InvariantCulture, "{0}, 0", quotedName);
			}
			return quotedName;
		}

		/// <summary>
		/// Returns a composite format whose {0} is later replaced by a scripted literal. "N{0}"
		/// makes the literal a Unicode string, and "N'{0}'" quotes numeric text. Example: an int
		/// source into an nvarchar destination gives N'42' for 42. Pairs that are not listed, or
		/// that break out of their switch, end in CONVERT(destination type, {0}).
		/// </summary>
		internal static string GetColumnForSetFormat(ISqlTabledObjectColumn sourceColumn, ISqlTabledObjectColumn destinationColumn)
		{
			switch (destinationColumn.NativeTypeId)
			{
				case NativeTypeId.Image:
					switch (sourceColumn.NativeTypeId)
					{
						case NativeTypeId.Image:
						case NativeTypeId.Varbinary:
						case NativeTypeId.Varchar:
						case NativeTypeId.Binary:
						case NativeTypeId.Char:
						case NativeTypeId.Timestamp:
							return "{0}";
						default:
							return "CONVERT(" + destinationColumn.TypeStatement + ",{0})";
					}
				case NativeTypeId.Text:
					switch (sourceColumn.NativeTypeId)
					{
						case NativeTypeId.Text:
						case NativeTypeId.Ntext:
						case NativeTypeId.Varchar:
						case NativeTypeId.Char:
						case NativeTypeId.Nvarchar:
						case NativeTypeId.Nchar:
							return "{0}";
						case NativeTypeId.Varbinary:
						case NativeTypeId.Binary:
						case NativeTypeId.Timestamp:
							return "CONVERT(" + destinationColumn.TypeStatement + ",{0})";
						case NativeTypeId.Xml:
							// Xml written into a text column is converted to varchar(max) first.
							return "CONVERT(varchar(max), {0})";
					}
					break;
				case NativeTypeId.Ntext:
					switch (sourceColumn.NativeTypeId)
					{
						case NativeTypeId.Text:
						case NativeTypeId.Ntext:
						case NativeTypeId.Varchar:
						case NativeTypeId.Char:
						case NativeTypeId.Nvarchar:
						case NativeTypeId.Nchar:
							return "N{0}";
						case NativeTypeId.Xml:
							// Xml written into an ntext column is converted to nvarchar(max). Any
							// other non-text source is converted to the destination type with an N
							// prefix on the literal.
							return "CONVERT(nvarchar(max), N{0})";
						default:
							return "CONVERT(" + destinationColumn.TypeStatement + ",N{0})";
					}
				case NativeTypeId.Uniqueidentifier:
					switch (sourceColumn.NativeTypeId)
					{
						case NativeTypeId.Uniqueidentifier:
						case NativeTypeId.Varbinary:
						case NativeTypeId.Varchar:
						case NativeTypeId.Binary:
						case NativeTypeId.Char:
						case NativeTypeId.Nvarchar:
						case NativeTypeId.Nchar:
							return "{0}";
						case NativeTypeId.SqlVariant:
							// A sql_variant source breaks out of this switch and receives the
							// generic CONVERT to the destination type at the end.
							break;
						default:
							return "CONVERT(" + destinationColumn.TypeStatement + ",{0})";
					}
					break;
				case NativeTypeId.Money:
				case NativeTypeId.Smallmoney:
					switch (sourceColumn.NativeTypeId)
					{
						case NativeTypeId.Image:
						case NativeTypeId.Text:
						case NativeTypeId.Uniqueidentifier:
						case NativeTypeId.Smalldatetime:
						case NativeTypeId.Datetime:
						case NativeTypeId.SqlVariant:
						case NativeTypeId.Ntext:
						case NativeTypeId.Varchar:
						case NativeTypeId.Char:
						case NativeTypeId.Nvarchar:
						case NativeTypeId.Nchar:
						case NativeTypeId.Clr:
						case NativeTypeId.Xml:
							// Character, date, xml, CLR and other non-numeric sources are
							// converted to money from a Unicode literal. Numeric sources are
							// written unchanged.
							return "CONVERT(" + destinationColumn.TypeStatement + ", N{0})";
						default:
							return "{0}";
					}
				case NativeTypeId.Tinyint:
				case NativeTypeId.Smallint:
				case NativeTypeId.Int:
				case NativeTypeId.Bit:
				case NativeTypeId.Bigint:
					switch (sourceColumn.NativeTypeId)
					{
						case NativeTypeId.Image:
						case NativeTypeId.Text:
						case NativeTypeId.Uniqueidentifier:
						case NativeTypeId.Smalldatetime:
						case NativeTypeId.Datetime:
						case NativeTypeId.SqlVariant:
						case NativeTypeId.Ntext:
						case NativeTypeId.Clr:
						case NativeTypeId.Xml:
							return "CONVERT(" + destinationColumn.TypeStatement + ",{0})";
						default:
							return "{0}";
					}
				case NativeTypeId.Smalldatetime:
				case NativeTypeId.Datetime:
					switch (sourceColumn.NativeTypeId)
					{
						case NativeTypeId.Image:
						case NativeTypeId.Text:
						case NativeTypeId.Uniqueidentifier:
						case NativeTypeId.SqlVariant:
						case NativeTypeId.Ntext:
						case NativeTypeId.Clr:
						case NativeTypeId.Xml:
							return "CONVERT(" + destinationColumn.TypeStatement + ",{0})";
						default:
							return "{0}";
					}
				case NativeTypeId.Real:
				case NativeTypeId.Float:
					switch (sourceColumn.NativeTypeId)
					{
						case NativeTypeId.Image:
						case NativeTypeId.Text:
						case NativeTypeId.Uniqueidentifier:
						case NativeTypeId.SqlVariant:
						case NativeTypeId.Ntext:
						case NativeTypeId.Timestamp:
						case NativeTypeId.Clr:
						case NativeTypeId.Xml:
							return "CONVERT(" + destinationColumn.TypeStatement + ",{0})";
						case NativeTypeId.Smalldatetime:
						case NativeTypeId.Datetime:
							// Datetime sources are first converted back to their own type, then to
							// the numeric destination type, in two nested CONVERT calls.
							return "CONVERT(" + destinationColumn.TypeStatement + ", CONVERT(" + sourceColumn.TypeStatement + ", {0}))";
						default:
							return "{0}";
					}
				case NativeTypeId.SqlVariant:
					// A sql_variant destination keeps the source's base type by converting the
					// literal to the source TypeStatement, and keeps its collation when the source
					// has one. Variant to variant needs no wrapper, so the format is empty, which
					// IsDestinationColumnForSetEmpty reports.
					if (sourceColumn.NativeTypeId != NativeTypeId.SqlVariant)
					{
						if (string.IsNullOrEmpty(sourceColumn.Collation))
						{
							return "CONVERT(" + sourceColumn.TypeStatement + ", {0})";
						}
						return "CONVERT(" + sourceColumn.TypeStatement + ", N{0} COLLATE " + sourceColumn.Collation + ")";
					}
					return string.Empty;
				case NativeTypeId.Decimal:
				case NativeTypeId.Numeric:
					switch (sourceColumn.NativeTypeId)
					{
						case NativeTypeId.Image:
						case NativeTypeId.Text:
						case NativeTypeId.Uniqueidentifier:
						case NativeTypeId.SqlVariant:
						case NativeTypeId.Ntext:
						// Decimal and numeric sources are also wrapped in CONVERT, so the value
						// takes the destination's precision and scale.
						case NativeTypeId.Decimal:
						case NativeTypeId.Numeric:
						case NativeTypeId.Clr:
						case NativeTypeId.Xml:
							return "CONVERT(" + destinationColumn.TypeStatement + ",{0})";
						case NativeTypeId.Smalldatetime:
						case NativeTypeId.Datetime:
							return "CONVERT(" + destinationColumn.TypeStatement + ", CONVERT(" + sourceColumn.TypeStatement + ", {0}))";
						case NativeTypeId.Timestamp:
							// A timestamp source goes through bigint before reaching the decimal
							// type.
							return "CONVERT(" + destinationColumn.TypeStatement + ", CONVERT(bigint, {0}))";
						default:
							return "{0}";
					}
				case NativeTypeId.Varbinary:
				case NativeTypeId.Binary:
					switch (sourceColumn.NativeTypeId)
					{
						case NativeTypeId.Text:
						case NativeTypeId.Uniqueidentifier:
						case NativeTypeId.Smalldatetime:
						case NativeTypeId.Datetime:
						case NativeTypeId.SqlVariant:
						case NativeTypeId.Ntext:
						case NativeTypeId.Varchar:
						case NativeTypeId.Char:
						case NativeTypeId.Clr:
						case NativeTypeId.Xml:
							return "CONVERT(" + destinationColumn.TypeStatement + ",{0})";
						case NativeTypeId.Nvarchar:
						case NativeTypeId.Nchar:
							// Unicode character sources keep the N prefix inside the CONVERT to
							// binary, so the bytes come from the Unicode form of the text.
							return "CONVERT(" + destinationColumn.TypeStatement + ",N{0})";
						default:
							return "{0}";
					}
				case NativeTypeId.Varchar:
				case NativeTypeId.Char:
					switch (sourceColumn.NativeTypeId)
					{
						case NativeTypeId.Image:
						case NativeTypeId.Money:
						case NativeTypeId.SqlVariant:
						case NativeTypeId.Smallmoney:
						case NativeTypeId.Clr:
						case NativeTypeId.Xml:
							return "CONVERT(" + destinationColumn.TypeStatement + ",{0})";
						case NativeTypeId.Varbinary:
						case NativeTypeId.Binary:
							// Both branches return the bare placeholder, so binary sources go into
							// varchar and char destinations unconverted.
							return "{0}";
						default:
							return "{0}";
					}
				case NativeTypeId.Timestamp:
					switch (sourceColumn.NativeTypeId)
					{
						case NativeTypeId.Text:
						case NativeTypeId.Uniqueidentifier:
						case NativeTypeId.Real:
						case NativeTypeId.Float:
						case NativeTypeId.SqlVariant:
						case NativeTypeId.Ntext:
						case NativeTypeId.Nvarchar:
						case NativeTypeId.Nchar:
						case NativeTypeId.Clr:
						case NativeTypeId.Xml:
							return "CONVERT(" + destinationColumn.TypeStatement + ",{0})";
						case NativeTypeId.Decimal:
						case NativeTypeId.Numeric:
							// Decimal and numeric sources are converted to their own type, then to
							// the timestamp type.
							return "CONVERT(" + destinationColumn.TypeStatement + ", CONVERT(" + sourceColumn.TypeStatement + ", {0}))";
						default:
							return "{0}";
					}
				case NativeTypeId.Nvarchar:
				case NativeTypeId.Nchar:
					switch (sourceColumn.NativeTypeId)
					{
						case NativeTypeId.Text:
						case NativeTypeId.Ntext:
						case NativeTypeId.Varchar:
						case NativeTypeId.Char:
						case NativeTypeId.Nvarchar:
						case NativeTypeId.Nchar:
							return "N{0}";
						case NativeTypeId.Tinyint:
						case NativeTypeId.Smallint:
						case NativeTypeId.Int:
						case NativeTypeId.Real:
						case NativeTypeId.Float:
						case NativeTypeId.Decimal:
						case NativeTypeId.Numeric:
						case NativeTypeId.Bigint:
							// Numeric sources are written into nvarchar or nchar as quoted Unicode
							// text.
							return "N'{0}'";
						case NativeTypeId.Image:
						case NativeTypeId.Money:
						case NativeTypeId.SqlVariant:
						case NativeTypeId.Smallmoney:
						case NativeTypeId.Timestamp:
						case NativeTypeId.Xml:
							return "CONVERT(" + destinationColumn.TypeStatement + ",N{0})";
						case NativeTypeId.Varbinary:
						case NativeTypeId.Binary:
							// Binary sources are quoted as Unicode text before the CONVERT to the
							// destination type.
							return "CONVERT(" + destinationColumn.TypeStatement + ",N'{0}')";
						case NativeTypeId.Clr:
							if (sourceColumn.UserTypeId == UserTypeId.Geography || sourceColumn.UserTypeId == UserTypeId.Geometry)
							{
								// A spatial source is converted without the N prefix. Other CLR
								// sources are converted from a Unicode literal.
								return "CONVERT(" + destinationColumn.TypeStatement + ",{0})";
							}
							return "CONVERT(" + destinationColumn.TypeStatement + ",N{0})";
						default:
							return "N{0}";
					}
				case NativeTypeId.Xml:
					switch (sourceColumn.NativeTypeId)
					{
						case NativeTypeId.Text:
						case NativeTypeId.Ntext:
						case NativeTypeId.Varbinary:
						case NativeTypeId.Varchar:
						case NativeTypeId.Binary:
						case NativeTypeId.Char:
						case NativeTypeId.Nvarchar:
						case NativeTypeId.Nchar:
							return "N{0}";
						case NativeTypeId.Xml:
							// Xml into xml uses CONVERT style 1, which keeps insignificant white
							// space in the value.
							return "CONVERT(" + destinationColumn.TypeStatement + ",N{0},1)";
						default:
							return "CONVERT(" + destinationColumn.TypeStatement + ",N{0})";
					}
				case NativeTypeId.Clr:
					switch (sourceColumn.NativeTypeId)
					{
						case NativeTypeId.Varchar:
						case NativeTypeId.Char:
						case NativeTypeId.Nvarchar:
						case NativeTypeId.Nchar:
						case NativeTypeId.Clr:
							// Character and CLR sources go into CLR destinations as the bare
							// placeholder. Everything else is converted to the destination type.
							return "{0}";
						default:
							return "CONVERT(" + destinationColumn.TypeStatement + ",{0})";
					}
				case NativeTypeId.Date:
					switch (sourceColumn.NativeTypeId)
					{
						case NativeTypeId.Date:
						case NativeTypeId.Datetime2:
						case NativeTypeId.Datetimeoffset:
						case NativeTypeId.Smalldatetime:
						case NativeTypeId.Datetime:
						case NativeTypeId.Varchar:
						case NativeTypeId.Binary:
						case NativeTypeId.Char:
						case NativeTypeId.Nvarchar:
						case NativeTypeId.Nchar:
							// Date-family, character and fixed binary sources are written as they
							// are. Any other source, including sql_variant and varbinary, is
							// converted.
							return "{0}";
						case NativeTypeId.SqlVariant:
						case NativeTypeId.Varbinary:
							return "CONVERT(" + destinationColumn.TypeStatement + ",{0})";
						default:
							return "CONVERT(" + destinationColumn.TypeStatement + ",{0})";
					}
				case NativeTypeId.Time:
					switch (sourceColumn.NativeTypeId)
					{
						case NativeTypeId.Time:
						case NativeTypeId.Datetime2:
						case NativeTypeId.Datetimeoffset:
						case NativeTypeId.Smalldatetime:
						case NativeTypeId.Datetime:
						case NativeTypeId.Varchar:
						case NativeTypeId.Binary:
						case NativeTypeId.Char:
						case NativeTypeId.Nvarchar:
						case NativeTypeId.Nchar:
							return "{0}";
						case NativeTypeId.SqlVariant:
						case NativeTypeId.Varbinary:
							return "CONVERT(" + destinationColumn.TypeStatement + ",{0})";
						default:
							return "CONVERT(" + destinationColumn.TypeStatement + ",{0})";
					}
				case NativeTypeId.Datetime2:
				case NativeTypeId.Datetimeoffset:
					switch (sourceColumn.NativeTypeId)
					{
						case NativeTypeId.Date:
						case NativeTypeId.Time:
						case NativeTypeId.Datetime2:
						case NativeTypeId.Datetimeoffset:
						case NativeTypeId.Smalldatetime:
						case NativeTypeId.Datetime:
						case NativeTypeId.Varchar:
						case NativeTypeId.Binary:
						case NativeTypeId.Char:
						case NativeTypeId.Nvarchar:
						case NativeTypeId.Nchar:
							return "{0}";
						case NativeTypeId.SqlVariant:
						case NativeTypeId.Varbinary:
							return "CONVERT(" + destinationColumn.TypeStatement + ",{0})";
						default:
							return "CONVERT(" + destinationColumn.TypeStatement + ",{0})";
					}
			}
			return "CONVERT(" + destinationColumn.TypeStatement + ",{0})";
		}

		/// <summary>
		/// Builds the WHERE predicate for the destination side, with {0} for the literal. Image,
		/// text and ntext use LIKE because T-SQL does not allow = on those types. Nvarchar and
		/// nchar add an N prefix, and xml is compared after CONVERT(xml, …).
		/// </summary>
		internal static string GetColumnForWhereFormat(IColumn column)
		{
			switch (((ISqlTabledObjectColumn)column).NativeTypeId)
			{
				case NativeTypeId.Nvarchar:
				case NativeTypeId.Nchar:
					return SqlHelper.SquareQuoted(column.Name) + "=N{0}";
				case NativeTypeId.Image:
				case NativeTypeId.Text:
					return SqlHelper.SquareQuoted(column.Name) + " LIKE {0}";
				case NativeTypeId.Ntext:
					return SqlHelper.SquareQuoted(column.Name) + " LIKE N{0}";
				case NativeTypeId.Xml:
					return SqlHelper.SquareQuoted(column.Name) + "=CONVERT(xml, {0})";
			}
			return SqlHelper.SquareQuoted(column.Name) + "={0}";
		}

		/// <summary>
		/// Convenience overload that drops the implicit-conversion detail.
		/// </summary>
		internal static bool IsColumnTypesCompatible(ISqlColumn sourceColumn, ISqlColumn destinationColumn)
		{
			bool implicitConversion;
			return CatalogDataColumnHelper.IsColumnTypesCompatible(sourceColumn, destinationColumn, out implicitConversion);
		}

		/// <summary>
		/// Decides whether a source type can be written into a destination type. implicitConversion
		/// becomes false in one case only: a datetime or smalldatetime source with a destination
		/// outside the date and character families that is still accepted. Example: datetime into
		/// int returns true with implicitConversion false. A source type not listed returns false.
		/// </summary>
		internal static bool IsColumnTypesCompatible(ISqlColumn sourceColumn, ISqlColumn destinationColumn, out bool implicitConversion)
		{
			implicitConversion = true;
			switch (sourceColumn.NativeTypeId)
			{
				case NativeTypeId.Image:
					switch (destinationColumn.NativeTypeId)
					{
						case NativeTypeId.Image:
						case NativeTypeId.Varbinary:
						case NativeTypeId.Binary:
						case NativeTypeId.Timestamp:
							return true;
						default:
							return false;
					}
				case NativeTypeId.Text:
				case NativeTypeId.Ntext:
					switch (destinationColumn.NativeTypeId)
					{
						case NativeTypeId.Text:
						case NativeTypeId.Ntext:
						case NativeTypeId.Varchar:
						case NativeTypeId.Char:
						case NativeTypeId.Nvarchar:
						case NativeTypeId.Nchar:
						case NativeTypeId.Xml:
							return true;
						default:
							return false;
					}
				case NativeTypeId.Uniqueidentifier:
					switch (destinationColumn.NativeTypeId)
					{
						case NativeTypeId.Uniqueidentifier:
						case NativeTypeId.SqlVariant:
						case NativeTypeId.Varbinary:
						case NativeTypeId.Varchar:
						case NativeTypeId.Binary:
						case NativeTypeId.Char:
						case NativeTypeId.Nvarchar:
						case NativeTypeId.Nchar:
							return true;
						default:
							return false;
					}
				case NativeTypeId.Tinyint:
				case NativeTypeId.Smallint:
				case NativeTypeId.Int:
				case NativeTypeId.Money:
				case NativeTypeId.Bit:
				case NativeTypeId.Smallmoney:
				case NativeTypeId.Bigint:
					switch (destinationColumn.NativeTypeId)
					{
						case NativeTypeId.Image:
						case NativeTypeId.Text:
						case NativeTypeId.Uniqueidentifier:
						case NativeTypeId.Date:
						case NativeTypeId.Time:
						case NativeTypeId.Datetime2:
						case NativeTypeId.Datetimeoffset:
						case NativeTypeId.Ntext:
						case NativeTypeId.Clr:
						case NativeTypeId.Xml:
							return false;
						default:
							return true;
					}
				case NativeTypeId.Smalldatetime:
				case NativeTypeId.Datetime:
					switch (destinationColumn.NativeTypeId)
					{
						case NativeTypeId.Image:
						case NativeTypeId.Text:
						case NativeTypeId.Uniqueidentifier:
						case NativeTypeId.Ntext:
						case NativeTypeId.Clr:
						case NativeTypeId.Xml:
							return false;
						case NativeTypeId.Date:
						case NativeTypeId.Time:
						case NativeTypeId.Datetime2:
						case NativeTypeId.Datetimeoffset:
						case NativeTypeId.Smalldatetime:
						case NativeTypeId.Datetime:
						case NativeTypeId.Varchar:
						case NativeTypeId.Char:
						case NativeTypeId.Nvarchar:
						case NativeTypeId.Nchar:
							// Date and character destinations accept datetime values implicitly,
							// so implicitConversion stays true for them.
							break;
						default:
							implicitConversion = false;
							break;
					}
					return true;
				case NativeTypeId.Real:
				case NativeTypeId.Float:
					switch (destinationColumn.NativeTypeId)
					{
						case NativeTypeId.Image:
						case NativeTypeId.Text:
						case NativeTypeId.Uniqueidentifier:
						case NativeTypeId.Ntext:
						case NativeTypeId.Timestamp:
						case NativeTypeId.Clr:
						case NativeTypeId.Xml:
							return false;
						default:
							return true;
					}
				case NativeTypeId.SqlVariant:
					switch (destinationColumn.NativeTypeId)
					{
						case NativeTypeId.Image:
						case NativeTypeId.Text:
						case NativeTypeId.Ntext:
						case NativeTypeId.Timestamp:
						case NativeTypeId.Clr:
						case NativeTypeId.Xml:
							return false;
						default:
							return true;
					}
				case NativeTypeId.Decimal:
				case NativeTypeId.Numeric:
					switch (destinationColumn.NativeTypeId)
					{
						case NativeTypeId.Image:
						case NativeTypeId.Text:
						case NativeTypeId.Uniqueidentifier:
						case NativeTypeId.Date:
						case NativeTypeId.Time:
						case NativeTypeId.Datetime2:
						case NativeTypeId.Datetimeoffset:
						case NativeTypeId.Ntext:
						case NativeTypeId.Clr:
						case NativeTypeId.Xml:
							return false;
						default:
							return true;
					}
				case NativeTypeId.Varbinary:
				case NativeTypeId.Binary:
					switch (destinationColumn.NativeTypeId)
					{
						case NativeTypeId.Text:
						case NativeTypeId.Real:
						case NativeTypeId.Float:
						case NativeTypeId.Ntext:
						case NativeTypeId.Decimal:
						case NativeTypeId.Numeric:
						case NativeTypeId.Clr:
							return false;
						default:
							return true;
					}
				case NativeTypeId.Varchar:
				case NativeTypeId.Char:
					// Varchar and char sources count as compatible with every destination type.
					return true;
				case NativeTypeId.Timestamp:
					switch (destinationColumn.NativeTypeId)
					{
						case NativeTypeId.Text:
						case NativeTypeId.Uniqueidentifier:
						case NativeTypeId.Real:
						case NativeTypeId.Float:
						case NativeTypeId.SqlVariant:
						case NativeTypeId.Ntext:
						case NativeTypeId.Nvarchar:
						case NativeTypeId.Nchar:
						case NativeTypeId.Clr:
						case NativeTypeId.Xml:
							return false;
						default:
							return true;
					}
				case NativeTypeId.Nvarchar:
				case NativeTypeId.Nchar:
					switch (destinationColumn.NativeTypeId)
					{
						case NativeTypeId.Image:
							// Nvarchar and nchar sources are compatible with every destination
							// except image.
							return false;
						default:
							return true;
					}
				case NativeTypeId.Xml:
					switch (destinationColumn.NativeTypeId)
					{
						case NativeTypeId.Varbinary:
						case NativeTypeId.Varchar:
						case NativeTypeId.Binary:
						case NativeTypeId.Char:
						case NativeTypeId.Nvarchar:
						case NativeTypeId.Nchar:
						case NativeTypeId.Xml:
							return true;
						default:
							return false;
					}
				case NativeTypeId.Clr:
					switch (destinationColumn.NativeTypeId)
					{
						case NativeTypeId.Varbinary:
						case NativeTypeId.Varchar:
						case NativeTypeId.Binary:
						case NativeTypeId.Char:
						case NativeTypeId.Nvarchar:
						case NativeTypeId.Nchar:
						case NativeTypeId.Clr:
							return true;
						default:
							return false;
					}
				case NativeTypeId.Date:
					switch (destinationColumn.NativeTypeId)
					{
						case NativeTypeId.Date:
						case NativeTypeId.Datetime2:
						case NativeTypeId.Datetimeoffset:
						case NativeTypeId.Smalldatetime:
						case NativeTypeId.Datetime:
						case NativeTypeId.SqlVariant:
						case NativeTypeId.Varbinary:
						case NativeTypeId.Varchar:
						case NativeTypeId.Binary:
						case NativeTypeId.Char:
						case NativeTypeId.Nvarchar:
						case NativeTypeId.Nchar:
							return true;
						default:
							return false;
					}
				case NativeTypeId.Time:
					switch (destinationColumn.NativeTypeId)
					{
						case NativeTypeId.Time:
						case NativeTypeId.Datetime2:
						case NativeTypeId.Datetimeoffset:
						case NativeTypeId.Smalldatetime:
						case NativeTypeId.Datetime:
						case NativeTypeId.SqlVariant:
						case NativeTypeId.Varbinary:
						case NativeTypeId.Varchar:
						case NativeTypeId.Binary:
						case NativeTypeId.Char:
						case NativeTypeId.Nvarchar:
						case NativeTypeId.Nchar:
							return true;
						default:
							return false;
					}
				case NativeTypeId.Datetime2:
				case NativeTypeId.Datetimeoffset:
					switch (destinationColumn.NativeTypeId)
					{
						case NativeTypeId.Date:
						case NativeTypeId.Time:
						case NativeTypeId.Datetime2:
						case NativeTypeId.Datetimeoffset:
						case NativeTypeId.Smalldatetime:
						case NativeTypeId.Datetime:
						case NativeTypeId.SqlVariant:
						case NativeTypeId.Varbinary:
						case NativeTypeId.Varchar:
						case NativeTypeId.Binary:
						case NativeTypeId.Char:
						case NativeTypeId.Nvarchar:
						case NativeTypeId.Nchar:
							return true;
						default:
							return false;
					}
			}
			return false;
		}

		/// <summary>
		/// The BigString encodes itself with ASCII and compares against the blob, in
		/// master-then-target order, so no negation is needed.
		/// </summary>
		private static int CompareBigASCIIStringToBlob(object masterValue, object targetValue)
		{
			BigString bigMaster = (BigString)masterValue;
			BigBinaryData bigTarget = (BigBinaryData)targetValue;
			return bigMaster.Compare(Encoding.ASCII, bigTarget);
		}

		private static int CompareBigASCIIStringToByteArray(object masterValue, object targetValue)
		{
			BigString bigMaster = (BigString)masterValue;
			byte[] byteArrayTarget = (byte[])targetValue;
			return bigMaster.Compare(Encoding.ASCII, byteArrayTarget);
		}

		private static int CompareBigStringToBigString(object masterValue, object targetValue)
		{
			// Uses as instead of a cast, so a value of another type reaches BigString.Compare as
			// null, or fails when the master is null.
			BigString bigMasterString = masterValue as BigString;
			BigString bigTarget = targetValue as BigString;
			return bigMasterString.Compare(bigTarget);
		}

		/// <summary>
		/// Delegates to BigString.CompareIgnoringCase, chosen when only IgnoreCaseInText is on.
		/// </summary>
		private static int CompareBigStringToBigStringIgnoringCase(object masterValue, object targetValue)
		{
			BigString bigMaster = (BigString)masterValue;
			BigString bigTarget = (BigString)targetValue;
			return bigMaster.CompareIgnoringCase(bigTarget);
		}

		/// <summary>
		/// Delegates to BigString.CompareIgnoringTrailingSpaces, chosen when only
		/// IgnoreTrailingSpaces is on.
		/// </summary>
		private static int CompareBigStringToBigStringIgnoringTrailingSpaces(object masterValue, object targetValue)
		{
			BigString bigMaster = (BigString)masterValue;
			BigString bigTarget = (BigString)targetValue;
			return bigMaster.CompareIgnoringTrailingSpaces(bigTarget);
		}

		private static int CompareBigStringToBigStringIgnoringTrailingSpacesAndCase(object masterValue, object targetValue)
		{
			BigString bigMaster = (BigString)masterValue;
			BigString bigTarget = (BigString)targetValue;
			return bigMaster.CompareIgnoringTrailingSpacesAndCase(bigTarget);
		}

		/// <summary>
		/// Used for ntext, nvarchar and xml masters against image or varbinary targets. The text
		/// side is encoded as UTF-16 little-endian.
		/// </summary>
		private static int CompareBigStringToBlob(object masterValue, object targetValue)
		{
			BigString bigMaster = (BigString)masterValue;
			BigBinaryData bigTarget = (BigBinaryData)targetValue;
			return bigMaster.Compare(Encoding.Unicode, bigTarget);
		}

		private static int CompareBigStringToByteArray(object masterValue, object targetValue)
		{
			BigString bigMaster = (BigString)masterValue;
			byte[] byteArrayTarget = (byte[])targetValue;
			return bigMaster.Compare(Encoding.Unicode, byteArrayTarget);
		}

		/// <summary>
		/// The nvarchar master is compared, as UTF-16, with the spatial value on the target side.
		/// </summary>
		private static int CompareBigStringToSpatial(object masterValue, object targetValue)
		{
			BigString bigMaster = (BigString)masterValue;
			SpatialCLRType sqlTypeSpatial = (SpatialCLRType)targetValue;
			return bigMaster.Compare(Encoding.Unicode, sqlTypeSpatial);
		}

		/// <summary>
		/// The false argument asks for a case-sensitive comparison. The ignoring-case sibling
		/// passes true.
		/// </summary>
		private static int CompareBigStringToString(object masterValue, object targetValue)
		{
			BigString bigMaster = (BigString)masterValue;
			string stringTarget = (string)targetValue;
			return bigMaster.Compare(stringTarget, false);
		}

		private static int CompareBigStringToStringIgnoringCase(object masterValue, object targetValue)
		{
			BigString bigMaster = (BigString)masterValue;
			string stringTarget = (string)targetValue;
			return bigMaster.Compare(stringTarget, true);
		}

		private static int CompareBigStringToStringIgnoringTrailingSpaces(object masterValue, object targetValue)
		{
			BigString bigMaster = (BigString)masterValue;
			string stringTarget = (string)targetValue;
			return bigMaster.CompareIgnoringTrailingSpaces(stringTarget);
		}

		private static int CompareBigStringToStringIgnoringTrailingSpacesAndCase(object masterValue, object targetValue)
		{
			BigString bigMaster = (BigString)masterValue;
			string stringTarget = (string)targetValue;
			return bigMaster.CompareIgnoringTrailingSpacesAndCase(stringTarget);
		}

		/// <summary>
		/// Image and varbinary blobs are compared through BigBinaryData.Compare.
		/// </summary>
		private static int CompareBlobs(object masterValue, object targetValue)
		{
			BigBinaryData bigMaster = (BigBinaryData)masterValue;
			BigBinaryData bigTarget = (BigBinaryData)targetValue;
			return bigMaster.Compare(bigTarget);
		}

		private static int CompareBlobToBigASCIIString(object masterValue, object targetValue)
		{
			BigBinaryData bigMaster = (BigBinaryData)masterValue;
			BigString bigTarget = (BigString)targetValue;
			// The comparison runs from the string side and is negated, so master stays the left
			// operand.
			return -bigTarget.Compare(Encoding.ASCII, bigMaster);
		}

		private static int CompareBlobToBigString(object masterValue, object targetValue)
		{
			BigBinaryData bigMaster = (BigBinaryData)masterValue;
			BigString bigTarget = (BigString)targetValue;
			return -bigTarget.Compare(Encoding.Unicode, bigMaster);
		}

		private static int CompareBlobToByteArray(object masterValue, object targetValue)
		{
			BigBinaryData bigMaster = (BigBinaryData)masterValue;
			byte[] byteArrayTarget = (byte[])targetValue;
			return bigMaster.Compare(byteArrayTarget);
		}

		private static int CompareBlobToDouble(object masterValue, object targetValue)
		{
			BigBinaryData bigMaster = (BigBinaryData)masterValue;
			// BitConverter writes the double in machine byte order. The blob matches only if it
			// stores the same eight bytes.
			byte[] bytes = BitConverter.GetBytes((double)targetValue);
			return bigMaster.Compare(bytes);
		}

		private static int CompareBlobToFloat(object masterValue, object targetValue)
		{
			BigBinaryData bigMaster = (BigBinaryData)masterValue;
			// Compares the blob with the four bytes that BitConverter writes for the float.
			byte[] bytes = BitConverter.GetBytes((float)targetValue);
			return bigMaster.Compare(bytes);
		}

		private static int CompareByteArrayToBigASCIIString(object masterValue, object targetValue)
		{
			byte[] byteArrayMaster = (byte[])masterValue;
			BigString bigTarget = (BigString)targetValue;
			return -bigTarget.Compare(Encoding.ASCII, byteArrayMaster);
		}

		private static int CompareByteArrayToBigString(object masterValue, object targetValue)
		{
			byte[] byteArrayMaster = (byte[])masterValue;
			BigString bigTarget = (BigString)targetValue;
			return -bigTarget.Compare(Encoding.Unicode, byteArrayMaster);
		}

		private static int CompareByteArrayToBlob(object masterValue, object targetValue)
		{
			byte[] byteArrayMaster = (byte[])masterValue;
			BigBinaryData bigTarget = (BigBinaryData)targetValue;
			// The blob compares itself against the byte array and the result is negated to stay
			// master-relative.
			return -bigTarget.Compare(byteArrayMaster);
		}

		private static int CompareByteArrayToByteArray(object masterValue, object targetValue)
		{
			// Fixed binary and timestamp arrays are compared with SqlHelper.BytesArraysBinCompare.
			return SqlHelper.BytesArraysBinCompare((byte[])masterValue, (byte[])targetValue);
		}

		private static int CompareByteArrayToDouble(object masterValue, object targetValue)
		{
			// The flag pair (true, false) goes with the byte array in the first position.
			// CompareDoubleToByteArray passes (false, true) with the roles reversed.
			return SqlHelper.BytesArraysBinCompare2((byte[])masterValue, BitConverter.GetBytes((double)targetValue), true, false);
		}

		private static int CompareByteArrayToFloat(object masterValue, object targetValue)
		{
			return SqlHelper.BytesArraysBinCompare2((byte[])masterValue, BitConverter.GetBytes((float)targetValue), true, false);
		}

		private static int CompareDoubleToBlob(object masterValue, object targetValue)
		{
			byte[] bytes = BitConverter.GetBytes((double)masterValue);
			BigBinaryData bigTarget = (BigBinaryData)targetValue;
			return -bigTarget.Compare(bytes);
		}

		private static int CompareDoubleToByteArray(object masterValue, object targetValue)
		{
			return SqlHelper.BytesArraysBinCompare2(BitConverter.GetBytes((double)masterValue), (byte[])targetValue, false, true);
		}

		private static int CompareFloatToBlob(object masterValue, object targetValue)
		{
			byte[] bytes = BitConverter.GetBytes((float)masterValue);
			BigBinaryData bigTarget = (BigBinaryData)targetValue;
			return -bigTarget.Compare(bytes);
		}

		private static int CompareFloatToByteArray(object masterValue, object targetValue)
		{
			return SqlHelper.BytesArraysBinCompare2(BitConverter.GetBytes((float)masterValue), (byte[])targetValue, false, true);
		}

		private static int CompareGuidToBigString(object masterValue, object targetValue)
		{
			// The master GUID is turned into invariant text, then compared through the target
			// BigString with case sensitivity, and the result is negated.
			string stringTarget = Convert.ToString(masterValue, CultureInfo.InvariantCulture);
			BigString bigTarget = (BigString)targetValue;
			return -bigTarget.Compare(stringTarget, false);
		}

		/// <summary>
		/// Accepts a Guid or its string form. A string is parsed with new Guid(string), and its
		/// ToByteArray bytes are compared with the target blob.
		/// </summary>
		private static int CompareGuidToBlob(object masterValue, object targetValue)
		{
			Guid guid;
			if (masterValue is Guid)
			{
				guid = (Guid)masterValue;
			}
			else
			{
				guid = new Guid((string)masterValue);
			}
			BigBinaryData bigTarget = (BigBinaryData)targetValue;
			return -bigTarget.Compare(guid.ToByteArray());
		}

		/// <summary>
		/// The target BigString compares itself with the master text, case-sensitively, and the
		/// result is negated.
		/// </summary>
		private static int CompareStringToBigString(object masterValue, object targetValue)
		{
			string stringMaster = (string)masterValue;
			BigString bigTarget = (BigString)targetValue;
			return -bigTarget.Compare(stringMaster, false);
		}

		private static int CompareStringToBigStringIgnoringCase(object masterValue, object targetValue)
		{
			string stringMaster = (string)masterValue;
			BigString bigTarget = (BigString)targetValue;
			return -bigTarget.Compare(stringMaster, true);
		}

		private static int CompareStringToBigStringIgnoringTrailingSpaces(object masterValue, object targetValue)
		{
			string stringMaster = (string)masterValue;
			BigString bigTarget = (BigString)targetValue;
			return -bigTarget.CompareIgnoringTrailingSpaces(stringMaster);
		}

		private static int CompareStringToBigStringIgnoringTrailingSpacesAndCase(object masterValue, object targetValue)
		{
			string stringMaster = (string)masterValue;
			BigString bigTarget = (BigString)targetValue;
			return -bigTarget.CompareIgnoringTrailingSpacesAndCase(stringMaster);
		}

		/// <summary>
		/// Sets up chunked scripting for long binary values. Key columns, and values no longer than
		/// the 8000-unit block, are returned whole. Example: a 20000-unit value returns block
		/// 0–8000 and leaves the cursor at 8000 of 20000. The parameterless FormatBigValue then
		/// yields 8000–16000 and 16000–20000.
		/// </summary>
		private string FormatBigBinaryValue(object obj)
		{
			if (obj is DBNull || obj == null)
			{
				return "NULL";
			}
			bigValueFormatter = (IBigValueFormatter)obj;

            if (!catalog.IsInComparisonKey && bigValueFormatter.Length > BinaryBlockSize)
			{
				bigValueBlockSize = BinaryBlockSize;
				bigValueLength = bigValueFormatter.Length;
				bigValuePosition = bigValueBlockSize;
				OnScriptSplittedData = new ScriptSplittedData(this.FormatBigValue);
				return bigValueFormatter.GetFormattedValue(0, bigValueBlockSize);
			}
			return bigValueFormatter.GetFormattedValue(0, bigValueFormatter.Length);
		}

		private string FormatBigStringValue(object obj)
		{
			if (obj is DBNull || obj == null)
			{
				return "NULL";
			}
			bigValueFormatter = (IBigValueFormatter)obj;

            // The split threshold is the destination column's Precision, but blocks are always
            // 4000 units. Example: Precision 8000 and a length of 9000 give chunks of 4000, 4000
            // and 1000.
            if (!catalog.IsInComparisonKey && bigValueFormatter.Length > ((SqlColumn)catalog.DestinationColumn).Precision)
            {
				bigValueBlockSize = CharBlockSize;
				bigValueLength = bigValueFormatter.Length;
				bigValuePosition = bigValueBlockSize;
				OnScriptSplittedData = new ScriptSplittedData(this.FormatBigValue);
				return bigValueFormatter.GetFormattedValue(0, bigValueBlockSize);
			}
			return bigValueFormatter.GetFormattedValue(0, bigValueFormatter.Length);
		}

		/// <summary>
		/// The whole-value formatter, used as the key formatter for big types. It is static and
		/// leaves the chunk cursor untouched.
		/// </summary>
		private static string FormatBigValue(object obj)
		{
			if (obj is DBNull || obj == null)
			{
				return "NULL";
			}
            IBigValueFormatter bigValueFormatter = (IBigValueFormatter)obj;
            return bigValueFormatter.GetFormattedValue(0, bigValueFormatter.Length);
		}

		/// <summary>
		/// Returns the next chunk and advances the cursor. The last chunk is shortened to the
		/// remainder. Example: length 20000, position 16000 and block 8000 give a chunk of 4000,
		/// after which position is 20000.
		/// </summary>
		private string FormatBigValue()
		{
			int chunkLength;
			if (bigValueLength - bigValuePosition >= bigValueBlockSize)
			{
				chunkLength = bigValueBlockSize;
			}
			else
			{
				chunkLength = bigValueLength - bigValuePosition;
			}
			string result = bigValueFormatter.GetFormattedValue(bigValuePosition, chunkLength);
			bigValuePosition += chunkLength;
			return result;
		}

		/// <summary>
		/// Anything that is not a CLR wrapper, DBNull included, scripts as NULL. A wrapper with
		/// text is quoted; otherwise its DisplayData is written as is.
		/// </summary>
		private static string FormatClr(object obj)
		{
			CLR sqlTypeClr = obj as CLR;
			if (sqlTypeClr == null)
			{
				return "NULL";
			}
			if (sqlTypeClr.HasText)
			{
				return SqlHelper.SqlQuoted(sqlTypeClr.Text);
			}
			return sqlTypeClr.DisplayData;
		}

		/// <summary>
		/// Finds the opposite column by reference comparison with catalog.SourceColumn. When that
		/// column is binary or varbinary, customFloatFormat gets the column's precision and the
		/// literal is wrapped, so the bytes come from a float of that size. The doubled braces
		/// leave a literal {0} placeholder.
		/// </summary>
		private OnColumnForScriptDelegate GetFloatFormatForScript(ISqlColumn column)
		{
			ISqlColumn sqlColumn;
			if (column == catalog.SourceColumn)
			{
				sqlColumn = catalog.DestinationColumn as ISqlColumn;
			}
			else
			{
				sqlColumn = catalog.SourceColumn as ISqlColumn;
			}
			switch (sqlColumn.NativeTypeId)
			{
				case NativeTypeId.Varbinary:
				case NativeTypeId.Binary:
					customFloatFormat = string.Format(CultureInfo.InvariantCulture, "CONVERT(float({0}), {{0}})", column.Precision);
					return new OnColumnForScriptDelegate(FormatDoubleForBinaryColumn);
			}
			return new OnColumnForScriptDelegate(FormatDouble);
		}

		/// <summary>
		/// Same as GetFloatFormatForScript for real columns. The wrapper is a fixed CONVERT(real,
		/// …), with no precision.
		/// </summary>
		private OnColumnForScriptDelegate GetRealFormatForScript(ISqlColumn column)
		{
			ISqlColumn sqlColumn;
			if (column == catalog.SourceColumn)
			{
				sqlColumn = catalog.DestinationColumn as ISqlColumn;
			}
			else
			{
				sqlColumn = catalog.SourceColumn as ISqlColumn;
			}
			switch (sqlColumn.NativeTypeId)
			{
				case NativeTypeId.Varbinary:
				case NativeTypeId.Binary:
					customFloatFormat = string.Format(CultureInfo.InvariantCulture, "CONVERT(real, {{0}})");
					return new OnColumnForScriptDelegate(FormatFloatForBinaryColumn);
			}
			return new OnColumnForScriptDelegate(FormatFloat);
		}

		/// <summary>
		/// Block size for splitting binary values, equal to the largest fixed varbinary length.
		/// </summary>
		private const int BinaryBlockSize = 8000;

		/// <summary>
		/// Block size for splitting text values, equal to the largest fixed nvarchar length in
		/// characters.
		/// </summary>
		private const int CharBlockSize = 4000;
			
		private readonly OnColumnForScriptDelegate masterColumnForScriptFormatter;

		private readonly OnColumnForScriptDelegate masterKeyColumnForScriptFormatter;

		private readonly OnColumnCompareDelegate masterToTargetColumnComparer;

		private readonly bool masterUsesWriteText;

		private readonly OnColumnForScriptDelegate targetColumnForScriptFormatter;

		private readonly OnColumnForScriptDelegate targetKeyColumnForScriptFormatter;

		private readonly OnColumnCompareDelegate targetToMasterColumnComparer;

		private readonly bool targetUsesWriteText;

		/// <summary>
		/// Current chunk size. Set by the big-value formatters and cleared by Reset.
		/// </summary>
		private int bigValueBlockSize;

		/// <summary>
		/// The value currently being split. The parameterless FormatBigValue reads its chunks from
		/// here.
		/// </summary>
		private IBigValueFormatter bigValueFormatter;

		private int bigValueLength;

		/// <summary>
		/// Start of the next chunk. HasSplittedDataToScript compares it with bigValueLength.
		/// </summary>
		private int bigValuePosition;

		/// <summary>
		/// A composite format holding a literal {0}, written by GetFloatFormatForScript or
		/// GetRealFormatForScript. FormatDoubleForBinaryColumn and FormatFloatForBinaryColumn read
		/// it.
		/// </summary>
		private string customFloatFormat;

		/// <summary>
		/// Copied from the options by CacheOptions. It is used only to choose the fast-path
		/// delegate.
		/// </summary>
		private string dateTimeFormat = string.Empty;

		/// <summary>
		/// The configured format with fff widened to fffffff, used for datetimes that have
		/// sub-millisecond ticks.
		/// </summary>
		private string dateTimeFormatEx = string.Empty;

		private readonly bool isMasterToTargetColumnCompatible;

		private readonly bool isTargetToMasterColumnCompatible;

		private string masterColumnForSetFormat = string.Empty;

		private string masterColumnForWhereFormat = string.Empty;

		/// <summary>
		/// Set by CacheOptions for three exact formats and null otherwise. When it is null,
		/// FormatDateTime uses DateTime.ToString.
		/// </summary>
		private FormatDateTimeSpecific onFormatDateTimeSpecific;

		private string targetColumnForSetFormat = string.Empty;

		private string targetColumnForWhereFormat = string.Empty;

		/// <summary>
		/// Gives access to both column definitions, the source and destination views, and the
		/// comparison-key flag that turns off splitting and write-text.
		/// </summary>
		protected readonly CatalogDataColumn catalog;

		/// <summary>
		/// Supplies Master2Target, which the Destination* and Source* properties read on every
		/// access, and the options read during construction and by CacheOptions.
		/// </summary>
		protected readonly ICoreProject project;
	}
}
