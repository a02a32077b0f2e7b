namespace SelsaRen.BusinessLayer.IManagers
{
    /// <summary>
    /// Methods that retrieves, updates and deletes the model for Tooltips.
    /// </summary>
    public interface ITooltipManager
    {
        /// <summary>
        /// Returns the content of the tooltip.
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        string GetTooltipContent(string name);
    }
}
