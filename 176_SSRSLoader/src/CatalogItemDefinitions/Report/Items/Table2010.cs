/*
 * Gives the 2010 table item the ITable interface while taking all its data and behaviour from
 * Tablix2010, since the constructor only passes its arguments on to that base.
 */
using System.Xml.Linq;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items;
using SSRSLoader.Interfaces.CatalogItems.Base;
using IItem = SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items.Base.IItem;

namespace SSRSLoader.CatalogItemDefinitions.Report.Items
{
	public class Table2010 : Tablix2010, ITable
	{
		#region Constructors

		public Table2010(Context context, ICatalogItem host, XElement definition, IItem parent)
			: base(context, host, definition, parent)
		{
		}

		#endregion
	}
}
