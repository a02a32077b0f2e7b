/*
 * Shows a small info icon whose hover tooltip is built from a title and a description. Setting
 * either property stores the value, then rebuilds the tooltip from both current values through
 * SetTooltipInner, which attaches it to the icon via the ToolTipController. CreateSuperTip sets
 * both values at once and writes them back to the fields. The two public static builders make
 * tooltips without needing an instance.
 */
using System;
using System.Windows.Forms;
using SelsaRen.Common.UI;
using DevExpress.Utils;

namespace SelsaRen.DiffEngine.UI.Controls
{

    public partial class InfoTipControl : UserControl
    {

        #region [ Fields ]

        /// <summary>
        /// Tool tip description
        /// </summary>
        private string m_tooltipText;

        private string m_tooltipTitle;

        #endregion [ Fields ]

        #region [ Properties ]

        /// <summary>
        /// Gets or sets tooltip's text
        /// </summary>
        public string TooltipText
        {
            get { return m_tooltipText; }
            set
            {
                // Assigning the same value returns early, so the tooltip is not rebuilt.
                if (m_tooltipText == value) return;
                m_tooltipText = value;
                SetTooltipInner(TooltipTitle, value);
            }
        }

        public string TooltipTitle
        {
            get { return m_tooltipTitle; }
            set
            {
                if (m_tooltipTitle == value) return;
                m_tooltipTitle = value;
                SetTooltipInner(value, TooltipText);
            }
        }

        #endregion [ Properties ]

        #region [ Constructor ]

        public InfoTipControl()
        {
            InitializeComponent();
            // InitializeComponent must run first because it creates pbInfoTip.
            this.pbInfoTip.Image = Icons.Info.Small();
            this.pbInfoTip.Properties.ContextMenuStrip = new ContextMenuStrip();
        }

        #endregion [ Constructor ]

        #region [ Methods ] 

        public void CreateSuperTip(string title, string description)
        {
            // Passing false makes SetTooltipInner store both values in the fields, so the
            // properties read them back; it skips the setters' equality checks.
            SetTooltipInner(title, description, false);
        }

        public static SuperToolTip CreateSuperTipWithCaption(string caption, string tooltipText)
        {
            var superToolTip = new SuperToolTip();
            var toolTipItem = new ToolTipTitleItem();
            var toolTipItem2 = new ToolTipItem();

            toolTipItem.Text = caption;
            toolTipItem2.Text = tooltipText;

            superToolTip.Items.Add(toolTipItem);
            superToolTip.Items.Add(toolTipItem2);
            return superToolTip;
        }

        public static SuperToolTip CreateSuperTooltip(string text)
        {
            var tooltip = new SuperToolTip();
            var toolTipItem = new ToolTipItem();
            toolTipItem.Text = text;

            tooltip.Items.Add(toolTipItem);

            return tooltip;
        }
        
        #endregion [ Methods ] 

        #region [ Event Handlers ]

        /// <summary>
        /// pbInfoTip fills the whole control, so clicks land on it; OnClick raises them as this
        /// control's Click.
        /// </summary>
        private void pbInfoTip_Click(object sender, EventArgs e)
        {
            OnClick(e);
        }

        #endregion [ Event Handlers ]

        #region [ Private ]

        private void SetTooltipInner(string title, string description, bool isFromProperty = true)
        {
            // A null, empty or whitespace title gives a one-item tooltip: title " " with
            // description "abc" yields a single "abc" item, while title "T" puts a title item
            // above it.
            var superToolTip = string.IsNullOrWhiteSpace(title) 
                ? CreateSuperTooltip(description) 
                : CreateSuperTipWithCaption(title, description);

            this.superTip.SetSuperTip(pbInfoTip, superToolTip);
            // Property setters have already stored both values, so they stop here.
            if (isFromProperty) return;
            m_tooltipTitle = title;
            m_tooltipText = description;
        }

        #endregion [ Private ]

    }

}
