/*
 * Holds the backup tab's trace switch, which is created lazily on first access, and three flags
 * copied from it for performance, info and warning logging.
 */
using IXVEVO.CUE.Utilities.Diagnostics;
using IXVEVO.CUE.Utilities;
using IXVEVO.CUE.Windows.Controls.LimitedL10N;
using IXVEVO.CUE.Utilities.InteropServices.ContextManager;

namespace IXVEVO.CUE.Gallery.Backup
{
    public class Tracing
    {
        private static TraceOptionSwitch _BackupTraceSwitch = null;
			
        public static TraceOptionSwitch BackupTraceSwitch
        {
            get 
            {
                if (_BackupTraceSwitch == null)
                {
                    _BackupTraceSwitch = new TraceOptionSwitch("renvalio.trcf", "Backup", "Backup tab");
                }
							
                return _BackupTraceSwitch;
            }
        }
			
        /// <summary>
        /// Static initializers run in declaration order, so _BackupTraceSwitch is set to null
        /// before these read the property. Each flag is read once, when the type is initialized.
        /// </summary>
        internal static bool _perfBackupLog		 = BackupTraceSwitch.Performance;
        internal static bool _infoBackupLog		 = BackupTraceSwitch.Info;
        internal static bool _warningBackupLog		 = BackupTraceSwitch.Warning;
    }
}
