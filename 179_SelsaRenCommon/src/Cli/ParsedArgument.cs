/*
 * Holds one switch and its values. It is built either from a "/name:value" token or from an XML
 * element whose inner text is split into whitespace-separated values that may be quoted.
 */
using System;
using System.Collections.Specialized;
using System.Xml;
using SelsaRen.Common.Properties;
using System.Text;


namespace SelsaRen.Common.Cli
{
	internal class ParsedArgument
	{
		private readonly string r_switchName;
		private readonly StringCollection r_values = new StringCollection();

		public ParsedArgument(XmlNode node)
		{
			r_switchName = node.Name;
			SplitTextToStrings(node.InnerText);
		}

		/// <summary>
		/// The name runs from after '/' to the first ':'; whitespace in the name is error 2, and
		/// later colons stay in the value. For example, "/db:a:b" gives name db and value a:b, "/v"
		/// gives no values, and "/:x" fails because the name is empty.
		/// </summary>
		public ParsedArgument(string commandLineArg)
		{
			if (!commandLineArg.StartsWith("/") || commandLineArg.Length < 2)
			{
				string message = String.Format(CliStrings.BadSwitchFromatFmt, commandLineArg);
				throw new CliException(2, message);
			}

			var sb = new StringBuilder();
			for (var i = 1; i < commandLineArg.Length; i++)
			{
				var c = commandLineArg[i];
				if (Char.IsWhiteSpace(c) && r_switchName == null)
				{
					var message = String.Format(CliStrings.BadSwitchFromatFmt, commandLineArg);
					throw new CliException(2, message);
				}

				if (c == ':' && r_switchName == null)
				{
					r_switchName = sb.ToString();
					sb.Length = 0;
					continue;
				}

				sb.Append(c);
			}

			if (r_switchName == null)
			{
				r_switchName = sb.ToString();
			}
			else if (sb.Length > 0)
			{
				r_values.Add(sb.ToString());
			}

			if (string.IsNullOrEmpty(r_switchName))
			{
				var message = String.Format(CliStrings.BadSwitchFromatFmt, commandLineArg);
				throw new CliException(2, message);
			}
		}

		/// <summary>
		/// Splits on whitespace outside quotes. A quote at the start of a token opens quoting, and
		/// the next quote closes it and is dropped. For example, 'a "b c" d' yields a, b c and d. A
		/// second quote right after the closing one is kept as a literal character and resumes
		/// quoting.
		/// </summary>
		private void SplitTextToStrings(string text)
		{
			text = text.Trim();
			var sb = new StringBuilder();
			bool isQuote = false;
			bool isEndQuote = false;
			foreach (var c in text)
			{
				if (c == '\"')
				{
				    if (sb.Length == 0)
				    {
						isQuote = true;
						continue;
				    }
				    else if (!isEndQuote)
				    {
				        if (sb.Length > 0)
				        {
				            isEndQuote = true;
				        }
				        continue;
				    }
				    else
						isEndQuote = false;
				}
				
				if (Char.IsWhiteSpace(c) && (!isQuote || isEndQuote))
				{
					if (sb.Length > 0)
						r_values.Add(sb.ToString());
					isQuote = false;
					isEndQuote = false;
					sb.Length = 0;
				}
				else
				{
					sb.Append(c);
				}
			}

			if (sb.Length > 0)
				r_values.Add(sb.ToString());
		}
		
		public string SwitchName
		{
			get { return r_switchName; }
		}

		public StringCollection Values
		{
			get { return r_values; }
		}
	}
}
