// Stand-in for DevExpress WinForms (which no registry serves): XtraWizard - WizardControl with welcome,
// interior and completion pages, Back/Next/Finish/Cancel buttons and page-changing events.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraWizard
{
	public enum WizardStyle { Wizard97, WizardAero }
	public enum Direction { Forward, Backward }

	public class BaseWizardPage : Panel
	{
		bool allowCancel = true;
		internal WizardControl Wizard => Parent as WizardControl;
		public bool AllowCancel { get => allowCancel; set { allowCancel = value; Wizard?.UpdatePages(); } }
		protected override void OnTextChanged(EventArgs e) { base.OnTextChanged(e); Wizard?.Invalidate(); }
	}

	public class WelcomeWizardPage : BaseWizardPage
	{
		[Localizable(true)] public string IntroductionText { get; set; }
	}

	public class WizardPage : BaseWizardPage
	{
		string description;
		[Localizable(true)] public string DescriptionText { get => description; set { description = value; Wizard?.Invalidate(); } }
	}

	public class CompletionWizardPage : BaseWizardPage
	{
		[Localizable(true)] public string FinishText { get; set; }
		/// <summary>
		/// This stub stores ProceedText but never draws it, unlike DevExpress, which shows it on
		/// the completion page.
		/// </summary>
		[Localizable(true)] public string ProceedText { get; set; }
	}

	public class WizardPageChangingEventArgs : EventArgs
	{
		public WizardPageChangingEventArgs(BaseWizardPage prevPage, BaseWizardPage page, Direction direction)
		{ PrevPage = prevPage; Page = page; Direction = direction; }
		public BaseWizardPage PrevPage { get; }
		public BaseWizardPage Page { get; set; }
		public Direction Direction { get; }
		public bool Cancel { get; set; }
	}
	public delegate void WizardPageChangingEventHandler(object sender, WizardPageChangingEventArgs e);

	public class WizardPageChangedEventArgs : EventArgs
	{
		public WizardPageChangedEventArgs(BaseWizardPage prevPage, BaseWizardPage page, Direction direction)
		{ PrevPage = prevPage; Page = page; Direction = direction; }
		public BaseWizardPage PrevPage { get; }
		public BaseWizardPage Page { get; }
		public Direction Direction { get; }
	}
	public delegate void WizardPageChangedEventHandler(object sender, WizardPageChangedEventArgs e);

	/// <summary>
	/// Shows the selected page under a title (its Text) and subtitle, with Back, Next/Finish and Cancel buttons.
	/// Finish makes the hosting dialog return OK and Cancel makes it return Cancel, unless the event is cancelled.
	/// </summary>
	public class WizardControl : Control, ISupportInitialize
	{
		const int HeaderHeight = 72, FooterHeight = 48;
		readonly Button back = new Button { Text = "< Back", Size = new Size(75, 23) };
		readonly Button next = new Button { Text = "Next >", Size = new Size(75, 23) };
		readonly Button cancel = new Button { Text = "Cancel", Size = new Size(75, 23) };
		BaseWizardPage selected;

		public WizardControl()
		{
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
			Dock = DockStyle.Fill;
			BackColor = SystemColors.Window;
			foreach (var b in new[] { back, next, cancel }) b.BackColor = SystemColors.Control;
			back.Click += (s, e) => Navigate(-1);
			next.Click += (s, e) => { if (IsLast) Finish(); else Navigate(1); };
			cancel.Click += (s, e) => Cancel();
			Controls.AddRange(new Control[] { back, next, cancel });
			Pages.Changed += (s, e) => UpdatePages();
		}

		public DXCollection<BaseWizardPage> Pages { get; } = new DXCollection<BaseWizardPage>();
		/// <summary>
		/// This stub only stores the style and lays out every wizard the same way, whereas
		/// DevExpress gives Wizard97 and WizardAero wizards different layouts.
		/// </summary>
		public WizardStyle WizardStyle { get; set; }
		public event WizardPageChangingEventHandler SelectedPageChanging;
		public event WizardPageChangedEventHandler SelectedPageChanged;
		public event CancelEventHandler CancelClick;
		public event CancelEventHandler FinishClick;

		public BaseWizardPage SelectedPage
		{
			get => selected != null && Pages.Contains(selected) ? selected : Pages.FirstOrDefault();
			set
			{
				var prev = SelectedPage;
				if (value == prev || !Pages.Contains(value)) return;
				selected = value;
				UpdatePages();
				var dir = Pages.IndexOf(value) >= Pages.IndexOf(prev) ? Direction.Forward : Direction.Backward;
				SelectedPageChanged?.Invoke(this, new WizardPageChangedEventArgs(prev, value, dir));
			}
		}

		bool IsLast => SelectedPage is CompletionWizardPage || SelectedPage == Pages.LastOrDefault();

		void Navigate(int step)
		{
			var cur = SelectedPage;
			int i = Pages.IndexOf(cur) + step;
			if (i < 0 || i >= Pages.Count) return;
			var e = new WizardPageChangingEventArgs(cur, Pages[i], step > 0 ? Direction.Forward : Direction.Backward);
			SelectedPageChanging?.Invoke(this, e);
			if (e.Cancel || e.Page == null || e.Page == cur) return;
			selected = e.Page;
			UpdatePages();
			SelectedPageChanged?.Invoke(this, new WizardPageChangedEventArgs(cur, e.Page, e.Direction));
		}

		void Finish() => Close(FinishClick, DialogResult.OK);
		void Cancel() { if (SelectedPage?.AllowCancel != false) Close(CancelClick, DialogResult.Cancel); }

		/// <summary>Raises the event; unless cancelled, the hosting form closes with the given result,
		/// even if the handler already closed it itself.</summary>
		void Close(CancelEventHandler handler, DialogResult result)
		{
			var e = new CancelEventArgs();
			handler?.Invoke(this, e);
			if (e.Cancel) return;
			var form = FindForm();
			if (form == null || form.IsDisposed) return;
			form.DialogResult = result;
			if (!form.Modal && form.Visible) form.Close();
		}

		internal void UpdatePages()
		{
			var sel = SelectedPage;
			var bounds = new Rectangle(30, HeaderHeight + 8, Math.Max(0, Width - 60), Math.Max(0, Height - HeaderHeight - FooterHeight - 16));
			foreach (var p in Pages)
			{
				if (p.Parent != this) Controls.Add(p);
				p.Bounds = bounds;
				p.Visible = p == sel;
			}
			int y = Height - FooterHeight + (FooterHeight - 23) / 2;
			cancel.Location = new Point(Width - 12 - cancel.Width, y);
			next.Location = new Point(cancel.Left - 10 - next.Width, y);
			back.Location = new Point(next.Left - 4 - back.Width, y);
			next.Text = IsLast ? "Finish" : "Next >";
			back.Enabled = Pages.IndexOf(sel) > 0;
			cancel.Enabled = sel?.AllowCancel != false;
			Invalidate();
		}

		protected override void OnControlAdded(ControlEventArgs e)
		{
			base.OnControlAdded(e);
			if (e.Control is BaseWizardPage p && !Pages.Contains(p)) Pages.Add(p);
		}

		protected override void OnLayout(LayoutEventArgs e) { base.OnLayout(e); UpdatePages(); }

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			var g = e.Graphics;
			var page = SelectedPage;
			if (page != null)
			{
				using (var title = new Font(Font.FontFamily, 12f, FontStyle.Bold))
					TextRenderer.DrawText(g, page.Text, title, new Rectangle(30, 12, Width - 60, 24), Color.FromArgb(0, 51, 153),
						TextFormatFlags.NoPrefix | TextFormatFlags.EndEllipsis);
				var sub = (page as WizardPage)?.DescriptionText ?? (page as WelcomeWizardPage)?.IntroductionText ?? (page as CompletionWizardPage)?.FinishText;
				TextRenderer.DrawText(g, sub ?? "", Font, new Rectangle(30, 40, Width - 60, HeaderHeight - 42), ForeColor,
					TextFormatFlags.NoPrefix | TextFormatFlags.WordBreak | TextFormatFlags.EndEllipsis);
			}
			g.FillRectangle(SystemBrushes.Control, 0, Height - FooterHeight, Width, FooterHeight);
			using (var p = new Pen(Color.FromArgb(214, 214, 214)))
			{
				g.DrawLine(p, 0, HeaderHeight, Width, HeaderHeight);
				g.DrawLine(p, 0, Height - FooterHeight, Width, Height - FooterHeight);
			}
		}

		void ISupportInitialize.BeginInit() { }
		void ISupportInitialize.EndInit() => UpdatePages();
	}
}
