/*
 * Models an actions node but exposes only one Action child. That child model is created lazily the
 * first time Action is read, and the same instance is returned after that.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    public class ActionsType : XmlDefinitionBase
    {
        private readonly Lazy<ActionType> m_action;

        public ActionsType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
            m_action = new Lazy<ActionType>(GetAction);
        }

        #region Definition node values

        public ActionType Action => m_action.Value;

        #endregion

        /// <summary>
        /// This node's Context and Host go to the child, so both levels share them.
        /// </summary>
        private ActionType GetAction()
        {
            var actionNode = Definition.ElementSafe(DefinitionNamespace + "Action");
            return new ActionType(Context, Host, actionNode);
        }
    }
}
