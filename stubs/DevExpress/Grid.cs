// Stand-in for DevExpress WinForms (which no registry serves): XtraGrid - GridControl over a read-only
// DataGridView showing a GridView's columns for a list data source, with CustomDrawCell display text and
// PopupMenuShowing on right click.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid
{
	public class GridControl : Control, ISupportInitialize
	{
		internal readonly DataGridView Grid = new DataGridView
		{
			Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false,
			AllowUserToResizeRows = false, MultiSelect = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect,
			AutoGenerateColumns = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill,
			BackgroundColor = SystemColors.Window, BorderStyle = BorderStyle.None, RowHeadersVisible = false,
			EditMode = DataGridViewEditMode.EditProgrammatically
		};
		BaseView mainView; object dataSource; IBindingList bound;

		public GridControl()
		{
			Controls.Add(Grid);
			Grid.MouseDown += (s, e) => (mainView as GridView)?.OnGridMouseDown(e);
			Size = new Size(400, 200);
		}

		public DXCollection<BaseView> ViewCollection { get; } = new DXCollection<BaseView>();

		public BaseView MainView
		{
			get => mainView;
			set { mainView = value; if (value != null) { value.GridControl = this; if (!ViewCollection.Contains(value)) ViewCollection.Add(value); } Reload(); }
		}

		/// <summary>An IList, IListSource or IEnumerable; an IBindingList is followed as it changes.</summary>
		public object DataSource
		{
			get => dataSource;
			set
			{
				if (bound != null) bound.ListChanged -= OnListChanged;
				dataSource = value;
				bound = (value as IListSource)?.GetList() as IBindingList ?? value as IBindingList;
				if (bound != null) bound.ListChanged += OnListChanged;
				Reload();
			}
		}

		void OnListChanged(object sender, ListChangedEventArgs e)
		{
			if (InvokeRequired) BeginInvoke(new Action(Reload)); else Reload();
		}

		internal IList Rows
		{
			get
			{
				var src = dataSource is IListSource ls ? ls.GetList() : dataSource;
				return src as IList ?? (src as IEnumerable)?.Cast<object>().ToList() ?? (IList)new object[0];
			}
		}

		public void RefreshDataSource() => Reload();

		internal void Reload() { if (!IsDisposed) (mainView as ColumnView)?.Populate(Grid, Rows); }

		/// <summary>
		/// BeginInit does nothing in this stub, so each change made before EndInit reloads the grid
		/// at once, whereas DevExpress defers such updates until EndInit.
		/// </summary>
		void ISupportInitialize.BeginInit() { }
		void ISupportInitialize.EndInit() => Reload();

		protected override void Dispose(bool disposing)
		{
			if (disposing && bound != null) bound.ListChanged -= OnListChanged;
			base.Dispose(disposing);
		}
	}
}

namespace DevExpress.XtraGrid.Columns
{
	public class OptionsColumn
	{
		/// <summary>
		/// AllowEdit is never read here, and every cell stays read-only because the DataGridView
		/// is; in DevExpress this flag decides whether the column's cells can be edited.
		/// </summary>
		public bool AllowEdit { get; set; } = true;
	}

	public class GridColumn
	{
		internal ColumnView View;
		string caption, fieldName; bool visible; int visibleIndex = -1, width = 75;
		void Changed() => View?.GridControl?.Reload();
		public string Name { get; set; }
		public string Caption { get => caption; set { caption = value; Changed(); } }
		public string FieldName { get => fieldName; set { fieldName = value; Changed(); } }
		public bool Visible { get => visible; set { visible = value; Changed(); } }
		public int VisibleIndex { get => visibleIndex; set { visibleIndex = value; if (value >= 0) visible = true; Changed(); } }
		public int Width { get => width; set { width = value; Changed(); } }
		public OptionsColumn OptionsColumn { get; } = new OptionsColumn();
		public override string ToString() => caption ?? fieldName;
	}

}

namespace DevExpress.XtraGrid.Views.Base
{
	public abstract class BaseView : Component, ISupportInitialize
	{
		public string Name { get; set; }
		public GridControl GridControl { get; set; }
		void ISupportInitialize.BeginInit() { }
		void ISupportInitialize.EndInit() => GridControl?.Reload();
	}

	public class RowCellCustomDrawEventArgs : EventArgs
	{
		public GridColumn Column { get; internal set; }
		public int RowHandle { get; internal set; }
		public object CellValue { get; internal set; }
		public string DisplayText { get; set; }
	}
	public delegate void RowCellCustomDrawEventHandler(object sender, RowCellCustomDrawEventArgs e);

	/// <summary>Columns over the grid's rows; cell text is the FieldName property (if any) as changed by CustomDrawCell.</summary>
	public class ColumnView : BaseView
	{
		string signature;
		public ColumnView() { Columns.Changed += (s, e) => { foreach (var c in Columns) c.View = this; GridControl?.Reload(); }; }
		public DXCollection<GridColumn> Columns { get; } = new DXCollection<GridColumn>();
		public event RowCellCustomDrawEventHandler CustomDrawCell;

		DataGridView Grid => GridControl?.Grid;
		public int FocusedRowHandle
		{
			get => Grid?.CurrentCell?.RowIndex ?? -1;
			set { var g = Grid; if (g != null && value >= 0 && value < g.Rows.Count && g.ColumnCount > 0) g.CurrentCell = g.Rows[value].Cells[0]; }
		}

		/// <summary>
		/// Row handles here are plain indexes into the data list, while in DevExpress they can
		/// differ from list indexes once rows are sorted, grouped or filtered, and group rows get
		/// negative handles.
		/// </summary>
		public object GetRow(int rowHandle)
		{
			var rows = GridControl?.Rows;
			return rows != null && rowHandle >= 0 && rowHandle < rows.Count ? rows[rowHandle] : null;
		}

		public object GetFocusedRow() => GetRow(FocusedRowHandle);

		internal GridColumn[] VisibleColumns => Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex < 0 ? int.MaxValue : c.VisibleIndex).ToArray();

		internal void Populate(DataGridView grid, IList rows)
		{
			var cols = VisibleColumns;
			string sig = string.Join("|", cols.Select(c => c.Caption + "/" + c.Width));
			// Columns are made NotSortable, so clicking a header never sorts, unlike a DevExpress
			// GridView, which sorts on header clicks by default.
			if (sig != signature)
			{
				signature = sig;
				grid.Columns.Clear();
				foreach (var c in cols)
					grid.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = c.Caption ?? c.FieldName, FillWeight = Math.Max(1, c.Width), MinimumWidth = 20, SortMode = DataGridViewColumnSortMode.NotSortable });
			}
			ApplyOptions(grid);
			if (cols.Length == 0) { grid.Rows.Clear(); return; }
			while (grid.Rows.Count > rows.Count) grid.Rows.RemoveAt(grid.Rows.Count - 1);
			if (grid.Rows.Count < rows.Count) grid.Rows.Add(rows.Count - grid.Rows.Count);
			for (int r = 0; r < rows.Count; r++)
				for (int c = 0; c < cols.Length; c++)
				{
					var text = DisplayText(rows[r], r, cols[c]);
					var cell = grid.Rows[r].Cells[c];
					if (!Equals(cell.Value, text)) cell.Value = text;
				}
		}

		protected virtual void ApplyOptions(DataGridView grid) { }

		string DisplayText(object row, int handle, GridColumn col)
		{
			var prop = row == null || string.IsNullOrEmpty(col.FieldName) ? null : TypeDescriptor.GetProperties(row)[col.FieldName];
			var value = prop?.GetValue(row);
			var e = new RowCellCustomDrawEventArgs { Column = col, RowHandle = handle, CellValue = value, DisplayText = value?.ToString() ?? "" };
			// CustomDrawCell is raised here while cells are filled on each reload, only to pick
			// the stored text, not while painting as in DevExpress, so a handler can only change
			// DisplayText.
			CustomDrawCell?.Invoke(this, e);
			return e.DisplayText ?? "";
		}
	}
}

namespace DevExpress.XtraGrid.Views.Grid
{
	public enum DrawFocusRectStyle { None, CellFocus, RowFocus, RowFullFocus }

	public class GridOptionsDetail { public bool EnableMasterViewMode { get; set; } = true; }
	public class GridOptionsSelection { public bool EnableAppearanceFocusedCell { get; set; } = true; }
	public class GridOptionsView
	{
		/// <summary>
		/// ShowGroupPanel is stored but never read, so no group panel is drawn whatever its value,
		/// while DevExpress shows one above the columns when it is true.
		/// </summary>
		public bool ShowGroupPanel { get; set; } = true;
		public bool ShowIndicator { get; set; } = true;
	}

	public class PopupMenuShowingEventArgs : EventArgs
	{
		public GridHitInfo HitInfo { get; internal set; }
		public Point Point { get; internal set; }
		public bool Allow { get; set; } = true;
	}
	public delegate void PopupMenuShowingEventHandler(object sender, PopupMenuShowingEventArgs e);

	public class GridView : ColumnView
	{
		public DrawFocusRectStyle FocusRectStyle { get; set; }
		public GridOptionsDetail OptionsDetail { get; } = new GridOptionsDetail();
		public GridOptionsSelection OptionsSelection { get; } = new GridOptionsSelection();
		public GridOptionsView OptionsView { get; } = new GridOptionsView();
		public event PopupMenuShowingEventHandler PopupMenuShowing;

		protected override void ApplyOptions(DataGridView grid) => grid.RowHeadersVisible = OptionsView.ShowIndicator;

		GridHitInfo CalcHitInfo(Point p)
		{
			var g = GridControl.Grid;
			var ht = g.HitTest(p.X, p.Y);
			var info = new GridHitInfo { HitPoint = p, RowHandle = ht.RowIndex, Column = VisibleColumns.ElementAtOrDefault(ht.ColumnIndex) };
			if (ht.Type == DataGridViewHitTestType.Cell) info.HitTest = GridHitTest.RowCell;
			else if (ht.Type == DataGridViewHitTestType.ColumnHeader) info.HitTest = GridHitTest.Column;
			else if (ht.Type == DataGridViewHitTestType.None)
			{
				int bottom = g.ColumnHeadersVisible ? g.ColumnHeadersHeight : 0;
				if (g.Rows.Count > 0) { var last = g.GetRowDisplayRectangle(g.Rows.Count - 1, false); if (!last.IsEmpty) bottom = last.Bottom; }
				info.HitTest = p.Y >= bottom ? GridHitTest.EmptyRow : GridHitTest.None;
			}
			return info;
		}

		internal void OnGridMouseDown(MouseEventArgs e)
		{
			if (e.Button != MouseButtons.Right) return;
			var hit = CalcHitInfo(e.Location);
			if (hit.HitTest == GridHitTest.RowCell && hit.RowHandle >= 0) FocusedRowHandle = hit.RowHandle;
			var p = GridControl.PointToClient(GridControl.Grid.PointToScreen(e.Location));
			PopupMenuShowing?.Invoke(this, new PopupMenuShowingEventArgs { HitInfo = hit, Point = p });
		}
	}
}

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
	public enum GridHitTest { None, Column, RowCell, EmptyRow }

	public class GridHitInfo
	{
		public GridHitTest HitTest { get; internal set; }
		public int RowHandle { get; internal set; } = -1;
		public GridColumn Column { get; internal set; }
		public Point HitPoint { get; internal set; }
	}
}
