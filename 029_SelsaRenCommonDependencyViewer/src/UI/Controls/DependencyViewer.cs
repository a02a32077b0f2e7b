/*
 * A WinForms user control that draws database object dependencies as a diagram on a hosted
 * DepFlowchart. Callers hand it a SchemaItemCollection through Initialize or DisplayItem. The
 * recursive private DisplayItem then walks each item's Parents and Children, adding one shape per
 * item key through AddSchemaItemShape and one line per "parent|child" key through AddRelationLine.
 * SetLayout copies the shapes and lines into a CGraph, runs the chosen layout algorithm and copies
 * the node positions back. Per-type colors, stencils, text colors, line colors and filters live in
 * hashtables seeded in the constructor, and redraw is bracketed by Suspend calls and
 * ResumeRefresh. A history list lets GoBack and GoForward replay earlier views, and the rest
 * exports the diagram as images, HTML image maps, clipboard bitmaps or a binary layout file.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Windows.Forms;
using SelsaRen.Common.Dependency;
using SelsaRen.Common.DependencyViewer.Drawing;
using SelsaRen.Common.DependencyViewer.Shared;
using SelsaRen.Common.DependencyViewer.UI;
using SelsaRen.Common.DependencyViewer.UI.Controls;
using SelsaRen.Common.Scripting;
using Crainiate.ERM4;
using Crainiate.ERM4.Flowcharting;
using Crainiate.ERM4.Layouts;
using Crainiate.ERM4.Printing;
using oreas_layout_api;

namespace SelsaRen.Common.DependencyViewer.UI.Controls
{
    /// <summary>
    /// Each instance owns one DepFlowchart, FlowDepends. Shapes in it are keyed by SchemaItem.Key
    /// and carry the item in Tag. Lines are keyed "parentKey|childKey" and carry a Relation in Tag.
    /// Selection handlers, Find, filtering, hide/show, export and layout saving all rely on these
    /// two key and Tag conventions to get back from diagram elements to schema items.
    /// </summary>
    public class DependencyViewer : UserControl
    {

        #region members
        /// <summary>
        /// Border passed to the print document built by the PrintDocument property. Only the
        /// PrintBorderStyle setter assigns it, so until a caller sets it, it keeps the enum's
        /// default value.
        /// </summary>
        Crainiate.ERM4.Printing.BorderStyle _borderStyle;
        /// <summary>
        /// Receives its distance values in the constructor when not in design mode. SetLayout reads
        /// it only when LayoutType is Circular.
        /// </summary>
        DependencyCircularLayoutSettings _circularLayoutSettings;
        /// <summary>
        /// The item source for every display method. Most public display methods return at once
        /// while it is null, and ItemInFilterArray reaches it through DepCollection.
        /// </summary>
        SchemaItemCollection _collection;

        /// <summary>
        /// Fill color per object type code, built from _defaultColors in the constructor.
        /// SetObjectColor changes only codes already present, and GetObjectColor falls back to
        /// LightSteelBlue for any code missing here.
        /// </summary>
        Hashtable _colors;
        /// <summary>
        /// Color names turned into Color values with Color.FromName when the tables are built. A
        /// name that FromName does not recognise gives an unknown color with zero ARGB rather than
        /// an exception.
        /// </summary>
        const string COLOR_LIME = "Lime";
        const string COLOR_WHITESMOKE = "WhiteSmoke";
        const string COLOR_LIGHTPINK = "LightPink";
        const string COLOR_LIGHTSALMON = "LightSalmon";
        const string COLOR_LIGHTSTEELBLUE = "LightSteelBlue";
        const string COLOR_LIGHTGREEN = "LightGreen";
        const string COLOR_LIGHTYELLOW = "LightYellow";
        const string COLOR_LIGHTCYAN = "LightCyan";
        const string COLOR_HONEYDEW = "Honeydew";
        const string COLOR_BLACK = "Black";

        //object type constants
        const string CLR_AGGREGATE_FUNCTION = "CLR Aggregate Function";
        const string ASYMMETRIC_KEY = "Asymmetric Key";
        const string CHECK_CONSTRAINT = "Check Constraint";
        const string CREDENTIAL = "Credential";
        const string DEFAULT = "Default";
        const string FOREIGN_KEY_CONSTRAINT = "Foreign Key Constraint";
        const string INDEX = "Index";
        const string PRIMARY_KEY_CONSTRAINT = "Primary Key Constraint";
        const string STORED_PROCEDURE = "Stored Procedure";
        const string CLR_STORED_PROCEDURE = "CLR Stored Procedure";
        const string USER_DEFINED_FUNCTION = "User Defined Function";
        const string CLR_SCALAR_FUNCTION = "CLR Scalar Function";
        const string CLR_TABLE_VALUED_FUNCTION = "CLR Table Valued Function";
        const string RULE = "Rule";
        const string ROLE = "Role";
        const string REPLICATION_FILTER_PROCEDURE = "Replication Filter Procedure";
        const string SYNONYM = "Synonym";
        const string STATISTIC = "Statistic";
        const string SERVICE_QUEUE = "Service Queue";
        const string SYMMETRIC_KEY = "Symmetric Key";
        const string CLR_TRIGGER = "CLR Trigger";
        const string TRIGGER = "Trigger";
        const string INLINE_TABLE_VALUED_FUNCTION = "Inline Table Valued Function";
        const string TABLE_VALUED_FUNCTION = "Table Valued Function";
        const string TABLE = "Table";
        const string USER = "User";
        const string UNIQUE_CONSTRAINT = "Unique Constraint";
        const string VIEW = "View";
        const string EXTENDED_STORED_PROCEDURE = "Extended Stored Procedure";
        const string INTERNAL_TABLE = "Internal Table";
        const string USER_DEFINED_TYPE = "User Defined Type";
        const string OTHER_DATABASE_OBJECT = "Other Database Object";
        const string ASSEMBLY = "Assembly";
        const string CONTRACT = "Contract";
        const string EVENT_NOTIFICATION = "Event Notification";
        const string FULLTEXT_CATALOG = "Fulltext Catalog";
        const string MESSAGE_TYPE = "Message Type";
        const string PARTITION_FUNCTION = "Partition Function";
        const string PARTITION_SCHEME = "Partition Scheme";
        const string DDL_TRIGGER = "DDL Trigger";
        const string REMOTE_SERVICE_BINDING = "Remote Service Binding";
        const string ROUTE = "Route";
        const string SERVICE = "Service";
        const string XML_SCHEMA_COLLECTION = "Xml Schema Collection";
        const string SCHEMA = "Schema";
        const string CERTIFICATE = "Certificate";
        const string FULLTEXT_STOPLIST = "Fulltext Stoplist";
        const string SEQUENCE = "Sequence";
        const string SEARCH_PROPERTY_LIST = "Search Property List";
        const string UNKNOWN = "Unknown";

        //dependency type constants
        const string CREATE = "Create";
        const string EXECUTE = "Execute";
        const string INSERT = "Insert";
        const string DELETE = "Delete";
        const string SELECT = "Select";
        const string UPDATE = "Update";
        const string DRI = "DRI";
        const string USERDATATYPE = "UserDataType";
        const string BOUND_RULE = "Bound Rule";
        const string ADMINISTER = "Administer";
        const string XML_MODEL = "XML Model";
        const string QUEUE = "Queue";
        const string AGGREGATE_OBJECT = "Aggregate Object";
        const string TYPE = "Type";
        const string DEPENDENCY_VIEWER = "DependencyViewer";
        const string RUNTIME_EVALUATED = "Runtime Evaluated";
        const string FULL_TEXT = "Full Text";
        const string OBJECT_TYPE_MEMBER = "Object Type Member";
        const string BOUND_DEFAULT = "Bound Default";
        const string DROP = "Drop";
        const string PARTITION_SCHEMA_OBJECT = "Partition Schema Object";
        const string EVENT_OBJECT = "Event Object";
        const string XML_SCHEMA = "XML Schema";
        const string APP_ROLE = "App Role";
        const string CERTIFICATE_OBJECT = "Certificate Object";
        const string SECURITY_OBJECT = "Security Object";
        const string CONTRACT_OBJECT = "Contract Object";
        const string MESSAGE_OBJECT = "Message Object";
        const string SERVICE_BIND_OBJECT = "Service Bind Object";

        //relation info constants
        const string PARENT = "Parent: ";
        const string CHILD = "Child: ";
        const string DEPENDENCY_TYPES = "Dependency Type(s): ";

        //error constants
        const string ERROR_OCCURRED_SYMMETRIC_LAYOUT = "An error occurred performing a Symmetric Layout. ";
        const string ERROR_OCCURRED_HIERARCHICAL_LAYOUT = "An error occurred performing a Hierarchical Layout. ";
        const string ERROR_OCCURRED_ORTHOGONICAL_LAYOUT = "An error occurred performing a Orthogonal Layout. ";
        const string ERROR_OCCURRED_CIRCULAR_LAYOUT = "An error occurred performing a Circular Layout. ";
        const string ERROR_OCCURRED_LICENSER_OBJECT = "An error occurred creating a new Licenser object.";
        const string ERROR_OCCURRED_APPLYING_NODE = "An error occured applying a node, with error code ";
        const string ERROR_OCCURRED_APPLYING_EDGE = "An error occured applying an edge, with error code ";

        //trace constants
        const string OUTPUTTING_ITEM = "Outputting item: ";

        /// <summary>
        /// Short object type codes as held in SchemaItem.ObjectType. They key every per-type table
        /// and the switches in GetTypeDescription and CreateAreaHref. OD gets special handling: its
        /// items get a terminator shape and a bold label, and ItemInFilterArray treats any item
        /// from an external database as OD.
        /// </summary>
        const string AF = "AF";
        const string AK = "AK";
        const string C = "C";
        const string CR = "CR";
        const string D = "D";
        const string F = "F";
        const string IN = "IN";
        const string PK = "PK";
        const string P = "P";
        const string PC = "PC";
        const string FN = "FN";
        const string FS = "FS";
        const string FT = "FT";
        const string R = "R";
        const string RL = "RL";
        const string RF = "RF";
        const string SN = "SN";
        const string SK = "SK";
        const string ST = "ST";
        const string SQ = "SQ";
        const string TA = "TA";
        const string TR = "TR";
        const string IF = "IF";
        const string TF = "TF";
        const string CT = "CT";
        const string U = "U";
        const string SO = "SO";
        const string UQ = "UQ";
        const string V = "V";
        const string X = "X";
        const string IT = "IT";
        const string UT = "UT";
        const string AS = "AS";
        const string CN = "CN";
        const string EN = "EN";
        const string FC = "FC";
        const string FST = "FST";
        const string MG = "MG";
        const string PF = "PF";
        const string Q = "Q";
        const string TD = "TD";
        const string RB = "RB";
        const string RT = "RT";
        const string SV = "SV";
        const string XS = "XS";
        const string SH = "SH";
        const string SE = "SE";
        const string SPL = "SPL";
        const string OD = "OD";
        const string SSN = "SSN";
        /// <summary>
        /// Keys under which AddRelationLine stores the two hidden ports it adds to a shape when a
        /// relation points from an item to itself.
        /// </summary>
        const string TOP = "TOP";
        const string RIGHT = "RIGHT";

        /// <summary>
        /// Edge length in pixels of the tiles GetRectangleMap uses when the HTML export splits a
        /// large diagram into several images.
        /// </summary>
        const int MAX_IMAGE_SIZE = 10000;

        /// <summary>
        /// The diagram size SetLayout last set: the layout bounding box plus 250 on each axis. The
        /// Resize handler puts this size back on the diagram.
        /// </summary>
        private Size _diagramSize;
        /// <summary>
        /// Decides which relations the recursive DisplayItem follows from the root. It is set by
        /// every Initialize and DisplayItem overload before drawing, and it is saved in each
        /// history entry.
        /// </summary>
        private DependencyDisplayType _displayType;
        /// <summary>
        /// Type codes whose items get visible shapes, each stored with itself as both key and
        /// value. It is seeded from _filter and replaced as a whole by the Filters setter.
        /// </summary>
        private Hashtable _filters;
        /// <summary>
        /// The item drawn at level 0 by the latest recursive DisplayItem call. Deeper levels
        /// compare against it by reference and stop when a dependency chain leads back to it.
        /// </summary>
        private SchemaItem _originalItem;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The diagram control itself. InitializeComponent creates it, docks it to fill this
        /// control and wires its selection, mouse-up and double-click events to the handlers below.
        /// </summary>
        private DepFlowchart FlowDepends;

        /// <summary>
        /// Flat array of code/color-name pairs that the constructor reads two at a time. Each code
        /// must be followed directly by its color name, and the array length must stay even, or the
        /// pairing shifts or an index runs past the end.
        /// </summary>
        private string[] _defaultColors = { AF, COLOR_LIME, 
            AK, COLOR_WHITESMOKE, 
            C, COLOR_HONEYDEW, 
            CR, COLOR_WHITESMOKE, 
            D, COLOR_WHITESMOKE, 
            F, COLOR_WHITESMOKE, 
            IN, COLOR_WHITESMOKE,
            PK, COLOR_WHITESMOKE, 
            P, COLOR_WHITESMOKE, 
            PC, COLOR_WHITESMOKE, 
            FN, COLOR_LIGHTPINK, 
            FS, COLOR_WHITESMOKE, 
            FT, COLOR_WHITESMOKE, 
            R, COLOR_WHITESMOKE, 
            RL, COLOR_WHITESMOKE,
            RF, COLOR_WHITESMOKE, 
            SN, COLOR_WHITESMOKE, 
            SK, COLOR_WHITESMOKE, 
            ST, COLOR_WHITESMOKE, 
            SQ, COLOR_WHITESMOKE,
            TA, COLOR_WHITESMOKE, 
            TR, COLOR_LIGHTSALMON, 
            IF, COLOR_LIGHTPINK, 
            TF, COLOR_LIGHTPINK, 
            CT, COLOR_LIGHTPINK, 
            U, COLOR_LIGHTSTEELBLUE, 
            SO, COLOR_WHITESMOKE,
            UQ, COLOR_WHITESMOKE, 
            V, COLOR_LIGHTGREEN, 
            X, COLOR_WHITESMOKE, 
            IT, COLOR_WHITESMOKE, 
            UT, COLOR_LIGHTYELLOW, 
            AS, COLOR_WHITESMOKE, 
            CN, COLOR_WHITESMOKE,
            EN, COLOR_WHITESMOKE, 
            FC, COLOR_WHITESMOKE, 
            FST, COLOR_WHITESMOKE, 
            MG, COLOR_WHITESMOKE, 
            PF, COLOR_WHITESMOKE, 
            Q, COLOR_WHITESMOKE,
            TD, COLOR_WHITESMOKE, 
            RB, COLOR_WHITESMOKE, 
            RT, COLOR_WHITESMOKE, 
            SV, COLOR_WHITESMOKE, 
            XS, COLOR_WHITESMOKE, 
            SH, COLOR_WHITESMOKE, 
            SE, COLOR_WHITESMOKE, 
            SPL, COLOR_WHITESMOKE,
            OD, COLOR_LIGHTCYAN
        };

        /// <summary>
        /// DependencyType/Color pairs for line colors. A relation whose type value is not an exact
        /// key here is drawn in _multiLineColor. For example, select combined with update is not a
        /// key, so that line is drawn Plum.
        /// </summary>
        private object[] _defaultLineColors = { 
            DependencyType.administer, Color.Brown, DependencyType.boundDefault, Color.BlueViolet, 
            DependencyType.boundRule, Color.BlueViolet, DependencyType.createStatement, Color.Brown,
            DependencyType.delete, Color.CadetBlue, DependencyType.dri, Color.Black, 
            DependencyType.execute, Color.Red, DependencyType.insert, Color.Green, 
            DependencyType.select, Color.Magenta, DependencyType.trigger, Color.Orange, 
            DependencyType.update, Color.MidnightBlue, DependencyType.userDatatype, Color.DarkRed, 
            DependencyType.None, Color.Gainsboro
        };

        /// <summary>
        /// Code/ItemStencil pairs for shape outlines. The keys of the table built from this array
        /// also form the list returned by ObjectTypes.
        /// </summary>
        private object[] _defaultStencils = { AF, ItemStencil.Ellipse, AK, ItemStencil.Ellipse, C, ItemStencil.Ellipse,
                                              CT, ItemStencil.Ellipse, CR, ItemStencil.Ellipse, D, ItemStencil.Ellipse,
                                              F, ItemStencil.Ellipse, IN, ItemStencil.Ellipse, PK, ItemStencil.Ellipse,
                                              P, ItemStencil.Ellipse, PC, ItemStencil.Ellipse, FN, ItemStencil.Ellipse,
                                              FS, ItemStencil.Ellipse, FT, ItemStencil.Ellipse, R, ItemStencil.Ellipse,
                                              RL, ItemStencil.Ellipse, RF, ItemStencil.Ellipse, SN, ItemStencil.Ellipse,
                                              ST, ItemStencil.Ellipse, SQ, ItemStencil.Ellipse, SK, ItemStencil.Ellipse,
                                              TA, ItemStencil.Ellipse, TR, ItemStencil.RightTriangle, IF, ItemStencil.Ellipse,
                                              TF, ItemStencil.Ellipse, U, ItemStencil.RoundedRectangle, SO, ItemStencil.Ellipse,
                                              UQ, ItemStencil.Ellipse, V, ItemStencil.RoundedRectangle, X, ItemStencil.Ellipse,
                                              IT, ItemStencil.Ellipse, UT, ItemStencil.Ellipse, AS, ItemStencil.Ellipse,
                                              CN, ItemStencil.Ellipse, EN, ItemStencil.Ellipse, FC, ItemStencil.Ellipse,
                                              MG, ItemStencil.Ellipse, PF, ItemStencil.Ellipse, Q, ItemStencil.Ellipse,
                                              TD, ItemStencil.Ellipse, RB, ItemStencil.Ellipse, RT, ItemStencil.Ellipse,
                                              SH, ItemStencil.Ellipse, SV, ItemStencil.Ellipse, XS, ItemStencil.Ellipse,
                                              FST, ItemStencil.Ellipse, SE, ItemStencil.Ellipse, SPL, ItemStencil.Ellipse,
                                              OD, ItemStencil.Octagon
        };

        /// <summary>
        /// Code/color-name pairs for label text. The constructor loop that reads this array is
        /// bounded by _defaultColors.Length, so both arrays must keep the same number of entries.
        /// </summary>
        private string[] _defaultTextColors = 
			{ AF, COLOR_BLACK, AK, COLOR_BLACK, C, COLOR_BLACK,
				   CR, COLOR_BLACK, CT, COLOR_BLACK, D, COLOR_BLACK,
				   F, COLOR_BLACK, PK, COLOR_BLACK, P, COLOR_BLACK,
				   PC, COLOR_BLACK, FN, COLOR_BLACK, FS, COLOR_BLACK,
				   FT, COLOR_BLACK, IN, COLOR_BLACK, R, COLOR_BLACK,
				   RL, COLOR_BLACK, RF, COLOR_BLACK, SN, COLOR_BLACK,
				   ST, COLOR_BLACK, SK, COLOR_BLACK, SQ, COLOR_BLACK,
				   TA, COLOR_BLACK, TR, COLOR_BLACK, IF, COLOR_BLACK,
				   TF, COLOR_BLACK, U, COLOR_BLACK, SO, COLOR_BLACK,
				   UQ, COLOR_BLACK, V, COLOR_BLACK, X, COLOR_BLACK,
				   IT, COLOR_BLACK, UT, COLOR_BLACK, AS, COLOR_BLACK,
				   CN, COLOR_BLACK, EN, COLOR_BLACK, FC, COLOR_BLACK,
				   MG, COLOR_BLACK, PF, COLOR_BLACK, Q, COLOR_BLACK,
				   TD, COLOR_BLACK, RB, COLOR_BLACK, RT, COLOR_BLACK,
				   SH, COLOR_BLACK, SV, COLOR_BLACK, XS, COLOR_BLACK,
				   OD, COLOR_BLACK, FST, COLOR_BLACK, SE, COLOR_BLACK,
				   SPL, COLOR_BLACK
			   };

        /// <summary>
        /// False between BeginUpdate and EndUpdate. While it is false, RefreshDisplay returns at
        /// once and ResumeRefresh leaves the diagram suspended.
        /// </summary>
        private bool _drawingEnabled = true;
        /// <summary>
        /// Type codes whose items start out visible. Items of any other type still get shapes, but
        /// those shapes are hidden and the items are marked not Actual.
        /// </summary>
        private string[] _filter = { FN, IF, TF, U, V, TR, P, OD, UT };
        private DependencyForceDirectedLayoutSettings _forceDirectedLayoutSettings;
        private DependencyHierarchicalLayoutSettings _hierarchicalLayoutSettings;
        private Hashtable _lineColors;
        /// <summary>
        /// Layout algorithm that SetLayout runs. Hierarchical is the default, and the LayoutType
        /// setter re-runs the layout when it changes.
        /// </summary>
        private LayoutType _layout = LayoutType.Hierarchical;
        /// <summary>
        /// True while DisplayItem(string[], ...) draws several roots. It makes ResumeRefresh return
        /// early and stops the recursive DisplayItem from suspending on its own, so the whole batch
        /// is resumed once in that method's finally block.
        /// </summary>
        private bool m_multiItems;
        /// <summary>
        /// Color for lines whose dependency type is not an exact key in _lineColors, which in
        /// practice means lines that combine several flags.
        /// </summary>
        private Color _multiLineColor = Color.Plum;
        private ViewerOptions _options = new ViewerOptions();
        /// <summary>
        /// Keys of the objects currently shown. Null means the whole collection drawn by
        /// Initialize(collection). RefreshDisplay chooses which DisplayItem overload to call from
        /// this array's length.
        /// </summary>
        private string[] _objs;
        private DependencyOrthogonalLayoutSettings _orthogonalLayoutSettings;
        /// <summary>
        /// Percentage scale copied into each print document; 100 prints at the drawn size.
        /// </summary>
        private float _printScale = 100;
        private bool _printToFit = true;
        private bool _showDependencyLineText = true;
        private Hashtable _stencils;
        private Hashtable _textColors;

        // History management properties
        private bool _historyChangeBack = false;
        private bool _historyChangeForward = false;
        /// <summary>
        /// Position within _history, counted so that right after an ordinary AddHistory it equals
        /// _history.Count. GoBack reads the entry at _historyIndex - 1; GoForward first increments
        /// it and then reads the entry at the new index.
        /// </summary>
        private int _historyIndex;
        private ArrayList _history = new ArrayList();

        /// <summary>
        /// Deepest recursion level DisplayItem draws. The root is level 0, so the default of 1
        /// draws the root and items one step away, and any call at level 2 returns before adding
        /// anything.
        /// </summary>
        private int m_maxChildrenDepthLevel = 1;
        #endregion

        #region constructor
        /// <summary>
        /// Outside design mode this builds the diagram and sets its layout values. In design mode
        /// it only sets the name and size. The per-type hashtables after the try block are built in
        /// either case.
        /// </summary>
        public DependencyViewer()
        {

            // The empty catch swallows any exception raised while building the diagram or
            // assigning layout values. Construction therefore always reaches the table setup
            // below, even if the diagram setup failed.
            try
            {
                if (!DesignMode)
                {
                    InitializeComponent();

                    // we are changing some things in Component level that was public, but it should be changed only for DV dependency area
                    FlowDepends.AllowDrop = false;
                    FlowDepends.Paged = true;
                    // DisplayItem turns Runtime.Delete on only around clearing the shapes and
                    // lines and turns it back off in a finally block, so outside those clears it
                    // stays false.
                    FlowDepends.Runtime.Delete = false;

                    // These become the ConnectedComponentDistance and Quality that SetLayout
                    // passes to CSymmetric when LayoutType is Symmetric.
                    _forceDirectedLayoutSettings.ConnectedComponentDistance = 20;
                    _forceDirectedLayoutSettings.Quality = 5;

                    // These are the values used by the default Hierarchical layout, passed to
                    // CHierarchical on every SetLayout run.
                    _hierarchicalLayoutSettings.ConnectedComponentDistance = 50;
                    _hierarchicalLayoutSettings.ObjectDistance = 50;
                    _hierarchicalLayoutSettings.LayerDistance = 50;

                    // Values passed unchanged to COrthogonal by SetLayout when LayoutType is
                    // Orthogonal.
                    _orthogonalLayoutSettings.Distance = 100;
                    _orthogonalLayoutSettings.ConnectedComponentDistance = 20;
                    _orthogonalLayoutSettings.Overhang = 25;
                    _orthogonalLayoutSettings.QualityCrossMin = -1;

                    _circularLayoutSettings.ConnectedComponentDistance = 10;
                    _circularLayoutSettings.LayerDistance = 50;
                    _circularLayoutSettings.CircleDistance = 50;
                    _circularLayoutSettings.ObjectDistance = 50;
                }
                else if (DesignMode)
                {
                    Name = DEPENDENCY_VIEWER;
                    Size = new Size(448, 488);
                }
            }
            catch
            {
            }

            // Adds each code with its resolved Color. A code listed twice in _defaultColors would
            // make Hashtable.Add throw ArgumentException.
            _colors = new Hashtable();
            for (int i = 0; i < _defaultColors.Length; i += 2)
            {
                string key = _defaultColors[i];
                Color c = Color.FromName(_defaultColors[i + 1]);
                _colors.Add(key, c);
            }

            // Same pairing as the loop above, but it reads _defaultTextColors while taking its
            // bound from _defaultColors.
            _textColors = new Hashtable();
            for (int i = 0; i < _defaultColors.Length; i += 2)
            {
                string key = _defaultTextColors[i];
                Color c = Color.FromName(_defaultTextColors[i + 1]);
                _textColors.Add(key, c);
            }

            // Key and value are both the code: the Filters getter returns the values, and
            // ItemInFilterArray is given _filters.Values.
            _filters = new Hashtable();
            foreach (string f in _filter)
            {
                _filters.Add(f, f);
            }

            // The keys are already strings, so ToString keeps them as they are. The stencil value
            // is unboxed from the object array.
            _stencils = new Hashtable();
            for (int i = 0; i < _defaultStencils.Length; i += 2)
            {
                string key = _defaultStencils[i].ToString();
                ItemStencil s = ((ItemStencil) _defaultStencils[i + 1]);
                _stencils.Add(key, s);
            }

            // The keys are boxed DependencyType values. ContainsKey(relation.DependencyType)
            // therefore matches only the exact, possibly combined, value and never a single flag
            // inside it.
            _lineColors = new Hashtable();
            for (int i = 0; i < _defaultLineColors.Length; i += 2)
            {
                DependencyType dt = (DependencyType) _defaultLineColors[i];
                Color c = (Color) _defaultLineColors[i + 1];
                _lineColors.Add(dt, c);
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// SetLayout reads these settings on its next run. Assigning them does not re-run the
        /// layout until LayoutType is set or a display method runs.
        /// </summary>
        public DependencyForceDirectedLayoutSettings ForceDirectedLayoutSettings
        {
            get { return _forceDirectedLayoutSettings; }
            set { _forceDirectedLayoutSettings = value; }
        }

        public DependencyHierarchicalLayoutSettings HierarchicalLayoutSettings
        {
            get { return _hierarchicalLayoutSettings; }
            set { _hierarchicalLayoutSettings = value; }
        }

        public DependencyOrthogonalLayoutSettings OrthogonalLayoutSettings
        {
            get { return _orthogonalLayoutSettings; }
            set { _orthogonalLayoutSettings = value; }
        }

        public DependencyCircularLayoutSettings CircularLayoutSettings
        {
            get { return _circularLayoutSettings; }
            set { _circularLayoutSettings = value; }
        }

        /// <summary>
        /// Setting this replaces the source without redrawing. It must be non-null before any shape
        /// is added, because ItemInFilterArray calls DepCollection.IsExternalDb.
        /// </summary>
        public SchemaItemCollection DepCollection
        {
            get { return _collection; }
            set { _collection = value; }
        }

        /// <summary>
        /// Exposes the inner diagram control, so callers can reach its settings and elements
        /// directly.
        /// </summary>
        public DepFlowchart DependencyViewerDiagram
        {
            get { return FlowDepends; }
        }

        public float MinZoom
        {
            get { return FlowDepends.MinZoom; }
            set { FlowDepends.MinZoom = value; }
        }

        public float MaxZoom
        {
            get { return FlowDepends.MaxZoom; }
            set { FlowDepends.MaxZoom = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the document is scaled to fit horizontally onto a single page for printing.
        /// </summary>
        /// <value></value>
        /// <returns>true if the document is scaled to fit the page; otherwise, false. The default is true.</returns>
        public bool PrintScaleToFit
        {
            get { return _printToFit; }
            set { _printToFit = value; }
        }

        /// <summary>
        /// Get or set the borders around the Diagram when printing.
        /// </summary>
        public Crainiate.ERM4.Printing.BorderStyle PrintBorderStyle
        {
            get { return _borderStyle; }
            set { _borderStyle = value; }
        }

        /// <summary>
        /// Gets or sets a value representing the scale at which to draw the printed document.
        /// The scale factor is represented as a percent, thus, a 100-percent scale prints the document at its original size.
        /// </summary>
        /// <value></value>
        /// <returns>The scale to draw the printed image. The default is 100.</returns>
        public float PrintScale
        {
            get { return _printScale; }
            set { _printScale = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to show or hide the depended items relation info
        /// </summary>
        public bool ShowDependencyLineText
        {
            get { return _showDependencyLineText; }
            // AddRelationLine reads this flag only when it creates a line. The setter therefore
            // redraws the current view through RefreshDisplay, and inside BeginUpdate/EndUpdate
            // that redraw is skipped.
            set
            {
                _showDependencyLineText = value;
                RefreshDisplay();
            }
        }

        /// <summary>
        /// Gets the object keys that are being displayed
        /// </summary>
        public string[] MainObjects
        {
            // Returns the stored array itself, so the keys it holds are the same ones
            // RefreshDisplay later redraws.
            get { return _objs; }
        }

        /// <summary>
        /// Gets or sets the type of layout that is currently being displayed.
        /// </summary>
        public LayoutType LayoutType
        {
            get { return _layout; }
            // Re-runs only the layout on the shapes already present; no shapes or lines are
            // rebuilt. SetLayout is bracketed by Suspend and ResumeRefresh.
            set
            {
                _layout = value;
                FlowDepends.Suspend();
                try
                {
                    SetLayout();
                }
                finally
                {
                    ResumeRefresh();
                }
            }
        }

        /// <summary>
        /// Gets the options for this viewer
        /// </summary>
        public ViewerOptions Options
        {
            get { return _options; }
        }

        /// <summary>
        /// Gets or sets the multi-dependency line color.
        /// </summary>
        /// <remarks>
        /// Multi-dependencies occur when dependency types are in addition to two objects. 
        /// For example if select and update dependencies exist between object A and B, then the color will be
        /// displayed as a multi-dependency. This is necessary as you cannot have a dependency with both
        /// Read and Write attributes</remarks>
        public Color MultiDependencyTypeColor
        {
            get { return _multiLineColor; }
            set { _multiLineColor = value; }
        }

        /// <summary>
        /// Gets a list of default object types supported by the dependency viewer
        /// </summary>
        public string[] ObjectTypes
        {
            // Codes come out in the hashtable's enumeration order, not in the order they appear in
            // _defaultStencils.
            get
            {
                string[] items = new string[_stencils.Count];
                int i = 0;
                foreach (DictionaryEntry entry in _stencils)
                {
                    items[i] = entry.Key.ToString();
                    i++;
                }
                return items;
            }
        }

        /// <summary>
        /// Gets or sets a list of filters in the viewer
        /// </summary>
        public string[] Filters
        {
            // Values come out in the hashtable's enumeration order, so the result may not match
            // the order the codes were set in.
            get
            {
                string[] items = new string[_filters.Count];
                int i = 0;
                foreach (DictionaryEntry entry in _filters)
                {
                    items[i] = entry.Value.ToString();
                    i++;
                }
                return items;
            }
            // Works out which codes were dropped (retList: old codes not in the new value) and
            // which were added (addList: new codes not already present). It then stores the new
            // set and changes only the shapes whose type is in one of those lists. For example,
            // going from {FN, V} to {V, U} gives retList {FN} and addList {U}: FN shapes are
            // hidden, U shapes are shown, and V shapes are left untouched.
            set
            {
                ArrayList retList = new ArrayList();
                ArrayList addList = new ArrayList();
                ArrayList removeList = new ArrayList();
                ArrayList filterList = new ArrayList();
                foreach (string s in value)
                {
                    // Duplicates in the value reach addList and the loop that refills _filters,
                    // and the second Add of the same code makes Hashtable.Add throw.
                    if (!_filters.Contains(s))
                        addList.Add(s);
                }
                foreach (string s in _filters.Keys)
                {
                    bool found = false;
                    foreach (string d in value)
                    {
                        if (d == s)
                        {
                            found = true;
                            break;
                        }
                    }
                    if (!found)
                    {
                        retList.Add(s);
                    }
                }
                // Cleared only after both lists have been computed, because the first two loops
                // compare against the old contents.
                _filters.Clear();
                foreach (string s in value)
                {
                    _filters.Add(s, s);
                }
                IDictionaryEnumerator enumerator = FlowDepends.Shapes.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    Shape _shape = enumerator.Value as Shape;
                    if (_shape != null)
                    {
                        SchemaItem itm = _shape.Tag as SchemaItem;
                        if (itm != null)
                        {
                            // With allEquals false, a match on either the item's own type or OD
                            // (for an external item) counts. Removal is checked first, so a shape
                            // matching both lists is hidden.
                            if (ItemInFilterArray(itm, retList, false))
                            {
                                itm.Actual = false;
                                removeList.Add(itm.Key);
                            }
                            else if (ItemInFilterArray(itm, addList, false))
                            {
                                itm.Actual = true;
                                // Shapes of newly allowed types are shown only if the item's own
                                // Visible flag is set. Items marked not Visible stay hidden,
                                // although they are marked Actual.
                                if (itm.Visible)
                                {
                                    filterList.Add(itm.Key);
                                }
                            }
                        }
                    }
                }
                // ShowObject and HideObject also update the lines attached to these shapes, which
                // plain Visible changes on the shapes would not do.
                if (filterList.Count > 0)
                    ShowObject((string[]) filterList.ToArray(typeof (string)));
                if (removeList.Count > 0)
                    HideObject((string[]) removeList.ToArray(typeof (string)));
            }
        }

        public DependencyDisplayType DisplayType
        {
            get { return _displayType; }
            // Redraws only when the value changes. The stored _displayType is updated inside the
            // DisplayItem overload that RefreshDisplay calls, so during BeginUpdate/EndUpdate the
            // new value is dropped.
            set
            {
                if (value != _displayType)
                    RefreshDisplay(value);
            }
        }

        /// <summary>
        /// Gets the current zoom value
        /// </summary>
        public float Zoom
        {
            get { return FlowDepends.Zoom; }
            // Changing the zoom does not rescale existing shapes or labels. AddSchemaItemShape and
            // UpdateLabel read the zoom only when they build a shape.
            set
            {
                FlowDepends.SetZoom(value);
                FlowDepends.Refresh();
            }
        }

        /// <summary>
        /// Gets or sets the percentage zoom on the diagram when using the mouse wheel
        /// </summary>
        public float MouseWheelZoomPercent
        {
            get { return FlowDepends.MouseWheelZoomPercent; }
            set { FlowDepends.MouseWheelZoomPercent = value; }
        }

        /// <summary>
        /// Gets the print document for this diagram.
        /// </summary>
        public System.Drawing.Printing.PrintDocument PrintDocument
        {
            // Builds a new print document on each get, copying the current scale-to-fit, scale and
            // border settings; later changes to those properties do not reach documents already
            // returned.
            get
            {
                Crainiate.ERM4.Printing.PrintDocument doc =
                    new Crainiate.ERM4.Printing.PrintDocument(FlowDepends);

                doc.ScaleToFit = PrintScaleToFit;
                doc.Scale = PrintScale;
                doc.BorderStyle = PrintBorderStyle;

                return doc;
            }
        }

        /// <summary>
        /// Maximum children depth level on which recursion will be go on (if set to 0, there will be no limit)
        /// </summary>
        public int MaxChildrenDepthLevel
        {
            // Read by the recursive DisplayItem on every call, so a new value takes effect at the
            // next display.
            get { return m_maxChildrenDepthLevel; }
            set { m_maxChildrenDepthLevel = value; }
        }

        /// <summary>
        /// Read only when a shape is created. When true, AddSchemaItemShape uses DisplayShortName
        /// for labels at any zoom; otherwise short names are used only below 80 percent zoom.
        /// </summary>
        public bool UseShortNames { get; set; }
        #endregion

        #region events

        /// <summary>
        /// Raised by AddHistory, GoBack and GoForward so a host can refresh the enabled state of
        /// its back and forward buttons from HasBack and HasForward.
        /// </summary>
        public event EventHandler HistoryStatusChanged;

        protected virtual void OnHistoryStatusChanged(EventArgs e)
        {
            if (HistoryStatusChanged != null)
            {
                HistoryStatusChanged(this, e);
            }
        }

        /// <summary>
        /// Raised by CopyToClipboard(string) after the DataObject already holds the shape bitmap
        /// and before Clipboard.SetDataObject puts that same object on the clipboard.
        /// </summary>
        public event BeforeObjectCopyDelegate BeforeObjectCopy;

        protected virtual void OnBeforeObjectCopy(ObjectCopyEventArgs e)
        {
            if (BeforeObjectCopy != null)
            {
                BeforeObjectCopy(this, e);
            }
        }

        /// <summary>
        /// Occurs when an item is going to be displayed.
        /// </summary>
        public event ItemDisplayingDelegate ItemDisplaying;

        /// <summary>
        /// Raised once per candidate root item, and once per item in Initialize(collection).
        /// Setting Cancel to true skips that item; in the single-key overloads it leaves the
        /// diagram and history unchanged.
        /// </summary>
        protected virtual void OnItemDisplaying(ItemDisplayingEventArgs e)
        {
            if (ItemDisplaying != null)
            {
                ItemDisplaying(this, e);
            }
        }

        /// <summary>
        /// Occurs when the tool tip is about to be set on an item on the diagram
        /// </summary>
        public event ItemSetTooltipDelegate ItemSetTooltip;

        /// <summary>
        /// The handler receives the type description as Value. If it leaves anything other than a
        /// string in Value, the shape gets no tooltip set.
        /// </summary>
        protected virtual void OnItemSetTooltip(ItemSetValueEventArgs e)
        {
            if (ItemSetTooltip != null)
            {
                ItemSetTooltip(this, e);
            }
        }

        /// <summary>
        /// Occurs when the tool tip is about to be set on a relation between items on the diagram
        /// </summary>
        public event LineSetTooltipDelegate LineSetTooltip;

        /// <summary>
        /// The handler receives the built three-line text as Value. A non-string Value makes the
        /// line's tooltip an empty string.
        /// </summary>
        protected virtual void OnLineSetTooltip(RelationSetValueEventArgs e)
        {
            if (LineSetTooltip != null)
            {
                LineSetTooltip(this, e);
            }
        }

        /// <summary>
        /// Occurs when the label is about to be set on an item on the diagram
        /// </summary>
        public event ItemSetLabelDelegate ItemSetLabel;

        /// <summary>
        /// The handler receives DisplayName or DisplayShortName as Value. A non-string Value gives
        /// the shape an empty label; the label text is also used to size the shape.
        /// </summary>
        protected virtual void OnItemSetLabel(ItemSetValueEventArgs e)
        {
            if (ItemSetLabel != null)
            {
                ItemSetLabel(this, e);
            }
        }

        /// <summary>
        /// Occurs when the mouse button is released on a relation line on the diagram
        /// </summary>
        public event LineMouseUpDelegate LineMouseUp;

        protected virtual void OnLineMouseUp(LineMouseEventArgs e)
        {
            if (LineMouseUp != null)
            {
                LineMouseUp(this, e);
            }
        }

        #endregion

        #region public methods

        /// <summary>
        /// Does not nest: one EndUpdate re-enables drawing whatever the number of BeginUpdate
        /// calls. In between, each ResumeRefresh returns early, so the diagram stays suspended.
        /// </summary>
        public void BeginUpdate()
        {
            _drawingEnabled = false;
        }

        /// <summary>
        /// Does not rebuild anything skipped in between; it only resumes and refreshes the diagram
        /// in its current state.
        /// </summary>
        public void EndUpdate()
        {
            _drawingEnabled = true;
            ResumeRefresh();
        }

        /// <summary>
        /// Occurs when the mouse button is released on an item on the diagram
        /// </summary>
        public event ItemMouseUpDelegate ItemMouseUp;

        /// <summary>
        /// Raised from FlowDepends_ElementMouseUp when the element under the pointer is a shape
        /// whose Tag is a SchemaItem.
        /// </summary>
        protected virtual void OnItemMouseUp(ItemMouseEventArgs e)
        {
            if (ItemMouseUp != null)
            {
                ItemMouseUp(this, e);
            }
        }

        /// <summary>
        /// Occurs when a relation line between two items on the diagram is double clicked
        /// </summary>
        public event LineDoubleClickedDelegate LineDoubleClicked;

        /// <summary>
        /// Raised from FlowDepends_DoubleClick when exactly one line and no shape is selected.
        /// </summary>
        protected virtual void OnLineDoubleClicked(LineSelectedEventArgs e)
        {
            if (LineDoubleClicked != null)
            {
                LineDoubleClicked(this, e);
            }
        }

        /// <summary>
        /// Occurs when an item on the diagram is double clicked
        /// </summary>
        public event ItemDoubleClickedDelegate ItemDoubleClicked;

        /// <summary>
        /// Raised from FlowDepends_DoubleClick when exactly one shape and no line is selected.
        /// </summary>
        protected virtual void OnItemDoubleClicked(ItemSelectedEventArgs e)
        {
            if (ItemDoubleClicked != null)
            {
                ItemDoubleClicked(this, e);
            }
        }

        /// <summary>
        /// Occurs when an item on the diagram is selected
        /// </summary>
        public event ItemSelectedDelegate ItemSelected;

        /// <summary>
        /// Raised from FlowDepends_SelectedChanged after AlphaHighlight, when exactly one shape and
        /// no line is selected.
        /// </summary>
        protected virtual void OnItemSelected(ItemSelectedEventArgs e)
        {
            if (ItemSelected != null)
            {
                ItemSelected(this, e);
            }
        }

        /// <summary>
        /// Occurs when a relation line between items on the diagram is selected
        /// </summary>
        public event LineSelectedDelegate LineSelected;

        /// <summary>
        /// Raised from FlowDepends_SelectedChanged when exactly one line and no shape is selected.
        /// </summary>
        protected virtual void OnLineSelected(LineSelectedEventArgs e)
        {
            if (LineSelected != null)
            {
                LineSelected(this, e);
            }
        }

        /// <summary>
        /// Sets the color of a dependency type
        /// </summary>
        /// <param name="type">the dependency type</param>
        /// <param name="color">the color of the line</param>
        public void SetDependencyTypeColor(DependencyType type, Color color)
        {
            // Only types already in the table can be changed, so a new combined flag value is
            // ignored. Lines already drawn keep their old color until they are rebuilt.
            if (_lineColors.ContainsKey(type))
            {
                _lineColors[type] = color;
            }
        }

        /// <summary>
        /// Returns the color of a dependency type
        /// </summary>
        /// <param name="type">the dependency type to return the color for</param>
        /// <returns>the color or Color.Empty if the color doesn't exist</returns>
        public Color GetDependencyTypeColor(DependencyType type)
        {
            if (_lineColors.ContainsKey(type))
            {
                return (Color) _lineColors[type];
            }
            else
            {
                return Color.Empty;
            }
        }

        /// <summary>
        /// Returns the object type for an object identifier
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public string GetTypeDescription(string type)
        {
            // The match is exact and case-sensitive, so "v" or " V" returns "Unknown" here, while
            // CreateAreaHref upper-cases and trims before its own switch.
            switch (type)
            {
                case AF:
                    return CLR_AGGREGATE_FUNCTION;
                case AK:
                    return ASYMMETRIC_KEY;
                case C:
                    return CHECK_CONSTRAINT;
                case CR:
                    return CREDENTIAL;
                case D:
                    return DEFAULT;
                case F:
                    return FOREIGN_KEY_CONSTRAINT;
                case IN:
                    return INDEX;
                case PK:
                    return PRIMARY_KEY_CONSTRAINT;
                case P:
                    return STORED_PROCEDURE;
                case PC:
                    return CLR_STORED_PROCEDURE;
                case FN:
                    return USER_DEFINED_FUNCTION;
                case FS:
                    return CLR_SCALAR_FUNCTION;
                case FT:
                    return CLR_TABLE_VALUED_FUNCTION;
                case R:
                    return RULE;
                case RL:
                    return ROLE;
                case RF:
                    return REPLICATION_FILTER_PROCEDURE;
                case SN:
                    return SYNONYM;
                case ST:
                    return STATISTIC;
                case SQ:
                    return SERVICE_QUEUE;
                case SK:
                    return SYMMETRIC_KEY;
                case TA:
                    return CLR_TRIGGER;
                case TR:
                    return TRIGGER;
                case IF:
                    return INLINE_TABLE_VALUED_FUNCTION;
                case TF:
                    return TABLE_VALUED_FUNCTION;
                case U:
                    return TABLE;
                case SO:
                    return USER;
                case UQ:
                    return UNIQUE_CONSTRAINT;
                case V:
                    return VIEW;
                case X:
                    return EXTENDED_STORED_PROCEDURE;
                case IT:
                    return INTERNAL_TABLE;
                case UT:
                    return USER_DEFINED_TYPE;
                case OD:
                    return OTHER_DATABASE_OBJECT;
                case AS:
                    return ASSEMBLY;
                case CN:
                    return CONTRACT;
                case EN:
                    return EVENT_NOTIFICATION;
                case FC:
                    return FULLTEXT_CATALOG;
                case MG:
                    return MESSAGE_TYPE;
                case PF:
                    return PARTITION_FUNCTION;
                case Q:
                    return PARTITION_SCHEME;
                case TD:
                    return DDL_TRIGGER;
                case RB:
                    return REMOTE_SERVICE_BINDING;
                case RT:
                    return ROUTE;
                case SV:
                    return SERVICE;
                case XS:
                    return XML_SCHEMA_COLLECTION;
                case SH:
                    return SCHEMA;
                case CT:
                    return CERTIFICATE;
                case FST:
                    return FULLTEXT_STOPLIST;
                case SE:
                    return SEQUENCE;
                case SPL:
                    return SEARCH_PROPERTY_LIST;
                default:
                    return UNKNOWN;
            }
        }

        /// <summary>
        /// Returns the drawing stencil for a certain object type, or Ellipse if the object type doesn't exist
        /// </summary>
        /// <param name="type">the object type to return the stencil for</param>
        /// <returns>the stencil for the specified object type</returns>
        public ItemStencil GetObjectStencil(string type)
        {
            // A code not in the table falls back to Ellipse. AddSchemaItemShape then also applies
            // the Ellipse size enlargement.
            if (_stencils.ContainsKey(type))
            {
                return (ItemStencil) _stencils[type];
            }
            else
            {
                return ItemStencil.Ellipse;
            }
        }

        /// <summary>
        /// Sets the drawing object for a certain object type
        /// </summary>
        /// <param name="type">the type of object to set the stencil for</param>
        /// <param name="stencil">the <see cref="ItemStencil"/> to set the object to</param>
        public void SetObjectStencil(string type, ItemStencil stencil)
        {
            // The table is updated only for a known code, but shapes of that type are restyled
            // with the given stencil either way. Each matching shape gets the new stencil, a label
            // rebuilt from DisplayName through ItemSetLabel, and its fill color reapplied.
            if (_stencils.ContainsKey(type))
            {
                _stencils[type] = stencil;
            }
            if (!FlowDepends.Suspended)
                FlowDepends.Suspend();
            try
            {
                // BasicStencil is taken from the library's shared component instance and indexed
                // by ItemStencil to get the drawing outline.
                BasicStencil bstencil = Crainiate.ERM4.Component.Instance.GetStencil(typeof (BasicStencil)) as BasicStencil;

                IDictionaryEnumerator enumerator = FlowDepends.Shapes.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    Shape _shape = enumerator.Value as Shape;
                    if (_shape != null)
                    {
                        SchemaItem itm = _shape.Tag as SchemaItem;
                        if (itm != null)
                        {
                            if (itm.ObjectType == type)
                            {
                                _shape.StencilItem = bstencil[stencil];
                                ItemSetValueEventArgs e = new ItemSetValueEventArgs(itm);
                                // Uses DisplayName whatever the zoom or UseShortNames, unlike
                                // AddSchemaItemShape, which may pick the short name.
                                e.Value = itm.DisplayName;
                                OnItemSetLabel(e);
                                string txt = string.Empty;
                                if (e.Value is string)
                                    txt = e.Value as string;
                                UpdateLabel(_shape, txt);
                                _shape.GradientColor = GetObjectColor(itm.ObjectType);
                            }
                        }
                    }
                }
            }
            finally
            {
                ResumeRefresh();
            }
        }

        /// <summary>
        /// Gets the drawing color of an object type, or Color.LightSteelBlue if the object type doesn't exist
        /// </summary>
        /// <param name="type">the object type to return the color for</param>
        /// <returns>the Color of the specified object type</returns>
        public Color GetObjectColor(string type)
        {
            if (_colors.ContainsKey(type))
            {
                return (Color) _colors[type];
            }
            else
            {
                // Default for codes that are not in the color table, including codes that
                // SetObjectColor refused to add.
                return Color.LightSteelBlue;
            }
        }

        /// <summary>
        /// Rebuilds the tooltip of every line through GenerateTooltip. LineSetTooltip is raised
        /// again once per line, so tooltips that depend on a handler can be refreshed without
        /// rebuilding the diagram.
        /// </summary>
        public void UpdateLinesTooltip()
        {
            IEnumerator lineEnum = FlowDepends.Lines.GetEnumerator();
            while (lineEnum.MoveNext())
            {
                Crainiate.ERM4.Line line = ((DictionaryEntry) lineEnum.Current).Value as Crainiate.ERM4.Line;
                line.Tooltip = GenerateTooltip(line.Tag as Relation);
            }
        }

        /// <summary>
        /// Sets the drawing color of an object type
        /// </summary>
        /// <param name="type">the object type to set the color for</param>
        /// <param name="color">the <see cref="Color"/> to set the object to</param>
        public void SetObjectColor(string type, Color color)
        {
            // The color is stored only for a known code. Shapes are then recolored through
            // GetObjectColor, so for an unknown code they get LightSteelBlue and not the color
            // passed in.
            if (_colors.ContainsKey(type))
            {
                _colors[type] = color;
            }
            FlowDepends.Suspend();
            try
            {
                IDictionaryEnumerator enumerator = FlowDepends.Shapes.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    Shape _shape = enumerator.Value as Shape;
                    if (_shape != null)
                    {
                        SchemaItem itm = _shape.Tag as SchemaItem;
                        if (itm != null)
                        {
                            if (itm.ObjectType == type)
                            {
                                _shape.GradientColor = GetObjectColor(itm.ObjectType);
                            }
                        }
                    }
                }
            }
            finally
            {
                ResumeRefresh();
            }
        }

        /// <summary>
        /// Gets the drawing text color of an object type, or Color.Black if the object type doesn't exist
        /// </summary>
        /// <param name="type">the object type to return the color for</param>
        /// <returns>the Color of the specified object type</returns>
        public Color GetObjectTextColor(string type)
        {
            // Default for codes that are not in the text color table.
            if (_textColors.ContainsKey(type))
            {
                return (Color) _textColors[type];
            }
            else
            {
                return Color.Black;
            }
        }

        /// <summary>
        /// Sets the drawing text color of an object type
        /// </summary>
        /// <param name="type">the object type to set the color for</param>
        /// <param name="color">the <see cref="Color"/> to set the object to</param>
        public void SetObjectTextColor(string type, Color color)
        {
            // Existing labels get the passed color directly, even for an unknown code. Shapes
            // created later read GetObjectTextColor, which gives Black for codes that are not in
            // the table.
            if (_textColors.ContainsKey(type))
            {
                _textColors[type] = color;
            }
            FlowDepends.Suspend();
            try
            {
                IDictionaryEnumerator enumerator = FlowDepends.Shapes.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    Shape _shape = enumerator.Value as Shape;
                    if (_shape != null)
                    {
                        TextLabel _labelText = _shape.Label;
                        if (_labelText != null)
                        {
                            SchemaItem itm = _shape.Tag as SchemaItem;
                            if (itm != null)
                            {
                                if (itm.ObjectType == type)
                                {
                                    _labelText.Color = color;
                                }
                            }
                        }
                    }
                }
            }
            finally
            {
                ResumeRefresh();
            }
        }

        /// <summary>
        /// Tests an item against a list of codes in two ways. isEquals checks the item's own type;
        /// IsExternal checks its effective type, which is OD for items IsExternalDb reports as
        /// external and the item's own type otherwise. allEquals true requires both to match; false
        /// accepts either. For example, an external table "U" with filters {U, OD} passes both
        /// tests, but with {U} alone it fails when allEquals is true. For a non-external item both
        /// tests check the same code. Matching ignores case.
        /// </summary>
        private bool ItemInFilterArray(SchemaItem item, IEnumerable fltrs, bool allEquals)
        {
            string itemType = item.ObjectType;
            bool isEquals = false;
            bool IsExternal = false;

            // DepCollection must be set here, or this line throws NullReferenceException.
            if (DepCollection.IsExternalDb(item))
            {
                itemType = OD;
            }

            foreach (string currFltr in fltrs)
            {
                if (String.Compare(currFltr, itemType, true) == 0)
                    IsExternal = true;

                if (String.Compare(currFltr, item.ObjectType, true) == 0)
                    isEquals = true;

                // Stops scanning as soon as both flags are set, since nothing later can change the
                // result.
                if (isEquals & IsExternal)
                    break;
            }

            if (allEquals)
                return isEquals & IsExternal;
            else
                return isEquals | IsExternal;
        }

        #endregion

        #region private methods

        /// <summary>
        /// Redraws the current view with the given display type, choosing the overload from _objs:
        /// the whole collection when _objs is null or empty, the single-key overload for one key,
        /// and the array overload for several.
        /// </summary>
        private void RefreshDisplay(DependencyDisplayType displayType)
        {
            //if the drawing enabled is off, no point proceeding.
            if (!_drawingEnabled)
                return;

            // Only this branch assigns _displayType itself, because DisplayItem() takes no display
            // type argument.
            if (_objs == null || _objs.Length == 0)
            {
                _displayType = displayType;

                DisplayItem();
            }
            else if (_objs != null && _objs.Length == 1)
            {
                DisplayItem(_objs[0], displayType);
            }
            else if (_objs != null && _objs.Length > 1)
            {
                DisplayItem(_objs, displayType);
            }
        }

        private void RefreshDisplay()
        {
            RefreshDisplay(_displayType);
        }

        #endregion

        #region public methods

        /// <summary>
        /// Uses the stored display type; this goes through the schema/object-name overload below.
        /// </summary>
        public void Initialize(SchemaItemCollection collection, string schema, string obj)
        {
            Initialize(collection, schema, obj, _displayType);
        }

        public void Initialize(SchemaItemCollection collection, string[] objects)
        {
            Initialize(collection, objects, _displayType);
        }

        /// <summary>
        /// Stores the collection, keys and display type, then draws. DisplayItem(string[], ...)
        /// stores _objs and _displayType again after recording history.
        /// </summary>
        public void Initialize(SchemaItemCollection collection, string[] objects, DependencyDisplayType displayType)
        {
            _collection = collection;
            _objs = objects;
            _displayType = displayType;

            DisplayItem(objects, displayType);
        }

        /// <summary>
        /// Looks up the item by key and returns silently if the key is unknown or the
        /// ItemDisplaying handler cancels. Unlike DisplayItem(key, type), it neither clears
        /// existing shapes and lines nor records history nor changes _objs, so the new item's graph
        /// is added to whatever is already drawn before the layout runs.
        /// </summary>
        public void Initialize(SchemaItemCollection collection, string key, DependencyDisplayType displayType)
        {
            _collection = collection;
            SchemaItem itm = collection.GetItemByKey(key);

            if (itm == null)
                return;

            //event
            ItemDisplayingEventArgs e = new ItemDisplayingEventArgs(itm);
            // Cancel is reset before raising so only a handler can set it to true.
            e.Cancel = false;
            OnItemDisplaying(e);
            if (e.Cancel)
                return;

            //set all items to not displayed
            SetActualPropertyForAll(false);

            _displayType = displayType;

            // A fresh hashtable for each call, so the items recorded as processed start empty for
            // this root.
            DisplayItem(itm, new Hashtable(), 0);

            SetLayout();
        }

        public void Initialize(SchemaItemCollection collection, string schema, string objectName,
                               DependencyDisplayType displayType)
        {
            // The indexer finds the item by schema and object name; a name that is not found
            // leaves the viewer unchanged.
            SchemaItem itm = collection[schema, objectName];
            if (itm != null)
            {
                Initialize(collection, itm.Key, displayType);
            }
        }

        public void DisplayItem(string[] objects)
        {
            DisplayItem(objects, _displayType);
        }

        /// <summary>
        /// Replaces the view with the graphs of several roots. History is recorded before _objs
        /// changes, so the entry describes the view being left. A null array stores null in _objs
        /// and returns without touching the diagram.
        /// </summary>
        public void DisplayItem(string[] objects, DependencyDisplayType displayType)
        {
            if (_collection == null)
                return;
            AddHistory();

            this._objs = objects;
            if (objects == null)
                return;
            //set all items to not displayed
            SetActualPropertyForAll(false);
            _displayType = displayType;

            // Empties the diagram before suspending. Runtime.Delete is switched on only for the
            // Shapes and Lines clears and restored in finally.
            FlowDepends.Clear();
            FlowDepends.Suspend();
            FlowDepends.Runtime.Delete = true;
            try
            {
                FlowDepends.Shapes.Clear();
                FlowDepends.Lines.Clear();
            }
            finally
            {
                FlowDepends.Runtime.Delete = false;
            }
            // Resumes once so the cleared state is applied, then suspends again with m_multiItems
            // set, so none of the per-root calls below resume until the whole batch is drawn.
            ResumeRefresh();
            FlowDepends.Suspend();
            m_multiItems = true;
            try
            {
                // One processed-items table is shared by all roots in this batch.
                Hashtable proccessedItems = new Hashtable();

                for (int i = 0; i < objects.Length; i++)
                {
                    // Keys that the collection indexer does not resolve are skipped without
                    // notice.
                    SchemaItem itm = _collection[objects[i]];
                    if (itm != null)
                    {
                        //event
                        ItemDisplayingEventArgs e = new ItemDisplayingEventArgs(itm);
                        e.Cancel = false;
                        OnItemDisplaying(e);
                        if (e.Cancel)
                            continue;

                        DisplayItem(itm, proccessedItems, 0);
                    }
                }
            }
            finally
            {
                // The flag must be cleared before ResumeRefresh, or that call would return without
                // resuming. The layout then runs once over all roots together.
                m_multiItems = false;
                ResumeRefresh();
                SetLayout();
            }
        }

        /// <summary>
        /// Resumes and redraws the diagram unless drawing is disabled or a multi-root batch is
        /// running. After one Resume and ResumeLayout it keeps calling Resume while Suspended still
        /// reports true, at most 100 more times, so several stacked Suspend calls are undone in one
        /// go.
        /// </summary>
        private void ResumeRefresh()
        {
            if (!_drawingEnabled || m_multiItems)
                return;

            if (FlowDepends.Suspended)
            {
                FlowDepends.Resume();
                FlowDepends.ResumeLayout();
            }

            for (int i = 100; (FlowDepends.Suspended && i > 0); i--)
            {
                FlowDepends.Resume();
            }

            FlowDepends.Refresh();
        }

        /// <summary>
        /// Shows the whole collection: records history, clears every shape and line, then hands
        /// over to Initialize(collection). That call sets _objs to null and runs the layout.
        /// </summary>
        public void DisplayItem()
        {
            if (_collection == null)
                return;

            AddHistory();

            FlowDepends.Suspend();
            FlowDepends.Runtime.Delete = true;
            try
            {
                FlowDepends.Shapes.Clear();
                FlowDepends.Lines.Clear();
            }
            finally
            {
                FlowDepends.Runtime.Delete = false;
            }
            ResumeRefresh();

            Initialize(_collection);
        }

        /// <summary>
        /// Uses the collection's own server and database, so _collection must be set before this is
        /// called.
        /// </summary>
        public void DisplayItem(string schema, string obj, DependencyDisplayType displayType)
        {
            DisplayItem(_collection.Server, _collection.Database, schema, obj, displayType);
        }

        public void DisplayItem(string server, string database, string schema, string obj,
                                DependencyDisplayType displayType)
        {
            // The four-part indexer finds the item by server, database, schema and object name,
            // and an unknown name leaves the viewer unchanged.
            SchemaItem itm = _collection[server, database, schema, obj];
            if (itm == null)
                return;
            DisplayItem(itm.Key, displayType);
        }

        /// <summary>
        /// Shows one root. The key is tried with GetItemByKey first and then with the collection
        /// indexer. The ItemDisplaying event runs before anything changes, so a cancel leaves the
        /// diagram and history untouched. _objs stores itm.Key, which may differ from the passed
        /// string when the item was found through the indexer.
        /// </summary>
        public void DisplayItem(string key, DependencyDisplayType displayType)
        {
            if (_collection == null)
                return;
            SchemaItem itm = _collection.GetItemByKey(key);
            if (itm == null)
            {
                itm = _collection[key];
                if (itm == null)
                    return;
            }

            //event
            ItemDisplayingEventArgs e = new ItemDisplayingEventArgs(itm);
            e.Cancel = false;
            OnItemDisplaying(e);
            if (e.Cancel)
                return;

            //set all items to not displayed
            SetActualPropertyForAll(false);

            // Called before _objs changes, so the history entry records the view being replaced.
            AddHistory();

            _objs = new string[] {itm.Key};
            _displayType = displayType;

            if (!FlowDepends.Suspended)
                FlowDepends.Suspend();

            FlowDepends.Runtime.Delete = true;
            try
            {
                // Replaces the element collections with new empty ones instead of clearing them,
                // again only while Runtime.Delete is on.
                FlowDepends.Shapes = new Elements();
                FlowDepends.Lines = new Elements();
            }
            finally
            {
                FlowDepends.Runtime.Delete = false;
            }

            // SetLayout afterwards resumes the diagram through ResumeRefresh, which also undoes
            // the Suspend above.
            DisplayItem(itm, new Hashtable(), 0);

            SetLayout();
        }

        /// <summary>
        /// Resets the Actual flag of every item in the collection; AddSchemaItemShape sets it again
        /// for each item it draws that passes the filter.
        /// </summary>
        private void SetActualPropertyForAll(bool actual)
        {
            foreach (SchemaItem i in _collection)
            {
                i.Actual = actual;
            }
        }

        /// <summary>
        /// Draws one item and, depending on level and display type, its parents and children.
        /// Parents are added only at level 0 and only for DependentAndReferenced, Of and
        /// DependentByObjects. Children are followed at level 0 always, and at deeper levels only
        /// for Referenced and Of. For example, with the default depth of 1 and Referenced, root A
        /// with child B and grandchild C: A is drawn, B is drawn at level 1, the call for C at
        /// level 2 returns, the B→C line is dropped because C has no shape, and finally the A→B
        /// line is added.
        /// </summary>
        private void DisplayItem(SchemaItem item, Hashtable prevProceccedItems, int level)
        {
            if (item == null)
                return;

            //max children depth level check
            if (level > MaxChildrenDepthLevel)
                return;

            // At level 0 the item becomes the new root and is recorded as processed. The diagram
            // is suspended here unless a multi-root batch already holds it suspended.
            if (level == 0)
            {
                _originalItem = item;

                if (!prevProceccedItems.ContainsKey(item.Key))
                {
                    prevProceccedItems.Add(item.Key, item.Key);
                }

                if (!m_multiItems)
                    FlowDepends.Suspend();
            }
            else
            {
                // At deeper levels, reaching the root again ends this branch so a cycle back to
                // the root stops.
                if (item == _originalItem)
                    return;
            }

            try
            {
                // The library's Graphics is used only for MeasureString when sizing shapes, and
                // the using block disposes it after this item's subtree is drawn.
                using (Graphics g = Crainiate.ERM4.Component.Instance.CreateGraphics())
                {
                    AddSchemaItemShape(item, g);
                    //if the level is 0,	do the parents	if the display type is DependentBy, DependentAndReferenced or Of
                    if (level == 0)
                    {
                        if (_displayType == DependencyDisplayType.DependentAndReferenced ||
                            _displayType == DependencyDisplayType.Of ||
                            _displayType == DependencyDisplayType.DependentByObjects)
                        {
                            // Each parent gets its own shape and a line from the parent to this
                            // item with the parent's dependency type; a parent whose SchemaItem is
                            // null is skipped.
                            foreach (DependencyItem parent in item.Parents)
                            {
                                if (parent.SchemaItem != null)
                                {
                                    AddSchemaItemShape(parent.SchemaItem, g);
                                    Relation rel = new Relation();
                                    rel.ChildSchemaItem = item;
                                    rel.ParentSchemaItem = parent.SchemaItem;
                                    rel.DependencyType = parent.DependencyType;
                                    AddRelationLine(rel);
                                }
                            }
                        }
                    }
                    //add childs
                    if (_displayType == DependencyDisplayType.Referenced ||
                        _displayType == DependencyDisplayType.Of || level == 0)
                    {
                        foreach (DependencyItem child in item.Children)
                        {
                            if (child.SchemaItem != null)
                            {
                                // The two-part indexer on Parents returns non-null when the child
                                // is also one of this item's parents, which means the dependency
                                // runs both ways.
                                if (item.Parents[child.SchemaItem.Schema, child.SchemaItem.Object] == null)
                                {
                                    //proccess childs after parents
                                    if (!prevProceccedItems.ContainsKey(child.SchemaItem.Key))
                                    {
                                        prevProceccedItems.Add(child.SchemaItem.Key, child.SchemaItem);
                                    }
                                    // The child is only recursed into when it is not also a
                                    // parent, so a two-way pair is not expanded from both ends.
                                    DisplayItem(child.SchemaItem, prevProceccedItems, level + 1);
                                }
                                else //parent exists for this child
                                {
                                    // At level 0 this branch adds nothing. Such a child is drawn
                                    // only by the parent loop above, so with Referenced it gets no
                                    // shape unless another root already drew it, and the line
                                    // below is then dropped.
                                    if (level != 0)
                                    {
                                        if (!FlowDepends.Shapes.Contains(child.SchemaItem.Key))
                                        {
                                            AddSchemaItemShape(child.SchemaItem, g);
                                        }

                                        // The reverse line, child to item, takes the dependency
                                        // type recorded on the parent entry rather than the child
                                        // entry.
                                        Relation rel2 = new Relation();
                                        rel2.ParentSchemaItem = child.SchemaItem;
                                        rel2.ChildSchemaItem = item;
                                        rel2.DependencyType =
                                            item.Parents[child.SchemaItem.Schema, child.SchemaItem.Object].
                                                DependencyType;
                                        AddRelationLine(rel2);
                                    }
                                }

                                // The item→child line is always attempted. AddRelationLine drops
                                // it when either shape is missing or the same "parent|child" key
                                // already exists.
                                Relation rel = new Relation();
                                rel.ParentSchemaItem = item;
                                rel.ChildSchemaItem = child.SchemaItem;
                                rel.DependencyType = child.DependencyType;
                                AddRelationLine(rel);
                            }
                        }
                    }
                }
            }
            finally
            {
                // Only the level-0 call resumes, and inside a batch ResumeRefresh still returns
                // early because m_multiItems is set.
                if (level == 0)
                    ResumeRefresh();
            }
        }

        /// <summary>
        /// Replaces the shape's label with a new TextLabel: bold for OD items, colored from the
        /// text color table, and sized from the diagram font minus FontSizeDiff. For example, an
        /// 8.25-point font at zoom 40 gives 8.25 - 3 = 5.25.
        /// </summary>
        private void UpdateLabel(Shape shp, string label)
        {
            SchemaItem itm = shp.Tag as SchemaItem;

            if (itm != null)
            {
                shp.Label = new TextLabel(label);

                if (itm.ObjectType == OD)
                {
                    (shp.Label as TextLabel).Bold = true;
                }

                (shp.Label as TextLabel).Color = GetObjectTextColor(itm.ObjectType);
                (shp.Label as TextLabel).FontSize = Convert.ToSingle(FlowDepends.Font.Size - FontSizeDiff());
            }
        }

        /// <summary>
        /// Truncates 5 - zoom/20 to an int. Zoom 100 gives 0, zoom 30 gives 3 (from 3.5), and zoom
        /// 200 gives -5, which makes labels 5 points larger than the diagram font.
        /// </summary>
        private int FontSizeDiff()
        {
            return (int) (5F - FlowDepends.Zoom/20F);
        }

        /// <summary>
        /// Builds and adds one shape for an item, doing nothing if the key is already drawn. Non-OD
        /// items that the collection cannot find by key are also skipped. The shape is sized from
        /// its label text, scaled for the current zoom, tagged with the item, styled, and shown
        /// only when the item is Visible and passes the filter with both tests.
        /// </summary>
        private void AddSchemaItemShape(SchemaItem item, Graphics graphics)
        {
            if (FlowDepends.Shapes.Contains(item.Key))
                return;

            if (item.ObjectType != OD && _collection.GetItemByKey(item.Key) == null)
                return;

            Shape shape = new Shape();
            shape.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighSpeed;
            ItemSetValueEventArgs e = new ItemSetValueEventArgs(item);
            e.Value = GetTypeDescription(item.ObjectType);
            OnItemSetTooltip(e);
            if (e.Value is string)
                shape.Tooltip = e.Value as string;
            BasicStencil bstencil =
                Crainiate.ERM4.Component.Instance.GetStencil(typeof (BasicStencil)) as BasicStencil;

            e = new ItemSetValueEventArgs(item);
            // Short names are chosen below 80 percent zoom or when UseShortNames is set. The
            // chosen text also decides the shape size below.
            e.Value = FlowDepends.Zoom < 80 || UseShortNames ? item.DisplayShortName : item.DisplayName;
            OnItemSetLabel(e);
            string txt = string.Empty;
            if (e.Value is string)
                txt = e.Value as string;

            try
            {
                // OD items always get the flowchart terminator outline, whatever the stencil table
                // says.
                if (item.ObjectType == OD)
                {
                    FlowchartStencil fstencil =
                        new FlowchartStencil();
                    shape.StencilItem = fstencil[FlowchartStencilType.Terminator];

                    SizeF stringSize = graphics.MeasureString(txt, FlowDepends.Font);
                    // Each term is truncated to an int. Text measured at 60 by 13 gives a height
                    // of 13 + 26 = 39 and a width of 60 + 15 = 75. MaximumSize is raised first so
                    // the new size is not capped.
                    float height = ((int) stringSize.Height) + ((int) (stringSize.Height*2));
                    float width = ((int) stringSize.Width) + ((int) (stringSize.Width/4.0));

                    //set maximum sizes based on largest shape
                    if (width > shape.MaximumSize.Width)
                        shape.MaximumSize = new SizeF(width, shape.MaximumSize.Height);
                    if (height > shape.MaximumSize.Height)
                        shape.MaximumSize = new SizeF(shape.MaximumSize.Width, height);

                    shape.Width = width;
                    shape.Height = height;
                }
                else
                {
                    shape.StencilItem = bstencil[GetObjectStencil(item.ObjectType)];

                    SizeF stringSize = graphics.MeasureString(txt, FlowDepends.Font);
                    float height = ((int) stringSize.Height) + ((int) (stringSize.Height*2));
                    float width = ((int) stringSize.Width) + ((int) (stringSize.Width/4.0));

                    //set maximum sizes based on largest shape
                    if (width > shape.MaximumSize.Width)
                        shape.MaximumSize = new SizeF(width, shape.MaximumSize.Height);
                    if (height > shape.MaximumSize.Height)
                        shape.MaximumSize = new SizeF(shape.MaximumSize.Width, height);

                    shape.Width = width;
                    shape.Height = height;

                    // Outlines listed here are enlarged further: the 75 by 39 example becomes
                    // 127.5 by 46.8 (width ×1.7, height ×1.2), presumably so the label fits inside
                    // the slimmer drawing area.
                    if (GetObjectStencil(item.ObjectType) == ItemStencil.Diamond ||
                        GetObjectStencil(item.ObjectType) == ItemStencil.RightTriangle ||
                        GetObjectStencil(item.ObjectType) == ItemStencil.TopTriangle ||
                        GetObjectStencil(item.ObjectType) == ItemStencil.LeftTriangle ||
                        GetObjectStencil(item.ObjectType) == ItemStencil.BottomTriangle ||
                        GetObjectStencil(item.ObjectType) == ItemStencil.Ellipse)
                    {
                        //enlarging in needed for these shapes
                        try
                        {
                            height = Convert.ToSingle(shape.Height*1.2);
                            width = Convert.ToSingle(shape.Width*1.7);

                            //set maximum sizes based on largest shape
                            if (width > shape.MaximumSize.Width)
                                shape.MaximumSize = new SizeF(width, shape.MaximumSize.Height);
                            if (height > shape.MaximumSize.Height)
                                shape.MaximumSize = new SizeF(shape.MaximumSize.Width, height);

                            shape.Width = width;
                            shape.Height = height;
                        }
                        catch
                        {
                        }
                    }
                }
                shape.Tag = item;
                // Width is scaled by zoom/100 at every zoom, but height only above 100 percent. At
                // zoom 50 a 127.5-wide shape becomes 63.75 wide and keeps its height; at zoom 150
                // both dimensions grow by 1.5.
                float zoom = FlowDepends.Zoom/100F;
                float scaleVertical = FlowDepends.Zoom < 100 ? (float) 1 : zoom;
                shape.Scale(zoom, scaleVertical, 0, 0, false);
                UpdateLabel(shape, txt);
                shape.GradientColor = GetObjectColor(item.ObjectType);
            }
            catch
            {
            }
            if (!FlowDepends.Suspended)
                FlowDepends.Suspend();
            // Actual and Visible are set only after the try block, so they apply even when styling
            // failed.
            item.Actual = true;
            shape.Visible = item.Visible;
            // Both the item's own type and its effective type (OD for external items) must be in
            // the filter. For example, an external "V" item needs both V and OD allowed to be
            // shown.
            if (!ItemInFilterArray(item, _filters.Values, true))
            {
                item.Actual = false;
                shape.Visible = false;
            }

            // Safe from duplicate keys only because of the Contains check at the top of this
            // method.
            FlowDepends.Shapes.Add(item.Key, shape);
        }

        /// <summary>
        /// Scrolls so the shape's centre lands in the middle of the view, clamped to the scrollable
        /// range. For example, a centre x of 800 at zoom 100 with a client width of 400 gives 600;
        /// with a diagram 1000 wide the limit is also 600, so 600 is used.
        /// </summary>
        private void ScrollToElement(Shape shape)
        {
            int nX = (int) ((shape.Center.X*FlowDepends.Zoom/100) - (FlowDepends.ClientSize.Width/2));
            int nY = (int) ((shape.Center.Y*FlowDepends.Zoom/100) - (FlowDepends.ClientSize.Height/2));

            if (nX < 0)
                nX = 0;
            if (nX > (FlowDepends.DiagramSize.Width*FlowDepends.Zoom/100) - FlowDepends.ClientSize.Width)
                nX = (int) ((FlowDepends.DiagramSize.Width*FlowDepends.Zoom/100) - FlowDepends.ClientSize.Width);
            if (nY < 0)
                nY = 0;
            if (nY > (FlowDepends.DiagramSize.Height*FlowDepends.Zoom/100) - FlowDepends.ClientSize.Height)
                nY = (int) ((FlowDepends.DiagramSize.Height*FlowDepends.Zoom/100) - FlowDepends.ClientSize.Height);

            FlowDepends.AutoScrollPosition = new Point(nX, nY);
        }

        /// <summary>
        /// Finds a schema item in the diagram and scrolls to it centered if the item is found.
        /// </summary>
        /// <param name="schema">the schema to find</param>
        /// <param name="id">the object name to find</param>
        public void Find(string schema, string id)
        {
            // Compares the object name and schema ignoring case under the current culture and
            // scrolls to the first match only; if nothing matches it does nothing.
            IDictionaryEnumerator enumerator = FlowDepends.Shapes.GetEnumerator();
            while (enumerator.MoveNext())
            {
                Shape _shape = enumerator.Value as Shape;

                SchemaItem itm = _shape.Tag as SchemaItem;

                if (itm.Object.ToLower(CultureInfo.CurrentCulture) == id.ToLower(CultureInfo.CurrentCulture) &&
                    itm.Schema.ToLower(CultureInfo.CurrentCulture) == schema.ToLower(CultureInfo.CurrentCulture))
                {
                    ScrollToElement(_shape);
                    return;
                }
            }
        }

        /// <summary>
        /// Like Find(schema, id), but server and database must match as well.
        /// </summary>
        public void Find(string schema, string id, string server, string database)
        {
            IDictionaryEnumerator enumerator = FlowDepends.Shapes.GetEnumerator();
            while (enumerator.MoveNext())
            {
                Shape shp = enumerator.Value as Shape;

                SchemaItem itm = shp.Tag as SchemaItem;

                if (itm.Object.ToLower(CultureInfo.CurrentCulture) == id.ToLower(CultureInfo.CurrentCulture) &&
                    itm.Schema.ToLower(CultureInfo.CurrentCulture) == schema.ToLower(CultureInfo.CurrentCulture) &&
                    itm.Server.ToLower(CultureInfo.CurrentCulture) == server.ToLower(CultureInfo.CurrentCulture) &&
                    itm.Database.ToLower(CultureInfo.CurrentCulture) == database.ToLower(CultureInfo.CurrentCulture))
                {
                    ScrollToElement(shp);
                    return;
                }
            }
        }

        /// <summary>
        /// Matches on object name only, so with the same name in two schemas the first shape
        /// enumerated wins.
        /// </summary>
        public void Find(string id)
        {
            IDictionaryEnumerator enumerator = FlowDepends.Shapes.GetEnumerator();
            while (enumerator.MoveNext())
            {
                Shape shp = enumerator.Value as Shape;

                if ((shp.Tag as SchemaItem).Object.ToLower(CultureInfo.CurrentCulture) ==
                    id.ToLower(CultureInfo.CurrentCulture))
                {
                    ScrollToElement(shp);
                    return;
                }
            }
        }

        /// <summary>
        /// Adds one line for a relation once both end shapes exist. The line is stored under
        /// "parentKey|childKey" taken from the relation, so a second relation with the same ordered
        /// pair is dropped. An item pointing at itself gets a connector between two hidden ports;
        /// any other pair gets a Link.
        /// </summary>
        private void AddRelationLine(Relation relation)
        {
            if (!FlowDepends.Shapes.Contains(relation.ParentSchemaItem.Key) ||
                !FlowDepends.Shapes.Contains(relation.ChildSchemaItem.Key))
                return;

            Shape _parent;
            Shape _child;

            // When the child is an OD item the ends are swapped, so the drawn line runs from the
            // OD item to the other one. The line key still uses the relation's own order.
            if (relation.ChildSchemaItem.ObjectType == OD)
            {
                _child = FlowDepends.Shapes[relation.ParentSchemaItem.Key] as Shape;
                _parent = FlowDepends.Shapes[relation.ChildSchemaItem.Key] as Shape;
            }
            else
            {
                _parent = FlowDepends.Shapes[relation.ParentSchemaItem.Key] as Shape;
                _child = FlowDepends.Shapes[relation.ChildSchemaItem.Key] as Shape;
            }
            if (_parent == null || _child == null)
            {
                return;
            }

            if (FlowDepends.Lines.Contains(relation.ParentSchemaItem.Key + "|" + relation.ChildSchemaItem.Key))
                return;

            // The two Shape references are the same object only when both keys name the same item.
            if (_parent == _child)
            {
                Port port;
                Port port2;
                // The connector joins hidden ports at the top and right of the same shape, so a
                // self-reference is drawn as a small loop.
                port = new Port(PortOrientation.Top);
                port.Visible = false;
                port2 = new Port(PortOrientation.Right);
                port2.Visible = false;
                _parent.Ports.Add(TOP, port);
                _parent.Ports.Add(RIGHT, port2);
                Connector conn = new Connector(port, port2);
                conn.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                conn.AllowMove = false;
                conn.Interaction = UserInteraction.Integrated;
                conn.Start.AllowMove = false;
                conn.End.AllowMove = false;
                if (ShowDependencyLineText)
                {
                    conn.Label = new TextLabel(GenerateDepInfo(relation));
                }
                // A connector has one shape, so its visibility follows that shape.
                conn.Visible = _parent.Visible;
                Color c;
                // Exact lookup of the combined type value; for example, execute plus select
                // together is not a key, so the line uses the multi-dependency color.
                if (_lineColors.ContainsKey(relation.DependencyType))
                    c = (Color) _lineColors[relation.DependencyType];
                else
                    c = _multiLineColor;
                conn.BorderColor = c;
                conn.Tag = relation;
                conn.Tooltip = GenerateTooltip(relation);

                FlowDepends.Lines.Add(relation.ParentSchemaItem.Key + "|" + relation.ChildSchemaItem.Key, conn);
            }
            else
            {
                Link link = new Link(_parent, _child);
                link.Interaction = UserInteraction.Integrated;
                link.AllowMove = true;
                link.Start.AllowMove = false;
                link.End.AllowMove = false;

                if (ShowDependencyLineText)
                {
                    link.Label = new TextLabel(GenerateDepInfo(relation));
                    // Uses the same font size rule as shape labels, so line labels shrink and grow
                    // with the zoom at creation time.
                    link.Label.FontSize = ((float) (DependencyViewerDiagram.Font.Size
                                                    - FontSizeDiff()));
                }

                Color c;
                if (_lineColors.ContainsKey(relation.DependencyType))
                    c = (Color) _lineColors[relation.DependencyType];
                else
                    c = _multiLineColor;

                link.BorderColor = c;
                link.Tooltip = GenerateTooltip(relation);
                // A link is visible only when both ends are, so a hidden shape never has a visible
                // link attached.
                link.Visible = _parent.Visible && _child.Visible;
                FlowDepends.Lines.Add(relation.ParentSchemaItem.Key + "|" + relation.ChildSchemaItem.Key, link);
                link.Tag = relation;
            }
        }

        /// <summary>
        /// Flags are listed in this fixed order and joined with ", ", so Execute with Select gives
        /// "Execute, Select". No matching flag gives "Unknown". trigger and ddlTrigger both print as
        /// "Trigger".
        /// </summary>
        private string GenerateDepInfo(Relation relation)
        {
            // Each test requires every bit of the flag, so a flag that is itself a mix of other
            // bits matches only when all of them are set.
            StringBuilder sd = new StringBuilder();
            if ((relation.DependencyType & DependencyType.createStatement) == DependencyType.createStatement)
            {
                sd.Append((sd.Length > 0 ? ", " : string.Empty) + CREATE);
            }
            if ((relation.DependencyType & DependencyType.execute) == DependencyType.execute)
            {
                sd.Append((sd.Length > 0 ? ", " : string.Empty) + EXECUTE);
            }
            if ((relation.DependencyType & DependencyType.insert) == DependencyType.insert)
            {
                sd.Append((sd.Length > 0 ? ", " : string.Empty) + INSERT);
            }
            if ((relation.DependencyType & DependencyType.delete) == DependencyType.delete)
            {
                sd.Append((sd.Length > 0 ? ", " : string.Empty) + DELETE);
            }
            if ((relation.DependencyType & DependencyType.select) == DependencyType.select)
            {
                sd.Append((sd.Length > 0 ? ", " : string.Empty) + SELECT);
            }
            if ((relation.DependencyType & DependencyType.update) == DependencyType.update)
            {
                sd.Append((sd.Length > 0 ? ", " : string.Empty) + UPDATE);
            }
            if ((relation.DependencyType & DependencyType.dri) == DependencyType.dri)
            {
                sd.Append((sd.Length > 0 ? ", " : string.Empty) + DRI);
            }
            if ((relation.DependencyType & DependencyType.trigger) == DependencyType.trigger)
            {
                sd.Append((sd.Length > 0 ? ", " : string.Empty) + TRIGGER);
            }
            if ((relation.DependencyType & DependencyType.userDatatype) == DependencyType.userDatatype)
            {
                sd.Append((sd.Length > 0 ? ", " : string.Empty) + USERDATATYPE);
            }
            if ((relation.DependencyType & DependencyType.boundRule) == DependencyType.boundRule)
            {
                sd.Append((sd.Length > 0 ? ", " : string.Empty) + BOUND_RULE);
            }
            if ((relation.DependencyType & DependencyType.administer) == DependencyType.administer)
            {
                sd.Append((sd.Length > 0 ? ", " : string.Empty) + ADMINISTER);
            }
            if ((relation.DependencyType & DependencyType.xmlModel) == DependencyType.xmlModel)
            {
                sd.Append((sd.Length > 0 ? ", " : string.Empty) + XML_MODEL);
            }
            if ((relation.DependencyType & DependencyType.queueObject) == DependencyType.queueObject)
            {
                sd.Append((sd.Length > 0 ? ", " : string.Empty) + QUEUE);
            }
            if ((relation.DependencyType & DependencyType.assemblyObject) == DependencyType.assemblyObject)
            {
                sd.Append((sd.Length > 0 ? ", " : string.Empty) + ASSEMBLY);
            }
            if ((relation.DependencyType & DependencyType.aggregateObject) == DependencyType.aggregateObject)
            {
                sd.Append((sd.Length > 0 ? ", " : string.Empty) + AGGREGATE_OBJECT);
            }
            if ((relation.DependencyType & DependencyType.typeObject) == DependencyType.typeObject)
            {
                sd.Append((sd.Length > 0 ? ", " : string.Empty) + TYPE);
            }
            if ((relation.DependencyType & DependencyType.applicationRoleObject) == DependencyType.applicationRoleObject)
            {
                sd.Append((sd.Length > 0 ? ", " : string.Empty) + APP_ROLE);
            }
            if ((relation.DependencyType & DependencyType.certificateObject) == DependencyType.certificateObject)
            {
                sd.Append((sd.Length > 0 ? ", " : string.Empty) + CERTIFICATE_OBJECT);
            }
            if ((relation.DependencyType & DependencyType.securityObject) == DependencyType.securityObject)
            {
                sd.Append((sd.Length > 0 ? ", " : string.Empty) + SECURITY_OBJECT);
            }
            if ((relation.DependencyType & DependencyType.schemaObject) == DependencyType.schemaObject)
            {
                sd.Append((sd.Length > 0 ? ", " : string.Empty) + SCHEMA);
            }
            if ((relation.DependencyType & DependencyType.contractObject) == DependencyType.contractObject)
            {
                sd.Append((sd.Length > 0 ? ", " : string.Empty) + CONTRACT_OBJECT);
            }
            if ((relation.DependencyType & DependencyType.messageTypeObject) == DependencyType.messageTypeObject)
            {
                sd.Append((sd.Length > 0 ? ", " : string.Empty) + MESSAGE_OBJECT);
            }
            if ((relation.DependencyType & DependencyType.remServiceBindObject) == DependencyType.remServiceBindObject)
            {
                sd.Append((sd.Length > 0 ? ", " : string.Empty) + SERVICE_BIND_OBJECT);
            }
            if ((relation.DependencyType & DependencyType.routeObject) == DependencyType.routeObject)
            {
                sd.Append((sd.Length > 0 ? ", " : string.Empty) + ROUTE);
            }
            if ((relation.DependencyType & DependencyType.serviceObject) == DependencyType.serviceObject)
            {
                sd.Append((sd.Length > 0 ? ", " : string.Empty) + SERVICE);
            }
            if ((relation.DependencyType & DependencyType.synonymObject) == DependencyType.synonymObject)
            {
                sd.Append((sd.Length > 0 ? ", " : string.Empty) + SYNONYM);
            }
            if ((relation.DependencyType & DependencyType.partitionFunction) == DependencyType.partitionFunction)
            {
                sd.Append((sd.Length > 0 ? ", " : string.Empty) + PARTITION_FUNCTION);
            }
            if ((relation.DependencyType & DependencyType.partitionSchemeObject) ==
                DependencyType.partitionSchemeObject)
            {
                sd.Append((sd.Length > 0 ? ", " : string.Empty) + PARTITION_SCHEMA_OBJECT);
            }
            if ((relation.DependencyType & DependencyType.eventNotificationObject) == DependencyType.eventNotificationObject)
            {
                sd.Append((sd.Length > 0 ? ", " : string.Empty) + EVENT_OBJECT);
            }
            if ((relation.DependencyType & DependencyType.xmlSchemaCollectionObject) == DependencyType.xmlSchemaCollectionObject)
            {
                sd.Append((sd.Length > 0 ? ", " : string.Empty) + XML_SCHEMA);
            }
            if ((relation.DependencyType & DependencyType.ddlTrigger) == DependencyType.ddlTrigger)
            {
                sd.Append((sd.Length > 0 ? ", " : string.Empty) + TRIGGER);
            }
            if ((relation.DependencyType & DependencyType.runtimeEvaluatedTarget) == DependencyType.runtimeEvaluatedTarget)
            {
                sd.Append((sd.Length > 0 ? ", " : string.Empty) + RUNTIME_EVALUATED);
            }
            if ((relation.DependencyType & DependencyType.fulltext) == DependencyType.fulltext)
            {
                sd.Append((sd.Length > 0 ? ", " : string.Empty) + FULL_TEXT);
            }
            if ((relation.DependencyType & DependencyType.objTypeMember) == DependencyType.objTypeMember)
            {
                sd.Append((sd.Length > 0 ? ", " : string.Empty) + OBJECT_TYPE_MEMBER);
            }
            if ((relation.DependencyType & DependencyType.boundDefault) == DependencyType.boundDefault)
            {
                sd.Append((sd.Length > 0 ? ", " : string.Empty) + BOUND_DEFAULT);
            }
            if ((relation.DependencyType & DependencyType.drop) == DependencyType.drop)
            {
                sd.Append((sd.Length > 0 ? ", " : string.Empty) + DROP);
            }
            if (sd.Length == 0)
            {
                sd.Append(UNKNOWN);
            }
            return sd.ToString();
        }

        /// <summary>
        /// Builds the text "Parent: schema.object", "Child: schema.object" and "Dependency Type(s):
        /// ..." joined by CRLF, for example "Parent: dbo.Orders\r\nChild: dbo.vOrders\r\nDependency
        /// Type(s): Select". A null parent or child leaves the name empty. LineSetTooltip may
        /// replace the text, and a non-string result gives an empty tooltip.
        /// </summary>
        private string GenerateTooltip(Relation relation)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(
                PARENT + (relation.ParentSchemaItem != null
                              ? relation.ParentSchemaItem.Schema + "." + relation.ParentSchemaItem.Object
                              : string.Empty) + "\r\n");
            sb.Append(
                CHILD + (relation.ChildSchemaItem != null
                             ? relation.ChildSchemaItem.Schema + "." + relation.ChildSchemaItem.Object
                             : string.Empty) + "\r\n");
            sb.Append(DEPENDENCY_TYPES);
            sb.Append(GenerateDepInfo(relation));
            RelationSetValueEventArgs e = new RelationSetValueEventArgs(relation);
            e.Value = sb.ToString();
            OnLineSetTooltip(e);
            string txt = string.Empty;
            if (e.Value is string)
                txt = e.Value as string;
            return txt;
        }

        /// <summary>
        /// Draws and lays out the whole collection, then applies the saved positions and
        /// visibility. The file wins for every key it contains because LoadLayout runs after
        /// SetLayout.
        /// </summary>
        public void Initialize(SchemaItemCollection collection, string layoutFilename)
        {
            Initialize(collection);
            LoadLayout(layoutFilename);
        }

        /// <summary>
        /// Draws every item in the collection that is not cancelled. Relations are gathered into
        /// addedRelations keyed "parent|child", skipping a pair already present in either
        /// direction, so A→B and B→A end up as one line, whichever was met first. Lines are added
        /// only after all shapes exist, so AddRelationLine finds both ends. Finally the layout
        /// runs. No history entry is recorded here.
        /// </summary>
        public void Initialize(SchemaItemCollection collection)
        {
            _collection = collection;
            _objs = null;

            FlowDepends.Suspend();
            try
            {
                Hashtable addedRelations = new Hashtable();
                SetActualPropertyForAll(false);
                using (Graphics g = Crainiate.ERM4.Component.Instance.CreateGraphics())
                {
                    foreach (SchemaItem itm in collection)
                    {
                        //event
                        ItemDisplayingEventArgs e = new ItemDisplayingEventArgs(itm);
                        e.Cancel = false;
                        OnItemDisplaying(e);
                        if (e.Cancel)
                            continue;

                        AddSchemaItemShape(itm, g);
                        foreach (DependencyItem parent in itm.Parents)
                        {
                            // The parent must pass both filter tests (own type and effective
                            // type).
                            if (parent.SchemaItem != null && ItemInFilterArray(parent.SchemaItem, _filters.Values, true))
                            {
                                // Only OD parents, and UT parents not yet drawn, get a shape here;
                                // other parents get their shape from their own pass through this
                                // loop, if they are in the collection and not cancelled.
                                if (parent.SchemaItem.ObjectType == OD ||
                                    (parent.SchemaItem.ObjectType == UT &&
                                     !FlowDepends.Shapes.Contains(parent.SchemaItem.Key)))
                                    AddSchemaItemShape(parent.SchemaItem, g);

                                Relation rel = new Relation();
                                rel.ChildSchemaItem = itm;
                                rel.ParentSchemaItem = parent.SchemaItem;
                                rel.DependencyType = parent.DependencyType;
                                if ((rel.ChildSchemaItem != null) && (rel.ParentSchemaItem != null))
                                {
                                    if (!addedRelations.ContainsKey(rel.ParentSchemaItem.Key + "|" +
                                                                    rel.ChildSchemaItem.Key) &&
                                        !addedRelations.ContainsKey(rel.ChildSchemaItem.Key + "|" +
                                                                    rel.ParentSchemaItem.Key))
                                    {
                                        addedRelations.Add(rel.ParentSchemaItem.Key + "|" + rel.ChildSchemaItem.Key,
                                                           rel);
                                    }
                                }
                            }
                        }
                        //proccess children
                        foreach (DependencyItem child in itm.Children)
                        {
                            // Null children, children without a SchemaItem and children that fail
                            // the filter are skipped. An exception inside these checks also just
                            // skips that child.
                            try
                            {
                                if ((child == null) || (child.SchemaItem == null))
                                    continue;
                                if (!ItemInFilterArray(child.SchemaItem, _filters.Values, true))
                                    continue;
                            }
                            catch (Exception)
                            {
                                continue;
                            }

                            Relation rel = new Relation();
                            rel.ChildSchemaItem = child.SchemaItem;
                            rel.ParentSchemaItem = itm;
                            rel.DependencyType = child.DependencyType;
                            if ((rel.ChildSchemaItem != null) && (rel.ParentSchemaItem != null))
                            {
                                if (!addedRelations.ContainsKey(rel.ParentSchemaItem.Key + "|" +
                                                                rel.ChildSchemaItem.Key) &&
                                    !addedRelations.ContainsKey(rel.ChildSchemaItem.Key + "|" +
                                                                rel.ParentSchemaItem.Key))
                                {
                                    addedRelations.Add(rel.ParentSchemaItem.Key + "|" + rel.ChildSchemaItem.Key, rel);
                                }
                            }
                        }
                    }
                }
                //add relations
                foreach (DictionaryEntry item in addedRelations)
                {
                    Relation rel = item.Value as Relation;
                    AddRelationLine(rel);
                }
                SetLayout();
            }
            finally
            {
                ResumeRefresh();
            }
        }

        /// <summary>
        /// Lays out the current shapes with the algorithm chosen by LayoutType. Shapes and lines
        /// are copied into a CGraph, the library positions the nodes, and the positions are copied
        /// back. The diagram is then sized to the layout's bounding box plus 250 on each axis, for
        /// example 800 by 600 becomes 1050 by 850. Library errors are rethrown as GraphException
        /// with the layout's message prefix.
        /// </summary>
        private void SetLayout()
        {
            CLicenser license = null;
            // Passes null, so SetLicense creates a new licenser on every layout run.
            SetLicense(license);
            try
            {
                CGraph graph = new CGraph();

                if (!FlowDepends.Suspended)
                    FlowDepends.Suspend();

                // These dictionaries tie each shape and line to its graph index so ApplyFromGraph
                // can find every shape's computed position.
                Dictionary<Shape, CNodeIndex> nodes = new Dictionary<Shape, CNodeIndex>();
                Dictionary<Crainiate.ERM4.Line, CEdgeIndex> edges = new Dictionary<Crainiate.ERM4.Line, CEdgeIndex>();
                ApplyToGraph(graph, FlowDepends, nodes, edges);

                if (LayoutType == LayoutType.Symmetric)
                {
                    CSymmetric s = new CSymmetric();
                    s.ConnectedComponentDistance = _forceDirectedLayoutSettings.ConnectedComponentDistance;
                    s.Quality = _forceDirectedLayoutSettings.Quality;
                    s.Tuning = CSymmetric.ETuning.TUNING_QUALITY;
                    try
                    {
                        s.layout(graph);
                    }
                    catch (CException e)
                    {
                        throw new GraphException(ERROR_OCCURRED_SYMMETRIC_LAYOUT + e);
                    }
                }
                else if (LayoutType == LayoutType.Hierarchical)
                {
                    CHierarchical h = new CHierarchical();
                    h.ConnectedComponentDistance = _hierarchicalLayoutSettings.ConnectedComponentDistance;
                    h.ObjectDistance = _hierarchicalLayoutSettings.ObjectDistance;
                    h.LayerDistance = _hierarchicalLayoutSettings.LayerDistance;
                    try
                    {
                        h.layout(graph);
                    }
                    catch (CException e)
                    {
                        throw new GraphException(ERROR_OCCURRED_HIERARCHICAL_LAYOUT + e);
                    }
                }
                else if (LayoutType == LayoutType.Orthogonal)
                {
                    COrthogonal o = new COrthogonal();
                    o.Distance = _orthogonalLayoutSettings.Distance;
                    o.ConnectedComponentDistance = _orthogonalLayoutSettings.ConnectedComponentDistance;
                    o.Overhang = _orthogonalLayoutSettings.Overhang;
                    o.QualityCrossMin = _orthogonalLayoutSettings.QualityCrossMin;
                    try
                    {
                        o.layout(graph);
                    }
                    catch (CException e)
                    {
                        throw new GraphException(ERROR_OCCURRED_ORTHOGONICAL_LAYOUT + e);
                    }
                }
                else if (LayoutType == LayoutType.Circular)
                {
                    CCircular c = new CCircular();
                    c.ConnectedComponentDistance = _circularLayoutSettings.ConnectedComponentDistance;
                    c.LayerDistance = _circularLayoutSettings.LayerDistance;
                    c.CircleDistance = _circularLayoutSettings.CircleDistance;
                    c.ObjectDistance = _circularLayoutSettings.ObjectDistance;
                    try
                    {
                        c.layout(graph);
                    }
                    catch (CException e)
                    {
                        throw new GraphException(ERROR_OCCURRED_CIRCULAR_LAYOUT + e);
                    }
                }

                // Shapes that were not copied into the graph keep their old location.
                ApplyFromGraph(graph, nodes);

                Size size = Size.Round(graph.BoundingBox.Size);
                FlowDepends.DiagramSize = new Size(size.Width + 250, size.Height + 250);
                _diagramSize = FlowDepends.DiagramSize;
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                // Resumes explicitly and again through ResumeRefresh, so the diagram is redrawn
                // even when the layout threw, unless BeginUpdate or a batch holds it.
                if (FlowDepends.Suspended)
                    FlowDepends.Resume();

                ResumeRefresh();
                GC.Collect();
            }
        }

        /// <summary>
        /// Sets Oreas license
        /// </summary>
        /// <param name="license"></param>
        private void SetLicense(CLicenser license)
        {
            // Acts only when it is given null. It creates a CLicenser from the fixed string, reads
            // its getMID value, and passes back through putMID a value computed from that reading
            // and a fixed constant. Any failure is rethrown as GraphException with the licenser
            // message prefix.
            try
            {
                if (license == null)
                {
                    license =
                        new CLicenser(
                            "lic://LICENSE-KEY-PLACEHOLDER");
                    uint tmpValue = (uint) license.getMID();
                    uint key = 1675844389;
                    license.putMID((uint) (key - tmpValue*tmpValue/17));
                }
            }
            catch (Exception e)
            {
                throw new GraphException(ERROR_OCCURRED_LICENSER_OBJECT + e);
            }
        }

        /// <summary>
        /// Rebuilds the graph from the diagram. Each shape becomes a node with its width, height
        /// and position. A line becomes an open edge only when both ends are docked to shapes that
        /// map to different nodes, so the self-reference connectors add no edge.
        /// </summary>
        private void ApplyToGraph(CGraph graph, Crainiate.ERM4.IContainer container, Dictionary<Shape, CNodeIndex> nodes,
                                  Dictionary<Crainiate.ERM4.Line, CEdgeIndex> edges)
        {
            // Clearing first means a reused graph holds no nodes from an earlier run.
            graph.clear();

            //nodes
            foreach (Shape shape in container.Shapes.Values)
            {
                try
                {
                    CNodeIndex n = graph.createNode(shape.Width, shape.Height, shape.X, shape.Y);
                    nodes.Add(shape, n);
                }
                catch (CException e)
                {
                    throw new GraphException(ERROR_OCCURRED_APPLYING_NODE + e.errorCode());
                }
            }

            //lines
            foreach (Crainiate.ERM4.Line line in container.Lines.Values)
            {
                if (line.Start.DockedElement != null && line.Start.DockedElement is Shape &&
                    line.End.DockedElement != null && line.End.DockedElement is Shape)
                {
                    try
                    {
                        CNodeIndex startNode = nodes[line.Start.DockedElement as Shape];
                        CNodeIndex endNode = nodes[line.End.DockedElement as Shape];
                        if (startNode != endNode)
                            graph.createEdge(startNode, endNode, CGraph.EEdgeType.EDGE_OPEN);
                    }
                    catch (CException e)
                    {
                        throw new GraphException(ERROR_OCCURRED_APPLYING_EDGE + e.errorCode());
                    }
                }
            }
        }

        private void ApplyFromGraph(CGraph graph, Dictionary<Shape, CNodeIndex> nodes)
        {
            // Moves every shape that has a node to the position the layout gave that node.
            foreach (Shape shape in nodes.Keys)
            {
                shape.Location = graph.position(nodes[shape]);
            }
        }

        /// <summary>
        /// Sets the zoom so the whole diagram fits the control. For example, a 400 by 300 control
        /// and a 1000 by 500 diagram give ratios 0.6 and 0.4, so the zoom becomes 40. It uses the
        /// control's outer Height and Width, not its client size.
        /// </summary>
        public void AutoFit()
        {
            float hZoom = (float) FlowDepends.Height/(float) FlowDepends.DiagramSize.Height;
            float wZoom = (float) FlowDepends.Width/(float) FlowDepends.DiagramSize.Width;
            FlowDepends.Zoom = Math.Min(hZoom, wZoom)*100;
        }


        /// <summary>
        /// Updates the highlight first, then raises ItemSelected for a single selected shape or
        /// LineSelected for a single selected line. Mixed or multiple selections raise neither.
        /// Exceptions, including those from handlers, are swallowed here.
        /// </summary>
        private void FlowDepends_SelectedChanged(object sender, EventArgs e)
        {
            try
            {
                AlphaHighlight();

                if (FlowDepends.SelectedShapes().Count == 1 && FlowDepends.SelectedLines().Count == 0)
                {
                    Shape shape = null;
                    IDictionaryEnumerator enumerator = FlowDepends.SelectedShapes().GetEnumerator();
                    while (enumerator.MoveNext())
                    {
                        shape = enumerator.Value as Shape;
                        break;
                    }

                    if (shape != null)
                    {
                        SchemaItem itm = shape.Tag as SchemaItem;

                        if (itm != null)
                        {
                            //launch event
                            ItemSelectedEventArgs eitem = new ItemSelectedEventArgs(itm);
                            OnItemSelected(eitem);
                        }
                    }
                }
                else if (FlowDepends.SelectedLines().Count == 1 && FlowDepends.SelectedShapes().Count == 0)
                {
                    Crainiate.ERM4.Line line = null;
                    IDictionaryEnumerator enumerator = FlowDepends.SelectedLines().GetEnumerator();
                    while (enumerator.MoveNext())
                    {
                        line = enumerator.Value as Crainiate.ERM4.Line;
                        break;
                    }

                    if (line != null)
                    {
                        Relation rel = line.Tag as Relation;
                        if (rel != null)
                        {
                            //launch event
                            LineSelectedEventArgs e2 = new LineSelectedEventArgs(rel.ParentSchemaItem,
                                                                                 rel.ChildSchemaItem,
                                                                                 rel.DependencyType);
                            OnLineSelected(e2);
                        }
                    }
                }
                // Refresh also redraws the inner diagram, so the opacity changes made by
                // AlphaHighlight show at once.
                Refresh();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Saves the whole diagram through the library's own Save; any format not listed is saved
        /// as JPG.
        /// </summary>
        public void SaveAsImage(string path, ImageFormat format)
        {
            SaveFormat sformat;
            switch (format)
            {
                case ImageFormat.BMP:
                    sformat = SaveFormat.BMP;
                    break;
                case ImageFormat.GIF:
                    sformat = SaveFormat.GIF;
                    break;
                case ImageFormat.JPEG:
                    sformat = SaveFormat.JPG;
                    break;
                case ImageFormat.PNG:
                    sformat = SaveFormat.PNG;
                    break;
                default:
                    sformat = SaveFormat.JPG;
                    break;
            }
            try
            {
                if (!FlowDepends.Suspended)
                    FlowDepends.Suspend();

                FlowDepends.Save(path, sformat);
                FlowDepends.Resume();
            }
            catch (ExternalException)
            {
                FlowDepends.Resume();
            }
            catch (NullReferenceException)
            {
                FlowDepends.Resume();
            }
        }

        /// <summary>
        /// Renders all shapes and lines into one bitmap covering their bounds, inflated by 20
        /// pixels on each side and with the origin clamped to at least 0. It saves the bitmap to
        /// path and returns a MAP named "shapeMap" with one rectangle per shape, in coordinates
        /// relative to the rendered area. If the bitmap save fails it returns an empty string.
        /// </summary>
        private string SaveAsImageWithImageMap(string path, ImageFormat format)
        {
            StringBuilder mapHtml = new StringBuilder();

            Rectangle size = new Rectangle(new Point(0, 0), FlowDepends.DiagramSize);
            RenderList rlist = new RenderList();

            foreach (Shape shp in FlowDepends.Shapes.Values)
                rlist.Add(shp);

            foreach (Crainiate.ERM4.Line ln in FlowDepends.Lines.Values)
                rlist.Add(ln);

            rlist.Sort();

            // The earlier diagram-sized rectangle is replaced by the element bounds. For example,
            // bounds (30, 40, 500, 300) inflate to (10, 20, 540, 340); bounds starting at (10, 10)
            // inflate to (-10, -10) and are moved to (0, 0) without changing the width or height.
            size = Rectangle.Round(rlist.GetBounds());
            size.Inflate(20, 20);
            if (size.X < 0) size.X = 0;
            if (size.Y < 0) size.Y = 0;

            // These render settings stay as set after the call; nothing here restores the grid,
            // paging or render zoom.
            FlowDepends.RenderDesign.DrawGrid = false;
            FlowDepends.RenderPaged.Paged = false;
            FlowDepends.Render.Zoom = 100;
            FlowDepends.Render.Elements = rlist;
            FlowDepends.Render.RenderRectangle = size;
            FlowDepends.Render.RenderDiagram(size);

            try
            {
                FlowDepends.Render.Bitmap.Save(path, GetSystemImageFormat(format));
            }
            catch
            {
                return string.Empty;
            }

            mapHtml.AppendFormat("<MAP name=\"shapeMap\">{0}", Environment.NewLine);

            foreach (Shape shp in FlowDepends.Shapes.Values)
            {
                float x1, y1, x2, y2;
                GetShapeLocationRelativeToRect(shp, size, out x1, out y1, out x2, out y2);

                string href = CreateAreaHref(shp);

                string html = String.Format("  <AREA shape=\"rect\" coords=\"{0},{1},{2},{3}\" href=\"{4}\">",
                                            x1, y1, x2, y2, href);

                mapHtml.AppendLine(html);
            }

            mapHtml.AppendLine("</MAP>");

            return mapHtml.ToString();
        }

        /// <summary>
        /// Writes an HTML page built from the contentDeps template, replacing "&lt;!--TITLE--&gt;"
        /// and "&lt;!--DEPS--&gt;". The diagram is split into tiles by GetRectangleMap. One tile is
        /// saved as referNoUrl_1 with the map "shapeMap". Several tiles become a table with wCount
        /// cells per row, each tile saved as referNoUrl_N with its own map "shapeMapN" that lists
        /// every shape with coordinates relative to that tile.
        /// </summary>
        public void SaveAsImage(string rootPath, string referNoUrl, string referUrl, string contentDeps, string name,
                                string tempFileSuffix, ImageFormat format)
        {
            // The page path is joined with a backslash, while the image paths below use
            // Path.Combine.
            string depTempFile = rootPath + "\\" + referNoUrl + tempFileSuffix;

            string depName = string.Format(CultureInfo.CurrentCulture, "Graphical Dependencies for {0}", name);
            StringBuilder output = new StringBuilder(contentDeps);

            StringBuilder depHtml = new StringBuilder();

            int wCount;
            int hCount;
            Rectangle[] rMap = GetRectangleMap(FlowDepends.DiagramSize, out wCount, out hCount);

            if (rMap != null)
            {
                if (rMap.Length == 1)
                {
                    depHtml.AppendLine("<TABLE BORDER=\"0\" CELLPADDING=\"0\" CELLSPACING=\"0\" HSPACE=\"0\" WSPACE=\"0\" ALIGN=\"center\">");
                    depHtml.AppendLine("<TR>");
                    depHtml.AppendLine("<TD>");
					string tempPathFile = Path.Combine(rootPath, referNoUrl + "_" + 1 + GetImageExtension(format));
					// The IMG source points four folders up into referUrl, while the file is
					// written under rootPath with referNoUrl.
					string imageRelativePath = "../../../../" + referUrl + "_" + 1 + GetImageExtension(format);

                    string html = SaveAsImageWithImageMap(tempPathFile, format);

                    depHtml.AppendFormat(
                        "<IMG  ALIGN=\"center\" BORDER=\"0\" VSPACE=\"0\" HSPACE=\"0\" SRC=\"{0}\" USEMAP=\"#shapeMap\">{1}",
                        imageRelativePath, Environment.NewLine);
                    depHtml.AppendLine("</TD>");
                    depHtml.AppendLine("</TR>");
                    depHtml.AppendLine("</TABLE>");

                    depHtml.Append(html);
                }
                else
                {
                    RenderList rlist = new RenderList();
                    foreach (Shape shp in FlowDepends.Shapes.Values)
                        rlist.Add(shp);

                    foreach (Crainiate.ERM4.Line ln in FlowDepends.Lines.Values)
                        rlist.Add(ln);

                    rlist.Sort();
                    int counter2 = 1;

					depHtml.AppendLine("<TABLE BORDER=\"0\" CELLPADDING=\"0\" CELLSPACING=\"0\" HSPACE=\"0\" WSPACE=\"0\" ALIGN=\"center\">");

					StringBuilder mapHtml = new StringBuilder();

                    // Tiles arrive row by row. With 25000 by 8000, wCount is 3: counter 1 gives 1
                    // % 3 == 1 and opens a row, and counter 3 gives 3 % 3 == 0 and closes it.
                    foreach (Rectangle rect in rMap)
                    {
                        if (counter2%wCount == 1)
                        {
                            depHtml.AppendLine("<TR>");
                        }

                        depHtml.AppendLine("<TD>");
                        FlowDepends.RenderDesign.DrawGrid = false;
                        FlowDepends.RenderPaged.Paged = false;
                        FlowDepends.Render.Elements = rlist;
                        FlowDepends.Render.RenderDiagram(rect);

                        string tempPathFile = Path.Combine(rootPath, referNoUrl + "_" + counter2 + GetImageExtension(format));
						string imageRelativePath = "../../../../" + referUrl + "_" + counter2 + GetImageExtension(format);

                        // A failed tile save is swallowed, and its IMG tag is still written.
                        try
                        {
                            FlowDepends.Render.Bitmap.Save(tempPathFile, GetSystemImageFormat(format));
                        }
                        catch (Exception)
                        {
                        }

                        depHtml.AppendFormat(
                            "<IMG  ALIGN=\"center\" BORDER=\"0\" VSPACE=\"0\" HSPACE=\"0\" SRC=\"{0}\" USEMAP=\"#shapeMap{2}\">{1}",
							imageRelativePath, Environment.NewLine, counter2);

                        // The grid is turned back on after each tile, and the next iteration turns
                        // it off again before rendering.
                        FlowDepends.RenderDesign.DrawGrid = true;

                        depHtml.AppendLine("</TD>");

                        if (counter2%wCount == 0)
                        {
                            depHtml.AppendLine("</TR>");
                        }

                        mapHtml.AppendFormat("<MAP name=\"shapeMap{0}\">{1}", counter2, Environment.NewLine);

                        // Every shape is listed in every tile's map, including shapes outside that
                        // tile, whose coordinates then fall outside the image.
                        foreach (object renderElement in rlist)
                        {
                            Shape shape = renderElement as Shape;
                            if (shape != null)
                            {
                                float x1, y1, x2, y2;
                                GetShapeLocationRelativeToRect(shape, rect, out x1, out y1, out x2, out y2);

                                string href = CreateAreaHref(shape);

                                string html = String.Format("  <AREA shape=\"rect\" coords=\"{0},{1},{2},{3}\" href=\"{4}\">",
                                                            x1, y1, x2, y2, href);

                                mapHtml.AppendLine(html);
                            }
                        }
                        mapHtml.AppendLine("</MAP>");

						counter2++;
                    }
					depHtml.AppendLine("</TABLE>");

					depHtml.Append(mapHtml);
                }
            }

            output.Replace("<!--TITLE-->", depName);
            output.Replace("<!--DEPS-->", depHtml.ToString());

            // FileMode is implied by the second argument false, so an existing page is
            // overwritten; it is written as UTF-8.
            StreamWriter sw2 = new StreamWriter(depTempFile, false, Encoding.UTF8);
            sw2.Write(output.ToString());
            sw2.Close();

        }

        /// <summary>
        /// Turns a shape's centre and size into corner coordinates relative to the render
        /// rectangle. For example, centre (300, 200), size 100 by 40 and a rectangle at (10, 20)
        /// give (240, 160) to (340, 200).
        /// </summary>
        private void GetShapeLocationRelativeToRect(Shape sha, Rectangle renderRect, out float topX, out float topY,
                                                    out float bottomX, out float bottomY)
        {
            PointF p = sha.Center;
            float width = sha.Width;
            float height = sha.Height;

            topX = p.X - width/2 - renderRect.Location.X;
            topY = p.Y - height/2 - renderRect.Location.Y;
            bottomX = p.X + width/2 - renderRect.Location.X;
            bottomY = p.Y + height/2 - renderRect.Location.Y;
        }

        /// <summary>
        /// Builds a relative link "../../../{server}/{database}/{folder}/{objectId}.htm" for a
        /// shape's item. The type is upper-cased and trimmed first, so " v" resolves to the Views
        /// folder. Besides the declared codes the switch also accepts several two-letter codes
        /// written inline, and any other code gives the folder "Unknown".
        /// </summary>
        private string CreateAreaHref(Shape sha)
        {
            SchemaItem itm = sha.Tag as SchemaItem;
            string template = "../../../{0}/{1}/{2}/{3}.htm";
            string type = itm.ObjectType.ToUpper().Trim();

            string typeName = String.Empty;
            switch (type)
            {
                case RL:
                    typeName = "Roles";
                    break;
                case SK:
                    typeName = "SymmetricKeys";
                    break;
                case AK:
                    typeName = "AsymmetricKeys";
                    break;
                case FST:
                    typeName = "FulltextCatalogs";
                    break;
                case D:
                    typeName = "Defaults";
                    break;
                case R:
                    typeName = "Rules";
                    break;
                case FN:
                case TF:
                case IF:
                    typeName = "Functions";
                    break;
                case P:
                case RF:
                case X:
                    typeName = "Procedures";
                    break;
                case U:
                    typeName = "Tables";
                    break;
                case TR:
                    typeName = "Triggers";
                    break;
                case V:
                    typeName = "Views";
                    break;
                case UT:
                    typeName = "Datatypes";
                    break;
                case "QU":
                case SQ:
                    typeName = "Queues";
                    break;
                case AS:
                    typeName = "Assemblies";
                    break;
                case "AR":
                    typeName = "AppRole";
                    break;
                case "CE":
                case CT:
                    typeName = "Certificates";
                    break;
                case SO:
                    typeName = "Users";
                    break;
                case SH:
                    typeName = "Schemas";
                    break;
                case "CO":
                case CN:
                    typeName = "Contracts";
                    break;
                case "MT":
                case MG:
                    typeName = "MessageTypes";
                    break;
                case XS:
                    typeName = "XMLSchemaCollections";
                    break;
                case "RS":
                case RB:
                    typeName = "RemoteServiceBindings";
                    break;
                case "RO":
                case RT:
                    typeName = "Routes";
                    break;
                case SV:
                    typeName = "Services";
                    break;
                case "SY":
                case SN:
                    typeName = "Synonyms";
                    break;
                case PF:
                    typeName = "PartitionFunctions";
                    break;
                case "PS":
                case Q:
                    typeName = "PartitionSchemes";
                    break;
                case EN:
                    typeName = "EventNotofication";
                    break;
                case "TX":
                case TD:
                    typeName = "DDLTriggers";
                    break;
                case FC:
                    typeName = "FulltextCatalogs";
                    break;
                case SE:
                    typeName = "Sequences";
                    break;
                case SPL:
                    typeName = "SearchPropertyList";
                    break;
                default:
                    typeName = UNKNOWN;
                    break;
            }

            template = string.Format(template, itm.Server, itm.Database, typeName, itm.ObjectId.ToString());
            return template;
        }

        /// <summary>
        /// Splits a size into tiles no larger than MAX_IMAGE_SIZE, row by row and left to right,
        /// with shorter tiles at the right and bottom edges. For example, 25000 by 8000 gives
        /// wCount 3 and hCount 1, with tiles at x 0, 10000 and 20000 that are 10000, 10000 and 5000
        /// wide and 8000 high. A zero width or height gives an empty array.
        /// </summary>
        private Rectangle[] GetRectangleMap(Size s, out int wCount, out int hCount)
        {
            ArrayList lst = new ArrayList();

            try
            {
                Size tileSize = new Size(MAX_IMAGE_SIZE, MAX_IMAGE_SIZE);
                // Ceiling division: the integer quotient, plus one when there is a remainder.
                wCount = s.Width/tileSize.Width;
                if (s.Width%tileSize.Width != 0)
                    wCount++;
                hCount = s.Height/tileSize.Height;
                if (s.Height%tileSize.Height != 0)
                    hCount++;
                Point topLeft = new Point(0, 0);
                while (topLeft.Y < s.Height)
                {
                    topLeft.X = 0;
                    while (topLeft.X < s.Width)
                    {
                        int cx = Math.Min(tileSize.Width, s.Width - topLeft.X);
                        int cy = Math.Min(tileSize.Height, s.Height - topLeft.Y);
                        lst.Add(new Rectangle(topLeft, new Size(cx, cy)));
                        topLeft.X += tileSize.Width;
                    }
                    topLeft.Y += tileSize.Height;
                }
            }
            catch (Exception)
            {
                // On any exception the whole size is returned as a single tile, with both counts
                // set to 1.
                wCount = 1;
                hCount = 1;
                Rectangle rect = new Rectangle(new Point(0, 0), s);
                return new Rectangle[] {rect};
            }

            return (Rectangle[]) lst.ToArray(typeof (Rectangle));
        }

        /// <summary>
        /// Maps the format to a file extension, giving ".jpg" for any format not listed, in step
        /// with GetSystemImageFormat, which falls back to JPEG.
        /// </summary>
        private string GetImageExtension(ImageFormat format)
        {
            string extension = ".jpg";

            switch (format)
            {
                case ImageFormat.PNG:
                    extension = ".png";
                    break;
                case ImageFormat.JPEG:
                    extension = ".jpg";
                    break;
                case ImageFormat.GIF:
                    extension = ".gif";
                    break;
                case ImageFormat.BMP:
                    extension = ".bmp";
                    break;
            }

            return extension;
        }

        /// <summary>
        /// Maps the format to a System.Drawing format, falling back to JPEG as GetImageExtension
        /// does.
        /// </summary>
        private System.Drawing.Imaging.ImageFormat GetSystemImageFormat(ImageFormat format)
        {
            System.Drawing.Imaging.ImageFormat imageFormat = System.Drawing.Imaging.ImageFormat.Jpeg;

            switch (format)
            {
                case ImageFormat.PNG:
                    imageFormat = System.Drawing.Imaging.ImageFormat.Png;
                    break;
                case ImageFormat.JPEG:
                    imageFormat = System.Drawing.Imaging.ImageFormat.Jpeg;
                    break;
                case ImageFormat.GIF:
                    imageFormat = System.Drawing.Imaging.ImageFormat.Gif;
                    break;
                case ImageFormat.BMP:
                    imageFormat = System.Drawing.Imaging.ImageFormat.Bmp;
                    break;
            }

            return imageFormat;
        }

        /// <summary>
        /// Copies the specified selection to the clipboard.
        /// </summary>
        /// <param name="key">the node to copy in the diagram</param>
        public void CopyToClipboard(string key)
        {
            if (!FlowDepends.Shapes.Contains(key))
                return;

            if (!FlowDepends.Shapes.Contains(key))
                return;

            Shape shape = FlowDepends.Shapes[key] as Shape;

            if (shape == null)
                return;

            SchemaItem itm = shape.Tag as SchemaItem;

            if (itm == null)
                return;

            MemoryStream stream = new MemoryStream();

            FlowDepends.Save(stream, SaveFormat.PNG);
            stream.Flush();
            stream.Position = 0;
            System.Drawing.Image image = System.Drawing.Image.FromStream(stream);
            Bitmap bitmap = new Bitmap((int) shape.Width, (int) shape.Height);
            Graphics g = Graphics.FromImage(bitmap);
            g.DrawImage(image, new Rectangle(0, 0, (int) shape.Width, (int) shape.Height), shape.X,
                        shape.Y, shape.Width + 1, shape.Height + 1, GraphicsUnit.Pixel);
            DataObject o = new DataObject();
            // The true argument lets the data object offer the bitmap in other formats it can be
            // converted to.
            o.SetData(DataFormats.Bitmap, true, bitmap);

            ObjectCopyEventArgs e = new ObjectCopyEventArgs(itm, o);
            OnBeforeObjectCopy(e);
            
            Clipboard.SetDataObject(o);
            
        }

        /// <summary>
        /// Copies the entire diagram to the clipboard.
        /// </summary>
        public void CopyToClipboard()
        {
            CopyToClipboard(true);
        }

        /// <summary>
        /// Saves one LayoutItem per shape (key, location and visibility) and one per line (key,
        /// both end locations and visibility), serialized with BinaryFormatter. FileMode.Create
        /// overwrites an existing file.
        /// </summary>
        public void SaveLayout(string filename)
        {
            LayoutItemCollection col = new LayoutItemCollection();
            IEnumerator shapeEnum = FlowDepends.Shapes.GetEnumerator();
            while (shapeEnum.MoveNext())
            {
                Shape shape = ((DictionaryEntry) shapeEnum.Current).Value as Shape;
                LayoutItem item = new LayoutItem(shape.Key, shape.Location, shape.Visible);
                col.Add(item);
            }

            IEnumerator lineEnum = FlowDepends.Lines.GetEnumerator();
            while (lineEnum.MoveNext())
            {
                Crainiate.ERM4.Line line = ((DictionaryEntry) lineEnum.Current).Value as Crainiate.ERM4.Line;
                LayoutItem item = new LayoutItem(line.Key, line.Start.Location, line.End.Location, line.Visible);
                col.Add(item);
            }

            BinaryFormatter bd = new BinaryFormatter();
            FileStream stream = new FileStream(filename, FileMode.Create, FileAccess.Write);
            bd.Serialize(stream, col);
            stream.Close();
        }

        /// <summary>
        /// Reads a saved layout and applies it to the elements now in the diagram. The binder
        /// rejects unexpected types with SerializationException. A result that is not a
        /// LayoutItemCollection is ignored. Entries whose keys are not present are skipped, so a
        /// layout saved for another view applies only to the keys both views share. No layout
        /// algorithm runs afterwards.
        /// </summary>
        public void LoadLayout(string filename)
        {
            BinaryFormatter bd = new BinaryFormatter();
            bd.Binder = new LayoutSerializationBinder();
            FileStream stream = new FileStream(filename, FileMode.Open, FileAccess.Read);
            LayoutItemCollection col = bd.Deserialize(stream) as LayoutItemCollection;
            stream.Close();

            if (col != null)
            {
                FlowDepends.Suspend();
                try
                {
                    // The saved location and visibility replace the current ones directly; item
                    // Actual flags and filters are left as they are.
                    foreach (LayoutItem item in col)
                    {
                        if (item.IsShape)
                        {
                            if (FlowDepends.Shapes.Contains(item.Key) && FlowDepends.Shapes.Contains(item.Key))
                            {
                                Shape shape = FlowDepends.Shapes[item.Key] as Shape;
                                if (shape != null)
                                {
                                    shape.Visible = item.Visible;
                                    shape.Location = item.Start;
                                }
                            }
                        }
                        else
                        {
                            if (FlowDepends.Lines.Contains(item.Key))
                            {
                                Crainiate.ERM4.Line line = FlowDepends.Lines[item.Key] as Crainiate.ERM4.Line;
                                if (line != null)
                                {
                                    line.Visible = item.Visible;
                                    line.Start.Location = item.Start;
                                    line.End.Location = item.End;
                                }
                            }
                        }
                    }
                }
                finally
                {
                    FlowDepends.Resume();
                    FlowDepends.Refresh();
                }
            }
        }


        /// <summary>
        /// Shape visibility alone is changed; SchemaItem.Visible and Actual keep their values.
        /// </summary>
        public void HideObject(string[] keys)
        {
            _handleHideShowObject(keys, false);
        }

        public void ShowObject(string[] keys)
        {
            _handleHideShowObject(keys, true);
        }

        public void HideObject(string key)
        {
            _handleHideShowObject(new string[] {key}, false);
        }

        public void ShowObject(string key)
        {
            _handleHideShowObject(new string[] {key}, true);
        }

        /// <summary>
        /// For each key with a shape, sets the shape's visibility and then walks every line. Hiding
        /// hides links with either end on the shape and connectors docked at it. Showing shows
        /// connectors docked at the shape, but shows a link only when both end shapes are visible.
        /// For example, with A and B both hidden, showing A leaves the A–B link hidden, and showing
        /// B then shows it.
        /// </summary>
        private void _handleHideShowObject(string[] keys, bool show)
        {
            if (!FlowDepends.Suspended)
                FlowDepends.Suspend();
            try
            {
                foreach (string key in keys)
                {
                    if (FlowDepends.Shapes.Contains(key))
                    {
                        Shape itm = FlowDepends.Shapes[key] as Shape;
                        if (itm != null)
                        {
                            itm.Visible = show;
                            IEnumerator lineEnum = FlowDepends.Lines.GetEnumerator();
                            while (lineEnum.MoveNext())
                            {
                                // The diagram is suspended again inside the loop in case something
                                // resumed it; the finally block resumes once, and ResumeRefresh is
                                // not used, so this runs even during BeginUpdate.
                                if (!FlowDepends.Suspended)
                                    FlowDepends.Suspend();
                                Crainiate.ERM4.Line line = ((DictionaryEntry) lineEnum.Current).Value as Crainiate.ERM4.Line;
                                if (!show)
                                {
                                    if (line as Connector != null)
                                    {
                                        if (line.Start.DockedElement == itm)
                                        {
                                            line.Visible = show;
                                        }
                                    }
                                    else if (line.Start.Shape == itm)
                                    {
                                        line.Visible = show;
                                    }
                                    else if (line.End.Shape == itm)
                                    {
                                        line.Visible = show;
                                    }
                                }
                                else
                                {
                                    if (line as Connector != null)
                                    {
                                        if (line.Start.DockedElement == itm)
                                        {
                                            line.Visible = show;
                                        }
                                    }
                                    else if (line.Start.Shape == itm || line.End.Shape == itm)
                                    {
                                        if (line.Start.Shape.Visible && line.End.Shape.Visible)
                                        {
                                            line.Visible = show;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            finally
            {
                FlowDepends.Resume();
                FlowDepends.Refresh();
            }
        }

        /// <summary>
        /// Copies the specified selection to the clipboard.
        /// </summary>
        /// <param name="entireModel">true to copy the entire diagram, false to copy just the visible area</param>
        public void CopyToClipboard(bool entireModel)
        {
            MemoryStream stream = new MemoryStream();
            FlowDepends.Save(stream, SaveFormat.PNG);
            stream.Flush();
            stream.Position = 0;
            System.Drawing.Image image = System.Drawing.Image.FromStream(stream);
            if (entireModel)
            {
                DataObject o = new DataObject();
                o.SetData(DataFormats.Bitmap, true, image);
                Clipboard.SetDataObject(o);
            }
            else
            {
                Bitmap bitmap = new Bitmap(FlowDepends.ClientSize.Width, FlowDepends.ClientSize.Height);
                Graphics g = Graphics.FromImage(bitmap);
                // AutoScrollPosition is negative once scrolled, so it is negated into source
                // coordinates. For example, a position of (-300, -120) with a 400 by 300 client
                // area copies the source rectangle (300, 120, 400, 300).
                g.DrawImage(image, new Rectangle(0, 0, bitmap.Width, bitmap.Height),
                            FlowDepends.AutoScrollPosition.X*-1, FlowDepends.AutoScrollPosition.Y*-1,
                            FlowDepends.ClientSize.Width, FlowDepends.ClientSize.Height,
                            GraphicsUnit.Pixel);

                DataObject o = new DataObject();
                o.SetData(DataFormats.Bitmap, true, bitmap);
                Clipboard.SetDataObject(o);
            }
        }

        /// <summary>
        /// Also refreshes the inner diagram, which base.Refresh alone would not redraw here.
        /// </summary>
        public override void Refresh()
        {
            base.Refresh();
            FlowDepends.Refresh();
        }

        /// <summary>
        /// Puts back the size from the last layout on every resize, so the diagram area keeps the
        /// layout's size rather than following the control.
        /// </summary>
        private void DependencyViewer_Resize(object sender, EventArgs e)
        {
            try
            {
                FlowDepends.Suspend();
                FlowDepends.DiagramSize = _diagramSize;
            }
            finally
            {
                ResumeRefresh();
            }
        }

        /// <summary>
        /// Acts only when exactly one element is selected. A shape raises ItemDoubleClicked with
        /// its item, and a line raises LineDoubleClicked with the parent, child and type from its
        /// Relation.
        /// </summary>
        private void FlowDepends_DoubleClick(object sender, EventArgs e)
        {
            //can only perform double click with one selected?
            if (FlowDepends.SelectedShapes().Count + FlowDepends.SelectedLines().Count == 1)
            {
                if (FlowDepends.SelectedShapes().Count > 0)
                {
                    Shape shape = null;
                    IDictionaryEnumerator enumerator = FlowDepends.SelectedShapes().GetEnumerator();
                    while (enumerator.MoveNext())
                    {
                        shape = enumerator.Value as Shape;
                        break;
                    }

                    if (shape == null)
                        return;

                    SchemaItem itm = shape.Tag as SchemaItem;

                    if (itm == null)
                        return;

                    //launch event
                    ItemSelectedEventArgs e2 = new ItemSelectedEventArgs(itm);
                    OnItemDoubleClicked(e2);
                }
                else
                {
                    Crainiate.ERM4.Line line = null;
                    IDictionaryEnumerator enumerator = FlowDepends.SelectedLines().GetEnumerator();
                    while (enumerator.MoveNext())
                    {
                        line = enumerator.Value as Crainiate.ERM4.Line;
                        break;
                    }

                    if (line == null)
                        return;
                    Relation rel = line.Tag as Relation;

                    LineSelectedEventArgs eLine = new LineSelectedEventArgs(rel.ParentSchemaItem,
                                                                            rel.ChildSchemaItem, rel.DependencyType);
                    OnLineDoubleClicked(eLine);
                }
            }
        }

        /// <summary>
        /// Uses the element under the pointer, not the selection. A shape tagged with a SchemaItem
        /// raises ItemMouseUp, a line tagged with a Relation raises LineMouseUp, and any other
        /// element is ignored.
        /// </summary>
        private void FlowDepends_ElementMouseUp(object sender, MouseEventArgs e)
        {
            //get the element that was hit
            Element element = FlowDepends.ElementFromPoint(e);
            if (element == null)
                return;

            if (element is Shape && element.Tag is SchemaItem)
            {
                //item up
                ItemMouseEventArgs eItem = new ItemMouseEventArgs(e.Button, e.Clicks, e.X, e.Y, e.Delta,
                                                                  element.Tag as SchemaItem);
                OnItemMouseUp(eItem);
            }
            else if (element is Crainiate.ERM4.Line && element.Tag is Relation)
            {
                //relation up
                Relation rel = element.Tag as Relation;
                LineMouseEventArgs eLine = new LineMouseEventArgs(e.Button, e.Clicks, e.X, e.Y, e.Delta,
                                                                  rel.ParentSchemaItem, rel.ChildSchemaItem,
                                                                  rel.DependencyType);
                OnLineMouseUp(eLine);
            }
        }

        #endregion

        #region History Methods

        /// <summary>
        /// True when _historyIndex is between 1 and _history.Count. After an ordinary AddHistory,
        /// the index equals Count, so this is true whenever any entry exists.
        /// </summary>
        public bool HasBack
        {
            get
            {
                if (_historyIndex > _history.Count || _historyIndex == 0)
                    return false;
                else
                    return true;
            }
        }

        /// <summary>
        /// True only when an entry exists beyond _historyIndex + 1. With three entries, that means
        /// an index of 0 or 1.
        /// </summary>
        public bool HasForward
        {
            get
            {
                if (_historyIndex + 1 >= _history.Count)
                    return false;
                else
                    return true;
            }
        }

        /// <summary>
        /// Records the current view (layout type, display type and object keys) as a history entry
        /// before a display method replaces it. During GoForward nothing is recorded. During GoBack
        /// an entry is recorded only when _historyIndex sits on the last entry, and the index is
        /// left alone.
        /// </summary>
        private void AddHistory()
        {
            if (_historyChangeBack && _historyIndex != (_history.Count - 1))
                return;

            if (_historyChangeForward)
                return;

            UserDisplayItem itm = new UserDisplayItem();
            itm.layoutType = _layout;
            itm.displayType = _displayType;
            itm.objects = _objs;

            ArrayList hideShapes = new ArrayList();

            IEnumerator shapeEnum = FlowDepends.Shapes.GetEnumerator();
            while (shapeEnum.MoveNext())
            {
                Shape shape = ((DictionaryEntry) shapeEnum.Current).Value as Shape;
                if (shape != null)
                {
                    if (!shape.Visible)
                    {
                        hideShapes.Add(shape.Key);
                    }
                }
            }

            // An entry is appended only when it differs from the last one by
            // UserDisplayItem.Equals, so redrawing the same view does not add a duplicate.
            if (_history.Count == 0 || (_history.Count > 0 && !(itm.Equals(_history[_history.Count - 1]))))
            {
                _history.Add(itm);
            }

            // Outside a replay the index moves to Count, so GoBack next shows the entry just
            // added.
            if (!_historyChangeBack)
            {
                _historyIndex = _history.Count;
            }

            OnHistoryStatusChanged(new EventArgs());
        }

        /// <summary>
        /// Steps back one entry and redraws it. With entries [E0, E1, E2] and an index of 3, it
        /// shows E2 and leaves the index at 2. The display type and layout are restored first; a
        /// null object list shows the whole collection. Exceptions are swallowed, and the replay
        /// flag is cleared in finally.
        /// </summary>
        public void GoBack()
        {
            _historyChangeBack = true;
            try
            {
                if (_historyIndex > _history.Count || _historyIndex == 0)
                {
                    return;
                }
                UserDisplayItem itm = _history[_historyIndex - 1] as UserDisplayItem;
                _historyIndex--;
                OnHistoryStatusChanged(new EventArgs());

                _displayType = itm.displayType;
                _layout = itm.layoutType;
                if (itm.objects == null)
                {
                    DisplayItem();
                }
                else
                {
                    DisplayItem(itm.objects);
                }
            }
            catch
            {
            }
            finally
            {
                _historyChangeBack = false;
            }
        }

        /// <summary>
        /// Steps forward one entry. The index is incremented before the read, so with an index of 1
        /// and three entries it shows entry 2. Otherwise it redraws the same way as GoBack.
        /// </summary>
        public void GoForward()
        {
            _historyChangeForward = true;
            try
            {
                if (_historyIndex + 1 >= _history.Count)
                {
                    return;
                }
                _historyIndex++;
                OnHistoryStatusChanged(new EventArgs());
                UserDisplayItem itm = _history[_historyIndex] as UserDisplayItem;
                _displayType = itm.displayType;
                _layout = itm.layoutType;
                if (itm.objects == null)
                {
                    DisplayItem();
                }
                else
                {
                    DisplayItem(itm.objects);
                }

            }
            catch
            {
            }
            finally
            {
                _historyChangeForward = false;
            }
        }

        /// <summary>
        /// Empties the history and resets the index without raising HistoryStatusChanged.
        /// </summary>
        public void ClearHistory()
        {
            _history = new ArrayList();
            _historyIndex = 0;
        }

        #endregion

        #region Highlight

        /// <summary>
        /// Fades everything unrelated to a single selection. When exactly one shape or line is
        /// selected, lines touching the selected shape (or the selected line itself) and their end
        /// shapes get opacity 255, and everything else 30. Any other selection restores 255
        /// everywhere. Nothing changes while the mouse button is down.
        /// </summary>
        private void AlphaHighlight()
        {
            if (FlowDepends.IsMouseDown)
                return;

            FlowDepends.Suspend();
            Shape scrollTo = null;
            try
            {
                if (FlowDepends.SelectedShapes().Count + FlowDepends.SelectedLines().Count == 1)
                {
                    bool shapeSelected = FlowDepends.SelectedShapes().Count == 1;

                    Hashtable shapeKeyshash = new Hashtable();
                    Elements selectedShapes = FlowDepends.SelectedShapes();
                    Elements selectedLines = FlowDepends.SelectedLines();

                    IDictionaryEnumerator enumerator = FlowDepends.Lines.GetEnumerator();
                    while (enumerator.MoveNext())
                    {
                        if (!FlowDepends.Suspended)
                            FlowDepends.Suspend();
                        Crainiate.ERM4.Line line = enumerator.Value as Crainiate.ERM4.Line;
                        Shape endShp = null;
                        Shape startShp = null;
                        // A line's ends are found from its Shape, or, for ends docked to a port,
                        // from the port's parent. This lets self-reference connectors count as
                        // touching their shape.
                        if (line.Start.Shape != null)
                        {
                            startShp = line.Start.Shape;
                        }
                        else if (line.Start.Port != null)
                        {
                            startShp = line.Start.Port.Parent as Shape;
                        }

                        if (line.End.Shape != null)
                        {
                            endShp = line.End.Shape;
                        }
                        else if (line.End.Port != null)
                        {
                            endShp = line.End.Port.Parent as Shape;
                        }

                        if (startShp != null && endShp != null)
                        {
                            if ((shapeSelected &&
                                 (selectedShapes.Contains(startShp.Key) || selectedShapes.Contains(endShp.Key))) ||
                                (!shapeSelected && selectedLines.Contains(line.Key)))
                            {
                                if (!shapeKeyshash.ContainsKey(startShp.Key))
                                {
                                    shapeKeyshash.Add(startShp.Key, startShp);
                                }
                                if (!shapeKeyshash.ContainsKey(endShp.Key))
                                {
                                    shapeKeyshash.Add(endShp.Key, endShp);
                                }

                                line.Opacity = 255;
                                if (line is Link && ((line as Link).Label != null))
                                    (line as Link).Label.Opacity = 255;
                                else if (line is Connector && ((line as Connector).Label != null))
                                    ((line as Connector).Label as TextLabel).Opacity = 255;
                            }
                            else
                            {
                                line.Opacity = 30;
                                if (line is Link && ((line as Link).Label != null))
                                    (line as Link).Label.Opacity = 30;
                                else if (line is Connector && ((line as Connector).Label != null))
                                    ((line as Connector).Label as TextLabel).Opacity = 30;
                            }
                        }
                    }

                    // A selected shape with no lines leaves the set empty; the selected shapes are
                    // then added directly, so the selection itself stays opaque.
                    if (shapeKeyshash.Count == 0)
                    {
                        IDictionaryEnumerator enumerator2 = FlowDepends.SelectedShapes().GetEnumerator();
                        while (enumerator2.MoveNext())
                        {
                            Shape shape = enumerator2.Value as Shape;
                            shapeKeyshash.Add(shape.Key, shape);
                        }
                    }

                    IDictionaryEnumerator enumerator3 = FlowDepends.Shapes.GetEnumerator();
                    while (enumerator3.MoveNext())
                    {
                        if (!FlowDepends.Suspended)
                            FlowDepends.Suspend();
                        Shape shape = enumerator3.Value as Shape;

                        if (shapeKeyshash.ContainsKey(shape.Key))
                        {
                            shape.Opacity = 255;
                            (shape.Label).Opacity = 255;

                            // Only a selected shape is remembered for scrolling, so selecting a
                            // line never scrolls.
                            if (selectedShapes.Contains(shape.Key))
                            {
                                scrollTo = shape;
                            }
                        }
                        else
                        {
                            shape.Opacity = 30;
                            if (shape.Label != null)
                                shape.Label.Opacity = 30;
                        }
                    }
                }
                else
                {
                    IDictionaryEnumerator enumerator = FlowDepends.Lines.GetEnumerator();
                    while (enumerator.MoveNext())
                    {
                        if (!FlowDepends.Suspended)
                            FlowDepends.Suspend();
                        Crainiate.ERM4.Line line = enumerator.Value as Crainiate.ERM4.Line;
                        line.Opacity = 255;
                        if (line is Link && ((line as Link).Label != null))
                            (line as Link).Label.Opacity = 255;
                        else if (line is Connector && ((line as Connector).Label != null))
                            ((line as Connector).Label as TextLabel).Opacity = 255;
                    }
                    IDictionaryEnumerator enumerator2 = FlowDepends.Shapes.GetEnumerator();
                    while (enumerator2.MoveNext())
                    {
                        if (!FlowDepends.Suspended)
                            FlowDepends.Suspend();
                        Shape shape = enumerator2.Value as Shape;
                        shape.Opacity = 255;
                        if (shape.Label != null)
                            shape.Label.Opacity = 255;
                    }
                }
            }
            finally
            {
                ResumeRefresh();

                // Scrolling happens after ResumeRefresh, so it acts on the redrawn diagram, and
                // only when Options.ScrollOnSelect is set.
                if (scrollTo != null && Options.ScrollOnSelect)
                {
                    FlowDepends.ScrollToElement(scrollTo);
                }
            }
        }

        #endregion

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the diagram at 448 by 488 with auto-scroll and a 20-pixel silver grid, docks it
        /// to fill the control, and wires the selection, mouse-up, double-click and resize
        /// handlers. This runs from the constructor only when not in design mode.
        /// </summary>
        private void InitializeComponent()
        {
            this.FlowDepends = new DepFlowchart();
            this.SuspendLayout();

            this.FlowDepends.AutoScroll = true;
            this.FlowDepends.AutoScrollMinSize = new Size(448, 488);
            this.FlowDepends.DiagramSize = new Size(448, 488);
            this.FlowDepends.Dock = DockStyle.Fill;
            this.FlowDepends.DragElement = null;
            this.FlowDepends.GridColor = Color.Silver;
            this.FlowDepends.GridSize = new Size(20, 20);
            this.FlowDepends.Location = new Point(0, 0);
            this.FlowDepends.Name = "flowDepends";
            this.FlowDepends.PageLineSize = new SizeF(0, 0);
            this.FlowDepends.Size = new Size(448, 488);
            this.FlowDepends.Spacing = new SizeF(40, 40);
            this.FlowDepends.TabIndex = 0;
            this.FlowDepends.WorkspaceColor = SystemColors.AppWorkspace;
            this.FlowDepends.Zoom = 100;

            this.FlowDepends.SelectedChanged += new EventHandler(FlowDepends_SelectedChanged);
            this.FlowDepends.ElementMouseUp += new MouseEventHandler(FlowDepends_ElementMouseUp);
            this.FlowDepends.DoubleClick += new EventHandler(FlowDepends_DoubleClick);

            this.Controls.Add(this.FlowDepends);
            this.Name = DEPENDENCY_VIEWER;
            this.Size = new Size(448, 488);
            this.Resize += new EventHandler(DependencyViewer_Resize);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Used by LoadLayout. It resolves each type named in the stream and throws
        /// SerializationException, which stops deserialization, for any name that does not resolve
        /// or is not allowed by IsAllowed.
        /// </summary>
        private sealed class LayoutSerializationBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                Type type = Type.GetType(typeName + ", " + assemblyName, false);
                if (type == null || !IsAllowed(type))
                    throw new SerializationException("Unexpected type in layout file: " + typeName);
                return type;
            }

            /// <summary>
            /// Arrays are reduced to their element type; for example, PointF[] is checked as
            /// PointF. Allowed are primitives, enums, string, object, decimal and DateTime; types
            /// in LayoutItem's assembly and namespace; value types from the assembly that defines
            /// PointF; and System.Collections types from the assembly that defines ArrayList.
            /// </summary>
            private static bool IsAllowed(Type type)
            {
                while (type.IsArray)
                    type = type.GetElementType();

                if (type.IsPrimitive || type.IsEnum || type == typeof (string) || type == typeof (object) ||
                    type == typeof (decimal) || type == typeof (DateTime))
                    return true;

                if (type.Assembly == typeof (LayoutItem).Assembly && type.Namespace == typeof (LayoutItem).Namespace)
                    return true;

                if (type.Assembly == typeof (PointF).Assembly && type.IsValueType)
                    return true;

                return type.Assembly == typeof (ArrayList).Assembly && type.Namespace == "System.Collections";
            }
        }

        #region Relation Class

        /// <summary>
        /// The Tag of every diagram line. DependencyType may combine several flags, which
        /// GenerateDepInfo lists and AddRelationLine colors with the multi-dependency color.
        /// </summary>
        public class Relation
        {
            /// <summary>
            /// Gets metadata for the child schema item in a relationship.
            /// </summary>
            public SchemaItem ChildSchemaItem;

            /// <summary>
            /// Gets the type of dependency for this relationship.
            /// </summary>
            public DependencyType DependencyType;

            /// <summary>
            /// Gets metadata for the parent schema item in a relationship.
            /// </summary>
            public SchemaItem ParentSchemaItem;
        }

        #endregion

        #region ViewerOptions Class

        /// <summary>
        /// Holds viewer options exposed through the Options property; AlphaHighlight reads
        /// ScrollOnSelect after updating the highlight.
        /// </summary>
        public class ViewerOptions
        {
            /// <summary>
            /// Gets or sets a value which determines whether the viewer scrolls to a node when it is selected.
            /// </summary>
            public bool ScrollOnSelect;
        }

        #endregion
    }
}
