namespace SSRSLoader.CatalogItemDefinitions.Report.Definitions.v2010
{
    /// <summary>
    /// Names of the report definition (RDL) elements that the 2010 definitions read.
    /// </summary>
    public static class KnownNodeNames
    {
        public const string ActionInfo = "ActionInfo";
        public const string AllowUpsideDown = "AllowUpsideDown";
        public const string Angle = "Angle";
        public const string BottomMargin = "BottomMargin";
        public const string BreakLocation = "BreakLocation";
        public const string ContentMargin = "ContentMargin";
        public const string DecimalDigitColor = "DecimalDigitColor";
        public const string DecimalDigits = "DecimalDigits";
        public const string DigitColor = "DigitColor";
        public const string Digits = "Digits";
        public const string Disabled = "Disabled";
        public const string DistanceFromScale = "DistanceFromScale";
        public const string FontAngle = "FontAngle";
        public const string GaugeInputValue = "GaugeInputValue";
        public const string GridUnderContent = "GridUnderContent";
        public const string HangingIndent = "HangingIndent";
        public const string Height = "Height";
        public const string Hidden = "Hidden";
        public const string IndicatorStyle = "IndicatorStyle";
        public const string LedDimColor = "LedDimColor";
        public const string Left = "Left";
        public const string LeftIndent = "LeftIndent";
        public const string LeftMargin = "LeftMargin";
        public const string ListLevel = "ListLevel";
        public const string ListStyle = "ListStyle";
        public const string MapCoordinateSystem = "MapCoordinateSystem";
        public const string MapCustomView = "MapCustomView";
        public const string MapDataBoundView = "MapDataBoundView";
        public const string MapElementView = "MapElementView";
        public const string MapLimits = "MapLimits";
        public const string MapLocation = "MapLocation";
        public const string MapProjection = "MapProjection";
        public const string MapSize = "MapSize";
        public const string MaximumZoom = "MaximumZoom";
        public const string MinimumZoom = "MinimumZoom";
        public const string Multiplier = "Multiplier";
        public const string NumericIndicatorRange = "NumericIndicatorRange";
        public const string NumericIndicatorRanges = "NumericIndicatorRanges";
        public const string OffString = "OffString";
        public const string Omit = "Omit";
        public const string OutOfRangeString = "OutOfRangeString";
        public const string ParentItem = "ParentItem";
        public const string Placement = "Placement";
        public const string Position = "Position";
        public const string ProjectionCenterX = "ProjectionCenterX";
        public const string ProjectionCenterY = "ProjectionCenterY";
        public const string ResetPageNumber = "ResetPageNumber";
        public const string ResizeMode = "ResizeMode";
        public const string RightIndent = "RightIndent";
        public const string RightMargin = "RightMargin";
        public const string RotateLabel = "RotateLabel";
        public const string SeparatorColor = "SeparatorColor";
        public const string SeparatorWidth = "SeparatorWidth";
        public const string ShowDecimalPoint = "ShowDecimalPoint";
        public const string ShowLeadingZeros = "ShowLeadingZeros";
        public const string ShowSign = "ShowSign";
        public const string SimplificationResolution = "SimplificationResolution";
        public const string SnappingEnabled = "SnappingEnabled";
        public const string SnappingInterval = "SnappingInterval";
        public const string SpaceAfter = "SpaceAfter";
        public const string SpaceBefore = "SpaceBefore";
        public const string Style = "Style";
        public const string Text = "Text";
        public const string TextRun = "TextRun";
        public const string TextRuns = "TextRuns";
        public const string TextShadowOffset = "TextShadowOffset";
        public const string ToolTip = "ToolTip";
        public const string Top = "Top";
        public const string TopMargin = "TopMargin";
        public const string UseFontPercent = "UseFontPercent";
        public const string Value = "Value";
        public const string Width = "Width";
        public const string ZIndex = "ZIndex";
    }

    /// <summary>
    /// Names of the report definition (RDL) attributes that the 2010 definitions read.
    /// </summary>
    public static class KnownAttributeNames
    {
        public const string Name = "Name";
    }
}
