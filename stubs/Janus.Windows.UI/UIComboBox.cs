// Stand-in for the Janus UI combo box (not served on NuGet): a WinForms ComboBox whose items carry a text and a value.
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;

namespace Janus.Windows.EditControls
{
	public class UIComboBoxItem
	{
		public UIComboBoxItem()
		{
		}

		public UIComboBoxItem(string text)
		{
			Text = text;
		}

		public UIComboBoxItem(string text, object value)
		{
			Text = text;
			Value = value;
		}

		public UIComboBoxItem(string text, int imageIndex)
		{
			Text = text;
			ImageIndex = imageIndex;
		}

		public int ImageIndex { get; set; } = -1;

		private string m_text;

		/// <summary>The given text; an item added from an object shows its combo's display member</summary>
		public string Text
		{
			get { return m_text ?? (DataRow != null ? Owner?.GetItemText(DataRow) : null); }
			set { m_text = value; }
		}

		internal UIComboBox Owner { get; set; }

		public object Value { get; set; }

		public object DataRow { get; set; }

		public Image Image { get; set; }

		public bool IsSeparator { get; set; }

		public FormatStyle FormatStyle { get; } = new FormatStyle();

		public override string ToString()
		{
			return Text ?? DataRow?.ToString() ?? string.Empty;
		}
	}

	public class UIComboBoxItemCollection : Collection<UIComboBoxItem>
	{
		private readonly ComboBox.ObjectCollection m_shown;
		private readonly UIComboBox m_owner;

		internal UIComboBoxItemCollection(ComboBox.ObjectCollection shown, UIComboBox owner)
		{
			m_shown = shown;
			m_owner = owner;
		}

		public void Add(string text, object value)
		{
			Add(new UIComboBoxItem(text, value));
		}

		public new void Add(UIComboBoxItem item)
		{
			base.Add(item);
		}

		public void Add(object dataRow)
		{
			Add(new UIComboBoxItem { DataRow = dataRow, Value = dataRow });
		}

		public void AddRange(UIComboBoxItem[] items)
		{
			foreach (UIComboBoxItem item in items)
			{
				Add(item);
			}
		}

		protected override void InsertItem(int index, UIComboBoxItem item)
		{
			item.Owner = m_owner;
			base.InsertItem(index, item);
			m_shown.Insert(index, item);
		}

		protected override void SetItem(int index, UIComboBoxItem item)
		{
			item.Owner = m_owner;
			base.SetItem(index, item);
			m_shown[index] = item;
		}

		protected override void RemoveItem(int index)
		{
			base.RemoveItem(index);
			m_shown.RemoveAt(index);
		}

		protected override void ClearItems()
		{
			base.ClearItems();
			m_shown.Clear();
		}
	}

	public class FormatStyle
	{
		public Color BackColor { get; set; }

		public Color BackColorGradient { get; set; }

		public Color ForeColor { get; set; }

		public Janus.Windows.UI.TriState FontItalic { get; set; }
	}

	public class StateStyles
	{
		public FormatStyle FormatStyle { get; } = new FormatStyle();

		public FormatStyle DisabledFormatStyle { get; } = new FormatStyle();

		public FormatStyle PressedFormatStyle { get; } = new FormatStyle();

		public FormatStyle SelectedFormatStyle { get; } = new FormatStyle();
	}

	public class ControlAppearance
	{
		public ButtonAppearance ButtonAppearance { get; set; }

		public Color ControlColor { get; set; }

		public Color ControlTextColor { get; set; }

		public Color HoverBaseColor { get; set; }

		public Color HoverBlendColor { get; set; }

		public Color ScrollBarColor { get; set; }

		public Color WindowColor { get; set; }

		public Color WindowTextColor { get; set; }
	}

	public class UIComboBox : ComboBox
	{
		private ComboStyle m_comboStyle = ComboStyle.Combo;

		public UIComboBox()
		{
			Items = new UIComboBoxItemCollection(base.Items, this);
		}

		public new UIComboBoxItemCollection Items { get; }

		public new UIComboBoxItem SelectedItem
		{
			get { return base.SelectedItem as UIComboBoxItem; }
			set { base.SelectedItem = value; }
		}

		/// <summary>
		/// The value of the selected item; setting it selects the first item with that value
		/// </summary>
		public new object SelectedValue
		{
			get { return SelectedItem?.Value; }
			set
			{
				for (int i = 0; i < Items.Count; i++)
				{
					if (Equals(Items[i].Value, value))
					{
						SelectedIndex = i;
						return;
					}
				}
				SelectedIndex = -1;
			}
		}

		public ComboStyle ComboStyle
		{
			get { return m_comboStyle; }
			set
			{
				m_comboStyle = value;
				DropDownStyle = value == ComboStyle.DropDownList ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown;
			}
		}

		public Janus.Windows.UI.BorderStyle BorderStyle { get; set; }

		public ControlAppearance ControlAppearance { get; } = new ControlAppearance();

		public Font DropListFont { get; set; }

		public Color FlatBorderColor { get; set; }

		public FormatStyle SelectedItemFormatStyle { get; } = new FormatStyle();

		public StateStyles StateStyles { get; } = new StateStyles();

		public bool UseCompatibleTextRendering { get; set; }

		public bool UseThemes { get; set; }

		/// <summary>
		/// The edit part of the combo: here the combo itself, which selects its own text
		/// </summary>
		public ComboBox TextBox
		{
			get { return this; }
		}

		public Janus.Windows.UI.VisualStyle VisualStyle { get; set; }

		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			base.OnSelectedIndexChanged(e);
			OnSelectedValueChanged(e);
		}

		// raised before the list drops down; a handler may cancel it
		public event System.ComponentModel.CancelEventHandler DroppingDown;

		protected override void OnDropDown(EventArgs e)
		{
			var args = new System.ComponentModel.CancelEventArgs();
			DroppingDown?.Invoke(this, args);
			if (args.Cancel)
			{
				DroppedDown = false;
				return;
			}
			base.OnDropDown(e);
		}
	}
}
