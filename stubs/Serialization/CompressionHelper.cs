// A small working replacement for the level serializer library's Serialization helpers.
using System;
using System.IO;
using System.IO.Compression;

namespace Serialization
{
	public static class CompressionHelper
	{
		/// <summary>Turns a level from LevelSerializer.SerializeLevel back into its bytes.</summary>
		public static byte[] Decompress(string data)
		{
			var output = new MemoryStream();
			using (var inflate = new DeflateStream(new MemoryStream(Convert.FromBase64String(data)), CompressionMode.Decompress))
				inflate.CopyTo(output);
			return output.ToArray();
		}
	}

	public static class UnitySerializer
	{
		/// <summary>Gives back the saved text as the parser reads it, without a byte order mark.</summary>
		public static string UnEscape(string text) => text.TrimStart('\uFEFF');
	}
}
