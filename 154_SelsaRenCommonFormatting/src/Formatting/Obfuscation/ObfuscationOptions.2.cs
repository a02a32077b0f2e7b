using SelsaRen.Common.Formatting.Formatting.Enums;
using System;

namespace SelsaRen.Common.Formatting.Formatting.Obfuscation
{
    [Serializable]
    public class ObfuscationOptions
    {
        #region Fields and Properties - Rewrap Options

        /// <summary>
        /// Wrapping
        /// </summary>
        public bool Wrapping { get; set; }

        /// <summary>
        /// WrappingType
        /// </summary>
        public LineLenghtType WrappingType { get; set; }

        /// <summary>
        /// LineLenght
        /// </summary>
        public int LineLenght { get; set; }

        /// <summary>
        /// Randomize the case of keywords
        /// </summary>
        public bool RandomizeKeywordsCase { get; set; }

        /// <summary>
        /// Remove comments
        /// </summary>
        public bool RemoveComments { get; set; }

        #endregion Fields and Properties

        /// <summary>
        /// Initializes the <see cref="T:ObfuscationOptions">obfuscation options</see> class with default settings
        /// </summary>
        public ObfuscationOptions()
        {
            // A new instance starts from the same values ResetToDefaults sets, so both paths give
            // identical settings.
            ResetToDefaults();
        }

        #region Methods

        /// <summary>
        /// Reset all options to default values
        /// Should be used if something goes wrong with the options
        /// e.g. Invalid options are saved
        /// Calling the function will reset all options to their detault values
        /// </summary>
        public void ResetToDefaults()
        {
            Wrapping = true;
            WrappingType = LineLenghtType.Fixed;
            // Used only when WrappingType is Fixed; Random picks its own width for each token.
            LineLenght = 80;
            RandomizeKeywordsCase = true;
            RemoveComments = true;
        }

        /// <summary>
        /// Copy options encapsulated in <see cref="T:ObfuscationOptions"/>
        /// </summary>
        /// <param name="options">Encapsulation of all options</param>
        public void CopySettings(ObfuscationOptions options)
        {
            // Copies field by field; a null argument throws before any field changes, and any new
            // option must be added here too.
            Wrapping = options.Wrapping;
            WrappingType = options.WrappingType;
            LineLenght = options.LineLenght;
            RandomizeKeywordsCase = options.RandomizeKeywordsCase;
            RemoveComments = options.RemoveComments;
        }

        /// <summary>
        /// Turns every step off, unlike ResetToDefaults. LineLenght stays 80 so a later switch to
        /// Fixed wrapping still has a usable width.
        /// </summary>
        public void Clear()
        {
            Wrapping = false;            
            WrappingType = LineLenghtType.Single;
            LineLenght = 80;
            RandomizeKeywordsCase = false;
            RemoveComments = false;

        }

        #endregion Methods
    }
}
