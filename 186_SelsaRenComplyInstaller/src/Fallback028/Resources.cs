// The two step images 028's AxProgressBarStep reads from the UI library's internal resources: blank placeholders of the size shown (linked here until 028 is in the UI library).
using System.Drawing;

namespace SelsaRen.Common.UI.Properties
{
    internal class Resources
    {
        internal static Bitmap Run_small
        {
            get { return new Bitmap(16, 16); }
        }

        internal static Bitmap Tick_small
        {
            get { return new Bitmap(16, 16); }
        }
    }
}
