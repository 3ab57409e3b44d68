/*
 * Checks that a host built with an empty string shows the backup intro in its work area, and shows
 * the backup sub-tab but not the recover one in its left panel.
 */
using System.Windows.Forms;
using IXVEVO.CUE.Gallery.Backup;
using IXVEVO.CUE.Gallery.Host;
using Xunit;

namespace IXVEVO.CUE.Gallery.Tests
{
	public class ComponentStartTests : GalleryTest
	{
		[Fact]
		public void StartsOnTheBackupIntro()
		{
			using (GalleryHost host = new GalleryHost(""))
			{
				Control workArea = host.Controls[0], controlArea = host.Controls[1];
				host.Show();
				Assert.True(Find<BackupIntroControl>(workArea).Visible);
				LeftPanelControl left = Find<LeftPanelControl>(controlArea);
				Assert.True(Find<BackupSubTabControl>(left).Visible);
				Assert.False(Find<RecoverSubTabControl>(left).Visible);
			}
		}
	}
}
