/*
 * Implements a WinForms wait-indicator control that draws an animated indicator (dots, line, ring
 * or progress bar) next to a caption and a description. Most public properties forward into one
 * DotWaitingIndicatorProperties object that holds the text, appearances, spacing and dot animation
 * settings. The line, ring and bar settings objects are built on that object as parent, and their
 * Changed events repaint the panel and may rebuild the animator through LoadingAnimationHelper.
 * Sizing runs through CheckBestFit, which takes a measured best size on auto axes and the last
 * size recorded by OnSizeChanged on the others; SetBoundsCore applies the same rule to outside
 * resizes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraWaitForm;
using DevExpressWaitForm = DevExpress.XtraWaitForm;
using DevExpress.Utils.Animation;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraEditors.Controls;
using DevExpress.Utils;
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors;
using System.Drawing.Design;
using DevExpress.XtraEditors.Drawing;
using System.Drawing.Drawing2D;

namespace DevExpress.XtraWaitForm
{
    /// <summary>
    /// Panel that pairs the wait animation with caption and description text; through
    /// ITransparentBackgroundManager it hands child objects drawn on its transparent background a
    /// fore color taken from the current look and feel.
    /// </summary>
    [ToolboxItem(true), DXToolboxItem(DXToolboxItemKind.Free),
    ToolboxTabName(AssemblyInfo.DXTabCommon),
    Description("A control that allows you to indicate the progress of any operation."),
    Designer("DevExpress.XtraEditors.Design.ProgressPanelDesigner, " + AssemblyInfo.SRAssemblyEditorsDesign),
    ToolboxBitmap(typeof(DevExpress.XtraEditors.ToolboxIcons.ToolboxIconsRootNS), "ProgressPanel")]
    public class ProgressPanel : BaseStyleControl, ITransparentBackgroundManager
    {
        /// <summary>
        /// These texts are used both by InitProperties and by the DefaultValue attributes of
        /// Caption and Description, so the designer treats the initial text as the default and
        /// serializes it only once changed.
        /// </summary>
        const string defCaption = "Please Wait";
        const string defDescription = "Loading ...";

        public ProgressPanel()
            : base()
        {
            // The appearance objects must exist before InitProperties, which copies
            // AppearanceCaption and AppearanceDescription into the dot settings; both factory
            // methods are virtual, so an override runs here before a derived constructor body has
            // run.
            this.appearanceCaptionCore = CreateAppearanceCaption();
            this.appearanceDescriptionCore = CreateAppearanceDescription();

            this.DoubleBuffered = true;
            this.SetAutoSizeMode(AutoSizeMode.GrowAndShrink);
            // The transparent-background style has to be on before BackColor is set to
            // Color.Transparent, because WinForms rejects a transparent BackColor on a control
            // without it.
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.BackColor = Color.Transparent;
            this.waitingAnimatorTypeCore = WaitingAnimatorType.Dots;
            InitProperties();
            this.LookAndFeel.StyleChanged += new EventHandler(LookAndFeel_StyleChanged);
            // AnimationHelper is assigned only after InitProperties, and the appearance handlers
            // are attached after it exists because OnAppearanceChanged calls
            // AnimationHelper.SetAnimator.
            AnimationHelper = new LoadingAnimationHelper(this);
            AppearanceCaption.Changed += new EventHandler(OnAppearanceCaptionChanged);
            AppearanceDescription.Changed += new EventHandler(OnAppearanceDescriptionChanged);
            Appearance.Changed += new EventHandler(OnAppearanceChanged);
        }
        /// <summary>
        /// Master settings object: caption, description, appearances, spacing, alignment and dot
        /// animation parameters live here, and the line, ring and bar objects below are given it as
        /// their parent.
        /// </summary>
        DotWaitingIndicatorProperties dotWaitingIndicatorProperties;
        LineWaitingIndicatorProperties lineWaitingIndicatorProperties;
        RingWaitingIndicatorProperties ringWaitingIndicatorProperties;
        BarWaitingIndicatorProperties barWaitingIndicatorProperties;
        /// <summary>
        /// Built lazily by DefaultAppearanceCaption and DefaultAppearanceDescription and cached
        /// afterwards.
        /// </summary>
        AppearanceDefault defaultAppearanceCaptionCore;
        AppearanceDefault defaultAppearanceDescriptionCore;
        /// <summary>
        /// Created on first read by the default font properties and disposed and cleared in
        /// Dispose.
        /// </summary>
        Font captionDefaultFontCore;
        Font descriptionDefaultFontCore;
        WaitingAnimatorType waitingAnimatorTypeCore;
        /// <summary>
        /// Stored flags behind AutoHeight and AutoWidth; the public getters also report true
        /// whenever AutoSize is on, so these fields alone do not decide auto sizing.
        /// </summary>
        bool autoHeight = false, autoWidth = false;
        AppearanceObject appearanceCaptionCore, appearanceDescriptionCore;

        /// <summary>
        /// Builds the dot settings with copies of the three appearances, no background and the
        /// default texts, then builds the line, ring and bar settings on top of it. Only the line,
        /// ring and bar objects are hooked to OnWaitingIndicatorPropertiesChanged. That handler
        /// calls AnimationHelper, which the constructor assigns after this method returns, so none
        /// of these objects may report an animator-resetting change while being set up here.
        /// </summary>
        protected void InitProperties()
        {
            this.dotWaitingIndicatorProperties = new DotWaitingIndicatorProperties();
            this.dotWaitingIndicatorProperties.AppearanceCaption.Assign(AppearanceCaption);
            this.dotWaitingIndicatorProperties.AppearanceDescription.Assign(AppearanceDescription);
            this.dotWaitingIndicatorProperties.Appearance.Assign(Appearance);
            this.dotWaitingIndicatorProperties.AllowBackground = false;
            this.dotWaitingIndicatorProperties.Caption = defCaption;
            this.dotWaitingIndicatorProperties.Description = defDescription;
            this.lineWaitingIndicatorProperties = new LineWaitingIndicatorProperties();
            this.lineWaitingIndicatorProperties.EnsureParentProperties(this.dotWaitingIndicatorProperties);
            this.lineWaitingIndicatorProperties.Changed += OnWaitingIndicatorPropertiesChanged;
            this.ringWaitingIndicatorProperties = new RingWaitingIndicatorProperties();
            this.ringWaitingIndicatorProperties.EnsureParentProperties(this.dotWaitingIndicatorProperties);
            this.ringWaitingIndicatorProperties.Changed += OnWaitingIndicatorPropertiesChanged;
            this.barWaitingIndicatorProperties = new BarWaitingIndicatorProperties(this.dotWaitingIndicatorProperties);
            this.barWaitingIndicatorProperties.Changed += OnWaitingIndicatorPropertiesChanged;
        }

        /// <summary>
        /// Mirrors the panel Appearance into the dot settings, then rebuilds the animator so it
        /// works from the updated appearance.
        /// </summary>
        void OnAppearanceChanged(object sender, EventArgs e)
        {
            this.dotWaitingIndicatorProperties.Appearance.AssignInternal(Appearance);
            this.AnimationHelper.SetAnimator();
        }

        /// <summary>
        /// Refreshes the ViewInfo style when a ViewInfo exists, then copies the description
        /// appearance into the dot settings; the caption handler below does the same for the
        /// caption.
        /// </summary>
        void OnAppearanceDescriptionChanged(object sender, EventArgs e)
        {
            if (ViewInfo != null)
                ViewInfo.UpdateStyle();
            this.dotWaitingIndicatorProperties.AppearanceDescription.Assign(AppearanceDescription);
        }

        void OnAppearanceCaptionChanged(object sender, EventArgs e)
        {
            if (ViewInfo != null)
                ViewInfo.UpdateStyle();
            this.dotWaitingIndicatorProperties.AppearanceCaption.Assign(AppearanceCaption);
        }

        /// <summary>
        /// Only a PropertyChangedEventArgs naming one of the animation parameters listed below
        /// rebuilds the animator; plain EventArgs, or any other property name, leads only to a
        /// repaint. Invalidate followed by Update paints at once instead of waiting for the next
        /// queued paint message.
        /// </summary>
        void OnWaitingIndicatorPropertiesChanged(object sender, EventArgs e)
        {
            System.ComponentModel.PropertyChangedEventArgs args = e as System.ComponentModel.PropertyChangedEventArgs;
            bool resetAnimator = false;
            if (args != null)
            {
                resetAnimator = args.PropertyName == "AnimationElementCount" ||
                    args.PropertyName == "FrameCount" ||
                    args.PropertyName == "FrameInterval" ||
                    args.PropertyName == "AnimationSpeed" ||
                    args.PropertyName == "AnimationElementImage" ||
                    args.PropertyName == "AnimationAcceleration";
            }
            if (resetAnimator)
                AnimationHelper.SetAnimator();
            Invalidate();
            Update();
        }

        /// <summary>
        /// Pairs empty colors with CaptionDefaultFont on first read and returns the same cached
        /// instance afterwards; the description property below follows the same pattern with
        /// DescriptionDefaultFont.
        /// </summary>
        internal AppearanceDefault DefaultAppearanceCaption
        {
            get
            {
                if (this.defaultAppearanceCaptionCore == null)
                    this.defaultAppearanceCaptionCore = new AppearanceDefault(Color.Empty, Color.Empty, this.CaptionDefaultFont);
                return this.defaultAppearanceCaptionCore;
            }
        }
        internal AppearanceDefault DefaultAppearanceDescription
        {
            get
            {
                if (this.defaultAppearanceDescriptionCore == null)
                    this.defaultAppearanceDescriptionCore = new AppearanceDefault(Color.Empty, Color.Empty, this.DescriptionDefaultFont);
                return this.defaultAppearanceDescriptionCore;
            }
        }
        /// <summary>
        /// Both hooks default to CreateAppearanceCore, which returns the base CreateAppearance
        /// result unchanged.
        /// </summary>
        protected virtual AppearanceObject CreateAppearanceCaption() { return CreateAppearanceCore(); }
        protected virtual AppearanceObject CreateAppearanceDescription() { return CreateAppearanceCore(); }
        AppearanceObject CreateAppearanceCore()
        {
            AppearanceObject res = CreateAppearance();
            return res;
        }

        /// <summary>
        /// Owns the running animation; assigned in the constructor, rebuilt through SetAnimator
        /// after appearance, type, style and some settings changes, and disposed and set to null in
        /// Dispose.
        /// </summary>
        internal LoadingAnimationHelper AnimationHelper
        {
            get;
            set;
        }

        /// <summary>
        /// The painter draws the panel; the ViewInfo measures it and stores the OriginalSize that
        /// GetWidth and GetHeight fall back to.
        /// </summary>
        protected override BaseControlPainter CreatePainter()
        {
            return new ProgressPanelPainter();
        }
        protected override BaseStyleControlViewInfo CreateViewInfo()
        {
            return new ProgressPanelViewInfo(this);
        }

        protected override Size DefaultSize { get { return new Size(246, 66); } }
        /// <summary>
        /// Virtual, so a derived class can supply another font; the lazily created instance is
        /// disposed in Dispose, and a later read would create a new one.
        /// </summary>
        protected virtual Font CaptionDefaultFont
        {
            get
            {
                if (this.captionDefaultFontCore == null)
                    this.captionDefaultFontCore = new Font("Microsoft Sans Serif", 12);
                return this.captionDefaultFontCore;
            }
        }
        protected virtual Font DescriptionDefaultFont
        {
            get
            {
                if (this.descriptionDefaultFontCore == null)
                    this.descriptionDefaultFontCore = new Font("Microsoft Sans Serif", 8.25f);
                return this.descriptionDefaultFontCore;
            }
        }

        #region Wait Indicator Properties

        /// <summary>
        /// The setter has no equality check: assigning even the current type rebuilds the animator
        /// and invalidates the panel.
        /// </summary>
        [DevExpressXtraEditorsLocalizedDescription("ProgressPanelWaitAnimationType"),
        DefaultValue(WaitingAnimatorType.Dots), DXCategory(CategoryName.Behavior)]
        public WaitingAnimatorType WaitAnimationType
        {
            get { return waitingAnimatorTypeCore; }
            set
            {
                this.waitingAnimatorTypeCore = value;
                this.AnimationHelper.SetAnimator();
                Invalidate();
            }
        }
        /// <summary>
        /// Returns the settings for the line, ring or progress bar indicator, and null for Dots or
        /// any other value; the dot settings are reached through GetDotWaitingindicatorProperties
        /// instead.
        /// </summary>
        internal IWaitingIndicatorProperties WaitingIndicatorProperties
        {
            get
            {
                if (WaitAnimationType == WaitingAnimatorType.Line)
                    return this.lineWaitingIndicatorProperties;
                if (WaitAnimationType == WaitingAnimatorType.Ring)
                    return this.ringWaitingIndicatorProperties;
                if (WaitAnimationType == WaitingAnimatorType.ProgressBar)
                    return this.barWaitingIndicatorProperties;
                return null;
            }
        }
        internal DotWaitingIndicatorProperties GetDotWaitingindicatorProperties()
        {
            return this.dotWaitingIndicatorProperties;
        }
        #endregion
        #region dots Wait Indicator Properties
        /// <summary>
        /// Dot animation parameters are stored on the dot settings object, which the line, ring and
        /// bar settings also hold as their parent.
        /// </summary>
        [DevExpressXtraEditorsLocalizedDescription("ProgressPanelAnimationAcceleration"),
 DefaultValue(7.0f), DXCategory(CategoryName.Behavior)]
        public float AnimationAcceleration
        {
            get { return dotWaitingIndicatorProperties.AnimationAcceleration; }
            set { dotWaitingIndicatorProperties.AnimationAcceleration = value; }
        }
        [DevExpressXtraEditorsLocalizedDescription("ProgressPanelAnimationSpeed"),
        DefaultValue(5.5f), DXCategory(CategoryName.Behavior)]
        public float AnimationSpeed
        {
            get { return dotWaitingIndicatorProperties.AnimationSpeed; }
            set { dotWaitingIndicatorProperties.AnimationSpeed = value; }
        }
        [DevExpressXtraEditorsLocalizedDescription("ProgressPanelFrameCount"),
 DefaultValue(38000), DXCategory(CategoryName.Behavior)]
        public int FrameCount
        {
            get { return dotWaitingIndicatorProperties.FrameCount; }
            set { dotWaitingIndicatorProperties.FrameCount = value; }
        }
        [DevExpressXtraEditorsLocalizedDescription("ProgressPanelFrameInterval"),
        DefaultValue(1000), DXCategory(CategoryName.Behavior)]
        public int FrameInterval
        {
            get { return dotWaitingIndicatorProperties.FrameInterval; }
            set { dotWaitingIndicatorProperties.FrameInterval = value; }
        }
        #endregion
        #region ring Wait Indicator Properties
        /// <summary>
        /// The ring diameter lives on the ring settings, whose Changed event is handled by
        /// OnWaitingIndicatorPropertiesChanged.
        /// </summary>
        [DevExpressXtraEditorsLocalizedDescription("ProgressPanelRingAnimationDiameter"),
        DefaultValue(40), DXCategory(CategoryName.Behavior)]
        public int RingAnimationDiameter
        {
            get { return ringWaitingIndicatorProperties.RingAnimationDiameter; }
            set { ringWaitingIndicatorProperties.RingAnimationDiameter = value; }
        }
        #endregion
        #region line Wait Indicator Properties
        /// <summary>
        /// Despite its region, the element image is stored on the dot settings, not on the line
        /// settings.
        /// </summary>
        [DevExpressXtraEditorsLocalizedDescription("ProgressPanelAnimationElementImage"),
 DefaultValue(null), DXCategory(CategoryName.Behavior)]
        public Image AnimationElementImage
        {
            get { return dotWaitingIndicatorProperties.AnimationElementImage; }
            set { dotWaitingIndicatorProperties.AnimationElementImage = value; }
        }
        #endregion
        /// <summary>
        /// Line element height and type go to the line settings, whose Changed event is handled by
        /// OnWaitingIndicatorPropertiesChanged.
        /// </summary>
        [DevExpressXtraEditorsLocalizedDescription("ProgressPanelLineAnimationElementHeight"),
        DefaultValue(10), DXCategory(CategoryName.Behavior)]
        public int LineAnimationElementHeight
        {
            get { return lineWaitingIndicatorProperties.LineAnimationElementHeight; }
            set { lineWaitingIndicatorProperties.LineAnimationElementHeight = value; }
        }
        [DevExpressXtraEditorsLocalizedDescription("ProgressPanelLineAnimationElementType"),
        DefaultValue(LineAnimationElementType.Default), DXCategory(CategoryName.Behavior)]
        public LineAnimationElementType LineAnimationElementType
        {
            get { return lineWaitingIndicatorProperties.LineAnimationElementType; }
            set { lineWaitingIndicatorProperties.LineAnimationElementType = value; }
        }

        #region Display Options
        /// <summary>
        /// A new caption refits the panel through CheckBestFit: with AutoWidth or AutoHeight on,
        /// that axis takes the measured size for the new text, and with both off the recorded
        /// OriginalSize is reapplied.
        /// </summary>
        [DevExpressXtraEditorsLocalizedDescription("ProgressPanelCaption"),
 DefaultValue(defCaption), DXCategory(CategoryName.DisplayOptions), Localizable(true)]
        [DevExpress.Utils.Design.SmartTagProperty("Caption", "", DevExpress.Utils.Design.SmartTagActionType.RefreshProperties)]
        public string Caption
        {
            get { return dotWaitingIndicatorProperties.Caption; }
            set
            {
                dotWaitingIndicatorProperties.Caption = value;
                CheckBestFit();
            }
        }
        /// <summary>
        /// The three bar settings forward to the bar settings object that InitProperties creates
        /// with the dot settings as parent.
        /// </summary>
        [DevExpressXtraEditorsLocalizedDescription("ProgressPanelBarAnimationMotionType"),
        DefaultValue(MotionType.Rectangle), DXCategory(CategoryName.DisplayOptions)]
        public MotionType BarAnimationMotionType
        {
            get { return barWaitingIndicatorProperties.MotionType; }
            set { barWaitingIndicatorProperties.MotionType = value; }
        }
        [DevExpressXtraEditorsLocalizedDescription("ProgressPanelBarAnimationElementThickness"),
        DefaultValue(5), DXCategory(CategoryName.DisplayOptions)]
        public int BarAnimationElementThickness
        {
            get { return barWaitingIndicatorProperties.Thickness; }
            set { barWaitingIndicatorProperties.Thickness = value; }
        }
        [DevExpressXtraEditorsLocalizedDescription("ProgressPanelBarAnimationElementLength"),
        DefaultValue(80), DXCategory(CategoryName.DisplayOptions)]
        public int BarAnimationElementLength
        {
            get { return barWaitingIndicatorProperties.Length; }
            set { barWaitingIndicatorProperties.Length = value; }
        }
        /// <summary>
        /// Padding is part of the best size (see GetBestSize), so a padding change refits the
        /// panel.
        /// </summary>
        protected override void OnPaddingChanged(EventArgs e)
        {
            base.OnPaddingChanged(e);
            CheckBestFit();
        }
        /// <summary>
        /// Like Caption, a new description refits the panel through CheckBestFit.
        /// </summary>
        [DevExpressXtraEditorsLocalizedDescription("ProgressPanelDescription"),
        DefaultValue(defDescription), DXCategory(CategoryName.DisplayOptions), Localizable(true)]
        [DevExpress.Utils.Design.SmartTagProperty("Description", "", DevExpress.Utils.Design.SmartTagActionType.RefreshProperties)]
        public string Description
        {
            get { return dotWaitingIndicatorProperties.Description; }
            set
            {
                dotWaitingIndicatorProperties.Description = value;
                CheckBestFit();
            }
        }
        /// <summary>
        /// Returns early when the value is unchanged; a toggle only invalidates and does not refit
        /// the size, unlike Caption and Description.
        /// </summary>
        [DevExpressXtraEditorsLocalizedDescription("ProgressPanelShowCaption"),
DefaultValue(true), DXCategory(CategoryName.DisplayOptions),
DevExpress.Utils.Design.SmartTagProperty("Show Caption", "", DevExpress.Utils.Design.SmartTagActionType.RefreshProperties)]
        public bool ShowCaption
        {
            get { return dotWaitingIndicatorProperties.ShowCaption; }
            set
            {
                if (ShowCaption == value) return;
                dotWaitingIndicatorProperties.ShowCaption = value;
                Invalidate();
            }
        }
        [DevExpressXtraEditorsLocalizedDescription("ProgressPanelShowDescription"),
        DefaultValue(true), DXCategory(CategoryName.DisplayOptions),
            DevExpress.Utils.Design.SmartTagProperty("Show Description", "", DevExpress.Utils.Design.SmartTagActionType.RefreshProperties)]
        public bool ShowDescription
        {
            get { return dotWaitingIndicatorProperties.ShowDescription; }
            set
            {
                if (ShowDescription == value) return;
                dotWaitingIndicatorProperties.ShowDescription = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Obsolete alias of AnimationToTextDistance: both read and write ImageToTextDistance, and
        /// this setter throws ArgumentException for a negative value.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        DevExpressXtraEditorsLocalizedDescription("ProgressPanelTextHorzOffset"),
        DefaultValue(8), DXCategory(CategoryName.DisplayOptions),
        Obsolete("The TextHorzOffset property is now obsolete. Use the AnimationToTextDistance property instead."),
        EditorBrowsable(EditorBrowsableState.Never)]
        public int TextHorzOffset
        {
            get { return dotWaitingIndicatorProperties.ImageToTextDistance; }
            set
            {
                if (value < 0)
                    throw new ArgumentException("TextHorzOffset");
                dotWaitingIndicatorProperties.ImageToTextDistance = value;
            }
        }
        /// <summary>
        /// Element count is one of the names that rebuild the animator when reported by a settings
        /// Changed event.
        /// </summary>
        [DevExpressXtraEditorsLocalizedDescription("ProgressPanelAnimationElementCount"),
        DefaultValue(5), DXCategory(CategoryName.Behavior)]
        public int AnimationElementCount
        {
            get { return dotWaitingIndicatorProperties.AnimationElementCount; }
            set { dotWaitingIndicatorProperties.AnimationElementCount = value; }
        }
        [DevExpressXtraEditorsLocalizedDescription("ProgressPanelAnimationToTextDistance"),
        DefaultValue(8), DXCategory(CategoryName.DisplayOptions)]
        public int AnimationToTextDistance
        {
            get { return dotWaitingIndicatorProperties.ImageToTextDistance; }
            set { dotWaitingIndicatorProperties.ImageToTextDistance = value; }
        }
        /// <summary>
        /// Throws for negative offsets, returns early when unchanged, and invalidates otherwise; it
        /// does not refit the size.
        /// </summary>
        [DevExpressXtraEditorsLocalizedDescription("ProgressPanelImageHorzOffset"),
DefaultValue(0), DXCategory(CategoryName.DisplayOptions)]
        public int ImageHorzOffset
        {
            get { return dotWaitingIndicatorProperties.ImageOffset; }
            set
            {
                if (value < 0)
                    throw new ArgumentException("ImageOffset");
                if (dotWaitingIndicatorProperties.ImageOffset == value) return;
                dotWaitingIndicatorProperties.ImageOffset = value;
                Invalidate();
            }
        }
        /// <summary>
        /// Throws for negative distances; the setter stores the value without repainting or
        /// refitting itself.
        /// </summary>
        [DevExpressXtraEditorsLocalizedDescription("ProgressPanelCaptionToDescriptionDistance"),
DefaultValue(0), DXCategory(CategoryName.DisplayOptions)]
        public int CaptionToDescriptionDistance
        {
            get { return dotWaitingIndicatorProperties.CaptionToDescriptionDistance; }
            set
            {
                if (value < 0)
                    throw new ArgumentException("CaptionToDescriptionDistance");
                dotWaitingIndicatorProperties.CaptionToDescriptionDistance = value;
            }
        }
        #endregion

        /// <summary>
        /// The getter is true whenever AutoSize is on, whatever the stored flag. The setter
        /// compares against that combined value: with AutoSize on, assigning true returns early
        /// without storing it, so the flag is still false once AutoSize is turned off; assigning
        /// false stores false and refits, yet the getter keeps reporting true until AutoSize is
        /// off.
        /// </summary>
        [DevExpressXtraEditorsLocalizedDescription("ProgressPanelAutoHeight"),
        DefaultValue(false), DXCategory(CategoryName.Layout)]
        public bool AutoHeight
        {
            get { return autoHeight || AutoSize; }
            set
            {
                if (AutoHeight == value)
                    return;
                autoHeight = value;
                CheckBestFit();
            }
        }

        /// <summary>
        /// Same combined rule as AutoHeight, applied to the width axis.
        /// </summary>
        [DevExpressXtraEditorsLocalizedDescription("ProgressPanelAutoWidth"),
        DefaultValue(false), DXCategory(CategoryName.Layout)]
        public bool AutoWidth
        {
            get { return autoWidth || AutoSize; }
            set
            {
                if (AutoWidth == value)
                    return;
                autoWidth = value;
                CheckBestFit();
            }
        }
        /// <summary>
        /// Exposes the refit to code in the same assembly and to derived classes.
        /// </summary>
        protected internal void DoBestFit()
        {
            CheckBestFit();
        }
        /// <summary>
        /// Assigning Size goes through SetBoundsCore, which again replaces any auto axis with the
        /// measured value; the base control is then notified through OnPropertiesChanged.
        /// </summary>
        protected virtual void CheckBestFit()
        {
            Size = new Size(GetWidth(), GetHeight());
            this.OnPropertiesChanged();
        }
        /// <summary>
        /// On an auto axis the measured best width is returned; otherwise the width last recorded
        /// by OnSizeChanged, so a manually set width survives refits. ViewInfo is used without a
        /// null check, so this requires a ProgressPanelViewInfo.
        /// </summary>
        protected virtual int GetWidth()
        {
            if (AutoWidth)
            {
                Size bestSize = GetBestSize();
                return bestSize.Width;
            }
            return ViewInfo.OriginalSize.Width;
        }
        /// <summary>
        /// Height counterpart of GetWidth with the same fallback to the recorded OriginalSize.
        /// </summary>
        protected virtual int GetHeight()
        {
            if (AutoHeight)
            {
                Size bestSize = GetBestSize();
                return bestSize.Height;
            }
            return ViewInfo.OriginalSize.Height;
        }
        /// <summary>
        /// With a custom indicator, its best size is padded by the control padding plus 4 pixels on
        /// each axis; for example a 100x40 best size with Padding 5 on every side gives 100+10+4 =
        /// 114 by 40+10+4 = 54. Without one, the ViewInfo computes the preferred size.
        /// </summary>
        protected virtual Size GetBestSize()
        {
            if (AnimationHelper.CustomIndicatorInfo != null)
            {
                Size size = AnimationHelper.CustomIndicatorInfo.GetBestSize();
                size.Width += Padding.Horizontal + 4;
                size.Height += Padding.Vertical + 4;
                return size;
            }
            return ViewInfo.CalcPreferredSize();
        }

        /// <summary>
        /// With AutoSize on, the proposed size is ignored and the measured best size is returned,
        /// so layout fits the panel to its content on both axes.
        /// </summary>
        public override Size GetPreferredSize(Size proposedSize)
        {
            if (this.AutoSize)
                return GetBestSize();
            return base.GetPreferredSize(proposedSize);
        }
        /// <summary>
        /// Narrows the base ViewInfo; the cast yields null if CreateViewInfo returns any other
        /// type.
        /// </summary>
        new ProgressPanelViewInfo ViewInfo { get { return base.ViewInfo as ProgressPanelViewInfo; } }

        /// <summary>
        /// Size of the current animation image held by AnimationHelper, or Size.Empty when there is
        /// none; hidden from the property grid.
        /// </summary>
        [Browsable(false), DevExpressXtraEditorsLocalizedDescription("ProgressPanelImageSize")]
        public Size ImageSize
        {
            get
            {
                if (this.AnimationHelper.Image != null)
                    return this.AnimationHelper.Image.Size;
                return Size.Empty;
            }
        }

        [DevExpressXtraEditorsLocalizedDescription("ProgressPanelAppearanceCaption"),
        DXCategory(CategoryName.Appearance), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public AppearanceObject AppearanceCaption
        {
            get { return appearanceCaptionCore; }
            set { appearanceCaptionCore = value; }
        }
        [DevExpressXtraEditorsLocalizedDescription("ProgressPanelAppearanceDescription"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content), DXCategory(CategoryName.Appearance)]
        public AppearanceObject AppearanceDescription
        {
            get { return appearanceDescriptionCore; }
            set { appearanceDescriptionCore = value; }
        }
        /// <summary>
        /// A Default own style defers to an attached StyleController whose style is not Default;
        /// any explicit value set here takes precedence. For example, own Default with controller
        /// Simple gives Simple, while own NoBorder gives NoBorder.
        /// </summary>
        [DefaultValue(BorderStyles.Default), DevExpressXtraEditorsLocalizedDescription("ProgressPanelBorderStyle")]
        public override BorderStyles BorderStyle
        {
            get
            {
                if (BaseBorderStyle == BorderStyles.Default && StyleController != null && StyleController.BorderStyle != BorderStyles.Default)
                    return StyleController.BorderStyle;
                return BaseBorderStyle;
            }
            set
            {
                base.BorderStyle = value;
            }
        }
        /// <summary>
        /// Content alignment is stored on the dot settings; the default is MiddleLeft.
        /// </summary>
        [DevExpressXtraEditorsLocalizedDescription("ProgressPanelContentAlignment")
                , DefaultValue(ContentAlignment.MiddleLeft), DXCategory(CategoryName.Behavior)]
        public ContentAlignment ContentAlignment
        {
            get
            {
                return dotWaitingIndicatorProperties.ContentAlignment;
            }
            set
            {
                dotWaitingIndicatorProperties.ContentAlignment = value;
            }
        }
        /// <summary>
        /// Records each new size as OriginalSize, which GetWidth and GetHeight return for axes that
        /// are not auto sized.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            ViewInfo.UpdateOriginalSize(Size);
        }
        /// <summary>
        /// Auto axes are replaced only when both width and height are specified, since
        /// BoundsSpecified.Size combines both flags. For example, a call specifying only Width
        /// gives (Width &amp; Size) == Width, not Size, so the given width passes through unchanged
        /// even with AutoWidth on.
        /// </summary>
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            if ((specified & BoundsSpecified.Size) == BoundsSpecified.Size)
            {
                if (AutoWidth)
                    width = GetWidth();
                if (AutoHeight)
                    height = GetHeight();
            }
            base.SetBoundsCore(x, y, width, height, specified);
        }
        /// <summary>
        /// Under AutoSize this starts a layout pass, in which the auto-sized panel is sized from
        /// GetPreferredSize.
        /// </summary>
        protected virtual void AdjustSize()
        {
            if (this.AutoSize)
                PerformLayout();
        }
        #region ITransparentBackgroundManager Members
        /// <summary>
        /// A style change refreshes the ViewInfo style, resets the animation before rebuilding the
        /// animator for the new look, lets an auto-sized panel resize, and repaints.
        /// </summary>
        void LookAndFeel_StyleChanged(object sender, EventArgs e)
        {
            if (ViewInfo != null)
                ViewInfo.UpdateStyle();
            AnimationHelper.Reset();
            AnimationHelper.SetAnimator();
            AdjustSize();
            Invalidate();
        }

        /// <summary>
        /// Both overloads ignore the child and return the same transparent fore color computed from
        /// the panel's look and feel.
        /// </summary>
        Color ITransparentBackgroundManager.GetForeColor(object childObject)
        {
            return GetForeColorCore();
        }
        Color ITransparentBackgroundManager.GetForeColor(Control childControl)
        {
            return GetForeColorCore();
        }

        Color GetForeColorCore()
        {
            return LookAndFeelHelper.GetTransparentForeColor(LookAndFeel, this);
        }
        #endregion
        /// <summary>
        /// The StyleChanged handler is detached on every call, whatever the value of disposing.
        /// When disposing, the helper is disposed and cleared, handlers are detached, the caption
        /// and description appearances are destroyed, and the default fonts are disposed and
        /// cleared.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            this.LookAndFeel.StyleChanged -= new EventHandler(LookAndFeel_StyleChanged);
            if (disposing)
            {
                if (AnimationHelper != null)
                    AnimationHelper.Dispose();
                AnimationHelper = null;

                if (this.lineWaitingIndicatorProperties != null)
                    this.lineWaitingIndicatorProperties.Changed -= OnWaitingIndicatorPropertiesChanged;
                if (this.ringWaitingIndicatorProperties != null)
                    this.ringWaitingIndicatorProperties.Changed -= OnWaitingIndicatorPropertiesChanged;
                if (Appearance != null)
                    Appearance.Changed -= new EventHandler(OnAppearanceChanged);
                if (AppearanceCaption != null)
                {
                    AppearanceCaption.Changed -= new EventHandler(OnAppearanceCaptionChanged);
                    DestroyAppearance(AppearanceCaption);
                }
                AppearanceCaption = null;
                if (AppearanceDescription != null)
                {
                    AppearanceDescription.Changed -= new EventHandler(OnAppearanceDescriptionChanged);
                    DestroyAppearance(AppearanceDescription);
                }
                AppearanceDescription = null;
                if (this.captionDefaultFontCore != null)
                    this.captionDefaultFontCore.Dispose();
                this.captionDefaultFontCore = null;
                if (this.descriptionDefaultFontCore != null)
                    this.descriptionDefaultFontCore.Dispose();
                this.descriptionDefaultFontCore = null;
            }
            base.Dispose(disposing);
        }

        int animationDelay;
        protected internal int AnimationDelay
        {
            get { return animationDelay; }
            set { animationDelay = value; }
        }
    }
}
