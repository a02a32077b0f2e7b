/*
 * Turns CREATE ROUTE and ALTER ROUTE parse trees into Route objects kept in the metadata store of
 * the shared MetadataSource. LoadObject picks a path from the statement symbol. The create path
 * builds a new Route from the identifiers and the WITH option list, then stores it. The alter path
 * finds an existing Route by name and applies the options to it in place. Both paths use
 * ProcessRouteOptionList, which passes each option token to ParseRouteParam to set one Route
 * property.
 */
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.ScriptMetadata.Helpers;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects;
using System;
using System.Collections.Generic;

namespace SelsaRen.Common.ScriptMetadata.Internal.Loaders
{
    class RouteLoader : ILoader
    {
        /// <summary>
        /// Source whose DataObjectsStore receives new routes, is searched when routes are altered,
        /// and collects parse errors.
        /// </summary>
        private readonly MetadataSource source;

        public RouteLoader(MetadataSource source)
        {
            this.source = source;
        }

        /// <summary>
        /// Statement symbols other than create and alter route are ignored without an error.
        /// </summary>
        public void LoadObject(NonterminalToken root)
        {
            switch (root.Symbol.Index)
            {
                case TokenTypes.AlterRouteStatement:
                    ParseAlterObject(root);
                    break;
                case TokenTypes.CreateRouteStatement:
                    ParseCreateObject(root);
                    break;
            }
        }

        private void ParseCreateObject(NonterminalToken root)
        {
            // The Id is allocated before the name is known, so a statement that never yields a
            // name still uses up an Id.
            Route route = new Route(source.DataObjectsStore)
            {
                Id = GeneratingHelper.GetNextId(SqlTypes.Route)
            };

            // Set only when the identifier after the CreateRoute terminal is seen; without it the
            // route is discarded at the end.
            bool routeTokenFound = false;

            for (var i = 0; i < root.Tokens.Length; i++)
            {
                var token = root.Tokens[i];
                switch (token.Symbol.Index)
                {
                    case TokenTypes.Identifier:
                        // The terminal just before an identifier tells what role the identifier
                        // plays. Identifiers not preceded by a terminal are skipped.
                        Token previous = ParsedTreeHelper.GetPreviousToken(token);
                        if (previous == null || !previous.IsTerminal) continue;
                        switch (previous.AsTerminal.Symbol.Index)
                        {
                            // An identifier after OwnerId becomes the principal name. The continue
                            // statements in this switch move on to the next token of the outer
                            // loop.
                            case TokenTypes.OwnerId:
                                route.PrincipalName = ObjectName.GetObjectName(token).Name;
                                continue;
                            case TokenTypes.CreateRoute:
                                route.Name = ObjectName.GetObjectName(token).Name;
                                routeTokenFound = true;
                                continue;
                            default:
                                continue;
                        }

                    case TokenTypes.WithOptionList:
                        ProcessRouteOptionList(route, token);
                        break;
                }
            }

            // A route with no name never reaches the store, although its options may already have
            // been parsed.
            if (routeTokenFound)
            {
                source.DataObjectsStore.AddDataObject(route);
            }
        }

        private void ProcessRouteOptionList(Route route, Token currentToken)
        {
            List<int> expression = new List<int>();
            expression.Add(TokenTypes.RemoteServiceName);
            expression.Add(TokenTypes.BrokerInstance);
            expression.Add(TokenTypes.Lifetime);
            expression.Add(TokenTypes.Address);
            expression.Add(TokenTypes.MirrorAddress);

            // The five option kinds are handed to FindTokens, and each token it returns is parsed
            // on its own. Options not in this list are not applied.
            List<Token> routeOptionList = ParsedTreeHelper.FindTokens(currentToken.AsNonterminal, expression, null, expression);
            foreach (var option in routeOptionList)
            {
                ParseRouteParam(option, route);
            }
        }

        private void ParseRouteParam(Token parameter, Route route)
        {
            // The value is looked up two tokens past the option keyword. A missing or non-terminal
            // value is recorded as an error, and the route is left unchanged for that option.
            Token valueToken = ParsedTreeHelper.GetNextToken(parameter, 2);
            if (valueToken == null || !valueToken.IsTerminal)
            {
                source.DataObjectsStore.SaveError(string.Format("Unexpected token ‘{0}’ encountered when parsing parameter ‘route’.", parameter));
                return;
            }

            switch (parameter.Symbol.Index)
            {
                case TokenTypes.RemoteServiceName:
                    route.RemoteServiceName = StringHelper.ExtractQuoteString(valueToken.AsTerminal.Text);
                    break;
                case TokenTypes.BrokerInstance:
                    route.BrokerInstance = StringHelper.ExtractQuoteString(valueToken.AsTerminal.Text);
                    break;
                case TokenTypes.Lifetime:
                    // The lifetime is stored as an absolute UTC time computed at load time. For
                    // example, a value of 60 loaded at 10:00:00 UTC gives 10:01:00 UTC.
                    var currentDateTime = DateTime.UtcNow;
                    route.Lifetime = currentDateTime.AddSeconds(Int32.Parse(valueToken.AsTerminal.Text));
                    break;
                case TokenTypes.Address:
                    route.Address = StringHelper.ExtractQuoteString(valueToken.AsTerminal.Text);
                    break;
                case TokenTypes.MirrorAddress:
                    route.MirrorAddress = StringHelper.ExtractQuoteString(valueToken.AsTerminal.Text);
                    break;
            }
        }

        private void ParseAlterObject(NonterminalToken root)
        {
            // Stays null until an identifier resolves to a stored route. While it is null, option
            // lists are skipped and no error is saved.
            Route route = null;
            for (var i = 0; i < root.Tokens.Length; i++)
            {
                var token = root.Tokens[i];
                if (token.Symbol.Index == TokenTypes.Identifier)
                {
                    string name = ObjectName.GetObjectName(token).Name;
                    // Each identifier replaces the current target, so options apply to the route
                    // named by the last identifier before them.
                    route = source.DataObjectsStore.FindObject(SqlTypes.Route, name) as Route;
                }
                else if (route != null && token.Symbol.Index == TokenTypes.WithOptionList)
                {
                    ProcessRouteOptionList(route, token);
                }
            }
        }
    }
}
