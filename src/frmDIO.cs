/*
 * Loads up to 120 digital channels from a tab-separated .dio file into StatoCanali and shows each
 * one as a numbered label, an LED picture for inputs and a switch picture for outputs. The
 * StatoFormDIO value decides what clicks do: in configuration they set use, direction and colour,
 * and in I/O mode they force manual values. The same StatoCanali array is handed to frmDescr and
 * to the hardware object picked from the menu, so they all see one shared channel state. External
 * callers drive outputs through SetBit, ResetBit, CopyBit and ToggleBit, which write Stato and
 * push it to hardware, then call UpdateGraphics to repaint.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Text;

    
namespace lanteto.IO.Digital
{
	/// <summary>
	/// Form that holds the channel state, the per-channel controls and the current hardware back
	/// end.
	/// </summary>
	public class frmDIO : System.Windows.Forms.Form
	{
        /// <summary>
        /// Oggetto tramite il quale interagire con la scheda di I/O
        /// </summary>
        public HardwareDIO Hardware
        {
            get { return hardware;}
            set { hardware = value;}
        }

        /// <summary>
        /// Index 0 holds the OFF switch picture and index 1 the ON picture; costruttore fills it
        /// and disegnaSwitch picks by state.
        /// </summary>
        private PictureBox [] immaginiSwitch = new PictureBox[2];
        /// <summary>
        /// The first index is the colour 0..7, in the order rosso, arancio, giallo, verde, azzurro,
        /// blu, viola, bianco; the second is 0 for off and 1 for lit, so Colore must stay within
        /// 0..7.
        /// </summary>
        private PictureBox [,] immaginiLED = new PictureBox[8,2];

        /// <summary>
        /// Size of StatoCanali, and the number of control sets built in every state except 3.
        /// </summary>
        private const int nMaxControlli = 120;
        private int nControlli;							// Numero dei controlli che verranno disegnato
		/// <summary>
		/// Set by leggiFileDIO to the file's first number plus one, or to 120 when reading fails;
		/// StartI_O sets it to 0.
		/// </summary>
		public int nMaxCanali;							// numero massimo di bit utilizzabili

        /// <summary>
        /// The I/O methods call this field directly, so it must never be null; costruttore starts
        /// it as a simulation.
        /// </summary>
        private HardwareDIO hardware;

        /// <summary>
        /// Vettore di 120 elementi contenente la struttura dati con le informazioni sullo stato di ogni canale
        /// </summary>
		public DigitalChannel[] StatoCanali;	
			
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Created in frmDIO_Load and filled by lbl_MouseMove.
		/// </summary>
		private frmDescr fDesc;
		
		/// <summary>
		/// ScriviFileDIO moves the form to 2 and StartI_O moves it to 3; the click handlers switch
		/// on this value.
		/// </summary>
		private int StatoFormDIO;						// Stato pagina: 1-Configurazione 2-dal config a I/O 3-I/O
		/// <summary>
		/// Replaced by leggiFileDIO with the path actually chosen, and exposed through ConfigFile.
		/// </summary>
		private string pNomeFile;

		/// <summary>
		/// Indexed by channel number, sized nControlli, and filled in frmDIO_Load.
		/// </summary>
		private System.Windows.Forms.Label[] arrLabel;		// vettore label e immaginio
		private System.Windows.Forms.PictureBox[] arrLED;
		private System.Windows.Forms.PictureBox[] arrSwitch;
		/// <summary>
		/// These designer pictures stay hidden; only their Image is copied into the channel
		/// controls.
		/// </summary>
		private System.Windows.Forms.PictureBox picSwitchON;
		private System.Windows.Forms.PictureBox picSwitchOFF;
		private System.Windows.Forms.PictureBox picLEDrossoON;
		private System.Windows.Forms.PictureBox picLEDrossoOFF;
        private System.Windows.Forms.PictureBox picLEDgialloON;
		private System.Windows.Forms.PictureBox picLEDgialloOFF;
        private System.Windows.Forms.PictureBox picLEDverdeON;
		private System.Windows.Forms.PictureBox picLEDverdeOFF;
		private System.Windows.Forms.PictureBox picLEDbluOFF;
		private System.Windows.Forms.PictureBox picLEDbluON;
		private System.Windows.Forms.PictureBox picLEDarancioOFF;
		private System.Windows.Forms.PictureBox picLEDarancioON;
		private System.Windows.Forms.PictureBox picLEDviolaOFF;
		private System.Windows.Forms.PictureBox picLEDviolaON;		
		private System.Windows.Forms.PictureBox picLEDazzurroOFF;
		private System.Windows.Forms.PictureBox picLEDazzurroON;
		private System.Windows.Forms.PictureBox picLEDbiancoOFF;
		private System.Windows.Forms.PictureBox picLEDbiancoON;

		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.Windows.Forms.Label lblBaseAddr;
        private System.Windows.Forms.TextBox txtBaseAddress;
		private System.Windows.Forms.ToolTip toolTip1;
		
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem mnuAbout;
		private System.Windows.Forms.MenuItem mnuHardware;
		private System.Windows.Forms.MenuItem mnuLPT1;
		private System.Windows.Forms.MenuItem mnuLPT2;
		private System.Windows.Forms.MenuItem mnuLPT3;
		private System.Windows.Forms.Button btnChange;
		private System.Windows.Forms.MenuItem mnuK8055_0;
		private System.Windows.Forms.MenuItem mnuNone;
		private System.Windows.Forms.MenuItem mnuK8055_1;
		private System.Windows.Forms.MenuItem mnuSimulazione;
		
		#region Costruzioni
		/// <summary>
		/// An empty file name makes leggiFileDIO open a file dialog; the form starts in
		/// configuration state 1.
		/// </summary>
		public frmDIO()
		{costruttore("",1);
		}   
		
		public frmDIO(string nomFile)
		{costruttore(nomFile,1);}
		
		public frmDIO(string nomFile, int StatoForm)
		{costruttore(nomFile,StatoForm);}
		
		/// <summary>
		/// InitializeComponent must run first because the image tables use the designer pictures.
		/// StatoCanali is allocated before leggiFileDIO fills it, and nControlli is chosen after
		/// reading because it depends on nMaxCanali.
		/// </summary>
		private void costruttore(string nomFile, int StatoForm)
		{	pNomeFile = nomFile;
			InitializeComponent();

			// caricamento immagini
            txtBaseAddress.Text = "N.A.";
			this.immaginiLED[0,0] = picLEDrossoOFF;
			this.immaginiLED[1,0] = picLEDarancioOFF;
			this.immaginiLED[2,0] = picLEDgialloOFF;
			this.immaginiLED[3,0] = picLEDverdeOFF;
			this.immaginiLED[4,0] = picLEDazzurroOFF;
			this.immaginiLED[5,0] = picLEDbluOFF;
			this.immaginiLED[6,0] = picLEDviolaOFF;
			this.immaginiLED[7,0] = picLEDbiancoOFF;

			this.immaginiLED[0,1] = picLEDrossoON;
			this.immaginiLED[1,1] = picLEDarancioON;
			this.immaginiLED[2,1] = picLEDgialloON;
			this.immaginiLED[3,1] = picLEDverdeON;
			this.immaginiLED[4,1] = picLEDazzurroON;
			this.immaginiLED[5,1] = picLEDbluON;
			this.immaginiLED[6,1] = picLEDviolaON;
			this.immaginiLED[7,1] = picLEDbiancoON;

			this.immaginiSwitch[0] = picSwitchOFF;
			this.immaginiSwitch[1] = picSwitchON;
			
			// leggiFileDIO fills all 120 slots on both its success and its failure path.
			StatoCanali = new  DigitalChannel[nMaxControlli];
			leggiFileDIO(pNomeFile);

            // In state 3 only the channels the file defines get controls; a first line of "15"
            // gives nMaxCanali 16 and so 16 control sets.
            if (StatoForm == 3) nControlli = nMaxCanali; else nControlli = nMaxControlli;

            // Creazione controlli e disegno
			arrLabel  = new System.Windows.Forms.Label[nControlli];
			arrLED	  = new System.Windows.Forms.PictureBox[nControlli];
			arrSwitch = new System.Windows.Forms.PictureBox[nControlli];
	
			StatoFormDIO = StatoForm;

            // Default back end; it receives the same StatoCanali array the form edits.
            Hardware = new SimulIO(StatoCanali);
		}
		#endregion
		
		#region Dispose resources
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion
		#region Designer generated code
		/// <summary>
		/// Builds the hidden template pictures, the Hardware and About menus and the base-address
		/// box and button.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDIO));
			this.picLEDrossoON = new System.Windows.Forms.PictureBox();
			this.picLEDrossoOFF = new System.Windows.Forms.PictureBox();
			this.picSwitchON = new System.Windows.Forms.PictureBox();
			this.picSwitchOFF = new System.Windows.Forms.PictureBox();
			this.picLEDgialloON = new System.Windows.Forms.PictureBox();
			this.picLEDgialloOFF = new System.Windows.Forms.PictureBox();
			this.picLEDverdeON = new System.Windows.Forms.PictureBox();
			this.picLEDverdeOFF = new System.Windows.Forms.PictureBox();
			this.picLEDbluOFF = new System.Windows.Forms.PictureBox();
			this.picLEDbluON = new System.Windows.Forms.PictureBox();
			this.picLEDarancioOFF = new System.Windows.Forms.PictureBox();
			this.picLEDarancioON = new System.Windows.Forms.PictureBox();
			this.picLEDviolaOFF = new System.Windows.Forms.PictureBox();
			this.picLEDviolaON = new System.Windows.Forms.PictureBox();
			this.picLEDazzurroOFF = new System.Windows.Forms.PictureBox();
			this.picLEDazzurroON = new System.Windows.Forms.PictureBox();
			this.picLEDbiancoOFF = new System.Windows.Forms.PictureBox();
			this.picLEDbiancoON = new System.Windows.Forms.PictureBox();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.mainMenu1 = new System.Windows.Forms.MainMenu(this.components);
			this.mnuHardware = new System.Windows.Forms.MenuItem();
			this.mnuNone = new System.Windows.Forms.MenuItem();
			this.mnuLPT1 = new System.Windows.Forms.MenuItem();
			this.mnuLPT2 = new System.Windows.Forms.MenuItem();
			this.mnuLPT3 = new System.Windows.Forms.MenuItem();
			this.mnuK8055_0 = new System.Windows.Forms.MenuItem();
			this.mnuK8055_1 = new System.Windows.Forms.MenuItem();
			this.mnuAbout = new System.Windows.Forms.MenuItem();
			this.lblBaseAddr = new System.Windows.Forms.Label();
			this.txtBaseAddress = new System.Windows.Forms.TextBox();
			this.btnChange = new System.Windows.Forms.Button();
			this.mnuSimulazione = new System.Windows.Forms.MenuItem();
			((System.ComponentModel.ISupportInitialize)(this.picLEDrossoON)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.picLEDrossoOFF)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.picSwitchON)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.picSwitchOFF)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.picLEDgialloON)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.picLEDgialloOFF)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.picLEDverdeON)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.picLEDverdeOFF)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.picLEDbluOFF)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.picLEDbluON)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.picLEDarancioOFF)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.picLEDarancioON)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.picLEDviolaOFF)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.picLEDviolaON)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.picLEDazzurroOFF)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.picLEDazzurroON)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.picLEDbiancoOFF)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.picLEDbiancoON)).BeginInit();
			this.SuspendLayout();
			// 
			// picLEDrossoON
			// 
			this.picLEDrossoON.Image = ((System.Drawing.Image)(resources.GetObject("picLEDrossoON.Image")));
			this.picLEDrossoON.Location = new System.Drawing.Point(8, 47);
			this.picLEDrossoON.Name = "picLEDrossoON";
			this.picLEDrossoON.Size = new System.Drawing.Size(16, 16);
			this.picLEDrossoON.TabIndex = 0;
			this.picLEDrossoON.TabStop = false;
			this.picLEDrossoON.Visible = false;
			// 
			// picLEDrossoOFF
			// 
			this.picLEDrossoOFF.Image = ((System.Drawing.Image)(resources.GetObject("picLEDrossoOFF.Image")));
			this.picLEDrossoOFF.Location = new System.Drawing.Point(8, 63);
			this.picLEDrossoOFF.Name = "picLEDrossoOFF";
			this.picLEDrossoOFF.Size = new System.Drawing.Size(16, 16);
			this.picLEDrossoOFF.TabIndex = 1;
			this.picLEDrossoOFF.TabStop = false;
			this.picLEDrossoOFF.Visible = false;
			// 
			// picSwitchON
			// 
			this.picSwitchON.Image = ((System.Drawing.Image)(resources.GetObject("picSwitchON.Image")));
			this.picSwitchON.Location = new System.Drawing.Point(8, 87);
			this.picSwitchON.Name = "picSwitchON";
			this.picSwitchON.Size = new System.Drawing.Size(64, 24);
			this.picSwitchON.TabIndex = 2;
			this.picSwitchON.TabStop = false;
			this.picSwitchON.Visible = false;
			// 
			// picSwitchOFF
			// 
			this.picSwitchOFF.Image = ((System.Drawing.Image)(resources.GetObject("picSwitchOFF.Image")));
			this.picSwitchOFF.Location = new System.Drawing.Point(80, 87);
			this.picSwitchOFF.Name = "picSwitchOFF";
			this.picSwitchOFF.Size = new System.Drawing.Size(64, 24);
			this.picSwitchOFF.TabIndex = 3;
			this.picSwitchOFF.TabStop = false;
			this.picSwitchOFF.Visible = false;
			// 
			// picLEDgialloON
			// 
			this.picLEDgialloON.Image = ((System.Drawing.Image)(resources.GetObject("picLEDgialloON.Image")));
			this.picLEDgialloON.Location = new System.Drawing.Point(40, 47);
			this.picLEDgialloON.Name = "picLEDgialloON";
			this.picLEDgialloON.Size = new System.Drawing.Size(16, 16);
			this.picLEDgialloON.TabIndex = 4;
			this.picLEDgialloON.TabStop = false;
			this.picLEDgialloON.Visible = false;
			// 
			// picLEDgialloOFF
			// 
			this.picLEDgialloOFF.Image = ((System.Drawing.Image)(resources.GetObject("picLEDgialloOFF.Image")));
			this.picLEDgialloOFF.Location = new System.Drawing.Point(40, 63);
			this.picLEDgialloOFF.Name = "picLEDgialloOFF";
			this.picLEDgialloOFF.Size = new System.Drawing.Size(16, 16);
			this.picLEDgialloOFF.TabIndex = 5;
			this.picLEDgialloOFF.TabStop = false;
			this.picLEDgialloOFF.Visible = false;
			// 
			// picLEDverdeON
			// 
			this.picLEDverdeON.Image = ((System.Drawing.Image)(resources.GetObject("picLEDverdeON.Image")));
			this.picLEDverdeON.Location = new System.Drawing.Point(56, 47);
			this.picLEDverdeON.Name = "picLEDverdeON";
			this.picLEDverdeON.Size = new System.Drawing.Size(16, 16);
			this.picLEDverdeON.TabIndex = 7;
			this.picLEDverdeON.TabStop = false;
			this.picLEDverdeON.Visible = false;
			// 
			// picLEDverdeOFF
			// 
			this.picLEDverdeOFF.Image = ((System.Drawing.Image)(resources.GetObject("picLEDverdeOFF.Image")));
			this.picLEDverdeOFF.Location = new System.Drawing.Point(56, 63);
			this.picLEDverdeOFF.Name = "picLEDverdeOFF";
			this.picLEDverdeOFF.Size = new System.Drawing.Size(16, 16);
			this.picLEDverdeOFF.TabIndex = 6;
			this.picLEDverdeOFF.TabStop = false;
			this.picLEDverdeOFF.Visible = false;
			// 
			// picLEDbluOFF
			// 
			this.picLEDbluOFF.Image = ((System.Drawing.Image)(resources.GetObject("picLEDbluOFF.Image")));
			this.picLEDbluOFF.Location = new System.Drawing.Point(88, 63);
			this.picLEDbluOFF.Name = "picLEDbluOFF";
			this.picLEDbluOFF.Size = new System.Drawing.Size(16, 16);
			this.picLEDbluOFF.TabIndex = 9;
			this.picLEDbluOFF.TabStop = false;
			this.picLEDbluOFF.Visible = false;
			// 
			// picLEDbluON
			// 
			this.picLEDbluON.Image = ((System.Drawing.Image)(resources.GetObject("picLEDbluON.Image")));
			this.picLEDbluON.Location = new System.Drawing.Point(88, 47);
			this.picLEDbluON.Name = "picLEDbluON";
			this.picLEDbluON.Size = new System.Drawing.Size(16, 16);
			this.picLEDbluON.TabIndex = 8;
			this.picLEDbluON.TabStop = false;
			this.picLEDbluON.Visible = false;
			// 
			// picLEDarancioOFF
			// 
			this.picLEDarancioOFF.Image = ((System.Drawing.Image)(resources.GetObject("picLEDarancioOFF.Image")));
			this.picLEDarancioOFF.Location = new System.Drawing.Point(24, 63);
			this.picLEDarancioOFF.Name = "picLEDarancioOFF";
			this.picLEDarancioOFF.Size = new System.Drawing.Size(16, 16);
			this.picLEDarancioOFF.TabIndex = 11;
			this.picLEDarancioOFF.TabStop = false;
			this.picLEDarancioOFF.Visible = false;
			// 
			// picLEDarancioON
			// 
			this.picLEDarancioON.Image = ((System.Drawing.Image)(resources.GetObject("picLEDarancioON.Image")));
			this.picLEDarancioON.Location = new System.Drawing.Point(24, 47);
			this.picLEDarancioON.Name = "picLEDarancioON";
			this.picLEDarancioON.Size = new System.Drawing.Size(16, 16);
			this.picLEDarancioON.TabIndex = 10;
			this.picLEDarancioON.TabStop = false;
			this.picLEDarancioON.Visible = false;
			// 
			// picLEDviolaOFF
			// 
			this.picLEDviolaOFF.Image = ((System.Drawing.Image)(resources.GetObject("picLEDviolaOFF.Image")));
			this.picLEDviolaOFF.Location = new System.Drawing.Point(104, 63);
			this.picLEDviolaOFF.Name = "picLEDviolaOFF";
			this.picLEDviolaOFF.Size = new System.Drawing.Size(16, 16);
			this.picLEDviolaOFF.TabIndex = 13;
			this.picLEDviolaOFF.TabStop = false;
			this.picLEDviolaOFF.Visible = false;
			// 
			// picLEDviolaON
			// 
			this.picLEDviolaON.Image = ((System.Drawing.Image)(resources.GetObject("picLEDviolaON.Image")));
			this.picLEDviolaON.Location = new System.Drawing.Point(104, 47);
			this.picLEDviolaON.Name = "picLEDviolaON";
			this.picLEDviolaON.Size = new System.Drawing.Size(16, 16);
			this.picLEDviolaON.TabIndex = 12;
			this.picLEDviolaON.TabStop = false;
			this.picLEDviolaON.Visible = false;
			// 
			// picLEDazzurroOFF
			// 
			this.picLEDazzurroOFF.Image = ((System.Drawing.Image)(resources.GetObject("picLEDazzurroOFF.Image")));
			this.picLEDazzurroOFF.Location = new System.Drawing.Point(72, 63);
			this.picLEDazzurroOFF.Name = "picLEDazzurroOFF";
			this.picLEDazzurroOFF.Size = new System.Drawing.Size(16, 16);
			this.picLEDazzurroOFF.TabIndex = 15;
			this.picLEDazzurroOFF.TabStop = false;
			this.picLEDazzurroOFF.Visible = false;
			// 
			// picLEDazzurroON
			// 
			this.picLEDazzurroON.Image = ((System.Drawing.Image)(resources.GetObject("picLEDazzurroON.Image")));
			this.picLEDazzurroON.Location = new System.Drawing.Point(72, 47);
			this.picLEDazzurroON.Name = "picLEDazzurroON";
			this.picLEDazzurroON.Size = new System.Drawing.Size(16, 16);
			this.picLEDazzurroON.TabIndex = 14;
			this.picLEDazzurroON.TabStop = false;
			this.picLEDazzurroON.Visible = false;
			// 
			// picLEDbiancoOFF
			// 
			this.picLEDbiancoOFF.Image = ((System.Drawing.Image)(resources.GetObject("picLEDbiancoOFF.Image")));
			this.picLEDbiancoOFF.Location = new System.Drawing.Point(120, 63);
			this.picLEDbiancoOFF.Name = "picLEDbiancoOFF";
			this.picLEDbiancoOFF.Size = new System.Drawing.Size(16, 16);
			this.picLEDbiancoOFF.TabIndex = 17;
			this.picLEDbiancoOFF.TabStop = false;
			this.picLEDbiancoOFF.Visible = false;
			// 
			// picLEDbiancoON
			// 
			this.picLEDbiancoON.Image = ((System.Drawing.Image)(resources.GetObject("picLEDbiancoON.Image")));
			this.picLEDbiancoON.Location = new System.Drawing.Point(120, 47);
			this.picLEDbiancoON.Name = "picLEDbiancoON";
			this.picLEDbiancoON.Size = new System.Drawing.Size(16, 16);
			this.picLEDbiancoON.TabIndex = 16;
			this.picLEDbiancoON.TabStop = false;
			this.picLEDbiancoON.Visible = false;
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuHardware,
            this.mnuAbout});
			// 
			// mnuHardware
			// 
			this.mnuHardware.Index = 0;
			this.mnuHardware.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuNone,
            this.mnuLPT1,
            this.mnuLPT2,
            this.mnuLPT3,
            this.mnuK8055_0,
            this.mnuK8055_1,
            this.mnuSimulazione});
			this.mnuHardware.Text = "&Hardware";
			// 
			// mnuNone
			// 
			this.mnuNone.Index = 0;
			this.mnuNone.Text = "None";
			this.mnuNone.Click += new System.EventHandler(this.mnuNone_Click);
			// 
			// mnuLPT1
			// 
			this.mnuLPT1.Index = 1;
			this.mnuLPT1.Text = "LPT1 (Ox378)";
			this.mnuLPT1.Click += new System.EventHandler(this.mnuLPT1_Click);
			// 
			// mnuLPT2
			// 
			this.mnuLPT2.Index = 2;
			this.mnuLPT2.Text = "LPT2 (Ox278)";
			this.mnuLPT2.Click += new System.EventHandler(this.mnuLPT2_Click);
			// 
			// mnuLPT3
			// 
			this.mnuLPT3.Index = 3;
			this.mnuLPT3.Text = "LPT3 (Ox3BC)";
			this.mnuLPT3.Click += new System.EventHandler(this.mnuLPT3_Click);
			// 
			// mnuK8055_0
			// 
			this.mnuK8055_0.Index = 4;
			this.mnuK8055_0.Text = "K8055 (0)";
			this.mnuK8055_0.Click += new System.EventHandler(this.mnuK8055_0_Click);
			// 
			// mnuK8055_1
			// 
			this.mnuK8055_1.Index = 5;
			this.mnuK8055_1.Text = "K8055 (1)";
			this.mnuK8055_1.Click += new System.EventHandler(this.mnuK8055_1_Click);
			// 
			// mnuAbout
			// 
			this.mnuAbout.Index = 1;
			this.mnuAbout.Text = "&About";
			this.mnuAbout.Click += new System.EventHandler(this.mnuAbout_Click);
			// 
			// lblBaseAddr
			// 
			this.lblBaseAddr.AutoSize = true;
			this.lblBaseAddr.Location = new System.Drawing.Point(-1, 6);
			this.lblBaseAddr.Name = "lblBaseAddr";
			this.lblBaseAddr.Size = new System.Drawing.Size(31, 13);
			this.lblBaseAddr.TabIndex = 18;
			this.lblBaseAddr.Text = "Base";
			// 
			// txtBaseAddress
			// 
			this.txtBaseAddress.Location = new System.Drawing.Point(34, 3);
			this.txtBaseAddress.Name = "txtBaseAddress";
			this.txtBaseAddress.Size = new System.Drawing.Size(48, 20);
			this.txtBaseAddress.TabIndex = 19;
			this.txtBaseAddress.Text = "None";
			this.txtBaseAddress.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// btnChange
			// 
			this.btnChange.Location = new System.Drawing.Point(88, 0);
			this.btnChange.Name = "btnChange";
			this.btnChange.Size = new System.Drawing.Size(59, 25);
			this.btnChange.TabIndex = 20;
			this.btnChange.Text = "Change";
			this.btnChange.UseVisualStyleBackColor = true;
			this.btnChange.Visible = false;
			this.btnChange.Click += new System.EventHandler(this.btnChange_Click);
			// 
			// mnuSimulazione
			// 
			this.mnuSimulazione.Index = 6;
			this.mnuSimulazione.Text = "Simulazione";
			this.mnuSimulazione.Click += new System.EventHandler(this.mnuSimulazione_Click);
			// 
			// frmDIO
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.Silver;
			this.ClientSize = new System.Drawing.Size(152, 177);
			this.Controls.Add(this.btnChange);
			this.Controls.Add(this.txtBaseAddress);
			this.Controls.Add(this.lblBaseAddr);
			this.Controls.Add(this.picLEDbiancoOFF);
			this.Controls.Add(this.picLEDbiancoON);
			this.Controls.Add(this.picLEDazzurroOFF);
			this.Controls.Add(this.picLEDazzurroON);
			this.Controls.Add(this.picLEDviolaOFF);
			this.Controls.Add(this.picLEDviolaON);
			this.Controls.Add(this.picLEDarancioOFF);
			this.Controls.Add(this.picLEDarancioON);
			this.Controls.Add(this.picLEDbluOFF);
			this.Controls.Add(this.picLEDbluON);
			this.Controls.Add(this.picLEDverdeON);
			this.Controls.Add(this.picLEDverdeOFF);
			this.Controls.Add(this.picLEDgialloOFF);
			this.Controls.Add(this.picLEDgialloON);
			this.Controls.Add(this.picSwitchOFF);
			this.Controls.Add(this.picSwitchON);
			this.Controls.Add(this.picLEDrossoOFF);
			this.Controls.Add(this.picLEDrossoON);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Location = new System.Drawing.Point(0, 64);
			this.MaximizeBox = false;
			this.Menu = this.mainMenu1;
			this.Name = "frmDIO";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "I/O digitale .NET";
			this.Load += new System.EventHandler(this.frmDIO_Load);
			((System.ComponentModel.ISupportInitialize)(this.picLEDrossoON)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.picLEDrossoOFF)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.picSwitchON)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.picSwitchOFF)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.picLEDgialloON)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.picLEDgialloOFF)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.picLEDverdeON)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.picLEDverdeOFF)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.picLEDbluOFF)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.picLEDbluON)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.picLEDarancioOFF)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.picLEDarancioON)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.picLEDviolaOFF)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.picLEDviolaON)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.picLEDazzurroOFF)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.picLEDazzurroON)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.picLEDbiancoOFF)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.picLEDbiancoON)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
				#region Eventi della form
		/// <summary>
		/// Creates the description form on the shared channel array, then builds a label, an LED
		/// and a switch for each channel, laid out in columns.
		/// </summary>
		private void frmDIO_Load(System.Object sender, System.EventArgs e)    // istanziare le classi che rappresentano 
		{
			int i;

			// Kept hidden until the mouse moves over a channel label.
			fDesc = new frmDescr(StatoCanali);
			fDesc.refFormDIO = this;		// riferimento alla form del chiamante
			fDesc.Hide();

			// Starting positions of the first row; the LED and switch sit right of the label on
			// the same line.
			Point puntoLabel = new Point(5,25);
			Point puntoLED = new Point(43,27);
			Point puntoSW = new Point(70,28);
			
			//--------posizionamento dei controlli al caricamento della form

			SuspendLayout();

			// Each control set moves down 21 pixels. Every 8 channels an extra gap the height of a
			// new Label is added. Every 24 channels the positions return to the top and shift
			// right by nMaxControlli - 8 = 112, so channel 24's label starts at x 117 and channel
			// 48's at x 229.
			for (i=0;i<nControlli;i++)
			{   
				Label etichetta = new  Label();
				PictureBox picLED = new PictureBox();		// Dichiarare le form isantanziate
				PictureBox picCommand = new PictureBox();

                if ((i % 8 == 0) & (i != 0))
				{
					puntoLabel.Offset(0,etichetta.Height);
					puntoLED.Offset(0,etichetta.Height);
					puntoSW.Offset(0,etichetta.Height);
				}

                if (((i % 24 == 0) & (i != 0)))
				{
					puntoLabel.Y = 25; puntoLabel.Offset(nMaxControlli - 8,0);
					puntoLED.Y = 27; puntoLED.Offset(nMaxControlli - 8,0);
					puntoSW.Y = 28;puntoSW.Offset(nMaxControlli - 8,0);
				}
				
				etichetta.BackColor = System.Drawing.Color.AliceBlue;
				etichetta.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
				etichetta.Cursor = System.Windows.Forms.Cursors.Default;
				etichetta.ForeColor = System.Drawing.SystemColors.WindowText;
				etichetta.Name = "label" + i;
				// The Tag stores the channel index as text; the handlers convert it back to find
				// the channel.
				etichetta.Tag = i.ToString();
				etichetta.RightToLeft = System.Windows.Forms.RightToLeft.No;
				etichetta.Size = new System.Drawing.Size(33, 21);
				// Tab indexes i*3, i*3+1 and i*3+2 keep each label, LED and switch together in tab
				// order.
				etichetta.TabIndex = i*3;
				etichetta.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
				etichetta.Text = i.ToString();				
				etichetta.Click += new EventHandler(lbl_Click);
				etichetta.MouseMove += new MouseEventHandler(lbl_MouseMove);

				etichetta.Location = puntoLabel;
				puntoLabel.Offset(0,21);
				this.Controls.Add(etichetta);
				arrLabel[i]=etichetta;

				picLED.Cursor = System.Windows.Forms.Cursors.Default;
				picLED.Location = puntoLED;
				picLED.Name = "LED"+i;
				picLED.Tag = i.ToString();
				picLED.Size = new System.Drawing.Size(22, 21);
				picLED.TabIndex = i*3+1;
				picLED.TabStop = false;
				// A used channel shows both LED and switch during configuration; RendiInvisibili
				// later hides the one that does not match its direction.
				picLED.Visible = StatoCanali[i].Usato;
				// A placeholder image until UpdateGraphics paints the real colour and state.
				picLED.Image = this.picLEDrossoON.Image;
				picLED.MouseDown +=new MouseEventHandler(inLED_MouseDown);
				
				puntoLED.Offset(0,21);    
				this.Controls.Add(picLED);
				arrLED[i] = picLED;
				
				picCommand.Cursor = System.Windows.Forms.Cursors.Default;
				picCommand.Location = puntoSW;
				picCommand.Name = "SW"+i;
				picCommand.Tag = i.ToString();
				picCommand.Size = new System.Drawing.Size(42, 21);
				picCommand.TabIndex = i*3+2;
				picCommand.TabStop = false;
				picCommand.Visible = StatoCanali[i].Usato;
				picCommand.Image = this.picSwitchOFF.Image;
				picCommand.MouseDown += new MouseEventHandler(OutSwitch_Click);
				
				puntoSW.Offset(0,21); 
				this.Controls.Add(picCommand);
				arrSwitch[i] = picCommand;
			}

			// Paints the stored state of used channels, then sizes the form to every control,
			// including unused ones.
			UpdateGraphics();
			AggiustaForm(true);
			ResumeLayout();       
		}
		#endregion

		#region Caricamento e scrittura file delle impostazioni
		/// <summary>
		/// The first line's first field is the highest channel index. Each following line holds
		/// index, Usato, Stato, Colore, Descrizione, CanalePLC, Simbolo, IsInput and Manuale, the
		/// same layout ScriviFileDIO writes; booleans are parsed by Convert.ToBoolean.
		/// </summary>
		private void leggiFileDIO(string nFile)
		{	char sep = '\t';
			int i;
			FileStream leggiFile = null;
            try
			{OpenFileDialog openFileDialog1 = new OpenFileDialog();
			 // If the dialog is cancelled, FileName is empty, so FileStream throws and the catch
			 // loads defaults with no message, because nFile is empty.
			 if (nFile == "")
				{
					openFileDialog1.InitialDirectory = @".\";
					openFileDialog1.Filter = "Digital I/O files (*.dio)|*.dio|All files (*.*)|*.*" ;
					openFileDialog1.FilterIndex = 1;
					openFileDialog1.RestoreDirectory = true;
					openFileDialog1.ShowDialog();
					nFile = openFileDialog1.FileName;
				}
			 // Stored before opening, so ConfigFile reports the chosen path even if reading then
			 // fails.
			 pNomeFile = nFile;
			 Encoding utfCode = Encoding.UTF8;
			 leggiFile = new FileStream(nFile,FileMode.Open,FileAccess.Read,FileShare.Read);
			 StreamReader readerFile = new StreamReader(leggiFile,utfCode,true);
			 string linea =readerFile.ReadLine();			// lettura della prima linea, che indica la grandezza del buffer I/O
			 String[] arrItem = linea.Split(sep);			// split con CTRL+i
			 nMaxCanali = Convert.ToInt32(arrItem[0]) + 1;
			
			 for (i=0;i<nMaxControlli;i++)
			{
				StatoCanali[i] = new DigitalChannel();
				linea = readerFile.ReadLine();
				// When the file has fewer lines than expected, arrItem keeps the fields of the
				// last line read.
				if (linea != null) {arrItem = linea.Split(sep); }  // se errore passare a catch

				// Channels from nMaxCanali up to 119 get the unused defaults below.
				if (i < nMaxCanali)
				{
					// The leading index field arrItem[0] is not read; a channel's number comes
					// from its line position.
					StatoCanali[i].Usato 		= Convert.ToBoolean(arrItem[1]);
					StatoCanali[i].Stato 		= Convert.ToBoolean(arrItem[2]);
					StatoCanali[i].Colore 		= Convert.ToInt32(arrItem[3]);
					StatoCanali[i].Descrizione 	= arrItem[4];
					StatoCanali[i].CanaleFisico	= arrItem[5];
					StatoCanali[i].Simbolo 		= arrItem[6];
					StatoCanali[i].IsInput  	= Convert.ToBoolean(arrItem[7]);
					StatoCanali[i].Manuale      = Convert.ToBoolean(arrItem[8]);
				}
				else	// Riempimento con bit non utilizzati
				{
					StatoCanali[i].Usato 		= false;
					StatoCanali[i].Stato 		= false;
					StatoCanali[i].Colore 		= 0;
					StatoCanali[i].Descrizione 	= "Canale" + i;
					StatoCanali[i].CanaleFisico	= "";
					StatoCanali[i].Simbolo 		= "";
					StatoCanali[i].IsInput  	= true;
					StatoCanali[i].Manuale      = false;
				}
			}
			
            readerFile.Close();
			}
            catch			// Riempimento con bit non utilizzati
			{ if (leggiFile != null)
				leggiFile.Close();
			  if (nFile != "")
                MessageBox.Show("Il file " + nFile + " non è leggibile", "Errore nel formato del file", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			  // On any failure, all 120 channels are reset to unused defaults and nMaxCanali
			  // becomes 120, so a partly read file is discarded.
			  nMaxCanali = nMaxControlli;
			  for (i=0;i<nMaxControlli;i++)
			   {
					StatoCanali[i] = new DigitalChannel();
					StatoCanali[i].Usato = false;
					StatoCanali[i].Stato = false;
					StatoCanali[i].Colore = 0;
					StatoCanali[i].Descrizione = "Canale" + i;
					StatoCanali[i].CanaleFisico = "";
					StatoCanali[i].Simbolo = "";
					StatoCanali[i].IsInput = true;
					StatoCanali[i].Manuale = false;
			   }
			}
			// Appends the file name to the title when there is one.
			if (nFile != "")
				this.Text = this.Text +", file: " + nFile;
		}
		#endregion

		/// <summary>
		/// In state 1 a label click toggles whether the channel is used, along with its controls'
		/// visibility. In state 3 it toggles Manuale and marks the label with " m"; state 2 ignores
		/// clicks.
		/// </summary>
		private void lbl_Click(object sender, EventArgs e)
		{
			Label l = ((Label)sender);
			int i = Convert.ToInt32(l.Tag);
			switch(StatoFormDIO)
			{case 1:				// Configurazione in corso
				if (StatoCanali[i].Usato)
				{
					arrSwitch[i].Visible = false;
					arrLED[i].Visible = false;
					StatoCanali[i].Usato = false;
				}
				else
				{
					arrSwitch[i].Visible = true;
					arrLED[i].Visible = true;
					StatoCanali[i].Usato = true;
					// The lit flag passed is IsInput, so an input shows its colour lit and an
					// output shows it dark.
					disegnaLED(i,StatoCanali[i].IsInput);
				}
				break;
			case 2:			// Solo conversione da file
				break;
			case 3:			// I/O
				// While Manuale is true, CopyBit, SetBit, ResetBit and ToggleBit keep the current
				// Stato instead of overwriting it.
				if (!StatoCanali[i].Manuale) 
				{
					arrLabel[i].Text = Convert.ToString(i) +" m";
					StatoCanali[i].Manuale = true;
				}
				else	
				{
					arrLabel[i].Text =  Convert.ToString(i);
					StatoCanali[i].Manuale = false;
				}
				break;
			}
			
		}
        /// <summary>
        /// Runs on every mouse move over a label, copying that channel's fields into frmDescr and
        /// showing it.
        /// </summary>
        private void lbl_MouseMove(object eventSender, MouseEventArgs e)
		{
			Label l = ((Label)eventSender);
			int i = Convert.ToInt32(l.Tag);			//Canale scelto

			fDesc.txtCan.Text = i.ToString();					// visualizzazione nella form frmDescr

			fDesc.txtCanalePLC.Text = StatoCanali[i].CanaleFisico;
			fDesc.txtDescrizione.Text = StatoCanali[i].Descrizione;
			fDesc.txtSimbolo.Text = StatoCanali[i].Simbolo;
			fDesc.Show();
		}
        /// <summary>
        /// Only single clicks act; a double click does nothing.
        /// </summary>
        private void OutSwitch_Click(object sender, MouseEventArgs e)
		{
			PictureBox pictureBox = ((PictureBox)sender);
			int i = Convert.ToInt32(pictureBox.Tag);
			if (e.Clicks == 1)
			{	
				switch(StatoFormDIO)
				{case 1:			// Configurazione
					StatoCanali[i].IsInput = false;
					ToggleBit(i);
					break;
				case 2:			// Primo caricamento
					ToggleBit(i);
					break;
				case 3:			// Stato 3: I/O	
					// In I/O mode the switch becomes a manual override: Stato flips regardless of
					// Manuale and is shown and sent to hardware at once.
					arrLabel[i].Text =  i.ToString() + " m";       
					StatoCanali[i].Manuale = true;
					StatoCanali[i].Stato = !StatoCanali[i].Stato; // Switch!
					disegnaSwitch(i,StatoCanali[i].Stato);
					hardware.ForceBitStatus(i,StatoCanali[i].Stato);
					break;	
				}
			}
			else if (e.Clicks == 2)
			{}
		}
		/// <summary>
		/// In state 1 a click makes the channel an input and cycles its colour, forward with the
		/// left button and backward with any other. Colore 7 with a left click gives (7+1)%8 = 0,
		/// and 0 with a right click gives -1, which wraps to 7.
		/// </summary>
		private void inLED_MouseDown(object sender, MouseEventArgs e)
		{
			PictureBox l = ((PictureBox)sender);
			int i = Convert.ToInt32(l.Tag);
			
			if (e.Clicks == 1) // singolo click
			{
				switch(StatoFormDIO)
				{case 1:			// Configurazione
					StatoCanali[i].IsInput = true;
					if (e.Button == MouseButtons.Left)
					{StatoCanali[i].Colore = (StatoCanali[i].Colore +1)% 8;}
					else
					{StatoCanali[i].Colore -=1;
					if (StatoCanali[i].Colore == -1) StatoCanali[i].Colore = 7;}
					
					disegnaLED(i,true);
					break;
				case 2:			// Primo caricamento
					break;
				case 3:			// Stato 3: I/O
                    // Flips the LED's Stato by hand and repaints it; no hardware call is made
                    // here.
                    arrLabel[i].Text = i + " m";
					StatoCanali[i].Manuale = true;
					StatoCanali[i].Stato = !StatoCanali[i].Stato;	// switch
					disegnaLED(i,StatoCanali[i].Stato);
					break;	
				}
			}
			else if (e.Clicks == 2) //doppio click
			{}
		}
		
		public void ScriviFileDIO(string nFile)
		{
			int maxBitAttivo = 0;
			int i = 0;
			while(i<nMaxControlli)
			{
				if (StatoCanali[i].Usato)
					maxBitAttivo = i;
				i+=1;
			}

			char sep = '\t';
			try
			{	Encoding utfCode = Encoding.UTF8;
				FileStream scriviFile = new FileStream(nFile,FileMode.Create,FileAccess.Write);
				StreamWriter writerFile = new StreamWriter(scriviFile,utfCode);
				// leggiFileDIO reads only the first field of this header; the column names after
				// it are skipped.
				string linea =Convert.ToString(maxBitAttivo) + "\tUsato\tStato\tColore\tDescrizione\tCanalePLC\tSimbolo\tIsInput\tManuale";
				writerFile.WriteLine(linea);	// 1BIT=Numero di linee del file + 1
				for (i=0;i<=maxBitAttivo;i++)
				{
					linea = i.ToString() + sep;
					linea += Convert.ToString(StatoCanali[i].Usato) + sep;
					linea += Convert.ToString(StatoCanali[i].Stato) + sep;
					linea += Convert.ToString(StatoCanali[i].Colore) + sep;
					linea += Convert.ToString(StatoCanali[i].Descrizione) + sep;
					linea += Convert.ToString(StatoCanali[i].CanaleFisico) + sep;
					linea += Convert.ToString(StatoCanali[i].Simbolo) + sep;
					linea += Convert.ToString(StatoCanali[i].IsInput) + sep;
					linea += Convert.ToString(StatoCanali[i].Manuale);
					writerFile.WriteLine(linea);
				}
			writerFile.Close();
			}
			catch
			{
				MessageBox.Show("Non è stato possibile scrivere il file " + nFile, "Errore nella scrittura", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
			// Set to 2 whether or not the write succeeded.
			StatoFormDIO = 2;
		}

		/// <summary>
		/// Switches to running I/O: it hides unused and mismatched controls, shrinks the form, then
		/// repaints.
		/// </summary>
		public void StartI_O()
		{
			StatoFormDIO = 3;
			RendiInvisibili();
			nMaxCanali = 0;		// Impedisce lo scrolling di tutti i controlli invisibili
			UpdateGraphics();
		}

		/// <summary>
		/// A used channel keeps only its LED if it is an input, or only its switch if it is an
		/// output; an unused channel hides all three controls. The form is then resized to the used
		/// controls only.
		/// </summary>
		private void RendiInvisibili()
		{int i = 0;
			while(i<nControlli)
			{
				if (StatoCanali[i].Usato)
				{
					if (StatoCanali[i].IsInput)
					{	
						arrLED[i].Visible = true;
						arrSwitch[i].Visible = false;
					}
					else
					{
						arrLED[i].Visible = false;
						arrSwitch[i].Visible = true;
					}
					
				}
				else
				{
					arrLabel[i].Visible = false;
					arrLED[i].Visible = false;
					arrSwitch[i].Visible = false;
				}
				i+=1;
			}
			AggiustaForm(false);
		}
        /// <summary>
        /// Finds the farthest switch position among the considered controls and sizes the form from
        /// it, using arrSwitch[0] for the control size, so at least one control must exist.
        /// </summary>
        public void AggiustaForm(bool TuttiIcontrolli)
		{   int maxX = 0, maxY = 0;
			int i;
		    for (i=0;i<nControlli;i++)
			{if ( StatoCanali[i].Usato | TuttiIcontrolli)
		     {	if (arrSwitch[i].Location.X > maxX)	maxX = arrSwitch[i].Location.X;
		        if (arrSwitch[i].Location.Y > maxY) maxY = arrSwitch[i].Location.Y;
					}
			}
		  // One column of 8 switches places the last at y 28+7*21 = 175, giving a size of 70+42+20
		  // = 132 by 175+21+75 = 271.
		  this.Size = new Size(maxX + arrSwitch[0].Width+20,maxY + arrSwitch[0].Height+ 60 +15);	// Barre del menu e del titolo
		}
		/// <summary>
		/// Repaints each used channel from Stato, an LED for inputs and a switch for outputs;
		/// DoEvents lets pending paint messages run while a caller loops.
		/// </summary>
		public void UpdateGraphics()
		{
			int i;
		    for (i=0;i<nControlli;i++)       
				{if (StatoCanali[i].Usato)   
						if (StatoCanali[i].IsInput)
                        disegnaLED(i,StatoCanali[i].Stato); else disegnaSwitch(i,StatoCanali[i].Stato);		// Bit in ingresso o in uscita
                }
			Application.DoEvents();
		}
		
		/// <summary>
		/// WriteAllOutputs and ReadAllInputs only delegate to the current hardware object.
		/// </summary>
		public void WriteAllOutputs()
		{
			hardware.WriteAllOutputs();
		}
		public void ReadAllInputs()
		{
			hardware.ReadAllInputs();
		}
		/// <summary>
		/// Sends the value straight to hardware without touching StatoCanali or checking Manuale.
		/// </summary>
		public void AttuazioneForzata(int Canale, bool Stato)
		{
				hardware.ForceBitStatus(Canale, Stato);
		}
		/// <summary>
		/// Acts only on outputs. When Manuale is set, the stored Stato is kept but still re-sent to
		/// hardware; ResetBit, SetBit and ToggleBit follow the same pattern.
		/// </summary>
		public void CopyBit(int Canale, bool Value)
		{
			if (!StatoCanali[Canale].IsInput)
			{
				if (!StatoCanali[Canale].Manuale)
				{StatoCanali[Canale].Stato = Value;}
				hardware.ForceBitStatus(Canale ,StatoCanali[Canale].Stato);
			}
		}
		public void ResetBit(int Canale)
		{
			if (!StatoCanali[Canale].IsInput)
			{
				if (!StatoCanali[Canale].Manuale)
				{StatoCanali[Canale].Stato = false;}
				hardware.ForceBitStatus(Canale ,StatoCanali[Canale].Stato);
			}
		}
		public void SetBit(int Canale)
		{
			if (!StatoCanali[Canale].IsInput)
			{
				if (!StatoCanali[Canale].Manuale)
				{StatoCanali[Canale].Stato = true;}
				hardware.ForceBitStatus(Canale ,StatoCanali[Canale].Stato);
			}
		}
		public void ToggleBit(int Canale)
		{
			if (!StatoCanali[Canale].IsInput)
			{
				if (!StatoCanali[Canale].Manuale)
				{StatoCanali[Canale].Stato = !StatoCanali[Canale].Stato;}
				hardware.ForceBitStatus(Canale ,StatoCanali[Canale].Stato);
			}
		}
		#region Disegna LED/Switch
		/// <summary>
		/// The image row comes from the channel's Colore, so a value outside 0..7 would index past
		/// the table.
		/// </summary>
		private void disegnaLED(int Index, bool Acceso)
		{	if (Acceso)
                arrLED[Index].Image = this.immaginiLED[StatoCanali[Index].Colore,1].Image;
			else
                arrLED[Index].Image = this.immaginiLED[StatoCanali[Index].Colore,0].Image;
		}
		private void disegnaSwitch(int Index, bool Acceso)
		{	if (Acceso)
                arrSwitch[Index].Image = this.immaginiSwitch[1].Image;
			else
                arrSwitch[Index].Image = this.immaginiSwitch[0].Image;
		}
		#endregion

		public string ConfigFile
		{
			get {return pNomeFile;}
		}

		#region Pulsanti sulla form
		private void mnuAbout_Click(object sender, EventArgs e)
		{
			frmAbout fAbout = new frmAbout();
			fAbout.Show();
		}
		/// <summary>
		/// 888 is 0x378, the value shown in the menu text; LPT2 and LPT3 use 632 (0x278) and 956
		/// (0x3BC) the same way.
		/// </summary>
		private void mnuLPT1_Click(object sender, System.EventArgs e)
		{
            Hardware = new LPTio(StatoCanali, 888);
            txtBaseAddress.Text = "0x378";
		}

		private void mnuLPT2_Click(object sender, System.EventArgs e)
		{
            Hardware = new LPTio(StatoCanali, 632); // 632:0x278	956:0x3BC
            txtBaseAddress.Text = "0x278";
		}
		private void mnuLPT3_Click(object sender, System.EventArgs e)
		{
            Hardware = new LPTio(StatoCanali, 956);
            txtBaseAddress.Text = "0x3BC";
		}
		
		/// <summary>
		/// Passes the typed text to LPTio's string constructor; the designer keeps this button
		/// hidden.
		/// </summary>
		private void btnChange_Click(object sender, System.EventArgs e)
		{
            Hardware = new LPTio(StatoCanali, txtBaseAddress.Text);
		}

		private void mnuK8055_0_Click(object sender, System.EventArgs e)
		{
            // K8055 (0) uses the constructor without an index, while K8055 (1) passes 1.
            Hardware = new K8055DIO(StatoCanali);
            txtBaseAddress.Text = "K8055-0";
		}

		private void mnuNone_Click(object sender, System.EventArgs e)
		{
            Hardware = new DigitalDummy(StatoCanali);
            txtBaseAddress.Text = "None";
		
		}

		private void mnuK8055_1_Click(object sender, System.EventArgs e)
		{
			 Hardware = new K8055DIO(StatoCanali,1);
			 txtBaseAddress.Text = "K8055-1";
		}

		/// <summary>
		/// Creates the same back end as costruttore, though the label text is "n.a." instead of
		/// "N.A.".
		/// </summary>
		private void mnuSimulazione_Click(object sender, System.EventArgs e)
		{
            Hardware = new SimulIO(StatoCanali);		
			txtBaseAddress.Text = "n.a.";	
		}
		#endregion
    }
		
}
