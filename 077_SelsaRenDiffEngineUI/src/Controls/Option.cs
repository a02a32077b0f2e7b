namespace SelsaRen.DiffEngine.UI.Controls
{
    /// <summary>
    /// One option editor of the comparison options panel: it reads its values from the options,
    /// writes them back and resets them to their defaults.
    /// </summary>
    public class Option : DiffUserControl
    {
        public virtual void LoadOptions(bool dontChangeDirty)
        {
        }

        public virtual void SaveOptions()
        {
        }

        public virtual void SetDefault()
        {
        }

        /// <summary>
        /// Whether the values entered are valid; an option with nothing to validate accepts them.
        /// </summary>
        public virtual bool CheckOptions()
        {
            return true;
        }
    }
}
