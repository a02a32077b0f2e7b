/*
 * Holds one field name with its value; the entities here build their GetProperties and
 * GetShortListProperties lists from these pairs.
 */
namespace SelsaRen.Audit.Shared.Security
{
    using System;

    [Serializable]
    public class ComplyValue
    {
        public ComplyValue()
        {
        }

        public ComplyValue(string fieldName, object value)
        {
            FieldName = fieldName;
            Value = value;
        }

        public string FieldName { get; set; }

        public object Value { get; set; }
    }
}
