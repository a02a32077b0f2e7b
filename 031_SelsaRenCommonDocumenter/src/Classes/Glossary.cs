/*
 * Collects column and parameter entries into a two-level sorted index, then writes the glossary as
 * HTML pages. AddItem groups entries by name in ObjectCollection, keys them inside each group by
 * GlossaryObject.Key so repeats are dropped, and holds a lock while doing so. MakeGlossaryFile
 * runs over whatever has been added: for each name in sorted order it has MakeFile write one page
 * from MakeTable's rows, then it writes an index page linking every page with its entry count.
 */
using System;
using System.Text;
using System.Globalization;
using System.Collections;
using System.Collections.Generic;
using SelsaRen.Common.Documenter.Classes.Options;

namespace SelsaRen.Common.Documenter.Classes
{
	public class Glossary
	{
		/// <summary>
		/// Maps each glossary name to an inner SortedList of GlossaryObject entries keyed by their
		/// Key, so both names and entries come out sorted.
		/// </summary>
		private readonly SortedList _objectCollection = new SortedList();
		/// <summary>
		/// Names in the order they were first added, without duplicates; AddItem keeps it in step
		/// with ObjectCollection.
		/// </summary>
		private readonly ArrayList _objectNamesCollection = new ArrayList();
		private readonly DocFiles _files;
		private readonly DocOptions _options;
		private readonly object _lockObject = new object();

		public SortedList ObjectCollection => _objectCollection;
		public ArrayList ObjectNamesCollection => _objectNamesCollection;

		public Glossary(DocFiles files, DocOptions options)
		{
			_files = files;
			_options = options;
			NewGlossary();
		}

		public void AddItem(string name, string objName, string objOwner, string objDatabase, string objServer,
							string link, string type, string typeLen, ObjectType sqlType, GlossaryObjectType objType,
							string description)
		{
			lock (_lockObject)
			{
				// An empty name is ignored, so nothing is grouped under an empty key.
				if (name.Length == 0)
					return;

				// Parameter names lose a leading @, so parameter @id and column id fall under the
				// same name id.
				if (objType == GlossaryObjectType.Parameter && name.StartsWith("@", StringComparison.Ordinal))
				{
					name = name.Substring(1);
				}

				GlossaryObject obj = new GlossaryObject
				{
					ObjType = objType,
					SqlType = sqlType,
					Link = link,
					Type = type,
					TypeLen = typeLen,
					Name = name,
					ObjName = objName,
					Description = description,
					ObjOwner = objOwner,
					Database = objDatabase,
					Server = objServer
				};

				// The owner is formatted once so its emptiness can be tested; when empty, the
				// owner part and its dot are left out, giving server.database.object.
				string owner = SqlObjectUtil.ObjectName(_options.DbOptions.OptionalItems.ShowDefaultOwner, obj.ObjOwner);
				obj.FullName = SqlObjectUtil.ObjectName(_options.DbOptions.OptionalItems.ShowDefaultOwner, obj.Server) +
							   "." +
							   SqlObjectUtil.ObjectName(_options.DbOptions.OptionalItems.ShowDefaultOwner, obj.Database) + "." +
							   (owner.Length == 0 ? string.Empty : owner + ".") +
							   SqlObjectUtil.ObjectName(_options.DbOptions.OptionalItems.ShowDefaultOwner, obj.ObjName);

				// The first entry for a name creates its group and records the name; an entry
				// whose Key is already in the group is dropped, keeping the first one.
				if (!ObjectCollection.ContainsKey(name))
				{
					ObjectCollection.Add(name, new SortedList());
					ObjectNamesCollection.Add(name);
				}
				SortedList sl = (SortedList)ObjectCollection[name];
				if (!sl.ContainsKey(obj.Key))
					sl.Add(obj.Key, obj);

			}
		}

		public SortedList MakeGlossaryFile()
		{
			SortedList output = new SortedList();
			StringBuilder allContent = new StringBuilder();
			_files.InitGlossaryOutputDirectory();
			string glossaryItemPath;
			// A 1-based running number put into each page's file name; after the loop, j == 1
			// means there were no names.
			int j = 1;
			IDictionaryEnumerator en = ObjectCollection.GetEnumerator();
			while (en.MoveNext())
			{
				string key = en.Key as string;
				// Passing true makes MakeFile write the page; it returns the page URL and the
				// name's entry count.
				Tuple<string, int> items = MakeFile(key, j, true);
				glossaryItemPath = items.First;
				int count = items.Second;
				output.Add(key, glossaryItemPath);
				// Raises this thread's nesting level while the row is built and lowers it after,
				// so the pair must stay balanced.
				HtmlFilesRelations.Instance.Enter();
				string row = HtmlHelper.MakeRow(
					new[]
					{
						HtmlHelper.MakeHref("../" + glossaryItemPath, key),
						count.ToString(CultureInfo.InvariantCulture)
					});
				allContent.Append(row);
				HtmlFilesRelations.Instance.Leave();
				j++;
			}

			StringBuilder glossaryIndexHtml = new StringBuilder(Templates.Instance["glossary_index.htm"]);
			// The COLUMNS block is chosen by whether the glossary is empty, and disabled outright
			// only when it is empty and empty sections are not shown.
			HtmlHelper.SelectBlock(glossaryIndexHtml, "COLUMNS", j == 1);
			if (j == 1 && !_options.ShowEmptySections)
				HtmlHelper.DisableBlock(glossaryIndexHtml, "COLUMNS", j == 1);

			glossaryIndexHtml.Replace("<!--ROW_LIST-->", allContent.ToString());
			// TOTAL_ROWS counts distinct names, not entries.
			glossaryIndexHtml.Replace("<!--TOTAL_ROWS-->",
									  ObjectCollection.Count.ToString(CultureInfo.CurrentCulture));
			glossaryIndexHtml.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(_options));
			glossaryIndexHtml.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(_options));
			// CHM output links the server index by bare name; other formats step up one directory
			// with ../.
			if (_options.OutputOptions.Options == OutputFormatEnum.Chm)
				glossaryIndexHtml.Replace("<!--HREF_DBOVERVIEW-->", HtmlHelper.MakeOptionalHref("srv_index.htm", "Server index", _options));
			else
				glossaryIndexHtml.Replace("<!--HREF_DBOVERVIEW-->", HtmlHelper.MakeOptionalHref("../" + "srv_index.htm", "Server index", _options));

			glossaryItemPath = DocFiles.GetGlossaryPath("glossary_index.htm");
			_files.WriteResultFile(glossaryItemPath, glossaryIndexHtml.ToString(), new TopBottomContent(string.Empty, string.Empty, string.Empty, string.Empty, string.Empty));

			return output;
		}

		public Tuple<string, int> MakeTable(string name)
		{
			StringBuilder res = new StringBuilder();
			int items = 0;

			// An unknown name yields an empty string and a count of zero.
			if (ObjectCollection.ContainsKey(name))
			{
				SortedList sl = (SortedList)ObjectCollection[name];

				IDictionaryEnumerator en = sl.GetEnumerator();
				while (en.MoveNext())
				{
					GlossaryObject obj = en.Value as GlossaryObject;
					res.Append(obj.ToTableRow());
				}

				items = sl.Count;
			}

			return new Tuple<string, int>(res.ToString(), items);
		}

		public void NewGlossary()
		{
			ObjectCollection.Clear();
		}

		private Tuple<string, int> MakeFile(string name, int id, bool writeFile)
		{
			int rowCount = 0;
			// The id keeps file names apart: name id with id 3 gives glossary_id_3.htm before
			// ASCII encoding.
			string glossaryItemPath = DocFiles.EncodeFileNameAscii("glossary_<item>.htm".Replace("<item>", name + "_" + id.ToString(CultureInfo.InvariantCulture)));
			// The URL is taken from the bare file name before glossaryItemPath is replaced by the
			// full path used for writing.
			string refPath = DocFiles.GetGlossaryUrl(glossaryItemPath);
			glossaryItemPath = DocFiles.GetGlossaryPath(glossaryItemPath);
			// With writeFile false nothing is written and the count stays 0; only the URL is
			// returned.
			if (writeFile)
			{
				StringBuilder file = new StringBuilder(Templates.Instance["glossary_name.htm"]);
				file.Replace("<!--ITEM_NAME-->", name);
				Tuple<string, int> items = MakeTable(name);
				rowCount = items.Second;
				file.Replace("<!--ROW_LIST-->", items.First);
				file.Replace("<!--TOTAL_ROWS-->", rowCount.ToString(CultureInfo.CurrentCulture));
				file.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(_options));
				file.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(_options));
				if (_options.OutputOptions.Options == OutputFormatEnum.Chm)
					file.Replace("<!--HREF_DBOVERVIEW-->", HtmlHelper.MakeOptionalHref("srv_index.htm", "Server index", _options));
				else
					file.Replace("<!--HREF_DBOVERVIEW-->", HtmlHelper.MakeOptionalHref("../" + "srv_index.htm", "Server index", _options));
				_files.WriteResultFile(glossaryItemPath, file.ToString(), new TopBottomContent(string.Empty, string.Empty, string.Empty, string.Empty, string.Empty));
			}

			return new Tuple<string, int>(refPath, rowCount);
		}
	}
}
