namespace Fennedor.Windows.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up the images of the main window.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Fennedor.Windows.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static DevExpress.Utils.Svg.SvgImage delete {
            get {
                return (DevExpress.Utils.Svg.SvgImage)ResourceManager.GetObject("delete", resourceCulture);
            }
        }
        
        internal static DevExpress.Utils.Svg.SvgImage settings {
            get {
                return (DevExpress.Utils.Svg.SvgImage)ResourceManager.GetObject("settings", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap new_mail_32 {
            get {
                return (System.Drawing.Bitmap)ResourceManager.GetObject("new_mail_32", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap reply_32 {
            get {
                return (System.Drawing.Bitmap)ResourceManager.GetObject("reply_32", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap forward_32 {
            get {
                return (System.Drawing.Bitmap)ResourceManager.GetObject("forward_32", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap reply_all2_32 {
            get {
                return (System.Drawing.Bitmap)ResourceManager.GetObject("reply_all2_32", resourceCulture);
            }
        }
    }
}
