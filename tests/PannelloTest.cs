/*
 * Tests drive frmDIO the way the calling program does: through public members, menu items, and
 * protected event methods invoked by reflection. Each test loads a fixed tab-separated file from a
 * temp path and opens the panel with a state number. The tests then check channel fields, control
 * images, and the bytes read back from the parallel port and the K8055 library. Dispose closes
 * every open form, helper windows included, and removes the temp file.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using lanteto.IO.Digital;
using Xunit;

namespace lanteto.IO.Digital.Test
{
	// Ogni test apre il pannello come il programma chiamante e ne solleva gli eventi
	public class PannelloTest : IDisposable
	{
		[DllImport("inpout32.dll")] static extern void Out32(short indirizzo, short dato);
		[DllImport("inpout32.dll")] static extern short Inp32(short indirizzo);
		[DllImport("K8055D.dll")] static extern int ReadAllDigital();

		// 0: ingresso acceso verde; 1: uscita spenta; 2: non usato; 3: uscita accesa blu; la riga 4 e' oltre l'intestazione
		const string righe = "3\tUsato\tStato\tColore\tDescrizione\tCanalePLC\tSimbolo\tIsInput\tManuale\n"
			+ "0\tTrue\tTrue\t3\tPinza\tI0.0\tP\tTrue\tFalse\n"
			+ "1\tTrue\tFalse\t0\tMotore\tQ0.1\tM\tFalse\tFalse\n"
			+ "2\tFalse\tFalse\t0\tCanale2\t\t\tTrue\tFalse\n"
			+ "3\tTrue\tTrue\t5\tLuce\tQ0.3\tL\tFalse\tFalse\n"
			+ "4\tTrue\tTrue\t1\tOltre\t\t\tFalse\tFalse\n";
		/// <summary>
		/// Each test gets a new temp path, since xUnit creates one class instance per test.
		/// </summary>
		string file = Path.GetTempFileName();
		frmDIO pannello;

		/// <summary>
		/// Rewrites the file before every open, because tests such as DescriveIlCanale save over
		/// it.
		/// </summary>
		frmDIO Apri(int stato)
		{
			File.WriteAllText(file, righe);
			pannello = new frmDIO(file, stato);
			pannello.Show();
			return pannello;
		}

		public void Dispose()
		{
			// ToArray snapshots OpenForms first, since disposing a form removes it from the
			// collection being enumerated.
			foreach (Form f in Application.OpenForms.Cast<Form>().ToArray()) f.Dispose();
			File.Delete(file);
		}

		Control C(string nome) { return pannello.Controls[nome]; }
		System.Drawing.Image Immagine(string nome) { return ((PictureBox)C(nome)).Image; }

		static void Evento(Control controllo, string metodo, EventArgs e)
		{
			// Calls Control's protected On... method by name so the panel's handlers run without
			// real input; a misspelt name makes GetMethod return null and Invoke throw.
			typeof(Control).GetMethod(metodo, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(controllo, new object[] { e });
		}

		static void Premi(Control controllo, MouseButtons tasto = MouseButtons.Left)
		{
			Evento(controllo, "OnMouseDown", new MouseEventArgs(tasto, 1, 0, 0, 0));
		}

		/// <summary>
		/// voce indexes the first top-level menu; ScegliLaScheda maps 0-6 to none, three parallel
		/// addresses, two K8055 boards and the simulated board.
		/// </summary>
		void Menu(int voce) { pannello.Menu.MenuItems[0].MenuItems[voce].PerformClick(); }

		[Fact]
		public void CaricaESalvaIlFile()
		{
			Apri(1);
			DigitalChannel c = pannello.StatoCanali[0];
			// The header's first field, 3, yields nMaxCanali 4, and the row for channel 4 is not
			// loaded: that channel stays unused with the default name "Canale4".
			Assert.Equal(4, pannello.nMaxCanali);
			Assert.True(c.Usato && c.Stato && c.IsInput && !c.Manuale);
			Assert.Equal(new object[] { 3, "Pinza", "I0.0", "P" }, new object[] { c.Colore, c.Descrizione, c.CanaleFisico, c.Simbolo });
			Assert.False(pannello.StatoCanali[4].Usato);
			Assert.Equal("Canale4", pannello.StatoCanali[4].Descrizione);
			Assert.Equal(file, pannello.ConfigFile);

			string copia = file + ".dio";
			pannello.ScriviFileDIO(copia);
			// The saved copy must equal exactly the header and rows 0-3, so the channel 4 row
			// beyond the header count is not written back.
			Assert.Equal(righe.Split('\n').Take(5), File.ReadAllLines(copia));
			File.Delete(copia);

			// dopo il salvataggio (stato 2) il clic sull'etichetta non cambia piu' il canale
			Evento(C("label2"), "OnClick", EventArgs.Empty);
			Assert.False(pannello.StatoCanali[2].Usato);
		}

		[Fact]
		public void DisegnaIlPannello()
		{
			Apri(1);
			// In state 1 controls exist up to label119, well beyond the four channels in the file.
			Assert.NotNull(C("label119"));
			// Channel controls share the Image objects of the template picture boxes, so
			// Assert.Same tells which template is shown; channel 0, an input with colour 3, uses
			// the green ON LED.
			Assert.Same(Immagine("picLEDverdeON"), Immagine("LED0"));
			Assert.Same(Immagine("picSwitchON"), Immagine("SW3"));
			Assert.Same(Immagine("picSwitchOFF"), Immagine("SW1"));
			// Channel 2 is unused in the file, so its LED is hidden.
			Assert.False(C("LED2").Visible);
			Assert.NotNull(pannello.Icon);
			pannello.Dispose();

			// in stato 3 solo i canali del file
			Apri(3);
			Assert.NotNull(C("label3"));
			Assert.Null(C("label4"));
		}

		[Fact]
		public void ConfiguraConIClic()
		{
			Apri(1);
			// Menu(1) selects the 0x378 parallel port, so switch presses below reach a real port
			// that Inp32 reads back.
			Menu(1);
			// Each label click toggles Usato together with LED and switch visibility, so two
			// clicks return channel 2 to unused.
			Evento(C("label2"), "OnClick", EventArgs.Empty);
			Assert.True(pannello.StatoCanali[2].Usato && C("LED2").Visible && C("SW2").Visible);
			Evento(C("label2"), "OnClick", EventArgs.Empty);
			Assert.False(pannello.StatoCanali[2].Usato || C("LED2").Visible);

			DigitalChannel c = pannello.StatoCanali[1];
			// A right press on an output's LED turns it into an input with Colore 7; a left press
			// then takes the colour from 7 to 0, shown with the red ON image.
			Premi(C("LED1"), MouseButtons.Right);
			Assert.True(c.IsInput);
			Assert.Equal(7, c.Colore);
			Premi(C("LED1"));
			Assert.Equal(0, c.Colore);
			Assert.Same(Immagine("picLEDrossoON"), Immagine("LED1"));

			// Clears the data register first, so reading 0x02 proves the press wrote bit 1 for
			// channel 1, which is an output again.
			Out32(0x378, 0);
			Premi(C("SW1"));
			Assert.True(!c.IsInput && c.Stato);
			Assert.Equal(0x02, Inp32(0x378));
		}

		[Fact]
		public void DescriveIlCanale()
		{
			Apri(1);
			// A mouse move over a label fills and shows the description window for that channel;
			// refFormDIO picks the one owned by this panel.
			Evento(C("label1"), "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, 0, 0, 0));
			frmDescr descrizione = Application.OpenForms.OfType<frmDescr>().Single(f => f.refFormDIO == pannello);
			Assert.True(descrizione.Visible);
			Assert.Equal(new[] { "1", "Q0.1", "Motore", "M" }, new[] { descrizione.txtCan.Text, descrizione.txtCanalePLC.Text, descrizione.txtDescrizione.Text, descrizione.txtSimbolo.Text });

			// Changing one box writes only its own field, so Simbolo keeps "M".
			descrizione.txtDescrizione.Text = "Nastro";
			Assert.Equal("Nastro", pannello.StatoCanali[1].Descrizione);
			Assert.Equal("M", pannello.StatoCanali[1].Simbolo);
			pannello.ScriviFileDIO(file);
			Assert.Contains("1\tTrue\tFalse\t0\tNastro\tQ0.1\tM\tFalse\tFalse", File.ReadAllLines(file));

			// Close only hides the window; the next move over label0 shows the same instance
			// refilled with channel 0.
			descrizione.Close();
			Assert.False(descrizione.Visible);
			Evento(C("label0"), "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, 0, 0, 0));
			Assert.True(descrizione.Visible);
			Assert.Equal("Pinza", descrizione.txtDescrizione.Text);
		}

		[Fact]
		public void LavoraInIO()
		{
			Apri(1);
			Menu(1);
			int altezza = pannello.Height;
			pannello.ScriviFileDIO(file);
			// After saving, StartI_O hides unused channels, shows LEDs for inputs and switches for
			// outputs, and makes the form shorter.
			pannello.StartI_O();
			Assert.False(C("label2").Visible);
			Assert.True(C("LED0").Visible && !C("SW0").Visible && C("SW1").Visible && !C("LED1").Visible);
			Assert.True(pannello.Height < altezza);

			// In I/O mode a label click toggles Manuale, marked by an " m" suffix on the label
			// text.
			Evento(C("label0"), "OnClick", EventArgs.Empty);
			Assert.Equal("0 m", C("label0").Text);
			Assert.True(pannello.StatoCanali[0].Manuale);
			Evento(C("label0"), "OnClick", EventArgs.Empty);
			Assert.Equal("0", C("label0").Text);
			Assert.False(pannello.StatoCanali[0].Manuale);

			Out32(0x378, 0);
			// Pressing an output switch turns it on, puts it in manual and writes bit 1 to the
			// port at once.
			Premi(C("SW1"));
			Assert.True(pannello.StatoCanali[1].Stato && pannello.StatoCanali[1].Manuale);
			Assert.Equal("1 m", C("label1").Text);
			Assert.Equal(0x02, Inp32(0x378));

			// Pressing an input's LED also puts it in manual and here turns its state off.
			Premi(C("LED0"));
			Assert.False(pannello.StatoCanali[0].Stato);
			Assert.True(pannello.StatoCanali[0].Manuale);
			Assert.Same(Immagine("picLEDverdeOFF"), Immagine("LED0"));
		}

		[Fact]
		public void ChiamateDelProgramma()
		{
			Apri(3);
			Menu(1);
			DigitalChannel[] c = pannello.StatoCanali;
			// State 3 loads only the four file channels; the bit calls change outputs and write
			// the port, giving 0x02 with channel 1 set and channel 3 cleared.
			pannello.SetBit(1);
			pannello.ResetBit(3);
			Assert.True(c[1].Stato);
			Assert.False(c[3].Stato);
			Assert.Equal(0x02, Inp32(0x378));
			pannello.ToggleBit(1);
			pannello.CopyBit(3, true);
			Assert.False(c[1].Stato);
			// ToggleBit(1) clears bit 1 and CopyBit(3, true) sets bit 3, leaving 0x08.
			Assert.Equal(0x08, Inp32(0x378));

			// gli ingressi non si toccano
			pannello.ResetBit(0);
			pannello.ToggleBit(0);
			Assert.True(c[0].Stato);

			// un'uscita in manuale tiene il suo stato e lo rimanda
			c[3].Manuale = true;
			Out32(0x378, 0);
			// With Manuale set, ResetBit(3) leaves Stato on and writes 0x08 again over the cleared
			// port.
			pannello.ResetBit(3);
			Assert.True(c[3].Stato);
			Assert.Equal(0x08, Inp32(0x378));
			// The redraw follows Stato, so the switch still shows ON.
			pannello.UpdateGraphics();
			Assert.Same(Immagine("picSwitchON"), Immagine("SW3"));
		}

		[Fact]
		public void ScegliLaScheda()
		{
			Apri(1);
			string[] testi = { "None", "0x378", "0x278", "0x3BC", "K8055-0", "K8055-1", "n.a." };
			Type[] tipi = { typeof(DigitalDummy), typeof(LPTio), typeof(LPTio), typeof(LPTio), typeof(K8055DIO), typeof(K8055DIO), typeof(SimulIO) };
			for (int i = 0; i < 7; i++)
			{
				Menu(i);
				Assert.IsType(tipi[i], pannello.Hardware);
				Assert.Equal(testi[i], C("txtBaseAddress").Text);
			}
			// With 0x278 selected, the only output that is on is channel 3, so the written byte is
			// 0x08.
			Menu(2);
			pannello.WriteAllOutputs();
			Assert.Equal(0x08, Inp32(0x278));

			// il costruttore su testo prende l'indirizzo del campo Base
			Out32(0x3BC, 0);
			new LPTio(pannello.StatoCanali, "0x3BC").WriteAllOutputs();
			Assert.Equal(0x08, Inp32(0x3BC));
		}

		[Fact]
		public void SchedaSimulata()
		{
			Apri(1);
			DigitalChannel[] c = pannello.StatoCanali;
			// Opening in state 1 with no menu choice leaves the simulated board selected.
			Assert.IsType<SimulIO>(pannello.Hardware);
			pannello.ReadAllInputs();
			Assert.True(c[0].Stato);	// la linea parte dallo stato del canale

			pannello.AttuazioneForzata(0, false);
			pannello.ReadAllInputs();
			Assert.False(c[0].Stato);

			// In manual, channel 0 keeps its state: the read skips it even though its line is now
			// on.
			c[0].Manuale = true;
			pannello.AttuazioneForzata(0, true);
			pannello.ReadAllInputs();
			Assert.False(c[0].Stato);

			// un'uscita scrive la sua linea, letta quando il canale diventa ingresso
			c[1].Stato = true;
			pannello.WriteAllOutputs();
			c[1].Stato = false;
			c[1].IsInput = true;
			pannello.ReadAllInputs();
			Assert.True(c[1].Stato);
		}

		[Fact]
		public void PortaParallela()
		{
			Apri(1);
			Menu(1);
			DigitalChannel[] c = pannello.StatoCanali;
			// Only channel 3 is an output that is on, giving 0x08; forcing channel 6 adds bit 6
			// for 0x48.
			pannello.WriteAllOutputs();
			Assert.Equal(0x08, Inp32(0x378));
			pannello.AttuazioneForzata(6, true);
			Assert.Equal(0x48, Inp32(0x378));

			// registro di stato: bit 3 = ingresso 0, bit 7 (invertito) = ingresso 4
			c[4].IsInput = true;
			c[2].Manuale = true;
			c[2].Stato = true;
			// Writing 0x00 to the status register: XOR 0x80 gives 0x80, and shifting right by 3
			// gives 0x10. Input 0 is therefore off and input 4 on, channel 2 in manual stays on,
			// and channel 3, an output, is left alone.
			Out32(0x379, 0x00);
			pannello.ReadAllInputs();
			Assert.False(c[0].Stato);
			Assert.True(c[4].Stato);
			Assert.True(c[2].Stato);
			Assert.True(c[3].Stato);
			// 0x88 XOR 0x80 is 0x08, shifted to 0x01, so input 0 turns on and input 4 off.
			Out32(0x379, 0x88);
			pannello.ReadAllInputs();
			Assert.True(c[0].Stato);
			Assert.False(c[4].Stato);
		}

		[Fact]
		public void SchedaK8055()
		{
			Apri(1);
			Menu(4);
			DigitalChannel[] c = pannello.StatoCanali;
			// ReadAllDigital returns 0x08 here, the byte just written with channel 3 on.
			pannello.WriteAllOutputs();
			Assert.Equal(0x08, ReadAllDigital());

			// nello stand-in gli ingressi 1-5 sono collegati alle uscite 1-5
			pannello.AttuazioneForzata(0, false);
			pannello.ReadAllInputs();
			Assert.False(c[0].Stato);
			c[2].IsInput = true;
			c[2].Manuale = true;
			pannello.AttuazioneForzata(2, true);
			pannello.AttuazioneForzata(0, true);
			pannello.ReadAllInputs();
			Assert.True(c[0].Stato);
			Assert.False(c[2].Stato);
		}

		[Fact]
		public void FinestraAbout()
		{
			Apri(1);
			// The second top-level menu item opens the about window, whose only control is the
			// version label.
			pannello.Menu.MenuItems[1].PerformClick();
			frmAbout about = Application.OpenForms.OfType<frmAbout>().Single();
			Assert.True(about.Visible);
			Assert.Equal("lanteto.IO.Digital 1.0.0.0", about.Controls[0].Text);
		}
	}
}
