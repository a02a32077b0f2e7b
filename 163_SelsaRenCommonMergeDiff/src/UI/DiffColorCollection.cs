/*
 * Maps DiffLevels flag combinations to display styles held in one dictionary that is filled at
 * construction. Each style has a text foreground, a translucent background and a navigation-bar
 * color. The shared Instance, built in the static constructor, is what NavigationScrollBarUI
 * queries for each line. The indexer first tries an exact key, then reduces the flags to one of
 * the stored pairs, and otherwise returns a fresh default style. CurrentDiff is a separate style
 * set alongside the dictionary defaults.
 */
namespace SelsaRen.Common.MergeDiff.UI
{
    public class DiffColorCollection
    {
        /// <summary>
        /// Runs once before the type is first used, so Instance is ready when other classes read it
        /// from their own static initializers.
        /// </summary>
        static DiffColorCollection()
        {
            Instance = new DiffColorCollection();
        }

        /// <summary>
        /// Every instance, including ones created apart from Instance, gets its own dictionary of
        /// default styles. The m_Items field initializer runs before this body, so DefaultColors
        /// can fill it.
        /// </summary>
        public DiffColorCollection()
        {
            DefaultColors();
        }


        /// <summary>
        /// Assigned in DefaultColors and read-only from outside; it is never added to m_Items, so
        /// the indexer never returns it.
        /// </summary>
        public DiffStyle CurrentDiff { get; private set; }

        public static DiffColorCollection Instance { get; }


        /// <summary>
        /// Resolves a style for any flag mix, and every key it reads directly is one that
        /// DefaultColors adds. An exact match wins. Otherwise the operation bits are tried in the
        /// order Update, Insert, Delete, then the ModifiedByUser rules, so
        /// Update|Insert|SourceLines returns the Update|SourceLines style.
        /// </summary>
        public DiffStyle this[Classes.Enums.DiffLevels diffLevel]
        {
            get
            {
                if (m_Items.ContainsKey(diffLevel))
                    return m_Items[diffLevel];

                // An operation bit with neither SourceLines nor DestinationLines falls through to
                // the next check instead of returning.
                if ((diffLevel & Classes.Enums.DiffLevels.Update) == Classes.Enums.DiffLevels.Update)
                {
                    if ((diffLevel & Classes.Enums.DiffLevels.SourceLines) == Classes.Enums.DiffLevels.SourceLines)
                        return m_Items[Classes.Enums.DiffLevels.Update | Classes.Enums.DiffLevels.SourceLines];

                    if ((diffLevel & Classes.Enums.DiffLevels.DestinationLines) == Classes.Enums.DiffLevels.DestinationLines)
                        return m_Items[Classes.Enums.DiffLevels.Update | Classes.Enums.DiffLevels.DestinationLines];
                }

                if ((diffLevel & Classes.Enums.DiffLevels.Insert) == Classes.Enums.DiffLevels.Insert)
                {
                    if ((diffLevel & Classes.Enums.DiffLevels.SourceLines) == Classes.Enums.DiffLevels.SourceLines)
                        return m_Items[Classes.Enums.DiffLevels.Insert | Classes.Enums.DiffLevels.SourceLines];

                    if ((diffLevel & Classes.Enums.DiffLevels.DestinationLines) == Classes.Enums.DiffLevels.DestinationLines)
                        return m_Items[Classes.Enums.DiffLevels.Insert | Classes.Enums.DiffLevels.DestinationLines];
                }

                if ((diffLevel & Classes.Enums.DiffLevels.Delete) == Classes.Enums.DiffLevels.Delete)
                {
                    if ((diffLevel & Classes.Enums.DiffLevels.SourceLines) == Classes.Enums.DiffLevels.SourceLines)
                        return m_Items[Classes.Enums.DiffLevels.Delete | Classes.Enums.DiffLevels.SourceLines];

                    if ((diffLevel & Classes.Enums.DiffLevels.DestinationLines) == Classes.Enums.DiffLevels.DestinationLines)
                        return m_Items[Classes.Enums.DiffLevels.Delete | Classes.Enums.DiffLevels.DestinationLines];
                }

                // Only Insert and Update are paired here; the ModifiedByUser|Delete entry is
                // reachable only through the exact-match lookup above.
                if ((diffLevel & Classes.Enums.DiffLevels.ModifiedByUser) == Classes.Enums.DiffLevels.ModifiedByUser)
                {
                    if ((diffLevel & Classes.Enums.DiffLevels.Insert) == Classes.Enums.DiffLevels.Insert)
                        return m_Items[Classes.Enums.DiffLevels.ModifiedByUser | Classes.Enums.DiffLevels.Insert];

                    if ((diffLevel & Classes.Enums.DiffLevels.Update) == Classes.Enums.DiffLevels.Update)
                        return m_Items[Classes.Enums.DiffLevels.ModifiedByUser | Classes.Enums.DiffLevels.Update];
                }

                // The mask keeps both bits and requires that only ModifiedByUser is set among
                // them. ModifiedByUser without Ignore therefore maps to the ModifiedByUser|Ignore
                // style, while ModifiedByUser with Ignore plus other bits reaches the default.
                if ((diffLevel & (Classes.Enums.DiffLevels.ModifiedByUser | Classes.Enums.DiffLevels.Ignore)) == Classes.Enums.DiffLevels.ModifiedByUser)
                    return m_Items[Classes.Enums.DiffLevels.ModifiedByUser | Classes.Enums.DiffLevels.Ignore];

                // The default is black text with a transparent background and a transparent
                // navigation color, which NavigationScrollBarUI treats as nothing to draw.
                return new DiffStyle();
            }
        }


        /// <summary>
        /// Plain color holder; the parameterless constructor supplies defaults, so object
        /// initializers set only what differs.
        /// </summary>
        public class DiffStyle
        {
            public DiffStyle()
            {
                Foreground = System.Drawing.Color.Black;
                Background = System.Drawing.Color.Transparent;
                NavigationScroll = System.Drawing.Color.Transparent;
            }


            /// <summary>
            /// XmlSerializer skips Background and Foreground; NavigationScroll is the one property
            /// here it is not told to ignore.
            /// </summary>
            [System.Xml.Serialization.XmlIgnore]
            public System.Drawing.Color Background { get; set; }

            [System.Xml.Serialization.XmlIgnore]
            public System.Drawing.Color Foreground { get; set; }

            public System.Drawing.Color NavigationScroll { get; set; }
        }

        public void TranslateColorsForCurrentTheme()
        {
        }

        /// <summary>
        /// Keyed by combined flag values. Dictionary.Add throws on a repeated key, so any new entry
        /// in DefaultColors must use a combination not already present.
        /// </summary>
        private System.Collections.Generic.Dictionary<Classes.Enums.DiffLevels, DiffStyle> m_Items = new System.Collections.Generic.Dictionary<Classes.Enums.DiffLevels, DiffStyle>();

        private void DefaultColors()
        {
            // Clearing first keeps a repeated call from failing on duplicate keys.
            m_Items.Clear();

            // Each background reuses its foreground's RGB with alpha 40 of 255, giving a faint
            // tint behind the line.
            m_Items.Add(Classes.Enums.DiffLevels.Update | Classes.Enums.DiffLevels.SourceLines, new DiffStyle
            {
                Foreground = System.Drawing.Color.FromArgb(102, 153, 051),
                Background = System.Drawing.Color.FromArgb(40, 102, 153, 51),
                NavigationScroll = System.Drawing.Color.FromArgb(090, 138, 179)
            });

            m_Items.Add(Classes.Enums.DiffLevels.Update | Classes.Enums.DiffLevels.DestinationLines, new DiffStyle
            {
                Foreground = System.Drawing.Color.FromArgb(102, 153, 051),
                Background = System.Drawing.Color.FromArgb(40, 102, 153, 051),
                NavigationScroll = System.Drawing.Color.FromArgb(102, 153, 51)
            });

            m_Items.Add(Classes.Enums.DiffLevels.Insert | Classes.Enums.DiffLevels.SourceLines, new DiffStyle
            {
                Foreground = System.Drawing.Color.FromArgb(102, 153, 051),
                Background = System.Drawing.Color.FromArgb(40, 102, 153, 051),
                NavigationScroll = System.Drawing.Color.FromArgb(090, 138, 179)
            });

            m_Items.Add(Classes.Enums.DiffLevels.Insert | Classes.Enums.DiffLevels.DestinationLines, new DiffStyle
            {
                Foreground = System.Drawing.Color.FromArgb(232, 074, 58),
                Background = System.Drawing.Color.FromArgb(40, 232, 074, 58),
                NavigationScroll = System.Drawing.Color.FromArgb(232, 74, 58)
            });

            m_Items.Add(Classes.Enums.DiffLevels.Delete | Classes.Enums.DiffLevels.SourceLines, new DiffStyle
            {
                Foreground = System.Drawing.Color.FromArgb(102, 153, 051),
                Background = System.Drawing.Color.FromArgb(40, 102, 153, 051),
                NavigationScroll = System.Drawing.Color.FromArgb(090, 138, 179)
            });

            m_Items.Add(Classes.Enums.DiffLevels.Delete | Classes.Enums.DiffLevels.DestinationLines, new DiffStyle
            {
                Foreground = System.Drawing.Color.DarkOrange,
                Background = System.Drawing.Color.FromArgb(40, System.Drawing.Color.DarkOrange),
                NavigationScroll = System.Drawing.Color.DarkOrange
            });

            m_Items.Add(Classes.Enums.DiffLevels.ModifiedByUser | Classes.Enums.DiffLevels.Update, new DiffStyle
            {
                Foreground = System.Drawing.Color.FromArgb(102, 153, 051),
                Background = System.Drawing.Color.FromArgb(40, 102, 153, 051),
                NavigationScroll = System.Drawing.Color.FromArgb(102, 153, 051)
            });

            m_Items.Add(Classes.Enums.DiffLevels.ModifiedByUser | Classes.Enums.DiffLevels.Insert, new DiffStyle
            {
                Foreground = System.Drawing.Color.FromArgb(232, 074, 58),
                Background = System.Drawing.Color.FromArgb(40, 232, 074, 58),
                NavigationScroll = System.Drawing.Color.FromArgb(232, 74, 58)
            });

            m_Items.Add(Classes.Enums.DiffLevels.ModifiedByUser | Classes.Enums.DiffLevels.Delete, new DiffStyle
            {
                Foreground = System.Drawing.Color.Purple,
                Background = System.Drawing.Color.FromArgb(40, System.Drawing.Color.Purple),
                NavigationScroll = System.Drawing.Color.Purple
            });

            m_Items.Add(Classes.Enums.DiffLevels.ModifiedByUser | Classes.Enums.DiffLevels.Ignore, new DiffStyle
            {
                Foreground = System.Drawing.Color.Green,
                Background = System.Drawing.Color.FromArgb(40, System.Drawing.Color.Green),
                NavigationScroll = System.Drawing.Color.Green
            });

            // The navigation color is opaque (alpha 255), and the background is translucent in the
            // same way as the dictionary styles.
            CurrentDiff = new DiffStyle
            {
                Foreground = System.Drawing.Color.Black,
                Background = System.Drawing.Color.FromArgb(40, System.Drawing.Color.Magenta),
                NavigationScroll = System.Drawing.Color.FromArgb(255, System.Drawing.Color.Gold)
            };
        }
    }
}
