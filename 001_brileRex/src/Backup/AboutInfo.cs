/*
 * Shows an about panel: a white user control holding one panel with three labels, whose fonts,
 * positions, sizes and text come from the control's resources. The constructor first lets the
 * designer code build these controls, then edits the text of the public label and adds the
 * executing assembly's file version to the version label.
 */
using System;
using System.Drawing;
using System.Diagnostics;
using System.Reflection;
using System.ComponentModel;
using System.Resources;
using IXVEVO.CUE.Windows.Controls.LimitedL10N;

namespace IXVEVO.CUE.Gallery.Backup
{
	public class AboutInfo : UserControl
	{
		public  Label				_HPLabel;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private Panel                _InfoPanel;
		private Label                _VersionLabel;
		private Label                _SonicLabel;
		private Container components = null;

		public AboutInfo()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();

			_HPLabel.Text = _HPLabel.Text.Replace("2004", "2005");
			// Runs after InitializeComponent, so the version is added after the resource text with
			// a space between them.
			_VersionLabel.Text = _VersionLabel.Text + " " + GetVersion();
		}

		/// <summary>
		/// The version comes from the assembly manifest (AssemblyInfo.cs).
		/// Get the file version of the executing assembly. 
		/// </summary>
		string GetVersion()
		{
			// Reads the version resource of the file behind the assembly's first module.
			FileVersionInfo fvi = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName);

			return fvi.FileVersion;
		}


		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			// Runs whether or not disposing is true, so the base control is always released.
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(AboutInfo));
			this._InfoPanel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Panel();
			this._SonicLabel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Label();
			this._HPLabel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Label();
			this._VersionLabel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Label();
			this._InfoPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// _InfoPanel
			// 
			this._InfoPanel.AutoScrollMargin = new System.Drawing.Size(0, 0);
			this._InfoPanel.AutoScrollMinSize = new System.Drawing.Size(0, 0);
			this._InfoPanel.BackColor = System.Drawing.Color.White;
			this._InfoPanel.Controls.Add(this._SonicLabel);
			this._InfoPanel.Controls.Add(this._HPLabel);
			this._InfoPanel.Controls.Add(this._VersionLabel);
			this._InfoPanel.Font = ((System.Drawing.Font)(resources.GetObject("_InfoPanel.Font")));
			this._InfoPanel.Location = ((System.Drawing.Point)(resources.GetObject("_InfoPanel.Location")));
			this._InfoPanel.Name = "_InfoPanel";
			this._InfoPanel.Size = ((System.Drawing.Size)(resources.GetObject("_InfoPanel.Size")));
			this._InfoPanel.TabIndex = 0;
			// 
			// _SonicLabel
			// 
			this._SonicLabel.Font = ((System.Drawing.Font)(resources.GetObject("_SonicLabel.Font")));
			this._SonicLabel.Image = null;
			this._SonicLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this._SonicLabel.Location = ((System.Drawing.Point)(resources.GetObject("_SonicLabel.Location")));
			this._SonicLabel.Name = "_SonicLabel";
			this._SonicLabel.Size = ((System.Drawing.Size)(resources.GetObject("_SonicLabel.Size")));
			this._SonicLabel.TabIndex = 3;
			this._SonicLabel.Text = resources.GetString("_SonicLabel.Text");
			// 
			// _HPLabel
			// 
			this._HPLabel.Font = ((System.Drawing.Font)(resources.GetObject("_HPLabel.Font")));
			this._HPLabel.Image = null;
			this._HPLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this._HPLabel.Location = ((System.Drawing.Point)(resources.GetObject("_HPLabel.Location")));
			this._HPLabel.Name = "_HPLabel";
			this._HPLabel.Size = ((System.Drawing.Size)(resources.GetObject("_HPLabel.Size")));
			this._HPLabel.TabIndex = 1;
			this._HPLabel.Text = resources.GetString("_HPLabel.Text");
			// 
			// _VersionLabel
			// 
			this._VersionLabel.Font = ((System.Drawing.Font)(resources.GetObject("_VersionLabel.Font")));
			this._VersionLabel.Image = null;
			this._VersionLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this._VersionLabel.Location = ((System.Drawing.Point)(resources.GetObject("_VersionLabel.Location")));
			this._VersionLabel.Name = "_VersionLabel";
			this._VersionLabel.Size = ((System.Drawing.Size)(resources.GetObject("_VersionLabel.Size")));
			this._VersionLabel.TabIndex = 0;
			this._VersionLabel.Text = resources.GetString("_VersionLabel.Text");
			// 
			// AboutInfo
			// 
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this._InfoPanel);
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "AboutInfo";
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this._InfoPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
