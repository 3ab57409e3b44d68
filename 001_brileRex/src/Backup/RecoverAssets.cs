/*
 * Wraps an array of RecoverAsset; the parameterless constructor leaves ItemsToRecover null until
 * it is assigned.
 */
using System.Xml.Serialization;


namespace IXVEVO.CUE.Gallery.Backup
{
	/// <summary>
	/// Summary description for RecoverAssets.
	/// </summary>
	public class RecoverAssets
	{
		public RecoverAssets()
		{
		}

		public RecoverAssets(RecoverAsset[] recoverItems)
		{
			ItemsToRecover = recoverItems;
		}
		#region Public data

		public RecoverAsset[] ItemsToRecover;
		#endregion
	}
}
