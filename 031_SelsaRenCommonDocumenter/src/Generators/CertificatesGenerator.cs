/*
 * Writes the certificate list for a database and then a full section for each listed certificate.
 * Generate writes a bookmarked header, sorts the database's certificate list by name and renders
 * it as a one-column table. It then hands each object returned by the table call to a single
 * reused CertificateGenerator. The progress maximum is set from that returned count before the
 * per-object sections run, and each section advances progress once.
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
    internal class CertificatesGenerator : ObjectsGenerator
    {
        /// <summary>
        /// Set to true in the constructor and never changed, so the per-certificate sections are
        /// always written.
        /// </summary>
        private readonly bool generateContents;
        private readonly string linkSuffix;
        /// <summary>
        /// Refers to the database's own Certificates list rather than a copy, so the sort in
        /// Generate reorders that list in place.
        /// </summary>
        private readonly List<SqlObject> objectList;

        public CertificatesGenerator(IDatabaseContext<IDatabaseDatasource> context) : base(context)
        {
            objectList = context.Database.Certificates;
            linkSuffix = "Certificates";
            generateContents = true;
        }


        internal override void Generate(DocumentGenerator generator)
        {
            if (ConsoleHelper.IsBatchMode)
            {
                ConsoleHelper.WriteVerboseLn(String.Format(Resources.DocumentingCertificates, Database.Name));
            }
            generator.SetStyle(StyleTypes.Header);
            generator.StartBookmark(Context, linkSuffix);
            generator.WriteLine("List of certificates");
            generator.EndBookmark();

            TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlObject> tableDesc = new TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlObject>();
            tableDesc.TableWidth = new WidthDescription(95, true);
            tableDesc.Header = "Certificates";
            tableDesc.ObjectNameForCounter = "Certificate(s)";
            tableDesc.OnEmptyList = "No certificates exist";
            tableDesc.Columns.Add(new TableColumnObjectNameGenerator());

            // Uses string.CompareTo, which compares names using the current culture. List.Sort is
            // not stable, so certificates with equal names may end up in either order.
            objectList.Sort((SqlObject a, SqlObject b) => a.Name.CompareTo(b.Name));


            // The details loop and the progress count use the list that GenerateTable returns, not
            // objectList.
            List<SqlObject> objects = TableGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GenerateTable(generator,
                                                                                                 Context, objectList,
                                                                                                 tableDesc);
            if (generateContents)
            {
                generator.SetPartialProgressMax(
                    GeneralHelper.GetCountProgressStepForCollection(generator.Options, objects.Count,
                                                                    ObjectType.Certificate));
                CertificateGenerator objectsGenerator = new CertificateGenerator(Context);

                // The foreach casts each SqlObject to Sql2005Certificate, so an element of any
                // other type would throw InvalidCastException.
                foreach (Sql2005Certificate obj in objects)
                {
                    if (ConsoleHelper.IsBatchMode)
                    {
                        ConsoleHelper.WriteVerboseLn(String.Format(Resources.Documenting, obj.Owner, obj.Name));
                    }
                    // A single generator instance is reused, and reassigning Certificate also
                    // changes the DictKey it uses.
                    objectsGenerator.Certificate = obj;
                    objectsGenerator.Generate(generator);
                }
            }
        }
    }
}
