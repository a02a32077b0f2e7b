/*
 * Manages the server's operators. ReloadList fills the selection list and this collection with
 * every operator the scripting layer reports. ReloadMetadata rebuilds the collection from
 * analyzable operators only. Documenting writes the operator listing page plus one page per
 * analyzable operator, adding a server TOC node for the listing at level 1 and one child per
 * operator at level 2. Both reload paths pass operators through a name-keyed SortedList, so they
 * are wrapped in name order.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Text;
using SelsaRen.Common.Db;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Controls.Classes;
using SelsaRen.Common.Documenter.Properties;
using SelsaRen.Common.Logging;
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.Scripting;
using System.Linq;

namespace SelsaRen.Common.Documenter.Classes.Objects
{
	public class OperatorCollection : ServerLevelBaseCollection<Operator>
	{
		public OperatorCollection(Instance server) : base(server)
		{
		}
		public override string DocumentingString
		{
			get { return DocCommon.UpdateStrings(strings.DocumentingOperators); }
		}
		public override string ReloadingString
		{
			get { return DocCommon.UpdateStrings(strings.ReloadingOperators); }
		}
		public override SqlVersion StartCompatibility
		{
			get { return SqlVersion.SqlAzureV12; }
		}
		public override ObjectType Type
		{
			get { return ObjectType.Operator; }
		}
		public override void Documenting(DocOptions options, DocFiles files, StatusReporting status, ChmToc toc,
			ChmIndex index, Glossary glossary)
		{
            Logger.Info("Documenting OperatorCollection started.");

			var rows = new StringBuilder();
			var sb = new StringBuilder(Templates.Instance["Operators.htm"]);
			// cnt drives the TOC decision, the block selection, the progress step count and the
			// displayed total; it equals the number of loop iterations because both use the
			// Analyzable filter.
			var cnt = this.Cast<Operator>().Count(obj => obj.Analyzable);

			// The listing's TOC node is added only when there is at least one operator or
			// ShowEmptyNodes is on.
			if (options.ShowEmptyNodes || cnt != 0)
				toc.Add2ServerToc("Operators", files.GetServerUrl(@"Operators.htm"), 1);

			HtmlHelper.SelectBlock(sb, "OPERATORS", cnt == 0);
			if (!options.ShowEmptySections)
				HtmlHelper.DisableBlock(sb, "OPERATORS", cnt == 0);
			status.InitPartial(cnt);

			foreach (var op in this.Cast<Operator>().Where(op => op.Analyzable).OrderBy(s1 => s1.Name))
			{
				status.NextPartial(false,SqlDatabaseObject.ObjectName(op.Name, options.DbOptions.OptionalItems.ShowDefaultOwner));
				if (status.StopProcess)
					throw new UserBrokenProcessException();

                rows.Append(HtmlHelper.MakeRow(new[]
                {
                    HtmlHelper.MakeObjectHref(op, options.DbOptions.OptionalItems.ShowDefaultOwner),
                    op.Category
                }));
					
				HtmlFilesRelations.Instance.Enter();

				toc.Add2ServerToc(op.Name, op.Url, 2);
				op.Documenting(options, files, index, glossary);
				HtmlFilesRelations.Instance.Leave();
			}

			sb.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(options));
			sb.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(options));
			sb.Replace("<!--ROW_LIST-->", rows.ToString());
			sb.Replace("<!--TOTAL_ROWS-->", cnt.ToString(CultureInfo.CurrentCulture));
			sb.Replace("<!--HREF_SRVOVERVIEW-->",
				HtmlHelper.MakeOptionalHref(@"serveroverview.htm", "Server overview", options));

			files.WriteResultFile(files.GetServerPath("Operators.htm"), sb.ToString(), new TopBottomContent(Server.ServerInfo.ServerName, string.Empty,
				"Operator", string.Empty, string.Empty));

            Logger.Info("Documenting OperatorCollection started successfully.");
		}
		public override void ReloadList(MsSQLConnection db, SelectionCollection objects)
		{
			// Fill list. With all unanalyzable objects  too.
			var scripting = new Scripting.Scripting();
			scripting.Init(db.Connection);
			scripting.ReloadObjectsList(SqlObjClass.Operator);
			// Keyed by operator name, so Add throws ArgumentException if two operators report the
			// same name; iterating Values then yields them in name order.
			var orderedList = new SortedList<string, SelsaRen.Common.ServerScripting.Operator>();
			foreach (SelsaRen.Common.ServerScripting.Operator op in scripting.Operators)
				orderedList.Add(op.Name, op);
			foreach (var op in orderedList.Values)
			{
				var o = new Operator(Server, op);
				var ident = new ObjectIdent(o.Key, o.Name);
				// New idents enter the selection as true, while existing ones keep their current
				// value; Contains keeps a repeated reload from adding the same operator to the
				// collection twice.
				if (!objects.Objects.ContainsKey(ident))
					objects.Add(ident, true);
				if (!Contains(o))
					Add(o);
			}
		}
		public override void ReloadMetadata(MsSQLConnection db, ObjectSelection objects, StatusReporting status)
		{
			// Cleared first so the collection holds only what this pass adds.
			Clear();
			var scripting = new Scripting.Scripting();
			scripting.Init(db.Connection);

			var toAnalyze = new StringCollection();

			foreach (var ident in
				objects.ObjectsByType[ObjectType.Operator].Objects.Keys)
			{
                if (SqlObject.GetAnalyzable(Server.Objects, ident, ObjectType.Operator))
					toAnalyze.Add(ident.Name);
			}
			scripting.Reload(SqlObjClass.Operator);
			var orderedList = new SortedList<string, SelsaRen.Common.ServerScripting.Operator>();
			foreach (SelsaRen.Common.ServerScripting.Operator op in scripting.Operators)
				orderedList.Add(op.Name, op);

			// The step count covers every operator, including those not added below, so each one
			// reports progress and can trigger a stop.
			status.InitPartial(orderedList.Count);
			foreach (SelsaRen.Common.ServerScripting.Operator oper in orderedList.Values)
			{
				var op1 = new Operator(Server, oper);

                var statusString = string.Format(CultureInfo.CurrentCulture, strings.ReloadingObject,
                    SqlDatabaseObject.ObjectName(oper.Name, Server.CommonOptions.DbOptions.OptionalItems.ShowDefaultOwner));
				status.NextPartial(true, statusString);
				if (status.StopProcess)
					throw new UserBrokenProcessException();
                // Only operators that GetAnalyzable accepts against Server.Objects end up in the
                // collection.
                if (SqlObject.GetAnalyzable(Server.Objects, op1))
                    Add(op1);
			}
		}

		/// <summary>
		/// Matches on Key with a linear scan, so each check costs time proportional to Count.
		/// </summary>
		bool Contains(Operator o)
		{
			for (int i = 0; i < Count; i++)
			{
				if (this[i].Key == o.Key) return true;
			}
			return false;
		}
	}
}
