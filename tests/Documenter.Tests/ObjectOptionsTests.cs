using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using SelsaRen.Common.Documenter.Classes;
using SelsaRen.Common.Documenter.Classes.Batch;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Misc;
using Xunit;

namespace Documenter.Tests
{
	// The per-object option store is process-wide, so its tests share one class and run one after another.
	public class ObjectOptionsTests
	{
		static List<DbObjectOption> Options(bool columns, bool triggers)
		{
			return new List<DbObjectOption>
			{
				new DbObjectOption { Name = "Columns", Display = "Columns", Checked = columns },
				new DbObjectOption { Name = "Triggers", Display = "Triggers", Checked = triggers },
			};
		}

		[Fact]
		public void ObjectOptionsSurviveTheProjectFileRoundTrip()
		{
			DbObjectOptionCollection.Initialize();
			DbObjectOptionCollection.Add("Tables.dbo.Orders", Options(true, false));
			DbObjectOptionCollection.Add("Views.dbo.Totals", Options(false, true));

			var xml = new StringBuilder();
			DbObjectOptionCollection.ToXml(xml);
			var doc = new XmlDocument();
			doc.LoadXml(xml.ToString());

			DbObjectOptionCollection.Initialize();
			Assert.False(DbObjectOptionCollection.Contains("Tables.dbo.Orders"));
			DbObjectOptionCollection.FromXml(doc.DocumentElement);

			Assert.True(DbObjectOptionCollection.IsChecked("Tables.dbo.Orders", "Columns"));
			Assert.False(DbObjectOptionCollection.IsChecked("Tables.dbo.Orders", "Triggers"));
			Assert.False(DbObjectOptionCollection.IsChecked("Views.dbo.Totals", "Columns"));
			Assert.True(DbObjectOptionCollection.IsChecked("Views.dbo.Totals", "Triggers"));
		}

		[Fact]
		public void SetAllReachesEveryGroupWhoseTypeContainsTheNameAndNoOther()
		{
			DbObjectOptionCollection.Initialize();
			DbObjectOptionCollection.Add("Tables.dbo.Orders", Options(true, true));
			DbObjectOptionCollection.Add("SysTables.sys.objects", Options(true, true));
			DbObjectOptionCollection.Add("Views.dbo.Totals", Options(true, true));

			DbObjectOptionCollection.SetAll("TABLE", "columns", false);

			Assert.False(DbObjectOptionCollection.IsChecked("Tables.dbo.Orders", "Columns"));
			Assert.False(DbObjectOptionCollection.IsChecked("SysTables.sys.objects", "Columns"));
			Assert.True(DbObjectOptionCollection.IsChecked("Views.dbo.Totals", "Columns"));
			Assert.True(DbObjectOptionCollection.IsChecked("Tables.dbo.Orders", "Triggers"));
			// an unknown object reads as unchecked instead of failing
			Assert.False(DbObjectOptionCollection.IsChecked("Tables.dbo.Missing", "Columns"));
		}

		[Fact]
		public void ExternalPropertiesAloneGiveTheBatchCommandTheirEmptyItemAlone()
		{
			ProductInfo.Instance.Initialize(SelsaRenProductId.Test, new Version(1, 0));
			var project = new DocProject();
			project.Options.EmptySections.Options = EmptySectionsOptions.None;
			project.Options.EmptySections.ShowExternalProperties = true;

			Assert.Contains("/em:exp ", new ProjectAsBatchModel(project).BatchCommand);
			Assert.False(project.Options.ShowEmptyNodes);
		}
	}
}
