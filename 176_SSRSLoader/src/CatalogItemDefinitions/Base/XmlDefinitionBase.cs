/*
 * Wraps an XML definition element and works out the namespace that subclasses add to child element
 * names when they look them up. The public constructor always passes a null namespace, so the
 * namespace comes from the element itself: its default namespace if it declares one, otherwise the
 * element's own namespace. A null element gets XNamespace.None.
 */
using System.Xml.Linq;
using SSRSLoader.CatalogItemDetails.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Base
{
    public abstract class XmlDefinitionBase : DetailBase
    {
        /// <summary>
        /// GetDefaultNamespace returns an empty namespace when no default is declared, so the
        /// element's own namespace is used instead. For example, a prefixed element with no default
        /// declaration resolves to its prefix's namespace.
        /// </summary>
        private XmlDefinitionBase(Context context, ICatalogItem host, XElement definition, XNamespace definitionNamespace)
            : base(context, host)
        {
            Definition = definition;
            if (definition is null)
            {
                DefinitionNamespace = definitionNamespace ?? XNamespace.None;
                return;
            }

            if (definitionNamespace is null)
            {
                DefinitionNamespace =
                    definition.GetDefaultNamespace().NamespaceName.IsNullOrWhiteSpace()
                        ? definition.Name.Namespace
                        : definition.GetDefaultNamespace();
            }
            else
            {
                DefinitionNamespace = definitionNamespace;
            }
        }

        protected XmlDefinitionBase(Context context, ICatalogItem host, XElement definition)
            : this(context, host, definition, null)
        {
        }

        protected XElement Definition { get; }

        protected virtual XNamespace DefinitionNamespace { get; }

        public XElement Xml => Definition;
    }
}
