/*
 * Holds document-wide generation settings: one instance of each per-area option object, fixed for
 * the life of the owner, plus free-text and flag settings. Three of the flags are stored as bits
 * in a nested holder, and the outer properties only forward to it.
 */
using System;

namespace SelsaRen.Common.Documenter.Internal.Options
{
    class DocOptions
    {
        public enum OutputFormatEnum
        {
            Chm,
            Html,
            Help2,
            Doc
        }

        /// <summary>
        /// Bit values let several choices combine into one value; Default equals ShowSrvNode, that
        /// is 0x4.
        /// </summary>
        [Flags]
        public enum EmptySectionsOptions
        {
            None = 0x0,
            ShowEmptySections = 0x1,
            ShowEmptyNodes = 0x2,
            ShowSrvNode = 0x4,
            Default = ShowSrvNode
        }

        public class DumpEmptySections
        {
            /// <summary>
            /// This field starts as None (0), not Default, so every flag, ShowSrvNode included,
            /// reads false until it is set.
            /// </summary>
            EmptySectionsOptions options;

            public bool ShowEmptyNodes
            {
                get
                {
                    // Each getter tests only its own bit, so its result does not depend on the
                    // other bits.
                    return (options & EmptySectionsOptions.ShowEmptyNodes) != 0;
                }
                set
                {
                    // Setting true ORs in the bit and setting false masks it out, leaving the
                    // other bits alone. Starting from 0x4, ShowEmptyNodes = true gives 0x6, and
                    // then ShowSrvNode = false gives 0x2.
                    if (value == true)
                        options |= EmptySectionsOptions.ShowEmptyNodes;
                    else
                        options &= ~EmptySectionsOptions.ShowEmptyNodes;
                }
            }

            public bool ShowEmptySections
            {
                get
                {
                    return (options & EmptySectionsOptions.ShowEmptySections) != 0;
                }
                set
                {
                    if (value == true)
                        options |= EmptySectionsOptions.ShowEmptySections;
                    else
                        options &= ~EmptySectionsOptions.ShowEmptySections;
                }
            }

            public bool ShowSrvNode
            {
                get
                {
                    return (options & EmptySectionsOptions.ShowSrvNode) != 0;
                }
                set
                {
                    if (value == true)
                        options |= EmptySectionsOptions.ShowSrvNode;
                    else
                        options &= ~EmptySectionsOptions.ShowSrvNode;
                }
            }
        }

        /// <summary>
        /// These are get-only with initializers, so each DocOptions owns its option objects from
        /// construction. Callers change the contents of these objects rather than swapping them.
        /// </summary>
        public DatabaseOptions DbOptions { get; } = new DatabaseOptions();
        public ServerOptions ServerOptions { get; } = new ServerOptions();
        public SharePointObjects SharePointObjects { get; } = new SharePointObjects();
        public SharePointOptions SharePointOptions { get; } = new SharePointOptions();
        public SsasOptions SsasOptions { get; } = new SsasOptions();
        public SsisOptions SsisOptions { get; } = new SsisOptions();
        public SsrsOptions SsrsOptions { get; } = new SsrsOptions();
        public TableauOptions TableauOptions { get; } = new TableauOptions();

        public string BottomContent { get; set; }

        public string CopyrightAuthor { get; set; }

        public string CopyrightComments { get; set; }

        public string CopyrightLink { get; set; }

        public string CopyrightText { get; set; }

        public string CoverImage { get; set; }

        public string DocTitleTemplate { get; set; }

        public bool DocumentServerObjects { get; set; }

        public bool DocumentServerProperties { get; set; }

        /// <summary>
        /// This is not set here, so it stays DateTime.MinValue until assigned.
        /// </summary>
        public DateTime GenerateDate { get; set; }

        /// <summary>
        /// Backing store for ShowEmptyNodes, ShowEmptySections and ShowSrvNode below. It is
        /// readonly, so the same holder serves for the object's whole lifetime.
        /// </summary>
        readonly DumpEmptySections emptySections = new DumpEmptySections();
        public bool ShowEmptyNodes
        {
            get
            {
                return emptySections.ShowEmptyNodes;
            }
            set
            {
                emptySections.ShowEmptyNodes = value;
            }
        }
        public bool ShowEmptySections
        {
            get
            {
                return emptySections.ShowEmptySections;
            }
            set
            {
                emptySections.ShowEmptySections = value;
            }
        }
        public bool ShowSrvNode
        {
            get
            {
                return emptySections.ShowSrvNode;
            }
            set
            {
                emptySections.ShowSrvNode = value;
            }
        }
        public string TopContent { get; set; }
    }
}
