/*
 * Picks a grid icon for a DbItem from its ObjectType text. Child kinds and a few others map
 * straight to fixed icons; every other name is resolved to an ObjectType value and handed to
 * SqlObjectUtil for its image.
 */
using System.Drawing;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.UI;

namespace SelsaRen.Common.ExtendedPropertyEditor
{
    public static class DbItemExtensions
    {
        public static Image GetTypeImage(this DbItem dbItem)
        {
            switch (dbItem.ObjectType)
            {
                case "Xml index":
                    return Icons.XmlIndex.Grid();
                case "Primary key":
                    return Icons.KeyPrimary.Grid();
                case "Default constraint":
                    return Icons.DefaultConstraint.Grid();
                case "Check constraint":
                    return Icons.Check.Grid();
                case "Index":
                    return Icons.Index.Grid();
                case "Column":
                    return Icons.Column.Grid();
                case "Foreign key":
                    return Icons.KeyForeign.Grid();
                case "Parameter":
                    return Icons.Parameter.Grid();
                case "Sequence":
                    return Icons.Sequence.Grid();
                // "Message Type" is matched here and shown with the attachment icon, so it never
                // reaches the name lookup.
                case "Message Type":
                    return Icons.Attachment.Grid();
                default:
                    // Names not listed above, such as "Table" or "Trigger", are converted by
                    // GetObjectTypeByName first, and the image comes from that enum value.
                    return SqlObjectUtil.GetObjectTypeImage(SqlObjectUtil.GetObjectTypeByName(dbItem.ObjectType));
            }
        }
    }
}
