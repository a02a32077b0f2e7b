using System;
using System.Linq;
using System.Windows.Forms;

namespace CommonUI.Tests
{
    /// <summary>Acts on the form that a modal call opens, from a timer on the UI thread.</summary>
    internal static class UiDriver
    {
        public static void WhenFormOpens<T>(Action<T> act, int timeoutMs = 10000) where T : Form
        {
            var timer = new Timer { Interval = 50 };
            DateTime until = DateTime.Now.AddMilliseconds(timeoutMs);
            timer.Tick += (s, e) =>
            {
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (form != null)
                {
                    timer.Stop();
                    timer.Dispose();
                    act(form);
                }
                else if (DateTime.Now > until)
                {
                    timer.Stop();
                    foreach (Form open in Application.OpenForms.Cast<Form>().ToArray())
                        open.Close();
                }
            };
            timer.Start();
        }

        public static System.Collections.Generic.IEnumerable<TControl> FindAll<TControl>(Control root) where TControl : Control
        {
            foreach (Control child in root.Controls)
            {
                if (child is TControl typed)
                    yield return typed;
                foreach (TControl found in FindAll<TControl>(child))
                    yield return found;
            }
        }

        public static TControl Find<TControl>(Control root, Func<TControl, bool> match) where TControl : Control
        {
            foreach (Control child in root.Controls)
            {
                if (child is TControl typed && match(typed))
                    return typed;
                TControl found = Find(child, match);
                if (found != null)
                    return found;
            }
            return null;
        }
    }
}
