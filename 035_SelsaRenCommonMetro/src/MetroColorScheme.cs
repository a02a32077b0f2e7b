/*
 * A shared palette of named colours plus the two ColorScheme sets used by the buttons and panels.
 * The fields are public static and writable, so assigning one changes it for every later reader.
 * Color is a value type, though, so anything that has already copied a value, such as
 * ScrollBarExRenderer's static constructor, keeps the old colour.
 */
using System.Drawing;

namespace SelsaRen.Common.Metro
{
    public static class MetroColorScheme
    {
        public static Color WindowBorder = Color.FromArgb(43, 87, 154);                 //  #2B579A  
        public static Color BottomBarBack = Color.FromArgb(245, 245, 245);              //  #F5F5F5
        public static Color ComponentBorder = Color.FromArgb(171, 171, 171);            //  #ABABAB

        public static Color Back = Color.White;                                         //  #FFFFFF  Back
        public static Color Fore = Color.FromArgb(38, 38, 38);                          //  #262626  Default foreground, disabled link, control border
        public static Color ForeLight = Color.FromArgb(68, 68, 68);                     //  #444444  Header foreground, popup button foreground
        public static Color DisabledFore = Color.FromArgb(160, 160, 160);               //  #A0A0A0  Disabled foreground
        public static Color DisabledBack = Color.FromArgb(246, 246, 246);               //  #F6F6F6  Disabled background
        public static Color PressedFore = Color.FromArgb(200, 200, 200);                //  #C8C8C8  Pressed foreground
        /// <summary>
        /// Static initializers run in textual order, so this copies Fore's value at that moment.
        /// Moving it above Fore would give an empty colour, and later changes to Fore do not carry
        /// over.
        /// </summary>
        public static Color PressedBack = Fore;                                         //  #262626  Pressed background
        public static Color MouseOver = Color.FromArgb(223, 223, 223);                   //  #DFDFDF  Mouse over
        public static Color MousePressed = Color.FromArgb(187, 187, 187);                //  #BBBBBB
        public static Color SelectedBack = MouseOver;                                   //  #DFDFDF
        public static Color SelectedFore = Fore;                                        //  #262626
        public static Color Link = Color.FromArgb(43, 87, 154);                         //  #2B579A
        public static Color HeaderBack = Color.FromArgb(234, 234, 234);                 //  #EAEAEA
        public static Color HeaderFore = ForeLight;                                     //  #444444  DataGridView header foreground
        public static Color Error = Color.FromArgb(184, 59, 29);                        //  #B83B1D

        /// <summary>
        /// Arguments follow the ColorScheme constructor: foreground, main background, selected
        /// background, hover background.
        /// </summary>
        internal static ColorScheme DarkColors = new ColorScheme(
            Color.FromArgb(255, 255, 255),
            Color.FromArgb(43, 87, 154),
            Color.FromArgb(62, 109, 181),
            Color.FromArgb(25, 71, 138)
            );

        /// <summary>
        /// The light counterpart, used when UseDarkColorScheme is false; AxMetroButton reads it
        /// anew on each call.
        /// </summary>
        internal static ColorScheme LightColors = new ColorScheme(
            Color.FromArgb(38, 38, 38),
            Color.White,
            Color.FromArgb(194, 213, 242),
            Color.FromArgb(213, 225, 242)
            );
    }
}
