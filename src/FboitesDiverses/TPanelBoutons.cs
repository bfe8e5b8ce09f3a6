/*
 * Handles a button panel's clicks and keys and turns them into one integer choice, passed to the
 * panelBoutonsProc callback. A click, or Enter when enabled, uses the button or label that sent
 * the event. Escape gives 0, '0' gives 11, Z gives 10, and 1 to 9 look up a same-named button on
 * the sender's parent. -1 means no choice, and nothing is called then.
 */
using System;
using System.Windows.Forms;
using Borland.Delphi;
using FDecodeurGen.Units;
using FPrin.Units;
using FDeclar.Units;
using fgeneral.Units;
using FboitesSaisiesCabSig.Units;
using FboitesSaisiesCabQte.Units;
using Flicence.Units;

namespace FboitesDiverses
{
	/// <summary>
	/// TYPES, VARIABLES, CONSTANTES
	/// </summary>
	internal class TPanelBoutons
	{
		/// <summary>
		/// Callback invoked with the chosen index; it must be set before any event arrives.
		/// </summary>
		internal TPanelBoutonsProc panelBoutonsProc;
		internal FBoutons.ButtonE[] panelBoutonslistebtn;
		internal System.Windows.Forms.Label[] panelBoutonslistelabel;
		
		
		/******************************************************/
		/// <summary>
		/// panelBoutonsAction_Click
		/// </summary>
		internal void panelBoutonsAction_Click(object sender, System.EventArgs e)
		{
			
			// -1 means the sender matched no button or label.
			int BufResult = FboitesDiverses.Units.FboitesDiverses.BTNOULABELORIGINE(true, sender);
			
			if (BufResult != -1)
			{
				panelBoutonsProc(BufResult);
			}
			
		}
		
		
		/******************************************************/
		/// <summary>
		/// PanelBoutonsAction_KeyDown
		/// </summary>
		internal void PanelBoutonsAction_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Whether the key counts as handled is decided entirely by TOUCHETESTE.
			e.Handled = fgeneral.Units.fgeneral.TOUCHETESTE((ushort) ((Keys) e.KeyValue));
			
		}
		
		
		/******************************************************/
		/// <summary>
		/// PanelBoutonsAction_KeyPress
		/// </summary>
		internal void PanelBoutonsAction_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			bool OKValid = true;
			int O = -1;
			char OKKey = '\0';
			
			OKKey = e.KeyChar;
			
			switch(OKKey)
			{
				// Enter is always consumed, but gives a choice only while VG_GEnterValide is true.
				case '\r' : 
					e.Handled = true;
					if (FboitesDiverses.Units.FboitesDiverses.VG_GEnterValide == OKValid)
					{
						O = FboitesDiverses.Units.FboitesDiverses.BTNOULABELORIGINE(true, sender);
					}
					break;
				case '\u001B' : 
					O = 0;
					break;
				case '1' : 
				case '2' : 
				case '3' : 
				case '4' : 
				case '5' : 
				case '6' : 
				case '7' : 
				case '8' : 
				case '9' : 
					// Digits count only when typed on a ButtonE that has a parent. The digit text
					// is looked up among that parent's buttons.
					if (sender is FBoutons.ButtonE)
					{
						Control OKOwner = ((Control) sender).Parent;
						if (OKOwner != null)
						{
							O = FboitesDiverses.Units.FboitesDiverses.BTNOULABELEXISTE(true, OKOwner, e.KeyChar.ToString(), true, false);
						}
					}
					break;
				case '0' : 
					O = 11;
					break;
				case 'Z' : 
				case 'z' : 
					O = 10;
					break;
			}
			// Any choice other than -1 consumes the key. The callback runs only if the shared
			// VG_GPanelBoutons has at least one button; a null list counts as zero.
			if (O != -1)
			{
				e.Handled = true;
				FBoutons.ButtonE[] ListeBtn = FboitesDiverses.Units.FboitesDiverses.VG_GPanelBoutons.panelBoutonslistebtn;
				if ((ListeBtn != null ? ListeBtn.Length : 0) > 0)
				{
					panelBoutonsProc(O);
				}
			}
			
		}
	}
}
