/*
 * SQL Server 2008 CLR function that uses Sql2008Parameter for its parameters and return value and
 * keeps a list of order columns. The constructor wires AddToOrderColumns to that collection. Order
 * columns read from XML are then built, given this function's formatter and parent, and added
 * through AddOrderColumn.
 */
using System.Xml;
using System.Xml.Serialization;

namespace SelsaRen.Common.Scripting
{
	/// <summary>
	/// Summary description for Sql2008CLRFunction.
	/// </summary>
	public class Sql2008CLRFunction : Sql2005CLRFunction, ISql2008AssemblyModule
	{
		#region fields

		private SubObjectsCollection orderColumns = new SubObjectsCollection("OrderColumns");

		#endregion

		#region construction
		internal Sql2008CLRFunction()
		{
			this.ReturnParameter = new Sql2008Parameter();
			this.orderColumns.OnAddToCollection2 += new OnAddToCollectionDelegate2(this.AddToOrderColumns);
		} 
		#endregion
		
		#region properties and methods
		[XmlSerializableMember]
		public SubObjectsCollection OrderColumns
		{	    	
			get {return this.orderColumns;}
			set {this.orderColumns = value;}
		}

		public void AddOrderColumn(Sql2008OrderColumn objectToAdd)
		{
			if (objectToAdd != null)
			{
				objectToAdd.Formater = this.Formater;
				objectToAdd.Parent = this;
				this.orderColumns.Add(objectToAdd);
			}
		}

		internal override SqlParameter CreateParameter()
		{			
			return new Sql2008Parameter();
		}		

		internal virtual Sql2008OrderColumn CreateOrderColumn()
		{
			return new Sql2008OrderColumn();
		}

		private object AddToOrderColumns(object objectToAdd, XmlReader xmlReader)
		{
			// Reuses a passed Sql2008OrderColumn, otherwise CreateOrderColumn supplies one.
			// Formatter and parent are set before FromXml so reading can rely on them.
			Sql2008OrderColumn oc = objectToAdd as Sql2008OrderColumn ?? CreateOrderColumn();
				
			
			oc.Formater = this.Formater;
			oc.Parent = this;
			oc.FromXml(xmlReader);			
			this.AddOrderColumn(oc);

			return oc;            
		}

		#endregion

	}
}
