/*
 * Describes one medium or drive as settable properties, with no checks or logic.
 * HardDiscWrapper.GetMediaInfo fills the space fields in megabytes and sets the flags from its
 * drive probes. Counts and sizes start at -1, a value no real count or size can equal; FreeSpace
 * starts at 0 and Disc at MediaKind.NONE.
 */
namespace IXVEVO.CUE.Gallery.BurnWrapper
{
    public class MediaInfo
    {
        private bool _isBlank = false;
        private bool _isReadWrite = false;
        private bool _isWritable = false;
        private bool _isSystem = false;
        private bool _isUsable = false;
        private bool _isErasable = false;
        private bool _isProtected = false;
        /// <summary>
        /// Public as a field as well as through TotalTracks, so it can be changed without going
        /// through the property.
        /// </summary>
        public int _TotalTracks = -1;
        private long _UsedSectors = -1;
        private long _TotalSectors = -1;
        private long _FreeSectors = -1;
        /// <summary>
        /// Stays -1 unless set; GetMediaInfo stores it in megabytes, so 1,000,000,000 bytes becomes
        /// 953.
        /// </summary>
        private long _TotalSpace = -1;
        /// <summary>
        /// Starts at 0 rather than -1, so an object that was never filled reads as having no free
        /// space.
        /// </summary>
        private long _FreeSpace = 0;
        /// <summary>
        /// Not derived from the other two fields; whoever fills the object must set it, as
        /// GetMediaInfo does with total minus free.
        /// </summary>
        private long _UsedSpace = -1;
        private MediaKind _Disc = MediaKind.NONE;

        public MediaKind Disc
        {
            get
            {
                return _Disc;
            }
            set
            {
                _Disc = value;
            }
        }
        public bool Blank
        {
            get
            {
                return _isBlank;
            }
            set
            {
                _isBlank = value;
            }
        }
        public bool ReadWrite
        {
            get
            {
                return _isReadWrite;
            }
            set
            {
                _isReadWrite = value;
            }
        }
        public bool Writable
        {
            get
            {
                return _isWritable;
            }
            set
            {
                _isWritable = value;
            }
        }
        /// <summary>
        /// GetMediaInfo sets this from DriveInfo.IsSystemDrive, which compares only the drive
        /// letter with %SystemDrive%.
        /// </summary>
        public bool System
        {
            get
            {
                return _isSystem;
            }
            set
            {
                _isSystem = value;
            }
        }
        /// <summary>
        /// In GetMediaInfo, true only with more than 1 MB free; Writable is probed only when this
        /// is true.
        /// </summary>
        public bool Usable
        {
            get
            {
                return _isUsable;
            }
            set
            {
                _isUsable = value;
            }
        }
        public bool Erasable
        {
            get
            {
                return _isErasable;
            }
            set
            {
                _isErasable = value;
            }
        }
        public bool Protected
        {
            get
            {
                return _isProtected;
            }
            set
            {
                _isProtected = value;
            }
        }
        public int TotalTracks
        {
            get
            {
                return _TotalTracks;
            }
            set
            {
                _TotalTracks = value;
            }
        }
        public long UsedSectors
        {
            get
            {
                return _UsedSectors;
            }
            set
            {
                _UsedSectors = value;
            }
        }
        public long FreeSectors
        {
            get
            {
                return _FreeSectors;
            }
            set
            {
                _FreeSectors = value;
            }
        }
        public long TotalSectors
        {
            get
            {
                return _TotalSectors;
            }
            set
            {
                _TotalSectors = value;
            }
        }
        public long TotalSpace
        {
            get
            {
                return _TotalSpace;
            }
            set
            {
                _TotalSpace = value;
            }
        }
        public long FreeSpace
        {
            get
            {
                return _FreeSpace;
            }
            set
            {
                _FreeSpace = value;
            }
        }

        public long UsedSpace
        {
            get
            {
                return _UsedSpace;
            }
            set
            {
                _UsedSpace = value;
            }
        }
    }

}
