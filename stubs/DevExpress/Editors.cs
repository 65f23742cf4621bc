// Stand-in for DevExpress WinForms (which no registry serves): XtraEditors data editors - TextEdit, ButtonEdit,
// ComboBoxEdit, CheckEdit (check box or grouped radio), RadioGroup - with their repository items (Properties).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.Controls
{
	public enum BorderStyles { Default, NoBorder, Simple, Flat, HotFlat, UltraFlat, Style3D, Office2003 }
	public enum TextEditStyles { Standard, DisableTextEditor, HideTextEditor }
	public enum CheckBoxStyle { Default, CheckBox, Radio, Custom, SvgCheckBox1, SvgRadio1, SvgToggle1 }
	public enum EditValueChangedFiringMode { Default, Buffered }
	public enum ButtonPredefines
	{
		Ellipsis, Close, Right, Left, Up, Down, OK, Plus, Minus, Undo, Redo, Delete, Search, Clear,
		Separator, SpinUp, SpinDown, SpinRight, SpinLeft, Combo, DropDown, Glyph
	}

	public class EditorButtonImageOptions
	{
		public Utils.Svg.SvgImage SvgImage { get; set; }
		public Size SvgImageSize { get; set; }
		internal Image Get() => SvgImage?.Render(SvgImageSize.IsEmpty ? new Size(16, 16) : SvgImageSize);
	}

	/// <summary>A button of a ButtonEdit; the appearance, shortcut and tooltip arguments are accepted and ignored.</summary>
	public class EditorButton
	{
		public EditorButton() : this(ButtonPredefines.Ellipsis) { }
		public EditorButton(ButtonPredefines kind) { Kind = kind; }
		public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft,
			EditorButtonImageOptions imageOptions, KeyShortcut shortcut, SerializableAppearanceObject appearance,
			SerializableAppearanceObject appearanceHovered, SerializableAppearanceObject appearancePressed,
			SerializableAppearanceObject appearanceDisabled, string toolTip, object tag, object superTip, ToolTipAnchor toolTipAnchor) : this(kind)
		{
			Caption = caption; Width = width; Enabled = enabled; Visible = visible;
			ImageOptions = imageOptions ?? new EditorButtonImageOptions();
		}

		public ButtonPredefines Kind { get; set; }
		public string Caption { get; set; } = "";
		public int Width { get; set; } = -1;
		public bool Enabled { get; set; } = true;
		public bool Visible { get; set; } = true;
		public EditorButtonImageOptions ImageOptions { get; set; } = new EditorButtonImageOptions();
	}

	public class ButtonPressedEventArgs : EventArgs
	{
		public ButtonPressedEventArgs(EditorButton button) { Button = button; }
		public EditorButton Button { get; }
	}
	public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);

	public class ComboBoxItemCollection : DXCollection<object>
	{
		public ComboBoxItemCollection() : base(false) { }
	}

	public class RadioGroupItem
	{
		string description;
		internal RadioGroupItemCollection Owner;
		public RadioGroupItem(object value, string description) { Value = value; this.description = description; }
		public object Value { get; set; }
		public string Description { get => description; set { description = value; Owner?.Refresh(); } }
	}

	public class RadioGroupItemCollection : DXCollection<RadioGroupItem>
	{
		protected override void InsertItem(int index, RadioGroupItem item) { item.Owner = this; base.InsertItem(index, item); }
		internal void Refresh() => OnChanged();
	}

	public class CheckBoxOptions
	{
		public CheckBoxStyle Style { get; set; }
	}
}

namespace DevExpress.XtraEditors.Repository
{
	/// <summary>Editor settings; changes reach the owning editor at once, or at EndInit when inside BeginInit/EndInit.</summary>
	public class RepositoryItem : Component, ISupportInitialize
	{
		int initCount; bool readOnly; BorderStyles borderStyle;
		internal BaseEdit Owner;
		public string Name { get; set; }
		public DefaultBoolean AllowNullInput { get; set; } = DefaultBoolean.Default;
		public bool ReadOnly { get => readOnly; set { readOnly = value; Changed(); } }
		public BorderStyles BorderStyle { get => borderStyle; set { borderStyle = value; Changed(); } }
		protected internal void Changed() { if (initCount == 0) Owner?.OnPropertiesChanged(); }
		public void BeginInit() => initCount++;
		public void EndInit() { if (initCount > 0) initCount--; Changed(); }
	}

	public class RepositoryItemTextEdit : RepositoryItem
	{
		bool usePwd;
		public bool UseSystemPasswordChar { get => usePwd; set { usePwd = value; Changed(); } }
	}

	public class RepositoryItemButtonEdit : RepositoryItemTextEdit
	{
		TextEditStyles style;
		public RepositoryItemButtonEdit() { Buttons.Changed += (s, e) => Changed(); }
		public DXCollection<EditorButton> Buttons { get; } = new DXCollection<EditorButton>();
		public TextEditStyles TextEditStyle { get => style; set { style = value; Changed(); } }
	}

	public class RepositoryItemComboBox : RepositoryItemButtonEdit
	{
		public RepositoryItemComboBox() { Items.Changed += (s, e) => Changed(); }
		public ComboBoxItemCollection Items { get; } = new ComboBoxItemCollection();
	}

	public class RepositoryItemSpinEdit : RepositoryItemButtonEdit
	{
		public EditValueChangedFiringMode EditValueChangedFiringMode { get; set; }
		public decimal MaxValue { get; set; }
		public decimal MinValue { get; set; }
	}

	public class RepositoryItemCheckEdit : RepositoryItem
	{
		string caption = "";
		public string Caption { get => caption; set { caption = value ?? ""; Changed(); } }
		public CheckBoxOptions CheckBoxOptions { get; } = new CheckBoxOptions();
		public int RadioGroupIndex { get; set; } = -1;
	}

	public class RepositoryItemRadioGroup : RepositoryItem
	{
		public RepositoryItemRadioGroup() { Items.Changed += (s, e) => Changed(); }
		public RadioGroupItemCollection Items { get; } = new RadioGroupItemCollection();
	}

	public class RepositoryItemZoomTrackBar : RepositoryItem
	{
		public VertAlignment Alignment { get; set; }
		public int Maximum { get; set; } = 10;
		public int Middle { get; set; } = 5;
		public int Minimum { get; set; }
	}
}

namespace DevExpress.XtraScheduler.UI
{
	public class RepositoryItemDuration : RepositoryItemComboBox
	{
		public string DisabledStateText { get; set; }
		public bool ShowEmptyItem { get; set; }
		public bool ValidateOnEnterKey { get; set; }
	}
}

namespace DevExpress.XtraEditors
{
	/// <summary>Base of the data editors: an EditValue, its change event and a Properties object.</summary>
	public abstract class BaseEdit : Control
	{
		readonly RepositoryItem props;

		protected BaseEdit()
		{
			props = CreateProperties();
			props.Owner = this;
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
			BackColor = SystemColors.Window;
		}

		protected abstract RepositoryItem CreateProperties();
		public RepositoryItem Properties => props;
		public object MenuManager { get; set; }
		public event EventHandler EditValueChanged;
		public abstract object EditValue { get; set; }
		protected void RaiseEditValueChanged() => EditValueChanged?.Invoke(this, EventArgs.Empty);
		protected internal virtual void OnPropertiesChanged() { PerformLayout(); Invalidate(); }

		protected void PaintFrame(Graphics g)
		{
			g.Clear(Enabled && !props.ReadOnly ? BackColor : SystemColors.Control);
			if (props.BorderStyle != BorderStyles.NoBorder)
				using (var p = new Pen(Color.FromArgb(172, 172, 172))) g.DrawRectangle(p, 0, 0, Width - 1, Height - 1);
		}
	}

	public class TextEdit : BaseEdit
	{
		internal readonly TextBox Box = new TextBox { BorderStyle = BorderStyle.None, AutoSize = false };

		public TextEdit()
		{
			Box.TextChanged += (s, e) => { OnTextChanged(e); RaiseEditValueChanged(); };
			Box.KeyDown += (s, e) => OnKeyDown(e);
			Box.KeyPress += (s, e) => OnKeyPress(e);
			Controls.Add(Box);
			Size = new Size(100, 20);
		}

		protected override RepositoryItem CreateProperties() => new RepositoryItemTextEdit();
		public new RepositoryItemTextEdit Properties => (RepositoryItemTextEdit)base.Properties;
		public override string Text { get => Box.Text; set => Box.Text = value ?? ""; }
		public override object EditValue { get => Box.Text; set => Text = value?.ToString(); }
		internal virtual int ButtonsWidth => 0;

		protected internal override void OnPropertiesChanged()
		{
			var p = Properties;
			var style = (p as RepositoryItemButtonEdit)?.TextEditStyle ?? TextEditStyles.Standard;
			Box.ReadOnly = p.ReadOnly || style == TextEditStyles.DisableTextEditor;
			Box.Visible = style != TextEditStyles.HideTextEditor;
			Box.UseSystemPasswordChar = p.UseSystemPasswordChar;
			Box.PasswordChar = p.UseSystemPasswordChar ? '*' : '\0';
			Box.BackColor = Enabled && !Box.ReadOnly ? BackColor : SystemColors.Control;
			base.OnPropertiesChanged();
		}

		protected override void OnEnabledChanged(EventArgs e) { base.OnEnabledChanged(e); OnPropertiesChanged(); }

		protected override void OnLayout(LayoutEventArgs e)
		{
			base.OnLayout(e);
			int h = Math.Max(1, Math.Min(Height - 2, Font.Height + 3));
			Box.SetBounds(3, (Height - h) / 2, Math.Max(1, Width - 6 - ButtonsWidth), h);
		}

		protected override void OnGotFocus(EventArgs e) { base.OnGotFocus(e); if (Box.Visible) Box.Focus(); }
		protected override void OnPaint(PaintEventArgs e) => PaintFrame(e.Graphics);
	}

	/// <summary>TextEdit with Properties.Buttons drawn at the right; clicking one raises ButtonClick.</summary>
	public class ButtonEdit : TextEdit
	{
		EditorButton pressed;
		public event ButtonPressedEventHandler ButtonClick;
		protected override RepositoryItem CreateProperties() => new RepositoryItemButtonEdit();
		public new RepositoryItemButtonEdit Properties => (RepositoryItemButtonEdit)base.Properties;

		IEnumerable<(EditorButton, Rectangle)> ButtonRects()
		{
			int x = Width - 1;
			foreach (var b in Properties.Buttons.Where(b => b.Visible).Reverse())
			{
				int w = b.Width > 0 ? b.Width : Height - 2;
				x -= w;
				yield return (b, new Rectangle(x, 1, w, Height - 2));
			}
		}

		internal override int ButtonsWidth => Properties.Buttons.Where(b => b.Visible).Sum(b => b.Width > 0 ? b.Width : Height - 2);

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			var g = e.Graphics;
			foreach (var (b, r) in ButtonRects())
			{
				if (b == pressed) g.FillRectangle(SystemBrushes.ControlLight, r);
				var img = b.ImageOptions.Get();
				bool on = Enabled && b.Enabled;
				if (img != null)
				{
					var ir = new Rectangle(r.X + (r.Width - img.Width) / 2, r.Y + (r.Height - img.Height) / 2, img.Width, img.Height);
					if (on) g.DrawImage(img, ir); else ControlPaint.DrawImageDisabled(g, img, ir.X, ir.Y, BackColor);
				}
				else
					TextRenderer.DrawText(g, string.IsNullOrEmpty(b.Caption) ? "..." : b.Caption, Font, r, on ? ForeColor : SystemColors.GrayText,
						TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
			}
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (e.Button != MouseButtons.Left || !Enabled) return;
			pressed = ButtonRects().Where(r => r.Item2.Contains(e.Location) && r.Item1.Enabled).Select(r => r.Item1).FirstOrDefault();
			Invalidate();
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			var b = pressed; pressed = null;
			if (b == null) return;
			Invalidate();
			if (ButtonRects().Any(r => r.Item1 == b && r.Item2.Contains(e.Location))) ButtonClick?.Invoke(this, new ButtonPressedEventArgs(b));
		}
	}

	/// <summary>Combo box over Properties.Items; EditValue is the selected item (may be set before the items exist).</summary>
	public class ComboBoxEdit : BaseEdit
	{
		readonly ComboBox combo = new ComboBox();
		object value; bool syncing;

		public ComboBoxEdit()
		{
			combo.SelectedIndexChanged += (s, e) =>
			{
				if (syncing || combo.SelectedIndex < 0) return;
				SetValue(Properties.Items[combo.SelectedIndex], false);
			};
			combo.TextChanged += (s, e) =>
			{
				if (!syncing && combo.DropDownStyle == ComboBoxStyle.DropDown && combo.Text != Text) SetValue(combo.Text, false);
			};
			Controls.Add(combo);
			Size = new Size(100, 20);
			OnPropertiesChanged();
		}

		protected override RepositoryItem CreateProperties() => new RepositoryItemComboBox();
		public new RepositoryItemComboBox Properties => (RepositoryItemComboBox)base.Properties;

		public override object EditValue { get => value; set => SetValue(value, true); }
		public override string Text { get => value?.ToString() ?? ""; set { if (value != Text) EditValue = value; } }
		public int SelectedIndex
		{
			get => value == null ? -1 : Properties.Items.IndexOf(value);
			set => EditValue = value >= 0 && value < Properties.Items.Count ? Properties.Items[value] : null;
		}
		public object SelectedItem { get => SelectedIndex >= 0 ? value : null; set => EditValue = value; }

		void SetValue(object v, bool sync)
		{
			if (Equals(value, v)) return;
			value = v;
			if (sync) Sync();
			OnTextChanged(EventArgs.Empty);
			RaiseEditValueChanged();
		}

		void Sync()
		{
			syncing = true;
			try
			{
				combo.SelectedIndex = SelectedIndex;
				if (combo.DropDownStyle == ComboBoxStyle.DropDown && combo.Text != Text) combo.Text = Text;
			}
			finally { syncing = false; }
		}

		protected internal override void OnPropertiesChanged()
		{
			syncing = true;
			try
			{
				var p = Properties;
				combo.DropDownStyle = p.TextEditStyle == TextEditStyles.Standard && !p.ReadOnly ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList;
				combo.Items.Clear();
				combo.Items.AddRange(p.Items.ToArray());
			}
			finally { syncing = false; }
			Sync();
			base.OnPropertiesChanged();
		}

		protected override void OnLayout(LayoutEventArgs e)
		{
			base.OnLayout(e);
			combo.SetBounds(0, 0, Width, Height);
		}

		protected override void OnGotFocus(EventArgs e) { base.OnGotFocus(e); combo.Focus(); }
	}

	/// <summary>Painted check box whose Text is Properties.Caption; radio style unchecks same-index radios in the parent.</summary>
	public class CheckEdit : BaseEdit
	{
		bool isChecked, pressed;
		public event EventHandler CheckedChanged;

		public CheckEdit()
		{
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			BackColor = Color.Transparent;
			Size = new Size(75, 19);
		}

		protected override RepositoryItem CreateProperties() => new RepositoryItemCheckEdit();
		public new RepositoryItemCheckEdit Properties => (RepositoryItemCheckEdit)base.Properties;
		bool IsRadio => Properties.CheckBoxOptions.Style == CheckBoxStyle.Radio || Properties.CheckBoxOptions.Style == CheckBoxStyle.SvgRadio1;

		public override string Text
		{
			get => (base.Properties as RepositoryItemCheckEdit)?.Caption ?? "";
			set { if (base.Properties is RepositoryItemCheckEdit p) p.Caption = value; }
		}

		public override object EditValue { get => isChecked; set => Checked = value is bool b && b; }

		public bool Checked
		{
			get => isChecked;
			set
			{
				if (isChecked == value) return;
				isChecked = value;
				if (value && IsRadio && Parent != null)
					foreach (var other in Parent.Controls.OfType<CheckEdit>())
						if (other != this && other.IsRadio && other.Properties.RadioGroupIndex == Properties.RadioGroupIndex) other.Checked = false;
				Invalidate();
				CheckedChanged?.Invoke(this, EventArgs.Empty);
				RaiseEditValueChanged();
			}
		}

		void Toggle()
		{
			if (!Enabled || Properties.ReadOnly) return;
			Checked = IsRadio || !Checked;
		}

		protected override void OnMouseDown(MouseEventArgs e) { base.OnMouseDown(e); if (e.Button == MouseButtons.Left) { pressed = true; Focus(); } }
		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if (pressed && e.Button == MouseButtons.Left && ClientRectangle.Contains(e.Location)) Toggle();
			pressed = false;
		}
		protected override void OnKeyDown(KeyEventArgs e) { base.OnKeyDown(e); if (e.KeyCode == Keys.Space) Toggle(); }
		protected internal override void OnPropertiesChanged() { base.OnPropertiesChanged(); OnTextChanged(EventArgs.Empty); }

		protected override void OnPaint(PaintEventArgs e)
		{
			var g = e.Graphics;
			var box = new Rectangle(2, (Height - 13) / 2, 13, 13);
			var state = (isChecked ? ButtonState.Checked : ButtonState.Normal) | (Enabled ? 0 : ButtonState.Inactive);
			if (IsRadio) ControlPaint.DrawRadioButton(g, box, state); else ControlPaint.DrawCheckBox(g, box, state);
			var tr = new Rectangle(20, 0, Width - 20, Height);
			TextRenderer.DrawText(g, Text, Font, tr, Enabled ? ForeColor : SystemColors.GrayText,
				TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix | TextFormatFlags.SingleLine);
		}
	}

	/// <summary>One radio button per Properties.Items entry, stacked vertically; the first is selected by default.</summary>
	public class RadioGroup : BaseEdit
	{
		readonly List<RadioButton> buttons = new List<RadioButton>();
		int selected = -1; bool syncing;

		public RadioGroup()
		{
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			BackColor = Color.Transparent;
			Size = new Size(100, 96);
		}

		protected override RepositoryItem CreateProperties() => new RepositoryItemRadioGroup();
		public new RepositoryItemRadioGroup Properties => (RepositoryItemRadioGroup)base.Properties;

		public int SelectedIndex
		{
			get => selected;
			set
			{
				if (value < -1 || value >= Properties.Items.Count || value == selected) return;
				selected = value;
				syncing = true;
				for (int i = 0; i < buttons.Count; i++) buttons[i].Checked = i == selected;
				syncing = false;
				RaiseEditValueChanged();
			}
		}

		public override object EditValue
		{
			get => selected >= 0 ? Properties.Items[selected].Value : null;
			set
			{
				var items = Properties.Items;
				SelectedIndex = items.IndexOf(items.FirstOrDefault(i => Equals(i.Value, value)));
			}
		}

		protected internal override void OnPropertiesChanged()
		{
			var items = Properties.Items;
			if (buttons.Count != items.Count)
			{
				foreach (var b in buttons) { Controls.Remove(b); b.Dispose(); }
				buttons.Clear();
				for (int i = 0; i < items.Count; i++)
				{
					int idx = i;
					var rb = new RadioButton { AutoCheck = false, UseMnemonic = false };
					rb.Click += (s, e) => { if (Enabled && !Properties.ReadOnly) SelectedIndex = idx; };
					rb.CheckedChanged += (s, e) => { if (!syncing && rb.Checked) SelectedIndex = idx; };
					buttons.Add(rb);
				}
				Controls.AddRange(buttons.ToArray());
				if (selected >= items.Count) selected = -1;
				if (selected < 0 && items.Count > 0) selected = 0;
			}
			syncing = true;
			for (int i = 0; i < buttons.Count; i++)
			{
				buttons[i].Text = items[i].Description ?? "";
				buttons[i].Checked = i == selected;
			}
			syncing = false;
			base.OnPropertiesChanged();
		}

		protected override void OnLayout(LayoutEventArgs e)
		{
			base.OnLayout(e);
			if (buttons.Count == 0) return;
			int rowH = Math.Max(20, (Height - 4) / buttons.Count);
			for (int i = 0; i < buttons.Count; i++) buttons[i].SetBounds(6, 2 + i * rowH + (rowH - 20) / 2, Math.Max(10, Width - 12), 20);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			if (Properties.BorderStyle != BorderStyles.NoBorder) e.Graphics.DrawRectangle(SystemPens.ControlDark, 0, 0, Width - 1, Height - 1);
		}
	}
}
