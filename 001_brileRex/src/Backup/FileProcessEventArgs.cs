/*
 * Carries progress for a file step: seconds remaining, files remaining, total file count and the
 * current file's path. PercentDone is derived from the two counts rather than stored, so changing
 * either count through its setter changes the percentage reported.
 */
using System;


namespace IXVEVO.CUE.Gallery.Backup
{
	/// <summary>
	/// Summary description for FileProcessEventArgs.
	/// </summary>
	public class FileProcessEventArgs
	{
		#region Member Variables
		private int _EstimatedTimeRemaining; //seconds
		private int _TotalFileCountRemaining;
		private int _TotalFileCount;
		private string _CurrentFilePath;
		#endregion

		#region Constructors
		public FileProcessEventArgs(int estimatedTimeRemaining, int totalFileCountRemaining, int totalFileCount, string currentFilePath)
		{
			_EstimatedTimeRemaining = estimatedTimeRemaining;
			_TotalFileCountRemaining = totalFileCountRemaining;
			_TotalFileCount = totalFileCount;
			_CurrentFilePath = currentFilePath;
		}
		#endregion

		#region Public Properties

		public int EstimatedTimeRemaining
		{
			get
			{
				return _EstimatedTimeRemaining;
			}
			set
			{
				_EstimatedTimeRemaining = value;
			}
		}

		public int TotalFileCountRemaining
		{
			get
			{
				return _TotalFileCountRemaining;
			}
			set
			{
				_TotalFileCountRemaining = value;
			}
		}

		public int TotalFileCount
		{
			get
			{
				return _TotalFileCount;
			}
			set
			{
				_TotalFileCount = value;
			}
		}


		public string CurrentFilePath
		{
			get
			{
				return _CurrentFilePath;
			}
			set
			{
				_CurrentFilePath = value;
			}
		}

		public int PercentDone
		{
			get
			{
				// A total below 1 reports 100, which also keeps the division below from dividing
				// by zero.
				if (_TotalFileCount >= 1)
				{
					// The double cast keeps integer division from truncating; with 8 files and 3
					// remaining, (8-3)/8*100 = 62.5, and Convert.ToInt32 rounds half to even,
					// giving 62.
					double dPercentDone = ((double)(_TotalFileCount - _TotalFileCountRemaining) / _TotalFileCount) *100;
					return Convert.ToInt32(dPercentDone);
				}
				else
					return 100;
			}
		}
		#endregion
	}
}
