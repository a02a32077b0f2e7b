/*
 * Turns a catalog item's definition, given as a file path or an already parsed XML element, into a
 * DefinitionBase by switching on the root element's local name. Any name without a matching case
 * is logged and raised as an UnexpectedDefinitionException.
 */
using SelsaRen.Common.Logging;
using SSRSLoader.CatalogItemDetails.Base;
using SSRSLoader.Exceptions;
using SSRSLoader.Interfaces.CatalogItems.Base;
using System.IO;
using System.Xml.Linq;

namespace SSRSLoader.Factories
{
    public static class CatalogItemDefinitionFactory
    {
        public static DefinitionBase Construct(
            Context context,
            ICatalogItem host,
            string path)
        {
            // Reads the whole file and keeps only the root element, so read and XML parse errors
            // surface here before any dispatch happens.
            var definition = XDocument.Parse(File.ReadAllText(path)).Root;

            return Construct(context, host, definition);
        }

        public static DefinitionBase Construct(
            Context context,
            ICatalogItem host,
            XElement definition)
        {
            switch (definition.Name.LocalName)
            {
                default:
                    // The exception is logged before it is thrown, so the failure is recorded even
                    // if a caller catches it.
                    var exception = new UnexpectedDefinitionException(definition);
                    Logger.Exception(exception);

                    throw exception;
            }
        }
    }
}
