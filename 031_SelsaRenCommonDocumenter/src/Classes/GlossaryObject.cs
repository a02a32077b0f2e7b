/*
 * Holds one glossary entry and renders it as an HTML table row. Glossary fills the properties,
 * files the entry under Key, and later calls ToTableRow for each entry of a name.
 */
using System.Text;
using System.Globalization;

namespace SelsaRen.Common.Documenter.Classes
{
	public class GlossaryObject
	{
		/// <summary>
		/// Starts every text property empty and the two kinds at Unknown and None, so an unfilled
		/// entry renders blank cells rather than null.
		/// </summary>
		public GlossaryObject()
		{
			SqlType = ObjectType.Unknown;
			ObjType = GlossaryObjectType.None;
			Link = string.Empty;
			Name = string.Empty;
			ObjName = string.Empty;
			Type = string.Empty;
			TypeLen = string.Empty;
			Description = string.Empty;
			ObjOwner = string.Empty;
			Database = string.Empty;
			FullName = string.Empty;
			Server = string.Empty;
		}

		public string Database { get; set; }

		public string Description { get; set; }

		public string FullName { get; set; }

		/// <summary>
		/// Concatenates the name, object name, database, server, link, type and both enum names
		/// with no separator; Glossary sorts entries by it and drops an entry whose key is already
		/// present.
		/// </summary>
		public string Key
		{
			get
			{
				return string.Format(CultureInfo.CurrentCulture,
							"{0}{1}{3}{4}{5}{6}{7}{8}",
							Name, ObjName, ObjOwner, Database, Server, Link, Type, SqlType.ToString(),
							ObjType.ToString());
			}
		}

		public string Link { get; set; }

		public string Name { get; set; }

		public string ObjName { get; set; }

		public string ObjOwner { get; set; }

		public GlossaryObjectType ObjType { get; set; }

		public string Server { get; set; }

		public ObjectType SqlType { get; set; }

		public string Type { get; set; }

		public string TypeLen { get; set; }

		public string ToTableRow()
		{
			StringBuilder res = new StringBuilder();

			res.Append("<tr>\n");
			HtmlFilesRelations.Instance.Enter();
			HtmlFilesRelations.Instance.Leave();
			// Cells come in order: FullName linked to Link, description, type, type length, SQL
			// type text, then a kind cell.
			res.Append(HtmlHelper.TableCell(HtmlHelper.MakeHref(Link, FullName)));
			res.Append(HtmlHelper.TableCell(Description));
			res.Append(HtmlHelper.TableCell(Type));
			res.Append(HtmlHelper.TableCell(TypeLen));
			res.Append(HtmlHelper.TableCell(SqlObjectUtil.GetObjectTypeString(SqlType)));

			// The kind cell is written for Column, Parameter and None only.
			if (ObjType == GlossaryObjectType.Column)
				res.Append("<td>Column</td>\n");
			if (ObjType == GlossaryObjectType.Parameter)
				res.Append("<td>Parameter</td>\n");
			if (ObjType == GlossaryObjectType.None)
				res.Append("<td>Unknown</td>\n");


			res.Append("</tr>\n");
			return res.ToString();
		}
	}
}
