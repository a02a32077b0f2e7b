/*
 * Wraps a definition element and exposes its Actions child as an ActionsType. That wrapper is
 * built on the first read of Actions and reused after that, and it shares this object's Context
 * and Host.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    public class ActionInfoType : XmlDefinitionBase
    {
        private readonly Lazy<ActionsType> m_actions;
        public ActionInfoType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
            m_actions = new Lazy<ActionsType>(GetActions);
        }
        public ActionsType Actions => m_actions.Value;

        #region Lazy Reference Retrieval Methods
        private ActionsType GetActions()
        {
            // The child name is qualified with DefinitionNamespace, so an Actions element in a
            // different namespace does not match.
            XElement def = Definition.ElementSafe(DefinitionNamespace + "Actions");
            return new ActionsType(Context, Host, def);
        }
        #endregion Lazy Reference Retrieval Methods
    }
}
