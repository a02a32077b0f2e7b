/*
 * Builds route objects from CREATE ROUTE trees and updates stored routes from ALTER ROUTE trees.
 * In the create path, each simple object name is classified by the keyword just before it: after
 * AUTHORIZATION it is the owning principal, after ROUTE it is the route name. Options inside
 * ROUTE_OPTION nodes are found by keyword, and each value is read two tokens past its keyword. The
 * new route is added only if a name was found.
 */
using System;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.ScriptMetadata.Helpers;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects;
using SelsaRen.Common.ScriptMetadata.Properties;
using Route = SelsaRen.Common.ScriptMetadata.Internal.Objects.Route;

namespace SelsaRen.Common.ScriptMetadata.Internal.Loaders
{
	/// <summary>
	/// Load route into current metadata
	/// </summary>
	internal class RouteLoader : ILoader
	{
		/// <summary>
		/// Metadata source on that we are working
		/// </summary>
		private readonly MetadataSource source;

		/// <inheritdoc />
		public RouteLoader(MetadataSource source)
		{
			this.source = source;
		}

		/// <inheritdoc />
		public void LoadObject(NonterminalToken root)
		{
			switch (root.Symbol.Index)
			{
				case (int)SqlTerminalType.ALTER_ROUTE_STATEMENT:
					{
						ParseAlterObject(root);
						break;
					}
				case (int)SqlTerminalType.CREATE_ROUTE_STATEMENT:
					{
						ParseCreateObject(root);
						break;
					}
			}
		}

		/// <summary>
		/// Parse create object
		/// </summary>
		/// <param name="root">Nonterminal representation of route</param>
		private void ParseCreateObject(NonterminalToken root)
		{
			var route = new Route(source.DataObjectsStore);
			// The Id is requested before the name is known, so a route that is never added still
			// requests one.
			route.Id = GeneratingHelper.GetNextId(SqlTypes.Route);

			bool nameFound = false;
			for (int i = 0; i < root.Tokens.Length; i++)
			{
				Token currentToken = root.Tokens[i];
				int tokenId = currentToken.Symbol.Index;
				switch (tokenId)
				{
					case (int)SqlNonTerminalType.OBJECT_NAME_SIMPLE:
						{
							Token via = ParsedTreeHelper.GetPreviousToken(currentToken);
							// A name with no preceding terminal cannot be classified and is
							// ignored.
							if (via == null || !via.IsTerminal)
							{
								continue;
							}
							tokenId = via.AsTerminal.Symbol.Index;
							switch (tokenId)
							{
								case (int)SqlTerminalType.AUTHORIZATION:
									{
										route.PrincipalName = ObjectName.GetObjectName(currentToken).Name;
										break;
									}
								case (int)SqlTerminalType.ROUTE:
									{
										route.Name = ObjectName.GetObjectName(currentToken).Name;
										nameFound = true;
										break;
									}
							}
							break;
						}
					case (int)SqlNonTerminalType.ROUTE_OPTION:
						{
							ProcessRouteOptionList(route, currentToken);
							break;
						}
				}
			}

			// Options may already have been applied to the route object, but it is discarded if no
			// ROUTE name appeared.
			if (nameFound)
			{
				source.DataObjectsStore.AddDataObject(route);
			}
		}

		/// <summary>
		/// Process route list option
		/// </summary>
		/// <param name="route">Route that we have information about</param>
		/// <param name="currentToken">Current token</param>
		private void ProcessRouteOptionList(Route route, Token currentToken)
		{
			var filter = new System.Collections.Generic.List<int>(
				new [] { (int)SqlTerminalType.SERVICE_NAME, (int)SqlTerminalType.BROKER_INSTANCE, (int)SqlTerminalType.LIFETIME, (int)SqlTerminalType.ADDRESS, (int)SqlTerminalType.MIRROR_ADDRESS }
			);

			System.Collections.Generic.List<Token> parameterTokens = ParsedTreeHelper.FindTokens(currentToken.AsNonterminal, filter, null, filter);

			foreach (var parameter in parameterTokens)
			{
				ParseRouteParam(parameter, route);
			}
		}

		/// <summary>
		/// Parse route param
		/// </summary>
		/// <param name="parameter">Parameter that is defined for this route</param>
		/// <param name="route">Route that we have information about</param>
		private void ParseRouteParam(Token parameter, Route route)
		{
			// The value must be a terminal two tokens ahead, as in "LIFETIME = 600". Anything else
			// saves an error and leaves the route unchanged for that option.
			Token currentToken = ParsedTreeHelper.GetNextToken(parameter, 2);

			if (currentToken == null || !currentToken.IsTerminal)
			{
				source.DataObjectsStore.SaveError(Resources.CannotParseObjectParam, "route", parameter);
				return;
			}

			switch (parameter.Symbol.Index)
			{
				case (int)SqlTerminalType.SERVICE_NAME:
					{
						route.RemoteServiceName = StringHelper.ExtractQuoteString(currentToken.AsTerminal.Text);
						break;
					}
				case (int)SqlTerminalType.BROKER_INSTANCE:
					{
						route.BrokerInstance = StringHelper.ExtractQuoteString(currentToken.AsTerminal.Text);
						break;
					}
				case (int)SqlTerminalType.ADDRESS:
					{
						route.Address = StringHelper.ExtractQuoteString(currentToken.AsTerminal.Text);
						break;
					}
				case (int)SqlTerminalType.LIFETIME:
					{
						// Lifetime becomes an absolute UTC time: for "LIFETIME = 600" it is the
						// load time plus ten minutes, so the stored value depends on when the
						// script is loaded. int.Parse throws on text that is not an integer.
						route.Lifetime = DateTime.UtcNow.AddSeconds(int.Parse(currentToken.AsTerminal.Text));
						break;
					}
				case (int)SqlTerminalType.MIRROR_ADDRESS:
					{
						route.MirrorAddress = StringHelper.ExtractQuoteString(currentToken.AsTerminal.Text);
						break;
					}
			}
		}

		/// <summary>
		/// Parse alter object
		/// </summary>
		/// <param name="root">Nonterminal representation object</param>
		private void ParseAlterObject(NonterminalToken root)
		{
			Route route = null;
			for (int i = 0; i < root.Tokens.Length; i++)
			{
				Token currentToken = root.Tokens[i];
				int tokenId = currentToken.Symbol.Index;

				// Each simple name triggers a lookup by name only. Options that come before it, or
				// after a failed lookup, are skipped without saving an error.
				if (tokenId == (int)SqlNonTerminalType.OBJECT_NAME_SIMPLE)
				{
					string name = ObjectName.GetObjectName(currentToken).Name;
					route = source.DataObjectsStore.FindObject(SqlTypes.Route, name) as Route;
				}
				else if (route != null && tokenId == (int)SqlNonTerminalType.ROUTE_OPTION)
				{
					ProcessRouteOptionList(route, currentToken);
				}
			}
		}
	}
}
