/*
 * Defines 85 named constants with explicit uint values that run from 0 to 84 with no gaps or
 * repeats. Because each value is written out, moving lines does not change any member's value. A
 * new member therefore needs its own unused number.
 */
namespace SelsaRen.Common.DependencyViewer.Imaging
{
    /// <summary>
    /// With uint as the underlying type, a cast gives the member's non-negative number:
    /// (uint)Png16.SAVE is 15. Casting back an unlisted number, such as 85, still compiles and
    /// gives an unnamed value.
    /// </summary>
    public enum Png16 : uint
    {
        /// <summary>
        /// REFERENCES is 0, so it is the default of any Png16 field or array element that is never
        /// assigned, not EMPTY.
        /// </summary>
        REFERENCES = 0,
        CHECK_ALL = 1,
        CHECK_GREEN = 2,
        CHECK_UNDEFINED = 3,
        UNCHECK_ALL = 4,
        UNCHECK_SELECTED = 5,
        DATABASE = 6,
        DATABASE_SYSTEM = 7,
        LOGIN = 8,
        SERVER = 9,
        DATABASE_LIVE = 10,
        EDIT_COPY = 11,
        SELECT_ALL = 12,
        PRINT = 13,
        PRINT_PREVIEW = 14,
        SAVE = 15,
        WIZARD = 16,
        FILE_NEW = 17,
        FOLDER_CLOSED = 18,
        FILTER = 19,
        FILTER_NORMAL = 20,
        OBJECT_FILTER = 21,
        FIELD_CHOOSER = 22,
        GRID_GROUP = 23,
        GRID_GROUP_COLLAPSE = 24,
        GRID_GROUP_EXPAND = 25,
        GROUP_BY = 26,
        ABOUT = 27,
        HELP_CONTENTS = 28,
        TEXT_FILE = 29,
        COLUMN = 30,
        DEPENDENCY = 31,
        /// <summary>
        /// EMPTY sits in the middle of the range at 32 rather than at zero.
        /// </summary>
        EMPTY = 32,
        QUESTION_RED = 33,
        TIME_CONSUMING = 34,
        MODULE_STRUCTURE = 35,
        CHECK = 36,
        INDEX = 37,
        CHILDREN = 38,
        OBJECT_ALERT = 39,
        OBJECT_ASSEMBLY = 40,
        OBJECT_ASYMMETRIC = 41,
        OBJECT_BACKUP_DEVICE = 42,
        OBJECT_CERTIFICATE = 43,
        OBJECT_CONTRACT = 44,
        OBJECT_CREDENTIAL = 45,
        OBJECT_DATATYPE = 46,
        OBJECT_DDL_TRIGGER = 47,
        OBJECT_DEFAULT = 48,
        OBJECT_EVENT_NOTIFY = 49,
        OBJECT_FULLTEXT_CATALOG = 50,
        OBJECT_FULLTEXT_STOPLIST = 51,
        OBJECT_FUNCTION = 52,
        OBJECT_JOB = 53,
        OBJECT_LINKED_SERVER = 54,
        OBJECT_MESSAGE_TYPE = 55,
        OBJECT_OPERATOR = 56,
        OBJECT_PARTITION_FUNCTION = 57,
        OBJECT_PARTITION_SCHEME = 58,
        OBJECT_PROCEDURE = 59,
        OBJECT_QUEUE = 60,
        OBJECT_REMOTE_SERVICE_BINDING = 61,
        OBJECT_ROLE = 62,
        OBJECT_ROUTE = 63,
        OBJECT_RULE = 64,
        OBJECT_SCHEMA = 65,
        OBJECT_SEARCH_PROPERTY_LIST = 66,
        OBJECT_SEQUENCE = 67,
        OBJECT_SERVER_ROLE = 68,
        OBJECT_SERVICE = 69,
        OBJECT_SYMMETRIC = 70,
        OBJECT_SYNONYM = 71,
        OBJECT_TABLE = 72,
        OBJECT_TRIGGER = 73,
        OBJECT_USER = 74,
        OBJECT_VIEW = 75,
        OBJECT_XML_SCHEMA_COLLECTION = 76,
        PARENTS = 77,
        SINGLE_PROJECT = 78,
        VIEW_DDL = 79,
        CHECK_OUT = 80,
        OPTIONS = 81,
        RUN = 82,
        TIP = 83,
        /// <summary>
        /// This last member is 84, which makes 85 members in all. The trailing comma lets a new
        /// line with 85 be added after it.
        /// </summary>
        TIP_PERFORMANCE = 84,
    }
}
