/*
 * Writes the defaults section of a database document: a bookmarked header, then a table of default
 * objects sorted by name, with name, owner, description and script value columns. When built from
 * the context alone, it documents the database's own defaults. In that case it also sets the
 * partial progress maximum and hands each listed default to one reused DefaultGenerator for a
 * detail entry. When given an explicit list and bookmark suffix, it writes only the table. Either
 * way, the sort reorders the supplied list in place.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal;
using SelsaRen.Common.Documenter.Internal.ColumnGenerators;
using SelsaRen.Common.Documenter.Internal.DataSources;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Documenter.Generators
{
    internal class DefaultsGenerator : ObjectsGenerator
    {
        #region constructor

        /// <summary>
        /// Set to true only by the context constructor. It decides whether the progress setup and
        /// the per-default detail entries follow the table.
        /// </summary>
        readonly bool m_generateContents;

        /// <summary>
        /// Name passed to StartBookmark for the header. It is "Defaults" in the whole-database case
        /// and supplied by the caller otherwise.
        /// </summary>
        readonly string m_linkSuffix;

        readonly List<SqlObject> m_objectList;

        public DefaultsGenerator(IDatabaseContext<IDatabaseDatasource> context) 
            : base(context)
        {
            m_objectList = context.Database.Defaults;
            m_linkSuffix = "Defaults";
            m_generateContents = true;
        }

        /// <summary>
        /// Builds a table-only generator over the caller's list. Generate sorts that same list
        /// object in place, so the caller sees the new order.
        /// </summary>
        public DefaultsGenerator(IDatabaseContext<IDatabaseDatasource> context, List<SqlObject> objectList, string linkSuffix)
            : base(context)
        {
            m_objectList = objectList;
            m_linkSuffix = linkSuffix;
            m_generateContents = false;
        }

        #endregion

        #region methods

        internal override void Generate(DocumentGenerator generator)
        {
            if (ConsoleHelper.IsBatchMode)
            {
                ConsoleHelper.WriteVerboseLn(string.Format( Resources.DocumentingDefaults, Database.Name));
            }

            generator.SetStyle(StyleTypes.Header);
            generator.StartBookmark(Context, m_linkSuffix);
            generator.WriteLine("List of defaults");
            generator.EndBookmark();

            TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlObject> description = new TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlObject>();
            description.Header = "Defaults";

            description.TableWidth = new WidthDescription(95, true);
            description.ObjectNameForCounter = "defaults(s)";
            description.OnEmptyList = "No defaults exist";

            description.Columns.Add(new TableColumnObjectNameGenerator());
            description.Columns.Add(new TableColumnOwnerGenerator(Database));
            description.Columns.Add(new TableColumnDescriptionGenerator());

            // The fourth column reads each object's text through DelegateHelper.GetExpression and
            // renders it as an SQL script cell captioned "Value".
            description.Columns.Add(new TableColumnSqlScriptGenerator<SqlObject>(new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GetStringDataSimple(DelegateHelper.GetExpression), "Value"));

            #region sort

            // The sort uses string.CompareTo, which compares using the current culture. Because it
            // sorts m_objectList itself, context.Database.Defaults is reordered when the first
            // constructor was used. An object with a null Name in the left-hand position would
            // throw.
            m_objectList.Sort(new Comparison<SqlObject>(
                                                (a, b) =>
                                                {
                                                    return a.Name.CompareTo(b.Name);
                                                }));

            #endregion

            // The detail loop iterates the list returned by GenerateTable, not m_objectList, and
            // the progress range is sized from its count.
            List<SqlObject> list = TableGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GenerateTable(generator, Context, m_objectList, description);
            if (m_generateContents)
            {
                #region progress

                generator.SetPartialProgressMax(GeneralHelper.GetCountProgressStepForCollection(generator.Options, list.Count, ObjectType.Default));

                #endregion

                // One detail generator is reused for every default, so SetDefaultObject must come
                // before each Generate call.
                DefaultGenerator d = new DefaultGenerator(Context);
                // The foreach casts each element to SqlDefault, so an element of any other
                // SqlObject type would throw InvalidCastException.
                foreach (SqlDefault obj in list)
                {
                    if (ConsoleHelper.IsBatchMode)
                    {
                        ConsoleHelper.WriteVerboseLn(string.Format(Resources.Documenting, obj.Owner, obj.Name));
                    }

                    d.SetDefaultObject(obj);
                    d.Generate(generator);
                }
            }
        }

        #endregion
    }
}
