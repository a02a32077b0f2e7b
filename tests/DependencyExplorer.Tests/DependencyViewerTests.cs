using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Crainiate.ERM4;
using SelsaRen.Common.Dependency;
using SelsaRen.Common.DependencyViewer.Drawing;
using SelsaRen.Common.DependencyViewer.Helpers;
using SelsaRen.Common.DependencyViewer.Shared;
using SelsaRen.Common.Documenter.Classes;
using Xunit;
using DependencyViewer = SelsaRen.Common.DependencyViewer.UI.Controls.DependencyViewer;

namespace DependencyExplorer.Tests
{
    /// <summary>
    /// The older dependency viewer (029): a database's items and their dependencies, linked as its SQL loader links them,
    /// drawn by the viewer control, which then hands the graph to the layout library.
    /// </summary>
    public class DependencyViewerTests
    {
        /// <summary>
        /// Sales: the view vOrders selects from Orders and from Archive's OldOrders (another database), the procedure
        /// AddOrder inserts into and updates Orders, Customers stands alone.
        /// </summary>
        static SchemaItemCollection Sales()
        {
            var items = new SchemaItemCollection("SRV", "Sales");
            var orders = new SchemaItem("SRV", "Sales", "dbo", "Orders", "U", "", false, 1);
            var customers = new SchemaItem("SRV", "Sales", "dbo", "Customers", "U", "", false, 2);
            var view = new SchemaItem("SRV", "Sales", "dbo", "vOrders", "V", "", false, 3);
            var procedure = new SchemaItem("SRV", "Sales", "dbo", "AddOrder", "P", "", false, 4);
            var old = new SchemaItem("SRV", "Archive", "dbo", "OldOrders", "OD", "Other Database Object", false, 5);
            items.AddRange(new[] { orders, customers, view, procedure, old });
            // as the loader links a parsed object to what it uses: the user's Parents get the used item, the used
            // item's Children get the user
            Link(view, orders, DependencyType.select);
            Link(view, old, DependencyType.select);
            Link(procedure, orders, DependencyType.insert | DependencyType.update);
            return items;
        }

        static void Link(SchemaItem user, SchemaItem used, DependencyType type)
        {
            user.Parents.Add(new DependencyItem(used, type));
            used.Children.Add(new DependencyItem(user, type));
        }

        static void WithViewer(Action<DependencyViewer> job)
        {
            using (var form = new Form { ClientSize = new Size(800, 600) })
            {
                var viewer = new DependencyViewer { Dock = DockStyle.Fill };
                form.Controls.Add(viewer);
                form.Show();
                job(viewer);
            }
        }

        static Shape ShapeOf(DependencyViewer viewer, SchemaItem item)
        {
            return viewer.DependencyViewerDiagram.Shapes[item.Key] as Shape;
        }

        /// <summary>
        /// The whole collection: a shape per item, a line per dependency (parent to child, labelled with its kinds, its
        /// tooltip naming both ends), and the drawing saved as an image. The layout library's licence is built from a
        /// placeholder key, which the library refuses: the viewer reports that and the shapes keep their places.
        /// </summary>
        [Fact]
        public void DrawsTheCollectionAndStopsAtTheLayoutLicence()
        {
            WithViewer(viewer =>
            {
                SchemaItemCollection items = Sales();
                var error = Assert.Throws<GraphException>(() => viewer.Initialize(items));
                Assert.StartsWith("An error occurred creating a new Licenser object.", error.Message);

                Elements shapes = viewer.DependencyViewerDiagram.Shapes;
                Assert.Equal(items.Select(i => i.Key).OrderBy(k => k), shapes.Keys.Cast<string>().OrderBy(k => k));
                Assert.All(items, i => Assert.True(ShapeOf(viewer, i).Visible));
                Assert.Equal("dbo.vOrders", ShapeOf(viewer, items["vOrders"]).Label.Text);

                Elements lines = viewer.DependencyViewerDiagram.Lines;
                Assert.Equal(3, lines.Count);
                var procedureLine = (Line) lines[items["Orders"].Key + "|" + items["AddOrder"].Key];
                Assert.Same(ShapeOf(viewer, items["Orders"]), procedureLine.Start.Shape);
                Assert.Equal("Insert, Update", procedureLine.Label.Text);
                Assert.Equal("Parent: dbo.Orders\r\nChild: dbo.AddOrder\r\nDependency Type(s): Insert, Update", procedureLine.Tooltip);
                // two kinds at once: the multi-dependency colour; one kind: that kind's colour
                Assert.Equal(viewer.MultiDependencyTypeColor, procedureLine.BorderColor);
                var viewLine = (Line) lines[items["Orders"].Key + "|" + items["vOrders"].Key];
                Assert.Equal(viewer.GetDependencyTypeColor(DependencyType.select), viewLine.BorderColor);
                // the line of another database's object starts at that object
                var archiveLine = (Line) lines[items["OldOrders"].Key + "|" + items["vOrders"].Key];
                Assert.Same(ShapeOf(viewer, items["OldOrders"]), archiveLine.Start.Shape);

                Assert.All(items, i => Assert.Equal(PointF.Empty, ShapeOf(viewer, i).Location));

                string file = Path.Combine(Path.GetTempPath(), "dv_" + Guid.NewGuid().ToString("N") + ".png");
                try
                {
                    viewer.SaveAsImage(file, SelsaRen.Common.DependencyViewer.Shared.ImageFormat.PNG);
                    using (var image = Image.FromFile(file))
                    {
                        Assert.True(image.Width > 0 && image.Height > 0);
                    }
                }
                finally
                {
                    File.Delete(file);
                }
            });
        }

        /// <summary>
        /// An item whose parent dependency names an unresolved item (no schema item) is drawn with the rest: the
        /// whole collection still reaches the layout, and the unresolved parent gets no line.
        /// </summary>
        [Fact]
        public void DrawsTheCollectionPastAnUnresolvedParent()
        {
            WithViewer(viewer =>
            {
                SchemaItemCollection items = Sales();
                items["vOrders"].Parents.Add(new DependencyItem(null, DependencyType.select));
                Assert.Throws<GraphException>(() => viewer.Initialize(items));

                Assert.Equal(items.Select(i => i.Key).OrderBy(k => k), viewer.DependencyViewerDiagram.Shapes.Keys.Cast<string>().OrderBy(k => k));
                Assert.Equal(3, viewer.DependencyViewerDiagram.Lines.Count);
            });
        }

        /// <summary>
        /// The filter keeps the types it names: with views only, the tables' shapes and every line touching them are
        /// hidden; with tables back, they show again.
        /// </summary>
        [Fact]
        public void FilterHidesAndShowsTypes()
        {
            WithViewer(viewer =>
            {
                SchemaItemCollection items = Sales();
                Assert.Throws<GraphException>(() => viewer.Initialize(items));

                viewer.Filters = new[] { "V", "P" };
                Assert.False(ShapeOf(viewer, items["Orders"]).Visible);
                Assert.False(items["Orders"].Actual);
                Assert.True(ShapeOf(viewer, items["vOrders"]).Visible);
                Assert.All(viewer.DependencyViewerDiagram.Lines.Values.Cast<Line>().Where(l => l.Start.Shape == ShapeOf(viewer, items["Orders"])),
                    l => Assert.False(l.Visible));

                viewer.Filters = new[] { "V", "P", "U" };
                Assert.True(ShapeOf(viewer, items["Orders"]).Visible);
                Assert.True(((Line) viewer.DependencyViewerDiagram.Lines[items["Orders"].Key + "|" + items["vOrders"].Key]).Visible);
            });
        }

        /// <summary>
        /// One item shown with what it uses and what uses it: Orders, the view and procedure that use it, nothing else.
        /// </summary>
        [Fact]
        public void ShowsOneItemWithItsNeighbours()
        {
            WithViewer(viewer =>
            {
                SchemaItemCollection items = Sales();
                viewer.DepCollection = items;
                Assert.Throws<GraphException>(() => viewer.DisplayItem(items["Orders"].Key, DependencyDisplayType.DependentAndReferenced));

                Assert.Equal(new[] { "AddOrder", "Orders", "vOrders" },
                    viewer.DependencyViewerDiagram.Shapes.Values.Cast<Shape>().Select(s => ((SchemaItem) s.Tag).Object).OrderBy(n => n, StringComparer.Ordinal));
                Assert.Equal(new[] { items["Orders"].Key }, viewer.MainObjects);
                Assert.True(viewer.HasBack);
            });
        }

        /// <summary>
        /// Options saved to a file (views as gold diamonds with blue text) and read back from it are applied to the drawn
        /// viewer: the view's shape takes them, the tables keep the viewer's defaults.
        /// </summary>
        [Fact]
        public void AppliesSavedOptions()
        {
            WithViewer(viewer =>
            {
                SchemaItemCollection items = Sales();
                Assert.Throws<GraphException>(() => viewer.Initialize(items));

                string file = Path.Combine(Path.GetTempPath(), "dvo_" + Guid.NewGuid().ToString("N") + ".xml");
                try
                {
                    var options = OptionsLoader.ViewerOptions;
                    options.Shapes[(int) ObjectType.View] = ItemStencil.Diamond;
                    options.ShapesColors[(int) ObjectType.View] = Color.Gold;
                    options.ShapesTextColors[(int) ObjectType.View] = Color.Blue;
                    OptionsLoader.SaveOptions(file);
                    var doc = new System.Xml.XmlDocument();
                    doc.Load(file);
                    Assert.True(OptionsLoader.LoadOptions(doc));
                    Assert.NotSame(options, OptionsLoader.ViewerOptions);
                }
                finally
                {
                    File.Delete(file);
                }

                OptionsLoader.ShapesOptionsToViewer(viewer, true);

                Assert.Equal(ItemStencil.Diamond, viewer.GetObjectStencil("V"));
                Shape view = ShapeOf(viewer, items["vOrders"]);
                Assert.Equal(Color.Gold.ToArgb(), view.GradientColor.ToArgb());
                Assert.Equal(Color.Blue.ToArgb(), view.Label.Color.ToArgb());
                Assert.Equal(ItemStencil.RoundedRectangle, viewer.GetObjectStencil("U"));
                Assert.Equal(Color.LightSteelBlue.ToArgb(), ShapeOf(viewer, items["Orders"]).GradientColor.ToArgb());
            });
        }
    }
}
