/*
 * Base for a Windows service: a subclass supplies the name, the version source and the
 * ServiceStart/ServiceStop bodies. OnStart and OnStop wrap those bodies with log lines, and
 * DebugStart runs the start path inside the current process.
 */
using System;
using System.Reflection;
using System.ServiceProcess;
using System.Threading;
using SelsaRen.Common.Logging;

namespace SelsaRen.Common.NtService
{
	public abstract class NtServiceBase : ServiceBase
	{
		public abstract string Description { get; }
		public abstract string DisplayName { get; }
		public abstract string Name { get; }
		public abstract Assembly ServiceAssembly { get; }

		public virtual string NameAndVersion
		{
			get
			{
				Version v = ServiceAssembly.GetName().Version;
				// Minor is padded to two digits and Build to four, so version 2.5.17 gives
				// "<DisplayName> 2.05.0017".
				return $"{DisplayName} {v.Major}.{v.Minor:00}.{v.Build:0000}";
			}
		}

		public void DebugStart()
		{
			OnStart(null);
			while (true)
			{
				Thread.Sleep(100);
			}
		}

		protected override void OnStart(string[] args)
		{
			try
			{
				Logger.Info(NameAndVersion + " [" + Environment.UserName + "]");
				ServiceStart(args);
			}
			catch (Exception ex)
			{
				Logger.Error(NameAndVersion + " failed to start: " + ex.Message);
				// The exception is rethrown after logging so the start failure still reaches the
				// service host.
				throw;
			}
		}

		protected abstract void ServiceStart(string[] args);
		protected abstract void ServiceStop();

		protected override void OnStop()
		{
			Logger.Info(NameAndVersion + " stopping.");
			try
			{
				ServiceStop();
			}
			catch (Exception ex)
			{
				Logger.Error("Error while stopping " + NameAndVersion + " service: " + ex.Message);
			}
			Logger.Info(NameAndVersion + " has stopped.");
		}
	}
}
