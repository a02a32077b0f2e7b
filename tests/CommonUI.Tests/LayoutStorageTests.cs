using System;
using System.IO;
using Janus.Windows.GridEX;
using SelsaRen.Common.Misc;
using Xunit;

namespace CommonUI.Tests
{
    public class LayoutStorageTests
    {
        private sealed class Product : IProductInfo
        {
            private readonly string m_name;

            public Product(string name)
            {
                m_name = name;
            }

            public override string AdditionalInformation => string.Empty;
            public override string ProductName => m_name;
            public override Version Version => new Version(1, 2, 3);
        }

        private static GridEX Grid(params string[] columns)
        {
            var grid = new GridEX();
            foreach (string column in columns)
                grid.Columns.Add(column, column);
            return grid;
        }

        [Fact]
        public void GridLayout_SavedToTheFile_IsRestoredOnAGridOfTheSameColumns_ButNotOnAChangedGrid()
        {
            string productName = "LayoutTest" + Guid.NewGuid().ToString("N");
            var saving = LayoutStorage.GetInstance(new Product(productName));
            try
            {
                GridEX saved = Grid("Server", "Database", "Size");
                saving.InitializeLayoutHash(saved, "servers");
                saved.Columns["Database"].Width = 173;
                saved.Columns["Size"].Visible = false;
                saving.SaveGridEX(saved, "servers");
                saving.Save();
                Assert.True(File.Exists(saving.FileName));

                var reading = LayoutStorage.GetInstance(new Product(productName));
                GridEX restored = Grid("Server", "Database", "Size");
                reading.InitializeLayoutHash(restored, "servers");
                Assert.True(reading.LoadGridEX(restored, "servers"));
                Assert.Equal(173, restored.Columns["Database"].Width);
                Assert.False(restored.Columns["Size"].Visible);

                GridEX changed = Grid("Server", "Database", "Size", "Owner");
                reading.InitializeLayoutHash(changed, "servers");
                Assert.False(reading.LoadGridEX(changed, "servers"));
                Assert.True(changed.Columns["Size"].Visible);
            }
            finally
            {
                File.Delete(saving.FileName);
                Directory.Delete(Path.GetDirectoryName(saving.FileName));
            }
        }
    }
}
