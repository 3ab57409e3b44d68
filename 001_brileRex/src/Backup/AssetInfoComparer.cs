/*
 * Orders AssetInfoProxy objects by FileSize, ascending unless descendingSort is set. If either
 * object is null or is not an AssetInfoProxy, the pair compares as equal.
 */
using System;
using System.Collections;

using IXVEVO.CUE.Gallery.AssetManagement;

namespace IXVEVO.CUE.Gallery.Backup
{
	/// <summary>
	/// Summary description for AssetInfoComparer.
	/// </summary>
	public class AssetInfoComparer : IComparer
	{
		public bool descendingSort;
		#region IComparer Members

		int IComparer.Compare(object x, object y)
		{
			AssetInfoProxy infoX = x as AssetInfoProxy;
			AssetInfoProxy infoY = y as AssetInfoProxy;
			if (infoX == null || infoY == null)
			{
				return 0;
			}

			if (descendingSort)
			{
				return infoY.FileSize.CompareTo(infoX.FileSize);
			}
			else
			{
				return infoX.FileSize.CompareTo(infoY.FileSize);
			}

		}

		#endregion
	}
}
