// Stand-in for DevExpress WinForms (which no registry serves): XtraBars.Navigation - TabPane with a header
// button per visible TabNavigationPage; clicking a header shows that page.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraBars.Navigation
{
	public class NavigationPageBase : Panel
	{
		string caption; bool pageVisible = true;
		TabPane Pane => Parent as TabPane;
		[Localizable(true)] public string Caption { get => caption; set { caption = value; Pane?.UpdatePages(); } }

		public bool PageVisible { get => pageVisible; set { pageVisible = value; Pane?.UpdatePages(); } }
		internal string HeaderText => caption ?? (string.IsNullOrEmpty(Text) ? Name : Text);
	}

	public class TabNavigationPage : NavigationPageBase { }

	public class TabPane : Control, ISupportInitialize
	{
		const int HeaderHeight = 30;
		NavigationPageBase selected;
		bool updating;

		public TabPane()
		{
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
			Pages.Changed += (s, e) => UpdatePages();
		}

		public DXCollection<NavigationPageBase> Pages { get; } = new DXCollection<NavigationPageBase>();
		public Size RegularSize { get; set; }

		IEnumerable<NavigationPageBase> VisiblePages => Pages.Where(p => p.PageVisible);

		public NavigationPageBase SelectedPage
		{
			get => selected != null && selected.PageVisible && Pages.Contains(selected) ? selected : VisiblePages.FirstOrDefault();
			set
			{
				selected = value;
				UpdatePages();
			}
		}

		protected override void OnControlAdded(ControlEventArgs e)
		{
			base.OnControlAdded(e);
			if (e.Control is NavigationPageBase p && !Pages.Contains(p)) Pages.Add(p);
		}

		protected override void OnControlRemoved(ControlEventArgs e)
		{
			base.OnControlRemoved(e);
			if (e.Control is NavigationPageBase p) Pages.Remove(p);
		}

		internal void UpdatePages()
		{
			if (updating) return;
			updating = true;
			try
			{
				foreach (var p in Pages) if (p.Parent != this) Controls.Add(p);
				var sel = SelectedPage;
				foreach (var p in Pages)
				{
					p.Bounds = new Rectangle(0, HeaderHeight, Width, Math.Max(0, Height - HeaderHeight));
					p.Visible = p == sel;
				}
			}
			finally { updating = false; }
			Invalidate();
		}

		protected override void OnLayout(LayoutEventArgs e) { base.OnLayout(e); UpdatePages(); }

		List<(Rectangle, NavigationPageBase)> Headers()
		{
			var list = new List<(Rectangle, NavigationPageBase)>();
			int x = 6;
			foreach (var p in VisiblePages)
			{
				int w = TextRenderer.MeasureText(p.HeaderText ?? "", Font).Width + 24;
				list.Add((new Rectangle(x, 3, w, HeaderHeight - 3), p));
				x += w + 2;
			}
			return list;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			var g = e.Graphics;
			var sel = SelectedPage;
			using (var line = new Pen(Color.FromArgb(200, 200, 204)))
			{
				g.DrawLine(line, 0, HeaderHeight - 1, Width, HeaderHeight - 1);
				foreach (var (r, p) in Headers())
				{
					if (p == sel)
					{
						g.FillRectangle(SystemBrushes.Window, r.X, r.Y, r.Width, r.Height);
						g.DrawRectangle(line, r.X, r.Y, r.Width, r.Height);
						using (var accent = new SolidBrush(Color.FromArgb(43, 87, 154))) g.FillRectangle(accent, r.X, r.Y, r.Width + 1, 2);
					}
					TextRenderer.DrawText(g, p.HeaderText, Font, r, p == sel ? ForeColor : SystemColors.GrayText,
						TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPrefix);
				}
			}
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			foreach (var (r, p) in Headers()) if (r.Contains(e.Location)) SelectedPage = p;
		}

		/// <summary>
		/// BeginInit does nothing in this stub, so page changes made before EndInit are laid out at
		/// once, where DevExpress defers them until EndInit.
		/// </summary>
		void ISupportInitialize.BeginInit() { }
		void ISupportInitialize.EndInit() => UpdatePages();
	}
}
