using System;

namespace IXVEVO.CUE.Gallery.Backup
{
    /// <summary>
    /// EventArgs specifically for when the backup is finished.
    /// </summary>
    public class BackupFinishedEventArgs : EventArgs
    {
        private int _DiscNumber;
        private bool _Finished = false;
        private bool _FreeSpaceDepleted = false;

        /// <summary>
        /// Constructor.
        /// </summary>
        public BackupFinishedEventArgs(bool finished, int discNumber, bool freeSpaceDepleted)
        {
            // Values are stored as given, with no check on the disc number. Both flags stay
            // writable through their setters after construction.
            _Finished = finished;
            _DiscNumber = discNumber;
            _FreeSpaceDepleted = freeSpaceDepleted;
        }

        /// <summary>
        /// Determines whether the backup has finished or not.
        /// </summary>
        public bool Finished
        {
            get
            {
                return _Finished;
            }
            set
            {
                _Finished = value;                
            }
        }

        /// <summary>
        /// Determines whether the disc is full.
        /// </summary>
        public bool FreeSpaceDepleted
        {
            get
            {
                return _FreeSpaceDepleted;
            }
            // Independent of Finished. Setting one flag never changes the other.
            set
            {
                _FreeSpaceDepleted = value;
            }
        }
    }
}
