/*
 * Writes the Perspectives section. It produces a heading, a five-column summary table with one row
 * per perspective across all cubes of the context's database, and then the full documentation of
 * each perspective through a single reused PerspectiveGenerator. Both passes flatten the cubes'
 * perspectives with SelectMany in the same order, so the detail sections follow the summary rows.
 */
using System;
using System.Globalization;
using System.Linq;
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Logging;

namespace SelsaRen.Common.Documenter.SsasGenerators
{
    internal class PerspectivesGenerator : ObjectsGenerator
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PerspectivesGenerator"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        public PerspectivesGenerator(SsasDatabaseContext context) : base(context) {}

        /// <summary>
        /// Generates a perspectives document.
        /// </summary>
        internal override void Generate(DocumentGenerator generator)
        {
            Logger.Info("Perspectives generation started");

            generator.SetStyle(StyleTypes.Header);

            generator.InsertHtml("<h3>Perspectives</h3>");

            generator.WriteLine("List of perspectives");

            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.WriteLine("Perspectives");

            generator.SetStyle(StyleTypes.TableCaption);

            // Five equal columns of 20 add up to 100 inside an overall width of 95.
            generator.StartTable(
                new[]
                {
                    new WidthDescription(20, true),
                    new WidthDescription(20, true),
                    new WidthDescription(20, true),
                    new WidthDescription(20, true),
                    new WidthDescription(20, true),
                },
                new WidthDescription(95, true));

            //Caption row
            generator.SaveStyle();
            generator.InsertCell();
            generator.RestoreStyle();
            generator.Write("Name");
            generator.InsertCell();
            generator.Write("Table count");
            generator.InsertCell();
            generator.Write("Column count");
            generator.InsertCell();
            generator.Write("Is loaded");
            generator.InsertCell();
            generator.Write("Last schema update");
            generator.EndRow();

            generator.SaveStyle();
            generator.SetStyle(StyleTypes.Table);

            // Perspectives of every cube are listed together, so same-named perspectives in two
            // cubes appear as separate rows.
            foreach (var perspective in Context.Database.Cubes.SelectMany(cube => cube.Perspectives))
            {
                generator.InsertCell();
                generator.InsertHyperlink(perspective.Name);
                generator.InsertCell();
                generator.InsertHyperlink(perspective.Dimensions.Count.ToString());
                generator.InsertCell();
                // The column count adds the attribute counts of all the perspective's dimensions;
                // for example, dimensions with 3 and 5 attributes give 8, and no dimensions give
                // 0.
                generator.InsertHyperlink(perspective.Dimensions.Sum(dimension => dimension.Attributes.Count).ToString());
                generator.InsertCell();
                generator.InsertHyperlink(perspective.IsLoaded.ToString());
                generator.InsertCell();
                // Invariant culture gives the same date-and-time text on every machine, unlike the
                // current-culture long dates used in the mining section.
                generator.InsertHyperlink(perspective.LastSchemaUpdate.ToString(CultureInfo.InvariantCulture));
                generator.EndRow();
            }

            generator.EndTable();
            generator.RestoreStyle();

            generator.WriteLine(" ");

            // One instance serves every perspective, and SetPerspective replaces the stored
            // perspective before each Generate, so the two calls must stay in this order.
            var perspectiveGenerator = new PerspectiveGenerator(Context);

            foreach (var perspective in Context.Database.Cubes.SelectMany(cube => cube.Perspectives))
            {
                perspectiveGenerator.SetPerspective(perspective);
                perspectiveGenerator.Generate(generator);
            }

            Logger.Info("Perspectives generation finished");
        }
    }
}
