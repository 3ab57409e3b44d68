/*
 * Describes one item to recover: source path, destination path, size and an original flag. Items
 * order by the file-name part of their destination, compared case-insensitively with the invariant
 * culture, so sorting an array of them groups names regardless of folder or letter case.
 */
using System;
using System.IO;
using System.Xml.Serialization;


namespace IXVEVO.CUE.Gallery.Backup
{
	/// <summary>
	/// Summary description for RecoverAsset.
	/// </summary>
	public class RecoverAsset : IComparable
	{
		#region Member Variables
		string _Source;
		string _Destination;
		long _Size;
		bool _IsOriginal;	//Used in recovery.
		#endregion

		#region Constructors
		public RecoverAsset(string source, string destination, long size, bool isOriginal)
		{
			_Source = source;
			_Destination = destination;
			_Size = size;
			_IsOriginal = isOriginal;
		}

		#endregion

		#region IComparable Members
		public int CompareTo(object obj)
		{
			// Any argument that is not a RecoverAsset, null included, throws InvalidCastException
			// instead of returning an order.
			if (obj is RecoverAsset)
			{
				RecoverAsset asset = (RecoverAsset)obj;

				// Both sides reduce to file names: "D:\x\Photo.JPG" and "E:\photo.jpg" compare as
				// 0, because folders are dropped and case is ignored.
				return String.Compare(DestinationName, Path.GetFileName(asset.Destination), true, System.Globalization.CultureInfo.InvariantCulture);
			}
			else
			{
				throw new InvalidCastException("This object is not a recoverable asset");
			}
		}

		#endregion

		#region Public Properties

		///<summary>
		/// The asset's name from the storage system.
		///</summary>
		public string DestinationName
		{
			get
			{
				// Path.GetFileName keeps only the text after the last separator; a destination
				// ending in a separator yields "".
				string retVal = Path.GetFileName(Destination);
				if (retVal.Length > 0)
				{
					return retVal;
				}
				else
				{
					return "";
				}
			}
		}

		public string Source
		{
			get
			{
				return _Source;
			}
			set
			{
				_Source = value;
			}
		}

		public string Destination
		{
			get
			{
				return _Destination;
			}
			set
			{
				_Destination = value;
			}
		}

		public long Size
		{
			get
			{
				return _Size;
			}
			set
			{
				_Size = value;
			}
		}

		public bool IsOriginal
		{
			get
			{
				return _IsOriginal;
			}
			set
			{
				_IsOriginal = value;
			}
		}
		#endregion
	}
}
