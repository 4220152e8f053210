/*
 * Simulates the board in memory with one boolean line per channel. Outputs copy their state into
 * lines, inputs copy their line back unless in manual, and forcing sets a line directly.
 */
namespace lanteto.IO.Digital
{
	/// <summary>
	/// Scheda simulata in memoria: una linea per canale
	/// </summary>
	public class SimulIO : HardwareDIO
	{
		private bool[] linee;

		public SimulIO(DigitalChannel[] statoCanali) : base(statoCanali)
		{
			// Lines start from the loaded channel states, so a first read leaves inputs as they
			// were.
			linee = new bool[statoCanali.Length];
			for (int i = 0; i < linee.Length; i++)
				linee[i] = statoCanali[i].Stato;
		}

		public override void ForceBitStatus(int canale, bool stato)
		{
			linee[canale] = stato;
		}

		public override void WriteAllOutputs()
		{
			for (int i = 0; i < linee.Length; i++)
				if (!StatoCanali[i].IsInput) linee[i] = StatoCanali[i].Stato;
		}

		public override void ReadAllInputs()
		{
			for (int i = 0; i < linee.Length; i++)
				if (StatoCanali[i].IsInput && !StatoCanali[i].Manuale) StatoCanali[i].Stato = linee[i];
		}
	}
}
