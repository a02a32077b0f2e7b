/*
 * Holds an actions container element and exposes its Action child, wrapped in an ActionType the
 * first time Action is read.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    public class ActionsType : XmlDefinitionBase
    {
        private readonly Lazy<ActionType> m_action;

        public ActionsType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
            m_action = new Lazy<ActionType>(GetAction);
        }
        public ActionType Action => m_action.Value;

        #region Lazy Reference Retrieval Methods
        private ActionType GetAction()
        {
            // ElementSafe yields a single XElement, so this type reaches one Action child, not a
            // list of them.
            XElement def = Definition.ElementSafe(DefinitionNamespace + "Action");
            return new ActionType(Context, Host, def);
        }
        #endregion Lazy Reference Retrieval Methods
    }
}
