using DevExpress.Utils.Controls;
using System;
using System.ComponentModel;
using DevExpress.Utils.Serializing;
using DevExpress.XtraGrid.Views.Grid;

namespace SelsaRen.Common.ExtendedPropertyEditor.Custom_Items {
    /// <summary>
    /// Serialization type for GridEditor's layout synchronization.
    /// </summary>
    [Serializable]
    public enum DetailsLayoutSynchronizationType {
        None,
        Layout,
        LayoutAndColumnOrder
    }

    /// <summary>
    /// Specifies GridEditor's options of a related grid-based or detail View.
    /// </summary>
    public class MyGridOptionsView : GridOptionsView {
        #region fields&&constructors

        private DetailsLayoutSynchronizationType m_autoSynchronizeDetailsLayout;

        /// <summary>
        /// Initializes a new instance of the MyGridOptionsView class with default settings.
        /// </summary>
        public MyGridOptionsView() {
            m_autoSynchronizeDetailsLayout = DetailsLayoutSynchronizationType.None;
        }

        #endregion

        /// <summary>
        /// Gets or sets how related DetailView's layout automatically follows its master's.
        /// </summary>
        [DefaultValue(DetailsLayoutSynchronizationType.None),
        XtraSerializableProperty()]
        public virtual DetailsLayoutSynchronizationType AutoSynchronizeDetailsLayout {
            get { return m_autoSynchronizeDetailsLayout; }
            set {
                // Returning early on an equal value keeps OnChanged from firing when nothing
                // changed.
                if(AutoSynchronizeDetailsLayout == value)
                    return;
                // The old value must be read before the field is overwritten so the event can
                // report both values.
                var oldValue = AutoSynchronizeDetailsLayout;
                m_autoSynchronizeDetailsLayout = value;
                OnChanged(new BaseOptionChangedEventArgs("AutoSynchronizeDetailsLayout", oldValue,
                    AutoSynchronizeDetailsLayout));
            }
        }

        /// <summary>
        /// Copies specified options' settings to the current instance.
        /// </summary>
        /// <param name="options">The options to copy the settings from.</param>
        public override void Assign(BaseOptions options) {
            // The base copies the standard grid options. The custom setting is copied only when
            // the source is also a MyGridOptionsView.
            base.Assign(options);
            var source = options as MyGridOptionsView;
            // A plain GridOptionsView source leaves the current synchronization setting unchanged.
            if(source == null)
                return;
            // This writes the field directly, so Assign raises no change event for this property.
            m_autoSynchronizeDetailsLayout = source.AutoSynchronizeDetailsLayout;
        }
    }
}
