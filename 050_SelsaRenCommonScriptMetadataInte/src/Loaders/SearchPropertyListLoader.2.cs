/*
 * Loads full-text search property lists and their properties from parsed CREATE and ALTER
 * statements. CREATE takes the first plain name as the list name, assigns an id, and treats a
 * later plain name as the owner. A qualified name links the list to another list by name. ALTER
 * finds an existing list by name and either adds a property built from its GUID, integer id and
 * description options, or drops the property with the given quoted name. A value that cannot be
 * parsed abandons the statement without changing the list.
 */
using System;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.ScriptMetadata.Helpers;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects;
using Constants = SelsaRen.Common.ScriptMetadata.Internal.Constants;
using GrammarSymbol = SelsaRen.Common.ScriptMetadata.Internal.Constants.GrammarSymbol;
using Helpers_StringHelper = SelsaRen.Common.ScriptMetadata.Helpers.StringHelper;
using SearchPropertyList = SelsaRen.Common.ScriptMetadata.Internal.Objects.SearchPropertyList;


namespace SelsaRen.Common.ScriptMetadata.Internal.Loaders
{
    /// <summary>
    /// Loads search property list into internal representation 
    /// </summary>
    internal class SearchPropertyListLoader : ILoader
    {
        /// <summary>
        /// Gives access to the data object store used for adding and finding lists.
        /// </summary>
        protected MetadataSource source;
        internal SearchPropertyListLoader(MetadataSource source)
        {
            this.source = source;
        }

        /// <summary>
        /// Parse search property list.
        /// </summary>
        /// <param name="root">Root</param>
        public void LoadObject(NonterminalToken root)
        {
            switch (root.Symbol.Index)
            {
                // Statements other than CREATE or ALTER SEARCH PROPERTY LIST fall to the default
                // case and are ignored.
                case (int)GrammarSymbol.create_search_property_list_statement:
                    ParseCreateObject(root);
                    break;
                case (int)GrammarSymbol.alter_search_property_list_statement:
                    ParseAlterObject(root);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Parse CREATE statement for SEARCH PROPERTY LIST
        /// </summary>
        /// <param name="root"></param>
        private void ParseCreateObject(NonterminalToken root)
        {
            var searchPropertyList = new SearchPropertyList(source.DataObjectsStore);
            // Becomes true once a list name is read. It makes the first name token the list name
            // and any later one the owner, and it decides whether the list is stored at all.
            bool doAddPropertyList = false;
            for (int i = 0; i < root.Tokens.Length; i++)
            {
                switch (root.Tokens[i].Symbol.Index)
                {
                    case GrammarSymbol.qualified_name_terminal:    /// Get name
                        if (!doAddPropertyList)
                        {
                            searchPropertyList.Name = ObjectName.GetObjectName(root.Tokens[i]).Name;
                            // The id is drawn only when a name is found, so a nameless statement
                            // consumes no id.
                            searchPropertyList.Id = GeneratingHelper.GetNextId(SqlTypes.SearchPropertyList);
                            doAddPropertyList = true;
                        }
                        else
                        {
                            searchPropertyList.PrincipalName = ObjectName.GetObjectName(root.Tokens[i]).Name;
                        }
                        break;

                    // A qualified name refers to another property list; its name is handed to
                    // ResolveParentPropertyListLink to link this list to it.
                    case GrammarSymbol.qualified_name: /// Extra list using link
                        {
                            string parentName = ObjectName.GetObjectName(root.Tokens[i]).Name;
                            searchPropertyList.ResolveParentPropertyListLink(parentName);
                        }
                        break;
                }
            }

            // Without a name token the list is discarded, leaving the store unchanged.
            if (doAddPropertyList)
            {
                source.DataObjectsStore.AddDataObject(searchPropertyList);
            }

        }

        /// <summary>
        /// Parse ALTER statement for SEARCH PROPERTY LIST
        /// </summary>
        /// <param name="root"></param>
        private void ParseAlterObject(NonterminalToken root)
        {
            // Built up front; on ADD it collects the parsed options, and on DROP only its name is
            // set before it is used.
            var searchProperty = new SearchProperty(source.DataObjectsStore);
            // The first plain name directly under the root is the list being altered.
            Token propertyListNameToken = root.FindTokenNonRecursive(GrammarSymbol.qualified_name_terminal);
            string listName = ObjectName.GetObjectName(propertyListNameToken).Name;
            var searchPropertyList =
                source.DataObjectsStore.FindObject(SqlTypes.SearchPropertyList, listName) as
                SearchPropertyList;
            // An unknown list name makes the ALTER do nothing, with no error recorded.
            if (searchPropertyList != null)
            {
                // get modified or added search property name
                Token action = root.FindTokenNonRecursive(new int[] {
                    GrammarSymbol.K_ADD, GrammarSymbol.K_DROP
                });
                // The variable is reused here to hold the quoted property name rather than the
                // list name.
                propertyListNameToken = root.FindTokenNonRecursive(GrammarSymbol.EncryptedString);
                // A statement with neither ADD nor DROP, or without a quoted property name, leaves
                // the list unchanged.
                if (action == null || propertyListNameToken == null)
                {
                    return;
                }

                searchProperty.Name = Helpers_StringHelper.ExtractQuoteString(propertyListNameToken.Text);

                // add or remove modified property
                switch (action.Symbol.Index)
                {
                    case GrammarSymbol.K_ADD:
                        // add custom property
                        {
                            // Collects each property option clause (set GUID, integer id,
                            // description) that belongs to the ADD.
                            var customProps =
                                root.FindTokens(new[] { GrammarSymbol.search_property_terminal },
                                    new[] { GrammarSymbol.search_property_content });
                            foreach (NonterminalToken customProp in customProps)
                            {
                                // In each option clause the leftmost terminal is the option
                                // keyword and the rightmost is its value.
                                string propName = customProp.RightmostTerminalNonComment.Text;
                                switch (customProp.LeftmostTerminalNonComment.Symbol.Index)
                                {
                                    case GrammarSymbol.K_PROPERTY_SET_GUID:
                                        // The GUID constructor throws on malformed text. Either
                                        // exception abandons the whole ADD, so no partial property
                                        // is added.
                                        try
                                        {
                                            searchProperty.PropertySetGuid = new Guid(Helpers_StringHelper.ExtractQuoteString(propName));
                                        }
                                        catch (OverflowException)
                                        {
                                            //Can't extract GUID
                                            return;
                                        }
                                        catch (FormatException)
                                        {
                                            //Can't extract GUID
                                            return;
                                        }
                                        break;
                                    case GrammarSymbol.K_PROPERTY_INT_ID:
                                        int id;
                                        // The integer id is parsed from the raw token text, for
                                        // example 5 becomes 5. A non-numeric value abandons the
                                        // ADD, just like a bad GUID.
                                        if (!Int32.TryParse(propName, out id))
                                        {
                                            return;
                                        }
                                        searchProperty.PropertyIntId = id;
                                        break;
                                    case GrammarSymbol.K_PROPERTY_DESCRIPTION:
                                        searchProperty.PropertyDescription = Helpers_StringHelper.ExtractQuoteString(propName);
                                        break;
                                }
                            }

                            // add search property
                            searchPropertyList.SearchProperties.Add(searchProperty);
                        }
                        break;
                    case GrammarSymbol.K_DROP:
                        {
                            // Drop custom property
                            searchPropertyList.DropProperty(searchProperty);
                        }
                        break;
                }
            }
        }

    }
}
