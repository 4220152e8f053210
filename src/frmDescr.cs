/*
 * Edits the text fields of one channel in the channel array passed in by the panel. The read-only
 * txtCan holds that channel's index, and each text box writes its field back on every change. A
 * close by the user only hides the window, so the same instance can be shown again.
 */
using System;
using System.Windows.Forms;

namespace lanteto.IO.Digital
{
	/// <summary>
	/// Descrizione del canale sotto il mouse; le modifiche vanno nel canale mostrato in txtCan
	/// </summary>
	public class frmDescr : System.Windows.Forms.Form
	{
		public frmDIO refFormDIO;			// form del chiamante
		public System.Windows.Forms.TextBox txtCan;
		public System.Windows.Forms.TextBox txtCanalePLC;
		public System.Windows.Forms.TextBox txtDescrizione;
		public System.Windows.Forms.TextBox txtSimbolo;
		private System.Windows.Forms.Label lblCan;
		private System.Windows.Forms.Label lblCanalePLC;
		private System.Windows.Forms.Label lblDescrizione;
		private System.Windows.Forms.Label lblSimbolo;

		private DigitalChannel[] statoCanali;

		public frmDescr(DigitalChannel[] StatoCanali)
		{
			statoCanali = StatoCanali;
			InitializeComponent();
		}

		#region Designer generated code
		private void InitializeComponent()
		{
			this.lblCan = new System.Windows.Forms.Label();
			this.txtCan = new System.Windows.Forms.TextBox();
			this.lblCanalePLC = new System.Windows.Forms.Label();
			this.txtCanalePLC = new System.Windows.Forms.TextBox();
			this.lblDescrizione = new System.Windows.Forms.Label();
			this.txtDescrizione = new System.Windows.Forms.TextBox();
			this.lblSimbolo = new System.Windows.Forms.Label();
			this.txtSimbolo = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// lblCan
			// 
			this.lblCan.Location = new System.Drawing.Point(8, 11);
			this.lblCan.Name = "lblCan";
			this.lblCan.Size = new System.Drawing.Size(80, 16);
			this.lblCan.Text = "Canale";
			// 
			// txtCan
			// 
			this.txtCan.Location = new System.Drawing.Point(96, 8);
			this.txtCan.Name = "txtCan";
			this.txtCan.ReadOnly = true;
			this.txtCan.Size = new System.Drawing.Size(48, 20);
			this.txtCan.TabIndex = 0;
			// 
			// lblCanalePLC
			// 
			this.lblCanalePLC.Location = new System.Drawing.Point(8, 37);
			this.lblCanalePLC.Name = "lblCanalePLC";
			this.lblCanalePLC.Size = new System.Drawing.Size(80, 16);
			this.lblCanalePLC.Text = "Canale PLC";
			// 
			// txtCanalePLC
			// 
			this.txtCanalePLC.Location = new System.Drawing.Point(96, 34);
			this.txtCanalePLC.Name = "txtCanalePLC";
			this.txtCanalePLC.Size = new System.Drawing.Size(160, 20);
			this.txtCanalePLC.TabIndex = 1;
			this.txtCanalePLC.TextChanged += new System.EventHandler(this.txt_TextChanged);
			// 
			// lblDescrizione
			// 
			this.lblDescrizione.Location = new System.Drawing.Point(8, 63);
			this.lblDescrizione.Name = "lblDescrizione";
			this.lblDescrizione.Size = new System.Drawing.Size(80, 16);
			this.lblDescrizione.Text = "Descrizione";
			// 
			// txtDescrizione
			// 
			this.txtDescrizione.Location = new System.Drawing.Point(96, 60);
			this.txtDescrizione.Name = "txtDescrizione";
			this.txtDescrizione.Size = new System.Drawing.Size(160, 20);
			this.txtDescrizione.TabIndex = 2;
			this.txtDescrizione.TextChanged += new System.EventHandler(this.txt_TextChanged);
			// 
			// lblSimbolo
			// 
			this.lblSimbolo.Location = new System.Drawing.Point(8, 89);
			this.lblSimbolo.Name = "lblSimbolo";
			this.lblSimbolo.Size = new System.Drawing.Size(80, 16);
			this.lblSimbolo.Text = "Simbolo";
			// 
			// txtSimbolo
			// 
			this.txtSimbolo.Location = new System.Drawing.Point(96, 86);
			this.txtSimbolo.Name = "txtSimbolo";
			this.txtSimbolo.Size = new System.Drawing.Size(160, 20);
			this.txtSimbolo.TabIndex = 3;
			this.txtSimbolo.TextChanged += new System.EventHandler(this.txt_TextChanged);
			// 
			// frmDescr
			// 
			this.ClientSize = new System.Drawing.Size(264, 114);
			this.Controls.Add(this.lblCan);
			this.Controls.Add(this.txtCan);
			this.Controls.Add(this.lblCanalePLC);
			this.Controls.Add(this.txtCanalePLC);
			this.Controls.Add(this.lblDescrizione);
			this.Controls.Add(this.txtDescrizione);
			this.Controls.Add(this.lblSimbolo);
			this.Controls.Add(this.txtSimbolo);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "frmDescr";
			this.Text = "Descrizione canale";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmDescr_FormClosing);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		// Ogni casella scrive solo il proprio campo, perche' lbl_MouseMove le riempie una alla volta
		private void txt_TextChanged(object sender, EventArgs e)
		{
			// txtCan must already hold a valid index when any box changes, or the conversion or
			// the array lookup throws.
			DigitalChannel canale = statoCanali[Convert.ToInt32(txtCan.Text)];
			if (sender == txtCanalePLC) canale.CanaleFisico = txtCanalePLC.Text;
			else if (sender == txtDescrizione) canale.Descrizione = txtDescrizione.Text;
			else canale.Simbolo = txtSimbolo.Text;
		}

		// La chiusura nasconde la finestra: frmDIO la mostra di nuovo al prossimo movimento del mouse
		private void frmDescr_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Closes not started by the user, such as application exit, are let through so the
			// form can really close.
			if (e.CloseReason != CloseReason.UserClosing) return;
			e.Cancel = true;
			Hide();
		}
	}
}
