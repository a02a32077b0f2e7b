/*
 * Wraps an action-info node and exposes its Actions child as a typed model. The model is built
 * once, on first access, through a Lazy, then reused, and Context and Host pass to it unchanged.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    public class ActionInfoType : XmlDefinitionBase
    {
        private readonly Lazy<ActionsType> m_actions;

        public ActionInfoType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
            m_actions = new Lazy<ActionsType>(GetActions);
        }

        #region Definition node values

        public ActionsType Actions => m_actions.Value;

        #endregion

        /// <summary>
        /// The child is matched only in this node's own namespace, so an Actions element in another
        /// namespace is not found.
        /// </summary>
        private ActionsType GetActions()
        {
            var actionsNode = Definition.ElementSafe(DefinitionNamespace + "Actions");
            return new ActionsType(Context, Host, actionsNode);
        }
    }
}
