using System;
using System.Windows.Forms;
using lanteto.IO.Digital;

namespace lanteto.IO.Digital.Esempio
{
	// Il programma chiamante: configura i canali, poi Start I/O salva il file e avvia il ciclo di I/O
	static class Program
	{
		[STAThread]
		static void Main(string[] args)
		{
			frmDIO pannello = new frmDIO(args.Length > 0 ? args[0] : "", 1);
			Timer ciclo = new Timer();
			ciclo.Interval = 100;
			ciclo.Tick += delegate
			{
				pannello.ReadAllInputs();
				pannello.WriteAllOutputs();
				pannello.UpdateGraphics();
			};
			pannello.Menu.MenuItems.Add("Start I/O", delegate
			{
				pannello.ScriviFileDIO(pannello.ConfigFile);
				pannello.StartI_O();
				ciclo.Start();
			});
			Application.Run(pannello);
		}
	}
}
