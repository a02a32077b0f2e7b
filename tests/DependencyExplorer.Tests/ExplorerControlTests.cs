using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using DependencyExplorer.Model.Database_Model;
using SelsaRen.Common.DependencyExplorer.Export;
using SelsaRen.Common.DependencyExplorer.Model;
using SelsaRen.Common.DependencyExplorer.UI;
using Xunit;

namespace DependencyExplorer.Tests
{
    /// <summary>
    /// The explorer control and its controller: a project file of saved object models drawn as a graph, one object hidden
    /// through the object browser's filter, and the graph that is left exported to an image file.
    /// </summary>
    public class ExplorerControlTests
    {
        static ObjectModel Table(string name, params string[] references)
        {
            var table = (TableViewModel) ImageWrapperTests.Table(name, references);
            table.Columns = new List<ColumnModel>
            {
                new ColumnModel { Name = name + "Id", NativeTypeName = "int", IsPrimaryKey = true },
                new ColumnModel { Name = "Name", NativeTypeName = "nvarchar(50)", IsNull = true }
            };
            return table;
        }

        /// <summary>
        /// A project file of three saved tables (Orders referring to Customers and Products) loaded and drawn by the control's
        /// controller in a shown form, with Products hidden through the object browser.
        /// </summary>
        static void WithDrawnGraph(Action<DependencyExplorerControl, string> job)
        {
            string folder = Path.Combine(Path.GetTempPath(), "dec_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", folder);
            try
            {
                DeContext model = DeContext.Instance;
                model.HiddenNodes.Clear();
                model.Objects = new List<ObjectModel>
                {
                    Table("Customers"), Table("Products"), Table("Orders", "Customers", "Products")
                };
                string file = Path.Combine(folder, "Sales.axde");
                model.SaveProject(file);
                model.Objects = null;
                model.LoadProject(file);
                // the project the New dialog makes: the database the objects were read from
                var project = new AnalyzeProject();
                project.SetDefaults();
                project.CurrentSession.ServerName = "(local)";
                project.CurrentSession.DatabaseName = "Sales";
                model.CurrentProject = project;

                using (var form = new System.Windows.Forms.Form { ClientSize = new Size(1024, 700) })
                {
                    // the control lays the graph out through its window, as in the program's form
                    var control = new DependencyExplorerControl { Dock = System.Windows.Forms.DockStyle.Fill };
                    form.Controls.Add(control);
                    form.Show();
                    control.Controller.CreateGraph();
                    Assert.Equal(3, control.Graph.Nodes.Count);
                    Assert.Equal(2, control.Graph.Edges.Count);

                    // Unchecking an object in the object browser hides its node and the edges to it.
                    control.Controller.HideOrUnhideGraphNodeFromObjectBrowser("dbo.Products", "Table", false);
                    Assert.Equal(new[] { "Customers", "Orders" }, control.Graph.Nodes
                        .Select(n => ((global::DependencyExplorer.View.Styles.NodeStyle.NodeStyle) n.Style).Object.ObjectName).OrderBy(n => n));
                    Assert.Equal(1, control.Graph.Edges.Count);
                    job(control, folder);
                }
            }
            finally
            {
                DeContext.Instance.HiddenNodes.Clear();
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void ControllerDrawsSavedObjectsHidesOneAndExportsTheRestAsAnImage()
        {
            WithDrawnGraph((control, folder) =>
            {
                control.Controller.ApplyLayout("Hierarchical");
                control.GraphControl.UpdateContentRect();
                string image = Path.Combine(folder, "Sales.jpeg");
                control.Controller.ExportAsImage(image);

                Assert.True(new FileInfo(image).Length > 0);
                using (var picture = Image.FromFile(image))
                    Assert.True(picture.Width > 100 && picture.Height > 50, picture.Width + " x " + picture.Height);
            });
        }

        [Fact]
        public void DependencyListOfTheObjectsShownIsExportedAsXml()
        {
            WithDrawnGraph((control, folder) =>
            {
                string file = Path.Combine(folder, "Sales.xml");
                new DependencyListExport("xml").ExportToXml(file, control.GraphControl);

                XElement list = XElement.Load(file);
                Assert.Equal(new[] { "Customers", "Orders" }, list.Elements("Object").Select(o => (string) o.Attribute("Name")).OrderBy(n => n));
                XElement orders = list.Elements("Object").Single(o => (string) o.Attribute("Name") == "Orders");
                Assert.Equal(new[] { "dbo.Customers" }, orders.Elements("References").Select(r => (string) r.Attribute("Schema") + "." + (string) r.Attribute("Name")));
            });
        }

        [Fact]
        public void ProjectSavedByTheControllerOpensWithItsObjectsAndHiddenObject()
        {
            WithDrawnGraph((control, folder) =>
            {
                string file = Path.Combine(folder, "Sales.dep");
                control.Controller.SaveAsProject(file);
                control.Controller.ClearGraph();
                DeContext.Instance.HiddenNodes.Clear();
                Assert.Equal(0, control.Graph.Nodes.Count);

                control.Controller.LoadProject(file);
                Assert.Equal(new[] { "Customers", "Orders" }, control.Graph.Nodes
                    .Select(n => ((global::DependencyExplorer.View.Styles.NodeStyle.NodeStyle) n.Style).Object.ObjectName).OrderBy(n => n));
                Assert.Equal(1, control.Graph.Edges.Count);
                Assert.Equal(new[] { "Products" }, DeContext.Instance.HiddenNodes
                    .Select(n => ((global::DependencyExplorer.View.Styles.NodeStyle.NodeStyle) n.Style).Object.ObjectName));
                Assert.Equal("Sales", DeContext.Instance.CurrentProject.Database);
            });
        }

        /// <summary>
        /// With the key separator option (on by default) a table's primary keys are drawn first; drawing leaves the
        /// table's own column list in its order.
        /// </summary>
        [Fact]
        public void DrawingColumnsWithTheKeysFirstKeepsTheTablesColumnOrder()
        {
            var table = (TableViewModel) Table("OrderLines");
            table.Columns = new[] { "Note", "Price", "OrderId", "Quantity", "LineNo" }
                .Select(n => new ColumnModel { Name = n, NativeTypeName = "int", IsPrimaryKey = n == "OrderId" || n == "LineNo" }).ToList();
            var style = new global::DependencyExplorer.View.Styles.NodeStyle.NodeStyle(table);
            var node = new yWorks.Graph.DefaultGraph().CreateNode(new yWorks.Geometry.RectD(0, 0, 200, 160), style);
            using (var bitmap = new Bitmap(220, 180))
            using (var graphics = Graphics.FromImage(bitmap))
                global::DependencyExplorer.View.Styles.NodeStyle.DrawShowColumnsTable.DrawColumns(node, graphics, style, table.Columns,
                    new Point(10, 60), 80, 10, new StringFormat());

            Assert.Equal(new[] { "Note", "Price", "OrderId", "Quantity", "LineNo" }, table.Columns.Select(c => c.Name));
        }
    }
}
