/*
 * Exposes the Action child as a single ActionType, built lazily and cached. ElementSafe hands back
 * one XElement, so only one Action element is ever wrapped here.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2008
{
    public class ActionsType : XmlDefinitionBase
    {
        private readonly Lazy<ActionType> m_action;

        public ActionsType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
            m_action = new Lazy<ActionType>(GetAction);
        }

        public ActionType Action => m_action.Value;

        private ActionType GetAction()
        {
            var element = Definition.ElementSafe(DefinitionNamespace + "Action");

            return new ActionType(Context, Host, element);
        }
    }
}
