// Stand-in for the DevExpress editor registry, view infos and painters: a registered editor name gives its repository item type (ImageComboBoxEdit creates it); painters draw the glyph column of a button editor.
using System;
using System.Collections.Generic;
using System.Drawing;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;

namespace DevExpress.XtraEditors.Registrator
{
    [AttributeUsage(AttributeTargets.Class)]
    public class UserRepositoryItemAttribute : Attribute
    {
        public UserRepositoryItemAttribute(string registerMethodName)
        {
            RegisterMethodName = registerMethodName;
        }

        public string RegisterMethodName { get; }
    }

    public class EditorClassInfo
    {
        public EditorClassInfo(string name, Type editorType, Type propertiesType, Type viewInfoType, BaseEditPainter painter, bool designTimeVisible, Image image)
        {
            Name = name;
            EditorType = editorType;
            PropertiesType = propertiesType;
            ViewInfoType = viewInfoType;
            Painter = painter;
            DesignTimeVisible = designTimeVisible;
            Image = image;
        }

        public string Name { get; }
        public Type EditorType { get; }
        public Type PropertiesType { get; }
        public Type ViewInfoType { get; }
        public BaseEditPainter Painter { get; }
        public bool DesignTimeVisible { get; }
        public Image Image { get; }
    }

    public class EditorClassInfoCollection : List<EditorClassInfo>
    {
        /// <summary>A name registered again replaces the earlier entry.</summary>
        public new void Add(EditorClassInfo info)
        {
            RemoveAll(e => e.Name == info.Name);
            base.Add(info);
        }
    }

    public class EditorRegistrationInfo
    {
        public static EditorRegistrationInfo Default { get; } = new EditorRegistrationInfo();

        public EditorClassInfoCollection Editors { get; } = new EditorClassInfoCollection();
    }
}

namespace DevExpress.XtraEditors.Controls
{
    /// <summary>The image an editor button shows.</summary>
    public class EditorButtonImageOptions
    {
        public Image Image { get; set; }
    }
}

namespace DevExpress.XtraEditors.ViewInfo
{
    public class BaseEditViewInfo
    {
        protected string fDisplayText;
        private object m_editValue;

        public BaseEditViewInfo(RepositoryItem item)
        {
            Item = item;
        }

        public RepositoryItem Item { get; }

        public string DisplayText => fDisplayText;

        public object EditValue
        {
            get { return m_editValue; }
            set { m_editValue = value; OnEditValueChanged(); }
        }

        public Rectangle ClientRect { get; set; }

        public AppearanceObject PaintAppearance { get; } = new AppearanceObject();

        protected virtual void OnEditValueChanged()
        {
            fDisplayText = Item.GetDisplayText(m_editValue);
        }
    }

    public class ButtonEditViewInfo : BaseEditViewInfo
    {
        public ButtonEditViewInfo(RepositoryItem item) : base(item) { }

        public bool FillBackground { get; set; }

        public Rectangle GlyphBounds { get; set; }

        public Image Image { get; set; }

        public bool IsExistImage => Image != null;
    }

    public class ImageComboBoxEditViewInfo : ButtonEditViewInfo
    {
        public ImageComboBoxEditViewInfo(RepositoryItem item) : base(item) { }

        public new RepositoryItemImageComboBox Item => (RepositoryItemImageComboBox)base.Item;
    }
}

namespace DevExpress.Utils.Drawing
{
    public class ControlGraphicsInfoArgs
    {
        public ControlGraphicsInfoArgs(object viewInfo, GraphicsCache cache)
        {
            ViewInfo = viewInfo;
            Cache = cache;
        }

        public ControlGraphicsInfoArgs(object viewInfo, GraphicsCache cache, Rectangle bounds) : this(viewInfo, cache)
        {
            Bounds = bounds;
        }

        public object ViewInfo { get; }

        public GraphicsCache Cache { get; }

        public Rectangle Bounds { get; }

        public Graphics Graphics => Cache.Graphics;
    }
}

namespace DevExpress.XtraEditors.Drawing
{
    public class BaseEditPainter
    {
        public virtual void Draw(ControlGraphicsInfoArgs info)
        {
        }
    }

    public class ButtonEditPainter : BaseEditPainter
    {
        public override void Draw(ControlGraphicsInfoArgs info)
        {
            DrawGlyph(info);
        }

        protected virtual void DrawGlyph(ControlGraphicsInfoArgs info)
        {
            var edit = info.ViewInfo as ButtonEditViewInfo;
            if (edit != null && edit.IsExistImage && CheckRectangle(edit.ClientRect, edit.GlyphBounds))
                DrawGlyphCore(info, edit);
        }

        protected void DrawGlyphCore(ControlGraphicsInfoArgs info, ButtonEditViewInfo edit)
        {
            info.Graphics.DrawImage(edit.Image, edit.GlyphBounds);
        }

        protected bool CheckRectangle(Rectangle clientRect, Rectangle bounds)
        {
            return clientRect.IntersectsWith(bounds);
        }
    }

    public class ImageComboBoxEditPainter : ButtonEditPainter
    {
    }
}
