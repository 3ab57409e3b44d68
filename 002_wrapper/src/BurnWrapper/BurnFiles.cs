using System;
using System.Collections;

namespace IXVEVO.CUE.Gallery.BurnWrapper
{
	/// <summary>
	/// The files and folders to be written
	/// </summary>
	public class BurnFiles : CollectionBase
	{
		/// <summary>
		/// Adds a file
		/// </summary>
		public int Add(BurnFile file)
		{
			// Returns the index of the new entry.
			return InnerList.Add(file);
		}

		/// <summary>
		/// Tells if a file already goes to a path on the medium
		/// </summary>
		/// <param name="destinationName">Path on the medium</param>
		public bool Contains(string destinationName)
		{
			foreach (BurnFile file in InnerList)
			{
				// The comparison ignores case, so "\A.JPG" and "\a.jpg" count as the same
				// destination.
				if (String.Compare(file.DestinationFileName, destinationName, true) == 0)
					return true;
			}
			return false;
		}
	}
}
