/*
 * Format strings that look up a trigger in sys.triggers by name {0} and schema {1}. One returns
 * modify_date, the other returns 1 when the trigger exists.
 */
using System;

namespace SelsaRen.Audit.BeforeAfter.AppLogic.Operations
{
    public static class QueryConsts
    {
        public const String READ_TRIGGER_LAST_MODIFIED = "SELECT  modify_date\r\nFROM    sys.triggers\r\nWHERE name = '{0}'\r\nAND OBJECT_SCHEMA_NAME(object_id) = '{1}'";

        public const String READ_TRIGGER_EXISTENCE = "SELECT  1\r\nFROM    sys.triggers\r\nWHERE name = '{0}'\r\nAND OBJECT_SCHEMA_NAME(object_id) = '{1}'";
    }
}
