using System;
using System.Collections.Generic;
using System.Data.Entity.Core;
using System.IO;
using System.Linq;
using System.Reflection;
using SelsaRen.Defrag.Shared;
using SelsaRen.Defrag.Shared.Data;
using SelsaRen.Defrag.Shared.Data.Exceptions;
using Xunit;

namespace Defrag.Tests
{
	public class PredictionTests
	{
		private static List<DateFrag> Days(params double[] fragmentation)
		{
			return fragmentation.Select((f, i) => new DateFrag { Date = DateTimeOffset.UtcNow.AddDays(i), Fragmentation = f, Size = 100 + i }).ToList();
		}

		[Fact]
		public void SlowGrowthWarnsWhenThirtyPercentIsDaysAway()
		{
			// 16,18,20,22 % a day: from the last sample 30% is 4 days away, 100% 39 days.
			var prediction = new Prediction(new Index { Id = 7, Name = "IX_Orders" }, Days(16, 18, 20, 22));

			Assert.Equal(4, prediction.Fragmentation30, 6);
			Assert.Equal(39, prediction.Fragmentation100, 6);
			Assert.True(prediction.IsForAlert(PredictionType.Fragmentation));
			var alert = prediction.GenerateAlert(PredictionType.Fragmentation);
			Assert.Equal(ServiceLogEntryLevel.Warning, alert.Level);
			Assert.Contains("'IX_Orders' will reach 30%", alert.Message);
			Assert.Equal(7, prediction.IndexId);
		}

		[Fact]
		public void FastGrowthIsFatalAndTakesPrecedence()
		{
			// 40,55,70,85 %: every level, 100% included, falls within the week.
			var prediction = new Prediction(new Index { Name = "IX_Hot" }, Days(40, 55, 70, 85));

			Assert.True(prediction.IsForAlert(PredictionType.Fragmentation));
			var alert = prediction.GenerateAlert(PredictionType.Fragmentation);
			Assert.Equal(ServiceLogEntryLevel.Fatal, alert.Level);
			Assert.Contains("100%", alert.Message);
		}

		[Fact]
		public void StableOrFarOffIndexGivesNoAlert()
		{
			Assert.False(new Prediction(new Index { Name = "IX_Flat" }, Days(12, 12, 12, 12)).IsForAlert(PredictionType.Fragmentation));
			// Size grows 1 page a day from 100: doubling is far off.
			Assert.False(new Prediction(new Index { Name = "IX_Slow" }, Days(1, 2, 3, 4)).IsForAlert(PredictionType.Size));
		}
	}

	public class RepositoryConnectionTests : IDisposable
	{
		private readonly FieldInfo m_pathField = typeof(RepositoryConnection).GetField("FilePath", BindingFlags.NonPublic | BindingFlags.Static);
		private readonly string m_oldPath;
		private readonly string m_dir = Path.Combine(Path.GetTempPath(), "defrag-tests-" + Guid.NewGuid().ToString("N"));

		public RepositoryConnectionTests()
		{
			m_oldPath = (string)m_pathField.GetValue(null);
			m_pathField.SetValue(null, Path.Combine(m_dir, "crdconnection.dat"));
		}

		public void Dispose()
		{
			m_pathField.SetValue(null, m_oldPath);
			if (Directory.Exists(m_dir))
				Directory.Delete(m_dir, true);
		}

		[Fact]
		public void SavedConnectionIsReadBackAndNotStoredInPlainText()
		{
			Assert.Null(RepositoryConnection.Load().ConnectionString);

			new RepositoryConnection { ConnectionString = "Data Source=repo;Initial Catalog=Defrag", AgentEndpointAddress = "net.tcp://agent:53124" }.Save();

			var loaded = RepositoryConnection.Load();
			Assert.Equal("Data Source=repo;Initial Catalog=Defrag", loaded.ConnectionString);
			Assert.Equal("net.tcp://agent:53124", loaded.AgentEndpointAddress);
			var raw = File.ReadAllBytes(Path.Combine(m_dir, "crdconnection.dat"));
			Assert.DoesNotContain("Initial Catalog", System.Text.Encoding.UTF8.GetString(raw));
		}

		[Fact]
		public void DamagedFileLoadsAsEmptyConnection()
		{
			Directory.CreateDirectory(m_dir);
			File.WriteAllBytes(Path.Combine(m_dir, "crdconnection.dat"), new byte[40]);

			Assert.Null(RepositoryConnection.Load().ConnectionString);
		}
	}

	public class CommandLineAndErrorTests
	{
		[Fact]
		public void SlashArgumentsAreReadByKey()
		{
			var args = new[] { "/Control=Install", "LocalSystem", "/Quiet" };

			Assert.Equal("Install", CommandLineHelper.GetArgValue(args, "Control"));
			Assert.Equal(string.Empty, CommandLineHelper.GetArgValue(args, "Quiet"));
			Assert.Null(CommandLineHelper.GetArgValue(args, "LocalSystem"));
		}

		[Fact]
		public void RepositoryErrorsAreWrappedOnce()
		{
			var wrapped = RepositoryException.Wrap(new EntityException("provider failed"));
			Assert.IsType<RepositoryException>(wrapped);
			Assert.False(string.IsNullOrEmpty(wrapped.Message));
			Assert.Same(wrapped, RepositoryException.Wrap(wrapped));

			var other = new InvalidOperationException();
			Assert.Same(other, RepositoryException.Wrap(other));
		}
	}
}
