/*
 * Returns the grid icon for a database item, chosen from its ObjectType text: child types such as
 * columns, keys and indexes, plus sequences and message types, map straight to Icons entries, and
 * any other type is resolved through SqlObjectUtil.
 */
using SelsaRen.Common.UI;

namespace SelsaRen.Common.ExtendedPropertyEditor
{
	public static class DbItemExtensions
	{
		/// <summary>
		/// Gets the type image for the given Database object e.g. Table, column, index etc
		/// </summary>
		/// <param name="dbItem">Database object</param>
		/// <returns>Related type image</returns>
		public static System.Drawing.Image GetTypeImage(this DbItem dbItem)
		{
			// Matching is on the exact case-sensitive text, so "Xml index" matches but "XML Index"
			// does not.
			switch (dbItem.ObjectType)
			{
				case "Xml index":
					{
						return Icons.XMLIndex.Grid();
					}
				case "Primary key":
					{
						return Icons.PrimaryKey.Grid();
					}
				case "Default constraint":
					{
						return Icons.DefaultConstraint.Grid();
					}
				case "Check constraint":
					{
						return Icons.CheckConstraint.Grid();
					}
				case "Index":
					{
						return Icons.Index.Grid();
					}
				case "Column":
					{
						return Icons.Column.Grid();
					}
				case "Foreign key":
					{
						return Icons.ForeignKey.Grid();
					}
				case "Parameter":
					{
						return Icons.Parameter.Grid();
					}
				case "Sequence":
					{
						return Icons.Sequence.Grid();
					}
				case "Message Type":
					{
						return Icons.MessageType.Grid();
					}
			}

			// Unlike ObjectLevel, this fallback lookup has no try/catch, so any exception from the
			// name lookup reaches the caller.
			return SqlObjectUtil.GetObjectTypeImage(SqlObjectUtil.GetObjectTypeByName(dbItem.ObjectType));
		}
	}
}
