using System;
using System.Runtime.InteropServices;

namespace lanteto.IO.Digital
{
	/// <summary>
	/// Porta parallela tramite inpout32: uscite 0-7 sul registro dati, ingressi 0-4 dai bit 3-7 del registro di stato
	/// </summary>
	public class LPTio : HardwareDIO
	{
		[DllImport("inpout32.dll")]
		private static extern void Out32(short indirizzo, short dato);
		[DllImport("inpout32.dll")]
		private static extern short Inp32(short indirizzo);

		private short indirizzoBase;
		private int uscite;

		public LPTio(DigitalChannel[] statoCanali, short indirizzo) : base(statoCanali)
		{
			indirizzoBase = indirizzo;
		}

		// Indirizzo in esadecimale, come nel campo Base ("0x378")
		public LPTio(DigitalChannel[] statoCanali, string indirizzo) : this(statoCanali, Convert.ToInt16(indirizzo, 16)) {}

		public override void ForceBitStatus(int canale, bool stato)
		{
			if (canale > 7) return;
			uscite = ImpostaBit(uscite, canale, stato);
			Out32(indirizzoBase, (short)uscite);
		}

		public override void WriteAllOutputs()
		{
			uscite = ByteUscite();
			Out32(indirizzoBase, (short)uscite);
		}

		public override void ReadAllInputs()
		{
			// Il bit 7 (BUSY) e' invertito dalla porta
			CopiaIngressi((Inp32((short)(indirizzoBase + 1)) ^ 0x80) >> 3);
		}
	}
}
