/*
 * A confirmation panel that shows a question icon beside a wrapping message, with an optional
 * checkbox along the bottom. Its public properties pass straight through to the child controls, so
 * callers set the texts and read the checkbox state through them.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace Fennedor.Windows
{
    public class ConfirmationControl : XtraUserControl
    {
        private IContainer components;
        private PanelControl panelControl1;
        private CheckEdit dontAskAgainCheckBox;
        private PanelControl textPanelControl;
        private PictureBox iconBox;
        private LabelControl textLabelControl;

        public string MessageText
        {
            get => textLabelControl.Text;
            set => textLabelControl.Text = value;
        }

        public string CheckboxText
        {
            get => dontAskAgainCheckBox.Text;
            set => dontAskAgainCheckBox.Text = value;
        }

        public bool IsChecked
        {
            get => dontAskAgainCheckBox.Checked;
            set => dontAskAgainCheckBox.Checked = value;
        }

        public bool ShowCheckbox
        {
            get => dontAskAgainCheckBox.Visible;
            // Hiding the checkbox leaves its docked bottom panel in place, so the 31-pixel strip
            // still takes space.
            set => dontAskAgainCheckBox.Visible = value;
        }

        public ConfirmationControl()
        {
            InitializeComponent();

            // Must follow InitializeComponent, since iconBox is only created there; 48 by 48
            // matches the box size.
            iconBox.Image = SvgImages.GetImage("question", new System.Drawing.Size(48, 48));
        }

        protected override void Dispose(bool disposing)
        {
            // components is not assigned in this class, so the null check skips it.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The label has auto-size off and wrapping on, so text wraps within its fixed 337 by 48
        /// area and is centred vertically.
        /// </summary>
        private void InitializeComponent()
        {
            panelControl1 = new PanelControl();
            dontAskAgainCheckBox = new CheckEdit();
            textPanelControl = new PanelControl();
            iconBox = new PictureBox();
            textLabelControl = new LabelControl();
            ((ISupportInitialize)panelControl1).BeginInit();
            panelControl1.SuspendLayout();
            ((ISupportInitialize)dontAskAgainCheckBox.Properties).BeginInit();
            ((ISupportInitialize)textPanelControl).BeginInit();
            textPanelControl.SuspendLayout();
            ((ISupportInitialize)iconBox).BeginInit();
            SuspendLayout();
            // 
            // panelControl1
            // 
            panelControl1.BorderStyle = BorderStyles.NoBorder;
            panelControl1.Controls.Add(dontAskAgainCheckBox);
            panelControl1.Dock = DockStyle.Bottom;
            panelControl1.Location = new Point(0, 67);
            panelControl1.Name = "panelControl1";
            panelControl1.Size = new Size(435, 31);
            panelControl1.TabIndex = 6;
            // 
            // dontAskAgainCheckBox
            // 
            dontAskAgainCheckBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            dontAskAgainCheckBox.Location = new Point(84, 6);
            dontAskAgainCheckBox.Name = "dontAskAgainCheckBox";
            dontAskAgainCheckBox.Properties.Caption = "Don't ask me again";
            dontAskAgainCheckBox.Size = new Size(337, 19);
            dontAskAgainCheckBox.TabIndex = 3;
            // 
            // textPanelControl
            // 
            textPanelControl.BorderStyle = BorderStyles.NoBorder;
            textPanelControl.Controls.Add(iconBox);
            textPanelControl.Controls.Add(textLabelControl);
            textPanelControl.Dock = DockStyle.Fill;
            textPanelControl.Location = new Point(0, 0);
            textPanelControl.Name = "textPanelControl";
            textPanelControl.Padding = new Padding(0, 0, 0, 20);
            textPanelControl.Size = new Size(435, 67);
            textPanelControl.TabIndex = 7;
            // 
            // iconBox
            // 
            iconBox.Location = new Point(16, 8);
            iconBox.Name = "iconBox";
            iconBox.Size = new Size(48, 48);
            iconBox.TabIndex = 1;
            iconBox.TabStop = false;
            // 
            // textLabelControl
            // 
            textLabelControl.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            textLabelControl.Appearance.Options.UseTextOptions = true;
            textLabelControl.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            textLabelControl.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            textLabelControl.AutoSizeMode = LabelAutoSizeMode.None;
            textLabelControl.Location = new Point(84, 8);
            textLabelControl.Name = "textLabelControl";
            textLabelControl.Size = new Size(337, 48);
            textLabelControl.TabIndex = 0;
            textLabelControl.Text = "Are you sure ?";
            // 
            // ConfirmationControl
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(textPanelControl);
            Controls.Add(panelControl1);
            Name = "ConfirmationControl";
            Size = new Size(435, 98);
            ((ISupportInitialize)panelControl1).EndInit();
            panelControl1.ResumeLayout(false);
            ((ISupportInitialize)dontAskAgainCheckBox.Properties).EndInit();
            ((ISupportInitialize)textPanelControl).EndInit();
            textPanelControl.ResumeLayout(false);
            ((ISupportInitialize)iconBox).EndInit();
            ResumeLayout(false);
        }
    }
}
