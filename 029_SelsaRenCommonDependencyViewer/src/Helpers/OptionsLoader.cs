/*
 * Keeps one process-wide set of dependency viewer options in static state, reads it from and
 * writes it to an XML file whose single root element wraps the options' own XML, and pushes the
 * shapes and colours it holds into a viewer control. The options load lazily: the first read of
 * ViewerOptions loads from the path built from ProductName, so ProductName should be set (or
 * LoadOptions(productName) called) before that first read. Every failed parameterless load still
 * leaves a fresh default options object in the cache, so later reads never trigger another file
 * load on their own. ShapesOptionsToViewer then walks a fixed list of option keys, each paired
 * with an object type, and copies that type's stencil, fill colour and text colour into the
 * viewer.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml;
using System.IO;
using SelsaRen.Common.DependencyViewer.Drawing;
using SelsaRen.Common.DependencyViewer.Drawing.Options;
using SelsaRen.Common.DependencyViewer.UI.Controls;

namespace SelsaRen.Common.DependencyViewer.Helpers
{
    /// <summary>
    /// Helper class for loading options
    /// </summary>
    public static class OptionsLoader
    {
        /// <summary>
        /// Name of the root element, used both when reading the options file and when building the
        /// document to save.
        /// </summary>
        public const string XMLTAG_DV_OPTIONS = "DependencyViewerOptions";

        /// <summary>
        /// Cached options; null means nothing has been loaded yet, which is what makes the
        /// ViewerOptions getter trigger a load.
        /// </summary>
        static DependencyViewerOptions m_dvOptions = null;
        /// <summary>
        /// Key for the options file path; while it is empty, the parameterless LoadOptions falls
        /// back to defaults without touching the disk.
        /// </summary>
        static string m_productName = string.Empty;
        /// <summary>
        /// Only stored and returned here; nothing in this class reads it.
        /// </summary>
        static int m_dbVersion = 0;

        /// <summary>
        /// Gets or sets product name
        /// </summary>
        public static string ProductName
        {
            get { return m_productName; }
            set { m_productName = value; }
        }

        /// <summary>
        /// Gets or sets database version
        /// </summary>
        public static int DbVersion
        {
            get { return m_dbVersion; }
            set { m_dbVersion = value; }
        }

        /// <summary>
        /// Gets the viewer options (load, if not loaded)
        /// </summary>
        public static DependencyViewerOptions ViewerOptions
        {
            get
            {
                // The first read loads; afterwards the cached object is returned even if that load
                // failed and produced defaults.
                if (m_dvOptions == null)
                    LoadOptions();
                return m_dvOptions;
            }
        }

        /// <summary>
        /// Gets the viewers options defaults
        /// </summary>
        public static DependencyViewerOptions ViewerDefaults
        {
            // A new instance on every call, so a caller can change it without altering the cached
            // options.
            get { return new DependencyViewerOptions(); }
        }

        /// <summary>
        /// Loads viewer options for current product name
        /// </summary>
        /// <param name="productName">Product name</param>
        public static void LoadOptions(String productName)
        {
            // Must be set first, because the parameterless overload reads m_productName to find
            // the file.
            ProductName = productName;
            LoadOptions();
        }

        /// <summary>
        /// Loads viewer options for current product name
        /// </summary>
        public static bool LoadOptions()
        {
            // An empty or null product name skips the file entirely and goes to the default branch
            // at the end.
            if (!string.IsNullOrEmpty(m_productName))
            {
                var optionsFilePath = Common.CreateOptionsFilePath(ProductName);

                Console.WriteLine("[DV] Loading options from " +
                    optionsFilePath + "...");
                // A missing file is not an error: it falls through to defaults and returns false.
                if (File.Exists(optionsFilePath))
                {
                    try
                    {
                        XmlDocument doc = new XmlDocument();
                        // With no resolver, Load does not fetch external DTDs or entities
                        // referenced by the file.
                        doc.XmlResolver = null;

                        doc.Load(optionsFilePath);
                        m_dvOptions = new DependencyViewerOptions();
                        // doc[...] returns null when the root is not named
                        // DependencyViewerOptions; the resulting exception lands in the catch
                        // below, so a wrong root also yields defaults.
                        m_dvOptions.AsXml = doc[XMLTAG_DV_OPTIONS].InnerXml;
                        return(true);
                    }
                    catch (Exception )
                    {
                        // Replaces any partially filled options so the cache never holds a
                        // half-applied load.
                        m_dvOptions = new DependencyViewerOptions();
                        Console.WriteLine("[DV] Loading options from " +
                            optionsFilePath + "...FAILED " +
                            "(Reason: XML Exception)");
                        return(false);
                    }
                }
                // Reached only when the file does not exist; a successful or failed parse returns
                // earlier.
                m_dvOptions = new DependencyViewerOptions();
                Console.WriteLine("[DV] Loading options from " +
                    optionsFilePath + "...FAILED " +
                    "(Reason: Options file not found)");
                return(false);
            }    
            m_dvOptions = new DependencyViewerOptions();
            Console.WriteLine("[DV] Loading options...FAILED (Reason: Product name is empty)");
            return false;
        }

        /// <summary>
        /// Loads viewer options from xml document
        /// </summary>
        /// <param name="doc">Xml document that contains viewer options</param>
        public static bool LoadOptions(XmlDocument doc)
        {
            Console.WriteLine("[DV] Loading options from xml document...");

            try
            {
                // The cache is replaced with defaults before parsing, so if the element is missing
                // and the exception is rethrown, callers still see default options rather than the
                // old ones.
                m_dvOptions = new DependencyViewerOptions();
                m_dvOptions.AsXml = doc[XMLTAG_DV_OPTIONS].InnerXml;

                return (true);
            }
            catch (Exception )
            {
                throw;
            }
        }

        /// <summary>
        /// Saves viewer options for current product name 
        /// </summary>
        public static bool SaveOptions()
        {
            // Unlike SaveOptions(filePath), this does not trigger a load: if nothing was ever
            // loaded, it writes nothing and returns false.
            if (m_dvOptions != null)
            {
                var optionsFilePath = Common.CreateOptionsFilePath(ProductName);

                // Directory lookup and creation run outside the try, so an exception here reaches
                // the caller instead of becoming a false return.
                string directoryName = Path.GetDirectoryName(optionsFilePath);
                if (!Directory.Exists(directoryName))
                    Directory.CreateDirectory(directoryName);

                Console.WriteLine("[DV] Saving options to " +
                    optionsFilePath + "...");

                try
                {
                    XmlDocument doc = new XmlDocument();
                    // Mirrors the load format: one root element whose inner XML is the options'
                    // own serialized XML.
                    XmlElement rootEl = doc.CreateElement(XMLTAG_DV_OPTIONS);

                    rootEl.InnerXml = m_dvOptions.AsXml;
                    doc.AppendChild(rootEl);
                    doc.Save(optionsFilePath);
                    return(true);
                }
                catch
                {
                    Console.WriteLine("[DV] Saving options...FAILED " +
                        "(Reason: XML Exception)");
                    return(false);
                }
            }
            Console.WriteLine("[DV] Saving options...FAILED " +
                "(Reason: Options are not set)");
            return(false);
        }

        /// <summary>
        /// Saves viewer options to custom options file
        /// </summary>
        public static bool SaveOptions(string filePath)
        {
            Console.WriteLine("[DV] Saving options to " +
                filePath + "...");

            try
            {
                XmlDocument doc = new XmlDocument();
                XmlElement rootEl = doc.CreateElement(XMLTAG_DV_OPTIONS);
                // Goes through ViewerOptions, so if nothing was loaded yet this first loads from
                // the product's options file (or defaults) and saves that.
                rootEl.InnerXml = ViewerOptions.AsXml;

                doc.AppendChild(rootEl);
                doc.Save(filePath);
                return (true);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Applies viewer options to viewer
        /// </summary>
        /// <param name="viewer">Viewer to apply current options</param>
        public static void ShapesOptionsToViewer(UI.Controls.DependencyViewer viewer,
            bool updateLabel)
        {
            try
            {
                // Batches all the per-type changes below; the matching EndUpdate is in finally, so
                // the viewer leaves update mode even if one call throws.
                viewer.BeginUpdate();

                // Each call pairs the viewer's string key for a shape kind with the ObjectType
                // whose slot in the options arrays supplies its stencil and colours.
                UpdateOption(viewer, updateLabel, "UT",
                    Documenter.Classes.ObjectType.Datatype);
                UpdateOption(viewer, updateLabel, "D",
                    Documenter.Classes.ObjectType.Default);
                UpdateOption(viewer, updateLabel, "FN",
                    Documenter.Classes.ObjectType.Function);
                UpdateOption(viewer, updateLabel, "P",
                    Documenter.Classes.ObjectType.Procedure);
                UpdateOption(viewer, updateLabel, "R",
                    Documenter.Classes.ObjectType.Rule);
                UpdateOption(viewer, updateLabel, "RT",
                    Documenter.Classes.ObjectType.Route);
                UpdateOption(viewer, updateLabel, "RL",
                    Documenter.Classes.ObjectType.Role);
                UpdateOption(viewer, updateLabel, "AR",
                    Documenter.Classes.ObjectType.Role);
                UpdateOption(viewer, updateLabel, "U",
                    Documenter.Classes.ObjectType.Table);
                UpdateOption(viewer, updateLabel, "TR",
                    Documenter.Classes.ObjectType.Trigger);
                UpdateOption(viewer, updateLabel, "V",
                    Documenter.Classes.ObjectType.View);
                UpdateOption(viewer, updateLabel, "AS",
                    Documenter.Classes.ObjectType.Assembly);
                UpdateOption(viewer, updateLabel, "AK",
                    Documenter.Classes.ObjectType.AsymmetricKey);
                UpdateOption(viewer, updateLabel, "CT",
                    Documenter.Classes.ObjectType.Certificate);
                UpdateOption(viewer, updateLabel, "CN",
                    Documenter.Classes.ObjectType.Contract);
                UpdateOption(viewer, updateLabel, "TD",
                    Documenter.Classes.ObjectType.DDLTrigger);
                UpdateOption(viewer, updateLabel, "EN",
                    Documenter.Classes.ObjectType.EventNotification);
                UpdateOption(viewer, updateLabel, "FC",
                    Documenter.Classes.ObjectType.FullTextCatalog);
                UpdateOption(viewer, updateLabel, "FST",
                    Documenter.Classes.ObjectType.FullTextStopList);
                UpdateOption(viewer, updateLabel, "MG",
                    Documenter.Classes.ObjectType.MessageType);
                UpdateOption(viewer, updateLabel, "PF",
                    Documenter.Classes.ObjectType.PartitionFunction);
                UpdateOption(viewer, updateLabel, "Q",
                    Documenter.Classes.ObjectType.PartitionScheme);
                UpdateOption(viewer, updateLabel, "SQ",
                    Documenter.Classes.ObjectType.Queue);
                UpdateOption(viewer, updateLabel, "RB",
                    Documenter.Classes.ObjectType.RemoteServiceBinding);
                UpdateOption(viewer, updateLabel, "RT",
                    Documenter.Classes.ObjectType.Route);
                UpdateOption(viewer, updateLabel, "SV",
                    Documenter.Classes.ObjectType.Service);
                UpdateOption(viewer, updateLabel, "SN",
                    Documenter.Classes.ObjectType.Synonym);
                UpdateOption(viewer, updateLabel, "SK",
                    Documenter.Classes.ObjectType.SymmetricKey);
                UpdateOption(viewer, updateLabel, "XS",
                    Documenter.Classes.ObjectType.XMLSchemaCollection);
                UpdateOption(viewer, updateLabel, "SE",
                    Documenter.Classes.ObjectType.Sequence);
                UpdateOption(viewer, updateLabel, "SPL",
                    Documenter.Classes.ObjectType.SearchPropertyList);

                // These two keys take the User and Schema entries from the options.
                UpdateOption(viewer, updateLabel, "SO",
                    Documenter.Classes.ObjectType.User);
                UpdateOption(viewer, updateLabel, "SH",
                    Documenter.Classes.ObjectType.Schema);

                // Tooltips are refreshed once after all keys, and only when labels were asked to
                // update.
                if (updateLabel == true)
                    viewer.UpdateLinesTooltip();
            }
            finally
            {
                viewer.EndUpdate();
            }
        }

        static void UpdateOption(UI.Controls.DependencyViewer dependencyViewer,
            bool updateLabel, string option, Documenter.Classes.ObjectType objectType)
        {
            DependencyViewerOptions options = OptionsLoader.ViewerOptions;
            // The enum value is used as an index, so the Shapes, ShapesColors and ShapesTextColors
            // arrays need an entry for every ObjectType value used above.
            ItemStencil objectStencil = options.Shapes[(int)objectType];

            // With updateLabel true, the stencil is always reapplied, even when != finds the
            // viewer's stencil the same; otherwise it is set only when they differ.
            if (updateLabel || dependencyViewer.GetObjectStencil(option) != objectStencil)
                dependencyViewer.SetObjectStencil(option, objectStencil);

            // Apply colors
            Color color = options.ShapesColors[(int)objectType];
            // Compares by ARGB only, so a named colour and the same value built from numbers count
            // as equal and do not cause a needless set.
            if (!IsEqualColors(dependencyViewer.GetObjectColor(option), color))
                dependencyViewer.SetObjectColor(option, color);

            // Apply text colors
            Color textColor = options.ShapesTextColors[(int)objectType];
            if (!IsEqualColors(dependencyViewer.GetObjectTextColor(option), textColor))
                dependencyViewer.SetObjectTextColor(option, textColor);
        }

        /// <summary>
        /// Color's own equality also compares whether a colour is named, so Color.Red and
        /// Color.FromArgb(255, 255, 0, 0) differ there but match here, since A=255, R=255, G=0, B=0
        /// on both.
        /// </summary>
        static bool IsEqualColors(Color color1, Color color2)
        {
            return (color1.A == color2.A &&
                color1.B == color2.B &&
                color1.G == color2.G &&
                color1.R == color2.R);
        }
    }
}
