namespace IXVEVO.CUE.Gallery.BurnWrapper
{
	/// <summary>
	/// A file or folder to be written and where it goes on the medium
	/// </summary>
	public class BurnFile
	{
		#region Private Members
		private string _SourceFileName;
		private string _DestinationFileName;
		/// <summary>
		/// A new entry counts as not yet written; the multi-disc write only picks up NEW entries.
		/// </summary>
		private BurnStatus _Status = BurnStatus.NEW;
		/// <summary>
		/// Compared with the free bytes on the medium when files are spread over several discs.
		/// </summary>
		private long _FileSize;
		/// <summary>
		/// An entry is a file unless AddFolder marks it as a folder.
		/// </summary>
		private bool _IsFile = true;
		#endregion

		#region Public Members
		/// <summary>
		/// Full path of the file or folder to write
		/// </summary>
		public string SourceFileName
		{
			get { return _SourceFileName; }
			set { _SourceFileName = value; }
		}

		/// <summary>
		/// Path of the file or folder on the medium
		/// </summary>
		public string DestinationFileName
		{
			get { return _DestinationFileName; }
			set { _DestinationFileName = value; }
		}

		/// <summary>
		/// Burn status of the file
		/// </summary>
		public BurnStatus Status
		{
			get { return _Status; }
			set { _Status = value; }
		}

		/// <summary>
		/// Size in bytes of the file or of the folder's contents
		/// </summary>
		public long FileSize
		{
			get { return _FileSize; }
			set { _FileSize = value; }
		}

		/// <summary>
		/// True for a file, false for a folder
		/// </summary>
		public bool IsFile
		{
			get { return _IsFile; }
			set { _IsFile = value; }
		}
		#endregion
	}
}
