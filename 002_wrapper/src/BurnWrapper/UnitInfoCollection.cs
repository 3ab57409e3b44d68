using System.Collections;

namespace IXVEVO.CUE.Gallery.BurnWrapper
{
	/// <summary>
	/// A list of UnitInfo
	/// </summary>
	public class UnitInfoCollection : CollectionBase
	{
		/// <summary>
		/// Unit at an index
		/// </summary>
		public UnitInfo this[int index]
		{
			get { return (UnitInfo)InnerList[index]; }
		}

		/// <summary>
		/// Adds a unit
		/// </summary>
		public int Add(UnitInfo unit)
		{
			return InnerList.Add(unit);
		}

		/// <summary>
		/// Sorts the units by drive letter
		/// </summary>
		public void Sort()
		{
			// Uses UnitInfo.CompareTo, so the order ignores the case of the drive letter.
			InnerList.Sort();
		}
	}
}
