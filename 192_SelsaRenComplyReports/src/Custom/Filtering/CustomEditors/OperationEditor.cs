namespace SelsaRen.Comply.Reports.Custom.Filtering.CustomEditors
{
    #region Usings

    using System;
    using System.Reflection;

    #endregion

    [Serializable]
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class OperationEditor : CustomEditor
    {
        /// <summary>
        /// Gets the items source.
        /// </summary>
        /// <returns></returns>
        public override object GetItemsSource()
        {
            // Null means this editor supplies no selectable items for the filter.
            return null;
        }

        /// <summary>
        /// Parses the expression value.
        /// </summary>
        /// <param name="expressionValue">The expression value.</param>
        /// <returns></returns>
        public override int ParseExpressionValue(string expressionValue)
        {
            // Every expression value parses to 0, whatever the input, including null or empty
            // text.
            return 0;
        }
    }   
}
