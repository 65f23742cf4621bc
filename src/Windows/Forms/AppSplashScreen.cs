/*
 * Builds the splash content in code: a bold title and a version line taken from
 * App.Instance.Version, in a 450 by 250 client area.
 */
namespace Fennedor.Windows.Forms
{
    using System.Drawing;
    using System.Windows.Forms;
    using DevExpress.XtraEditors;
    using DevExpress.XtraSplashScreen;

    /// <summary>
    /// Shown by SplashScreenManager while the main window starts.
    /// </summary>
    public class AppSplashScreen : SplashScreen
    {
        public AppSplashScreen()
        {
            // Both labels start at x 30 and are 390 wide, which leaves 30 pixels on each side of
            // the 450-wide area.
            var labelTitle = new LabelControl
            {
                Text = "FENNEDOR for Windows",
                Location = new Point(30, 80),
                Size = new Size(390, 30)
            };
            labelTitle.Appearance.Font = new Font("Segoe UI", 16F, FontStyle.Bold);
            labelTitle.Appearance.Options.UseFont = true;

            var labelVersion = new LabelControl
            {
                Text = "Version " + App.Instance.Version,
                Location = new Point(30, 120),
                Size = new Size(390, 20)
            };

            ClientSize = new Size(450, 250);
            Controls.Add(labelTitle);
            Controls.Add(labelVersion);
        }
    }
}
