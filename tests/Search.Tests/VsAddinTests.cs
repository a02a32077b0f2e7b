using System;
using System.Linq;
using System.Windows.Forms;
using EnvDTE;
using EnvDTE80;
using Extensibility;
using SelsaRen.Search.Forms;
using SelsaRen.Search.Msvs;
using SelsaRen.Search.Options;
using Xunit;

namespace Search.Tests
{
    /// <summary>The Visual Studio search add-in as the host joins it: through its loader (113), which loads 112.</summary>
    [Collection("Search options")]
    public class VsAddinTests
    {
        private const string ProgId = "SelsaRen.Search.Msvs.MsvsCommandTarget";

        [Fact]
        public void AFoundObjectIsSelectedInServerExplorerThroughTheNavigationTheAddinRegisters()
        {
            // Server Explorer: the data connection of server SRV, database Sales, and the table Orders under it
            var selected = new System.Collections.Generic.List<object>();
            var orders = FakeHost.Of<UIHierarchyItem>(f => f.Set("get_Name", "Orders").On("Select", args => { selected.Add(args[0]); return null; }));
            var connection = FakeHost.Of<UIHierarchyItem>(f => f.Set("get_Name", "SRV.Sales.dbo"));
            var dataConnections = FakeHost.Of<UIHierarchyItem>(f => f.Set("get_Name", "Data Connections")
                .Set("get_UIHierarchyItems", FakeHost.Make(typeof(UIHierarchyItems), i => i.On("GetEnumerator", args => new[] { connection }.GetEnumerator()))));
            var serverExplorer = FakeHost.Of<UIHierarchy>(f => f.On("GetItem", args =>
                (string)args[0] == "Data Connections" ? dataConnections : (string)args[0] == @"Data Connections\SRV.Sales.dbo\Tables\Orders" ? orders : null));
            bool activated = false;
            var window = FakeHost.Make(typeof(Window), w => w.Set("get_Object", serverExplorer).On("Activate", args => activated = true));
            var windows = FakeHost.Of<EnvDTE.Windows>(f => f.Set("Item", window));
            var dte = FakeHost.Of<DTE2>(f => f.Set("get_Version", "8.0").Set("get_Windows", windows));
            var addIn = FakeHost.Of<AddIn>(f => f.Set("get_ProgID", ProgId));

            var loader = new MsvsCommandTarget();
            using (var closer = new Timer { Interval = 100 })
            {
                // the menus need the host's command bars, which this host lacks: the error is reported and closed
                closer.Tick += (s, e) => { foreach (Form open in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray()) open.Close(); };
                closer.Start();
                Array custom = new object[0];
                loader.OnConnection(dte, ext_ConnectMode.ext_cm_AfterStartup, addIn, ref custom);

                // the search screens navigate through the explorer the add-in registered on connecting
                var contracts = loader.CommandTargetType.Assembly.GetType("SelsaRen.Search.Contracts.ContractsManager");
                object navigation = contracts.GetProperty("ObjectExplorerManager").GetValue(null);
                navigation.GetType().GetMethod("InvokeNavigateToNode").Invoke(navigation,
                    new object[] { new SelsaRen.Common.Db.CurrentSession("SRV", "Sales", true, null, null), "Table", "dbo", "Orders", null });
            }

            Assert.Equal(new object[] { vsUISelectionType.vsUISelectionTypeSelect }, selected.ToArray());
            Assert.True(activated);
        }

        [Fact]
        public void OptionsCommandThroughTheLoaderBindsTheSavedShortcutsToTheAddinsCommands()
        {
            ApplicationOptions.Instance.Load();
            var shortcuts = ApplicationOptions.Instance.Public.ShortcutOptionsPublic;
            shortcuts.ObjectSearchCheck = true;
            shortcuts.ObjectSearchLetter = "Ctrl+Shift+O";
            shortcuts.TextSearchCheck = false;
            ApplicationOptions.Instance.Save();

            var bindings = new System.Collections.Generic.Dictionary<string, object>();
            var commands = FakeHost.Of<Commands>(f => f.On("Item", args =>
                FakeHost.Make(typeof(Command), c => c.On("set_Bindings", value => bindings[(string)args[0]] = value[0]))));
            // Visual Studio 2005 (8.0): the loader takes SelsaRen.Search.Msvs.dll; nothing selected in Server Explorer
            var serverExplorer = FakeHost.Of<UIHierarchy>(f => f.Set("get_SelectedItems", new object[0]));
            var windows = FakeHost.Of<EnvDTE.Windows>(f => f.Set("Item", FakeHost.Make(typeof(Window), w => w.Set("get_Object", serverExplorer))));
            var dte = FakeHost.Of<DTE2>(f => f.Set("get_Version", "8.0").Set("get_Windows", windows).Set("get_Commands", commands));
            var addIn = FakeHost.Of<AddIn>(f => f.Set("get_ProgID", ProgId));

            Form seen = null;
            bool callbackSet = false;
            DateTime until = DateTime.Now.AddSeconds(30);
            using (var opener = new Timer { Interval = 50 })
            {
                // the add-in is loaded from its file as the host loads it: its screens are matched by name
                opener.Tick += (s, e) =>
                {
                    if (seen != null || DateTime.Now > until)
                    {
                        // a message the command shows afterwards (a reported error) is closed too
                        foreach (Form open in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray())
                            open.Close();
                        return;
                    }
                    var form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().FullName == typeof(SearchOptionsForm).FullName);
                    if (form == null)
                        return;
                    seen = form;
                    callbackSet = form.GetType().GetField("SCCallback").GetValue(form) != null;
                    form.DialogResult = DialogResult.OK;
                };
                opener.Start();

                var loader = new MsvsCommandTarget();
                Array custom = new object[0];
                // loaded from the command line: no menus are built
                loader.OnConnection(dte, ext_ConnectMode.ext_cm_CommandLine, addIn, ref custom);
                Assert.Equal("SelsaRen.Search.Msvs", loader.CommandTargetType.Assembly.GetName().Name);

                object variantIn = null, variantOut = null;
                bool handled = false;
                loader.Exec(ProgId + ".Options", vsCommandExecOption.vsCommandExecOptionDoDefault, ref variantIn, ref variantOut, ref handled);
            }

            Assert.NotNull(seen);
            Assert.True(callbackSet);
            Assert.Equal(new object[] { "Global::Ctrl+Shift+O" }, (object[])bindings[ProgId + ".DatabaseObjectSearchMenu"]);
            Assert.Empty((object[])bindings[ProgId + ".DatabaseTextSearchMenu"]);
        }
    }
}
