namespace SelsaRen.Common.UI
{
    ///<summary>Supports choosing a Theme</summary>
    public interface IThemeOptions
    {
        /// <summary>Gets or sets the Theme</summary>
        string Theme { get; set; }
    }
}
