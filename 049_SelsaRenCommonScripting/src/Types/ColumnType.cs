/*
 * Lists kinds of column values, each a distinct single bit with NULL as 0, so kinds can be
 * combined or tested as a bit mask.
 */
namespace SelsaRen.Common.Scripting.Types
{
	public enum ColumnType
	{
		NULL = 0x00000000,
		ByteColumn = 0x00000001,
		ShortColumn = 0x00000002,
		IntColumn = 0x00000004,
		LongColumn = 0x00000008,
		DecimalColumn = 0x00000010,
		FloatColumn = 0x00000020,
		DoubleColumn = 0x00000040,
		StringColumn = 0x00000080,
		BoolColumn = 0x00000100,
		DateTimeColumn = 0x00000200,
		VariantColumn = 0x00000400,
		CharColumn = 0x00000800,
		BytesColumn = 0x00001000,
		GuidColumn = 0x00002000
	}
}
