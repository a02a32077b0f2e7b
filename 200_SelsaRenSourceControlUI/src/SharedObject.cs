/*
 * Holds one database object's name, schema and SqlObjClass type together with its checked-out,
 * locked and edited flags and a user string.
 */
using SelsaRen.Common.Scripting;

namespace SelsaRen.SourceControlUI
{
    public class SharedObject
    {
        /// <summary>
        /// The constructor copies its seven arguments without checks, so null strings are stored as
        /// given, and every property stays settable afterwards.
        /// </summary>
        public SharedObject(string name, string schema, SqlObjClass objectType, bool isCheckedOut, bool isLocked, bool isEdited, string user)
        {
            Name = name;
            Schema = schema;
            ObjectType = objectType;
            IsCheckedOut = isCheckedOut;
            IsLocked = isLocked;
            IsEdited = isEdited;
            User = user;
        }

        public string Name { get; set; }

        public string Schema { get; set; }

        public SqlObjClass ObjectType { get; set; }

        public bool IsCheckedOut { get; set; }

        public bool IsLocked { get; set; }

        public bool IsEdited { get; set; }

        public string User { get; set; }
    }
}
