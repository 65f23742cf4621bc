using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Fennedor.Windows.Fennedor;
using Solterix.MailClient;

namespace Fennedor.Windows.Forms
{
    /// <summary>
    /// The loaded messages of one folder, each as a FennedorMailItem.
    /// </summary>
    public class MessageListControl : XtraUserControl
    {
        private const string AttachmentMark = "@";

        private readonly DataGridView grid;
        private IMailFolder _mailFolder;
        private IMailItem _focusedMailItem;
        private bool _updating;
        private bool _focusChangePending;

        public event EventHandler FocusedMessageChanged;
        public event EventHandler SelectionChanged;

        public MessageListControl()
        {
            grid = new DataGridView
            {
                Dock = DockStyle.Fill,
                BackgroundColor = System.Drawing.SystemColors.Window,
                ReadOnly = true,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                MultiSelect = true,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                AllowUserToResizeRows = false,
                RowHeadersVisible = false,
                AutoGenerateColumns = false
            };

            grid.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = "", Width = 24 });
            grid.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = I18n.GetText("From").TrimEnd(':'), AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill, FillWeight = 35 });
            grid.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = I18n.GetText("Subject").TrimEnd(':'), AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill, FillWeight = 65 });
            grid.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = I18n.GetText("Sent").TrimEnd(':'), Width = 110, ValueType = typeof(DateTime) });
            grid.Columns[3].DefaultCellStyle.Format = "g";

            grid.CurrentCellChanged += Grid_CurrentCellChanged;
            grid.SelectionChanged += (s, e) => { if (!_updating) SelectionChanged?.Invoke(this, EventArgs.Empty); };

            Controls.Add(grid);
        }

        /// <summary>
        /// Setting it shows the folder's loaded items; null clears the list.
        /// </summary>
        public IMailFolder MailFolder
        {
            get => _mailFolder;
            set
            {
                _mailFolder = value;
                ShowMailItems();
            }
        }

        public IMailItem GetFocusedMailItem()
        {
            return grid.CurrentRow?.Tag as IMailItem;
        }

        public List<IMailItem> GetSelectedMailItems()
        {
            return grid.SelectedRows.Cast<DataGridViewRow>().OrderBy(r => r.Index).Select(r => (IMailItem)r.Tag).ToList();
        }

        public async Task ReloadMailItems()
        {
            if (_mailFolder == null)
            {
                return;
            }

            var folder = _mailFolder;
            await folder.LoadMailsAsync();

            // Another folder may have been chosen while this one was loading.
            if (folder == _mailFolder)
            {
                ShowMailItems();
            }
        }

        public async Task DeleteSelectedMailItems()
        {
            var mailItems = GetSelectedMailItems();

            if (_mailFolder == null || mailItems.Count == 0)
            {
                return;
            }

            await _mailFolder.DeleteMailsAsync(mailItems);
            await ReloadMailItems();
        }

        /// <summary>
        /// Mono's grid moves its current cell on its own (to none and back) when its handle is made,
        /// so a change is reported once per message loop turn, and only when the focused item differs.
        /// </summary>
        private void Grid_CurrentCellChanged(object sender, EventArgs e)
        {
            if (_updating || _focusChangePending)
            {
                return;
            }

            if (!IsHandleCreated)
            {
                RaiseFocusedMessageChanged();
                return;
            }

            _focusChangePending = true;
            BeginInvoke(new Action(() =>
            {
                _focusChangePending = false;
                RaiseFocusedMessageChanged();
            }));
        }

        private void RaiseFocusedMessageChanged()
        {
            var mailItem = GetFocusedMailItem();

            if (mailItem != _focusedMailItem)
            {
                _focusedMailItem = mailItem;
                FocusedMessageChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Keeps the focused and selected messages that are still there (else focuses the first), then
        /// raises both events once.
        /// </summary>
        private void ShowMailItems()
        {
            var focusedId = GetFocusedMailItem()?.Id;
            var selectedIds = new HashSet<string>(GetSelectedMailItems().Select(m => m.Id));

            _updating = true;

            try
            {
                grid.Rows.Clear();

                foreach (var mailItem in _mailFolder?.MailItems ?? new List<IMailItem>())
                {
                    var index = grid.Rows.Add(mailItem.HasAttachments ? AttachmentMark : "", mailItem.From, mailItem.Subject, mailItem.Date.LocalDateTime);
                    grid.Rows[index].Tag = new FennedorMailItem(mailItem);
                }

                var rows = grid.Rows.Cast<DataGridViewRow>().ToList();
                var focusedRow = rows.FirstOrDefault(r => ((IMailItem)r.Tag).Id == focusedId) ?? rows.FirstOrDefault();

                grid.CurrentCell = focusedRow?.Cells[1];
                grid.ClearSelection();

                foreach (var row in rows.Where(r => selectedIds.Contains(((IMailItem)r.Tag).Id) || r == focusedRow))
                {
                    row.Selected = true;
                }
            }
            finally
            {
                _updating = false;
            }

            _focusedMailItem = GetFocusedMailItem();
            FocusedMessageChanged?.Invoke(this, EventArgs.Empty);
            SelectionChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
