/*
 * Turns plan or deadlock XML into a JSON diagram of positioned nodes and connections. GenerateJson
 * first tries to read the XML as a deadlock report and, if that throws, loads it as an execution
 * plan. It then picks the matching builder with its default options and serializes the built
 * Diagram. It can also change whether a property counts as a favourite in each property group that
 * lists it, saving the shared property collection afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SelsaRen.Deadlocks;
using SelsaRen.ExecutionPlanModel.Props;
using SelsaRen.Plan.DataModel.Enums;
using SelsaRen.Plan.ViewModel;
using ArgumentException = System.ArgumentException;

namespace SelsaRen.Plan.Interop.Diagram
{
    public class Diagram
    {
        public List<DiagramNode> Nodes { get; set; }
        public List<DiagramConnection> Connections { get; set; }

        public Diagram()
        {
            Nodes = new List<DiagramNode>();
            Connections = new List<DiagramConnection>();
        }

        /// <summary>
        /// A null or empty property skips the toggle; otherwise that property's favourite state is
        /// inverted before the diagram is built, and an unknown name throws ArgumentException.
        /// layoutMode and rotation are used only for execution plans.
        /// </summary>
        public static string GenerateJson(string planXml, ModeEnum layoutMode, double rotation, string property = "")
        {
            if (!string.IsNullOrEmpty(property))
            {
                ToggleFavoriteProperty(property, b => !b);
            }

            DeadlockDocumentViewModel deadlockVM;
            try
            {
                deadlockVM = LoadDeadlock(planXml);
            }
            catch (Exception)
            {
                // Any failure to parse means the input is not treated as a deadlock report, and
                // the same string is then loaded as an execution plan.
                deadlockVM = null;
            }

            DiagramBuilder diagramBuilder;
            if (deadlockVM != null)
            {
                diagramBuilder = DiagramBuilder.ForDeadlocksPlan(deadlockVM, DiagramBuilderOptions.DeadlocksPlanDefaults);
            }
            else
            {
                var historyVM = LoadSqlPlan(planXml);
                // ExecutionPlanDefaults returns a new struct on each read, so these assignments
                // change only this local copy.
                var opts = DiagramBuilderOptions.ExecutionPlanDefaults;
                opts.LayoutMode = layoutMode;
                opts.RotateDegree = rotation;
                diagramBuilder = DiagramBuilder.ForExecutionPlan(historyVM, opts);
            }
            return diagramBuilder.Build().ToJson();
        }

        public static void EnableProperty(string propertyName, bool enable)
        {
            // Sets the favourite state to enable whatever its current value.
            ToggleFavoriteProperty(propertyName, b => enable);
        }

        /// <summary>
        /// The header is matched with ordinal, case-sensitive comparison. Groups are copied to an
        /// array before their favourite lists change, and a group is changed only when the new
        /// state differs, but Save runs even when nothing changed.
        /// </summary>
        private static void ToggleFavoriteProperty(string property, Func<bool, bool> toggleFunc)
        {
            var prop = PropertiesCollection.Instance
                .AllProperties
                .FirstOrDefault(p => string.Equals(p.Header, property, StringComparison.Ordinal));
            if (prop == null)
            {
                throw new ArgumentException($"Cannot find '{property}'", nameof(property));
            }
            foreach (var gp in PropertiesCollection.Instance.AllGroups.Where(g => g.Default.HeaderProperties.Contains(prop)).ToArray())
            {
                var isFav = gp.Default.ActualFavoriteProperties.Contains(prop);
                var newIsFav = toggleFunc(isFav);
                if (isFav != newIsFav)
                {
                    if (newIsFav)
                    {
                        gp.Default.AddActualFavoriteProperty(prop);
                    }
                    else
                    {
                        gp.Default.RemoveActualFavoriteProperty(prop);
                    }
                }
            }
            PropertiesCollection.Instance.Save();
        }

        private static HistoryViewModel LoadSqlPlan(string sqlPlan)
        {
            var result = new HistoryViewModel
            {
                SqlPlanXml = sqlPlan
            };
            result.LoadSqlPlan(System.Threading.CancellationToken.None);
            return result;
        }

        private static DeadlockDocumentViewModel LoadDeadlock(string xml)
        {
            using (var reader = new StringReader(xml))
            {
                var deadlock =
                    new DeadlockDocumentViewModel(DeadlocksParser.Parse(reader));
                return deadlock;
            }
        }
    }
}
