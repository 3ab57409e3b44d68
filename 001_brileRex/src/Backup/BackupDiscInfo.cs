/*
 * Holds one backup disc's details: a flag, a drive string and a source path. Each setter writes
 * only when the new value differs. BackupDiscInfoArray wraps an array of these so they travel as
 * one object.
 */
namespace IXVEVO.CUE.Gallery.Backup
{
	public class BackupDiscInfo
	{
		private bool _MemoriesDisc;
		private string _DiscDrive;
		private string _SourcePath;

		public BackupDiscInfo()
		{
		}

		public bool IsMemoriesDisc
		{
			get
			{
				return _MemoriesDisc;
			}

			set
			{
				if (_MemoriesDisc != value)
				{
					_MemoriesDisc = value;
				}
			}
		}
		

		public string DiscDrive
		{
			get
			{
				return _DiscDrive;
			}

			set
			{
				if (_DiscDrive != value)
				{
					_DiscDrive = value;
				}
			}
		}

		public string SourcePath
		{
			get
			{
				return _SourcePath;
			}

			set
			{
				if (_SourcePath != value)
				{
					_SourcePath = value;
				}
			}
		}

		
	}

    public class BackupDiscInfoArray
    {
        /// <summary>
        /// Public field. The constructor stores the caller's array reference, so changes made
        /// through either are seen by both.
        /// </summary>
        public BackupDiscInfo[] BackupDiscs;

        public  BackupDiscInfoArray()
        { }

        public BackupDiscInfoArray(BackupDiscInfo[] backupDiscs)
        {
            BackupDiscs = backupDiscs;
        }
    }
	
}
