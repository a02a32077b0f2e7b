namespace SelsaRen.Diff.Engine.Options
{
    /// <summary>
    /// Option group for structure comparison similarity renaming
    /// </summary>
    public class OptionsStructureRenaming:OptionGroup
    {
        /// <summary>
        /// Constructor to create similarity renaming options
        /// </summary>
        public OptionsStructureRenaming()
        {
            // Similarity association is off by default, so DegreeOfSimilarity has no effect until
            // this option is enabled.
            AssociateSimilarOption = CreateBooleanOption("AssociateSimilar", false);
            // The value is a percentage and defaults to 80. Nothing here limits the range, so
            // values below 0 or above 100 are stored unchanged.
            DegreeOfSimilarityOption = CreateIntegerOption("DegreeOfSimilarity", 80);
        }

        #region Public properties

        /// <summary>
        /// True if similarity renaming option is enabled
        /// </summary>
        public bool AssociateSimilar
        {
            get { return AssociateSimilarOption.Value; }
            set { AssociateSimilarOption.Value = value; }
        }

        /// <summary>
        /// Degree of similarity, in percent
        /// </summary>
        public int DegreeOfSimilarity
        {
            get { return DegreeOfSimilarityOption.Value; }
            set { DegreeOfSimilarityOption.Value = value; }
        }

        #endregion

        #region Private properties

        /// <summary>
        /// If true, similar objects should be associated with each other
        /// </summary>
        private BooleanOption AssociateSimilarOption;

        /// <summary>
        /// Cutoff degree of similarity between the objects, as a percentage.
        /// </summary>
        private IntegerOption DegreeOfSimilarityOption;
        #endregion
    }
}
