using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Fennedor.Common;
using MimeKit;

namespace Fennedor.Windows.Forms
{
    /// <summary>
    /// Shows one message: its header, its text (HTML as plain text) and its attachments.
    /// </summary>
    public class MailViewerControl : XtraUserControl
    {
        private static readonly string[] SizeUnits = { "B", "KB", "MB", "GB" };

        private readonly Label fromLabel = CreateValueLabel();
        private readonly Label toLabel = CreateValueLabel();
        private readonly Label ccLabel = CreateValueLabel();
        private readonly Label dateLabel = CreateValueLabel();
        private readonly Label subjectLabel = CreateValueLabel();
        private readonly TextBox bodyTextBox;
        private readonly ListView attachmentListView;
        private MimeMessage _message;
        private float _zoomFactor = 1f;

        public MailViewerControl()
        {
            var headerPanel = new TableLayoutPanel { Dock = DockStyle.Top, AutoSize = true, ColumnCount = 2, Padding = new Padding(4) };
            headerPanel.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            headerPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            AddHeaderRow(headerPanel, I18n.GetText("From"), fromLabel);
            AddHeaderRow(headerPanel, I18n.GetText("To"), toLabel);
            AddHeaderRow(headerPanel, "Cc:", ccLabel);
            AddHeaderRow(headerPanel, I18n.GetText("Sent"), dateLabel);
            AddHeaderRow(headerPanel, I18n.GetText("Subject"), subjectLabel);
            subjectLabel.Font = new Font(subjectLabel.Font, FontStyle.Bold);

            bodyTextBox = new TextBox
            {
                Multiline = true,
                AutoSize = false,
                Dock = DockStyle.Fill,
                ReadOnly = true,
                ScrollBars = ScrollBars.Both,
                WordWrap = true,
                BackColor = SystemColors.Window
            };

            attachmentListView = new ListView { Dock = DockStyle.Bottom, Height = 80, View = View.List, Visible = false };

            Controls.Add(bodyTextBox);
            // Controls added later dock first: the header takes the top, then the attachment list
            // the bottom, and the body, added first, fills what is left.
            Controls.Add(attachmentListView);
            Controls.Add(headerPanel);
        }

        /// <summary>
        /// Scales the font of the message text; 1 is the normal size.
        /// </summary>
        public float ZoomFactor
        {
            get => _zoomFactor;
            set
            {
                // Zero or a negative factor is rejected, since a font needs a positive size.
                if (value <= 0)
                {
                    throw new ArgumentOutOfRangeException(nameof(ZoomFactor));
                }

                _zoomFactor = value;
                // Built from the control's own font rather than the current body font, so factors
                // do not compound. For example, 9 pt at 1.5 gives 13.5 pt.
                bodyTextBox.Font = new Font(Font.FontFamily, Font.Size * value);

                // Mono shrinks the text box to one line on a font change until the next layout.
                PerformLayout();
            }
        }

        public void ShowMessage(MimeMessage message)
        {
            _message = message;

            fromLabel.Text = message.From.ToString();
            toLabel.Text = message.To.ToString();
            ccLabel.Text = message.Cc.ToString();
            // MinValue stands for a message without a Date header and is shown empty. "g" gives
            // the short date and time of the current culture.
            dateLabel.Text = message.Date == DateTimeOffset.MinValue ? "" : message.Date.LocalDateTime.ToString("g");
            subjectLabel.Text = message.Subject ?? "";

            // The text part is preferred; HTML is converted only when there is no text part.
            // Neither gives an empty body.
            var text = message.TextBody ?? (message.HtmlBody != null ? HtmlUtils.ConvertToPlainText(message.HtmlBody) : "");
            // Normalised to CRLF for the text box. Replacing "\r\n" first keeps existing CRLF from
            // becoming "\r\r\n".
            bodyTextBox.Text = text.Replace("\r\n", "\n").Replace("\n", "\r\n");
            // Puts the caret at the start with nothing selected.
            bodyTextBox.Select(0, 0);

            attachmentListView.Items.Clear();
            foreach (var attachment in message.Attachments)
            {
                attachmentListView.Items.Add($"{MailUtils.GetFileName(attachment)} ({FormatSize(MailUtils.GetSize(attachment))})");
            }
            // The list is hidden when the message has no attachments.
            attachmentListView.Visible = attachmentListView.Items.Count > 0;
        }

        public void ReplyMessage()
        {
            MailComposerForm.ReplyMessage(_message, false);
        }

        public void ReplyMessageToAll()
        {
            MailComposerForm.ReplyMessage(_message, true);
        }

        public void ForwardMessage()
        {
            MailComposerForm.ForwardMessage(_message);
        }

        private static Label CreateValueLabel()
        {
            return new Label { AutoSize = false, AutoEllipsis = true, Dock = DockStyle.Fill, Height = 18 };
        }

        private static void AddHeaderRow(TableLayoutPanel panel, string caption, Label valueLabel)
        {
            panel.Controls.Add(new Label { Text = caption, AutoSize = true, Margin = new Padding(3, 3, 8, 3) });
            panel.Controls.Add(valueLabel);
        }

        private static string FormatSize(long size)
        {
            var unit = 0;
            double value = size;

            // Divides by 1024 until below 1024 or at GB. For example, 1536 gives "1.5 KB", 1024
            // gives "1 KB", and 2 TB gives "2048 GB".
            while (value >= 1024 && unit < SizeUnits.Length - 1)
            {
                value /= 1024;
                unit++;
            }

            // Below 1 KB the exact integer is shown, not the double.
            return unit == 0 ? $"{size} B" : $"{value:0.#} {SizeUnits[unit]}";
        }
    }
}
