using System.Reflection;

namespace lanteto.IO.Digital
{
	/// <summary>
	/// Nome e versione della libreria
	/// </summary>
	public class frmAbout : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblVersione;

		public frmAbout()
		{
			InitializeComponent();
			AssemblyName nomeAssembly = typeof(frmAbout).Assembly.GetName();
			lblVersione.Text = nomeAssembly.Name + " " + nomeAssembly.Version;
		}

		#region Designer generated code
		private void InitializeComponent()
		{
			this.lblVersione = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// lblVersione
			// 
			this.lblVersione.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblVersione.Name = "lblVersione";
			this.lblVersione.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// frmAbout
			// 
			this.ClientSize = new System.Drawing.Size(240, 64);
			this.Controls.Add(this.lblVersione);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.Name = "frmAbout";
			this.Text = "About";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
