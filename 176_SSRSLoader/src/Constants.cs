namespace SSRSLoader
{
    /// <summary>
    /// Names of the report definition (RDL) elements that the map definitions read.
    /// </summary>
    public static class Constants
    {
        public static class DefinitionProperties
        {
            public const string ACTION_INFO = "ActionInfo";
            public const string BOTTOM_MARGIN = "BottomMargin";
            public const string BUCKET_COUNT = "BucketCount";
            public const string CAPTION = "Caption";
            public const string CENTER_X = "CenterX";
            public const string CENTER_Y = "CenterY";
            public const string COLOR_BAR_BORDER_COLOR = "ColorBarBorderColor";
            public const string DATA_ELEMENT_NAME = "DataElementName";
            public const string DATA_ELEMENT_OUTPUT = "DataElementOutput";
            public const string DATA_SET_NAME = "DataSetName";
            public const string DATA_VALUE = "DataValue";
            public const string DISTRIBUTION = "DistributionType";
            public const string DOCK_OUTSIDE_VIEWPORT = "DockOutsideViewport";
            public const string END_COLOR = "EndColor";
            public const string END_VALUE = "EndValue";
            public const string FILTER = "Filter";
            public const string FILTERS = "Filters";
            public const string HIDDEN = "Hidden";
            public const string LABEL_BEHAVIOR = "LabelBehavior";
            public const string LABEL_FORMAT = "LabelFormat";
            public const string LAYER_NAME = "LayerName";
            public const string LEFT_MARGIN = "LeftMargin";
            public const string LEGEND_NAME = "LegendName";
            public const string LEGEND_TEXT = "LegendText";
            public const string MAP_BINDING_FIELD_PAIR = "MapBindingFieldPair";
            public const string MAP_BINDING_FIELD_PAIRS = "MapBindingFieldPairs";
            public const string MAP_BORDER_SKIN = "MapBorderSkinType";
            public const string MAP_BUCKET = "MapBucket";
            public const string MAP_BUCKETS = "MapBuckets";
            public const string MAP_COLOR_SCALE_TITLE = "MapColorScaleTitle";
            public const string MAP_CUSTOM_COLORS = "MapCustomColors";
            public const string MAP_LOCATION = "MapLocation";
            public const string MAP_MEMBER = "MapMember";
            public const string MAP_SIZE = "MapSize";
            public const string MIDDLE_COLOR = "MiddleColor";
            public const string NAME = "Name";
            public const string NO_DATA_TEXT = "NoDataText";
            public const string PALETTE = "Palette";
            public const string POSITION = "Position";
            public const string RANGE_GAP_COLOR = "RangeGapColor";
            public const string RIGHT_MARGIN = "RightMargin";
            public const string SCALE_BORDER_COLOR = "ScaleBorderColor";
            public const string SCALE_COLOR = "ScaleColor";
            public const string SHOW_IN_COLOR_SCALE = "ShowInColorScale";
            public const string START_COLOR = "StartColor";
            public const string START_VALUE = "StartValue";
            public const string STYLE = "Style";
            public const string TICK_MARK_LENGTH = "TickMarkLength";
            public const string TOOL_TIP = "ToolTip";
            public const string TOP_MARGIN = "TopMargin";
            public const string VALUE = "Value";
            public const string ZOOM = "Zoom";
            public const string Z_INDEX = "ZIndex";
        }
    }
}
