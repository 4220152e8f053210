/*
 * Drives the board through three native K8055D.dll calls. Output channels 0-7 are packed into one
 * byte and written whole, and input bits 0-4 are copied into channels 0-4 by the base-class
 * helpers.
 */
using System.Runtime.InteropServices;

namespace lanteto.IO.Digital
{
	/// <summary>
	/// Scheda Velleman K8055 tramite K8055D: uscite 0-7 sulle 8 uscite digitali, ingressi 0-4 dai 5 ingressi
	/// </summary>
	public class K8055DIO : HardwareDIO
	{
		[DllImport("K8055D.dll")]
		private static extern int OpenDevice(int scheda);
		[DllImport("K8055D.dll")]
		private static extern void WriteAllDigital(int dato);
		[DllImport("K8055D.dll")]
		private static extern int ReadAllDigital();

		/// <summary>
		/// Last byte sent to the board. ForceBitStatus changes one bit of it and rewrites the byte
		/// without rebuilding it from the channels.
		/// </summary>
		private int uscite;

		public K8055DIO(DigitalChannel[] statoCanali) : this(statoCanali, 0) {}

		public K8055DIO(DigitalChannel[] statoCanali, int scheda) : base(statoCanali)
		{
			OpenDevice(scheda);
		}

		public override void ForceBitStatus(int canale, bool stato)
		{
			// Channels above 7 have no output line on this board, so they are ignored.
			if (canale > 7) return;
			uscite = ImpostaBit(uscite, canale, stato);
			WriteAllDigital(uscite);
		}

		public override void WriteAllOutputs()
		{
			uscite = ByteUscite();
			WriteAllDigital(uscite);
		}

		public override void ReadAllInputs()
		{
			CopiaIngressi(ReadAllDigital());
		}
	}
}
