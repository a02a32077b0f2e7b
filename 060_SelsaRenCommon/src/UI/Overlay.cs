namespace SelsaRen.Common.UI
{
    // The type of image that this overlay will display
    public enum Overlays
    {
        /// <summary>
        /// None is the first member, so it is the value 0 and the default for an uninitialised
        /// field. Members have implicit values, so insert new ones only at the end to keep any
        /// stored numbers valid.
        /// </summary>
        None,
        Add,
        Cloud,
        ChevronDiff,
        ChevronDiffBlue,
        CircleBlue,
        CircleBrownLight,
        CircleGreen,
        CircleGrey,
        CircleRed,
        CirclePurple,
        Database,
        Delete,
        Details,
        Disable,
        Down,
        Download,
        Edit,
        Error,
        Exclamation,
        Export,
        Filter,
        Find,
        Import,
        Info,
        Left,
        Lock,
        LockBlue,
        LockGreen,
        LockRed,
        LockPurple,
        Network,
        New,
        QuestionMark,
        QuestionMarkBlue,
        Redo,
        Refresh,
        Remove,
        Right,
        Run,
        Save,
        Script,
        Schema,
        Settings,
        Share,
        StatusAlertHigh,
        StatusAlertLow,
        StatusAlertMedium,
        Stop,
        Table,
        Tick,
        TickBlue,
        TickGreen,
        TickRed,
        TickPurple,
        Undo,
        Unlock,
        Up,
        Warning,
        Online,
        Offline,
        Complete,
        DocuemntExportHorizontal,
        FindReferencies,
        // The names the autocomplete list (061) uses
        Temporary,
        SYSTEM,
        Gear,
        TEMPORARY,
        Number,
        LOCK,
        Key,
        // The name the Complete add-in (062) uses
        Insert,
    }

    // The dock position of the overlay icon on the base image
    public enum OverlayDock
    {
        /// <summary>
        /// None is 0 and therefore the default dock when no position is set.
        /// </summary>
        None,
        TopLeft,
        Top,
        TopRight,
        Left,
        Center,
        Right,
        BottomLeft,
        Bottom,
        BottomRight,
    }

    // The size of the overlay icon
    public enum OverlaySize
    {
        /// <summary>
        /// Overlay100 comes first so it is the default (0). The member order is not the size order,
        /// so comparing values does not rank sizes.
        /// </summary>
        Overlay100,
        Overlay025,
        Overlay050,
        Overlay075,
        Overlay125,
        Overlay150,
        Overlay175,
        Overlay200,
        Large,

        // The name the unit-test icons (134) use
        Normal = Overlay100,
        // The name the dependency explorer (181) uses
        Default = Overlay100,
        // The name the Manage console (089) uses
        Size16 = Overlay100,
    }
}
