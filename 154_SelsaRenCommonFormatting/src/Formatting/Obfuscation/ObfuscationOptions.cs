/*
 * Holds the settings for compacting SQL text: whether to remove comments, randomize keyword case,
 * and wrap the single-line result. WrappingType Fixed wraps at LineLenght characters, Random picks
 * a new limit from 20 to 219 for each token, and Single keeps one line. The constructor applies
 * ResetToDefaults, which turns every feature on with fixed wrapping at 80.
 */
using System;

namespace SelsaRen.Common.Formatting.Formatting.Obfuscation
{
    [Serializable]
    public class ObfuscationOptions
    {
        public ObfuscationOptions()
        {
            this.ResetToDefaults();
        }

        public int LineLenght { get; set; }
        public bool RandomizeKeywordsCase { get; set; }
        public bool RemoveComments { get; set; }
        public bool Wrapping { get; set; }
        public LineLenghtType WrappingType { get; set; }

        /// <summary>
        /// Clears the options
        /// </summary>

        public void Clear()
        {
            // Unlike ResetToDefaults, this leaves every feature off, though LineLenght is still
            // set to 80.
            this.Wrapping = false;
            this.WrappingType = LineLenghtType.Single;
            this.LineLenght = 80;
            this.RandomizeKeywordsCase = false;
            this.RemoveComments = false;
        }

        /// <summary>
        /// Copies settings from the specified object. Settings will be overridden
        /// </summary>

        public void CopySettings(ObfuscationOptions options)
        {
            this.Wrapping = options.Wrapping;
            this.WrappingType = options.WrappingType;
            this.LineLenght = options.LineLenght;
            this.RandomizeKeywordsCase = options.RandomizeKeywordsCase;
            this.RemoveComments = options.RemoveComments;
        }

        /// <summary>
        /// Reset to default values, set the default values
        /// </summary>

        public void ResetToDefaults()
        {
            this.Wrapping = true;
            this.WrappingType = LineLenghtType.Fixed;
            this.LineLenght = 80;
            this.RandomizeKeywordsCase = true;
            this.RemoveComments = true;
        }
    }
}
