// Stand-in for the Unity engine's textures: Texture, Texture2D. Plain: a texture keeps its size and, when it was
// made from downloaded image data, that data (its size read from the PNG or JPEG header); no pixels are decoded.
using System;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width { get; set; }
		public int height { get; set; }
	}

	public class Texture2D : Texture
	{
		private byte[] m_png;

		public Texture2D(int width, int height) { this.width = width; this.height = height; }

		// Made from image data (WWW.texture): keeps the data when it is a PNG, takes the size from the header.
		internal void Decode(byte[] data)
		{
			if (IsPng(data))
			{
				m_png = (byte[])data.Clone();
				width = BigEndian(data, 16, 4);
				height = BigEndian(data, 20, 4);
			}
			else if (data.Length > 3 && data[0] == 0xFF && data[1] == 0xD8)
			{
				// JPEG: the size is in the first start-of-frame segment (markers C0 to CF, except C4, C8 and CC).
				for (int i = 2; i + 9 < data.Length && data[i] == 0xFF;)
				{
					byte marker = data[i + 1];
					if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
					{
						height = BigEndian(data, i + 5, 2);
						width = BigEndian(data, i + 7, 2);
						break;
					}
					i += 2 + BigEndian(data, i + 2, 2);
				}
			}
		}

		/// <summary>The PNG data the texture was made from; this stand-in keeps no pixels to encode otherwise.</summary>
		public byte[] EncodeToPNG()
		{
			if (m_png == null) throw new NotSupportedException("Texture2D.EncodeToPNG: this stand-in keeps no pixels; only a texture made from PNG data can be encoded (" + name + ")");
			return (byte[])m_png.Clone();
		}

		internal static bool IsImage(byte[] d) { return d != null && (IsPng(d) || (d.Length > 3 && d[0] == 0xFF && d[1] == 0xD8)); }
		internal static Texture2D FromImage(byte[] data, string name) { Texture2D t = new Texture2D(2, 2) { name = name }; t.Decode(data); return t; }

		private static bool IsPng(byte[] d)
		{
			return d.Length >= 24 && d[0] == 0x89 && d[1] == (byte)'P' && d[2] == (byte)'N' && d[3] == (byte)'G' && d[12] == (byte)'I' && d[13] == (byte)'H' && d[14] == (byte)'D' && d[15] == (byte)'R';
		}

		private static int BigEndian(byte[] d, int offset, int count)
		{
			int v = 0;
			for (int i = 0; i < count; i++) v = (v << 8) | d[offset + i];
			return v;
		}
	}
}
