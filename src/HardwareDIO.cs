namespace lanteto.IO.Digital
{
	/// <summary>
	/// Scheda di I/O su cui lavora frmDIO. Ogni scheda usa il vettore StatoCanali della form.
	/// </summary>
	public abstract class HardwareDIO
	{
		protected DigitalChannel[] StatoCanali;

		protected HardwareDIO(DigitalChannel[] statoCanali)
		{
			StatoCanali = statoCanali;
		}

		public abstract void ForceBitStatus(int canale, bool stato);
		public abstract void WriteAllOutputs();
		public abstract void ReadAllInputs();

		// Byte delle 8 uscite di una scheda: bit i = Stato del canale di uscita i
		protected int ByteUscite()
		{
			int dato = 0;
			for (int i = 0; i < 8; i++)
				if (!StatoCanali[i].IsInput && StatoCanali[i].Stato) dato |= 1 << i;
			return dato;
		}

		// Bit canale (0-7) del byte delle uscite posto a stato
		protected static int ImpostaBit(int dato, int canale, bool stato)
		{
			if (stato) return dato | (1 << canale);
			return dato & ~(1 << canale);
		}

		// I 5 ingressi di una scheda (bit 0-4 di dato) nei canali di ingresso 0-4 non in manuale
		protected void CopiaIngressi(int dato)
		{
			for (int i = 0; i < 5; i++)
				if (StatoCanali[i].IsInput && !StatoCanali[i].Manuale) StatoCanali[i].Stato = (dato & (1 << i)) != 0;
		}
	}
}
