// Stand-in for Microsoft.Web.Administration (IIS 7+ management; not served on NuGet): no IIS here, so the
// sites, application pools and configuration sections that the callers set are kept in an XML file
// (applicationHost.xml under the common application data folder, or MWA_APPLICATIONHOST_FILE) that CommitChanges writes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace Microsoft.Web.Administration
{
	public enum ProcessModelIdentityType
	{
		SpecificUser
	}

	public class ServerManager : IDisposable
	{
		private readonly HostState m_state;

		public ServerManager()
		{
			m_state = File.Exists(StatePath) ? HostState.Load(StatePath) : new HostState();
			ApplicationPools = new ApplicationPoolCollection(m_state.ApplicationPools);
			Sites = new SiteCollection(m_state.Sites);
		}

		public static string StatePath
		{
			get
			{
				return Environment.GetEnvironmentVariable("MWA_APPLICATIONHOST_FILE")
					?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "applicationHost.xml");
			}
		}

		public ApplicationPoolCollection ApplicationPools { get; private set; }

		public SiteCollection Sites { get; private set; }

		public Configuration GetApplicationHostConfiguration()
		{
			return new Configuration(m_state.Sections);
		}

		public void CommitChanges()
		{
			m_state.Save(StatePath);
		}

		public void Dispose()
		{
		}
	}

	public class HostState
	{
		public List<ApplicationPool> ApplicationPools = new List<ApplicationPool>();
		public List<Site> Sites = new List<Site>();
		public List<ConfigurationSection> Sections = new List<ConfigurationSection>();

		public static HostState Load(string path)
		{
			using (var stream = File.OpenRead(path))
				return (HostState)new XmlSerializer(typeof(HostState)).Deserialize(stream);
		}

		public void Save(string path)
		{
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
			using (var stream = File.Create(path))
				new XmlSerializer(typeof(HostState)).Serialize(stream, this);
		}
	}

	public class ApplicationPoolCollection : IEnumerable<ApplicationPool>
	{
		private readonly List<ApplicationPool> m_pools;

		internal ApplicationPoolCollection(List<ApplicationPool> pools)
		{
			m_pools = pools;
		}

		public ApplicationPool Add(string name)
		{
			if (m_pools.Any(p => p.Name == name))
				throw new ArgumentException("Application pool already exists: " + name);
			var pool = new ApplicationPool { Name = name };
			m_pools.Add(pool);
			return pool;
		}

		public void Remove(ApplicationPool pool)
		{
			m_pools.Remove(pool);
		}

		public IEnumerator<ApplicationPool> GetEnumerator()
		{
			return m_pools.GetEnumerator();
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}

	public class ApplicationPool
	{
		public ApplicationPool()
		{
			ProcessModel = new ProcessModel();
			Recycling = new Recycling();
		}

		public string Name { get; set; }
		public string ManagedRuntimeVersion { get; set; }
		public ProcessModel ProcessModel { get; set; }
		public Recycling Recycling { get; set; }
	}

	public class ProcessModel
	{
		public ProcessModelIdentityType IdentityType { get; set; }
		public string UserName { get; set; }
		public string Password { get; set; }
		[XmlIgnore]
		public TimeSpan IdleTimeout { get; set; }
		[XmlElement("IdleTimeout")]
		public long IdleTimeoutTicks { get { return IdleTimeout.Ticks; } set { IdleTimeout = new TimeSpan(value); } }
	}

	public class Recycling
	{
		public Recycling()
		{
			PeriodicRestart = new PeriodicRestart();
		}

		public PeriodicRestart PeriodicRestart { get; set; }
	}

	public class PeriodicRestart
	{
		[XmlIgnore]
		public TimeSpan Time { get; set; }
		[XmlElement("Time")]
		public long TimeTicks { get { return Time.Ticks; } set { Time = new TimeSpan(value); } }
	}

	public class SiteCollection : IEnumerable<Site>
	{
		private readonly List<Site> m_sites;

		internal SiteCollection(List<Site> sites)
		{
			m_sites = sites;
		}

		public Site Add(string name, string physicalPath, int port)
		{
			if (m_sites.Any(s => s.Name == name))
				throw new ArgumentException("Site already exists: " + name);
			var site = new Site { Name = name, Port = port };
			var root = new Application { Path = "/" };
			root.VirtualDirectories.Add(new VirtualDirectory { Path = "/", PhysicalPath = physicalPath });
			site.Applications.Add(root);
			m_sites.Add(site);
			return site;
		}

		public void Remove(Site site)
		{
			m_sites.Remove(site);
		}

		public IEnumerator<Site> GetEnumerator()
		{
			return m_sites.GetEnumerator();
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}

	public class Site
	{
		public Site()
		{
			Applications = new ApplicationCollection();
		}

		public string Name { get; set; }
		public int Port { get; set; }
		public ApplicationCollection Applications { get; set; }
	}

	public class ApplicationCollection : List<Application>
	{
		public Application this[string path]
		{
			get { return this.FirstOrDefault(a => a.Path == path); }
		}
	}

	public class Application
	{
		public Application()
		{
			VirtualDirectories = new VirtualDirectoryCollection();
		}

		public string Path { get; set; }
		public string ApplicationPoolName { get; set; }
		public VirtualDirectoryCollection VirtualDirectories { get; set; }
	}

	public class VirtualDirectoryCollection : List<VirtualDirectory>
	{
		public VirtualDirectory this[string path]
		{
			get { return this.FirstOrDefault(d => d.Path == path); }
		}
	}

	public class VirtualDirectory
	{
		public string Path { get; set; }
		public string PhysicalPath { get; set; }
	}

	public class Configuration
	{
		private readonly List<ConfigurationSection> m_sections;

		internal Configuration(List<ConfigurationSection> sections)
		{
			m_sections = sections;
		}

		public ConfigurationSection GetSection(string sectionPath, string locationPath)
		{
			var section = m_sections.FirstOrDefault(s => s.SectionPath == sectionPath && s.LocationPath == locationPath);
			if (section == null)
			{
				section = new ConfigurationSection { SectionPath = sectionPath, LocationPath = locationPath };
				m_sections.Add(section);
			}
			return section;
		}
	}

	public class ConfigurationSection
	{
		public ConfigurationSection()
		{
			Attributes = new List<ConfigurationAttribute>();
		}

		public string SectionPath { get; set; }
		public string LocationPath { get; set; }
		public List<ConfigurationAttribute> Attributes { get; set; }

		public object this[string attributeName]
		{
			get
			{
				var attribute = Attributes.FirstOrDefault(a => a.Name == attributeName);
				return attribute == null ? null : attribute.Value;
			}
			set
			{
				Attributes.RemoveAll(a => a.Name == attributeName);
				Attributes.Add(new ConfigurationAttribute { Name = attributeName, Value = value == null ? null : Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture) });
			}
		}
	}

	public class ConfigurationAttribute
	{
		public string Name { get; set; }
		public string Value { get; set; }
	}
}
