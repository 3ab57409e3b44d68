using System;
using System.Collections;
using System.Globalization;

namespace IXVEVO.CUE.Gallery.Backup
{
	/// <summary>
	/// Compares path/filename strings with attached UTC date/time stamp.
	/// </summary>
	internal class SourcePathDateComparer : IComparer
	{
		/// <summary>
		/// Comparer: Whole String In Ascending Order
		/// </summary>
		/// <param name="x">A String that contains the name of the first file to compare.</param>
		/// <param name="y">A String that contains the name of the second file to compare.</param>
		public int  Compare (object x, object y)
		{
			// A non-string argument becomes null here and fails at the Length read below.
			string csX = x as string;		// Compare first file
			string csY = y as string;		// Compare second file
		
			// Both strings must be at least 25 characters. Only the text after the stamp is
			// compared. For lengths 40 and 30, up to 15 characters are compared.
			return String.Compare(	csX, 
									25,		// ignore date/time stamp
									csY,
									25,		// ignore date/time stamp
									Math.Max(csX.Length, csY.Length) - 25, // length of the longer filename w/ ignore
									true,  // case insensitive
									CultureInfo.CurrentCulture );
		}
	} // SourcePathDateComparer
}
