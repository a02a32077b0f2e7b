/*
 * Parameterless ApplicationException subtype that is recognised only by its type.
 */
using System;

namespace SelsaRen.Defrag.UI.Exceptions
{
    class ConfigurationWizardCancelledException : ApplicationException
    {
        public ConfigurationWizardCancelledException() : base()
        { }
    }
}
