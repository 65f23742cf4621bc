// Stand-in for DevExpress WinForms (which no registry serves): shared utilities - enums, appearance
// objects, a change-notifying collection, SVG images (rendered with the Svg package), skins/look-and-feel no-ops.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace DevExpress.Utils
{
	public enum DefaultBoolean { True, False, Default }
	public enum VertAlignment { Default, Top, Center, Bottom }
	public enum WordWrap { Default, Wrap, NoWrap }
	public enum ToolTipAnchor { Default, Object, Cursor }

	/// <summary>Collection raising Changed on every modification; adding an item already present moves it to the end.</summary>
	public class DXCollection<T> : Collection<T>
	{
		readonly bool unique;
		public DXCollection() : this(true) { }
		public DXCollection(bool unique) { this.unique = unique; }
		public event EventHandler Changed;
		public void AddRange(IEnumerable<T> items) { foreach (var i in items) Add(i); }
		protected override void InsertItem(int index, T item)
		{
			int old = unique ? IndexOf(item) : -1;
			if (old >= 0) base.RemoveItem(old);
			base.InsertItem(Math.Min(index, Count), item);
			OnChanged();
		}
		protected override void RemoveItem(int index) { base.RemoveItem(index); OnChanged(); }
		protected override void ClearItems() { base.ClearItems(); OnChanged(); }
		protected virtual void OnChanged() => Changed?.Invoke(this, EventArgs.Empty);
	}

	public class AppearanceOptions
	{
		public bool UseFont { get; set; }
		public bool UseTextOptions { get; set; }
	}

	public class TextOptions
	{
		public VertAlignment VAlignment { get; set; }
		public WordWrap WordWrap { get; set; }
	}

	public class AppearanceObject
	{
		public static Font DefaultFont { get; set; } = Control.DefaultFont;
		Font font;
		internal event EventHandler Changed;
		public Font Font { get => font; set { font = value; Changed?.Invoke(this, EventArgs.Empty); } }
		/// <summary>
		/// Options and TextOptions are only held in this stub and no code here reads them, whereas
		/// DevExpress controls honor them when they draw text.
		/// </summary>
		public AppearanceOptions Options { get; } = new AppearanceOptions();
		public TextOptions TextOptions { get; } = new TextOptions();
	}

	public class SerializableAppearanceObject : AppearanceObject { }

	public class KeyShortcut
	{
		public KeyShortcut(Keys key) { Key = key; }
		public Keys Key { get; }
	}

	public class HyperlinkClickEventArgs : EventArgs
	{
		public string Link { get; set; }
		public string Text { get; set; }
	}
	public delegate void HyperlinkClickEventHandler(object sender, HyperlinkClickEventArgs e);

	/// <summary>Named SVG images; FromResources loads manifest resources "prefix.name.svg".</summary>
	public class SvgImageCollection
	{
		readonly Dictionary<string, Svg.SvgImage> images = new Dictionary<string, Svg.SvgImage>(StringComparer.OrdinalIgnoreCase);
		public Svg.SvgImage this[string name] => images.TryGetValue(name, out var i) ? i : null;

		public static SvgImageCollection FromResources(string prefix, Assembly assembly)
		{
			var c = new SvgImageCollection();
			string p = prefix + ".";
			foreach (var res in assembly.GetManifestResourceNames())
			{
				if (!res.StartsWith(p, StringComparison.OrdinalIgnoreCase) || !res.EndsWith(".svg", StringComparison.OrdinalIgnoreCase)) continue;
				using (var s = assembly.GetManifestResourceStream(res))
					c.images[res.Substring(p.Length, res.Length - p.Length - 4)] = new Svg.SvgImage(s);
			}
			return c;
		}

		public Image GetImage(string name, Size size) => this[name]?.Render(size);
	}
}

namespace DevExpress.Utils.Svg
{
	/// <summary>An SVG document kept as bytes; Render draws it into a bitmap of any size (cached per size).</summary>
	[TypeConverter(typeof(SvgImageConverter))]
	public class SvgImage
	{
		readonly byte[] data;
		readonly Dictionary<Size, Bitmap> cache = new Dictionary<Size, Bitmap>();
		global::Svg.SvgDocument doc;

		public SvgImage(Stream stream)
		{
			var ms = new MemoryStream();
			stream.CopyTo(ms);
			data = ms.ToArray();
		}

		global::Svg.SvgDocument Document
		{
			get
			{
				if (doc == null) using (var ms = new MemoryStream(data)) doc = global::Svg.SvgDocument.Open<global::Svg.SvgDocument>(ms);
				return doc;
			}
		}

		public Bitmap Render(Size size)
		{
			if (size.Width <= 0 || size.Height <= 0) return null;
			lock (cache)
			{
				if (cache.TryGetValue(size, out var bmp)) return bmp;
				try { bmp = Document.Draw(size.Width, size.Height); }
				catch { bmp = null; }
				cache[size] = bmp;
				return bmp;
			}
		}
	}

	/// <summary>Lets a .resx hold the SVG file's bytes (base64 byte array).</summary>
	public class SvgImageConverter : TypeConverter
	{
		public override bool CanConvertFrom(ITypeDescriptorContext c, Type t) => t == typeof(byte[]) || base.CanConvertFrom(c, t);
		public override object ConvertFrom(ITypeDescriptorContext c, CultureInfo ci, object v) =>
			v is byte[] b ? new SvgImage(new MemoryStream(b)) : base.ConvertFrom(c, ci, v);
	}
}

namespace DevExpress.Utils.Extensions
{
	/// <summary>Only gives the imported namespace a home; the app uses no member of it.</summary>
	public static class ControlExtensions { }
}

namespace DevExpress.Skins
{
	public static class SkinManager
	{
		/// <summary>
		/// This stub's body is empty, while in DevExpress this call turns on skinned painting of
		/// form title bars and borders.
		/// </summary>
		public static void EnableFormSkins() { }
	}
}

namespace DevExpress.LookAndFeel
{
	public class SkinSvgPalette
	{
		public SkinSvgPalette(string skinName, string name) { SkinName = skinName; Name = name; }
		public string SkinName { get; }
		public string Name { get; }
		public static class Office2019Colorful
		{
			public static SkinSvgPalette Yale { get; } = new SkinSvgPalette("Office 2019 Colorful", "Yale");
		}
	}

	public class UserLookAndFeel
	{
		public static UserLookAndFeel Default { get; } = new UserLookAndFeel();
		public SkinSvgPalette Palette { get; private set; }
		/// <summary>
		/// This stub only records the palette, whereas DevExpress applies the skin and palette to
		/// the controls that use the default look and feel.
		/// </summary>
		public void SetSkinStyle(SkinSvgPalette palette) => Palette = palette;
	}
}
