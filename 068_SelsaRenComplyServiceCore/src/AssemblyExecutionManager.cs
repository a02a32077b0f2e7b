using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using SelsaRen.Comply.Service.Core.Logging;

namespace SelsaRen.Comply.Service.Core
{
	public class AssemblyExecutionManager
	{
		private readonly Dictionary<string, AssemblyHost> m_hosts = new Dictionary<string, AssemblyHost>(StringComparer.OrdinalIgnoreCase);

		public AssemblyExecutionManager()
		{
			IgnoreAssemblyNameRegexList = new List<string>();
		}

		public List<string> IgnoreAssemblyNameRegexList { get; private set; }

		public bool LoadAssembly(string assemblyPath, string appDomainName)
		{
			string fullPath = Path.GetFullPath(assemblyPath);
			var setup = new AppDomainSetup
			{
				ApplicationBase = Path.GetDirectoryName(fullPath),
				ConfigurationFile = fullPath + ".config",
			};
			AppDomain domain = AppDomain.CreateDomain(appDomainName, null, setup);
			try
			{
				var host = (AssemblyHost)domain.CreateInstanceFromAndUnwrap(typeof(AssemblyHost).Assembly.Location, typeof(AssemblyHost).FullName);
				if (!host.Load(fullPath, IgnoreAssemblyNameRegexList.ToArray()))
				{
					AppDomain.Unload(domain);
					return false;
				}
				m_hosts[fullPath] = host;
				return true;
			}
			catch (Exception ex)
			{
				Logger.Error("Error loading assembly {0} into AppDomain {1}: {2}", fullPath, appDomainName, ex);
				AppDomain.Unload(domain);
				return false;
			}
		}

		public TResult Execute<TArg, TResult>(string assemblyPath, TArg argument, Func<Assembly, TArg, TResult> function)
		{
			AssemblyHost host;
			if (!m_hosts.TryGetValue(Path.GetFullPath(assemblyPath), out host))
			{
				throw new InvalidOperationException("Assembly is not loaded: " + assemblyPath);
			}
			return (TResult)host.Execute(function, argument);
		}

		public class AssemblyHost : MarshalByRefObject
		{
			private Assembly m_assembly;
			private string[] m_ignoreAssemblyNameRegexList;

			public bool Load(string assemblyPath, string[] ignoreAssemblyNameRegexList)
			{
				m_ignoreAssemblyNameRegexList = ignoreAssemblyNameRegexList;
				AppDomain.CurrentDomain.AssemblyResolve += ResolveFromAssemblyFolder;
				m_assembly = Assembly.LoadFrom(assemblyPath);
				return m_assembly != null;
			}

			public object Execute(Delegate function, object argument)
			{
				return function.DynamicInvoke(m_assembly, argument);
			}

			private Assembly ResolveFromAssemblyFolder(object sender, ResolveEventArgs args)
			{
				string name = new AssemblyName(args.Name).Name;
				foreach (string pattern in m_ignoreAssemblyNameRegexList)
				{
					if (Regex.IsMatch(name, pattern))
					{
						return null;
					}
				}
				string candidate = Path.Combine(Path.GetDirectoryName(m_assembly != null ? m_assembly.Location : AppDomain.CurrentDomain.BaseDirectory), name + ".dll");
				return File.Exists(candidate) ? Assembly.LoadFrom(candidate) : null;
			}

			public override object InitializeLifetimeService()
			{
				return null;
			}
		}
	}
}
