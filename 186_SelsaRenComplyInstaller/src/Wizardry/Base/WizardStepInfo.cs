/*
 * Holds one wizard step's settings: navigation permissions, the finish button's visibility and
 * text, whether the wizard closes after the step, header image and text, a help link, and the
 * step's value of type T.
 */
using SelsaRen.Comply.Installer.Installation;
using System.Drawing;
using SelsaRen.Common.UI;

namespace SelsaRen.Comply.Installer.Wizardry.Base
{
    public class WizardStepInfo<T>
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public WizardStepInfo()
        {
            ShowFinish = false;
            CanGoNext = true;
            CanGoPrevious = true;
            FinishText = "Finish";
            CloseAfterThisStep = true;            
            HeaderImage = Images.Instance[Png32.Logo_Apex_357x506];
        }

        public virtual T NextStep
        {
            get
            {
                // NextStepInternal is stored as object, so this cast throws if it holds another
                // type, or null when T is a non-nullable value type.
                return (T)NextStepInternal;
            }
            set
            {
                NextStepInternal = value;
            }
        }

        /// <summary>
        /// Internal and untyped, so code within the assembly can set the next step without knowing
        /// T.
        /// </summary>
        internal virtual object NextStepInternal { get; set; }
    

        public bool CanGoNext { get; set; }

        public bool CanGoPrevious { get; set; }

        public bool CloseAfterThisStep { get; set; }


        public bool ShowFinish { get; set; }

        public Image HeaderImage { get; set; }

        public string FinishText { get; set; }
    

        public string HeaderText { get; set; }

        public string HelpTopicLink { get; set; }

        public T Enumeration { get; set;}

 
    }
}
