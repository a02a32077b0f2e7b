using System.Drawing;
using SelsaRen.UnitTest.UI.Properties;
using SelsaRen.Common.UI;

namespace SelsaRen.UnitTest.UI
{
    /// <summary>
    /// Each property builds a new image on every read from the shared icon set, so callers that
    /// cache images need to read them again to pick up a different back colour.
    /// </summary>
    public class ResourceHelper
    {
        /// <summary>
        /// Contact Us
        /// </summary>
        public static Image ContuctUs
        {
            // Menu and dialog icons use BackColorType.Background, while the explorer toolbar icons
            // below use None.
            get { return Icons.Contact_Us.Small(BackColorType.Background); }
        }

        /// <summary>
        /// Send Logs
        /// </summary>
        public static Image SendLogs
        {
            get { return Icons.Send_Logs.Small(BackColorType.Background); }
        }

        /// <summary>
        /// About
        /// </summary>
        public static Image About
        {
            get { return Icons.About.Small(BackColorType.Background); }
        }

        /// <summary>
        /// Suport Center
        /// </summary>
        public static Image SupportCenter
        {
            get { return Icons.Support_Center.Small(BackColorType.Background); }
        }

        /// <summary>
        /// Product Page
        /// </summary>
        public static Image ProductPage
        {
            get { return Icons.Product_Page.Small(BackColorType.Background); }
        }

        /// <summary>
        /// Ute for database explorer
        /// </summary>
        public static Image Ute
        {
            // Explorer toolbar icons are made from a base icon plus an overlay; the base, overlay
            // and dock position are what tell the commands apart, for example Script with Add for
            // a new test and Script with Check for run selected.
            get { return Icons.Batch.Small(Overlays.Run, OverlayDock.BottomRight, OverlaySize.Normal, BackColorType.None); }
        }

        /// <summary>
        /// Run all in database explorer
        /// </summary>
        public static Image RunAll
        {
            // Same base icon as Ute, told apart by a centred Play overlay instead of a
            // bottom-right Execute overlay.
            get { return Icons.Batch.Small(Overlays.Run, OverlayDock.Center, OverlaySize.Normal, BackColorType.None); }
        }

        /// <summary>
        /// Run last in database explorer
        /// </summary>
        public static Image RunLast
        {
            get { return Icons.Script.Small(Overlays.Redo, OverlayDock.BottomRight, OverlaySize.Normal, BackColorType.None); }
        }

        /// <summary>
        /// Run highlighted in database explorer
        /// </summary>
        public static Image RunHighlighted
        {
            get { return Icons.Highlight.Small(Overlays.Run, OverlayDock.TopLeft, OverlaySize.Normal, BackColorType.None); }
        }

        /// <summary>
        /// New test in database explorer
        /// </summary>
        public static Image NewTest
        {
            get { return Icons.Script.Small(Overlays.Add, OverlayDock.BottomRight, OverlaySize.Normal, BackColorType.None); }
        }

        /// <summary>
        /// Run selected in object explorer
        /// </summary>
        public static Image RunSelectedOe
        {
            // Object explorer and UTE run selected share the Script base and are distinguished
            // only by Check versus Success overlays.
            get { return Icons.Script.Small(Overlays.Tick, OverlayDock.BottomRight, OverlaySize.Normal, BackColorType.None); }
        }

        /// <summary>
        /// Run selected in UTE 
        /// </summary>
        public static Image RunSelectedUte
        {
            get { return Icons.Script.Small(Overlays.TickGreen, OverlayDock.BottomRight, OverlaySize.Normal, BackColorType.None); }
        }

        /// <summary>
        /// Stop button
        /// </summary>
        public static Image StopRunning
        {
            get { return Icons.Shutdown.Small(BackColorType.Background); }
        }

        /// <summary>
        /// Add button
        /// </summary>
        public static Image Add
        {
            // The only icon here called with no arguments, so it takes the library's default back
            // colour.
            get { return Icons.Add.Small(); }
        }

        /// <summary>
        /// Edit button
        /// </summary>
        public static Image Edit
        {
            get { return Icons.Edit.Small(BackColorType.Background); }
        }

        /// <summary>
        /// Test pass Ute/OE
        /// </summary>
        public static Image TestPass
        {
            // Pass and fail share the Test base and differ only in the overlay, keeping the two
            // states the same size and layout.
            get { return Icons.Test.Small(Overlays.TickGreen, OverlayDock.BottomRight, OverlaySize.Normal, BackColorType.Background); }
        }

        /// <summary>
        /// Test failed Ute/OE
        /// </summary>
        public static Image TestFailed
        {
            get { return Icons.Test.Small(Overlays.Error, OverlayDock.BottomRight, OverlaySize.Normal, BackColorType.Background); }
        }

        /// <summary>
        /// Class add OE
        /// </summary>
        public static Image ClassAdd
        {
            // Returns the same image as ClassIco.
            get { return Icons.Class.Small(BackColorType.Background); }
        }

        /// <summary>
        /// OE legend thest icons tooltip 
        /// </summary>
        public static Image ToolTip
        {
            get { return Icons.Tooltip.Small(); }
        }

        /// <summary>
        /// Icon for failed test image
        /// </summary>
        public static Image TestFailedIco
        {
            get { return Icons.Error.Small(BackColorType.Background); }
        }

        /// <summary>
        /// Icon for passed test image
        /// </summary>
        public static Image TestPassIco
        {
            get { return Icons.Success.Small(BackColorType.Background); }
        }

        /// <summary>
        /// Icon for normal test image
        /// </summary>
        public static Image TestIco
        {
            get { return Icons.Test.Small(BackColorType.Background); }
        }

        /// <summary>
        /// Icon for server image
        /// </summary>
        public static Image ServerIco
        {
            get { return Icons.Server.Small(BackColorType.Background); }
        }

        /// <summary>
        /// Icon for database image
        /// </summary>
        public static Image DatabaseIco
        {
            get { return Icons.Database.Small(BackColorType.Background); }
        }

        /// <summary>
        /// Icon for test classes image
        /// </summary>
        public static Image ClassIco
        {
            get { return Icons.Class.Small(BackColorType.Background); }
        }

        /// <summary>
        /// Icon for executed image
        /// </summary>
        public static Image ExecutedIco
        {
            // Same icon as RunAll except for the overlay dock and background, so the executed
            // state differs from the toolbar command.
            get { return Icons.Batch.Small(Overlays.Run, OverlayDock.BottomRight, OverlaySize.Normal, BackColorType.Background); }
        }

        /// <summary>
        /// Options
        /// </summary>
        public static Image Options
        {
            get { return Icons.Settings.Small(BackColorType.Background); }
        }

        /// <summary>
        /// Activate 
        /// </summary>
        public static Image Activate
        {
            get { return Icons.Activate.Small(BackColorType.Background); }
        }

        /// <summary>
        /// Check updates
        /// </summary>
        public static Image Check_Updated
        {
            get { return Icons.Updates_Service.Small(BackColorType.Background); }
        }

        /// <summary>
        /// Help
        /// </summary>
        public static Image Help
        {
            get { return Icons.Help.Small(BackColorType.Background); }
        }
    }
}
