/*
 * Runs file transfers through an external polling step: each method ending in TEL writes a command
 * file (VG_GNomFicTel) in VG_GRepDat, and the matching GO method calls it, then GENERERPOLLCOMPAR,
 * then LANCERPOLLCOM, and judges the result from the returned code and the size of the expected
 * local file. Errors travel as strings, where an empty string means success and each later step
 * runs only while it is still empty. Every GO method deletes the command file at the end, so the
 * TEL builder must run again before each launch. Other helpers check or delete numbered import
 * files, parse a received configuration list, split a %token% out of a file name, refresh menu
 * option labels and swap characters in pairs.
 */
using System;
using System.IO;
using System.Text;

using static fgeneral.Units.fgeneral;
using static FDeclar.Units.FDeclar;
using static Fproprietes.Units.Fproprietes;

namespace FPrin.Units
{
	public sealed partial class FPrin {
		/// <summary>
		/// Writes a marker file before the run and checks it afterwards: the run succeeds only if
		/// the marker is then empty or missing. If the marker is still there with content, the
		/// execution is reported as failed.
		/// </summary>
		internal static string VIDAGEFICEXECGO(ref bool fok , string NomExec , string RepExec , string ParametresExec , string RepExecTravail) {
			byte RetCom ;
			string result ;
			string err ;
			err="";
			fok=false;
			if (!ECRITLIGFIC(VG_GRepDat+"\\"+VG_GNomFicExc,"Leurre execution")) {
				err="Création impossible du Fichier Leurre d\'exécution";
			}
			if (string.IsNullOrEmpty(err)) {
				// Names are passed through TRANSFORMENOMFICVARIABLE only after the marker was
				// created, and before VIDAGEFICEXECTEL builds the command file from them.
				NomExec=TRANSFORMENOMFICVARIABLE(false , NomExec);
				RepExec=TRANSFORMENOMFICVARIABLE(false , RepExec);
				ParametresExec=TRANSFORMENOMFICVARIABLE(false , ParametresExec);
				RepExecTravail=TRANSFORMENOMFICVARIABLE(false , RepExecTravail);
			} //Fin si
			if (string.IsNullOrEmpty(err)) {
				err=VIDAGEFICEXECTEL(NomExec , RepExec , ParametresExec , RepExecTravail);
			}
			if (string.IsNullOrEmpty(err)) {
				err=GENERERPOLLCOMPAR();
			}
			if (string.IsNullOrEmpty(err)) {
				RetCom=LANCERPOLLCOM(0 , 1 , 0 , "Transfert en Cours..." , false , true);
				// The code treats 0xFF as a manual stop. Any other return code is not inspected;
				// only the marker file size decides fok.
				if (RetCom==0xFF) {
					err="Arrêt manuel\nLe transfert a été arrêté";
				}
				else {
					if (TAILLEFIC(VG_GRepDat+"\\"+VG_GNomFicExc)>0) {
						err="L\'exécution de "+RETIREDIVERS(NomExec)+" dans le répertoire "+RepExec+" ne s\'est pas bien déroulée";
					}
					else {
						fok=true;
					}
				}
			}
			// Both the command file and the marker are deleted whatever happened, including when
			// the marker could not be created.
			EFFACEFIC(VG_GRepDat+"\\"+VG_GNomFicTel);
			EFFACEFIC(VG_GRepDat+"\\"+VG_GNomFicExc);
			result=err;
			return result;
		}
		/// <summary>
		/// Builds the command file for fetching the configuration list. With no test file it writes
		/// two lines; with a test file it writes five. In the R lines the remote directory comes
		/// before the local file and directory, and in the E line the local file and directory come
		/// first.
		/// </summary>
		internal static string IMPORTERLISTECONFIGURATIONSTEL(string NomRepDistant , string NomFicLocal , string NomFicTst) {
			bool des_user ;
			string result ;
			string err ;
			string RepProg ;
			string NomFic ;
			err="";
			if (string.IsNullOrEmpty(NomRepDistant)) {
				err="Le Nom du répertoire contenant les configurations ne peut être vide";
			}
			else {
				// The local directory is the data directory prefixed with "D:" when TPPDA is true.
				// Otherwise it is the result of REPLOCALSCRIPT.
				if (TPPDA()==true) {
					RepProg="D:"+VG_GRepDat;
				}
				else {
					RepProg=REPLOCALSCRIPT(VG_GRepDat);
				}
				NomFic=VG_GRepDat+"\\"+VG_GNomFicTel;
				// The command file is deleted before the lines below are written to it.
				EFFACEFIC(NomFic);
				des_user=true;
				if (string.IsNullOrEmpty(NomFicTst)) {
					// Each write runs only if every earlier write succeeded, so one failure stops
					// the rest and yields the single error below.
					if (des_user) {
						des_user=ECRITLIGFIC(NomFic , "P,1,2,0,0,R,0,POLLINFO.REP,"+NomRepDistant+","+NomFicLocal+","+RepProg);
					}
					if (des_user) {
						des_user=ECRITLIGFIC(NomFic , "P,2,0,0,0,R,0,POLLINFO.DHA,"+NomRepDistant+",Pollinfo.Dha,"+RepProg);
					}
				}
				else {
					if (des_user) {
						des_user=ECRITLIGFIC(NomFic , "P,1,5,2,0,R,0,POLLINFO.REP,"+NomRepDistant+","+NomFicLocal+","+RepProg);
					}
					if (des_user) {
						des_user=ECRITLIGFIC(NomFic , "P,2,3,0,0,E,0,"+NomFicTst+","+RepProg+","+NomFicTst+","+NomRepDistant);
					}
					if (des_user) {
						des_user=ECRITLIGFIC(NomFic , "P,3,4,4,3,D,6,"+NomFicTst+","+NomRepDistant);
					}
					if (des_user) {
						des_user=ECRITLIGFIC(NomFic , "P,4,5,0,0,R,0,POLLINFO.REP,"+NomRepDistant+","+NomFicLocal+","+RepProg);
					}
					if (des_user) {
						des_user=ECRITLIGFIC(NomFic , "P,5,0,0,0,R,0,POLLINFO.DHA,"+NomRepDistant+",Pollinfo.Dha,"+RepProg);
					}
				}
				if (!des_user) {
					err="Erreur en création du fichier Tel : "+VG_GNomFicTel;
				}
			}
			result=err;
			return result;
		}
		/// <summary>
		/// Imports the configuration list into NomFicLocal. When autocreationRepDistant is true it
		/// first writes StockInPDA.Tst so the TEL builder adds its test-file lines. If that write
		/// fails, it falls back to the two-line command file.
		/// </summary>
		internal static string IMPORTERLISTECONFIGURATIONSGO(string NomRepDistant , string NomFicLocal , bool autocreationRepDistant , ref bool fok) {
			bool Vrai=true ;
			byte RetCom ;
			string result ;
			string err ;
			string NomFicTst ;
			string CheminFicTst ;
			// The old local list is removed first, so a stale file cannot make the size check
			// below report success.
			EFFACEFIC(VG_GRepDat+"\\"+NomFicLocal);
			CheminFicTst=VG_GRepDat+"\\"+"StockInPDA.Tst";
			if (autocreationRepDistant==Vrai) {
				if (ECRITLIGFIC(CheminFicTst , "Fichier test")) {
					NomFicTst="StockInPDA.Tst";
				}
				else {
					NomFicTst="";
				}
			}
			else {
				NomFicTst="";
			}
			err="";
			fok=false;
			if (string.IsNullOrEmpty(err)) {
				err=IMPORTERLISTECONFIGURATIONSTEL(NomRepDistant , NomFicLocal , NomFicTst);
			}
			if (string.IsNullOrEmpty(err)) {
				err=GENERERPOLLCOMPAR();
			}
			if (string.IsNullOrEmpty(err)) {
				RetCom=LANCERPOLLCOM(0 , 1 , 0 , "Réception de la Liste des configurations existantes" , true , true);
				// 0xFF and 0xC are reported before any file check. Every other code succeeds only
				// if the list file arrived non-empty; otherwise the numeric code is shown in
				// decimal in the message.
				switch (RetCom) {
					case 0xFF:
						err="Arrêt manuel\nLa réception de la liste a été annulée";
						break;
					case 0xC:
						err="Le Nom du répertoire Distant contenant la liste des configurations existantes n\'est pas accessible";
						break;
					default:
						if (TAILLEFIC(VG_GRepDat+"\\"+NomFicLocal)>0) {
							fok=true;
						}
						else {
							err="La liste n\'a pas pu être constituée\nLa Communication a retourné le message : "+RetCom.ToString();
						}
						break;
				}
			}
			// The test file and the command file are removed on every path.
			EFFACEFIC(CheminFicTst);
			EFFACEFIC(VG_GRepDat+"\\"+VG_GNomFicTel);
			result=err;
			return result;
		}
		/// <summary>
		/// Writes a one-line command file that receives NomFicDistant from the remote directory
		/// under the same name into the local data directory. The directory is checked before the
		/// file name.
		/// </summary>
		internal static string IMPORTERUNECONFIGURATIONTEL(string NomRepDistant , string NomFicDistant) {
			bool des_user ;
			string result ;
			string err ;
			string RepProg ;
			string NomFic ;
			err="";
			if (string.IsNullOrEmpty(NomRepDistant)) {
				err="Le Nom du répertoire contenant les configurations ne peut être vide";
			}
			else {
				if (string.IsNullOrEmpty(NomFicDistant)) {
					err="Le Nom du fichier de configuration à importer ne peut être vide";
				}
				else {
					if (TPPDA()==true) {
						RepProg="D:"+VG_GRepDat;
					}
					else {
						RepProg=REPLOCALSCRIPT(VG_GRepDat);
					}
					NomFic=VG_GRepDat+"\\"+VG_GNomFicTel;
					EFFACEFIC(NomFic);
					des_user=true;
					if (des_user) {
						des_user=ECRITLIGFIC(NomFic , "P,1,0,0,0,R,0,"+NomFicDistant+","+NomRepDistant+","+NomFicDistant+","+RepProg);
					}
					if (!des_user) {
						err="Erreur en création du fichier Tel : "+VG_GNomFicTel;
					}
				}
			}
			result=err;
			return result;
		}
		internal static string IMPORTERUNECONFIGURATIONGO(string NomRepDistant , string NomFicDistant , ref bool fok) {
			byte RetCom ;
			string result ;
			string err ;
			// The local copy is deleted first, so only a freshly received, non-empty file sets
			// fok.
			EFFACEFIC(VG_GRepDat+"\\"+NomFicDistant);
			err="";
			fok=false;
			if (string.IsNullOrEmpty(err)) {
				err=IMPORTERUNECONFIGURATIONTEL(NomRepDistant , NomFicDistant);
			}
			if (string.IsNullOrEmpty(err)) {
				err=GENERERPOLLCOMPAR();
			}
			if (string.IsNullOrEmpty(err)) {
				RetCom=LANCERPOLLCOM(0 , 1 , 0 , "Réception "+NomFicDistant+" en Cours..." , true , true);
				// Unlike the list import, 0xC has no case of its own here; every code other than
				// 0xFF is judged by the received file size.
				switch (RetCom) {
					case 0xFF:
						err="Arrêt manuel\nLa réception a été arrêtée";
						break;
					default:
						if (TAILLEFIC(VG_GRepDat+"\\"+NomFicDistant)>0) {
							fok=true;
						}
						else {
							err="Le fichier de configuration n\'a pas pu être Importé\nLa Communication a retourné le message : "+RetCom.ToString();
						}
						break;
				}
			}
			EFFACEFIC(VG_GRepDat+"\\"+VG_GNomFicTel);
			result=err;
			return result;
		}
		/// <summary>
		/// Returns the configuration names found in the list file, joined with ';'.
		/// PosNomConfigRecherche gets the 1-based position of the name that matches
		/// NomConfigRecherche after MAJUS, or 0. If the name occurs twice, the last match wins.
		/// </summary>
		internal static string LISTECONFIGURATIONS(string pathnomficliste , string NomConfigRecherche , ref int PosNomConfigRecherche) {
			string ligne ;
			string declligne ;
			StreamReader fichier ;
			byte stop ;
			int nbcfg ;
			int fin ;
			int posdeb ;
			string result ;
			string lst ;
			string nomcfgcour ;
			stop=0;
			PosNomConfigRecherche=0;
			nbcfg=0;
			lst="";
			NomConfigRecherche=MAJUS(NomConfigRecherche);
			try {
				fichier=new StreamReader(pathnomficliste , Encoding.Default);
			} // try
			catch {
				fichier=null;
				stop=1;
			} // Fin Exception
			// A line counts only if it starts with 'F', has a '$' at 0-based index 3 or later, has
			// at least one character between '$' and ".CFG", and ends with that ".CFG". For
			// example, "Fxyz$Stock1.cfg" (length 15) gives posdeb 5 and fin 12, and 12+3=15, so
			// "Stock1" is kept. The name is cut from the original line, so its case is kept.
			if (fichier!=null) {
				while (stop==0&&fichier.Peek()>=0) {
					try {
						ligne=fichier.ReadLine();
						declligne=MAJUS(ligne);
						if (!string.IsNullOrEmpty(declligne)&&declligne[0]=='F') {
							// IndexOf finds the first ".CFG", so a line holding it earlier fails
							// the end-of-line test and is skipped.
							fin=declligne.IndexOf(".CFG")+1;
							posdeb=declligne.IndexOf("$")+1;
							if (posdeb>0&&fin>0) {
								if (posdeb>3&&fin>posdeb+1) {
									if (fin+3==declligne.Length) {
										nomcfgcour=ligne.Substring(posdeb+1-1 , declligne.Length-posdeb+1-1);
										nomcfgcour=nomcfgcour.Substring(1-1 , nomcfgcour.Length-4+1-1);
										if (!string.IsNullOrEmpty(lst)) {
											lst=lst+";";
										} //Fin si
										lst=lst+nomcfgcour;
										nbcfg=nbcfg+1;
										if (!string.IsNullOrEmpty(NomConfigRecherche)&&MAJUS(nomcfgcour)==NomConfigRecherche) {
											PosNomConfigRecherche=nbcfg;
										}
									}
								}
							}
						}
					} // try
					catch {
						// A read error stops the loop, and the list is then emptied below.
						stop=2;
					} // Fin Exception
				} // fin tantque
				try {
					fichier.Close();
				} // try
				catch {} // Fin Exception
			}
			// The list file is deleted whether it was read, failed to open or held nothing.
			EFFACEFIC(pathnomficliste);
			// Any open or read error, or zero matching lines, returns an empty string.
			if (stop!=0||nbcfg==0) {
				lst="";
			} //Fin si
			result=lst;
			return result;
		}
		/// <summary>
		/// Builds a one-line E command that sends VG_GNomFicIni from the program directory (not the
		/// data directory) under the remote name NomFicDistant. The file name is validated before
		/// the directory.
		/// </summary>
		internal static string EXPORTERUNECONFIGURATIONTEL(string NomRepDistant , string NomFicDistant) {
			bool des_user ;
			string result ;
			string err ;
			string RepProg ;
			string NomFic ;
			err="";
			if (string.IsNullOrEmpty(NomFicDistant)) {
				err="Le Nom du fichier à transmettre ne peut être vide";
			}
			else {
				if (string.IsNullOrEmpty(NomRepDistant)) {
					err="Le Nom du répertoire distant ne peut être vide";
				}
				else {
					if (TPPDA()==true) {
						RepProg="D:"+VG_GRepProg;
					}
					else {
						RepProg=REPLOCALSCRIPT(VG_GRepProg);
					}
					NomFic=VG_GRepDat+"\\"+VG_GNomFicTel;
					EFFACEFIC(NomFic);
					des_user=true;
					if (des_user) {
						des_user=ECRITLIGFIC(NomFic , "P,1,0,0,0,E,0,"+VG_GNomFicIni+","+RepProg+","+NomFicDistant+","+NomRepDistant);
					}
					if (!des_user) {
						err="Erreur en création du fichier Tel : "+VG_GNomFicTel;
					}
				}
			}
			result=err;
			return result;
		}
		internal static string EXPORTERUNECONFIGURATIONGO(string NomRepDistant , string NomFicDistant , ref bool fok) {
			byte RetCom ;
			string result ;
			string err ;
			err="";
			fok=false;
			// An empty or missing VG_GNomFicIni stops the export before any command file is
			// written.
			if (TAILLEFIC(VG_GRepProg+"\\"+VG_GNomFicIni)<=0) {
				err="Aucun Fichier à Exporter";
			}
			if (string.IsNullOrEmpty(err)) {
				err=EXPORTERUNECONFIGURATIONTEL(NomRepDistant , NomFicDistant);
			}
			if (string.IsNullOrEmpty(err)) {
				err=GENERERPOLLCOMPAR();
			}
			if (string.IsNullOrEmpty(err)) {
				RetCom=LANCERPOLLCOM(0 , 1 , 0 , "Exportation en Cours..." , true , true);
				// Here success requires the exact return code 0xA; no file is checked. Any code
				// other than 0xFF and 0xA is an error that shows the code.
				switch (RetCom) {
					case 0xFF:
						err="Arrêt manuel\nLe vidage a été arrêté";
						break;
					case 0xA:
						fok=true;
						break;
					default:
						err="L\'Exportation n\'a pu être exportée\nLa Communication a retourné le message : "+RetCom.ToString();
						break;
				}
			}
			EFFACEFIC(VG_GRepDat+"\\"+VG_GNomFicTel);
			result=err;
			return result;
		}
		/// <summary>
		/// Deletes StockInPDA_ImportLib_&lt;c&gt;.Dat from the import directory for each character
		/// c from '1' to '8' in ListeClefs. Other characters are ignored, so "13x" deletes files 1
		/// and 3, and a repeated digit just deletes again.
		/// </summary>
		internal static void IMPORTLIBSUPPRIME(string ListeClefs) {
			char i ;
			int nc ;
			int num ;
			string nomfic ;
			if (!string.IsNullOrEmpty(ListeClefs)) {
				nc=ListeClefs.Length;
				for (int p = 1; p <= nc; p++) {
					i = ListeClefs[p-1];
					switch (i) {
						case '1':
							num=1;
							break;
						case '2':
							num=2;
							break;
						case '3':
							num=3;
							break;
						case '4':
							num=4;
							break;
						case '5':
							num=5;
							break;
						case '6':
							num=6;
							break;
						case '7':
							num=7;
							break;
						case '8':
							num=8;
							break;
						default:
							num=0;
							break;
					}
					if (num!=0) {
						nomfic="StockInPDA"+"_ImportLib_"+i.ToString()+".Dat";
						if (nomfic!="") {
							EFFACEFIC(VG_GRepImport+"\\"+nomfic);
						}
					}
				}
			}
		}
		/// <summary>
		/// Returns true when ListeClefs is empty or when every listed import file ('1' to '8') has
		/// content. It stops at the first missing or empty one. Characters outside '1' to '8' are
		/// skipped, so "xyz" gives true.
		/// </summary>
		internal static bool IMPORTLIBPRESENT(string ListeClefs) {
			char i ;
			int nc ;
			int num ;
			string nomfic ;
			bool result ;
			if (string.IsNullOrEmpty(ListeClefs)) {
				result=true;
			}
			else {
				result=true;
				nc=ListeClefs.Length;
				for (int p = 1; p <= nc; p++) {
					i = ListeClefs[p-1];
					switch (i) {
						case '1':
							num=1;
							break;
						case '2':
							num=2;
							break;
						case '3':
							num=3;
							break;
						case '4':
							num=4;
							break;
						case '5':
							num=5;
							break;
						case '6':
							num=6;
							break;
						case '7':
							num=7;
							break;
						case '8':
							num=8;
							break;
						default:
							num=0;
							break;
					}
					if (num!=0) {
						nomfic="StockInPDA"+"_ImportLib_"+i.ToString()+".Dat";
						if (nomfic!="") {
							if (TAILLEFIC(VG_GRepImport+"\\"+nomfic)<=0) {
								result=false;
								break;
							}
						}
					}
				}
			}
			return result;
		}
		/// <summary>
		/// For menus '1' to '5' it reads the per-menu required-import keys; for 'T' it reads the
		/// inter-menu ones; any other character returns an empty string. When a listed file is
		/// missing, the error is the configured message, or the default text if that property is
		/// empty.
		/// </summary>
		internal static string TESTIMPORTLIBPRESENT(char MenuNum) {
			int ret=0 ;
			string result ;
			string err ;
			string clefs ;
			err="";
			if ("12345".IndexOf(MenuNum)>=0) {
				clefs=OBJET_LITVALEURPROPRIETESTRING("Prop_Menu"+MenuNum.ToString()+"_SaisieImportOblig" , ref ret);
				if (!string.IsNullOrEmpty(clefs)) {
					if (!IMPORTLIBPRESENT(clefs)) {
						err=OBJET_LITVALEURPROPRIETESTRING("Prop_Menu"+MenuNum.ToString()+"_SaisieImportMessage" , ref ret);
						if (string.IsNullOrEmpty(err)) {
							err="Au moins un fichier d\'Import manquant";
						}
					}
				}
			}
			else {
				if (MenuNum=='T') {
					clefs=OBJET_LITVALEURPROPRIETESTRING("Prop_MenuInter_Importer_Oblig" , ref ret);
					if (!string.IsNullOrEmpty(clefs)) {
						if (!IMPORTLIBPRESENT(clefs)) {
							err=OBJET_LITVALEURPROPRIETESTRING("Prop_MenuInter_Importer_Message" , ref ret);
							if (string.IsNullOrEmpty(err)) {
								err="Au moins un fichier d\'Import manquant";
							}
						}
					}
				}
			}
			result=err;
			return result;
		}
		/// <summary>
		/// Only when the menu's data file StockInPDA_Data&lt;n&gt;.Dat is empty or missing does it
		/// delete the import files listed in that menu's _VidageImportSupp property.
		/// </summary>
		internal static void TESTSUPPRIMEIMPORTLIB(char MenuNum) {
			int ret=0 ;
			string clefs ;
			string nomfic ;
			if ("12345".IndexOf(MenuNum)>=0) {
				nomfic=VG_GRepDat+"\\"+"StockInPDA"+"_Data"+MenuNum.ToString()+".Dat";
				if (TAILLEFIC(nomfic)<=0) {
					clefs=OBJET_LITVALEURPROPRIETESTRING("Prop_Menu"+MenuNum.ToString()+"_VidageImportSupp" , ref ret);
					if (!string.IsNullOrEmpty(clefs)) {
						IMPORTLIBSUPPRIME(clefs);
					}
				}
			}
		}
		/// <summary>
		/// Splits NomFic around the first %token% and returns the token. For "AB%X%.Dat", posvar is
		/// 3 and posfintx is 5, giving DebNomFic "AB", token "X" and FinNomFic ".Dat".
		/// </summary>
		internal static string IMPORTERVARIABLE(string NomFic , ref string DebNomFic , ref string FinNomFic) {
			int posfintx ;
			int posvar ;
			int i ;
			string result ;
			string tx ;
			tx="";
			posvar=(NomFic??"").IndexOf("%")+1;
			if (posvar>0) {
				DebNomFic="";
				FinNomFic="";
				if (posvar>1) {
					DebNomFic=NomFic.Substring(1-1 , posvar-1);
				} //Fin si
				if (posvar<NomFic.Length) {
					posfintx=0;
					for (i = posvar+1; i <= NomFic.Length; i++) {
						if (NomFic[i-1]=='%') {
							posfintx=i;
							break;
						}
					}
					if (posfintx>posvar+1) {
						tx=NomFic.Substring(posvar+1-1 , posfintx-(posvar+1));
						if (posfintx<NomFic.Length) {
							FinNomFic=NomFic.Substring(posfintx+1-1 , NomFic.Length-posfintx+1-1);
						} //Fin si
					}
				}
			}
			// With no '%', no closing '%', or an empty token such as "%%", it returns "", puts
			// NomFic unchanged into DebNomFic and empties FinNomFic.
			if (string.IsNullOrEmpty(tx)) {
				DebNomFic=NomFic;
				FinNomFic="";
			}
			result=tx;
			return result;
		}
		/// <summary>
		/// Same two-line pattern as the list import, but the list is received under the temporary
		/// name NomFicTmp. Off the PDA it uses VG_GRepDat directly, without REPLOCALSCRIPT.
		/// </summary>
		internal static string IMPORTERUNELISTEDELICENCESTEL(string NomRepDistant , string NomFicDistant , string NomFicTmp) {
			bool des_user ;
			string result ;
			string err ;
			string RepProg ;
			string NomFic ;
			err="";
			if (string.IsNullOrEmpty(NomRepDistant)) {
				err="Le Nom du répertoire contenant les listes de licences ne peut être vide";
			}
			else {
				if (string.IsNullOrEmpty(NomFicDistant)) {
					err="Le Nom du fichier Liste de licences à importer ne peut être vide";
				}
				else {
					if (TPPDA()==true) {
						RepProg="D:"+VG_GRepDat;
					}
					else {
						RepProg=VG_GRepDat;
					}
					NomFic=VG_GRepDat+"\\"+VG_GNomFicTel;
					EFFACEFIC(NomFic);
					des_user=true;
					if (des_user) {
						des_user=ECRITLIGFIC(NomFic , "P,1,2,0,0,R,0,"+NomFicDistant+","+NomRepDistant+","+NomFicTmp+","+RepProg);
					}
					if (des_user) {
						des_user=ECRITLIGFIC(NomFic , "P,2,0,0,0,R,0,POLLINFO.DHA,"+NomRepDistant+",Pollinfo.Dha,"+RepProg);
					}
					if (!des_user) {
						err="Erreur en création du fichier Tel : "+VG_GNomFicTel;
					}
				}
			}
			result=err;
			return result;
		}
		/// <summary>
		/// Receives the licence list as StockInPDA.Lip in the data directory and, only when it is
		/// non-empty, renames it to StockInPDA.Lix in the program directory. The temporary file is
		/// deleted at the end on every path.
		/// </summary>
		internal static string IMPORTERUNELISTEDELICENCESGO(string NomRepDistant , string NomFicDistant , ref bool fok) {
			bool Vrai=true ;
			string result ;
			byte RetCom ;
			string err ;
			string NomFicDef ;
			string NomFicTmp ;
			NomFicDef="StockInPDA.Lix";
			NomFicTmp="StockInPDA.Lip";
			EFFACEFIC(VG_GRepDat+"\\"+NomFicTmp);
			err="";
			fok=false;
			if (string.IsNullOrEmpty(err)) {
				err=IMPORTERUNELISTEDELICENCESTEL(NomRepDistant , NomFicDistant , NomFicTmp);
			}
			if (string.IsNullOrEmpty(err)) {
				err=GENERERPOLLCOMPAR();
			}
			if (string.IsNullOrEmpty(err)) {
				RetCom=LANCERPOLLCOM(0 , 1 , 0 , "Réception "+NomFicDistant+" en Cours..." , true , true);
				if (RetCom==0xFF) {
					err="Arrêt manuel\nLa réception a été arrêtée";
				}
				else {
					if (TAILLEFIC(VG_GRepDat+"\\"+NomFicTmp)>0) {
						if (RENOMMEFIC(VG_GRepDat+"\\"+NomFicTmp , VG_GRepProg+"\\"+NomFicDef)==Vrai) {
							fok=true;
						}
						else {
							err="Erreur en renommage du fichier Liste de licences";
						}
					}
					else {
						// 0xC gives the "not found" message only when no file arrived; a received
						// file is kept whatever the code.
						if (RetCom==0xC) {
							err="La Liste de licences n\'a pas été trouvée";
						}
						else {
							err="La Liste de Licences n\'a pas pu être Importée\nLa Communication a retourné le message : "+RetCom.ToString();
						}
					}
				}
			}
			EFFACEFIC(VG_GRepDat+"\\"+VG_GNomFicTel);
			EFFACEFIC(VG_GRepDat+"\\"+NomFicTmp);
			result=err;
			return result;
		}
		/// <summary>
		/// Acts only for MenuNum '1' to '5' and MenuLettre 'A' to 'E'. It scans the first nine
		/// MenuOpt characters of that menu and records the last 1-based position holding '2', '3'
		/// or '4'.
		/// </summary>
		internal static void RAFRAICHIRLIBELLESFICHIER(char MenuNum , char MenuLettre) {
			int i ;
			int k ;
			int ret ;
			int ido ;
			int idv ;
			int ids ;
			bool fok ;
			string libido ;
			string libidv ;
			string libids ;
			ret=int.TryParse(MenuNum.ToString() , out i) ? 0 : 1;
			if (ret!=0||i<1||i>5) {
				i=0;
			}
			if (i!=0) {
				if (MenuLettre=='A'||MenuLettre=='B'||MenuLettre=='C'||MenuLettre=='D'||MenuLettre=='E') {
					idv=0;
					ido=0;
					ids=0;
					try {
						for (k = 1; k <= 9; k++) {
							if (FDeclar.Units.FDeclar.VG_GTabInfoMenu[i].MenuOpt[k-1]=='2') {
								idv=k;
							}
							else {
								if (FDeclar.Units.FDeclar.VG_GTabInfoMenu[i].MenuOpt[k-1]=='3') {
									ido=k;
								}
								else {
									if (FDeclar.Units.FDeclar.VG_GTabInfoMenu[i].MenuOpt[k-1]=='4') {
										ids=k;
									}
								}
							}
						}
					} // try
					catch {} // Fin Exception
					// For each option found, the label is read from the present or absent variant
					// depending on FICHIERINTERNEPRESENT, then written to
					// Prop_Menu<letter>_Opt<position>. For example, a '2' at position 2 for menu A
					// writes Prop_MenuA_Opt2.
					fok=FICHIERINTERNEPRESENT(MenuNum);
					if (idv>0) {
						if (fok) {
							libidv=OBJET_LITVALEURPROPRIETESTRING("Prop_Menu"+MenuNum.ToString()+"_VidageLibelle" , ref ret);
						}
						else {
							libidv=OBJET_LITVALEURPROPRIETESTRING("Prop_Menu"+MenuNum.ToString()+"_VidageAbsentLibelle" , ref ret);
						}
						OBJET_ECRITVALEURPROPRIETE("Prop_Menu"+MenuLettre.ToString()+"_Opt"+idv.ToString() , libidv);
					}
					if (ids>0) {
						if (fok) {
							libids=OBJET_LITVALEURPROPRIETESTRING("Prop_Menu"+MenuNum.ToString()+"_VisuLibelle" , ref ret);
						}
						else {
							libids=OBJET_LITVALEURPROPRIETESTRING("Prop_Menu"+MenuNum.ToString()+"_VisuAbsentLibelle" , ref ret);
						}
						OBJET_ECRITVALEURPROPRIETE("Prop_Menu"+MenuLettre.ToString()+"_Opt"+ids.ToString() , libids);
					}
					if (ido>0) {
						if (fok) {
							libido=OBJET_LITVALEURPROPRIETESTRING("Prop_Menu"+MenuNum.ToString()+"_SuppFichierLibelle" , ref ret);
						}
						else {
							libido=OBJET_LITVALEURPROPRIETESTRING("Prop_Menu"+MenuNum.ToString()+"_SuppFichierAbsentLibelle" , ref ret);
						}
						OBJET_ECRITVALEURPROPRIETE("Prop_Menu"+MenuLettre.ToString()+"_Opt"+ido.ToString() , libido);
					}
				}
			}
		}
		/// <summary>
		/// Swaps the character pairs 1/5, 7/2, A/X and E/R and leaves all other characters
		/// unchanged, so "A1E" becomes "X5R". Applying it twice restores the input. A null or empty
		/// string is returned as given.
		/// </summary>
		internal static string DREP(string champ) {
			int i ;
			int l ;
			string result ;
			l=(champ??"").Length;
			if (l>0) {
				StringBuilder sb=new StringBuilder(champ);
				for (i = 1; i <= l; i++) {
					switch (sb[i-1]) {
						case '1':
							sb[i-1]='5';
							break;
						case '5':
							sb[i-1]='1';
							break;
						case '7':
							sb[i-1]='2';
							break;
						case '2':
							sb[i-1]='7';
							break;
						case 'A':
							sb[i-1]='X';
							break;
						case 'X':
							sb[i-1]='A';
							break;
						case 'E':
							sb[i-1]='R';
							break;
						case 'R':
							sb[i-1]='E';
							break;
					}
				}
				champ=sb.ToString();
			}
			result=champ;
			return result;
		}
	} // end FPrin
} // end namespace FPrin.Units
