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
    #region SynonymsGenerator

    /// <summary>
    /// Supplies methods for generation of synonyms description
    /// </summary>
    internal class SynonymsGenerator : ObjectsGenerator
    {
        /// <summary>
        /// True for the full-section constructor and false for the list-only one, which writes the
        /// table without per-synonym detail sections.
        /// </summary>
        private readonly bool generateContents;
        private readonly string linkSuffix;
        private readonly List<SqlObject> objectList;

        /// <summary>
        /// Initializes a new instance of the SynonymsGenerator class with the given context.
        /// </summary>
        /// <param name="context">Context of the SynonymsGenerator</param>
        public SynonymsGenerator(IDatabaseContext<IDatabaseDatasource> context)
            : base(context)
        {
            // Refers to the database's own list, so the in-place sort below also reorders
            // context.Database.Synonyms.
            objectList = context.Database.Synonyms;
            linkSuffix = "Synonyms";
            generateContents = true;
        }

        /// <summary>
        /// Initializes a new instance of the SynonymsGenerator class with the given context, 
        /// object list and link suffix.
        /// </summary>
        /// <param name="context">Context of the SynonymsGenerator</param>
        /// <param name="objectList">List of objects</param>
        /// <param name="linkSuffix">Suffix of link</param>
        public SynonymsGenerator(IDatabaseContext<IDatabaseDatasource> context, List<SqlObject> objectList, string linkSuffix)
            : base(context)
        {
            // The caller's list is stored as is and later sorted in place. The given linkSuffix
            // names the bookmark, so it has to differ from other lists in the same document.
            this.objectList = objectList;
            this.linkSuffix = linkSuffix;
            generateContents = false;
        }

        #region Overriden methods

        /// <summary>
        /// Generate synonyms description into the generator's document
        /// </summary>
        /// <param name="generator">Document generator which generates the document</param>
        internal override void Generate(DocumentGenerator generator)
        {
            // Tell console that we are documenting synonyms
            if (ConsoleHelper.IsBatchMode)
            {
                // Printed in both modes, even when only the list is generated.
                ConsoleHelper.WriteVerboseLn(string.Format(Resources.DocumentingSynonyms, Database.Name));
            }

            // Generate heading.
            generator.SetStyle(StyleTypes.Header);
            // The bookmark name comes from linkSuffix, which lets a list-only instance sit
            // elsewhere under its own target.
            generator.StartBookmark(Context, linkSuffix);
            generator.WriteLine("List of synonyms");
            generator.EndBookmark();

            TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlObject> tableDescriptionSynonyms =
                new TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlObject>();
            tableDescriptionSynonyms.Header = "Synonyms";
            tableDescriptionSynonyms.TableWidth = new WidthDescription(95, true);
            // The counter text is lower case here, unlike "Symmetric key(s)".
            tableDescriptionSynonyms.ObjectNameForCounter = "synonym(s)";
            tableDescriptionSynonyms.OnEmptyList = "No synonyms exist";
            tableDescriptionSynonyms.Columns.Add(new TableColumnObjectNameGenerator());
            tableDescriptionSynonyms.Columns.Add(new TableColumnOwnerGenerator(Database));
            tableDescriptionSynonyms.Columns.Add(new TableColumnDescriptionGenerator());
            tableDescriptionSynonyms.Columns.Add(new TableColumnCreationDateGenerator());

            #region Faster sorting for large collections

            // The list is sorted by name, culture-sensitive, before the table is built. A null
            // Name on the left throws NullReferenceException.
            objectList.Sort(delegate(SqlObject a, SqlObject b)
            {
                return a.Name.CompareTo(b.Name);
            });

            #endregion

            // The returned list drives the detail sections, keeping them in table order.
            List<SqlObject> objects = TableGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GenerateTable(generator, Context, objectList, tableDescriptionSynonyms);

            if (generateContents)
            {
                // Only the full section reports progress; the list-only mode skips
                // SetPartialProgressMax and any detail output.
                generator.SetPartialProgressMax(GeneralHelper.GetCountProgressStepForCollection(generator.Options, objects.Count, ObjectType.Synonym));

                // One instance is reused and repointed at each synonym through its Synonym
                // property.
                SynonymGenerator synonymGenerator = new SynonymGenerator(Context);
                // Each element is cast to Sql2005Synonym, so a list holding any other type throws
                // InvalidCastException.
                foreach (Sql2005Synonym synonym in objects)
                {
                    // Tell console that we are documenting given object
                    if (ConsoleHelper.IsBatchMode)
                    {
                        ConsoleHelper.WriteVerboseLn(string.Format(Resources.Documenting, synonym.Owner, synonym.Name));
                    }

                    synonymGenerator.Synonym = synonym;
                    synonymGenerator.Generate(generator);
                }
            }
        }
        #endregion
    }

    #endregion
}
