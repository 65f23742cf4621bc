// Stand-in for DevExpress WinForms (which no registry serves): XtraBars.Ribbon - RibbonForm, a RibbonControl
// showing its selected page's groups of item buttons (no page tabs), RibbonStatusBar, and simple backstage helpers.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraBars.Ribbon
{
	public enum RibbonControlColorScheme { Default, Yellow, Blue, Green, Orange, DarkBlue, Teal, Purple, DarkRed }
	public enum RibbonControlStyle { Default, Office2007, Office2010, Office2013, MacOffice, TabletOffice, OfficeUniversal, Office2019 }
	public enum ShowPageHeadersMode { Default, Show, Hide, ShowOnMultiplePages }
	[Flags] public enum RibbonItemStyles { Default = 0, Large = 1, SmallWithText = 2, SmallWithoutText = 4, All = 7 }

	public class RibbonForm : XtraEditors.XtraForm
	{
		/// <summary>
		/// Ribbon and StatusBar are only stored here; the form does not merge the ribbon into its
		/// title bar or place either control as a DevExpress RibbonForm does.
		/// </summary>
		public RibbonControl Ribbon { get; set; }
		public RibbonStatusBar StatusBar { get; set; }
	}

	public class RibbonQuickAccessToolbar
	{
		public bool ShowCustomizeItem { get; set; } = true;
	}

	public class RibbonPageCategory : Component
	{
		public string Name { get; set; }
		[Localizable(true)] public string Text { get; set; }
	}

	public class RibbonPage : Component
	{
		string text = "";
		public RibbonPage() { Groups.Changed += (s, e) => Ribbon?.Rebuild(); }
		internal RibbonControl Ribbon;
		public DXCollection<RibbonPageGroup> Groups { get; } = new DXCollection<RibbonPageGroup>();
		public string Name { get; set; }
		public object Tag { get; set; }
		[Localizable(true)] public string Text { get => text; set { text = value ?? ""; Ribbon?.Invalidate(); } }
	}

	public class RibbonPageGroup : Component
	{
		string text = "";
		public RibbonPageGroup() { ItemLinks.Changed += (s, e) => Page?.Ribbon?.Rebuild(); }
		internal RibbonPage Page;
		public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();
		public string Name { get; set; }
		/// <summary>
		/// ShowCaptionButton is never read, so no caption button is drawn in the group's corner as
		/// DevExpress does when it is true.
		/// </summary>
		public bool ShowCaptionButton { get; set; } = true;
		public bool AllowTextClipping { get; set; } = true;
		[Localizable(true)] public string Text { get => text; set { text = value ?? ""; Page?.Ribbon?.PerformLayout(); Page?.Ribbon?.Invalidate(true); } }
	}

	/// <summary>Top-docked ribbon showing the selected (by default the first) page's groups with their item buttons; no page tabs.</summary>
	public class RibbonControl : Control, ISupportInitialize
	{
		const int GroupHeight = 98;
		bool initializing; RibbonPage selected;
		readonly List<GroupPanel> panels = new List<GroupPanel>();

		public RibbonControl()
		{
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
			Dock = DockStyle.Top;
			BackColor = Color.FromArgb(245, 246, 247);
			Pages.Changed += (s, e) => Rebuild();
			Height = GroupHeight + 2;
		}

		public DXCollection<RibbonPage> Pages { get; } = new DXCollection<RibbonPage>();
		public DXCollection<BarItem> Items { get; } = new DXCollection<BarItem>();
		public DXCollection<BarManagerCategory> Categories { get; } = new DXCollection<BarManagerCategory>();
		public DXCollection<XtraEditors.Repository.RepositoryItem> RepositoryItems { get; } = new DXCollection<XtraEditors.Repository.RepositoryItem>();
		public BarButtonItem ExpandCollapseItem { get; } = new BarButtonItem { Visibility = BarItemVisibility.Never };
		public BarEditItem SearchEditItem { get; } = new BarEditItem { Visibility = BarItemVisibility.Never };
		/// <summary>
		/// The quick access toolbar is never drawn in this stub, while DevExpress shows it by
		/// default.
		/// </summary>
		public RibbonQuickAccessToolbar Toolbar { get; } = new RibbonQuickAccessToolbar();
		public RibbonStatusBar StatusBar { get; set; }
		public bool AllowMinimizeRibbon { get; set; } = true;
		/// <summary>
		/// ColorScheme, RibbonStyle and the DefaultBoolean options below are stored but never read,
		/// so the ribbon looks the same whatever they hold, while in DevExpress they change its
		/// look and its buttons.
		/// </summary>
		public RibbonControlColorScheme ColorScheme { get; set; }
		public RibbonControlStyle RibbonStyle { get; set; }
		public DefaultBoolean ShowApplicationButton { get; set; }
		public DefaultBoolean ShowDisplayOptionsMenuButton { get; set; }
		public DefaultBoolean TransparentEditorsMode { get; set; }
		public bool ShowToolbarCustomizeItem { get; set; } = true;
		public int MaxItemId { get; set; }

		/// <summary>
		/// ShowPageHeadersMode is ignored: page tabs are never drawn and only SelectedPage's groups
		/// show, while DevExpress shows a header tab for each page by default.
		/// </summary>
		public ShowPageHeadersMode ShowPageHeadersMode { get; set; }

		public RibbonPage SelectedPage
		{
			get => selected != null && Pages.Contains(selected) ? selected : Pages.FirstOrDefault();
			set { selected = value; Rebuild(); }
		}

		internal IEnumerable<BarItem> AllItems =>
			Items.Concat(Pages.SelectMany(p => p.Groups).SelectMany(g => g.ItemLinks).Select(l => l.Item))
				 .Concat(StatusBar?.ItemLinks.Select(l => l.Item) ?? Enumerable.Empty<BarItem>()).Distinct();

		internal void Rebuild()
		{
			if (initializing || IsDisposed) return;
			foreach (var p in Pages) { p.Ribbon = this; foreach (var g in p.Groups) g.Page = p; }
			SuspendLayout();
			foreach (var gp in panels) { Controls.Remove(gp); gp.Dispose(); }
			panels.Clear();
			var page = SelectedPage;
			if (page != null)
				foreach (var g in page.Groups) panels.Add(new GroupPanel(g));
			Controls.AddRange(panels.ToArray());
			ResumeLayout(true);
			Invalidate();
		}

		protected override void OnLayout(LayoutEventArgs e)
		{
			base.OnLayout(e);
			int x = 4;
			foreach (var gp in panels)
			{
				int w = gp.PreferredWidth();
				gp.SetBounds(x, 2, w, GroupHeight - 4);
				x += w + 2;
			}
			if (Height != GroupHeight + 2) Height = GroupHeight + 2;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			using (var p = new Pen(Color.FromArgb(210, 210, 214))) e.Graphics.DrawLine(p, 0, Height - 1, Width, Height - 1);
		}

		protected override void OnParentChanged(EventArgs e) { base.OnParentChanged(e); HookForm(); }
		protected override void OnHandleCreated(EventArgs e) { base.OnHandleCreated(e); HookForm(); }
		void HookForm() { if (FindForm() is Form f) Shortcuts.Hook(f, () => AllItems); }

		public void BeginInit() => initializing = true;
		public void EndInit() { initializing = false; Rebuild(); }

		/// <summary>One ribbon group: item buttons (large ones full height, small ones three per column) over the caption.</summary>
		class GroupPanel : Control
		{
			readonly RibbonPageGroup group;
			readonly List<ItemButton> buttons = new List<ItemButton>();
			readonly List<int> separators = new List<int>();

			public GroupPanel(RibbonPageGroup group)
			{
				this.group = group;
				SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
				foreach (var l in group.ItemLinks)
					buttons.Add(new ItemButton(l, (l.Item.RibbonStyle & RibbonItemStyles.Large) != 0));
				Controls.AddRange(buttons.ToArray());
			}

			int Arrange(bool apply)
			{
				int x = 4, y = 2, colW = 0;
				if (apply) separators.Clear();
				foreach (var b in buttons.Where(b => b.Item.IsVisible))
				{
					bool big = b.Height > 30;
					if (b.Link.BeginGroup && x + colW > 4)
					{
						x += colW + 3; colW = 0; y = 2;
						if (apply) separators.Add(x);
						x += 4;
					}
					if (big || y + b.Height > 74) { x += colW; colW = 0; y = 2; }
					if (apply) b.Location = new Point(x, y);
					colW = Math.Max(colW, b.Width + 2);
					if (big) { x += colW; colW = 0; } else y += b.Height + 1;
				}
				return x + colW + 4;
			}

			public int PreferredWidth() => Math.Max(Arrange(false), TextRenderer.MeasureText(group.Text, Font).Width + 16);

			protected override void OnLayout(LayoutEventArgs e) { base.OnLayout(e); Arrange(true); Invalidate(); }

			protected override void OnPaint(PaintEventArgs e)
			{
				var g = e.Graphics;
				TextRenderer.DrawText(g, group.Text, Font, new Rectangle(0, Height - 20, Width - 2, 18), SystemColors.GrayText,
					TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPrefix | TextFormatFlags.EndEllipsis);
				using (var p = new Pen(Color.FromArgb(210, 210, 214)))
				{
					g.DrawLine(p, Width - 1, 4, Width - 1, Height - 4);
					foreach (int sx in separators) g.DrawLine(p, sx, 4, sx, Height - 24);
				}
			}
		}
	}

	/// <summary>Bottom-docked strip showing its visible item links.</summary>
	public class RibbonStatusBar : BarDockControl
	{
		public RibbonStatusBar()
		{
			Dock = DockStyle.Bottom;
			Height = 26;
			BackColor = Color.FromArgb(240, 240, 242);
			ItemLinks.Changed += (s, e) => SetLinks(ItemLinks);
		}
		public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();
		public RibbonControl Ribbon { get; set; }

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			using (var p = new Pen(Color.FromArgb(210, 210, 214))) e.Graphics.DrawLine(p, 0, 0, Width, 0);
		}
	}

	public class BackstageViewControl : Control
	{
		public Image Image { get; set; }
		public BackstageViewControl() { BackColor = Color.White; }
	}

	public class BackstageViewClientControl : Panel
	{
		public Color GetBackgroundColor() => BackColor;
	}
}

namespace DevExpress.XtraBars.Ribbon.Drawing
{
	public static class BackstageViewPainter
	{
		/// <summary>Draws the backstage view's Image at its bottom-right corner, in the given control's coordinates.</summary>
		public static void DrawBackstageViewImage(PaintEventArgs e, Control control, BackstageViewControl view)
		{
			var img = view?.Image;
			if (img == null || control == null) return;
			var offset = Point.Empty;
			for (var c = control; c != null && c != view; c = c.Parent) offset.Offset(c.Left, c.Top);
			e.Graphics.DrawImage(img, view.Width - img.Width - offset.X, view.Height - img.Height - offset.Y, img.Width, img.Height);
		}
	}
}
