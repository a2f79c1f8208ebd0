using System.IO;
using UnityEngine;

namespace QuadaTix.Framework
{
	/// <summary>
	/// File access for full paths.
	/// </summary>
	public class DataStorage : Singleton<DataStorage>
	{
		public bool FileExists(string path)
		{
			return File.Exists(path);
		}

		public void DeleteFile(string path)
		{
			File.Delete(path);
		}

		public void CreateFolder(string path)
		{
			Directory.CreateDirectory(path);
		}

		/// <summary>
		/// Null when there is no such file.
		/// </summary>
		public Texture2D LoadPngToTexture2d(string path)
		{
			if (!FileExists(path))
			{
				return null;
			}
			Texture2D texture = new Texture2D(2, 2);
			texture.LoadImage(File.ReadAllBytes(path));
			return texture;
		}

		public void SaveTextureToFile(Texture2D texture, string path)
		{
			File.WriteAllBytes(path, texture.EncodeToPNG());
		}
	}
}
