/*
 * Writes the asymmetric keys chapter of a database document. It writes a bookmarked header, a
 * name-sorted summary table of the keys, then a full section for each key using one reused
 * AsymmetricKeyGenerator. The per-key loop walks the list returned by GenerateTable, and the count
 * of that list sets the progress range.
 */
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal;
using SelsaRen.Common.Documenter.Internal.ColumnGenerators;
using SelsaRen.Common.Documenter.Internal.DataSources;
using SelsaRen.Common.Scripting;
using System.Collections.Generic;

namespace SelsaRen.Common.Documenter.Generators
{
    internal class AsymmetricKeysGenerator : ObjectsGenerator
    {
        private readonly bool generateContents;
        private readonly string linkSuffix;
        private readonly List<SqlObject> objectList;

        public AsymmetricKeysGenerator(IDatabaseContext<IDatabaseDatasource> context)
            : base(context)
        {
            // Read from the context's database in the constructor. Generate sorts it by name
            // before building the table.
            objectList = context.Database.AsymmetricKeys;
            // Used as the bookmark name around the chapter header.
            linkSuffix = "AsymmetricKeys";
            generateContents = true;
        }

        internal override void Generate(DocumentGenerator generator)
        {
            if (ConsoleHelper.IsBatchMode)
            {
                ConsoleHelper.WriteVerboseLn(string.Format(Resources.DocumentingAsymmetricKeys, Database.Name));
            }

            generator.SetStyle(StyleTypes.Header);
            generator.StartBookmark(Context, linkSuffix);
            generator.WriteLine(Resources.LIST_OF_ASYMMETRIC_KEYS);
            generator.EndBookmark();
            var description = new TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlObject>();
            description.TableWidth = new WidthDescription(95d, true);
            description.Header = "Asymmetric keys";
            description.ObjectNameForCounter = "Asymmetric key(s)";
            description.OnEmptyList = "No asymmetric keys exist";
            description.Columns.Add(new TableColumnObjectNameGenerator());
            // List.Sort reorders in place, and string.CompareTo compares with the current culture,
            // so keys appear alphabetically by name under that culture.
            objectList.Sort(
                delegate (SqlObject a, SqlObject b)
                {
                    return a.Name.CompareTo(b.Name);
                });

            List<SqlObject> list = TableGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GenerateTable(
                generator, Context, objectList, description);
            if (generateContents)
            {
                // The progress maximum is derived from the number of keys in the list returned by
                // the table step.
                generator.SetPartialProgressMax(GeneralHelper.GetCountProgressStepForCollection(generator.Options, list.Count, ObjectType.AsymmetricKey));
                // One generator serves every key. SetAsymmetricKey replaces the stored key before
                // each Generate, so these two calls must stay in this order.
                var keyGenerator = new AsymmetricKeyGenerator(Context);
                // The foreach casts each SqlObject to Sql2005AsymmetricKey, so an entry of another
                // type would throw InvalidCastException.
                foreach (Sql2005AsymmetricKey item in list)
                {
                    if (ConsoleHelper.IsBatchMode)
                    {
                        ConsoleHelper.WriteVerboseLn(string.Format(Resources.Documenting, item.Owner, item.Name));
                    }

                    keyGenerator.SetAsymmetricKey(item);
                    keyGenerator.Generate(generator);
                }
            }
        }
    }
}
