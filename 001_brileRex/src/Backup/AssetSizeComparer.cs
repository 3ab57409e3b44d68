using System;
using System.Collections;

namespace IXVEVO.CUE.Gallery.Backup
{
    /// <summary>
    /// Compares AssetPlusSize objects by their size.
    /// </summary>
    public class AssetSizeComparer : IComparer
    {
        /// <summary>
        /// Determines if the sort should be in ascending or descending order.
        /// </summary>
        public bool descendingSort;

        /// <summary>
        /// Returns an int based on the comparison of two AssetPlusSize objects x and y regarding the member size.
        /// </summary>
        int IComparer.Compare(object x, object y)
        {
            AssetPlusSize assetPlusSize1 = x as AssetPlusSize;
            AssetPlusSize assetPlusSize2 = y as AssetPlusSize;
			
            // If either argument is null or not an AssetPlusSize, the two compare as equal instead
            // of throwing.
            if (assetPlusSize1 == null || assetPlusSize2 == null)
            {
                return 0;
            }
			
            if (descendingSort)
            {
                // Swapping the operands reverses the order, so the largest size comes first.
                return assetPlusSize2.size.CompareTo(assetPlusSize1.size);
            }

            return assetPlusSize1.size.CompareTo(assetPlusSize2.size);
        }
    }
}
