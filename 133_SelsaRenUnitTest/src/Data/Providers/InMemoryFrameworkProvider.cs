/*
 * Holds framework SQL that is already in memory, for use where an IFrameworkProvider is expected.
 * The constructor copies the script text from a FrameworkData object. Init, Verify and
 * LoadFrameworkSql report success without doing any work, so nothing touches disk or network.
 */
using SelsaRen.UnitTest.Interfaces.Providers;
using SelsaRen.UnitTest.Data.Result;
using SelsaRen.UnitTest.Data.Web;
using System;

namespace SelsaRen.UnitTest.Data.Providers
{
	public class InMemoryFrameworkProvider : IFrameworkProvider
	{
		public string Description { get; private set; }

		public string FrameworkSql { get; private set; }

		public Action<bool> InternalBusyListener { get; set; }

		public InMemoryFrameworkProvider(FrameworkData frameworkData)
		{
			if(frameworkData == null)
				throw new ArgumentNullException(nameof(frameworkData));
			// Only the script text is kept, not the FrameworkData object itself, so later changes
			// to that object are not seen here.
			FrameworkSql = frameworkData.Framework;
		}

		///<inheritdoc cref="IFrameworkProvider.Init"/>
		public ExecResult Init()
		{
			return ExecResult.TRUE;
		}

		///<inheritdoc cref="IFrameworkProvider.Verify"/>
		public ExecResult Verify()
		{
			return ExecResult.TRUE;
		}

		///<inheritdoc cref="IFrameworkProvider.LoadFrameworkSql"/>
		public ExecResult LoadFrameworkSql()
		{
			return ExecResult.TRUE;
		}

		///<inheritdoc cref="IFrameworkProvider.SetAllowInstall"/>
		public void SetAllowInstall(bool allowInstall)
		{
		}
	}
}
