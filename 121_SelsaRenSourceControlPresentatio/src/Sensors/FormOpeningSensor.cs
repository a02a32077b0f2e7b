/*
 * Times a WinForms form from this sensor's construction until its Shown event. It then attaches
 * the elapsed milliseconds to a "Forms" telemetry feature sensor keyed by the form's name.
 * Construct it before the form is shown, or the timing will be missed.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using SelsaRen.Common.ReactiveTelemetry;

namespace SelsaRen.SourceControl.Presentation.Sensors
{
    internal class FormOpeningSensor
    {
        private Form Form { get; }

        private FeatureSensor FeatureSensor { get; }
        
        public FormOpeningSensor(Form form, Dictionary<string, string> additionalDataOnEnter = null)
        {
            Form = form;
            Form.Shown += OnFormShown;

            FeatureSensor = new FeatureSensor("Forms", $"{Form.Name}.Opening", additionalDataOnEnter);
            
            Timer = new Stopwatch();
            Timer.Start();
        }

        private void OnFormShown(object sender, System.EventArgs e)
        {
            // Stopping here fixes the measured span at construction-to-first-show.
            Timer.Stop();

            var data = new Dictionary<string, string>
            {
                {"TimeElapsedInMilliseconds", Timer.ElapsedMilliseconds.ToString()}
            };
            FeatureSensor.AddData(data);
        }

        private Stopwatch Timer { get; }

        internal void Finish()
        {
        }
    }
}
