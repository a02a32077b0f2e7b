/*
 * Handles creating and altering XML schema collections. A create root gets a new collection with a
 * generated id, is named by its ID child, and is added to the store at the end. Any other root
 * finds the existing collection by the ID's name, using the default schema when none is written,
 * and changes it in place. In both cases a string literal child replaces Definition with its
 * unquoted text.
 */
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.ScriptMetadata.Helpers;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects;

namespace SelsaRen.Common.ScriptMetadata.Internal.Loaders
{
    internal class XmlSchemaCollectionLoader : ILoader
    {
        #region ctor

        internal XmlSchemaCollectionLoader(MetadataSource source) {
            this.source = source;
        }

        #endregion

        #region ILoader members

        public void LoadObject(NonterminalToken root) {
            XmlSchemaCollection xmlSchemaCollection = null;

            if (root.Symbol.Index == GrammarModifiedConstants.create_xml_schema_collection) {
                xmlSchemaCollection = new XmlSchemaCollection(source.DataObjectsStore);
                xmlSchemaCollection.Id = GeneratingHelper.GetNextId(SqlTypes.XmlSchemaCollection);
            }

            for (int i = 0; i < root.Tokens.Length; i++) {
                if (root.Tokens[i].Symbol.Index == GrammarModifiedConstants.ID) {
                    ObjectName fullName = ObjectName.GetObjectName(root.Tokens[i]);

                    //alter
                    if (xmlSchemaCollection == null)
                    {
                        // On alter, an unknown name leaves the collection null, so any string
                        // literals that follow are ignored.
                        xmlSchemaCollection = source.DataObjectsStore.FindObjectWithDefaultSchema(SqlTypes.XmlSchemaCollection,
                            fullName.SchemaName, fullName.Name) as XmlSchemaCollection;
                    }
                    else //create
                    {
                        xmlSchemaCollection.Name = fullName.Name;
                        xmlSchemaCollection.SchemaName = fullName.SchemaName;
                    }
                }
                else if (root.Tokens[i].Symbol.Index == GrammarModifiedConstants.STRING_LITERAL && xmlSchemaCollection != null) {
                    // Literals are applied only once a collection exists, so on alter a literal
                    // that comes before the ID is skipped.
                    xmlSchemaCollection.Definition = root.Tokens[i].GetTextWithoutComment().ExtractQuoteString();
                }
            }

            // Only a create adds to the store; an altered collection was found there already.
            if (root.Symbol.Index == GrammarModifiedConstants.create_xml_schema_collection)
                source.DataObjectsStore.AddDataObject(xmlSchemaCollection);

        }

        #endregion

        #region members

        /// <summary>
        /// Set once by the constructor and used for both the store lookup and the id source of
        /// every load.
        /// </summary>
        protected MetadataSource source;

        #endregion
    }
}
