// Stand-in for the DevExpress check box options (XtraEditors, not served by NuGet): the style of a check edit's glyph; Radio makes it a radio button
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.Controls
{
    public enum CheckBoxStyle { Default, Radio, Custom, SvgCheckBox1, SvgToggle1, SvgStar1, SvgFlag1, SvgHeart1, SvgThumb1, SvgLock1, SvgRadio1, SvgRadio2 }

    public class CheckBoxOptions
    {
        private readonly RepositoryItemCheckEdit m_owner;
        private CheckBoxStyle m_style;

        internal CheckBoxOptions(RepositoryItemCheckEdit owner) { m_owner = owner; }

        public CheckBoxStyle Style
        {
            get { return m_style; }
            set
            {
                m_style = value;
                if (value == CheckBoxStyle.Radio || value == CheckBoxStyle.SvgRadio1 || value == CheckBoxStyle.SvgRadio2)
                    m_owner.CheckStyle = CheckStyles.Radio;
            }
        }
    }
}
