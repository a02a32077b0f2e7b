using System;
using SelsaRen.Common.Misc;
using SelsaRen.Enforce.Engine.Model;
using Xunit;

namespace Manage.Tests
{
	public class EnforceOptionsResetTests
	{
		private sealed class RegisteredOptions : Options
		{
			public RegisteredOptions() { items.Add("CheckAtStartup", CheckAtStartup); }
		}

		[Fact]
		public void ResetToConfigValues_DiscardsTheRunningChangeAndKeepsTheSavedValue()
		{
			ProductInfo.Instance.Initialize(SelsaRenProductId.Manage, new Version(1, 0, 0, 0));
			var options = new RegisteredOptions();
			options.CheckAtStartup.ConfigValue = false;
			options.CheckAtStartup.RunningValue = true;

			options.ResetToConfigValues();

			Assert.False(options.CheckAtStartup.RunningValue);
			Assert.False(options.CheckAtStartup.ConfigValue);
		}
	}
}
