/*
 * SQL Server 2008 T-SQL function that creates 2008 columns and parameters, uses a Sql2008Parameter
 * as its return parameter, and keeps order columns. Order columns read from XML go through
 * AddToOrderColumns, wired in the constructor. It reuses or builds the object, sets formatter and
 * parent, reads it, and hands it to AddOrderColumn.
 */
using System.Xml;
using System.Xml.Serialization;

namespace SelsaRen.Common.Scripting
{
	/// <summary>
	/// Summary description for Sql2008Function.
	/// </summary>
	public class Sql2008Function : Sql2005Function, ISql2008ModuleObject
	{
		#region fields

		private SubObjectsCollection orderColumns = new SubObjectsCollection("OrderColumns");

		#endregion
		
		#region construction
		internal Sql2008Function()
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
			// Null is ignored. Otherwise the column takes this function's formatter and parent
			// before joining the list.
			if (objectToAdd != null)
			{
				objectToAdd.Formater = this.Formater;
				objectToAdd.Parent = this;
				this.orderColumns.Add(objectToAdd);
			}
		}

		internal override SqlColumn CreateColumn()
		{
			return new Sql2008Column();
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
			Sql2008OrderColumn oc = objectToAdd as Sql2008OrderColumn ?? this.CreateOrderColumn();
				
			
			oc.Formater = Formater;
			oc.Parent = this;
			oc.FromXml(xmlReader);			
			this.AddOrderColumn(oc);
			
			return oc;            
		}

		/// <summary>
		/// Explicit interface implementation that exposes the same Columns collection through
		/// ISecuredObject.
		/// </summary>
		ColumnsCollection ISecuredObject.Columns
		{
			get { return this.Columns; }
		}
		#endregion
	}
}
