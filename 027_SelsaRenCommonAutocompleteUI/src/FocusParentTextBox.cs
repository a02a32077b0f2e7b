namespace SelsaRen.Common.AutocompleteUI
{
    /// <summary>
    /// This is delegate for showing/hiding form when tag object is shown
    /// </summary>
    public delegate void FocusParentTextBox();
}
