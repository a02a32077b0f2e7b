/*
 * Gives the 2008 table item the ITable interface while taking all its data and behaviour from
 * Tablix2008, since the constructor only passes its arguments on to that base.
 */
using System.Xml.Linq;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items;
using SSRSLoader.Interfaces.CatalogItems.Base;
using IItem = SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items.Base.IItem;

namespace SSRSLoader.CatalogItemDefinitions.Report.Items
{
	public class Table2008 : Tablix2008, ITable
	{
		#region Constructors

		public Table2008(Context context, ICatalogItem host, XElement definition, IItem parent)
			: base(context, host, definition, parent)
		{
		}

		#endregion
	}
}
