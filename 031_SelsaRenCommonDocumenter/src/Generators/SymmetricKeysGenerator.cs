/*
 * Writes the symmetric-keys section of a database document: a bookmarked heading, a one-column
 * table of the database's symmetric keys sorted by name, then a full description of each listed
 * key. The list returned by the table generator, not the raw collection, sets the progress range
 * and drives the per-key loop. A single SymmetricKeyGenerator is reused for every key, with its
 * SymmetricKey property set before each Generate call.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal.ColumnGenerators;
using SelsaRen.Common.Documenter.Internal.DataSources;
using SelsaRen.Common.Documenter.Internal;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Documenter.Generators
{
    #region SymmetricKeysGenerator

    /// <summary>
    /// Supplies methods for generation of symmetric keys description
    /// </summary>
    internal class SymmetricKeysGenerator : ObjectsGenerator
    {
        /// <summary>
        /// Set to true by the only constructor, so the per-key descriptions are always written
        /// after the list table.
        /// </summary>
        private readonly bool generateContents;
        private readonly string linkSuffix;
        /// <summary>
        /// Points at the list object taken from context.Database.SymmetricKeys.
        /// </summary>
        private readonly List<SqlObject> objectList;

        /// <summary>
        /// Initializes a new instance of the SymmetricKeysGenerator class with the given context.
        /// </summary>
        /// <param name="context">Context of the SymmetricKeysGenerator</param>
        public SymmetricKeysGenerator(IDatabaseContext<IDatabaseDatasource> context)
            : base(context)
        {
            objectList = context.Database.SymmetricKeys;
            linkSuffix = "SymmetricKeys";
            generateContents = true;
        }

        #region Overriden methods

        /// <summary>
        /// Generate symmetric keys description into the generator's document
        /// </summary>
        /// <param name="generator">Document generator which generates the document</param>
        internal override void Generate(DocumentGenerator generator)
        {
            // Tell console that we are documenting symmetric keys
            if (ConsoleHelper.IsBatchMode)
            {
                ConsoleHelper.WriteVerboseLn(string.Format(Resources.DocumentingSymmetricKeys, Database.Name));
            }

            // Generate heading.
            generator.SetStyle(StyleTypes.Header);
            generator.StartBookmark(Context, linkSuffix);
            generator.WriteLine("List of symmetric keys");
            generator.EndBookmark();

            TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlObject> tableDescriptionKeys =
                new TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlObject>();
            tableDescriptionKeys.Header = "Symmetric keys";
            tableDescriptionKeys.TableWidth = new WidthDescription(95, true);
            tableDescriptionKeys.ObjectNameForCounter = "Symmetric key(s)";
            tableDescriptionKeys.OnEmptyList = "No symmetric keys exist";
            tableDescriptionKeys.Columns.Add(new TableColumnObjectNameGenerator());

            #region Faster sorting for large collections

            // Sorts objectList in place by name with culture-sensitive string comparison; a null
            // Name on the left-hand key would throw NullReferenceException.
            objectList.Sort(delegate(SqlObject a, SqlObject b)
            {
                return a.Name.CompareTo(b.Name);
            });

            #endregion

            // The returned list, not objectList, supplies the count for progress and the keys
            // described below.
            List<SqlObject> objects = TableGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GenerateTable(generator, Context, objectList, tableDescriptionKeys);

            if (generateContents)
            {
                // Sets the progress range before the loop; each per-key Generate call advances it
                // once through SetPartialProgressInc.
                generator.SetPartialProgressMax(GeneralHelper.GetCountProgressStepForCollection(generator.Options, objects.Count, ObjectType.SymmetricKey));

                SymmetricKeyGenerator symmetricKeyGenerator = new SymmetricKeyGenerator(Context);
                // The foreach casts each SqlObject to Sql2005SymmetricKey, so an element of any
                // other type throws InvalidCastException.
                foreach (Sql2005SymmetricKey symmetricKey in objects)
                {
                    // Tell console that we are documenting given object
                    if (ConsoleHelper.IsBatchMode)
                    {
                        ConsoleHelper.WriteVerboseLn(string.Format(Resources.Documenting, symmetricKey.Owner, symmetricKey.Name));
                    }

                    // Must be set before Generate, because DictKey, the title and every section
                    // read SymmetricKey.
                    symmetricKeyGenerator.SymmetricKey = symmetricKey;
                    symmetricKeyGenerator.Generate(generator);
                }
            }
        }
        #endregion
    }

    #endregion
}
