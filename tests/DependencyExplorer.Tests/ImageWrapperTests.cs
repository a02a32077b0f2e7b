using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading.Tasks;
using DependencyExplorer.Model.Database_Model;
using SelsaRen.Common.Dependency;
using SelsaRen.Common.DependencyExplorer.Model;
using SelsaRen.Common.DependencyExplorer.Integration;
using SelsaRen.Common.DependencyExplorer.Model.Types;
using Xunit;

namespace DependencyExplorer.Tests
{
    /// <summary>
    /// The documenter's image wrapper starts the dependency explorer's console program, has it load
    /// a database's objects and draw one object's dependency graph to an image file.
    /// </summary>
    public class ImageWrapperTests
    {
        internal static ObjectModel Table(string name, params string[] references)
        {
            var table = new TableViewModel { ServerName = "(local)", DatabaseName = "Sales", SchemaName = "dbo", ObjectName = name, ObjectClass = ItemClass.Table };
            table.ObjectType = "Table";
            table.Dependencies = references.Select(r => new DependencyModel
            {
                ServerName = "(local)", DatabaseName = "Sales", SchemaName = "dbo", ObjectName = r, DependencyType = DependencyType.Foreign
            }).ToList();
            return table;
        }

        /// <summary>
        /// Three tables, Orders referring to Customers and Products, saved as the explorer saves its
        /// object models (T-SQL parsing of a live database or snapshot needs the grammar tables of 145,
        /// which are missing).
        /// </summary>
        static string SavedObjects(string folder)
        {
            DeContext.Instance.Objects = new List<ObjectModel> { Table("Customers"), Table("Products"), Table("Orders", "Customers", "Products") };
            string file = Path.Combine(folder, "Sales.axde");
            DeContext.Instance.SaveProject(file);
            return file;
        }

        /// <summary>
        /// A saved project loads back; a file of another list type is refused and the objects stay.
        /// </summary>
        [Fact]
        public void ProjectLoadsOnlyTheObjectModelsSaveProjectWrites()
        {
            string file = Path.GetTempFileName();
            try
            {
                var context = new DeContext { Objects = new List<ObjectModel> { new ObjectModel { ObjectName = "V" }, Table("Orders", "V") } };
                context.SaveProject(file);
                context.Objects = null;
                context.LoadProject(file);
                Assert.Equal("V", context.Objects[1].Dependencies[0].ObjectName);

                using (var output = File.Create(file))
                    new BinaryFormatter().Serialize(output, new Collection<ObjectModel> { Table("T") });
                context.LoadProject(file);
                Assert.IsType<List<ObjectModel>>(context.Objects);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void WrapperExportsAnObjectsDependencyGraphAsAnImage()
        {
            string folder = Path.Combine(Path.GetTempPath(), "de_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            // The wrapper and its console share the temp folder under the user's local application data.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", folder);
            try
            {
                string snapshot = SavedObjects(folder);
                string image = Path.Combine(folder, "Orders.jpeg");
                var run = Task.Run(() =>
                {
                    DependencyExplorerWrapper.Initialize("(local)", "Sales", string.Empty, 100, 3, LayoutType.Hierarchical,
                        DependencyDisplayType.All, false, snapshot);
                    return DependencyExplorerWrapper.CreateImage("(local)", "Sales", "dbo", "Orders", image);
                });
                Assert.True(run.Wait(TimeSpan.FromMinutes(3)), "the console did not answer");
                Assert.True(run.Result);
                Assert.True(File.Exists(image));
                Assert.True(new FileInfo(image).Length > 0);
                using (var picture = Image.FromFile(image))
                    Assert.True(picture.Width > 200 && picture.Height > 50, picture.Width + " x " + picture.Height);

                // An object the database does not hold gives no image, and the wrapper says so.
                string missing = Path.Combine(folder, "Missing.jpeg");
                Assert.False(DependencyExplorerWrapper.CreateImage("(local)", "Sales", "dbo", "Missing", missing));
                Assert.False(File.Exists(missing));
            }
            finally
            {
                DependencyExplorerWrapper.StopDependencyConsole();
                Directory.Delete(folder, true);
            }
        }
    }
}
