/*
 * Sends a menu's internal data file, records entered fields into that file, and imports a
 * configuration, all as members of the main form that show progress in LabelInfoBas or the Pollcom
 * panel. VIDAGE checks the configured send executable and builds the data file through
 * CONSTRUCTIONFICDAT. It can run a processing executable over that file, then fills %R and %N in
 * the send parameters and hands everything to VIDAGEFICDAT. After that it calls
 * SUPPRIMERFICHIERINTERNESILENCIEUX to clear the menu's files. FICINTERNE_ENREGISTRERSAISIES
 * inserts, overwrites or writes one record, then refreshes the count through AFFICHENBENREG.
 * IMPORTERCONFIGURATION fetches a chosen configuration, installs it as the ini file and reruns the
 * initialisation calls.
 */
using System;
using System.Windows.Forms;

namespace FPrin
{
	public partial class Formprin : System.Windows.Forms.Form
	{
		/// <summary>
		/// Returns true only when VIDAGEFICDAT reports success; every refusal or error path returns
		/// false. Checks run only while Erreur is still empty, and the first error is shown in a
		/// single box once the checks are done. Confirmer enables the configured confirmation
		/// prompt and PremFic enables the licence prompt; PremFic and DernFic are also passed on to
		/// VIDAGEFICDAT.
		/// </summary>
		internal bool VIDAGE ( char MenuNum,  char MenuLettre,  bool PremFic,  bool DernFic,  bool Confirmer ) 
		{
			bool VIDAGE = false;
			int VidageMethode;
			int LgIdentifiant = 0;
			string Erreur = "";
			string VidMsg, NomFicVidage = "", NomRepVidage = "", TravailRepVidage = null, ParamVidage = "";
			string ConsigneVidage, NomFicTraite, NomRepTraite, ParamTraite, BufTmp;
			string TotalStr = null, NbEnregStr = null;
			string AvantParam, ApresParam;
			int PosParam;
			bool ErrVidage;

			VIDAGE = false;
			// With no internal file for this menu, the error skips every later step and is shown
			// by the box further down.
			if ( (!FPrin.Units.FPrin.FICHIERINTERNEPRESENT( MenuNum)) )
				Erreur = "Aucun fichier à transmettre";
			else
			{
				if (Confirmer == true)
				{
					// An empty configured message means no confirmation is asked; otherwise a
					// false answer from the box returns false before anything is built or deleted.
					BufTmp = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING("Prop_Menu" + System.Convert.ToString(MenuNum) + "_ConfirmerVidage"
						, ref  LgIdentifiant) ;
					if ( ( BufTmp.CompareTo("")  !=  0 )  &&  ( (!FboitesDiverses.Units.FboitesDiverses.BOITEINFO(this, 00000000,  "Confirmation"
						,  BufTmp,  "Non",  "Oui", 0,  2) ) ) )
					{
						return VIDAGE;
					}
				}
				if (PremFic == true)
				{
					BufTmp = Flicence.Units.Flicence.VINFOV() ;
					// Asked only for the first file of a run; a result that is empty or just a
					// newline means no prompt.
					if ( ( BufTmp.CompareTo("")  !=  0 )  &&  ( BufTmp.CompareTo("\n")  !=  0 )  &&  ( (!FboitesDiverses.Units.FboitesDiverses.BOITEINFO(this, 00000000,  "Confirmation"
						,  BufTmp + "\n" + "vous êtes en version sans licence" + "\n" + "\n" + "Certains caractères seront remplacés au vidage" + 
						"\n" + "Voulez-vous continuer ?",  "Non",  "Oui", 0,  2) ) ) )
					{
						return VIDAGE;
					}
				}
			}
			// Only an active send executable is read and checked; otherwise its name, folder and
			// parameters stay empty and go to VIDAGEFICDAT as such.
			if ( (Erreur.CompareTo("")  ==  0 )   &&   (Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEBOOLEAN("Prop_FichierExec" + System.Convert.ToString(MenuNum) + "_Actif"
				, ref  LgIdentifiant) == true )  )
			{
				NomFicVidage = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING("Prop_FichierExec" + System.Convert.ToString(MenuNum) + "_NomFic"
					, ref  LgIdentifiant) ;
				NomRepVidage = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING("Prop_FichierExec" + System.Convert.ToString(MenuNum) + "_NomRep"
					, ref  LgIdentifiant) ;
				TravailRepVidage = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING("Prop_FichierExec" + System.Convert.ToString(MenuNum) + 
					"_TravailRep", ref  LgIdentifiant) ;
				ParamVidage = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING("Prop_FichierExec" + System.Convert.ToString(MenuNum) + "_Parametres"
					, ref  LgIdentifiant) ;
				ConsigneVidage = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING("Prop_FichierExec" + System.Convert.ToString(MenuNum) + 
					"_Consignes", ref  LgIdentifiant) ;
				// Values are normalised before the emptiness checks, so a value that reduces to
				// nothing is rejected below.
				NomFicVidage = FPrin.Units.FPrin.RETIREDIVERS(NomFicVidage) ;
				NomFicVidage = FPrin.Units.FPrin.RETIREGUILL(NomFicVidage) ;
				NomRepVidage = FPrin.Units.FPrin.RETIREGUILL(NomRepVidage) ;
				NomRepVidage = fgeneral.Units.fgeneral.SUPSLASHFIN( NomRepVidage) ;
				TravailRepVidage = FPrin.Units.FPrin.RETIREGUILL(TravailRepVidage) ;
				TravailRepVidage = fgeneral.Units.fgeneral.SUPSLASHFIN( TravailRepVidage) ;
				// The working folder falls back to the executable's folder when none is set.
				if (TravailRepVidage.CompareTo("") ==  0 )
					TravailRepVidage = NomRepVidage;
				if (NomFicVidage.CompareTo("") ==  0 ) 
				Erreur = "Le Nom de l'exécutable au vidage ne peut être vide";
				else
				{
					if (NomRepVidage.CompareTo("") ==  0 ) 
				Erreur = "Le répertoire de l'exécutable au vidage ne peut être vide";
				else
					{
						BufTmp = fgeneral.Units.fgeneral.MAJUS( NomFicVidage) ;
						// Pos is 1-based and returns 0 when absent, so any name containing .EXE,
						// .COM or .BAT, in any case, passes; tool.exe upper-cased to TOOL.EXE
						// gives Pos 5.
						if ( ( Borland.Delphi.Units.System.Pos( ".EXE",  BufTmp) == 0 )  &&  ( Borland.Delphi.Units.System.Pos( ".COM",  BufTmp) == 0 )  &&  
							( Borland.Delphi.Units.System.Pos( ".BAT",  BufTmp) == 0 ) )
							Erreur = "Le Nom de l'exécutable au vidage ne peut être qu'un Exe, Com ou Bat";
						// Each instruction digit missing from Consignes puts a marker in front of
						// the name; '<' is added after '>', so with neither digit the name becomes
						// "<>name", and with only "1" present it becomes "<name".
						if ( Borland.Delphi.Units.System.Pos( "1",  ConsigneVidage) == 0 )
							NomFicVidage = ">" + NomFicVidage;
						if ( Borland.Delphi.Units.System.Pos( "2",  ConsigneVidage) == 0 )
							NomFicVidage = "<" + NomFicVidage;
					}
				}
			}
			if (Erreur.CompareTo("")  ==  0 )
				Erreur = CONSTRUCTIONFICDAT( MenuNum, ref  NbEnregStr, ref  TotalStr) ;
			if (Erreur.CompareTo("") !=  0 )
			{
				FboitesDiverses.Units.FboitesDiverses.BOITESIMPLE(this, 00000000,  "Information",  Erreur,  "", 0,  0) ;
			}
			else
			{
				// The error file is cleared first, so any error file found after the processing
				// step can only come from that step.
				fgeneral.Units.fgeneral.EFFACEFIC( FDeclar.Units.FDeclar.VG_GRepDat + "\\" + FDeclar.Units.FDeclar.VG_GNomficErr) ;
				VidageMethode = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEINTEGER("Prop_FichierVidageMenu" + System.Convert.ToString(MenuNum) + "_FicExiste"
					, ref  LgIdentifiant) ;
				// An unset or out-of-range method, such as 0 or 7, is treated as method 1.
				if ( (VidageMethode < 1)  ||  (VidageMethode > 3) )
					VidageMethode = 1;
				VidMsg = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING("Prop_FichierVidageMenu" + System.Convert.ToString(MenuNum) + "_FicMsg"
					, ref  LgIdentifiant) ;
				if (VidMsg.CompareTo("") !=  0 )
					VidMsg = Fproprietes.Units.Fproprietes.OBJET_TRANSFORMEPIPE( VidMsg) ;
				// Runs the optional processing executable over the data file before sending.
				// ErrVidage ends true only if the executable ran and left no error file and the
				// data file still exists.
				if (Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEBOOLEAN("Prop_FichierTraite" + System.Convert.ToString(MenuNum) + "_Actif"
					, ref  LgIdentifiant) ==  true )
				{
					NomFicTraite = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING("Prop_FichierTraite" + System.Convert.ToString(MenuNum) + 
						"_NomFic", ref  LgIdentifiant) ;
					NomRepTraite = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING("Prop_FichierTraite" + System.Convert.ToString(MenuNum) + 
						"_NomRep", ref  LgIdentifiant) ;
					ParamTraite = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING("Prop_FichierTraite" + System.Convert.ToString(MenuNum) + 
						"_Parametres", ref  LgIdentifiant) ;
					NomRepTraite = fgeneral.Units.fgeneral.SUPSLASHFIN( NomRepTraite) ;
					// An unset folder means the program folder.
					if (NomRepTraite.CompareTo("") ==  0 ) 
					NomRepTraite = FDeclar.Units.FDeclar.VG_GRepProg;
					// A size of zero or less is treated as the executable being missing.
					if (fgeneral.Units.fgeneral.TAILLEFIC( NomRepTraite + "\\" + NomFicTraite) <= 0 )
					{
						ErrVidage = false;
						Erreur = "Executable de traitement non accessible" + '\n' + NomRepTraite + "\\" + NomFicTraite;
					}
					else
					{
						LabelInfoBas.Text = "Traitement avant Vidage...";
						LabelInfoBas.Update();
						// The processing program always receives the data folder, data file name
						// and error file name first, each passed through GUILLPARAM, followed by
						// the configured parameters.
						ParamTraite = FPrin.Units.FPrin.GUILLPARAM( FDeclar.Units.FDeclar.VG_GRepDat) + " " + FPrin.Units.FPrin.GUILLPARAM( FDeclar.Units.FDeclar.VG_GNomFicDat) + " " + FPrin.Units.FPrin.GUILLPARAM( FDeclar.Units.FDeclar.VG_GNomficErr) + " " + ParamTraite;
				
						// Detects a trailing .BAT. For RUN.BAT the length is 7 and Pos returns 4,
						// which equals 7 - 3; for X.BAT.EXE Pos gives 2 against 6, so that file is
						// run directly.
						if ( Borland.Delphi.Units.System.Pos( ".BAT",  fgeneral.Units.fgeneral.MAJUS( NomFicTraite)) == 
							(NomFicTraite?.Length ?? 0) - 3 )
						{
							// A batch file goes through EXECCMDPARAM as one argument string; when
							// TPPDA returns false, the whole command is also wrapped in an outer
							// pair of quotes after /S/C.
							if (fgeneral.Units.fgeneral.TPPDA() ==  true )
							{
								ParamTraite = "/C \"" + NomRepTraite + "\\" + NomFicTraite + "\" " + ParamTraite;
							}
							else
							{
								ParamTraite = "/S/C \"\"" + NomRepTraite + "\\" + NomFicTraite + "\" " + ParamTraite + "\"";
							}
							fgeneral.Units.fgeneral.FORMTOP( this, true) ;
							ErrVidage = fgeneral.Units.fgeneral.EXECCMDPARAM( ParamTraite, -1) ;
						}
						else
						{
							ErrVidage = fgeneral.Units.fgeneral.EXECFICPARAM( NomRepTraite + "\\" + NomFicTraite, ParamTraite, -1) ;
						}
						LabelInfoBas.Text = "Fin de Traitement";
						LabelInfoBas.Update();
						// A failed launch sets this message, but the error-file check that follows
						// can still replace it.
						if (ErrVidage ==  false )
						Erreur = "Exécution de traitement non réalisée";
						// A non-empty error file takes precedence. Its content is shown, the
						// pending message is cleared so only one box appears, the file is removed
						// and the send is cancelled.
						if (fgeneral.Units.fgeneral.TAILLEFIC( FDeclar.Units.FDeclar.VG_GRepDat + "\\" + FDeclar.Units.FDeclar.VG_GNomficErr) >  0 )
						{
							ErrVidage = false;
							Erreur = "";
							FboitesDiverses.Units.FboitesDiverses.BOITEINFOFIC(this, 00000000,  "Information",  FDeclar.Units.FDeclar.VG_GRepDat + "\\" + 
								FDeclar.Units.FDeclar.VG_GNomficErr, 0, 0) ; 
							fgeneral.Units.fgeneral.EFFACEFIC( FDeclar.Units.FDeclar.VG_GRepDat + "\\" + FDeclar.Units.FDeclar.VG_GNomficErr) ;
						}
						else if (fgeneral.Units.fgeneral.TAILLEFIC( FDeclar.Units.FDeclar.VG_GRepDat + "\\" + FDeclar.Units.FDeclar.VG_GNomFicDat) <= 0 )
						{
							Erreur = "Le fichier à transmettre a disparu pendant l'Exécution du traitement";
							ErrVidage = false;
						}
					}
					// Shown here because the general error box earlier in the method has already
					// been passed.
					if (Erreur.CompareTo("") !=  0 )
					{
						FboitesDiverses.Units.FboitesDiverses.BOITESIMPLE(this, 00000000,  "Information",  Erreur,  "", 0,  0) ;
					}
				}
				else
				{
					// Without a processing step, the send goes ahead directly.
					ErrVidage = true;
				}
		
				if (ErrVidage ==  true )
				{
					// Replaces every %R with TotalStr and then every %N with NbEnregStr; each loop
					// repeats until Pos finds no more.
					if (ParamVidage.CompareTo("") !=  0 )
					{
						do
						{
							PosParam = Borland.Delphi.Units.System.Pos( "%R",  ParamVidage) ;
							if (PosParam > 0)
							{
								// Pos points at the '%', so the text before it is the first
								// PosParam - 1 characters and the text after starts at 0-based
								// index PosParam + 1, past the letter. For "-t %R -x", Pos is 4,
								// giving "-t " and " -x", so the result is "-t 123 -x" when the
								// total is 123.
								if (PosParam == 1)
									AvantParam = "";
								else
									AvantParam = ParamVidage.Substring(0, PosParam - 1);
								// A placeholder that ends the string, as in "a%R" with Pos 2 and
								// length 3, leaves nothing after it.
								if (PosParam + 1 == (ParamVidage?.Length ?? 0))
									ApresParam = "";
								else
									ApresParam = ParamVidage.Substring(PosParam + 1);
								ParamVidage = AvantParam + TotalStr + ApresParam;
							}
						} while (PosParam != 0);
						do
						{
							// Same splitting as the %R loop above, using the record count.
							PosParam = Borland.Delphi.Units.System.Pos( "%N",  ParamVidage) ;
							if (PosParam > 0)
							{
								if (PosParam == 1)
									AvantParam = "";
								else
									AvantParam = ParamVidage.Substring(0, PosParam - 1);
								if (PosParam + 1 == (ParamVidage?.Length ?? 0))
									ApresParam = "";
								else
									ApresParam = ParamVidage.Substring(PosParam + 1);
								ParamVidage = AvantParam + NbEnregStr + ApresParam;
							}
						} while (PosParam != 0);
					}
					// Performs the send with every value prepared above; its result becomes the
					// method's result.
					VIDAGE = VIDAGEFICDAT(false, TotalStr, NbEnregStr, VidageMethode, 
						VidMsg, NomFicVidage, NomRepVidage, ParamVidage, TravailRepVidage, PremFic, DernFic);
				}
				else
				{
					VIDAGE = false;
				}
				// Runs on success and on failure; the flag tells it whether to clear the menu's
				// stored data as well.
				SUPPRIMERFICHIERINTERNESILENCIEUX(VIDAGE,  MenuNum,  MenuLettre) ;
				if (VIDAGE ==  true )
					FPrin.Units.FPrin.TESTSUPPRIMEIMPORTLIB( MenuNum) ;
				// The status label is cleared on every path that reached the send stage.
				LabelInfoBas.Text = "";
				LabelInfoBas.Update();
		
			}
			return VIDAGE;
		}
		//
		internal void SUPPRIMERFICHIERINTERNESILENCIEUX ( bool VidageOk,  char MenuNum,  char MenuLettre ) 
		{
			// Acts only for menu letters A to E and a menu number other than '0'; in every other
			// case nothing is deleted.
			if ( (MenuLettre == 'A')  ||  (MenuLettre == 'B')  ||  
				  (MenuLettre == 'C')  ||  (MenuLettre == 'D')  ||  
				  (MenuLettre == 'E') )
			{
				if (MenuNum != '0')
				{
					// The data file and the Tel file are removed whether or not the send
					// succeeded.
					fgeneral.Units.fgeneral.EFFACEFIC( FDeclar.Units.FDeclar.VG_GRepDat + "\\" + FDeclar.Units.FDeclar.VG_GNomFicDat) ;
					fgeneral.Units.fgeneral.EFFACEFIC( FDeclar.Units.FDeclar.VG_GRepDat + "\\" + FDeclar.Units.FDeclar.VG_GNomFicTel) ;
					if (VidageOk ==  true )
					{
						// After a successful send the menu's stored data is cleared too. For menu
						// '3' the file is StockInPDA_Data3.Dat; the signature, flag, labels, date
						// memory and counter are then reset and the folder view is redrawn.
						string PathNomfic = FDeclar.Units.FDeclar.VG_GRepDat + "\\" + "StockInPDA" + "_Data" + System.Convert.ToString(MenuNum) + ".Dat";
						fgeneral.Units.fgeneral.EFFACEFIC( PathNomfic) ;
						FPrin.Units.FPrin.EFFACEFICSIGNATURE( MenuNum) ;
						FPrin.Units.FPrin.POSITIONNERFLAGFICHIERINTERNE( MenuNum) ;
						FPrin.Units.FPrin.RAFRAICHIRLIBELLESFICHIER( MenuNum, MenuLettre) ;
						FDeclar.Units.FDeclar.ECRITFICDATEMEMVIDE( MenuNum) ;
						FPrin.Units.FPrin.COMPTEURAFFECTERAZ( MenuNum) ;
						AFFICHEDOSSIER( MenuNum) ;
					}
				}
			}
		}
		//
		internal int AFFICHENBENREG ( int MenuNumi ) 
		{
			int AFFICHENBENREG;
			int NbEnreg;
			// Only menus 1 to 5 have a counter; any other number shows and returns 0.
			if ((MenuNumi > 0) && (MenuNumi <= 5))
			{
				// Called before NbEnregAff is read; VG_GTabInfoMenu is indexed directly by the
				// 1-based menu number.
				FPrin.Units.FPrin.COMPTEURAFFECTETEST( MenuNumi) ;
				NbEnreg = FDeclar.Units.FDeclar.VG_GTabInfoMenu[MenuNumi].NbEnregAff;
				if ( NbEnreg < 0)
					NbEnreg = 0;
			}
			else
			{
				NbEnreg = 0;
			}
			// A zero or negative count blanks the label instead of showing 0, and the returned
			// value is never negative.
			if (NbEnreg > 0)
			{
				LabelInfoBas.Text = NbEnreg.ToString();
			}
			else
			{
				NbEnreg = 0;
				LabelInfoBas.Text = "";
			}
			LabelInfoBas.Update();
			AFFICHENBENREG = NbEnreg;
			return AFFICHENBENREG;
		}
		//
		internal string FICINTERNE_ENREGISTRERSAISIES ( int MenuNumi,  char MenuNum,  string ChampsSaisis,  ref bool DernEnregExiste,  ref int DernPosEnreg ) 
		{
			string FICINTERNE_ENREGISTRERSAISIES;
			string Str1;
			string Buffer, DataFin, LBufEnreg, TempY, Tempo;
			string BufEnreg = null;
			string Erreur = "";
			string NomFicInterne;
			string ListeEcrit, ListeIndexInterne;
			int i, n, Action;
			char LettreExtra, Car;
			byte FichierNonExistant, ResEcrase;
			int SigType, SigNumCh, pos, PosEcriture, INTEST;
			int RecupCmp = 0;
			int PosEnreg = 0;
			bool TEST, AComparer;
			bool Ecrit = false;
			bool DernEnregExiste_;
			char[] EnregTrouve;

			// DernEnregExiste is in/out. Its incoming value is kept in DernEnregExiste_, and it
			// comes back true only when a record with the same key exists and the incoming value
			// was true; in that case nothing is written.
			DernPosEnreg = 0;
			DernEnregExiste_ = DernEnregExiste;
			DernEnregExiste = false;
			// Menus outside 1 to 5 return an error without touching any file.
			if ( (MenuNumi <= 0)  || (MenuNumi > 5))
			{
				FICINTERNE_ENREGISTRERSAISIES = "Enregistrement : Dépassement de Menu";
			}
			else
			{
				TEST = false;
				LabelInfoBas.Text = "...";
				LabelInfoBas.Update();
				ListeEcrit = FDeclar.Units.FDeclar.VG_GTabInfoMenu[MenuNumi].ListeEcrit;
				ListeIndexInterne = FDeclar.Units.FDeclar.VG_GTabInfoMenu[MenuNumi].ListeIndexInterne;
				NomFicInterne = FDeclar.Units.FDeclar.VG_GTabInfoMenu[MenuNumi].PathNomficInterne;
				TempY = "";
				Buffer = "";
				// Builds the record field by field in ListeEcrit order. 'V' and 'W' read values 1
				// and 2 of extra letter '0', digits '1' to '5' read that value for the current
				// menu, and any other letter is reported and left out.
				for (int Indice = 1; Indice <= (ListeEcrit?.Length ?? 0); Indice++)
				{
					Car = ListeEcrit[Indice - 1];
					LettreExtra = MenuNum;
					switch (Car)
					{
						case 'V':
							LettreExtra = '0';
							Tempo = FPrin.Units.FPrin.XL_VALEURSIDEFINI( LettreExtra, '1') ;
							break;
						case 'W':
							LettreExtra = '0';
							Tempo = FPrin.Units.FPrin.XL_VALEURSIDEFINI( LettreExtra, '2') ;
							break;
						case '1':
							Tempo = FPrin.Units.FPrin.XL_VALEURSIDEFINI( MenuNum, '1') ;
							break;
						case '2':
							Tempo = FPrin.Units.FPrin.XL_VALEURSIDEFINI( MenuNum, '2') ;
							break;
						case '3':
							Tempo = FPrin.Units.FPrin.XL_VALEURSIDEFINI( MenuNum, '3') ;
							break;
						case '4':
							Tempo = FPrin.Units.FPrin.XL_VALEURSIDEFINI( MenuNum, '4') ;
							break;
						case '5':
							Tempo = FPrin.Units.FPrin.XL_VALEURSIDEFINI( MenuNum, '5') ;
							break;
						default:
							Tempo = "";
							LettreExtra = '?';
							fgeneral.Units.fgeneral.MSGBOX("Anormalité de ListeEcrit : [" + ListeEcrit + "]");
							break;
					}
					if (LettreExtra != '?')
					{
						// A lone NUL character counts as no value.
						if (Tempo == "\0")
						{
							Tempo = "";
						}
						// Empty values take the default format: VG_GFormatDefaut0 for 'V' and 'W',
						// VG_GFormatDefautN for digits. Other values go through FORMATDAT with 60,
						// the field size the signature offset below relies on.
						if (LettreExtra == '0')
						{
							if (Tempo.CompareTo("") == 0)
							{
								Tempo = FDeclar.Units.FDeclar.VG_GFormatDefaut0;
							}
							else
							{
								Tempo = FDeclar.Units.FDeclar.FORMATDAT(Tempo, 60);
							}
						}
						else
						{
							if (Tempo.CompareTo("") == 0)
							{
								Tempo = FDeclar.Units.FDeclar.VG_GFormatDefautN;
							}
							else
							{
								Tempo = FDeclar.Units.FDeclar.FORMATDAT(Tempo, 60);
							}
						}
						// Fields whose letter appears in ListeIndexInterne are also joined, in the
						// same order, into the key TempY used for the search.
						if ((ListeIndexInterne.CompareTo("") != 0) && 
								(Borland.Delphi.Units.System.Pos( Car.ToString(),  ListeIndexInterne) > 
								0))
						{
							TempY +=Tempo;
						}
						Buffer += Tempo;
					}
				}
				// The unique date-time stamp heads the record; its length is the offset of the
				// first field in the signature and comparison steps.
				DataFin = FPrin.Units.FPrin.DATEHEUREUNIQUE() ;
				Buffer = DataFin + Buffer;
				// With a key, the record is placed by searching the internal file; without one, it
				// is written out by ECRITINFOFIC.
				if (TempY.CompareTo("") != 0)
				{
					pos = 1;
					FichierNonExistant = FBase.Units.FBase.BF_RECHENREGDICHOT( NomFicInterne, 435, TempY, 16, 0, 0, ref  pos, ref  RecupCmp, ref  PosEnreg, ref  BufEnreg) ;
				
					// Code 0 inserts at PosEnreg. Code 1 is handled as an existing record with
					// this key at pos and takes the overwrite branch. Codes 2 and 3 insert at
					// position 0 while reporting position 1, and any other code is a search error.
					switch (FichierNonExistant)
					{
						case 0:
							Action = 1;
							PosEcriture = PosEnreg;
							DernPosEnreg = PosEcriture;
							break;
						case 1:
							Action = 2;
							PosEcriture = pos;
							DernPosEnreg = PosEcriture;
							break;
						case 2:
						case 3:
							Action = 1;
							PosEcriture = 0;
							DernPosEnreg = 1;
							break;
						default:
							Action = 0;
							PosEcriture = 0;
							Erreur = "Erreur de Recherche";
							break;
					}
					switch (Action)
					{
						case 1:
							i = 1;
							// A negative result is an insertion error; otherwise the record counts
							// as a new one.
							INTEST = FBase.Units.FBase.BF_INSEREENREGBIS(NomFicInterne, 435, 
								ref  PosEcriture, ref  i, 
								Buffer, 32, false);
						
							if (INTEST < 0)
							{
								Erreur = "Erreur d'Insertion";
							}
							else
							{
								Ecrit = true;
								TEST = true;
							}
							break;
						case 2:
							// When the incoming flag was true, an existing key is only reported
							// back and the record is left untouched.
							if (DernEnregExiste_ ==  true )
							{
								DernEnregExiste = true;
								break;
							}
							AComparer = true;
							LBufEnreg = Buffer;
							// Copy of the stored record, adjusted below so that only real field
							// changes count as a difference.
							EnregTrouve = BufEnreg.ToCharArray();
							// UNIQUE
							n = FDeclar.Units.FDeclar.VG_GTabInfoMenuSig[MenuNumi - 1].SigChampNum;
							// By operator precedence this is (n > 0 and activation 2) or
							// activation 3. With activation 3 and a field number outside 1 to 5,
							// no field matches, SigType stays 0 and nothing is changed.
							if ( (n > 0)   && (FDeclar.Units.FDeclar.VG_GTabInfoMenuSig[MenuNumi - 1].SigActivation == 2)  || 
								(FDeclar.Units.FDeclar.VG_GTabInfoMenuSig[MenuNumi - 1].SigActivation == 3) )
							{
								SigNumCh = 1 + (DataFin?.Length ?? 0);
								SigType = 0;
								Str1 = n.ToString();
								// Finds the 1-based offset of signature field n in the found
								// record. Every 'V', 'W' or '1'..'5' field is 60 characters, so
								// the third such field starts 120 characters after the stamp.
								for (int Indice = 1; Indice <= (ListeEcrit?.Length ?? 0); Indice++)
								{
									Car = ListeEcrit[Indice - 1];
									if ((Car >= '1') && (Car <= '5'))
									{
										if (Str1.CompareTo( Car.ToString()) ==  0 )
										{
											SigType = 60;
											break;
										}
										SigNumCh += 60;
									}
									else if ((Car == 'V') || (Car == 'W'))
									{
										SigNumCh += 60;
									}
								}
								// If the stored signature field is set, the new signature is
								// copied into the stored copy, so a changed signature alone does
								// not force a rewrite. If the field starts with NUL, the
								// comparison is skipped and the record is always overwritten.
								if (SigType > 0)
								{
									if (EnregTrouve[SigNumCh - 1] != '\0')
									{
										for (int Indice = SigNumCh; Indice <= SigNumCh + SigType - 1; Indice++)
											EnregTrouve[Indice - 1] =  LBufEnreg[Indice - 1];
									}
									else
									{
										AComparer = false;
									}
								}
							}
							// The new stamp is copied over the stored one before comparing. A
							// record whose fields are all identical is therefore not rewritten,
							// and neither the date nor the counter is updated.
							TEST = true;
							if ( AComparer ==  true )
							{
								for (int Indice = 1; Indice <= (DataFin?.Length ?? 0); Indice++)
									EnregTrouve[Indice - 1] =  DataFin[Indice - 1];
								if (string.CompareOrdinal( new string(EnregTrouve),  LBufEnreg)  ==  0 )
								{
									TEST = false;
								}
							}
							if ( TEST ==  true )
							{
								// A nonzero result is an overwrite error.
								ResEcrase = FBase.Units.FBase.BF_ECRASEENREG(NomFicInterne, 435, 
									PosEcriture, 1, Buffer, 32, false);
							
								if (ResEcrase != 0)
								{
									Erreur = "Erreur d'Ecrasement";
									TEST = false;
								}
							}
							break;
					}
				}
				else
				{
					if ( !(fgeneral.Units.fgeneral.ECRITINFOFIC( NomFicInterne, Buffer, false, true)) ) 
					Erreur = "Erreur d'Ajout";
				else
					{
						Ecrit = true;
						TEST = true;
					}
				}
				// On any successful write the menu's date memory takes the new stamp, but the
				// counter is incremented only for a new record, not for an overwrite.
				if ( TEST == true )
				{
					FDeclar.Units.FDeclar.ECRITFICDATEMEM(MenuNumi, DataFin);
					if (Ecrit == true)
					FPrin.Units.FPrin.COMPTEURINCREMENTE( MenuNumi) ;
				}
				// The count returned by AFFICHENBENREG is reused in pos; a count of 1, the first
				// record, refreshes the folder view.
				pos = AFFICHENBENREG( MenuNumi) ;
				if (pos == 1)
					AFFICHEDOSSIER( MenuNum) ;
		
				// On error the reported position is reset and the message is prefixed; an empty
				// string means success.
				if (Erreur.CompareTo("") !=  0 )
				{
					DernPosEnreg = 0;
					Erreur = "Enregistrement : " + Erreur;
				}
				FICINTERNE_ENREGISTRERSAISIES = Erreur;
			}
			return FICINTERNE_ENREGISTRERSAISIES;
		}
		//
		internal void IMPORTERCONFIGURATION ( ) 
		{
			int LgIdentifiant = 0;
			int NbConfig = 0;
			bool TestGerer = false;
			bool Appliquer;
			string AllConfig, FichConfig, FichConfigFull, CfgName, PathNomFicIni, SuiVersion, SuiDateDernModif, NomSociete;
			string GererNomRep;
			bool GererAutoCreerRep;
			bool ActivationConfig;
			int MenusChoisisCompt;
			string Erreur = "";

			// Import is refused with that message whenever FICHIERSINTERNESPRESENTS returns one.
			Erreur = FPrin.Units.FPrin.FICHIERSINTERNESPRESENTS() ;
			if (Erreur.CompareTo("") !=  0 )
			{
				FboitesDiverses.Units.FboitesDiverses.BOITESIMPLE(this, 00000000,  "Information",  Erreur + "\n" + 
					"L'importation n'est pas réalisable",  "", 0,  0) ;
			}
			else
			{
				ActivationConfig = false;
				GererNomRep = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING("Prop_Autres_GestionConfig_NomRep"
					, ref  LgIdentifiant) ;
				GererAutoCreerRep = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEBOOLEAN("Prop_Autres_GestionConfig_AutoCreerRep"
					, ref  LgIdentifiant) ;
				// A nonzero LgIdentifiant after reading the auto-create flag forces it off.
				if (LgIdentifiant != 0)
					GererAutoCreerRep = false;
				// The menu panel is swapped for the Pollcom panel with its stop button; DoEvents
				// lets the form repaint before the long call.
				LabelEnCoursPollcom.Text = "";
				LabelInfoPollcom.Text = "";
				LabelCompteurPollcom.Text = "";
				ProgressBarCompteurPollcom.Visible = false;
				ProgressBarCompteurPollcom.Value = 0;
				Panneaumenu.Visible = false;
				BtnArretPollcom.Visible = true;
				BtnArretPollcom.Enabled = true;
				PanneauPollcom.Visible = true;
				BtnArretPollcom.Focus();
				System.Windows.Forms.Application.DoEvents ();
				FichConfig = FDeclar.Units.FDeclar.VG_GNomficLst;
				FichConfigFull = FDeclar.Units.FDeclar.VG_GRepDat + "\\" + FichConfig;
				// Fetches the configuration list into FichConfig, which is then read back from the
				// data folder; TestGerer must come back true to continue.
				Erreur = FPrin.Units.FPrin.IMPORTERLISTECONFIGURATIONSGO(GererNomRep, FichConfig, 
					GererAutoCreerRep, ref  TestGerer) ;
				BtnArretPollcom.Visible = false;
				System.Windows.Forms.Application.DoEvents();
				if ( (Erreur.CompareTo("")  ==  0 ) && (TestGerer ==  true ) )
				{
					LabelEnCoursPollcom.Text = "";
					LabelInfoPollcom.Text = "";
					LabelCompteurPollcom.Text = "";
					AllConfig = FPrin.Units.FPrin.LISTECONFIGURATIONS( FichConfigFull, "", ref  NbConfig) ;
					if (AllConfig.CompareTo("") ==  0 )
					{
						Erreur = "Aucune configuration trouvée dans le Répertoire de Gestion";
					}
					else
					{
						// The leading separator makes the first name field 2, so the selection is
						// read as field MenusChoisisCompt + 1. For example, choice 2 of ";A;B"
						// gives field 3, "B".
						AllConfig = ";"+ AllConfig;
						MenusChoisisCompt = 1;
						// Loops until the list returns 0, an error occurs or a configuration is
						// applied. After a declined confirmation, the list is shown again with the
						// previous choice passed back in.
						do
						{
							MenusChoisisCompt = FboitesDiverses.Units.FboitesDiverses.BOITEINFOLISTE(this, 10,  
								"Configurations disponibles", 
								"Sélectionnez la configuration à Importer",  "", "", MenusChoisisCompt,  AllConfig, 1, 1); 
				
							if (MenusChoisisCompt > 0)
							{
								FichConfig = fgeneral.Units.fgeneral.RENVCHAMP( AllConfig, ';', MenusChoisisCompt + 1) ;
								CfgName = FichConfig;
								FichConfig = FichConfig + ".Cfg";
								BtnArretPollcom.Visible = true;
								BtnArretPollcom.Enabled = true;
								BtnArretPollcom.Focus();
								System.Windows.Forms.Application.DoEvents();
								Erreur = FPrin.Units.FPrin.IMPORTERUNECONFIGURATIONGO(GererNomRep, FichConfig, 
									ref  TestGerer) ;
				
								BtnArretPollcom.Visible = false;
								System.Windows.Forms.Application.DoEvents();
								if ( TestGerer == true )
								{
									LabelEnCoursPollcom.Text = "";
									LabelInfoPollcom.Text = "";
									LabelCompteurPollcom.Text = "";
									FichConfigFull = FDeclar.Units.FDeclar.VG_GRepDat + "\\" + FichConfig;
									// Checks the fetched file against the version bounds V1.01 and
									// V1.08. A result of "!" is a read error, and any other
									// non-empty result is reported as is.
									Erreur = Fproprietes.Units.Fproprietes.OBJET_VERIFVERSIONINI(FichConfigFull, 
										"StockInPDA", "V1.01", "V1.08") ;
									if (Erreur.CompareTo("!") ==  0 )
										Erreur = "Erreur en Lecture du Fichier";
									if (Erreur.CompareTo("") ==  0 )
									{
										PathNomFicIni = FDeclar.Units.FDeclar.VG_GRepProg + "\\" + FDeclar.Units.FDeclar.VG_GNomFicIni;
										// Without an existing ini file, the configuration is
										// applied without asking.
										if ( fgeneral.Units.fgeneral.TAILLEFIC( PathNomFicIni) <= 0 ) 
											Appliquer = true;
										else
											Appliquer = FboitesDiverses.Units.FboitesDiverses.BOITEINFO(this, 00000000,  
												"Confirmation",
												"Appliquer la configuration contenue dans " + CfgName + " ?",  "Non",  "Oui", 
												0,  2); 
										if (Appliquer ==  true )
										{
											MenusChoisisCompt = 0;
											// The checked file replaces the ini file.
											// FERMERCABDECODEUR then runs, and properties, theme,
											// keys and the other assignments are reloaded from the
											// new file before the internal state is reset.
											if ( fgeneral.Units.fgeneral.RENOMMEFIC( FichConfigFull, PathNomFicIni) ) 
											{
												LabelCompteurPollcom.Text = "Installation de " + CfgName;
												LabelCompteurPollcom.Update();
												FERMERCABDECODEUR() ;
												LabelInfoPollcom.Text = "Initialisation en cours ...";
												LabelInfoPollcom.Update();
												PROPRIETESINIT() ;
												LabelInfoPollcom.Text = "Actualisation des propriétés ...";
												LabelInfoPollcom.Update();
												Fproprietes.Units.Fproprietes.OBJET_LITINI( PathNomFicIni, "StockInPDA") ;
												LIREINITHEME( false) ;
												LabelInfoPollcom.Text = "Activation de la configuration ...";
												LabelInfoPollcom.Update();
												System.Windows.Forms.Application.DoEvents ();
												fgeneral.Units.fgeneral.BACKLIGHT( true) ;
												FPrin.Units.FPrin.AFFECTEHOTKEYNOMCONFIG() ;
												FPrin.Units.FPrin.AFFECTATIONTOUCHESFONCTION() ;
												FPrin.Units.FPrin.AFFECTATIONTELEPHONE(this) ;
												FPrin.Units.FPrin.AFFECTATIONSIGNATURE() ;
												FPrin.Units.FPrin.AFFECTATIONLASERWEDGE() ;
												FPrin.Units.FPrin.TESTEFICHIERSINTERNES() ;
												fgeneral.Units.fgeneral.BACKLIGHT( true) ;
												LabelInfoPollcom.Text = "";
												LabelInfoPollcom.Update();
												SUPPRIMERIMPORTFICHIERSLIBELLE( 1) ;
												FPrin.Units.FPrin.XI_RAZTOUT() ;
												FDeclar.Units.FDeclar.EFFACEFICCOMMUNSDAT() ;
												ActivationConfig = true;
											}
											else
											{
												Erreur = "Erreur en renommage du fichier de configuration";
											}
										}
									}
									// The fetched file is deleted in every case once it has been
									// handled.
									fgeneral.Units.fgeneral.EFFACEFIC( FichConfigFull) ;
								}
								// Any error ends the selection loop.
								if (Erreur.CompareTo("")  !=  0 )
									MenusChoisisCompt = 0;
							}
							else
							{
								MenusChoisisCompt = 0;
							}
						} while ( MenusChoisisCompt != 0 );
					}
				}
				if (Erreur.CompareTo("") !=  0 )
				{
					FboitesDiverses.Units.FboitesDiverses.BOITESIMPLE(this, 00000000,  "Information",  Erreur,  "", 0,  0) ; 
				}
				// The panels are restored whether the import succeeded or not.
				Panneaumenu.Visible = true;
				PanneauPollcom.Visible = false;
				if (Erreur.CompareTo("")  ==  0)
				{
					if (ActivationConfig ==  true)
					{
						// The summary reads the newly loaded properties; an unreadable or empty
						// configuration name shows StockInPDA instead.
						NomSociete = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING("Prop_Autres_GestionConfig_NomSociete"
							, ref  LgIdentifiant) ;
						if (NomSociete.CompareTo("") != 0)
							NomSociete = NomSociete + "\n";
						CfgName = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING("Prop_Autres_GestionConfig_NomConfig"
							, ref  LgIdentifiant) ;
						if ( (LgIdentifiant != 0) || (CfgName.CompareTo("") ==  0 ) )
							CfgName = "StockInPDA";
						SuiVersion = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING("Prop_Autres_GestionConfig_VersionConfig"
							, ref  LgIdentifiant) ;
						if (SuiVersion.CompareTo("") != 0)
							SuiVersion = "Version " + SuiVersion + "\n";
						SuiDateDernModif = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING("Prop_Autres_GestionConfig_DateDernModif"
							, ref  LgIdentifiant) ;
						if (SuiDateDernModif.CompareTo("") != 0)
							SuiDateDernModif = "Dernière Sauvegarde : \n" + SuiDateDernModif;
						FboitesDiverses.Units.FboitesDiverses.BOITESIMPLE(this, 00000000,  "Information", 
							"Importation terminée et Active\n\n" + NomSociete + CfgName + "\n" + SuiVersion + SuiDateDernModif, "", 0,  2); 
					}
				}
			}
		}
	}
}
