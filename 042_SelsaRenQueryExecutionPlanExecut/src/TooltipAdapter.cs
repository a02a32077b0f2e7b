/*
 * Builds the tooltip content for one plan operator by matching its type name, case-insensitively,
 * against the shared tooltip configuration and pairing the operator's own property values with the
 * configured header, favorite and footer lists. Assigning TooltipInfo also picks the icon, so the
 * constructor stores the type name and model properties first. Each list getter pairs configured
 * entries with model values through FilterProperties, and the mode chooses between the preview
 * lists and the Actual lists. With no matching configuration, Description and TypeName return an
 * empty string, each list getter returns a new empty list, and the icon falls back to a catch-all
 * chosen from the type name.
 */
using SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Configuration;
using SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Props;
using SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Utils;
using SelsaRen.QueryExecutionPlan.ExecutionPlanModel.ViewModel;
using SelsaRen.Common.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using static SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Props.PropertiesCollection;

namespace SelsaRen.QueryExecutionPlan.ExecutionPlanModel
{
    public class TooltipAdapter : ViewModelBase
    {
        private string m_Icon;
        private ExecutionPlanMode m_mode;
        private string m_typeName;
        private ToolTipPropertiesType m_TooltipInfo;

        #region ctor
        public TooltipAdapter(
            string typeName, List<PropItem> propertiesFromModel, ExecutionPlanMode mode)
        {
            m_mode = mode;

            m_PropertiesFromModel = propertiesFromModel;
            //Used in case that Icon could not be determined for some operator
            m_typeName = typeName;

            // This assignment goes through the TooltipInfo setter, which runs DetermineIcon; it
            // must come after m_typeName and m_PropertiesFromModel are stored, because the icon
            // choice reads both.
            TooltipInfo = Instance.AllToolTipProperties.
                FirstOrDefault(
                    p => p.Name.Equals(typeName, StringComparison.OrdinalIgnoreCase));


            // A null result is only logged; the getters below treat it as an empty tooltip and
            // DetermineIcon uses the type-name fallback.
            if (TooltipInfo == null)
            {
                Logger.Warning("Cannot detect ToolTipInfo in AllProperties.xml for {0}. Default property will be used", typeName);
            }
        }
        #endregion

        #region Public Properties
        public string Description
        {
            get
            {
                if (m_TooltipInfo == null)
                    return string.Empty;

                return m_TooltipInfo.Description;
            }
        }
        public List<PropItem> FavoriteProperties
        {
            get
            {
                if (m_TooltipInfo == null)
                    return new List<PropItem>();

                // Preview mode uses the favorite and header lists, and any other mode uses their
                // Actual counterparts. Favorites are ordered by their position in the matching
                // header list; a favorite absent from that list gets index -1 and so sorts ahead
                // of those found there, while OrderBy keeps ties in their configured order.
                if (m_mode == ExecutionPlanMode.PreviewMode)
                {
                    return FilterProperties(m_TooltipInfo.FavoriteProperties.
                        OrderBy(p => m_TooltipInfo.HeaderProperties.IndexOf(p)));
                }

                return FilterProperties(m_TooltipInfo.ActualFavoriteProperties.
                        OrderBy(p => m_TooltipInfo.ActualHeaderProperties.IndexOf(p)));

            }
        }

        public List<PropItem> FooterProperties
        {
            get
            {
                if (m_TooltipInfo == null)
                    return new List<PropItem>();

                return FilterProperties(m_TooltipInfo.FooterProperties);
            }
        }
        public List<PropItem> HeaderProperties
        {
            get
            {
                if (m_TooltipInfo == null)
                    return new List<PropItem>();


                if (m_mode == ExecutionPlanMode.PreviewMode)
                {                    

                    return FilterProperties(m_TooltipInfo.HeaderProperties);
                }

                return FilterProperties(m_TooltipInfo.ActualHeaderProperties);
            }
        }

        public string Icon
        {
            get { return m_Icon; }
        }
        public List<PropItem> PropertiesFromModel
        {
            get { return m_PropertiesFromModel; }
        }
        public ToolTipPropertiesType TooltipInfo
        {
            get
            {
                return m_TooltipInfo;
            }
            set
            {
                m_TooltipInfo = value;
                DetermineIcon();


            }
        }
        public string TypeName
        {
            get
            {
                if (m_TooltipInfo == null)
                    return string.Empty;

                // Returns the configured name rather than the type name given to the constructor,
                // so its letter case can differ from the constructor argument.
                return m_TooltipInfo.Name;
            }
        }
        #endregion
        #region Private methods

        private void DetermineIcon()
        {
            // Without an icon list the catch-all is chosen from the type name. The Contains checks
            // are case-sensitive, while SET is matched as a prefix ignoring case. So "SetVariable"
            // gets the language icon, but "cursorFetch" misses the cursor check and gets the
            // iterator icon.
            if (m_TooltipInfo?.IconList == null)
            {
                //Determine which icon to use (LanguageIcon or IteratorIcon)
                if (!string.IsNullOrEmpty(m_typeName) && m_typeName.Contains("CURSOR"))
                {
                    m_Icon=Configuration.Configuration.INSTANCE.TooltipCatchAllCursorName;
                }
                else if (!string.IsNullOrEmpty(m_typeName) &&
                    (m_typeName.Contains("COND") || m_typeName.StartsWith("SET", StringComparison.OrdinalIgnoreCase) || m_typeName.Contains("Assign")
                    || m_typeName.Contains("Convert") || m_typeName.Contains("Declare") || m_typeName.Contains("Intristic") || m_typeName.Contains("While")))
                {
                    m_Icon = Configuration.Configuration.INSTANCE.TooltipCatchAllLanguageName;
                }
                else
                {
                     m_Icon = Configuration.Configuration.INSTANCE.TooltipCatchAllIteratorName;
                }
                return;    
            }


            // Icons are tried in list order and the first match wins; an icon without a condition
            // matches at once, so icons listed after it are never reached. If nothing matches,
            // m_Icon keeps its previous value.
            foreach (Icon icon in m_TooltipInfo.IconList.Icons)
            {
                Condition cond = icon.Cond;

                if (cond == null)
                {
                    m_Icon = icon.Name;
                    return;
                }
                string shortName = string.Empty;
                string value = string.Empty;
                try
                {
                    // The condition names a property by numeric id, and that property's header is
                    // the name under which the model lists the value. A non-numeric id, an unknown
                    // id or a missing model property throws here, and the icon is skipped after a
                    // warning.
                    shortName = m_TooltipInfo.PropertiesCollection.AllProperties.FirstOrDefault(allP =>
                                   allP.Id == int.Parse(cond.PropertyId)).Header;

                    value = m_PropertiesFromModel.FirstOrDefault(pM => pM.Name.Equals(shortName)).Value.ToString();
                }
                catch (Exception e)
                {
                    Logger.Warning("Cannot determine icon for : " + icon.Name + ". Message: " + e.ToString());
                    continue;
                }
                // The condition value is compared with the model value's text, and a match makes
                // this icon the result.
                if (value != null && cond.Value.Equals(value.ToString()))
                {
                    m_Icon = icon.Name;
                    return;
                }
            }
        }

        /// <summary>
        /// Keeps the configured order and drops any entry the model lacks. It matches Header to the
        /// model Name with case-sensitive equality and takes the first model item with that name.
        /// Each result is a new item carrying the model's name and value with the configured
        /// DisplayName as its display text.
        /// </summary>
        private List<PropItem> FilterProperties(IEnumerable<PropertyType> properties)
        {
            List<PropItem> shortList = new List<PropItem>();
            foreach (PropertyType property in properties)
            {
                PropItem modelProp = m_PropertiesFromModel.FirstOrDefault(p => p.Name == property.Header);
          
                if (modelProp != null)
                {
                    shortList.Add(new PropItem
                    {
                        Name = modelProp.Name,
                        Value = modelProp.Value,
                        Display = property.DisplayName
                    });

                }
            }

            return shortList;

        }
        #endregion
        private List<PropItem> m_PropertiesFromModel = new List<PropItem>();

    }
}
