namespace lanteto.IO.Digital
{
	/// <summary>
	/// Stato e configurazione di un canale del pannello, come salvati nel file .dio
	/// </summary>
	public class DigitalChannel
	{
		public bool Usato;
		public bool Stato;
		public bool IsInput;
		public bool Manuale;
		public int Colore;
		public string Descrizione;
		public string CanaleFisico;
		public string Simbolo;
	}
}
