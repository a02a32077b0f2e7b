/*
 * Simulated server and machine settings for test data. TestServers starts with a random database
 * count and fixed query-load figures, and TestMachines groups servers under a name.
 */
namespace SelsaRen.Monitor.Crd.Api.TestDataFeeder
{
	using System;
	using System.Collections.Generic;

	public class TestServers
	{
		public TestServers()
		{
			var r = new Random();
			// Random.Next excludes its upper bound, so this gives 10 to 99.
			this.NumDatabases = r.Next(10, 100);
			this.QueryDelay = 35;
			this.Failure = 0.001;
			this.QueryNumberPerSec = 1000;
			this.QueryAvgDuration = 25;
		}

		/// <summary>
		/// this() runs first, so the defaults are set before Name.
		/// </summary>
		public TestServers(string name) : this()
		{
			this.Name = name;
		}

		public string Name { get; set; }
		public int NumDatabases { get; set; }
		public int QueryDelay { get; set; }
		public double Failure { get; set; }
		public int QueryNumberPerSec { get; set; }
		public double QueryAvgDuration { get; set; }
	}

	public class TestMachines
	{
		public string Name { get; set; }
		public string Ip { get; set; }
	    public List<TestServers> Servers { get; set; }
	}
}
