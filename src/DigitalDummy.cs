namespace lanteto.IO.Digital
{
	/// <summary>
	/// Nessuna scheda: le chiamate non fanno nulla
	/// </summary>
	public class DigitalDummy : HardwareDIO
	{
		public DigitalDummy(DigitalChannel[] statoCanali) : base(statoCanali) {}

		public override void ForceBitStatus(int canale, bool stato) {}
		public override void WriteAllOutputs() {}
		public override void ReadAllInputs() {}
	}
}
