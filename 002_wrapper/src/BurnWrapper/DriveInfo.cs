/*
 * Queries a drive through Win32 and the file system: free and total space via GetDiskFreeSpaceEx,
 * the volume label via GetVolumeInformation, a match against %SystemDrive%, and whether a
 * temporary file can be created and deleted on it. Each method takes a drive string, works on its
 * own and keeps no state between calls.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Text;

namespace IXVEVO.CUE.Gallery.BurnWrapper
{
    public class DriveInfo
    {
        [DllImport("Kernel32.dll", SetLastError = true)]
        private static extern uint GetDiskFreeSpaceEx(
                                 string directoryName,
                                 ref ulong freeBytesAvailableToCaller,
                                 ref ulong lpTotalNumberOfBytes,
                                 ref ulong lpTotalNumberOfFreeBytes
                                                      );

        [DllImport("kernel32.dll")]
        private static extern long GetVolumeInformation
            (string PathName, StringBuilder VolumeNameBuffer, uint VolumeNameSize,
            ref uint VolumeSerialNumber, ref uint MaximumComponentLength, ref uint FileSystemFlags,
            StringBuilder FileSystemNameBuffer, uint FileSystemNameSize);

     
        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        private static extern int GetLastError();

        /// <summary>
        /// freeSpace receives the bytes free to the calling user, which can be less than
        /// totalFreeBytes under quotas. Both outputs are divided by 1048576 (1024 * 1024) and
        /// truncated, so 5,000,000 bytes comes back as 4 megabytes.
        /// </summary>
        public void GetDiscSpaceDetails(String drive,ref ulong  freeSpace, ref ulong  totalSpace)
        {
            ulong totalFreeBytes = 0;
            GetDiskFreeSpaceEx(drive, ref freeSpace, ref totalSpace, ref totalFreeBytes);
            freeSpace = freeSpace / 1048576;
            totalSpace = totalSpace / 1048576;
        }

        public bool IsSystemDrive(string drive)
        {
            bool issystemDrive = false;

            try
            {
                // Now let's get the windows system drive
                string WindowsVolume;
                WindowsVolume = Environment.ExpandEnvironmentVariables("%SystemDrive%");
                // Only the first character is compared, case-insensitively, so "c:", "C:\" and
                // "Cx" all match a system drive of "C:"; any exception, such as from an empty
                // drive string, yields false.
                if (WindowsVolume.Substring(0, 1).ToLower() == drive.Substring(0, 1).ToLower())
                {
                    issystemDrive = true;
                }
            }
            catch
            {
                issystemDrive = false;
            }

            return issystemDrive;
        }
        public bool IsWritableDrive(string drive)
        {
            bool isWritable = false;

            try
            {
                // The drive is expected without a trailing separator, so "E:" gives
                // "E:\<guid>.tmp"; the GUID keeps the probe from hitting an existing file. The
                // result is true only when the file was written and then deleted, and any
                // exception gives false.
                string _filePath = drive + Path.DirectorySeparatorChar + Guid.NewGuid().ToString() + ".tmp";
                StreamWriter sw = new StreamWriter(_filePath, true);
                sw.WriteLine(DateTime.Now.ToString());
                sw.Close();
                if (File.Exists(_filePath))
                {
                    File.Delete(_filePath);
                    isWritable = true;
                }
            }
            catch
            {
                isWritable = false;
            }

            return isWritable;
        }
        public string GetVolumeName(string drive)
        {
            // GetVolumeInformation needs a root path such as "E:\"; the label is read into a
            // 256-character buffer, and the serial number, flags and file-system name are
            // discarded.
            drive += "\\";

            uint serialNumber = 0;
            uint maxCompLenght = 0;
            uint sysFlags = 0;

            StringBuilder volumeNameBuffer = new StringBuilder(256),
                          fileSystemNameBuffer = new StringBuilder(256);

            GetVolumeInformation(drive, volumeNameBuffer, (uint)volumeNameBuffer.Capacity,
                ref serialNumber,
                ref maxCompLenght,
                ref sysFlags,
                fileSystemNameBuffer, (uint)fileSystemNameBuffer.Capacity);

            return Convert.ToString(volumeNameBuffer);
        }

           }
}
