/*
 * Hooks the application and session events. Only Application_Start does anything: it calls
 * Initializer.Initialize, which has no arguments. The other handlers are empty.
 */
using System;

using SelsaRen.Comply.WebForms.Base;
using SelsaRen.Comply.Reports;

namespace SelsaRen.Comply.WebForms
{
	public class Global : System.Web.HttpApplication
	{

		protected void Application_Start(object sender, EventArgs e)
		{
			Initializer.Initialize();
		}

		protected void Session_Start(object sender, EventArgs e)
		{

		}

		protected void Application_BeginRequest(object sender, EventArgs e)
		{

		}

		protected void Application_AuthenticateRequest(object sender, EventArgs e)
		{

		}

		protected void Application_Error(object sender, EventArgs e)
		{

		}

		protected void Session_End(object sender, EventArgs e)
		{

		}

		protected void Application_End(object sender, EventArgs e)
		{

		}
	}
}
