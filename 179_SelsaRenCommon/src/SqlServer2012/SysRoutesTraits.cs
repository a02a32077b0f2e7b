using System;
using Microsoft.SqlServer.Server;
using System.Data.SqlTypes;

namespace SelsaRen.Common.SqlServer2012
{
    /// <summary>
    /// Structure with names for [sys].[routes] object
    /// </summary>
    public static class SysRoutesTraits
    {
        /// <summary>
        /// The bracketed form must stay equal to "[" + SCHEMA + "].[" + NAME + "]", so that code
        /// using either spelling finds the same view.
        /// </summary>
        public const string FULL_NAME = "[sys].[routes]";
        /// <summary>
        /// System catalog objects carry negative object ids. A public const is copied into each
        /// calling assembly when it is compiled, so if this value changes, callers must be rebuilt.
        /// </summary>
        public const Int32 ID = (Int32)(-461);
        public const String SCHEMA = "sys";
        public const String NAME = "routes";
        /// <summary>
        /// "V" is the view type code used in sys.objects. It must agree with the four flags below,
        /// which are all false for a view.
        /// </summary>
        public const String TYPE = "V";
        public const Boolean IS_SYSTEM_TABLE = false;
        public const Boolean IS_TABLE = false;
        public const Boolean IS_FAKE_TABLE = false;
        /// <summary>
        /// Column ids below are 1-based and contiguous, from 1 to 8, matching column_id in
        /// sys.columns. If the columns are selected in that order, the reader ordinal is id - 1, so
        /// route_id is ordinal 1.
        /// </summary>
        public const Boolean IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Column ID for name column of [sys].[routes]
        /// </summary>
        public const Int32 NAME_COLUMN_ID = 1;

        /// <summary>
        /// Column ID for route_id column of [sys].[routes]
        /// </summary>
        public const Int32 ROUTE_ID_COLUMN_ID = 2;

        /// <summary>
        /// Column ID for principal_id column of [sys].[routes]
        /// </summary>
        public const Int32 PRINCIPAL_ID_COLUMN_ID = 3;

        /// <summary>
        /// Column ID for remote_service_name column of [sys].[routes]
        /// </summary>
        public const Int32 REMOTE_SERVICE_NAME_COLUMN_ID = 4;

        /// <summary>
        /// Column ID for broker_instance column of [sys].[routes]
        /// </summary>
        public const Int32 BROKER_INSTANCE_COLUMN_ID = 5;

        /// <summary>
        /// Column ID for lifetime column of [sys].[routes]
        /// </summary>
        public const Int32 LIFETIME_COLUMN_ID = 6;

        /// <summary>
        /// Column ID for address column of [sys].[routes]
        /// </summary>
        public const Int32 ADDRESS_COLUMN_ID = 7;

        /// <summary>
        /// Column ID for mirror_address column of [sys].[routes]
        /// </summary>
        public const Int32 MIRROR_ADDRESS_COLUMN_ID = 8;
    }
}
