// Stand-in for the signature pad control library (Signature.Pad.SignaturePadView, SignaturePad.Stroke); strokes come from Draw.
using System.IO.Compression;
using SignaturePad;

namespace SignaturePad
{
	/// <summary>One pen stroke; Newtonsoft round-trips it.</summary>
	public class Stroke
	{
		public Color Color { get; set; }
		public IEnumerable<Point> Points { get; set; }
	}
}

namespace Signature.Pad
{
	public class SignaturePadView : ContentView
	{
		public static readonly BindableProperty StrokesProperty = BindableProperty.Create(nameof(Strokes), typeof(IEnumerable<Stroke>),
			typeof(SignaturePadView), Array.Empty<Stroke>(), BindingMode.TwoWay, coerceValue: (_, v) => v ?? Array.Empty<Stroke>());
		public static readonly BindableProperty StrokeColorProperty = BindableProperty.Create(nameof(StrokeColor), typeof(Color), typeof(SignaturePadView), Colors.Black);
		public static readonly BindableProperty StrokeWidthProperty = BindableProperty.Create(nameof(StrokeWidth), typeof(float), typeof(SignaturePadView), 2f);

		public IEnumerable<Stroke> Strokes { get => (IEnumerable<Stroke>)GetValue(StrokesProperty); set => SetValue(StrokesProperty, value); }
		public Color StrokeColor { get => (Color)GetValue(StrokeColorProperty); set => SetValue(StrokeColorProperty, value); }
		public float StrokeWidth { get => (float)GetValue(StrokeWidthProperty); set => SetValue(StrokeWidthProperty, value); }

		public event EventHandler StrokeCompleted;

		/// <summary>A finished stroke in the current StrokeColor (the host's draw command).</summary>
		public void Draw(IEnumerable<Point> points)
		{
			// Strokes arrive only through this call; the control sets no content and takes no
			// touch input, unlike the real pad, which records strokes from the user's finger.
			Strokes = Strokes.Append(new Stroke { Color = StrokeColor, Points = points.ToArray() }).ToList();
			StrokeCompleted?.Invoke(this, EventArgs.Empty);
		}

		public void Clear() => Strokes = Array.Empty<Stroke>();

		/// <summary>PNG of the strokes on a transparent canvas the size of the view (or of the drawing when unsized).</summary>
		public Task<Stream> GetImageStreamAsync()
		{
			var all = Strokes.SelectMany(s => s.Points).ToList();
			int w = (int)Math.Ceiling(Width > 0 ? Width : all.Count > 0 ? all.Max(p => p.X) + StrokeWidth : 1);
			int h = (int)Math.Ceiling(Height > 0 ? Height : all.Count > 0 ? all.Max(p => p.Y) + StrokeWidth : 1);
			var rgba = new byte[w * h * 4];
			var r = Math.Max(StrokeWidth / 2, 0.5f);
			foreach (var s in Strokes)
			{
				var pts = s.Points.ToArray();
				for (int i = 0; i < pts.Length; i++)
				{
					var a = pts[i];
					var b = pts[Math.Min(i + 1, pts.Length - 1)];
					var steps = (int)Math.Ceiling(a.Distance(b)) + 1;
					for (int k = 0; k <= steps; k++)
						Dot(rgba, w, h, a.X + (b.X - a.X) * k / steps, a.Y + (b.Y - a.Y) * k / steps, r, s.Color ?? Colors.Black);
				}
			}
			return Task.FromResult<Stream>(new MemoryStream(Png(rgba, w, h)));
		}

		static void Dot(byte[] rgba, int w, int h, double cx, double cy, float r, Color c)
		{
			for (int y = (int)Math.Max(0, cy - r); y <= Math.Min(h - 1, cy + r); y++)
				for (int x = (int)Math.Max(0, cx - r); x <= Math.Min(w - 1, cx + r); x++)
					if ((x - cx) * (x - cx) + (y - cy) * (y - cy) <= r * r)
					{
						c.ToRgba(out var red, out var green, out var blue, out var alpha);
						var i = (y * w + x) * 4;
						(rgba[i], rgba[i + 1], rgba[i + 2], rgba[i + 3]) = (red, green, blue, alpha);
					}
		}

		static byte[] Png(byte[] rgba, int w, int h)
		{
			var raw = new MemoryStream();
			using (var z = new ZLibStream(raw, CompressionLevel.Fastest, true))
				for (int y = 0; y < h; y++)
				{
					z.WriteByte(0);
					z.Write(rgba, y * w * 4, w * 4);
				}
			var png = new MemoryStream();
			png.Write([137, 80, 78, 71, 13, 10, 26, 10]);
			Chunk(png, "IHDR", [.. BigEndian(w), .. BigEndian(h), 8, 6, 0, 0, 0]);
			Chunk(png, "IDAT", raw.ToArray());
			Chunk(png, "IEND", []);
			return png.ToArray();
		}

		static byte[] BigEndian(int v) => [(byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v];

		static void Chunk(Stream s, string type, byte[] data)
		{
			byte[] body = [.. type.Select(ch => (byte)ch), .. data];
			uint crc = 0xFFFFFFFF;
			foreach (var b in body)
			{
				crc ^= b;
				for (int k = 0; k < 8; k++)
					crc = (crc >> 1) ^ (0xEDB88320 & (uint)-(int)(crc & 1));
			}
			s.Write(BigEndian(data.Length));
			s.Write(body);
			s.Write(BigEndian((int)~crc));
		}
	}
}
