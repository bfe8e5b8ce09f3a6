/*
 * Configures and drives the Motorola barcode scanner through a handle, and routes generic scanner
 * settings to the routine of the vendor selected by XdeviceType. MOTOROLA_OUVREDEVICE opens the
 * device and keeps its handle, read buffer and message window in XMOTOROLA_DCD. The Motorola
 * routines that take no handle read it from that object and do nothing while it is null. Symbology
 * changes go through MOTOROLA_DECODEURMODIF, which edits the scanner's list of active decoders and
 * then a decoder's length limits, reading each back before writing. Starting a read stores a
 * request id in XMOTOROLA_DCD, and stopping the read uses that id to cancel it.
 */
using System;
using System.Windows.Forms;

//--------------------------------- Scanettes MOTOROLA ---------------------------------

#region Scannettes MOTOROLA
#pragma warning disable 219
namespace FDecodeurGen.Units
{
	public sealed partial class FDecodeurGen
	{
	// Change les parametres d'un codebarres
	internal static void MOTOROLA_DECODEURMODIF(IntPtr hscanner, Boolean Activer, Byte UnDecodeur, int LgMin, int LgMax)
	{
		// Enables or disables the decoder with id UnDecodeur. Disabling only rewrites the active
		// list. Enabling first needs MOTOROLA_CORRIGE to accept LgMin and LgMax. It then appends
		// the id to the active list if MOTOROLA_LISTEDECODEURS(hscanner, false) contains it, and
		// writes the corrected lengths only when they differ from those read back. A zero handle
		// makes the whole call do nothing.
		int j, NbActifs, Borne;
		Boolean DejaActif;
		Byte[] DecodeurActifPlat;
		Byte[] DecodeurActifPlat2;
		Byte[] DecodeurActifPlat3;
		int NbDispo, NbRestants, NbNouveau, Taille;
		Boolean Disponible;
		UInt32 LgMinCorrige = 0;
		UInt32 LgMaxCorrige = 0;
		UInt32 LgMinActuel = 0;
		UInt32 LgMaxActuel = 0;
		Byte[] buffer = null;

		if (hscanner != IntPtr.Zero)
		{
			// The list read with true is searched for UnDecodeur; a null list counts as empty, so
			// DejaActif stays false.
			DecodeurActifPlat = MOTOROLA_LISTEDECODEURS(hscanner, true);
			if (DecodeurActifPlat !=null) NbActifs = DecodeurActifPlat.Length; else NbActifs = 0;
			DejaActif = false;
			if (NbActifs > 0)
			{
				Borne = NbActifs - 1;
				j = 0;
				if (Borne >= j)
				{
					// Borne is raised to NbActifs, so the do-while visits indexes 0 to NbActifs -
					// 1 once each, and the break ends it at the first match.
					Borne++;
					do 
					{
						if (DecodeurActifPlat[j] == UnDecodeur)
						{
							DejaActif = true;
							break;
						}
						j++;
					} while (j != Borne);
				}
			}
			// Disabling a decoder that is not in the active list sends nothing to the scanner.
			if (Activer == false)
			{
				if (DejaActif == true)
				{
					// The new list is one entry shorter and keeps the other ids in their order.
					// For example, active 55, 54, 58 with UnDecodeur 54 gives 55, 58. Indice
					// starts at -1 so the first kept entry lands at index 0.
					NbRestants = NbActifs - 1;
					if (NbRestants < 0) {
						Taille = 0;
					} else {
						Taille = NbRestants;
					}
					DecodeurActifPlat2 = new byte[Taille];
					if (NbActifs > 0)
					{
						int Indice = -1;
						j = 0;
						Borne = NbActifs - 1;
						if (Borne >= j)
						{
							Borne++;
							do 
							{
								if (DecodeurActifPlat[j] != UnDecodeur)
								{
									Indice++;
									DecodeurActifPlat2[Indice] = DecodeurActifPlat[j];
								}
								j++;
							} while (j != Borne);
						}
					}
					MOTOROLA_LISTEDECODEURSACTIVE(hscanner, DecodeurActifPlat2);
				}
			}
			else
			{
				// If MOTOROLA_CORRIGE returns false, nothing is enabled or written; otherwise
				// LgMinCorrige and LgMaxCorrige hold the lengths used below.
				if (MOTOROLA_CORRIGE(UnDecodeur, LgMin, LgMax, ref LgMinCorrige, ref LgMaxCorrige) == true)
				{
					if (DejaActif == false)
					{
						Disponible = false;
						// A decoder that is not yet active is added only if it appears in the list
						// read with false. If it is absent, Disponible stays false and the lengths
						// are left alone too.
						DecodeurActifPlat3 = MOTOROLA_LISTEDECODEURS(hscanner, false);
						if (DecodeurActifPlat3 !=null) NbDispo = DecodeurActifPlat3.Length; else NbDispo = 0;
						if (NbDispo > 0)
						{
							Borne = NbDispo - 1;
							j = 0;
							if (Borne >= j)
							{
								Borne++;
								do 
								{
									if (DecodeurActifPlat3[j] == UnDecodeur)
									{
										Disponible = true;
										break;
									}
									j++;
								} while (j != Borne);
							}
						}
						if (Disponible == true)
						{
							// The active list is copied into an array one entry longer and the id
							// goes into the last slot. For example, 55, 58 plus 60 gives 55, 58,
							// 60. With no active list the result holds only the new id.
							NbNouveau = NbActifs + 1;
							if (NbNouveau < 0) {
								Taille = 0;
							} else {
								Taille = NbNouveau;
							}
							DecodeurActifPlat2 = new byte[Taille];
							if (NbNouveau > 0 && DecodeurActifPlat != null)
							{
								int NbCopie;
								if ((NbCopie = DecodeurActifPlat.Length) > NbNouveau)
									NbCopie = NbNouveau;
								if (NbCopie > 0)
									Array.Copy(DecodeurActifPlat, DecodeurActifPlat2, NbCopie);
							}
							DecodeurActifPlat = DecodeurActifPlat2;
							DecodeurActifPlat[NbActifs] = UnDecodeur;
							MOTOROLA_LISTEDECODEURSACTIVE(hscanner, DecodeurActifPlat);
						}
					}
					else Disponible = true;

					// An already active decoder skips the list step and goes straight to the
					// length check.
					if (Disponible == true)
					{
						if (MOTOROLA_DECODEURPARAMS_LIT(hscanner, UnDecodeur, ref LgMinActuel, ref LgMaxActuel, ref buffer) == true)
						{
							// The parameter block read from the decoder is written back with the
							// new lengths only when either length changed, so an unchanged setting
							// costs one read and no write.
							if (LgMinActuel != LgMinCorrige || LgMaxActuel != LgMaxCorrige)
							{
								MOTOROLA_DECODEURPARAMS_ECRIT(hscanner, UnDecodeur, LgMinCorrige, LgMaxCorrige, buffer);
							}
						}
					}
				}
			}
		}
	}

  
	//*** Inverse hexa switch
	// Codabar
	internal static void MOTOROLA_CODABAR_PARAMS(IntPtr hscanner)
	{
		// Reads the parameter block of decoder 54, changes it through AFFECTEUINT32BYTES with
		// arguments 1 and 8, and writes it back with the lengths it read. If the read fails
		// nothing is written.
		Byte CodeID;
		UInt32 lgmin = 0, lgmax = 0;
		Byte[] buffer = null;

		CodeID = 54;
		if (hscanner != IntPtr.Zero)
		{
			if (MOTOROLA_DECODEURPARAMS_LIT(hscanner, CodeID, ref lgmin, ref lgmax, ref buffer) == true)
			{
				AFFECTEUINT32BYTES(ref buffer, 1, 8);
				MOTOROLA_DECODEURPARAMS_ECRIT(hscanner, CodeID, lgmin, lgmax, buffer);
			}
		}
	}

  
	// MSI Plessy
	internal static void MOTOROLA_MSI_PARAMS(IntPtr hscanner)
	{
		// Same read, change and write sequence as the Codabar routine, on decoder 51 with
		// arguments 1 and 12.
		Byte CodeID;
		UInt32 lgmin = 0, lgmax = 0;
		Byte[] buffer = null;

		CodeID = 51;
		if (hscanner != IntPtr.Zero)
		{
			if (MOTOROLA_DECODEURPARAMS_LIT(hscanner, CodeID, ref lgmin, ref lgmax, ref buffer) == true)
			{
				AFFECTEUINT32BYTES(ref buffer, 1, 12);
				MOTOROLA_DECODEURPARAMS_ECRIT(hscanner, CodeID, lgmin, lgmax, buffer);
			}
		}
	}

  
	// UPC-A
	internal static void MOTOROLA_UPCA_PARAMS(IntPtr hscanner)
	{
		// Same read, change and write sequence, on decoder 50 with arguments 2 and 4.
		Byte CodeID;
		UInt32 lgmin = 0, lgmax = 0;
		Byte[] buffer = null;

		CodeID = 50;
		if (hscanner != IntPtr.Zero)  
	  		{
  		    if (MOTOROLA_DECODEURPARAMS_LIT(hscanner, CodeID, ref lgmin, ref lgmax, ref buffer) == true)
	  			    {
  				    AFFECTEUINT32BYTES(ref buffer, 2, 4);
	  				MOTOROLA_DECODEURPARAMS_ECRIT(hscanner, CodeID, lgmin, lgmax, buffer);
		  		    }
			    }
	}

  
	// UPC-E
	internal static void MOTOROLA_UPCE_PARAMS(IntPtr hscanner)
	{
		// Applies the same change, with arguments 1 and 8, to decoder 48 and then decoder 49. Each
		// has its own read, so a failed read on the first does not stop the second.
		Byte CodeID;
		UInt32 lgmin = 0, lgmax = 0;
		Byte[] buffer = null;

		if (hscanner != IntPtr.Zero)
		{
			CodeID = 48;
			if (MOTOROLA_DECODEURPARAMS_LIT(hscanner, CodeID, ref lgmin, ref lgmax, ref buffer) == true)
			{
				AFFECTEUINT32BYTES(ref buffer, 1, 8);
				MOTOROLA_DECODEURPARAMS_ECRIT(hscanner, CodeID, lgmin, lgmax, buffer);
			}

			CodeID = 49;
			if (MOTOROLA_DECODEURPARAMS_LIT(hscanner, CodeID, ref lgmin, ref lgmax, ref buffer) == true)
			{
				AFFECTEUINT32BYTES(ref buffer, 1, 8);
				MOTOROLA_DECODEURPARAMS_ECRIT(hscanner, CodeID, lgmin, lgmax, buffer);
			}
		}
	}


	// Code39 controle ASCII necessaire pour Intselect 
	internal static void MOTOROLA_CODE39_FULLASCII(IntPtr hscanner, Boolean Actif)
	{

	  // Decoder 55 gets 1 or 0 at argument 12 depending on Actif, with the lengths kept as read;
	  // nothing is written if the read fails.
	  Byte CodeID;
	  UInt32 lgmin = 0, lgmax = 0;
	  Byte[] buffer = null;

	  if (hscanner != IntPtr.Zero)
	  
  	  {
		CodeID = 55;
		if (MOTOROLA_DECODEURPARAMS_LIT(hscanner, CodeID, ref lgmin, ref lgmax, ref buffer) == true)
		
   		{
			if (Actif == true)
			{
				AFFECTEUINT32BYTES(ref buffer, 1, 12);
			}
			else 
			{
				// non Full ASCII
				AFFECTEUINT32BYTES(ref buffer, 0, 12);
			}
	
			MOTOROLA_DECODEURPARAMS_ECRIT(hscanner, CodeID, lgmin, lgmax, buffer);
		   	}
	  	    }
	}


	// Ean 8 / Ean 13 / ADD 5 / ADD 2  Rajout en Aout 2001
	internal static void MOTOROLA_UPC_EAN_ADDON(IntPtr hscanner, byte Mode, Boolean Actif)
	{
		// Changes one field of the UPC/EAN parameter block. A 44-byte buffer from
		// MOTOROLA_INITSTRUCTZERO is filled by MOTOROLA_SCAN_GetUPCEANParams, edited according to
		// Mode, and sent back with MOTOROLA_SCAN_SetUPCEANParams. The scanner is left unchanged by
		// a Mode of 4 or above, a zero handle, a nonzero return from the get call, or an exception
		// from it.
		Boolean b;
		Byte[] buffer;

  		if ((hscanner != IntPtr.Zero)
		    && (Mode < 4)) {b = false;
			        buffer = MOTOROLA_INITSTRUCTZERO(44);
			        try 
			        {
				 if (MOTOROLA_SCAN_GetUPCEANParams(hscanner, buffer) == 0)
				 {
				    b = true;
				 }
			        } catch (Exception _ex) {
				    // The exception is stored in Borland.Delphi.Units.System.fx and cleared
				    // straight away, so the failure only shows as b staying false.
				    object e = _ex;
				    Borland.Delphi.Units.System.fx = e;
				    Borland.Delphi.Units.System.fx = null;
			        }

			        if (b == true) 
			        {
				 switch (Mode) {
				 case 0:
				 // Modes 0 and 3 edit the same field at 20. Mode 0 writes 1 when Actif and 2
				 // otherwise; mode 3 writes 0 whatever Actif is.
				 case 3:
				 { if (Mode == 0) {
					  if ((Actif == true)) {AFFECTEUINT32BYTES(ref buffer, 1, 20);}  //  gere eux meme et avec le flag EAN PLUS
					  else {AFFECTEUINT32BYTES(ref buffer, 2, 20);}  // Autorise 2 et 5 caracteres mais pas indispensable a 2
				        } else {
					   AFFECTEUINT32BYTES(ref buffer, 0, 20);
				        }
				   break;
			  	   }
                                 
				 // Modes 1 and 2 write 1 or 0, from Actif, at 12 and 16 respectively.
				 case 1:
				 {   if ((Actif == true)) {AFFECTEUINT32BYTES(ref buffer, 1, 12);}
				     else {AFFECTEUINT32BYTES(ref buffer, 0, 12);}
				     break;
				   }
				 
				 case 2:
				 {   if ((Actif == true)) {AFFECTEUINT32BYTES(ref buffer, 1, 16);}
				     else {AFFECTEUINT32BYTES(ref buffer, 0, 16);}
				   break;
				   }
				 }

				 // Errors from the set call are swallowed the same way, so the caller gets no sign
				 // that the write failed.
				 try {MOTOROLA_SCAN_SetUPCEANParams(hscanner, buffer);
				    } catch (Exception _ex) {
				    object e = _ex;
				    Borland.Delphi.Units.System.fx = e;
				    Borland.Delphi.Units.System.fx = null;
				    }
  			    }
	    }
	}


	//*** Fonctions globales
	// connexion
	internal static IntPtr MOTOROLA_OUVREDEVICE(TypeDeDevice devicetype)
	{
		// Opens the scanner and returns its handle, or IntPtr.Zero on any failure. Only
		// TypeDeDevice.Barcode gets the device name "SCN1:"; every other type gets an empty name.
		int i;
		UInt32 j;
		IntPtr k;

		IntPtr MOTOROLA_OUVREDEVICE = IntPtr.Zero;
		switch (devicetype)
		{
			case TypeDeDevice.Barcode: i = 1; break;
			case TypeDeDevice.Imager: i = 0; break;
			case TypeDeDevice.Msr: i = 0; break;
			case TypeDeDevice.Rfid: i = 0; break;
			default: i = 0; break;
		}

		String devicename;
		if (i == 1) devicename = "SCN1:"; else devicename = "";  // SCN1 scannette codebarres laser

		IntPtr hScanner = new IntPtr();
		// The open is attempted only when Borland.Delphi.Units.System.ha returns nonzero for the
		// name against an empty string.
		if (Borland.Delphi.Units.System.ha(devicename, "") != 0)
		{
			try {j = MOTOROLA_SCAN_Open(devicename, ref hScanner);
			} catch (Exception _ex) {
			object ErreurScanneur = _ex;
			Borland.Delphi.Units.System.fx = ErreurScanneur;
			// An exception from MOTOROLA_SCAN_Open is turned into a nonzero result, so it takes
			// the same path as a failed open.
			j = 1;
			Borland.Delphi.Units.System.fx = null;
			}
			
			if (j == 0)
			{
			        if (hScanner != IntPtr.Zero)
			        {
				  IntPtr BufferScanner;
				  // A read buffer of size 7095 is allocated. If allocation fails or throws, the
				  // opened handle is closed and zero is returned.
				  try {BufferScanner = MOTOROLA_SCAN_AllocateBuffer(true, 7095);
				  } catch (Exception _ex) {
				  object ErreurScanneur = _ex;
				  Borland.Delphi.Units.System.fx = ErreurScanneur;
				  BufferScanner = IntPtr.Zero;
				  Borland.Delphi.Units.System.fx = null;
				  }

				  if (BufferScanner != IntPtr.Zero)
				  {
					// stocker les variables...
					XMOTOROLA_DCD = new MOTOROLA_DCDOBJET(hScanner, BufferScanner, 7095);
					// The handle, buffer and size are kept in XMOTOROLA_DCD. The scanner is
					// enabled only if that object has a message window with a nonzero Hwnd, the
					// window that MOTOROLA_LECTUREACTIVER later passes when starting a read.
					if ((XMOTOROLA_DCD.Dcdmsgwin !=null) && (XMOTOROLA_DCD.Dcdmsgwin.Hwnd != IntPtr.Zero))  // MSGWIN
					{
  						  try {if (MOTOROLA_SCAN_Enable(hScanner) == 0)
						      {
							   MOTOROLA_OUVREDEVICE = hScanner;
						      }
						  } catch (Exception ex) {
						  Borland.Delphi.Units.System.fx = ex;
						  Borland.Delphi.Units.System.fx = null;
						  }
					}
					// If the window is missing or MOTOROLA_SCAN_Enable does not return 0, the
					// stored object is freed and zero is returned.
					if (MOTOROLA_OUVREDEVICE == IntPtr.Zero)
					{
						XMOTOROLA_DCD.Free();
					}
				  }
				  else
				  {
					try {MOTOROLA_SCAN_Close(hScanner);
					} catch (Exception _ex) {
					object ErreurScanneur = _ex;
					Borland.Delphi.Units.System.fx = ErreurScanneur;
					Borland.Delphi.Units.System.fx = null;
					}
				  }
				}
			}
		}
		k = MOTOROLA_OUVREDEVICE;
		return k;
	}

  
	// actionner
	internal static void MOTOROLA_LECTUREACTIVER(int TimeOut, Boolean ModePresentation)
	{
		// Starts a scan read on the stored handle, buffer and window, disabling Xtimer first.
		// Presentation mode is kept only when TimeOut is positive and ModePresentation is true.
		// For example, TimeOut 0 with ModePresentation true runs without it.
		UInt32 i = 0;

		if (XMOTOROLA_DCD !=null)
		{
		        if (Xtimer != null)
		        {
		            try
		            {
		                Xtimer.Enabled = false;
		            }
		            catch (Exception ex)
		            {
		                object exc = ex;
		                Borland.Delphi.Units.System.fx = exc;
		                Borland.Delphi.Units.System.fx = null;
		            }
		        }

		if ((TimeOut > 0) && (ModePresentation == true)) {   // si lecteur en timeout actif alors gere presentation = true
		    XMOTOROLA_DCD.DcdPresentation = true;
		    XMOTOROLA_DCD.DcdPresentationTimeOut = TimeOut;
		}
		else {  // si lecteur en mode continu ou force alors gere presentation = false
		    XMOTOROLA_DCD.DcdPresentation = false;
		    XMOTOROLA_DCD.DcdPresentationTimeOut = 0;
		}

		// DcdPresentation is passed by reference, so MOTOROLA_ACTIVELECTURE can change it. The
		// request id it returns in i is saved for MOTOROLA_LECTUREARRETER to cancel.
		MOTOROLA_ACTIVELECTURE(XMOTOROLA_DCD.DcdHdle, XMOTOROLA_DCD.DcdBufferAdresse, XMOTOROLA_DCD.Dcdmsgwin.Hwnd, TimeOut, ref i, ref XMOTOROLA_DCD.DcdPresentation);
		XMOTOROLA_DCD.DcdCancelRequestId = i;

	       }
	}

  
	// stopper le codebarres
	internal static void MOTOROLA_LECTUREARRETER()
	{
		// Stops the current read. It disables Xtimer, clears the presentation settings, cancels
		// the request saved by MOTOROLA_LECTUREACTIVER and resets that id to 0.
		Boolean b1;

		if (XMOTOROLA_DCD !=null)
		{
		        if (Xtimer != null)
		        {
		            try
		            {
		                Xtimer.Enabled = false;
		            }
		            catch (Exception ex)
		            {
		                object exc = ex;
		                Borland.Delphi.Units.System.fx = exc;
		                Borland.Delphi.Units.System.fx = null;
		            }
		        }

			// The presentation flag is copied before it is cleared, so the device's presentation
			// mode is switched off afterwards only if it had been on.
			b1 = XMOTOROLA_DCD.DcdPresentation;
			XMOTOROLA_DCD.DcdPresentation = false;
			XMOTOROLA_DCD.DcdPresentationTimeOut = 0;
			// An exception from the cancel is swallowed, so the id is still reset and presentation
			// still handled when cancelling fails.
			try { MOTOROLA_SCAN_CancelRead(XMOTOROLA_DCD.DcdHdle, XMOTOROLA_DCD.DcdCancelRequestId);
			} catch (Exception _ex) {
			     object e = _ex;
			     Borland.Delphi.Units.System.fx = e;
			     Borland.Delphi.Units.System.fx = null;
			}
			XMOTOROLA_DCD.DcdCancelRequestId = 0;
			if (b1 == true)
			{
				MOTOROLA_PRESENTATIONACTIF(XMOTOROLA_DCD.DcdHdle, false, 0U);
			}
		}
	}

  
	// Bip interne
	internal static void MOTOROLA_DCDINTERNALBEEP(Boolean Active)
	{
		// Turns the scanner's internal beeper on or off through the stored handle; does nothing
		// before the device is opened.
		if (XMOTOROLA_DCD !=null)
		{
		        MOTOROLA_BEEPERACTIF(XMOTOROLA_DCD.DcdHdle, Active);
		}
	}


	// Open Data Capture Specifique
	internal static void MOTOROLA_DCDSET(byte Mode, byte Actif)
	{
		// Only Actif equal to 1 counts as on; any other value means off. Mode 4 sets Code39 Full
		// ASCII. Every other mode goes to MOTOROLA_UPC_EAN_ADDON, which acts only on modes 0 to 3.
		Boolean b;

		if (XMOTOROLA_DCD !=null)
		{
		        if (Actif == 1) b = true; else b = false;
		
		if (Mode == 4) MOTOROLA_CODE39_FULLASCII(XMOTOROLA_DCD.DcdHdle, b);
		else MOTOROLA_UPC_EAN_ADDON(XMOTOROLA_DCD.DcdHdle, Mode, b);
		}
	}
		
  
  
	// actif desactiver un decodeur
	internal static void MOTOROLA_DCDPARAM(char codeID, Boolean active, int LgMin, int LgMax)
	{
		// Maps the generic symbology code codeID to a Motorola decoder id and passes it on with
		// the enable flag and lengths. Codes 0, 13 and 15, and any code above 23, do nothing.
		Boolean b = true;

		if (XMOTOROLA_DCD !=null)
		{
			switch (codeID)
		  {
				case '\x0000':
				break;
			  	case '\x0001': // code39
					MOTOROLA_DECODEURMODIF(XMOTOROLA_DCD.DcdHdle, active, 55, LgMin, LgMax);
				break;
			  	case '\x0002': // Codabar
					MOTOROLA_DECODEURMODIF(XMOTOROLA_DCD.DcdHdle, active, 54, LgMin, LgMax);
				break;
				case '\x0003': // Repris de 5
					MOTOROLA_DECODEURMODIF(XMOTOROLA_DCD.DcdHdle, active, 60, LgMin, LgMax);
				break;
				case '\x0004': // ITF
					MOTOROLA_DECODEURMODIF(XMOTOROLA_DCD.DcdHdle, active, 56, LgMin, LgMax);
				break;
				case '\x0005': // UK / Plessey
					MOTOROLA_DECODEURMODIF(XMOTOROLA_DCD.DcdHdle, active, 57, LgMin, LgMax);
				break;
				case '\x0006': // RSS Trunkated / pas obligatoire
					// Code 6 always disables decoder 59, whatever active says.
					MOTOROLA_DECODEURMODIF(XMOTOROLA_DCD.DcdHdle, false, 59, LgMin, LgMax);
				break;
				case '\x0007': // UPC A // inchange
					MOTOROLA_DECODEURMODIF(XMOTOROLA_DCD.DcdHdle, active, 50, LgMin, LgMax);
				break;
				case '\x0008': // UPC E0
					MOTOROLA_DECODEURMODIF(XMOTOROLA_DCD.DcdHdle, active, 48, LgMin, LgMax);
				break;
				case '\x0009': // UPC E1
					MOTOROLA_DECODEURMODIF(XMOTOROLA_DCD.DcdHdle, active, 49, LgMin, LgMax);
				break;
				case '\x000A': // UPC E avec prologue
					MOTOROLA_DECODEURMODIF(XMOTOROLA_DCD.DcdHdle, active, 53, LgMin, LgMax);
				break;
				case '\x000B': // Ean8
					MOTOROLA_DECODEURMODIF(XMOTOROLA_DCD.DcdHdle, active, 52, LgMin, LgMax);
				break;
			  	case '\x000C': // Code128
					MOTOROLA_DECODEURMODIF(XMOTOROLA_DCD.DcdHdle, active, 58, LgMin, LgMax);
				break;
			  	case '\x000D':
				break;
			  	case '\x000E': // MSI
			  		MOTOROLA_DECODEURMODIF(XMOTOROLA_DCD.DcdHdle, active, 51, LgMin, LgMax);
				break;
			  	case '\x000F':
				break;
				case '\x0010':  // GS1-128
					MOTOROLA_DECODEURMODIF(XMOTOROLA_DCD.DcdHdle, active, 64, LgMin, LgMax);
			  	break;
			  	case '\x0011': // RSS Family
					MOTOROLA_DECODEURMODIF(XMOTOROLA_DCD.DcdHdle, active, 62, LgMin, LgMax);
				break;
			  	case '\x0012': // Symbologie 2D 
				// b is always true, so for code 18 decoder 60 is changed first only when enabling.
				// Disabling touches decoder 63 alone.
				if (active == b)
				{
		          // 1) Bugger sans interet ! necessaire voir.
		          MOTOROLA_DECODEURMODIF(XMOTOROLA_DCD.DcdHdle, active, 60, LgMin, LgMax);
				}
				// 2) decodeur vrai
				MOTOROLA_DECODEURMODIF(XMOTOROLA_DCD.DcdHdle, active, 63, LgMin, LgMax);
				break;
				case '\x0013': // Aztec
					MOTOROLA_DECODEURMODIF(XMOTOROLA_DCD.DcdHdle, active, 76, LgMin, LgMax);
				break;
				case '\x0014': // MaxiCode
					MOTOROLA_DECODEURMODIF(XMOTOROLA_DCD.DcdHdle, active, 116, LgMin, LgMax);
				break;
				case '\x0015': // Datamatrix
					MOTOROLA_DECODEURMODIF(XMOTOROLA_DCD.DcdHdle, active, 73, LgMin, LgMax);
				break;
				case '\x0016': // Code 16K 
					MOTOROLA_DECODEURMODIF(XMOTOROLA_DCD.DcdHdle, active, 72, LgMin, LgMax);
				break;
				case '\x0017': // PDF417 & MicoPDF417
					MOTOROLA_DECODEURMODIF(XMOTOROLA_DCD.DcdHdle, active, 74, LgMin, LgMax);
				break;
			}
		}
	}


	// parametrage specifique force
	internal static void MOTOROLA_DCDFORCE()
	{
		// Applies the fixed UPC-A, UPC-E, MSI and Codabar parameter changes in that order, each
		// with its own read and write; nothing happens before the device is opened.
		if (XMOTOROLA_DCD !=null)
		{
        
		MOTOROLA_UPCA_PARAMS(XMOTOROLA_DCD.DcdHdle);
		MOTOROLA_UPCE_PARAMS(XMOTOROLA_DCD.DcdHdle);
		MOTOROLA_MSI_PARAMS(XMOTOROLA_DCD.DcdHdle);
		MOTOROLA_CODABAR_PARAMS(XMOTOROLA_DCD.DcdHdle);
		}
	}


	// sauver parametre device courant
	internal static void MOTOROLA_DCDSAUVEPARAM()
	{
	}


	//  Restaurer parametre device courant
	internal static void MOTOROLA_DCDRESTAUREPARAM()
	{
	}

  
	//*** Interface globale ***
	public static void DCDRESTAUREPARAM()
	{
		// Dispatches to the restore routine of the vendor in XdeviceType: 1 PSC, 2 LXE, 3
		// DATALOGIC, 4 HONEYWELL, 5 MOTOROLA. Type 2 also restores the scan information after the
		// parameters. Any value not listed does nothing.
		switch (XdeviceType)
		{
			case 1: PSC_DCDRESTAUREPARAM();
				  break;
			case 3: DATALOGIC_DCDRESTAUREPARAM();
				  break;
			case 2: LXE_DCDRESTAUREPARAM();
                           LXE_DCDRESTAURESCANINFOS();
				  break;
			case 4: HONEYWELL_DCDRESTAUREPARAM();
				  break;
			case 5: MOTOROLA_DCDRESTAUREPARAM();
				  break;
			case 0: break;
		}
	}


	//*** Interface globale ***
	public static void DCDSAUVEPARAM()
	{
		// Same dispatch as DCDRESTAUREPARAM but for saving, with a single call per vendor.
		switch (XdeviceType)  // sauve les parametres actuels
		{
			case 1: PSC_DCDSAUVEPARAM();
                       break;
			case 3: DATALOGIC_DCDSAUVEPARAM();
                       break;
			case 2: LXE_DCDSAUVEPARAM();
                       break;
			case 4: HONEYWELL_DCDSAUVEPARAM();
                       break;
			case 5: MOTOROLA_DCDSAUVEPARAM();
                       break;
			case 0: break;
		}
	}


	//*** Parametre special pour config DC en PDA
	internal static void DCDSPECIAL(Boolean active, byte CodeSpecial)
	{
		// Turns one setting on or off on the current vendor's scanner: 1 scanner gun, 2 beeper, 3
		// key click, 4 Caps Lock, 5 Auto ENTER, and 6 switches several off at once. Only PSC
		// handles code 5. Unknown codes, device type 2 and unlisted types do nothing.
		if (XdeviceType == 1)
		{
			// fonction qui gere les parametres specifiques
			switch (CodeSpecial)
			{
			case 1: // enable scanner gun
				if (active == true) PSC_DCDSET(1308, 1); else PSC_DCDSET(1308, 0);
				break;
				case 2: // enable beeper
				if (active == true) PSC_DCDSET(1309, 1); else PSC_DCDSET(1309, 0);
			  	break;
			  case 3: // enable key click
				if (active == true) PSC_DCDSET(1311, 1); else PSC_DCDSET(1311, 0);
			  	break;
			  case 4: // Caps Lock
				if (active == true) PSC_DCDSET(261, 1); else PSC_DCDSET(261, 0);
				break;
			  case 5: // Auto ENTER
				if (active == true) PSC_DCDSET(37, 1); else PSC_DCDSET(37, 0);
				break;
			  case 6: // Desactive tout
				PSC_DCDSET(1308, 0);
				PSC_DCDSET(1309, 0);
				PSC_DCDSET(1311, 0);
			  	break;
			}
		}
		else
		{
			if (XdeviceType == 3)
			{
			// Each DATALOGIC change is followed by a second write to 16777247 or 16777231 with a
			// matching value. Code 6 writes 16777247 with 0 last.
			switch (CodeSpecial)
			{
			  case 1: // Enable scanner gun
				if (active == true) DATALOGIC_DCDSET(72, 1); else DATALOGIC_DCDSET(72, 0);
				if (active == true) DATALOGIC_DCDSET(16777247, 2); else DATALOGIC_DCDSET(16777247, 0);  // start/stop
				break;
			  case 2: // Enable beeper
				if (active == true) DATALOGIC_DCDSET(73, 1); else DATALOGIC_DCDSET(73, 0);
				if (active == true) DATALOGIC_DCDSET(16777247, 2); else DATALOGIC_DCDSET(16777247, 0);  // start/stop
			  	break;
			  case 3: // key click
				if (active == true) DATALOGIC_DCDSET(74, 0); else DATALOGIC_DCDSET(74, 1);  // Internal beep Asset true = No Alarm
				if (active == true) DATALOGIC_DCDSET(16777247, 1); else DATALOGIC_DCDSET(16777247, 2);  // start/stop
				break;
			  case 4: // Caps Lock
				if (active == true) DATALOGIC_DCDSET(12, 1); else DATALOGIC_DCDSET(12, 0);
				if (active == true) DATALOGIC_DCDSET(16777231, 1); else DATALOGIC_DCDSET(16777231, 0);  // start/stop
				break;
			  case 6: // Desactive tout
				DATALOGIC_DCDSET(72, 0);
				DATALOGIC_DCDSET(73, 0);
				DATALOGIC_DCDSET(74, 1);
				DATALOGIC_DCDSET(16777247, 0);
			  	break;
			}
			}
			else
			{
			if (XdeviceType == 4)
			{
			  // fonction qui gere le mode special
			  switch (CodeSpecial)
			  {
			  case 1: // Enable scanner gun
				if (active == true) HONEYWELL_DCDSET(1, 1); else HONEYWELL_DCDSET(1, 0);
				break;
			  case 2: // Enable beeper
				if (active == true) HONEYWELL_DCDSET(2, 1); else HONEYWELL_DCDSET(2, 0);
			        break;
			  case 3: // key click
				if (active == true) HONEYWELL_DCDSET(3, 1); else HONEYWELL_DCDSET(3, 0);
				break;
			  case 4: // Caps Lock
				if (active == true) HONEYWELL_DCDSET(4, 1); else HONEYWELL_DCDSET(4, 0);
				break;
			  case 6: // Desactiver tout
				HONEYWELL_DCDSET(1, 0);
				HONEYWELL_DCDSET(2, 0);
				HONEYWELL_DCDSET(3, 0);
				break;
			  }
			}
			else
			{
			if (XdeviceType == 5)
			{
			  // fonction qui gere le motif NA / NB
			  switch (CodeSpecial)
			  {
			  // For MOTOROLA the CodeSpecial values are passed to MOTOROLA_DCDSET as modes. Codes
			  // 1 and 2 keep their number, key click becomes mode 0, Caps Lock becomes mode 5, and
			  // code 6 becomes mode 3 with 0.
			  case 1: // Enable scanner gun
				if (active == true) MOTOROLA_DCDSET(1, 1); else MOTOROLA_DCDSET(1, 0);
				break;
			  case 2: // Enable beeper
				if (active == true) MOTOROLA_DCDSET(2, 1); else MOTOROLA_DCDSET(2, 0);
			        break;
			  case 3: // key click
				if (active == true) MOTOROLA_DCDSET(0, 1); else MOTOROLA_DCDSET(0, 0);
				break;
			  case 6: // Desactiver tout
				MOTOROLA_DCDSET(3, 0);
				break;
			  case 4: // Caps Lock
				if (active == true) MOTOROLA_DCDSET(5, 1); else MOTOROLA_DCDSET(5, 0);
				break;
			  }
			}
			}
			}
		}
	}

  
	// Parametre global en valeur
	internal static void DCDVALEUR(byte codevaleur, int valeur)
	{
		// Sets one numeric value on the current vendor's scanner. Each case checks its own range
		// and silently ignores values outside it.
		switch (XdeviceType)
		{
			case 1:
				{
					switch (codevaleur)  // Code valeur change devant passer par 1108
					{
					case 1: // Volume Buzzer
						if ((valeur >= 0) && (valeur < 8)) PSC_DCDSET(65312, valeur);
						break;
					case 2: // PreFix BEEP
						if ((valeur >= 0) && (valeur < 256)) PSC_DCDSET(38, valeur);
						break;
					case 3: // PrefixEND BEEP
						if ((valeur >= 0) && (valeur < 256)) PSC_DCDSET(39, valeur);
						break;
					case 4: // Gestion buzzer
						// Buzzer handling accepts only 1 to 4; zero is rejected, unlike the other
						// PSC settings.
						if ((valeur > 0) && (valeur < 5)) PSC_DCDSET(32, valeur);
						break;
					case 5: // Keyboard
						if ((valeur >= 0) && (valeur < 8)) PSC_DCDSET(33, valeur);
						break;
					case 6: // Bip decodage
						if ((valeur >= 0) && (valeur < 4)) PSC_DCDSET(34, valeur);
						break;
					case 0: // pas de valeur
						break;
					}
				}
				break;
			case 3:
				{
					switch (codevaleur)
					{
					case 1:  // Beep volume
						if ((valeur >= 0) && (valeur < 8))
						{
							// Volume 0 to 7 is scaled by 20, so 3 becomes 60 and 7 becomes 140. It
							// is written after 2000 goes to 67108867, and then 67108874 is set to
							// 1. The sound file name is cleared for volume 0 and set to Beep.wav
							// otherwise.
							valeur = valeur * 20;
                            DATALOGIC_DCDSET(67108867, 2000);
                            DATALOGIC_DCDSET(67108866, valeur);
							DATALOGIC_DCDSET(67108874, 1);  // Activer Dtone
							if (valeur == 0)
								DATALOGIC_DCDSETSTRING(67109120, "");
							else
								DATALOGIC_DCDSETSTRING(67109120, "Beep.wav");  // Nom du .wav
						}
						break;
					case 2:  // prefix
						if ((valeur >= 0) && (valeur < 256))
						{
							// A value of 0 clears the prefix. Any other value up to 255 is
							// converted from the character with that code by
							// Borland.Delphi.Units.System.hj and stored as the prefix string.
							if (valeur == 0)
								DATALOGIC_DCDSETSTRING(0, "");
							else
								DATALOGIC_DCDSETSTRING(0, Borland.Delphi.Units.System.hj((char)(valeur)));
						}
						break;
					case 3: // suffix
						if ((valeur >= 0) && (valeur < 256))
						{
							// Same rule for the suffix, stored under id 1.
							if (valeur == 0)
								DATALOGIC_DCDSETSTRING(1, "");
							else
								DATALOGIC_DCDSETSTRING(1, Borland.Delphi.Units.System.hj((char)(valeur)));
						}
						break;
					case 4:  // Bip
						// Only 1 sets 67108874 to 1; every other value sets it to 0.
						if (valeur == 1)
                            DATALOGIC_DCDSET(67108874, 1);
                        else
                            DATALOGIC_DCDSET(67108874, 0);
						break;

					case 7: // Type de Beeper    
                        if ((valeur >= 0) && (valeur < 5))
                            DATALOGIC_DCDSET(2, valeur);
						break;
				  	case 8: // Caractère séparateur (EAN 128 / code 128)
						if ((valeur >= 0) && (valeur < 256))
                        {
							if (valeur == 0)
								DATALOGIC_DCDSETSTRING(8388863, "");
							else
								DATALOGIC_DCDSETSTRING(8388863, Borland.Delphi.Units.System.hj((char)(valeur)));
						}
				  	  break;
				  	case 9: // Leds vertes
                        if ((valeur >= 0) && (valeur < 3))
                            DATALOGIC_DCDSET(67108871, valeur);
						break;
				  	case 10: // Leds rouges
                        if ((valeur >= 0) && (valeur < 2))
                            DATALOGIC_DCDSET(67108873, valeur);
						break;
					}
				}
				break;
		  	case 2:
				// LXE, HONEYWELL and MOTOROLA only switch the internal beeper: volume 0 turns it
				// off and any other value turns it on.
				switch (codevaleur)
				{
					case 1:  // Volume Buzzer
                        if (valeur == 0)
                            LXE_DCDINTERNALBEEP(false);
                        else
                            LXE_DCDINTERNALBEEP(true);
				  	  break;
				}
			  break;
		  	case 4:
				switch (codevaleur)
				{
				  	case 1:  // Volume Buzzer
					        if (valeur == 0)
					            HONEYWELL_DCDINTERNALBEEP(false);
                        else
					            HONEYWELL_DCDINTERNALBEEP(true);
				  	  break;
				}
			  break;
	  		case 5:
				switch (codevaleur)
				{
	  				case 1:  // Volume Buzzer
                        if (valeur == 0)
                            MOTOROLA_DCDINTERNALBEEP(false);
                        else
                            MOTOROLA_DCDINTERNALBEEP(true);
				  	  break;
			  		case 9:  // Data wedge
						if (XMOTOROLA_DCD != null)
						{
							// Stopping the data wedge happens only while DcdWedgeActifOuverture is
							// 1. It is set to 2 before MOTOROLA_DATAWEDGESTOP, so a repeated call
							// while it is 2 does nothing. valeur is not used in this case.
							if (XMOTOROLA_DCD.DcdWedgeActifOuverture == 1)
							{
							 XMOTOROLA_DCD.DcdWedgeActifOuverture = 2; // en cours de traitement pour evt.
							 MOTOROLA_DATAWEDGESTOP();
							}
		  				}
                     		break;
				}
			  break;
	  		case 0: break;
		}
	}

	}
}
#endregion
