/*
 * Holds constants for [sys].[fn_helpdatatypemap], type code TF: its names, an Int32 ID, four false
 * flags, and ordinals 1 to 22 for its result columns, each one above the last.
 */
using System;

namespace SelsaRen.Common.SqlServer2016
{
  public static class SysFnHelpdatatypemapTraits
  {
    public const string FULL_NAME = "[sys].[fn_helpdatatypemap]";
    public const Int32 ID = -705212384;
    public const string SCHEMA = "sys";
    public const string NAME = "fn_helpdatatypemap";
    public const string TYPE = @"TF";
    public const Boolean IS_SYSTEM_TABLE = false;
    public const Boolean IS_TABLE = false;
    public const Boolean IS_FAKE_TABLE = false;
    public const Boolean IS_TABLE_FUNCTION = false;
    public const Int32 MAPPING_ID_COLUMN_ID = 1;
    /// <summary>
    /// The source fields take 2 to 12 and the destination fields 13 to 20. The source side has min
    /// and max pairs for length, precision and scale at 5 to 10, while the destination side has one
    /// value for each at 16 to 18.
    /// </summary>
    public const Int32 SOURCE_DBMS_COLUMN_ID = 2;
    public const Int32 SOURCE_VERSION_COLUMN_ID = 3;
    public const Int32 SOURCE_TYPE_COLUMN_ID = 4;
    public const Int32 SOURCE_LENGTH_MIN_COLUMN_ID = 5;
    public const Int32 SOURCE_LENGTH_MAX_COLUMN_ID = 6;
    public const Int32 SOURCE_PRECISION_MIN_COLUMN_ID = 7;
    public const Int32 SOURCE_PRECISION_MAX_COLUMN_ID = 8;
    public const Int32 SOURCE_SCALE_MIN_COLUMN_ID = 9;
    public const Int32 SOURCE_SCALE_MAX_COLUMN_ID = 10;
    public const Int32 SOURCE_NULLABLE_COLUMN_ID = 11;
    public const Int32 SOURCE_CREATEPARAMS_COLUMN_ID = 12;
    public const Int32 DESTINATION_DBMS_COLUMN_ID = 13;
    public const Int32 DESTINATION_VERSION_COLUMN_ID = 14;
    public const Int32 DESTINATION_TYPE_COLUMN_ID = 15;
    public const Int32 DESTINATION_LENGTH_COLUMN_ID = 16;
    public const Int32 DESTINATION_PRECISION_COLUMN_ID = 17;
    public const Int32 DESTINATION_SCALE_COLUMN_ID = 18;
    public const Int32 DESTINATION_NULLABLE_COLUMN_ID = 19;
    public const Int32 DESTINATION_CREATEPARAMS_COLUMN_ID = 20;
    public const Int32 DATALOSS_COLUMN_ID = 21;
    /// <summary>
    /// IS_DEFAULT 22 is the highest ordinal, so the class lists 22 columns, and MAPPING_ID 1 is the
    /// only one before the source group; a zero-based position is the ordinal minus one.
    /// </summary>
    public const Int32 IS_DEFAULT_COLUMN_ID = 22;
  }
}
