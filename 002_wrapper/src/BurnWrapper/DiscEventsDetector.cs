using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;


namespace IXVEVO.CUE.Gallery.BurnWrapper
{
	/// <summary>
	/// A hidden window that turns volume arrival and removal broadcasts into media events on the
	/// DiscWriter it was given.
	/// </summary>
	public class DiscEventsDetector : NativeWindow
	{
		/// <summary>
		/// 537 is 0x219, the Windows device-change message; 32772 is 0x8004, complete removal.
		/// </summary>
		const int WM_DEVICECHANGE = 537;
		const int DBT_DEVICEARRIVAL = 0x8000; // system detected a new device
		const int DBT_DEVTYP_VOLUME = 0x00000002; // drive type is logical volume
		const int DBT_DEVICEREMOVECOMPLETE = 32772;

		protected override void WndProc(ref System.Windows.Forms.Message message)
		{
			if (((message.Msg == WM_DEVICECHANGE) && ((int)message.WParam == DBT_DEVICEARRIVAL)) || ((message.Msg == WM_DEVICECHANGE) && ((int)message.WParam == DBT_DEVICEREMOVECOMPLETE)))
			{
				// Offset 4 of the broadcast header holds the device type; only volumes go on to be
				// read as DEV_BROADCAST_VOLUME.
				int devType = Marshal.ReadInt32(message.LParam, 4);

				if (devType == DBT_DEVTYP_VOLUME)
				{
					// Then interpret LParam as a structure of type DEV_BROADCAST_VOLUME
					DEV_BROADCAST_VOLUME devVolume = (DEV_BROADCAST_VOLUME)Marshal.PtrToStructure(message.LParam, typeof(DEV_BROADCAST_VOLUME));

					// Only the lowest set bit is used, so when several drives change at once only
					// the first letter is reported.
					char driveLetter = GetDriveLetterFromMask((ulong)devVolume._UnitMask);

					// Check whether media was inserted into or removed from the drive
					if ((int)message.WParam == DBT_DEVICEREMOVECOMPLETE && _DiscWriter != null)
					{
						_DiscWriter.InvokeEvent(driveLetter.ToString(), MediaEventKinds.MEDIA_REMOVAL);
					}
                    if ((int)message.WParam == DBT_DEVICEARRIVAL && _DiscWriter != null)
					{
						_DiscWriter.InvokeEvent(driveLetter.ToString(), MediaEventKinds.MEDIA_INSERTION);
					}
				}
			}

			// Call the base WndProc function for the default processing
			base.WndProc(ref message);
		}



		public struct DEV_BROADCAST_VOLUME
		{
			// Size of the structure
			public int _Size;

			// Type of the device - DBT_DEVTYP_VOLUME
			public int _DeviceType;
			public int _Reserved;

			// Unit mask of the drives affected. The least significant bit 
			// is drive A, the next bit is B, and so on.
			public int _UnitMask;
		}

		DiscWriter _DiscWriter;
		private CreateParams _CreateParams = new CreateParams() { Caption = String.Empty };
		public DiscEventsDetector()
		{
			// With no parent in CreateParams this is a top-level window, which is what receives
			// the device-change broadcasts.
			this.CreateHandle(_CreateParams);
		}
		public DiscEventsDetector(DiscWriter discWriter)
		{
			this.CreateHandle(_CreateParams);
			_DiscWriter = discWriter;
		}
		/// <summary>
		/// Get the drive letter from the UnitMask of the struct DEV_BROADCAST_VOLUME
		/// </summary>
		/// <param name="unitMask">UnitMask of the struct DEV_BROADCAST_VOLUME</param>
		private char GetDriveLetterFromMask(ulong unitMask)
		{
			char cDriveLetter = '\x0';
			// Example: mask 0x8 has bit 3 set and gives 'D'. With none of the low 26 bits set, the
			// loop stops at 26 and the result is the character after 'Z'.
			while (cDriveLetter < 26)
			{
				if ((unitMask & 0x1) == 0x1)
					break;

				unitMask = unitMask >> 1;
				cDriveLetter++;
			}

			// Offset the drive letter by ASCII value of A 
			return (char)(cDriveLetter + 65);
		}
	}

}
