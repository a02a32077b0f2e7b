using System;
using System.Collections.Generic;
using System.Globalization;
using SelsaRen.Common.Dependency;
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Internal;
using SelsaRen.Common.Documenter.Internal.DataSources;
using SelsaRen.Common.Scripting;
using SSRSLoader.Interfaces.CatalogItems;

namespace SelsaRen.Common.Documenter.Helpers
{
    /// <summary>
    /// What the engine and the generators read from and write through the output writer besides the page
    /// itself: the filter of the run, the parse-error handler, the errors met on
    /// the way, the report items read from the report servers, and the links between the parts of the page.
    /// A link and the bookmark it points to are named by the same parts (the context, the object, the
    /// sub-object or section), so a link written before or after its bookmark finds it.
    /// </summary>
    internal partial class DocumentGenerator
    {
        private readonly Dictionary<string, string> m_anchors = new Dictionary<string, string>(StringComparer.Ordinal);

        /// <summary>
        /// Whether a first tab (top-level heading) has been written in this run; the SSRS generators write their
        /// heading while it is unset.
        /// </summary>
        internal static bool m_isFirstTabAdded;

        internal static List<IFolder> Folders { get; } = new List<IFolder>();
        internal static List<IReport> Reports { get; } = new List<IReport>();
        internal static List<ISharedDataSet> SharedDataSets { get; } = new List<ISharedDataSet>();
        internal static List<IDataSource> DataSources { get; } = new List<IDataSource>();
        internal static string CurrentTableauServer { get; set; }

        /// <summary>Errors met while the sources were read; the run goes on and reports them at the end.</summary>
        internal static List<Exception> Errors { get; } = new List<Exception>();

        internal static void AddError(Exception error)
        {
            Errors.Add(error);
        }

        internal Filter Filter { get; set; }

        /// <summary>Steps of the whole run: one for the server's own pages and one per database documented.</summary>
        internal int FullProgressMax { get; private set; }

        internal void SetFullProgressStep(int databaseCount, string serverVersion)
        {
            FullProgressMax = databaseCount + 1;
        }

        private readonly LinkHelper m_linkHelper = new LinkHelper();

        /// <summary>
        /// The columns and parameters of the documented objects, gathered by name (the data dictionary's entries), each
        /// with the objects it is used in.
        /// </summary>
        internal SortedDictionary<string, ColumnParameterUsages> ColumnParameterUsages { get; } = new SortedDictionary<string, ColumnParameterUsages>(StringComparer.OrdinalIgnoreCase);

        internal void ProcessColumnParameterUsage(IDatabaseContext<IDatabaseDatasource> context, ISqlObject parentObject, ImageType parentImage, SqlSubObject subObject)
        {
            ColumnParameterUsages usages;
            if (!ColumnParameterUsages.TryGetValue(subObject.Name, out usages))
            {
                usages = new ColumnParameterUsages(subObject.Name, Anchor("Dictionary", subObject.Name));
                ColumnParameterUsages.Add(subObject.Name, usages);
            }
            usages.Usages.Add(new ColumnParameterUsage(context, m_linkHelper, parentObject, parentImage, subObject, Options));
        }

        internal ServerParser.ParseError OnParseError { get; set; }

        internal void StartBookmark(object context)
        {
            StartBookmark(Anchor(context));
        }

        internal void StartBookmark(object context, object item)
        {
            StartBookmark(Anchor(context, item));
        }

        internal void StartBookmark(object context, object item, object subItem)
        {
            StartBookmark(Anchor(context, item, subItem));
        }

        internal void InsertHyperlink(string text, object context)
        {
            InsertHyperlink(text, "#" + Anchor(context));
        }

        internal void InsertHyperlink(string text, object context, object item)
        {
            InsertHyperlink(text, "#" + Anchor(context, item));
        }

        internal void InsertHyperlink(string text, object context, object item, object subItem)
        {
            InsertHyperlink(text, "#" + Anchor(context, item, subItem));
        }

        /// <summary>A link to a snapshot's documentation, named by its file.</summary>
        internal void InsertHyperlink(DbSnapshotInfo snapshot)
        {
            InsertHyperlink(System.IO.Path.GetFileName(snapshot.FilePath), snapshot);
        }

        internal void InsertHyperlinkNewLine(string text, object context, object item)
        {
            InsertHyperlink(text, context, item);
            WriteLine();
        }

        internal void InsertHyperlinkNewLine(string text, object context, object item, object subItem)
        {
            InsertHyperlink(text, context, item, subItem);
            WriteLine();
        }

        /// <summary>The bookmark name of the parts: "Link1", "Link2"... given in the order the parts are first named.</summary>
        internal string Anchor(params object[] parts)
        {
            string key = string.Join("|", Array.ConvertAll(parts, KeyOf));
            string anchor;
            if (!m_anchors.TryGetValue(key, out anchor))
            {
                anchor = "Link" + (m_anchors.Count + 1).ToString(CultureInfo.InvariantCulture);
                m_anchors.Add(key, anchor);
            }
            return anchor;
        }

        private static string KeyOf(object part)
        {
            switch (part)
            {
                case null:
                    return string.Empty;
                case string text:
                    return text;
                case ServerDataSource server:
                    return "Server." + server.Server;
                case ServerContext serverContext:
                    return "Server." + serverContext.Server.Server;
                case OfflineDatabaseContext offline:
                    return "Snapshot." + offline.SnapshotInfo?.FilePath + "." + offline.SnapshotInfo?.DbName;
                case DbSnapshotInfo snapshot:
                    return "Snapshot." + snapshot.FilePath + "." + snapshot.DbName;
                case IDatabaseContext<IDatabaseDatasource> database:
                    return "Database." + database.Database.Server + "." + database.Database.Name;
                case IDatabaseDatasource databaseSource:
                    return "Database." + databaseSource.Server + "." + databaseSource.Name;
                case Scripting.Scripting scripting:
                    return "Database." + scripting.Description?.ServerName + "." + scripting.Description?.Name;
                case ServerObject serverObject:
                    return "ServerObject." + serverObject.Key;
                case ISqlObject sqlObject:
                    return "Object." + sqlObject.Key;
                case ISqlSubObject subObject:
                    return "SubObject." + subObject.Key;
                default:
                    return part.GetType().Name + "." + part;
            }
        }
    }
}
