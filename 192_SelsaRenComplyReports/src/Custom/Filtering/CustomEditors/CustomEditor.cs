namespace SelsaRen.Comply.Reports.Custom.Filtering.CustomEditors
{
    #region Usings

    using System;
    using System.Reflection;

    #endregion

    /// <summary>
    /// Custom filter editor
    /// </summary>
    [Serializable]
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public abstract class CustomEditor
    {
        #region Methods

        /// <summary>
        /// Gets the items source.
        /// </summary>
        /// <returns></returns>
        public abstract object GetItemsSource();

        /// <summary>
        /// Parses the expression value.
        /// </summary>
        /// <param name="expressionValue">The expression value.</param>
        /// <returns></returns>
        public abstract int ParseExpressionValue(string expressionValue);

        #endregion
    }
}
