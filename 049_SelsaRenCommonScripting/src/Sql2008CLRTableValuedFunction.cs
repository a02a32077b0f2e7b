/*
 * SQL Server 2008 CLR table-valued function that uses 2008 parameters, columns and return
 * parameter. It also keeps order columns, read from XML through the AddToOrderColumns callback set
 * in the constructor. GetReturnsScript builds the RETURNS TABLE clause, the WITH options and an
 * ORDER clause from those columns.
 */
using System.Xml;
using System.Text;
using System.Xml.Serialization;
using System.Globalization;

namespace SelsaRen.Common.Scripting
{
	/// <summary>
	/// Summary description for Sql2008CLRTableValuedFunction.
	/// </summary>
	public class Sql2008CLRTableValuedFunction : Sql2005CLRTableValuedFunction, ISql2008AssemblyModule
	{
		private SubObjectsCollection orderColumns = new SubObjectsCollection("OrderColumns");
	
		#region construction
		internal Sql2008CLRTableValuedFunction() 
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

		internal virtual Sql2008OrderColumn CreateOrderColumn()
		{
			return new Sql2008OrderColumn();
		}

		private object AddToOrderColumns(object objectToAdd, XmlReader xmlReader)
		{
			// Reuses a passed order column or creates one, and sets formatter and parent before
			// FromXml.
			Sql2008OrderColumn oc = objectToAdd as Sql2008OrderColumn ?? CreateOrderColumn();
				
			
			oc.Formater = this.Formater;
			oc.Parent = this;
			oc.FromXml(xmlReader);			
			AddOrderColumn(oc);
			
			return oc;            
		}

		#endregion

		internal override SqlParameter CreateParameter()
		{
			
			return new Sql2008Parameter();
		}


		internal override string GetReturnsScript()
		{
			StringBuilder sql = new StringBuilder();
			// Produces: tab, RETURNS TABLE, line break, tab, opening parenthesis, line break, the
			// column definitions, line break, tab, closing parenthesis, line break.
			sql.Append(string.Format(CultureInfo.InvariantCulture, "{0}RETURNS TABLE{2}{3}({2}{1}{2}{3}){2}",this.Formater.Tab, 
				this.ReturnTypeDefinition, 
				this.Formater.Cr, this.Formater.Tab));


			sql.Append(string.Format(CultureInfo.InvariantCulture, "{0}{1}", this.Formater.Tab, this.GetWithOptionScript()));


			StringBuilder list = new StringBuilder();
			// Each order column is appended as ', ' plus its string form. Items that are not
			// Sql2008OrderColumn are skipped.
			foreach(object o in this.orderColumns)
			{
				Sql2008OrderColumn oc = o as Sql2008OrderColumn;
				if (oc != null)
					list.Append(", " + oc);
			}
			// Dropping the first two characters removes the leading ', ', so columns a and b give
			// ORDER (a, b). With no order columns the clause is omitted.
			if (list.Length > 0)
			{
				list.Remove(0, 2);
				sql.Append(string.Format(CultureInfo.InvariantCulture, "{0}ORDER ({1}){2}", this.Formater.Tab, list, this.Formater.Cr));
			}

			return sql.ToString();
		}

		#region properties and methods		
		internal override SqlColumn CreateColumn()
		{
			
			return new Sql2008Column();
		}
		#endregion
	}
}
