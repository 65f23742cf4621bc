// Stand-in for DevExpress WinForms (which no registry serves): XtraEditors basic controls - XtraForm,
// XtraUserControl, SimpleButton, PanelControl, SplitContainerControl, LabelControl (wrapping, simple HTML with
// clickable <href> links) and DXErrorProvider.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
	public enum LabelAutoSizeMode { Default, None, Horizontal, Vertical }

	public class XtraForm : Form { }

	public class XtraUserControl : UserControl { }

	public class SimpleButton : Button { }

	public class PanelControl : Panel, ISupportInitialize
	{
		BorderStyles border;
		public PanelControl() { SetStyle(ControlStyles.ResizeRedraw, true); }
		public new BorderStyles BorderStyle { get => border; set { border = value; Invalidate(); } }

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (border != BorderStyles.NoBorder)
				using (var p = new Pen(Color.FromArgb(200, 200, 200))) e.Graphics.DrawRectangle(p, 0, 0, Width - 1, Height - 1);
		}

		public void BeginInit() { }
		public void EndInit() { }
	}

	/// <summary>SplitContainer whose SplitterPosition (panel 1 size) is kept once the control is large enough.</summary>
	public class SplitContainerControl : SplitContainer, ISupportInitialize
	{
		int position = -1; bool horizontal = true, applying;

		public SplitContainerControl()
		{
			FixedPanel = FixedPanel.Panel1;
			SplitterMoved += (s, e) => { if (!applying) position = SplitterDistance; };
		}

		public int SplitterPosition { get => position >= 0 ? position : SplitterDistance; set { position = value; Apply(); } }

		/// <summary>True: panels side by side (the default); false: one above the other.</summary>
		public bool Horizontal
		{
			get => horizontal;
			set { horizontal = value; Orientation = value ? Orientation.Vertical : Orientation.Horizontal; Apply(); }
		}

		void Apply()
		{
			int total = Orientation == Orientation.Vertical ? Width : Height;
			if (position < Panel1MinSize || total - SplitterWidth - Panel2MinSize <= position || SplitterDistance == position) return;
			applying = true;
			try { SplitterDistance = position; } catch (Exception) { } finally { applying = false; }
		}

		protected override void OnSizeChanged(EventArgs e) { base.OnSizeChanged(e); Apply(); }
		void ISupportInitialize.BeginInit() { }
		void ISupportInitialize.EndInit() => Apply();
	}

	/// <summary>Painted label: auto-size (horizontal / vertical with wrapping), optional line, simple HTML links.</summary>
	public class LabelControl : Control
	{
		struct Run { public string Text, Link; public FontStyle Style; public Rectangle R; }

		LabelAutoSizeMode mode; bool html, lineVisible, sizing;
		List<Run> runs = new List<Run>();
		readonly List<Run> links = new List<Run>();
		readonly Dictionary<FontStyle, Font> fonts = new Dictionary<FontStyle, Font>();

		public LabelControl()
		{
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer |
					 ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
			SetStyle(ControlStyles.Selectable, false);
			TabStop = false;
			Appearance.Changed += (s, e) => { fonts.Clear(); Reflow(); };
		}

		public AppearanceObject Appearance { get; } = new AppearanceObject();
		public LabelAutoSizeMode AutoSizeMode { get => mode; set { mode = value; Reflow(); } }
		public bool LineVisible { get => lineVisible; set { lineVisible = value; Invalidate(); } }
		public bool AllowHtmlString { get => html; set { html = value; Parse(); Reflow(); } }
		public event HyperlinkClickEventHandler HyperlinkClick;

		Font BaseFont => Appearance.Font ?? Font;
		bool Wrap => mode == LabelAutoSizeMode.Vertical || mode == LabelAutoSizeMode.None && Appearance.TextOptions.WordWrap == WordWrap.Wrap;

		Font GetFont(FontStyle s)
		{
			if (s == FontStyle.Regular) return BaseFont;
			if (!fonts.TryGetValue(s, out var f)) fonts[s] = f = new Font(BaseFont, BaseFont.Style | s);
			return f;
		}

		void Parse()
		{
			runs = new List<Run>();
			string text = Text ?? "";
			if (!html) { runs.Add(new Run { Text = text }); return; }
			var style = FontStyle.Regular; string link = null; int pos = 0;
			foreach (Match m in Regex.Matches(text, @"<(/?)(\w+)\s*(?:=\s*([^>]*))?/?>"))
			{
				if (m.Index > pos) runs.Add(new Run { Text = Decode(text.Substring(pos, m.Index - pos)), Style = style, Link = link });
				pos = m.Index + m.Length;
				bool close = m.Groups[1].Length > 0;
				FontStyle flag = 0;
				switch (m.Groups[2].Value.ToLowerInvariant())
				{
					case "b": flag = FontStyle.Bold; break;
					case "i": flag = FontStyle.Italic; break;
					case "u": flag = FontStyle.Underline; break;
					case "s": flag = FontStyle.Strikeout; break;
					case "br": runs.Add(new Run { Text = "\n", Style = style, Link = link }); break;
					case "href": link = close ? null : m.Groups[3].Value.Trim().Trim('"', '\''); break;
				}
				if (flag != 0) style = close ? style & ~flag : style | flag;
			}
			if (pos < text.Length) runs.Add(new Run { Text = Decode(text.Substring(pos)), Style = style, Link = link });
		}

		static string Decode(string s) => s.Replace("&lt;", "<").Replace("&gt;", ">").Replace("&quot;", "\"").Replace("&amp;", "&");

		const TextFormatFlags Flags = TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix | TextFormatFlags.SingleLine;

		Size LayoutWords(int maxWidth, bool wrap, List<Run> words)
		{
			int x = 0, y = 0, maxX = 0, lineH = BaseFont.Height;
			foreach (var run in runs)
			{
				var font = GetFont(run.Link != null ? run.Style | FontStyle.Underline : run.Style);
				int space = TextRenderer.MeasureText("x x", font, Size.Empty, Flags).Width - TextRenderer.MeasureText("xx", font, Size.Empty, Flags).Width;
				foreach (Match m in Regex.Matches(run.Text, @"\r?\n|[^\s]+|[ \t]+"))
				{
					if (m.Value.EndsWith("\n")) { x = 0; y += lineH; continue; }
					if (char.IsWhiteSpace(m.Value[0])) { if (x > 0) x += space * m.Length; continue; }
					int w = TextRenderer.MeasureText(m.Value, font, Size.Empty, Flags).Width;
					if (wrap && x > 0 && x + w > maxWidth) { x = 0; y += lineH; }
					words?.Add(new Run { R = new Rectangle(x, y, w, lineH), Text = m.Value, Style = run.Style, Link = run.Link });
					x += w; maxX = Math.Max(maxX, x);
				}
			}
			return new Size(maxX, y + lineH);
		}

		void Reflow()
		{
			if (sizing) return;
			sizing = true;
			try
			{
				var pad = Padding;
				if (mode == LabelAutoSizeMode.Default || mode == LabelAutoSizeMode.Horizontal)
				{
					var s = LayoutWords(int.MaxValue, false, null);
					Size = new Size(s.Width + pad.Horizontal + 1, s.Height + pad.Vertical);
				}
				else if (mode == LabelAutoSizeMode.Vertical)
					Height = LayoutWords(Math.Max(1, Width - pad.Horizontal), true, null).Height + pad.Vertical;
			}
			finally { sizing = false; }
			Invalidate();
		}

		protected override void OnTextChanged(EventArgs e) { Parse(); base.OnTextChanged(e); Reflow(); }
		protected override void OnFontChanged(EventArgs e) { fonts.Clear(); base.OnFontChanged(e); Reflow(); }
		protected override void OnPaddingChanged(EventArgs e) { base.OnPaddingChanged(e); Reflow(); }
		protected override void OnSizeChanged(EventArgs e) { base.OnSizeChanged(e); if (mode == LabelAutoSizeMode.Vertical) Reflow(); }

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			var pad = Padding;
			var words = new List<Run>();
			var size = LayoutWords(Math.Max(1, Width - pad.Horizontal), Wrap, words);
			int oy = pad.Top, free = Height - pad.Vertical - size.Height;
			var va = Appearance.TextOptions.VAlignment;
			if (mode == LabelAutoSizeMode.None && free > 0) oy += va == VertAlignment.Center ? free / 2 : va == VertAlignment.Bottom ? free : 0;
			links.Clear();
			int firstLineRight = 0;
			foreach (var w in words)
			{
				var r = w.R; r.Offset(pad.Left, oy);
				var color = !Enabled ? SystemColors.GrayText : w.Link != null ? Color.FromArgb(0, 102, 204) : ForeColor;
				TextRenderer.DrawText(e.Graphics, w.Text, GetFont(w.Link != null ? w.Style | FontStyle.Underline : w.Style), r.Location, color, Flags);
				if (w.Link != null) links.Add(new Run { R = r, Link = w.Link });
				if (w.R.Y == 0) firstLineRight = r.Right;
			}
			if (lineVisible)
			{
				int lx = words.Count > 0 ? firstLineRight + 6 : pad.Left, ly = oy + BaseFont.Height / 2;
				using (var p = new Pen(Color.FromArgb(200, 200, 200))) if (lx < Width - pad.Right) e.Graphics.DrawLine(p, lx, ly, Width - pad.Right - 1, ly);
			}
		}

		string LinkAt(Point p) => links.FirstOrDefault(w => w.R.Contains(p)).Link;

		protected override void OnMouseMove(MouseEventArgs e) { base.OnMouseMove(e); Cursor = LinkAt(e.Location) != null ? Cursors.Hand : Cursors.Default; }

		protected override void OnMouseClick(MouseEventArgs e)
		{
			base.OnMouseClick(e);
			var link = LinkAt(e.Location);
			if (link != null && e.Button == MouseButtons.Left)
				HyperlinkClick?.Invoke(this, new HyperlinkClickEventArgs { Link = link, Text = string.Concat(runs.Where(r => r.Link == link).Select(r => r.Text)) });
		}
	}
}

namespace DevExpress.XtraEditors.DXErrorProvider
{
	/// <summary>Wraps the WinForms ErrorProvider.</summary>
	public class DXErrorProvider : Component, ISupportInitialize
	{
		readonly ErrorProvider provider = new ErrorProvider { BlinkStyle = ErrorBlinkStyle.NeverBlink };
		public DXErrorProvider() { }
		public DXErrorProvider(IContainer container) { container?.Add(this); }
		public ContainerControl ContainerControl { get => provider.ContainerControl; set => provider.ContainerControl = value; }
		public void SetError(Control control, string text) => provider.SetError(control, text ?? "");
		protected override void Dispose(bool disposing) { if (disposing) provider.Dispose(); base.Dispose(disposing); }
		void ISupportInitialize.BeginInit() { }
		void ISupportInitialize.EndInit() { }
	}
}
