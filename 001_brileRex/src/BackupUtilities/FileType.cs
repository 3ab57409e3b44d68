using System;
using System.IO;

namespace IXVEVO.CUE.Gallery.BackupUtilities
{
	/// <summary>
	/// Tells images, videos and audio files apart by their extension.
	/// </summary>
	public class FileType
	{
		#region Private Data
		private static readonly string[] _ImageExtensions = { ".jpg", ".jpeg", ".jpe", ".bmp", ".gif", ".png", ".tif", ".tiff", ".pcx", ".tga", ".psd", ".fpx" };
		private static readonly string[] _VideoExtensions = { ".avi", ".mpg", ".mpeg", ".mov", ".qt", ".wmv", ".asf", ".mp4", ".m4v", ".3gp" };
		private static readonly string[] _AudioExtensions = { ".wav", ".mp3", ".wma", ".aif", ".aiff", ".au", ".mid", ".midi", ".m4a" };
		#endregion

		#region Public Functions
		/// <summary>
		/// True for a still image file.
		/// </summary>
		public static bool IsImage(string path)
		{
			return HasExtension(path, _ImageExtensions);
		}

		/// <summary>
		/// True for a video file.
		/// </summary>
		public static bool IsVideo(string path)
		{
			return HasExtension(path, _VideoExtensions);
		}

		/// <summary>
		/// True for an audio file.
		/// </summary>
		public static bool IsAudio(string path)
		{
			return HasExtension(path, _AudioExtensions);
		}
		#endregion

		#region Private Functions
		private static bool HasExtension(string path, string[] extensions)
		{
			return Array.IndexOf(extensions, Path.GetExtension(path).ToLower()) >= 0;
		}
		#endregion
	}
}
