using System;
using System.IO.Ports;
using Borland.Delphi.Units;
using FMateriel.Units;
#if USEOOLE
using TEnsimog.Code;
#endif


namespace fgeneral.Units {
	public sealed partial class fgeneral {

		public static void BEEPSYSTEME(byte TypeBeep) {
			int beepId;
			string fichier = ""; //compactCharPointer
			const string Tcompact00 = "critical.wav"; //Constantes de type string tc
			const string Tcompact01 = "question.wav";
			const string Tcompact02 = "exclam.wav";
			const string Tcompact03 = "asterisk.wav";
			bool tbool04 = true;
			// MB_ICONHAND      = 16;
			// MB_ICONASTERISK  = 64; // = MB_ICONINFORMATION
			// MB_ICONQUESTION  = 32;
			// MB_ICONEXCLAMATION   = 48; // = MB_ICONWARNING
			//MB_OK = 0
			switch (TypeBeep) {
			case 0:
				beepId = -1;
				break;
			case 1:
				if ((FMateriel.Units.FMateriel.M_PDA() == tbool04)) {
					beepId = 1;
				}
				else {
					beepId = 16;
				}
				break;
			case 2:
				fichier = Tcompact00;
				if ((FMateriel.Units.FMateriel.M_PDA() == tbool04)) {
					beepId = 16;
				}
				else {
					beepId = 0;
				}
				break;
			case 3:
				fichier = Tcompact01;
				beepId = 32;
				break;
			case 4:
				fichier = Tcompact02;
				beepId = 48;
				break;
			case 5:
				fichier = Tcompact03;
				beepId = 64;
				break;
			default:
				beepId = 0;
				break;
			}
			if (FMateriel.Units.FMateriel.M_PDA() == tbool04) {
				if (FMateriel.Units.FMateriel.M_CONSTRUCTEUR() == 3 && FMateriel.Units.FMateriel.M_MODELE()==1) {
					if (TypeBeep == 2) {
						DATALOGICBEEP(1);
					}
					else DATALOGICBEEP(0);
				}
				else if ((FMateriel.Units.FMateriel.M_CONSTRUCTEUR() == 6 && FMateriel.Units.FMateriel.M_MODELE()==6)||(FMateriel.Units.FMateriel.M_CONSTRUCTEUR() == 6 && FMateriel.Units.FMateriel.M_MODELE() == 7) || (FMateriel.Units.FMateriel.M_CONSTRUCTEUR() == 6 && FMateriel.Units.FMateriel.M_MODELE()==12)) {
					if (TypeBeep == 2) {
						MOTOROLABEEP(1);
					}
					else MOTOROLABEEP(0);
				}
				else {
				if ((string.Compare(fichier,"")) != 0) {
					if (PLAYWAVFIC("",fichier,true,false)) beepId = -1;
				}
				if( beepId >= 0) {
					MessageBeep(beepId);
				}
			}
			}else {
			//PC
			 MessageBeepPC(beepId);
			}
		}
		public static void BEEPVALERR(bool beepOk,int nbBeep) {
			if (nbBeep > 0) {
				string fichier;
				if (beepOk) {
					fichier = "BEEPVAL.wav" ; //NE PAS DETRUIRE POUR AIDER A TROUVER LES FICHIERS
				}
				else {
					fichier = "BEEPERR.wav";
				}
				for( int i = 1; i < nbBeep +1; i++ ) {
					if (FMateriel.Units.FMateriel.M_CONSTRUCTEUR() == 3 && FMateriel.Units.FMateriel.M_MODELE() == 1) {
						{
							if (beepOk) {
								DATALOGICBEEP(0);
							}
							else DATALOGICBEEP(1);
						}
					}
					else if (FMateriel.Units.FMateriel.M_CONSTRUCTEUR() == 6 && FMateriel.Units.FMateriel.M_MODELE()==6) {
						if (beepOk) {
							MOTOROLABEEP(0);
						}
						else MOTOROLABEEP(1);
					}
					else {
						bool beepFin;
						if (i == nbBeep) {
							beepFin = true;
						}
						else beepFin = false;
						if (!PLAYWAVMEM(fichier,beepFin))
						PLAYWAVFIC("",fichier,beepFin,false);
					}
				}
			}
		}
		public static void BEEPVAL() {
			BEEPVALERR(true,1);
		}
		public static void BEEPERR() {
			BEEPVALERR(false,1);
		}
		public static void BEEPERR3() {
			if( FMateriel.Units.FMateriel.M_CONSTRUCTEUR() == 6 && FMateriel.Units.FMateriel.M_MODELE()==6 ) {
				MOTOROLABEEP(6);
			}else BEEPVALERR(false,3);
		}
		public static void BEEPINTER() {
			if( FMateriel.Units.FMateriel.M_CONSTRUCTEUR() == 3 && FMateriel.Units.FMateriel.M_MODELE()==1 ) {
				DATALOGICBEEP(3);
			}
			else if( FMateriel.Units.FMateriel.M_CONSTRUCTEUR() == 6 && FMateriel.Units.FMateriel.M_MODELE() == 6 ) {
				MOTOROLABEEP(3);
			}
			else if (!PLAYWAVMEM("BEEPINTER.wav",true))
			PLAYWAVFIC("","BEEPINTER.wav",true,false);
		}
		public static void BEEPINCREMENT() {
			if( FMateriel.Units.FMateriel.M_CONSTRUCTEUR() == 3 && FMateriel.Units.FMateriel.M_MODELE()==1 ) {
				DATALOGICBEEP(5);
			}
			else if( FMateriel.Units.FMateriel.M_CONSTRUCTEUR() == 6 && FMateriel.Units.FMateriel.M_MODELE() == 6 ) {
				MOTOROLABEEP(5);
			}
			else if (!PLAYWAVMEM("BEEPINCREMENT.wav",true))
			PLAYWAVFIC("","BEEPINCREMENT.wav",true,false);
		}
		public static void ig()
		{
		  INITTABUPLOWCHAR();
		  TOUCHEAFFECTEPOSITION(0,0);
		  TOUCHESPECIALEDECLARE(0,0);

		  XFenInvisible = null;
		  Xtimerchoix = -1;
		  Xtickappuicar = Environment.TickCount;
		  XFenSpecialMsg = IntPtr.Zero;
		  XFenSpecialMsgActif = true;

		  ECRITAPPARGUMENTS();
		  REPEXEINFOS();
		  FSINIT();
		  XrepAppPda = "";
		}
	}
}
