/*
 * Wraps an XML element and exposes its Actions child as an ActionsType, built on first access with
 * the same Context and Host and then reused through a Lazy field.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2008
{
    public class ActionInfoType : XmlDefinitionBase
    {
        private readonly Lazy<ActionsType> m_actions;

        public ActionInfoType(Context context, ICatalogItem host, XElement definition) : base(context, host,
            definition)
        {
            m_actions = new Lazy<ActionsType>(GetActions);
        }

        public ActionsType Actions => m_actions.Value;

        private ActionsType GetActions()
        {
            // The name is qualified with DefinitionNamespace because an unqualified XName would
            // not match namespaced children.
            var element = Definition.ElementSafe(DefinitionNamespace + "Actions");

            return new ActionsType(Context, Host, element);
        }
    }
}
