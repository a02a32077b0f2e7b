/*
 * Writes a bookmarked contract list for a database as a name and description table sorted by name.
 * It then writes a full section for each contract returned by the table call, using one reused
 * ContractGenerator. Unlike the certificate list, no field switches the per-object sections off.
 * The sort acts directly on Database.Contracts.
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
    internal class ContractsGenerator : ObjectsGenerator
    {
        public ContractsGenerator(IDatabaseContext<IDatabaseDatasource> context) : base(context)
        {
        }

        internal override void Generate(DocumentGenerator generator)
        {
            if (ConsoleHelper.IsBatchMode)
            {
                ConsoleHelper.WriteVerboseLn(String.Format(Resources.DocumentingContracts, Database.Name));
            }
            generator.SetStyle(StyleTypes.Header);
            // The literal "Contracts" is the bookmark key that links to this list use.
            generator.StartBookmark(Context, "Contracts");
            generator.WriteLine("List of contracts");
            generator.EndBookmark();
            TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlObject> tableDesc = new TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlObject>();
            tableDesc.Header = "Contracts";
            tableDesc.OnEmptyList = "No contracts exist";
            tableDesc.TableWidth = new WidthDescription(95, true);
            tableDesc.CheckObject = null;
            tableDesc.ObjectNameForCounter = "Contract(s)";
            tableDesc.Columns.Add(new TableColumnObjectNameGenerator());
            tableDesc.Columns.Add(new TableColumnDescriptionGenerator());
            // Sorts the database's own list in place using culture-sensitive string.CompareTo. The
            // order of equal names is not guaranteed.
            Database.Contracts.Sort((SqlObject a, SqlObject b) => a.Name.CompareTo(b.Name));
            List<SqlObject> objects = TableGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GenerateTable(generator,
                                                                                                    Context,
                                                                                                    Database.Contracts,
                                                                                                    tableDesc);
            // The progress maximum comes from the count GenerateTable returned, and each
            // ContractGenerator.Generate call advances progress once.
            generator.SetPartialProgressMax(GeneralHelper.GetCountProgressStepForCollection(generator.Options, objects.Count,
                                                                            ObjectType.Contract));     
            ContractGenerator contractsGenerator = new ContractGenerator(Context);
            // The foreach casts each returned SqlObject to Sql2005Contract, so any other element
            // type would throw InvalidCastException.
            foreach (Sql2005Contract con in objects)
            {
                if (ConsoleHelper.IsBatchMode)
                {
                    ConsoleHelper.WriteVerboseLn(String.Format(Resources.Documenting, con.Owner, con.Name));
                }
                // One generator instance is reused, and reassigning Contract also changes the
                // DictKey that selects its option flags.
                contractsGenerator.Contract = con;
                contractsGenerator.Generate(generator);
            }
        }


    }
}
