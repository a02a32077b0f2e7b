namespace SelsaRen.QueryExecutionPlan.ViewModel.Options
{
    /// <summary>
    /// Interface for options provider classes, that loads option defaults upon initial load or from values stored in settings. 
    /// </summary>
    public interface IOptionsViewModel
    {
        /// <summary>
        /// Sets the default options for specific component.
        /// </summary>
        void SetDefaults();
        
        /// <summary>
        /// Loads the options data.
        /// </summary>
        /// <param name="isInitialize">if set to <c>true</c> [is initialize].</param>
        void LoadOptionsData(bool isInitialize = true);
    }
}
