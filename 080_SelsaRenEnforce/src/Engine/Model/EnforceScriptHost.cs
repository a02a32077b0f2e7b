/*
 * A script host that keeps a reference to the rule it runs for, passing the chosen language to
 * ScriptHost and exposing the rule read-only.
 */
using SelsaRen.Enforce.ScriptingHost;

namespace SelsaRen.Enforce.Engine.Model
{
	public class EnforceScriptHost : ScriptHost
	{
		protected EnforceRulePrincipal rule;

		public EnforceScriptHost()
		{
		}

		public EnforceScriptHost(ScriptLanguage language, EnforceRulePrincipal aRule)
			: base(language)
		{
			rule = aRule;
		}

		public EnforceRulePrincipal Rule
		{
			get
			{
				return rule;
			}
		}
	}
}
