/*
 * A WinForms user control for use inside a DevExpress backstage view: it takes its background
 * color from the backstage client control that hosts it, and after normal painting it draws the
 * backstage view image when its grandparent is a BackstageViewControl.
 */
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars.Ribbon.Drawing;
using System.Drawing;
using System.Windows.Forms;

namespace Fennedor.Windows.Controls
{
    public class RibbonApplicationUserControl : UserControl
    {
        private System.ComponentModel.IContainer components;

        public RibbonApplicationUserControl()
        {
            InitializeComponent();
        }

        public override Color BackColor
        {
            get
            {
                return GetBackgroundColor();
            }

            set
            {
                base.BackColor = value;
            }
        }

        private Color GetBackgroundColor()
        {
            // When there is no parent, or the parent is any other control type, the control
            // reports a transparent background.
            if (!(Parent is BackstageViewClientControl bcc))
            {
                return Color.Transparent;
            }

            return bcc.GetBackgroundColor();
        }

        public BackstageViewControl BackstageView
        {
            get
            {
                if (Parent is null)
                {
                    return null;
                }

                // The expected chain is this control, then the client control, then the backstage
                // view, so any other grandparent gives null.
                return Parent.Parent as BackstageViewControl;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // The BackstageView getter is read twice here, so the parent chain is walked again for
            // the draw call.
            if (BackstageView is not null)
            {
                BackstageViewPainter.DrawBackstageViewImage(e, this, BackstageView);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            SuspendLayout();

            ForeColor = System.Drawing.Color.Transparent;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Name = "RibbonApplicationUserControl";

            ResumeLayout(false);
        }
    }
}
