#pragma warning disable 1591

namespace SelsaRen.Common.SqlServer2016
{

    /// <summary>
    /// Holds the metadata for [sys].[sysmatrixbricks], laid out the same way as every other class
    /// in this namespace. Its seventeen column ordinals run from 1 to 17 with no gaps, so
    /// INCARNATION_ID_COLUMN_ID also equals the column count, and a loop from 1 to that value
    /// visits each column once.
    /// </summary>
    public static class SysSysmatrixbricksTraits
    {
        /// <summary>
        /// FULL_NAME has to stay equal to "[" + SCHEMA + "].[" + NAME + "]". Here "sys" and
        /// "sysmatrixbricks" give exactly this string, but nothing in the code ties the three
        /// constants together, so a rename must touch all three by hand.
        /// </summary>
        public const System.String FULL_NAME = "[sys].[sysmatrixbricks]";
        /// <summary>
        /// Positive, as in every class whose TYPE is "S"; the classes whose TYPE is "V" use
        /// negative IDs, so checking the sign and checking TYPE give the same answer for every
        /// class here.
        /// </summary>
        public const System.Int32 ID = 70;
        public const System.String SCHEMA = "sys";
        public const System.String NAME = "sysmatrixbricks";
        /// <summary>
        /// Follows the style of the sys.objects type code, where "S" marks a system base table. The
        /// four flags below are true whenever TYPE is "S" and false whenever it is "V", so all five
        /// constants must change together if an object is reclassified.
        /// </summary>
        public const System.String TYPE = "S";
        public const System.Boolean IS_SYSTEM_TABLE = true;
        public const System.Boolean IS_TABLE = true;
        public const System.Boolean IS_FAKE_TABLE = true;
        public const System.Boolean IS_TABLE_FUNCTION = true;
        /// <summary>
        /// Column ordinals are 1-based. A consumer that indexes a zero-based row or array must
        /// subtract one, so BRICK_ID_COLUMN_ID 1 maps to position 0 and HOST_NAME_COLUMN_ID 11 maps
        /// to position 10.
        /// </summary>
        public const System.Int32 BRICK_ID_COLUMN_ID = 1;
        public const System.Int32 BRICK_GUID_COLUMN_ID = 2;
        public const System.Int32 BRICK_STATE_COLUMN_ID = 3;
        public const System.Int32 BRICK_CONFIG_STATE_COLUMN_ID = 4;
        /// <summary>
        /// GENERATION_ID_COLUMN_ID is 5 here but 6 in SysSysmatrixmanagersTraits. Column constants
        /// with the same name therefore differ from class to class, so always qualify them with the
        /// owning class.
        /// </summary>
        public const System.Int32 GENERATION_ID_COLUMN_ID = 5;
        public const System.Int32 CREATION_TIME_COLUMN_ID = 6;
        public const System.Int32 REMOVAL_TIME_COLUMN_ID = 7;
        public const System.Int32 STARTUP_TIME_COLUMN_ID = 8;
        public const System.Int32 SHUTDOWN_TIME_COLUMN_ID = 9;
        public const System.Int32 PORT_NO_COLUMN_ID = 10;
        public const System.Int32 HOST_NAME_COLUMN_ID = 11;
        public const System.Int32 INSTANCE_NAME_COLUMN_ID = 12;
        public const System.Int32 SERVICE_NAME_COLUMN_ID = 13;
        public const System.Int32 CLOSED_AGE_COLUMN_ID = 14;
        public const System.Int32 PERSISTED_AGE_COLUMN_ID = 15;
        public const System.Int32 OFFLINE_AGE_COLUMN_ID = 16;
        public const System.Int32 INCARNATION_ID_COLUMN_ID = 17;
    }


    /// <summary>
    /// Metadata for [sys].[sysmatrixconfig], a type "S" object with four contiguous columns.
    /// Inserting a column anywhere before ordinal 4 would shift PARAM_STR_VALUE_COLUMN_ID, and
    /// because the values are inlined, callers would keep the old numbers until they are
    /// recompiled.
    /// </summary>
    public static class SysSysmatrixconfigTraits
    {
        public const System.String FULL_NAME = "[sys].[sysmatrixconfig]";
        public const System.Int32 ID = 61;
        public const System.String SCHEMA = "sys";
        public const System.String NAME = "sysmatrixconfig";
        public const System.String TYPE = "S";
        public const System.Boolean IS_SYSTEM_TABLE = true;
        public const System.Boolean IS_TABLE = true;
        public const System.Boolean IS_FAKE_TABLE = true;
        public const System.Boolean IS_TABLE_FUNCTION = true;
        public const System.Int32 PARAM_ID_COLUMN_ID = 1;
        public const System.Int32 PARAM_TYPE_COLUMN_ID = 2;
        /// <summary>
        /// The integer and string value columns sit side by side at 3 and 4, so positional code
        /// that reads one of them usually has the other's ordinal one step away.
        /// </summary>
        public const System.Int32 PARAM_INT_VALUE_COLUMN_ID = 3;
        public const System.Int32 PARAM_STR_VALUE_COLUMN_ID = 4;
    }


    /// <summary>
    /// Metadata for [sys].[sysmatrixmanagers], with six columns. It shares BRICK_ID_COLUMN_ID at
    /// ordinal 1 with SysSysmatrixbricksTraits, so the first column lines up across the two, but
    /// their later ordinals do not.
    /// </summary>
    public static class SysSysmatrixmanagersTraits
    {
        public const System.String FULL_NAME = "[sys].[sysmatrixmanagers]";
        public const System.Int32 ID = 77;
        public const System.String SCHEMA = "sys";
        public const System.String NAME = "sysmatrixmanagers";
        public const System.String TYPE = "S";
        public const System.Boolean IS_SYSTEM_TABLE = true;
        public const System.Boolean IS_TABLE = true;
        public const System.Boolean IS_FAKE_TABLE = true;
        public const System.Boolean IS_TABLE_FUNCTION = true;
        public const System.Int32 BRICK_ID_COLUMN_ID = 1;
        public const System.Int32 MANAGER_ID_COLUMN_ID = 2;
        public const System.Int32 MANAGER_ROLE_COLUMN_ID = 3;
        /// <summary>
        /// Minor version is at ordinal 4 and major at 5, the reverse of the usual major-then-minor
        /// reading order, so positional code must not assume that major comes first.
        /// </summary>
        public const System.Int32 MINOR_VERSION_COLUMN_ID = 4;
        public const System.Int32 MAJOR_VERSION_COLUMN_ID = 5;
        public const System.Int32 GENERATION_ID_COLUMN_ID = 6;
    }


    /// <summary>
    /// Metadata for the view [sys].[sysmembers], with only two columns. As a type "V" object it
    /// pairs a negative ID with four false flags.
    /// </summary>
    public static class SysSysmembersTraits
    {
        public const System.String FULL_NAME = "[sys].[sysmembers]";
        /// <summary>
        /// Negative, matching TYPE "V"; code that tests ID &lt; 0 and code that tests TYPE == "V"
        /// agree on this class and on every other class here.
        /// </summary>
        public const System.Int32 ID = -141;
        public const System.String SCHEMA = "sys";
        public const System.String NAME = "sysmembers";
        public const System.String TYPE = "V";
        public const System.Boolean IS_SYSTEM_TABLE = false;
        public const System.Boolean IS_TABLE = false;
        public const System.Boolean IS_FAKE_TABLE = false;
        public const System.Boolean IS_TABLE_FUNCTION = false;
        /// <summary>
        /// MEMBERUID_COLUMN_ID 1 and GROUPUID_COLUMN_ID 2 are the only ordinals, so any ordinal
        /// above 2 is outside this object's column range.
        /// </summary>
        public const System.Int32 MEMBERUID_COLUMN_ID = 1;
        public const System.Int32 GROUPUID_COLUMN_ID = 2;
    }


    /// <summary>
    /// Metadata for the view [sys].[sysmessages], with five contiguous columns. ERROR_COLUMN_ID
    /// opens the row at 1 and MSGLANGID_COLUMN_ID closes it at 5, which gives the column count.
    /// </summary>
    public static class SysSysmessagesTraits
    {
        public const System.String FULL_NAME = "[sys].[sysmessages]";
        public const System.Int32 ID = -206;
        public const System.String SCHEMA = "sys";
        public const System.String NAME = "sysmessages";
        public const System.String TYPE = "V";
        public const System.Boolean IS_SYSTEM_TABLE = false;
        public const System.Boolean IS_TABLE = false;
        public const System.Boolean IS_FAKE_TABLE = false;
        public const System.Boolean IS_TABLE_FUNCTION = false;
        public const System.Int32 ERROR_COLUMN_ID = 1;
        public const System.Int32 SEVERITY_COLUMN_ID = 2;
        public const System.Int32 DLEVEL_COLUMN_ID = 3;
        public const System.Int32 DESCRIPTION_COLUMN_ID = 4;
        public const System.Int32 MSGLANGID_COLUMN_ID = 5;
    }


    /// <summary>
    /// Metadata for [sys].[sysmultiobjrefs], with six columns. DEPID, DEPSUBID, INDEPID and
    /// INDEPSUBID sit at ordinals 2 through 5, the same as in SysSysmultiobjvaluesTraits. The first
    /// and last columns differ: CLASS at 1 and STATUS at 6 here, against VALCLASS at 1 and VALNUM
    /// at 6 there.
    /// </summary>
    public static class SysSysmultiobjrefsTraits
    {
        public const System.String FULL_NAME = "[sys].[sysmultiobjrefs]";
        public const System.Int32 ID = 75;
        public const System.String SCHEMA = "sys";
        public const System.String NAME = "sysmultiobjrefs";
        public const System.String TYPE = "S";
        public const System.Boolean IS_SYSTEM_TABLE = true;
        public const System.Boolean IS_TABLE = true;
        public const System.Boolean IS_FAKE_TABLE = true;
        public const System.Boolean IS_TABLE_FUNCTION = true;
        public const System.Int32 CLASS_COLUMN_ID = 1;
        public const System.Int32 DEPID_COLUMN_ID = 2;
        public const System.Int32 DEPSUBID_COLUMN_ID = 3;
        public const System.Int32 INDEPID_COLUMN_ID = 4;
        public const System.Int32 INDEPSUBID_COLUMN_ID = 5;
        public const System.Int32 STATUS_COLUMN_ID = 6;
    }


    /// <summary>
    /// Metadata for [sys].[sysmultiobjvalues], with eight columns. Compared with
    /// SysSysobjvaluesTraits, its two id columns become four dependency columns, which pushes
    /// VALNUM from 4 to 6, VALUE from 5 to 7 and IMAGEVAL from 6 to 8. Copying a column constant
    /// between the two classes is therefore off by two.
    /// </summary>
    public static class SysSysmultiobjvaluesTraits
    {
        public const System.String FULL_NAME = "[sys].[sysmultiobjvalues]";
        public const System.Int32 ID = 40;
        public const System.String SCHEMA = "sys";
        public const System.String NAME = "sysmultiobjvalues";
        public const System.String TYPE = "S";
        public const System.Boolean IS_SYSTEM_TABLE = true;
        public const System.Boolean IS_TABLE = true;
        public const System.Boolean IS_FAKE_TABLE = true;
        public const System.Boolean IS_TABLE_FUNCTION = true;
        public const System.Int32 VALCLASS_COLUMN_ID = 1;
        public const System.Int32 DEPID_COLUMN_ID = 2;
        public const System.Int32 DEPSUBID_COLUMN_ID = 3;
        public const System.Int32 INDEPID_COLUMN_ID = 4;
        public const System.Int32 INDEPSUBID_COLUMN_ID = 5;
        public const System.Int32 VALNUM_COLUMN_ID = 6;
        public const System.Int32 VALUE_COLUMN_ID = 7;
        /// <summary>
        /// IMAGEVAL_COLUMN_ID is the last ordinal, so 8 is also the column count for this object.
        /// </summary>
        public const System.Int32 IMAGEVAL_COLUMN_ID = 8;
    }


    /// <summary>
    /// Metadata for [sys].[sysnsobjs], with eight columns. ID_COLUMN_ID and NAME_COLUMN_ID appear
    /// in several classes at different positions: 2 and 3 here, 1 and 2 in SysSysownersTraits, and
    /// 2 and 1 in SysSysobjectsTraits.
    /// </summary>
    public static class SysSysnsobjsTraits
    {
        public const System.String FULL_NAME = "[sys].[sysnsobjs]";
        public const System.Int32 ID = 44;
        public const System.String SCHEMA = "sys";
        public const System.String NAME = "sysnsobjs";
        public const System.String TYPE = "S";
        public const System.Boolean IS_SYSTEM_TABLE = true;
        public const System.Boolean IS_TABLE = true;
        public const System.Boolean IS_FAKE_TABLE = true;
        public const System.Boolean IS_TABLE_FUNCTION = true;
        public const System.Int32 CLASS_COLUMN_ID = 1;
        /// <summary>
        /// ID_COLUMN_ID is separate from the class-level ID constant. ID (44) identifies the object
        /// itself, while ID_COLUMN_ID (2) is the position of one of its columns, so mixing the two
        /// up yields an out-of-range or wrong column.
        /// </summary>
        public const System.Int32 ID_COLUMN_ID = 2;
        public const System.Int32 NAME_COLUMN_ID = 3;
        public const System.Int32 NSID_COLUMN_ID = 4;
        public const System.Int32 STATUS_COLUMN_ID = 5;
        public const System.Int32 INTPROP_COLUMN_ID = 6;
        public const System.Int32 CREATED_COLUMN_ID = 7;
        public const System.Int32 MODIFIED_COLUMN_ID = 8;
    }


    /// <summary>
    /// Metadata for the view [sys].[sysobjects], with 25 contiguous columns from NAME_COLUMN_ID 1
    /// to CACHE_COLUMN_ID 25. Its ordinals put the name before the id, unlike SysSysownersTraits.
    /// </summary>
    public static class SysSysobjectsTraits
    {
        public const System.String FULL_NAME = "[sys].[sysobjects]";
        public const System.Int32 ID = -105;
        public const System.String SCHEMA = "sys";
        public const System.String NAME = "sysobjects";
        public const System.String TYPE = "V";
        public const System.Boolean IS_SYSTEM_TABLE = false;
        public const System.Boolean IS_TABLE = false;
        public const System.Boolean IS_FAKE_TABLE = false;
        public const System.Boolean IS_TABLE_FUNCTION = false;
        public const System.Int32 NAME_COLUMN_ID = 1;
        public const System.Int32 ID_COLUMN_ID = 2;
        /// <summary>
        /// XTYPE_COLUMN_ID at 3 and TYPE_COLUMN_ID at 14 are two separate columns of this object.
        /// </summary>
        public const System.Int32 XTYPE_COLUMN_ID = 3;
        public const System.Int32 UID_COLUMN_ID = 4;
        public const System.Int32 INFO_COLUMN_ID = 5;
        public const System.Int32 STATUS_COLUMN_ID = 6;
        public const System.Int32 BASE_SCHEMA_VER_COLUMN_ID = 7;
        public const System.Int32 REPLINFO_COLUMN_ID = 8;
        public const System.Int32 PARENT_OBJ_COLUMN_ID = 9;
        public const System.Int32 CRDATE_COLUMN_ID = 10;
        public const System.Int32 FTCATID_COLUMN_ID = 11;
        public const System.Int32 SCHEMA_VER_COLUMN_ID = 12;
        public const System.Int32 STATS_SCHEMA_VER_COLUMN_ID = 13;
        /// <summary>
        /// TYPE_COLUMN_ID is a column position, 14, and has no link to the class's own TYPE
        /// constant "V"; one is a data column, the other classifies the object.
        /// </summary>
        public const System.Int32 TYPE_COLUMN_ID = 14;
        public const System.Int32 USERSTAT_COLUMN_ID = 15;
        public const System.Int32 SYSSTAT_COLUMN_ID = 16;
        public const System.Int32 INDEXDEL_COLUMN_ID = 17;
        public const System.Int32 REFDATE_COLUMN_ID = 18;
        public const System.Int32 VERSION_COLUMN_ID = 19;
        /// <summary>
        /// The four trigger columns DELTRIG, INSTRIG, UPDTRIG and SELTRIG occupy consecutive
        /// ordinals 20 to 23, so positional code can read them as one block starting at 20.
        /// </summary>
        public const System.Int32 DELTRIG_COLUMN_ID = 20;
        public const System.Int32 INSTRIG_COLUMN_ID = 21;
        public const System.Int32 UPDTRIG_COLUMN_ID = 22;
        public const System.Int32 SELTRIG_COLUMN_ID = 23;
        public const System.Int32 CATEGORY_COLUMN_ID = 24;
        public const System.Int32 CACHE_COLUMN_ID = 25;
    }


    /// <summary>
    /// Metadata for [sys].[sysobjkeycrypts], with six columns. CLASS and ID sit at 1 and 2, the
    /// same as in SysSysnsobjsTraits and SysSysprivsTraits, but the ordinals after that differ from
    /// class to class.
    /// </summary>
    public static class SysSysobjkeycryptsTraits
    {
        public const System.String FULL_NAME = "[sys].[sysobjkeycrypts]";
        public const System.Int32 ID = 94;
        public const System.String SCHEMA = "sys";
        public const System.String NAME = "sysobjkeycrypts";
        public const System.String TYPE = "S";
        public const System.Boolean IS_SYSTEM_TABLE = true;
        public const System.Boolean IS_TABLE = true;
        public const System.Boolean IS_FAKE_TABLE = true;
        public const System.Boolean IS_TABLE_FUNCTION = true;
        public const System.Int32 CLASS_COLUMN_ID = 1;
        public const System.Int32 ID_COLUMN_ID = 2;
        public const System.Int32 THUMBPRINT_COLUMN_ID = 3;
        /// <summary>
        /// TYPE_COLUMN_ID 4 is a column position here, while TYPE_COLUMN_ID is 14 in
        /// SysSysobjectsTraits and 3 in SysSysownersTraits, so the name alone does not fix the
        /// number.
        /// </summary>
        public const System.Int32 TYPE_COLUMN_ID = 4;
        public const System.Int32 CRYPTO_COLUMN_ID = 5;
        public const System.Int32 STATUS_COLUMN_ID = 6;
    }


    /// <summary>
    /// Metadata for [sys].[sysobjvalues], with six columns. It is the single-id counterpart of
    /// SysSysmultiobjvaluesTraits: OBJID and SUBOBJID at 2 and 3 take the place of four dependency
    /// columns there, so VALNUM, VALUE and IMAGEVAL sit two ordinals lower here.
    /// </summary>
    public static class SysSysobjvaluesTraits
    {
        public const System.String FULL_NAME = "[sys].[sysobjvalues]";
        public const System.Int32 ID = 60;
        public const System.String SCHEMA = "sys";
        public const System.String NAME = "sysobjvalues";
        public const System.String TYPE = "S";
        public const System.Boolean IS_SYSTEM_TABLE = true;
        public const System.Boolean IS_TABLE = true;
        public const System.Boolean IS_FAKE_TABLE = true;
        public const System.Boolean IS_TABLE_FUNCTION = true;
        public const System.Int32 VALCLASS_COLUMN_ID = 1;
        public const System.Int32 OBJID_COLUMN_ID = 2;
        public const System.Int32 SUBOBJID_COLUMN_ID = 3;
        public const System.Int32 VALNUM_COLUMN_ID = 4;
        public const System.Int32 VALUE_COLUMN_ID = 5;
        public const System.Int32 IMAGEVAL_COLUMN_ID = 6;
    }


    /// <summary>
    /// Metadata for the view [sys].[sysoledbusers], with six columns. Its negative ID and false
    /// flags follow the type "V" pattern.
    /// </summary>
    public static class SysSysoledbusersTraits
    {
        public const System.String FULL_NAME = "[sys].[sysoledbusers]";
        public const System.Int32 ID = -207;
        public const System.String SCHEMA = "sys";
        public const System.String NAME = "sysoledbusers";
        public const System.String TYPE = "V";
        public const System.Boolean IS_SYSTEM_TABLE = false;
        public const System.Boolean IS_TABLE = false;
        public const System.Boolean IS_FAKE_TABLE = false;
        public const System.Boolean IS_TABLE_FUNCTION = false;
        public const System.Int32 RMTSRVID_COLUMN_ID = 1;
        public const System.Int32 RMTLOGINAME_COLUMN_ID = 2;
        public const System.Int32 RMTPASSWORD_COLUMN_ID = 3;
        public const System.Int32 LOGINSID_COLUMN_ID = 4;
        public const System.Int32 STATUS_COLUMN_ID = 5;
        /// <summary>
        /// CHANGEDATE_COLUMN_ID is 6 here but 5 in SysSysremoteloginsTraits, another case where one
        /// column name maps to a different ordinal in each class.
        /// </summary>
        public const System.Int32 CHANGEDATE_COLUMN_ID = 6;
    }


    /// <summary>
    /// Metadata for the view [sys].[sysopentapes], the only class here with a single column.
    /// </summary>
    public static class SysSysopentapesTraits
    {
        public const System.String FULL_NAME = "[sys].[sysopentapes]";
        public const System.Int32 ID = -208;
        public const System.String SCHEMA = "sys";
        public const System.String NAME = "sysopentapes";
        public const System.String TYPE = "V";
        public const System.Boolean IS_SYSTEM_TABLE = false;
        public const System.Boolean IS_TABLE = false;
        public const System.Boolean IS_FAKE_TABLE = false;
        public const System.Boolean IS_TABLE_FUNCTION = false;
        /// <summary>
        /// With one column, ordinal 1 is both the first and the last, so any other ordinal is out
        /// of range for this object.
        /// </summary>
        public const System.Int32 OPENTAPE_COLUMN_ID = 1;
    }


    /// <summary>
    /// Metadata for [sys].[sysowners], with ten contiguous columns from ID_COLUMN_ID 1 to
    /// DEFLANGUAGE_COLUMN_ID 10. Here the id comes before the name, the reverse of
    /// SysSysobjectsTraits.
    /// </summary>
    public static class SysSysownersTraits
    {
        public const System.String FULL_NAME = "[sys].[sysowners]";
        public const System.Int32 ID = 27;
        public const System.String SCHEMA = "sys";
        public const System.String NAME = "sysowners";
        public const System.String TYPE = "S";
        public const System.Boolean IS_SYSTEM_TABLE = true;
        public const System.Boolean IS_TABLE = true;
        public const System.Boolean IS_FAKE_TABLE = true;
        public const System.Boolean IS_TABLE_FUNCTION = true;
        /// <summary>
        /// ID_COLUMN_ID 1 is a column position, unrelated to the object ID 27 above.
        /// </summary>
        public const System.Int32 ID_COLUMN_ID = 1;
        public const System.Int32 NAME_COLUMN_ID = 2;
        public const System.Int32 TYPE_COLUMN_ID = 3;
        public const System.Int32 SID_COLUMN_ID = 4;
        public const System.Int32 PASSWORD_COLUMN_ID = 5;
        public const System.Int32 DFLTSCH_COLUMN_ID = 6;
        public const System.Int32 STATUS_COLUMN_ID = 7;
        public const System.Int32 CREATED_COLUMN_ID = 8;
        public const System.Int32 MODIFIED_COLUMN_ID = 9;
        public const System.Int32 DEFLANGUAGE_COLUMN_ID = 10;
    }


    /// <summary>
    /// Metadata for the view [sys].[sysperfinfo], with five columns. INSTANCE_NAME_COLUMN_ID is 3
    /// here but 12 in SysSysmatrixbricksTraits, so each use must name its class.
    /// </summary>
    public static class SysSysperfinfoTraits
    {
        public const System.String FULL_NAME = "[sys].[sysperfinfo]";
        public const System.Int32 ID = -209;
        public const System.String SCHEMA = "sys";
        public const System.String NAME = "sysperfinfo";
        public const System.String TYPE = "V";
        public const System.Boolean IS_SYSTEM_TABLE = false;
        public const System.Boolean IS_TABLE = false;
        public const System.Boolean IS_FAKE_TABLE = false;
        public const System.Boolean IS_TABLE_FUNCTION = false;
        public const System.Int32 OBJECT_NAME_COLUMN_ID = 1;
        public const System.Int32 COUNTER_NAME_COLUMN_ID = 2;
        public const System.Int32 INSTANCE_NAME_COLUMN_ID = 3;
        public const System.Int32 CNTR_VALUE_COLUMN_ID = 4;
        public const System.Int32 CNTR_TYPE_COLUMN_ID = 5;
    }


    /// <summary>
    /// Metadata for the view [sys].[syspermissions], with eleven columns. After the three leading
    /// columns, ADD and MOD columns alternate in pairs: ACTADD 4 with ACTMOD 5, SELADD 6 with
    /// SELMOD 7, UPDADD 8 with UPDMOD 9, and REFADD 10 with REFMOD 11. Each MOD ordinal is
    /// therefore its ADD ordinal plus one.
    /// </summary>
    public static class SysSyspermissionsTraits
    {
        public const System.String FULL_NAME = "[sys].[syspermissions]";
        public const System.Int32 ID = -136;
        public const System.String SCHEMA = "sys";
        public const System.String NAME = "syspermissions";
        public const System.String TYPE = "V";
        public const System.Boolean IS_SYSTEM_TABLE = false;
        public const System.Boolean IS_TABLE = false;
        public const System.Boolean IS_FAKE_TABLE = false;
        public const System.Boolean IS_TABLE_FUNCTION = false;
        public const System.Int32 ID_COLUMN_ID = 1;
        /// <summary>
        /// GRANTEE_COLUMN_ID 2 and GRANTOR_COLUMN_ID 3 here differ from SysSysprivsTraits, where
        /// the same names sit at 4 and 5.
        /// </summary>
        public const System.Int32 GRANTEE_COLUMN_ID = 2;
        public const System.Int32 GRANTOR_COLUMN_ID = 3;
        public const System.Int32 ACTADD_COLUMN_ID = 4;
        public const System.Int32 ACTMOD_COLUMN_ID = 5;
        public const System.Int32 SELADD_COLUMN_ID = 6;
        public const System.Int32 SELMOD_COLUMN_ID = 7;
        public const System.Int32 UPDADD_COLUMN_ID = 8;
        public const System.Int32 UPDMOD_COLUMN_ID = 9;
        public const System.Int32 REFADD_COLUMN_ID = 10;
        public const System.Int32 REFMOD_COLUMN_ID = 11;
    }


    /// <summary>
    /// Metadata for [sys].[sysphfg], with eight columns. DBFRAGID_COLUMN_ID sits at ordinal 1 here
    /// and in SysSysprufilesTraits, so it is the leading column of both objects.
    /// </summary>
    public static class SysSysphfgTraits
    {
        public const System.String FULL_NAME = "[sys].[sysphfg]";
        public const System.Int32 ID = 23;
        public const System.String SCHEMA = "sys";
        public const System.String NAME = "sysphfg";
        public const System.String TYPE = "S";
        public const System.Boolean IS_SYSTEM_TABLE = true;
        public const System.Boolean IS_TABLE = true;
        public const System.Boolean IS_FAKE_TABLE = true;
        public const System.Boolean IS_TABLE_FUNCTION = true;
        public const System.Int32 DBFRAGID_COLUMN_ID = 1;
        public const System.Int32 PHFGID_COLUMN_ID = 2;
        public const System.Int32 FGID_COLUMN_ID = 3;
        public const System.Int32 TYPE_COLUMN_ID = 4;
        public const System.Int32 FGGUID_COLUMN_ID = 5;
        public const System.Int32 LGFGID_COLUMN_ID = 6;
        public const System.Int32 STATUS_COLUMN_ID = 7;
        /// <summary>
        /// NAME_COLUMN_ID is the last ordinal here (8), while in most other classes the name column
        /// comes earlier, so a rule like "name is column 2" does not hold across classes.
        /// </summary>
        public const System.Int32 NAME_COLUMN_ID = 8;
    }


    /// <summary>
    /// Metadata for [sys].[syspriorities], with six columns. PRIORITY_ID_COLUMN_ID (1) and
    /// PRIORITY_COLUMN_ID (6) are different columns whose names differ only by the _ID part, so
    /// mixing them up reads the wrong end of the row.
    /// </summary>
    public static class SysSysprioritiesTraits
    {
        public const System.String FULL_NAME = "[sys].[syspriorities]";
        public const System.Int32 ID = 17;
        public const System.String SCHEMA = "sys";
        public const System.String NAME = "syspriorities";
        public const System.String TYPE = "S";
        public const System.Boolean IS_SYSTEM_TABLE = true;
        public const System.Boolean IS_TABLE = true;
        public const System.Boolean IS_FAKE_TABLE = true;
        public const System.Boolean IS_TABLE_FUNCTION = true;
        public const System.Int32 PRIORITY_ID_COLUMN_ID = 1;
        public const System.Int32 NAME_COLUMN_ID = 2;
        public const System.Int32 SERVICE_CONTRACT_ID_COLUMN_ID = 3;
        public const System.Int32 LOCAL_SERVICE_ID_COLUMN_ID = 4;
        public const System.Int32 REMOTE_SERVICE_NAME_COLUMN_ID = 5;
        public const System.Int32 PRIORITY_COLUMN_ID = 6;
    }


    /// <summary>
    /// Metadata for [sys].[sysprivs], with seven columns. CLASS, ID and SUBID take ordinals 1 to 3,
    /// then grantee, grantor, type and state fill 4 to 7.
    /// </summary>
    public static class SysSysprivsTraits
    {
        public const System.String FULL_NAME = "[sys].[sysprivs]";
        public const System.Int32 ID = 29;
        public const System.String SCHEMA = "sys";
        public const System.String NAME = "sysprivs";
        public const System.String TYPE = "S";
        public const System.Boolean IS_SYSTEM_TABLE = true;
        public const System.Boolean IS_TABLE = true;
        public const System.Boolean IS_FAKE_TABLE = true;
        public const System.Boolean IS_TABLE_FUNCTION = true;
        public const System.Int32 CLASS_COLUMN_ID = 1;
        public const System.Int32 ID_COLUMN_ID = 2;
        public const System.Int32 SUBID_COLUMN_ID = 3;
        public const System.Int32 GRANTEE_COLUMN_ID = 4;
        public const System.Int32 GRANTOR_COLUMN_ID = 5;
        public const System.Int32 TYPE_COLUMN_ID = 6;
        public const System.Int32 STATE_COLUMN_ID = 7;
    }


    /// <summary>
    /// Metadata for the view [sys].[sysprocesses], with 32 contiguous columns ending at
    /// REQUEST_ID_COLUMN_ID. A loop from 1 to 32 visits every column, and a zero-based reader must
    /// use positions 0 to 31.
    /// </summary>
    public static class SysSysprocessesTraits
    {
        public const System.String FULL_NAME = "[sys].[sysprocesses]";
        public const System.Int32 ID = -210;
        public const System.String SCHEMA = "sys";
        public const System.String NAME = "sysprocesses";
        public const System.String TYPE = "V";
        public const System.Boolean IS_SYSTEM_TABLE = false;
        public const System.Boolean IS_TABLE = false;
        public const System.Boolean IS_FAKE_TABLE = false;
        public const System.Boolean IS_TABLE_FUNCTION = false;
        public const System.Int32 SPID_COLUMN_ID = 1;
        public const System.Int32 KPID_COLUMN_ID = 2;
        public const System.Int32 BLOCKED_COLUMN_ID = 3;
        public const System.Int32 WAITTYPE_COLUMN_ID = 4;
        public const System.Int32 WAITTIME_COLUMN_ID = 5;
        public const System.Int32 LASTWAITTYPE_COLUMN_ID = 6;
        /// <summary>
        /// WAITTYPE 4, WAITTIME 5, LASTWAITTYPE 6 and WAITRESOURCE 7 form one run of consecutive
        /// wait-related ordinals, after BLOCKED at 3.
        /// </summary>
        public const System.Int32 WAITRESOURCE_COLUMN_ID = 7;
        public const System.Int32 DBID_COLUMN_ID = 8;
        public const System.Int32 UID_COLUMN_ID = 9;
        public const System.Int32 CPU_COLUMN_ID = 10;
        public const System.Int32 PHYSICAL_IO_COLUMN_ID = 11;
        public const System.Int32 MEMUSAGE_COLUMN_ID = 12;
        public const System.Int32 LOGIN_TIME_COLUMN_ID = 13;
        public const System.Int32 LAST_BATCH_COLUMN_ID = 14;
        public const System.Int32 ECID_COLUMN_ID = 15;
        public const System.Int32 OPEN_TRAN_COLUMN_ID = 16;
        public const System.Int32 STATUS_COLUMN_ID = 17;
        public const System.Int32 SID_COLUMN_ID = 18;
        public const System.Int32 HOSTNAME_COLUMN_ID = 19;
        public const System.Int32 PROGRAM_NAME_COLUMN_ID = 20;
        public const System.Int32 HOSTPROCESS_COLUMN_ID = 21;
        public const System.Int32 CMD_COLUMN_ID = 22;
        public const System.Int32 NT_DOMAIN_COLUMN_ID = 23;
        public const System.Int32 NT_USERNAME_COLUMN_ID = 24;
        public const System.Int32 NET_ADDRESS_COLUMN_ID = 25;
        public const System.Int32 NET_LIBRARY_COLUMN_ID = 26;
        public const System.Int32 LOGINAME_COLUMN_ID = 27;
        public const System.Int32 CONTEXT_INFO_COLUMN_ID = 28;
        public const System.Int32 SQL_HANDLE_COLUMN_ID = 29;
        /// <summary>
        /// STMT_START_COLUMN_ID 30 and STMT_END_COLUMN_ID 31 are adjacent, so positional code can
        /// take the end ordinal as the start plus one.
        /// </summary>
        public const System.Int32 STMT_START_COLUMN_ID = 30;
        public const System.Int32 STMT_END_COLUMN_ID = 31;
        public const System.Int32 REQUEST_ID_COLUMN_ID = 32;
    }


    /// <summary>
    /// Metadata for the view [sys].[sysprotects], with six columns. GRANTOR_COLUMN_ID is last here
    /// at 6, while SysSyspermissionsTraits puts it at 3.
    /// </summary>
    public static class SysSysprotectsTraits
    {
        public const System.String FULL_NAME = "[sys].[sysprotects]";
        public const System.Int32 ID = -137;
        public const System.String SCHEMA = "sys";
        public const System.String NAME = "sysprotects";
        public const System.String TYPE = "V";
        public const System.Boolean IS_SYSTEM_TABLE = false;
        public const System.Boolean IS_TABLE = false;
        public const System.Boolean IS_FAKE_TABLE = false;
        public const System.Boolean IS_TABLE_FUNCTION = false;
        public const System.Int32 ID_COLUMN_ID = 1;
        public const System.Int32 UID_COLUMN_ID = 2;
        public const System.Int32 ACTION_COLUMN_ID = 3;
        public const System.Int32 PROTECTTYPE_COLUMN_ID = 4;
        /// <summary>
        /// COLUMNS_COLUMN_ID is the position (5) of a column whose own name is columns; the doubled
        /// word is part of the name.
        /// </summary>
        public const System.Int32 COLUMNS_COLUMN_ID = 5;
        public const System.Int32 GRANTOR_COLUMN_ID = 6;
    }


    /// <summary>
    /// Metadata for [sys].[syspru], with five columns. Its first constant is spelled
    /// BRICKID_COLUMN_ID, with no underscore, while the matrix classes use BRICK_ID_COLUMN_ID, so a
    /// text search for one spelling misses the other.
    /// </summary>
    public static class SysSyspruTraits
    {
        public const System.String FULL_NAME = "[sys].[syspru]";
        public const System.Int32 ID = 21;
        public const System.String SCHEMA = "sys";
        public const System.String NAME = "syspru";
        public const System.String TYPE = "S";
        public const System.Boolean IS_SYSTEM_TABLE = true;
        public const System.Boolean IS_TABLE = true;
        public const System.Boolean IS_FAKE_TABLE = true;
        public const System.Boolean IS_TABLE_FUNCTION = true;
        public const System.Int32 BRICKID_COLUMN_ID = 1;
        public const System.Int32 DBID_COLUMN_ID = 2;
        public const System.Int32 PRUID_COLUMN_ID = 3;
        public const System.Int32 FRAGID_COLUMN_ID = 4;
        public const System.Int32 STATUS_COLUMN_ID = 5;
    }


    /// <summary>
    /// Metadata for [sys].[sysprufiles], with 31 contiguous columns ending at
    /// REDOSTARTFORKGUID_COLUMN_ID. It is one of the widest objects here, behind
    /// SysSysreferencesTraits (41) and SysSysprocessesTraits (32).
    /// </summary>
    public static class SysSysprufilesTraits
    {
        public const System.String FULL_NAME = "[sys].[sysprufiles]";
        public const System.Int32 ID = 24;
        public const System.String SCHEMA = "sys";
        public const System.String NAME = "sysprufiles";
        public const System.String TYPE = "S";
        public const System.Boolean IS_SYSTEM_TABLE = true;
        public const System.Boolean IS_TABLE = true;
        public const System.Boolean IS_FAKE_TABLE = true;
        public const System.Boolean IS_TABLE_FUNCTION = true;
        public const System.Int32 DBFRAGID_COLUMN_ID = 1;
        public const System.Int32 FILEID_COLUMN_ID = 2;
        public const System.Int32 GRPID_COLUMN_ID = 3;
        public const System.Int32 STATUS_COLUMN_ID = 4;
        public const System.Int32 FILETYPE_COLUMN_ID = 5;
        public const System.Int32 FILESTATE_COLUMN_ID = 6;
        public const System.Int32 SIZE_COLUMN_ID = 7;
        public const System.Int32 MAXSIZE_COLUMN_ID = 8;
        public const System.Int32 GROWTH_COLUMN_ID = 9;
        public const System.Int32 LNAME_COLUMN_ID = 10;
        public const System.Int32 PNAME_COLUMN_ID = 11;
        /// <summary>
        /// CREATELSN 12 and DROPLSN 13 open a long run of LSN columns. READONLYLSN through
        /// REDOTARGETLSN cover 16 to 27 without a break, apart from the GUID and time columns at 23
        /// and 24.
        /// </summary>
        public const System.Int32 CREATELSN_COLUMN_ID = 12;
        public const System.Int32 DROPLSN_COLUMN_ID = 13;
        public const System.Int32 FILEGUID_COLUMN_ID = 14;
        public const System.Int32 INTERNALSTATUS_COLUMN_ID = 15;
        public const System.Int32 READONLYLSN_COLUMN_ID = 16;
        public const System.Int32 READWRITELSN_COLUMN_ID = 17;
        public const System.Int32 READONLYBASELSN_COLUMN_ID = 18;
        public const System.Int32 FIRSTUPDATELSN_COLUMN_ID = 19;
        public const System.Int32 LASTUPDATELSN_COLUMN_ID = 20;
        public const System.Int32 BACKUPLSN_COLUMN_ID = 21;
        public const System.Int32 DIFFBASELSN_COLUMN_ID = 22;
        public const System.Int32 DIFFBASEGUID_COLUMN_ID = 23;
        public const System.Int32 DIFFBASETIME_COLUMN_ID = 24;
        public const System.Int32 DIFFBASESECLSN_COLUMN_ID = 25;
        public const System.Int32 REDOSTARTLSN_COLUMN_ID = 26;
        public const System.Int32 REDOTARGETLSN_COLUMN_ID = 27;
        /// <summary>
        /// FORKGUID 28, FORKLSN 29 and FORKVC 30 sit together, and REDOSTARTFORKGUID follows at 31
        /// as the final ordinal.
        /// </summary>
        public const System.Int32 FORKGUID_COLUMN_ID = 28;
        public const System.Int32 FORKLSN_COLUMN_ID = 29;
        public const System.Int32 FORKVC_COLUMN_ID = 30;
        public const System.Int32 REDOSTARTFORKGUID_COLUMN_ID = 31;
    }


    /// <summary>
    /// Metadata for [sys].[sysqnames], with four columns. NAME_COLUMN_ID comes last at 4, after
    /// QID, HASH and NID.
    /// </summary>
    public static class SysSysqnamesTraits
    {
        public const System.String FULL_NAME = "[sys].[sysqnames]";
        public const System.Int32 ID = 90;
        public const System.String SCHEMA = "sys";
        public const System.String NAME = "sysqnames";
        public const System.String TYPE = "S";
        public const System.Boolean IS_SYSTEM_TABLE = true;
        public const System.Boolean IS_TABLE = true;
        public const System.Boolean IS_FAKE_TABLE = true;
        public const System.Boolean IS_TABLE_FUNCTION = true;
        public const System.Int32 QID_COLUMN_ID = 1;
        public const System.Int32 HASH_COLUMN_ID = 2;
        public const System.Int32 NID_COLUMN_ID = 3;
        public const System.Int32 NAME_COLUMN_ID = 4;
    }


    /// <summary>
    /// Metadata for the view [sys].[sysreferences], with 41 columns, the widest here. Nine leading
    /// columns are followed by FKEY1 to FKEY16 at ordinals 10 to 25 and RKEY1 to RKEY16 at 26 to
    /// 41. So FKEYn is at n + 9 and RKEYn at n + 25; for example FKEY4 is 13 and RKEY4 is 29.
    /// </summary>
    public static class SysSysreferencesTraits
    {
        public const System.String FULL_NAME = "[sys].[sysreferences]";
        public const System.Int32 ID = -138;
        public const System.String SCHEMA = "sys";
        public const System.String NAME = "sysreferences";
        public const System.String TYPE = "V";
        public const System.Boolean IS_SYSTEM_TABLE = false;
        public const System.Boolean IS_TABLE = false;
        public const System.Boolean IS_FAKE_TABLE = false;
        public const System.Boolean IS_TABLE_FUNCTION = false;
        public const System.Int32 CONSTID_COLUMN_ID = 1;
        public const System.Int32 FKEYID_COLUMN_ID = 2;
        public const System.Int32 RKEYID_COLUMN_ID = 3;
        public const System.Int32 RKEYINDID_COLUMN_ID = 4;
        /// <summary>
        /// KEYCNT_COLUMN_ID 5 is followed by FORKEYS 6 and REFKEYS 7. The numbered key columns
        /// below come in two blocks of sixteen.
        /// </summary>
        public const System.Int32 KEYCNT_COLUMN_ID = 5;
        public const System.Int32 FORKEYS_COLUMN_ID = 6;
        public const System.Int32 REFKEYS_COLUMN_ID = 7;
        public const System.Int32 FKEYDBID_COLUMN_ID = 8;
        public const System.Int32 RKEYDBID_COLUMN_ID = 9;
        /// <summary>
        /// FKEY1_COLUMN_ID 10 starts the first block. Its matching RKEY1_COLUMN_ID is sixteen
        /// ordinals later at 26, and the same offset of 16 holds for every pair up to FKEY16 25 and
        /// RKEY16 41.
        /// </summary>
        public const System.Int32 FKEY1_COLUMN_ID = 10;
        public const System.Int32 FKEY2_COLUMN_ID = 11;
        public const System.Int32 FKEY3_COLUMN_ID = 12;
        public const System.Int32 FKEY4_COLUMN_ID = 13;
        public const System.Int32 FKEY5_COLUMN_ID = 14;
        public const System.Int32 FKEY6_COLUMN_ID = 15;
        public const System.Int32 FKEY7_COLUMN_ID = 16;
        public const System.Int32 FKEY8_COLUMN_ID = 17;
        public const System.Int32 FKEY9_COLUMN_ID = 18;
        public const System.Int32 FKEY10_COLUMN_ID = 19;
        public const System.Int32 FKEY11_COLUMN_ID = 20;
        public const System.Int32 FKEY12_COLUMN_ID = 21;
        public const System.Int32 FKEY13_COLUMN_ID = 22;
        public const System.Int32 FKEY14_COLUMN_ID = 23;
        public const System.Int32 FKEY15_COLUMN_ID = 24;
        public const System.Int32 FKEY16_COLUMN_ID = 25;
        public const System.Int32 RKEY1_COLUMN_ID = 26;
        public const System.Int32 RKEY2_COLUMN_ID = 27;
        public const System.Int32 RKEY3_COLUMN_ID = 28;
        public const System.Int32 RKEY4_COLUMN_ID = 29;
        public const System.Int32 RKEY5_COLUMN_ID = 30;
        public const System.Int32 RKEY6_COLUMN_ID = 31;
        public const System.Int32 RKEY7_COLUMN_ID = 32;
        public const System.Int32 RKEY8_COLUMN_ID = 33;
        public const System.Int32 RKEY9_COLUMN_ID = 34;
        public const System.Int32 RKEY10_COLUMN_ID = 35;
        public const System.Int32 RKEY11_COLUMN_ID = 36;
        public const System.Int32 RKEY12_COLUMN_ID = 37;
        public const System.Int32 RKEY13_COLUMN_ID = 38;
        public const System.Int32 RKEY14_COLUMN_ID = 39;
        public const System.Int32 RKEY15_COLUMN_ID = 40;
        public const System.Int32 RKEY16_COLUMN_ID = 41;
    }


    /// <summary>
    /// Metadata for the view [sys].[sysremotelogins], with five columns. It follows the type "V"
    /// pattern of a negative ID and four false flags.
    /// </summary>
    public static class SysSysremoteloginsTraits
    {
        public const System.String FULL_NAME = "[sys].[sysremotelogins]";
        public const System.Int32 ID = -211;
        public const System.String SCHEMA = "sys";
        public const System.String NAME = "sysremotelogins";
        public const System.String TYPE = "V";
        public const System.Boolean IS_SYSTEM_TABLE = false;
        public const System.Boolean IS_TABLE = false;
        public const System.Boolean IS_FAKE_TABLE = false;
        public const System.Boolean IS_TABLE_FUNCTION = false;
        public const System.Int32 REMOTESERVERID_COLUMN_ID = 1;
        public const System.Int32 REMOTEUSERNAME_COLUMN_ID = 2;
        public const System.Int32 STATUS_COLUMN_ID = 3;
        public const System.Int32 SID_COLUMN_ID = 4;
        public const System.Int32 CHANGEDATE_COLUMN_ID = 5;
    }


    /// <summary>
    /// Metadata for [sys].[sysremsvcbinds], with five columns. ID_COLUMN_ID and NAME_COLUMN_ID sit
    /// at 1 and 2 here, the same order as in SysSysownersTraits.
    /// </summary>
    public static class SysSysremsvcbindsTraits
    {
        public const System.String FULL_NAME = "[sys].[sysremsvcbinds]";
        public const System.Int32 ID = 67;
        public const System.String SCHEMA = "sys";
        public const System.String NAME = "sysremsvcbinds";
        public const System.String TYPE = "S";
        public const System.Boolean IS_SYSTEM_TABLE = true;
        public const System.Boolean IS_TABLE = true;
        public const System.Boolean IS_FAKE_TABLE = true;
        public const System.Boolean IS_TABLE_FUNCTION = true;
        public const System.Int32 ID_COLUMN_ID = 1;
        public const System.Int32 NAME_COLUMN_ID = 2;
        public const System.Int32 SCID_COLUMN_ID = 3;
        public const System.Int32 REMSVC_COLUMN_ID = 4;
        public const System.Int32 STATUS_COLUMN_ID = 5;
    }


    /// <summary>
    /// Metadata for [sys].[sysrmtlgns], with five columns. Its names and ordinals do not line up
    /// with SysSysremoteloginsTraits: SRVID, NAME and LGNID at 1 to 3 here, against REMOTESERVERID,
    /// REMOTEUSERNAME and STATUS there.
    /// </summary>
    public static class SysSysrmtlgnsTraits
    {
        public const System.String FULL_NAME = "[sys].[sysrmtlgns]";
        public const System.Int32 ID = 47;
        public const System.String SCHEMA = "sys";
        public const System.String NAME = "sysrmtlgns";
        public const System.String TYPE = "S";
        public const System.Boolean IS_SYSTEM_TABLE = true;
        public const System.Boolean IS_TABLE = true;
        public const System.Boolean IS_FAKE_TABLE = true;
        public const System.Boolean IS_TABLE_FUNCTION = true;
        public const System.Int32 SRVID_COLUMN_ID = 1;
        public const System.Int32 NAME_COLUMN_ID = 2;
        public const System.Int32 LGNID_COLUMN_ID = 3;
        public const System.Int32 STATUS_COLUMN_ID = 4;
        public const System.Int32 MODATE_COLUMN_ID = 5;
    }


    /// <summary>
    /// Metadata for [sys].[sysrowsetrefs], with six columns. ROWSETID_COLUMN_ID is 5 here but 1 in
    /// SysSysrowsetsTraits, so one column name gives two positions depending on the class.
    /// </summary>
    public static class SysSysrowsetrefsTraits
    {
        public const System.String FULL_NAME = "[sys].[sysrowsetrefs]";
        public const System.Int32 ID = 65;
        public const System.String SCHEMA = "sys";
        public const System.String NAME = "sysrowsetrefs";
        public const System.String TYPE = "S";
        public const System.Boolean IS_SYSTEM_TABLE = true;
        public const System.Boolean IS_TABLE = true;
        public const System.Boolean IS_FAKE_TABLE = true;
        public const System.Boolean IS_TABLE_FUNCTION = true;
        public const System.Int32 CLASS_COLUMN_ID = 1;
        public const System.Int32 OBJID_COLUMN_ID = 2;
        public const System.Int32 INDEXID_COLUMN_ID = 3;
        public const System.Int32 ROWSETNUM_COLUMN_ID = 4;
        public const System.Int32 ROWSETID_COLUMN_ID = 5;
        public const System.Int32 STATUS_COLUMN_ID = 6;
    }


    /// <summary>
    /// Metadata for [sys].[sysrowsets], with 18 columns. Its ID of 5 is the smallest positive ID
    /// among the type "S" classes here, and its ordinals run without gaps from ROWSETID_COLUMN_ID 1
    /// to SCOPE_ID_COLUMN_ID 18.
    /// </summary>
    public static class SysSysrowsetsTraits
    {
        public const System.String FULL_NAME = "[sys].[sysrowsets]";
        public const System.Int32 ID = 5;
        public const System.String SCHEMA = "sys";
        public const System.String NAME = "sysrowsets";
        public const System.String TYPE = "S";
        public const System.Boolean IS_SYSTEM_TABLE = true;
        public const System.Boolean IS_TABLE = true;
        public const System.Boolean IS_FAKE_TABLE = true;
        public const System.Boolean IS_TABLE_FUNCTION = true;
        public const System.Int32 ROWSETID_COLUMN_ID = 1;
        public const System.Int32 OWNERTYPE_COLUMN_ID = 2;
        public const System.Int32 IDMAJOR_COLUMN_ID = 3;
        public const System.Int32 IDMINOR_COLUMN_ID = 4;
        public const System.Int32 NUMPART_COLUMN_ID = 5;
        public const System.Int32 STATUS_COLUMN_ID = 6;
        public const System.Int32 FGIDFS_COLUMN_ID = 7;
        public const System.Int32 RCROWS_COLUMN_ID = 8;
        public const System.Int32 CMPRLEVEL_COLUMN_ID = 9;
        public const System.Int32 FILLFACT_COLUMN_ID = 10;
        /// <summary>
        /// MAXNULLBIT 11 is followed by MAXLEAF 12, MAXINT 13, MINLEAF 14 and MININT 15, so the
        /// maximum and minimum size columns fill a contiguous block from 12 to 15.
        /// </summary>
        public const System.Int32 MAXNULLBIT_COLUMN_ID = 11;
        public const System.Int32 MAXLEAF_COLUMN_ID = 12;
        public const System.Int32 MAXINT_COLUMN_ID = 13;
        public const System.Int32 MINLEAF_COLUMN_ID = 14;
        public const System.Int32 MININT_COLUMN_ID = 15;
        public const System.Int32 RSGUID_COLUMN_ID = 16;
        public const System.Int32 LOCKRES_COLUMN_ID = 17;
        public const System.Int32 SCOPE_ID_COLUMN_ID = 18;
    }

}
