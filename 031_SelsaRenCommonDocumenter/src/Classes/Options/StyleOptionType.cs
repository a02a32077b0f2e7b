/*
 * A plain enum, not a flag set, naming output styles. Its members take implicit values 0 to 6 in
 * declaration order, and the regions do not affect these values.
 */
namespace SelsaRen.Common.Documenter.Classes.Options
{
    public enum StyleOptionType
    {
        #region VS 2005

        VS2005Style,

        #endregion

        #region VS 2010

        VS2010Style,

        #endregion

        #region Metro style

        MetroStyle,

        #endregion

        #region Custom style

        CustomStyle,

        #endregion

        Classic,
        VisualStudioClassic,
        Word
    }
}
