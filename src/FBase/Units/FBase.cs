using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.WindowsCE;

namespace FBase.Units
{
	sealed public partial class FBase
	{
		//******************************************************************************
		
		// fonction interne
		internal static int BF_VERIFFICGEN( string pathnomfic, int lgenreg, bool corrigeEof ) {
			int BF_VERIFFICGEN = 0;
			int BVi = 0;
			int t = 0;
			int lgcorr = 0;
			FileStream Fic = default;
			bool spl = false;
			try  {
				Fic = new FileStream( pathnomfic, FileMode.Open, FileAccess.Read );
				t = (int) Fic.Length;
				Fic.Close();
				if ( t > 0 ) {
					spl = false;
					if ( lgenreg > 0 ) {
						BVi = BF_TESTNBENREG( t, lgenreg );
						// A BF_TESTNBENREG result of -2 is the only negative result that goes on
						// to the trailing-marker check below. Every other negative result gives
						// -1.
						if ( BVi == -2 ) {
							spl = true;
							BVi = -1;
						}
						else if ( BVi < 0 ) {
							BVi = -1;
						}
					}
					else {
						// With no record length, any non-empty file gives 1 and goes on to the
						// trailing-marker check.
						spl = true;
						BVi = 1;
					}
					if ( spl ) { // Détection si fin de segment (genre EOF) à la fin du fichier
						if ( corrigeEof ) {
							// Result 0 replaces the length with the corrected one and counts again. Result 1 fails
							// only when a record length is given, and results 2 and 3 always fail.
							switch(B_RETIREEOF( pathnomfic, ref lgcorr )) {
								case 0:
								{
									t = lgcorr;
									if ( lgenreg > 0 ) BVi = BF_TESTNBENREG( t, lgenreg );
									break;
								}
								case 1:
								{
									if ( lgenreg > 0 ) {
										BVi = -1;
									}
									break;
								}
								case 2:
								{
									BVi = -1;
									break;
								}
								case 3:
								{
									BVi = -1;
									break;
								}
							}
						}
					}
				}
				// An empty file, or one that the correction has brought to zero length, is deleted
				// and reported as 0.
				if ( t == 0 ) {
					BVi = 0;
					B_EFFACEFIC( pathnomfic, false );
				}
			}
			catch (Exception) {
			}
			// If opening fails, the exception is swallowed and the value held so far is returned,
			// which is 0.
			BF_VERIFFICGEN = BVi;
			return BF_VERIFFICGEN;
		}

		//******************************************************************************
		
		public static int BF_VERIFFIC( string pathnomfic, int lgenreg ) {
			int BF_VERIFFIC = 0;
			int Bvreturn = 0;


			Bvreturn = 0;
			// This variant lets BF_VERIFFICGEN remove a trailing marker from the file.
			Bvreturn = BF_VERIFFICGEN( pathnomfic, lgenreg, true );
			BF_VERIFFIC = Bvreturn;

			return BF_VERIFFIC;
		}


		//******************************************************************************
		public static int BF_VERIFFICSIMPLE( string pathnomfic, int lgenreg ) {
			int BF_VERIFFICSIMPLE = 0;
			int Bvreturn = 0;


			Bvreturn = 0;
			// This variant only checks the file and never changes it.
			Bvreturn = BF_VERIFFICGEN( pathnomfic, lgenreg, false );
			BF_VERIFFICSIMPLE = Bvreturn;

			return BF_VERIFFICSIMPLE;
		}

		//******************************************************************************
		// Modif V2.46 rédaction initiale : Retourne 0 en cas de succès
		//                                  Retourne 1 en cas d'erreur de paramètre (taille de l'enregistrement trop petit)
		//                                  Retourne 2 en cas d'erreur d'accès au fichier
		// ATTENTION !!! dans cette procédure on doit obtenir un positdeb définitif à la fin de la fonction, sauf en cas d'erreurs
		//               fatales avec le fichier, car positdeb est utilisé à l'extérieur de la fonction de manière systématique
		// NOTA : si lgenreg <= 0 ou infomvt>lgenreg -> voir erreur de paramètre 1
		// positdeb doit obligatoirement représenter un numéro d'enregistrement supérieur à 0
		// si positdeb=0, le numéro d'enregistrement est remplacé par le suivant inscriptible à la bonne place dans le fichier
		public static byte BF_ECRASEENREGPOS( string pathnomfic, int lgenreg, ref int positdeb, int nbrepet, string infomvt, byte carbourrage, bool CrLf ) {
			const bool BOULTRUE = true;
			byte BF_ECRASEENREGPOS = 0;
			FileStream FICACRIRE = default;
			int ImE = 0, Jm = 0, SlsLng = 0,i = 0, Jret = 0;
			byte[] infoinsert = default;

			// A negative position is treated as 0, which means append.
			if ( positdeb < 0 ) {
				positdeb = 0;
			}
			if ( nbrepet <= 0 ) {
				nbrepet = 1;
			}
			BF_ECRASEENREGPOS = 0;
			i = infomvt==null?0:infomvt.Length;
			if (lgenreg>0) {
                if (i>lgenreg) BF_ECRASEENREGPOS = 1;
                // infoinsert is still null here, so no copy happens. The record buffer is a fresh
                // array of lgenreg zero bytes.
                if (BF_ECRASEENREGPOS==0) {int LERf=lgenreg; if (lgenreg<0) LERf=0;
                  byte[] LPv_OZNV=new byte[LERf];
                  {byte[] Bbuf=infoinsert; int ktr=lgenreg; if ((lgenreg>0)&&(Bbuf!=null)) {
                      ktr=Bbuf.Length; if (ktr>lgenreg) ktr=lgenreg;
                      if (ktr>0) System.Array.Copy(Bbuf,LPv_OZNV,ktr);} infoinsert=LPv_OZNV;}
                  if (i>0) {
                    ImE=1; Jm=i; if (Jm>=ImE) { Jm++; do { infoinsert[ImE-1] = (byte) infomvt[ImE-1]; ImE++; } while (ImE!=Jm); }
                  }
                  if (CrLf==BOULTRUE) {
                     // Padding is written only when text is shorter than lgenreg-2. The last two
                     // bytes are then always set to 13 and 10, whatever text sat there.
                     if (i<lgenreg-2) { ImE=i; Jm=lgenreg-1; if (Jm>=ImE) { Jm++; do { infoinsert[ImE]=carbourrage; ImE++; } while (ImE!=Jm); }}
                     infoinsert[lgenreg-2]=13; infoinsert[lgenreg-1]=10; // Ajout de CrLf en fin d'enregistrement (ignorés de nos programmes)
                  } else {
                     // Without CrLf the text fills the record from byte 0 and the pad byte fills
                     // the rest up to lgenreg.
                     if (i<lgenreg) { ImE=i; Jm=lgenreg-1; if (Jm>=ImE) { Jm++; do { infoinsert[ImE]=carbourrage; ImE++; } while (ImE!=Jm); }}
                  }
                }
			}
			else {
				BF_ECRASEENREGPOS = 1;
			}
            if (BF_ECRASEENREGPOS==0) {
				try  {
					FICACRIRE = new FileStream( pathnomfic, FileMode.OpenOrCreate );
					i = (int) FICACRIRE.Length;
					if ( i == 0 ) {
						positdeb = 0;
					}
					// The current length must be accepted by BF_TESTNBENREG. A negative result
					// aborts with code 1 and writes nothing.
					SlsLng = BF_TESTNBENREG( i, lgenreg ); // Vérifie que BF_TESTNBENREG sort pas en erreur non gérée
					if ( SlsLng < 0 ) { //erreur intercepté par BF_TESTNBENREG
						FICACRIRE.Close();
						BF_ECRASEENREGPOS = 1;
					}
					else {
						// positdeb counts from 1. A value past the record count, or 0, means
						// append at the end of the file.
						if ( positdeb > SlsLng ) { // Si la position.deb où il faut écrire les infos dépasse le nombre d'enregistrements
							positdeb = 0; // Alors on considère que comme les infos doivent être écrites à la fin du fichier
						}
						if ( positdeb == 0 ) {
							if ( i > 0 ) {
								FICACRIRE.Seek( (long) i, SeekOrigin.Begin ); // on va en fin de fichier pour ajouter les nouveaux enregistrements
							}
							// On append, positdeb is given back as the number of the first new
							// record. For example, with 4 records it becomes 5.
							positdeb = SlsLng + 1;
						}
						else { // sinon on va en positdeb pour écrire les données dans l'enregistrement
							// The byte offset is (positdeb-1)*lgenreg. For example, positdeb 3
							// with 20-byte records seeks to byte 40.
							FICACRIRE.Seek( ( positdeb - 1 ) * lgenreg, SeekOrigin.Begin );
						}

                        // The same record buffer is written nbrepet times in a row. nbrepet is at
                        // least 1 because of the check above.
                        Jm=1; i=nbrepet; Jret=Jm; if (i>=Jret) { i=i-Jret+1;
                            do { FICACRIRE.Write( infoinsert, 0, infoinsert==null?0:infoinsert.Length ); i--; } while (i!=0);}
						FICACRIRE.Close();
					}
				}
				catch (Exception) {
					BF_ECRASEENREGPOS = 2;
				}
			}
			// On any error positdeb is returned as 0, so the caller cannot take it for a written
			// position.
			if (BF_ECRASEENREGPOS!=0) positdeb=0;
	 byte Jret_= BF_ECRASEENREGPOS; return Jret_;
		}
  
		//******************************************************************************

		public static byte BF_ECRASEENREG( string pathnomfic, int lgenreg, int positdeb, int nbrepet, string infomvt, byte carbourrage, bool CrLf ) {
            byte Bv_Resultf; int Ap= positdeb;
            // The position is passed by copy, so the record number chosen for an append is not
            // returned to the caller.
            Bv_Resultf=BF_ECRASEENREGPOS(pathnomfic,lgenreg,ref Ap,nbrepet,infomvt,carbourrage,CrLf);
		 return Bv_Resultf; }

		//*********************************************************************************
		//*************** Procedure pour insérer des enregistrements **********************
        internal static int BF_INSEREENREGGEN( string pathnomfic, int lgenreg, ref int posins, ref int nbIns, string infomvt, byte carbourrage, bool CrLf, bool carzero ) {
            const bool BOOLTRUE = true;
            int Bvreturn = 0;
            FileStream FIns = default;
            int ILng = 0;
            byte[] infoinsert =default;
            int i = 0, Sls=0,jm=0,Jret = 0, NbTot = 0, NbIterats = 0, segment = 0, nrestlect = 0, PLect = 0, PEcrit = 0;
            byte[] cinfo = default;
            ulong LgRAMDisp = default;

            if ( posins < 0 ) {
                posins = 0;
            }
            // A count of zero or less returns -6 without opening the file.
            if ( nbIns <= 0 ) {
                nbIns = 0;
            }
            Bvreturn = 0;
            if ( nbIns > 0 ) {
                FIns = null;
                ILng = lgenreg; if (lgenreg<0) ILng=0;
                byte[] LPv_OZNV=new byte[ILng];
                {byte[] Bbuf=infoinsert; int ktr=lgenreg; if ((lgenreg>0)&&(Bbuf!=null)) {
                      ktr=Bbuf.Length; if (ktr>lgenreg) ktr=lgenreg;
                      if (ktr>0) System.Array.Copy(Bbuf,LPv_OZNV,ktr);} infoinsert=LPv_OZNV;}
                i = infomvt==null?0:infomvt.Length;
                if ( lgenreg > 0 ) {
                    if ( CrLf == BOOLTRUE ) {
                       // With CrLf set, the text must leave room for the two trailing bytes 13 and
                       // 10.
                       if (i + 2 > lgenreg) Bvreturn = -3;
                    } //Ajoute 2 fois le caractère de fin de ligne (#13+#10) en fin d'enregistrement
                    else {
                       if (i > lgenreg) Bvreturn = -3;
                    }
                    if (Bvreturn==0) {
			             if (i>0) {
			               // Characters are cast to byte, so only the low 8 bits of each char are
			               // stored.
			               ILng=1; Sls=i; if (Sls>=ILng) { Sls++; do { infoinsert[ILng-1] = (byte) infomvt[ILng-1]; ILng++; } while (ILng!=Sls); }
			             }
   			             if (CrLf==BOOLTRUE) {
			                if (i<lgenreg-2) { ILng=i; Sls=lgenreg-1; if (Sls>=ILng) { Sls++; do { infoinsert[ILng]=carbourrage; ILng++; } while (ILng!=Sls); }}
			                infoinsert[lgenreg-2]=13; infoinsert[lgenreg-1]=10; // Ajout de CrLf en fin d'enregistrement (ignorés de nos programmes)
			             } else {
			                if (i<lgenreg) { ILng=i; Sls=lgenreg-1; if (Sls>=ILng) { Sls++; do { infoinsert[ILng]=carbourrage; ILng++; } while (ILng!=Sls); }}
			             }
			        }
                } else {
                   Bvreturn = -3;
                }
                if ( Bvreturn == 0 ) {
                    try  {
                        // OpenOrCreate creates a missing file, which then counts as empty and is
                        // appended to.
                        FIns = new FileStream( pathnomfic, FileMode.OpenOrCreate );
                    }
                    catch (Exception) {
                        FIns = null;
                        Bvreturn = -5;
                    }
                }
                if ( Bvreturn == 0 ) {
                    jm = (int) FIns.Length;
                    // In an empty file the insertion position is forced to append.
                    if ( jm == 0 ) {
                        posins = 0;
                    }
                    // Sls is the record count before insertion. It must not be negative, or the
                    // call fails with -3.
                    Sls = BF_TESTNBENREG( jm, lgenreg );
                    if ( Sls < 0 ) { //erreur que j'ai intercepté dans BF_TESTNBENREG
                        try  {
                            FIns.Close();
                            Bvreturn = -3;
                        }
                        catch (Exception) {
                        }
                    }
                    else {
                        // A position beyond the last record turns into an append.
                        if ( posins > Sls ) { // Si la position.deb où il faut écrire les infos dépasse le nombre d'enregistrements
                            posins = 0; // Alors on considère que comme les infos doivent être écrites à la fin du fichier
                        }
                        if ( posins == 0 ) {
                            try  {
                                if ( jm > 0 ) {
                                    FIns.Seek( jm, SeekOrigin.Begin ); // on va en fin de fichier pour ajouter les nouveaux enregistrements
                                }
                                // posins becomes the number of the first appended record, counted
                                // from 1.
                                posins = Sls + 1;
                                ILng=1; Sls=nbIns; Jret=ILng; if (Sls>=Jret) { Sls=Sls-Jret+1;
                                    do { FIns.Write( infoinsert, 0, infoinsert==null?0:infoinsert.Length ); Sls--; } while (Sls!=0);}
                            }
                            catch (Exception) {
                                Bvreturn = -5;
                            }
                        }
                        else {
                            try  {
                                // The file is grown by nbIns records before the shift, so that the
                                // writes past the old end land inside the file. For example, 8
                                // records of 20 bytes plus 2 inserted gives 200 bytes.
                                FIns.SetLength((long)((Sls + nbIns) * lgenreg));
                            }
                            catch (Exception) {
                                Bvreturn = -5;
                            }
                            if ( Bvreturn == 0 ) {
                                //*************** Procedure pour insérer, et plus ****************
                                //posins=numero de l'enregistrement par ou commence l'insertion
                                NbTot = Sls - posins + 1; // NbTot = nbre d'enregistrements à déplacer (enregistrement posins et tous ceux qui suivent)
                                LgRAMDisp = B_OCTLIBRERAM(); //LgRAMDisp = Mémoire dispo en octets
                                if ( LgRAMDisp == 0 ) {
                                    // With no free-memory figure, the shift is done one record at
                                    // a time.
                                    NbIterats = lgenreg;
                                }
                                else {
                                    // 10000 bytes are kept back. The chunk is then the whole block
                                    // if it fits, otherwise about the remaining memory, never less
                                    // than one record.
                                    LgRAMDisp = LgRAMDisp - 10000; //je laisserai 10 Ko libres de côté pour éviter une légère saturation de la ram pendant l'opération d'insertion
                                    if ( LgRAMDisp > (ulong) ( NbTot * lgenreg ) ) { // il reste assez de place dispo pour tout faire en 1 seule fois
                                        NbIterats = NbTot * lgenreg;
                                    }
                                    else { // on visera un segment de taille de l'ordre de LgRAMDisp
                                        NbIterats = (int) LgRAMDisp;
                                        if ( NbIterats < lgenreg ) NbIterats = lgenreg;
                                    }
                                }
                                // The moved block is NbTot*lgenreg bytes, cut into segment chunks
                                // of NbIterats bytes plus a remainder. For example, with NbTot=5,
                                // lgenreg=10 and NbIterats=20, the block is 50 bytes. If segment
                                // comes out as 2, nrestlect below is 10.
                                segment = (int) Borland.Delphi.Units.System.fz((double) (NbTot * lgenreg) / (double) NbIterats );
                                nrestlect = NbTot * lgenreg - segment * NbIterats;
                                if ( nrestlect > 0 ) {
                                    cinfo = new byte[nrestlect];
                                    // The tail chunk of nrestlect bytes, the last bytes of the
                                    // moved block, is shifted first. Every copy then walks
                                    // backward toward posins. The destination always lies
                                    // nbIns*lgenreg bytes after the source, so each source chunk
                                    // is read before anything is written over it.
                                    PLect = (posins - 1) * lgenreg + NbTot * lgenreg - nrestlect;
                                    PEcrit = PLect + nbIns * lgenreg;
                                    try  {
                                        FIns.Seek( PLect, SeekOrigin.Begin );
                                        FIns.Read( cinfo, 0, nrestlect );
                                    }
                                    catch (Exception) {
                                        Bvreturn = -4;
                                    }
                                    if ( Bvreturn == 0 ) {
                                        try  {
                                            FIns.Seek( PEcrit, SeekOrigin.Begin );
                                            FIns.Write( cinfo, 0, cinfo.Length );
                                        }
                                        catch (Exception) {
                                            Bvreturn = -5;
                                        }
                                    }
                                } else {
                                    // With no tail chunk, the first backward step starts from the
                                    // end of the moved block.
                                    PLect = (posins - 1) * lgenreg + segment * NbIterats;
                                    PEcrit = PLect + nbIns * lgenreg;
                                }
                                if ( Bvreturn == 0 ) {
                                    if ( segment > 0 ) {
                                        cinfo = new byte[NbIterats];
                                        do {
                                            segment--;
                                            // Both positions step back one chunk before the copy.
                                            // PLect starts at the start of the already-moved tail,
                                            // or at the block end when there is no tail.
                                            PLect = PLect - NbIterats;
                                            PEcrit = PEcrit - NbIterats;
                                            try  {
                                                FIns.Seek( PLect, SeekOrigin.Begin );
                                                FIns.Read( cinfo, 0, NbIterats );
                                            }
                                            catch (Exception) {
                                                Bvreturn = -4;
                                            }
                                            if ( Bvreturn == 0 ) {
                                                try  {
                                                    FIns.Seek( PEcrit, SeekOrigin.Begin );
                                                    FIns.Write( cinfo, 0, cinfo.Length );
                                                }
                                                catch (Exception) {
                                                    Bvreturn = -5;
                                                }
                                            }
                                            if ( Bvreturn != 0 ) {
                                                segment = 0;
                                            }
                                        } while (segment > 0);
                                    }
                                }
                                if ( Bvreturn == 0 ) {
                                    // The new records are written only when they hold text, the
                                    // pad byte is nonzero, CrLf is set, or carzero is false.
                                    // Otherwise the inserted range keeps whatever bytes the shift
                                    // left there. BF_INSEREENREG passes carzero true, and
                                    // BF_INSEREENREGBIS passes false.
                                    if ( 
                                        ( i > 0 ) ||
                                        ( carbourrage != 0 ) ||
                                        CrLf ||
                                        ( ! carzero )
                                        ) { //C'est pour éviter de faire 2x le temps d'écriture des nouveaux enregistrer aussi rapidement que possible
                                        try  {
                        
                                            FIns.Seek( ( posins - 1 ) * lgenreg, SeekOrigin.Begin );
                                            ILng=1; Sls=nbIns; Jret=ILng; if (Sls>=Jret) { Sls=Sls-Jret+1;
                                              do { FIns.Write( infoinsert, 0, infoinsert==null?0:infoinsert.Length ); Sls--; } while (Sls!=0);}
                                        }
                                        catch (Exception) {
                                            Bvreturn = -5;
                                        }
                                    }
                                }
                            }
                        }
                        // On success the result is what BF_TESTNBENREG returns for the new length,
                        // and any exception here leaves Bvreturn unchanged.
                        try  { //vérifie l'intégrité du fichier, et prend en compte le nbre d'enregistrement après l'insertion si pas d'erreur
                            if ( Bvreturn == 0 ) {
                                jm = (int) FIns.Length;
                                Bvreturn = BF_TESTNBENREG( jm, lgenreg );
                            }
                        }
                        catch (Exception) {
                        }
                        try  {
                            // The file is closed even after an error. A failure to close (its last
                            // write not flushed) is a write error.
                            FIns.Close();
                        }
                        catch (Exception) {
                            Bvreturn = -5;
                        }
                    }
                }
            } else {
                Bvreturn = -6;
            }
            // Any error code from -3 to -6, or a zero result, clears posins and nbIns, so the
            // caller never uses a stale position.
            if ( Bvreturn <= 0 ) { //on ne peut plus savoir où se trouveraient les nouvelles données
                posins = 0;
                nbIns = 0;
            }
     int Bv_Resultf=Bvreturn; return Bv_Resultf;
		}

		//*************** Procedure pour insérer des enregistrements **********************
		//******************************************************************************

		public static int BF_INSEREENREG( string pathnomfic, int lgenreg, ref int posins, ref int nbins, string infomvt, byte carbourrage, bool CrLf ) {
			int BF_INSEREENREG = 0;
			int BF_INSEREENREGtmp = 0;

			BF_INSEREENREGtmp = 0;
			BF_INSEREENREGtmp = BF_INSEREENREGGEN( pathnomfic, lgenreg,ref  posins, ref nbins, infomvt, carbourrage, CrLf, true );
			BF_INSEREENREG = BF_INSEREENREGtmp;

			return BF_INSEREENREG;
		}
		//******************************************************************************

		public static int BF_INSEREENREGBIS( string pathnomfic, int lgenreg, ref int posins, ref int nbins, string infomvt, byte carbourrage, bool CrLf ) {
			int BF_INSEREENREGBIS = 0;
			int BF_INSEREENREGBIStmp = 0;

			BF_INSEREENREGBIStmp = 0;
			BF_INSEREENREGBIStmp = BF_INSEREENREGGEN( pathnomfic, lgenreg, ref posins, ref nbins, infomvt, carbourrage, CrLf, false );
			BF_INSEREENREGBIS = BF_INSEREENREGBIStmp;

			return BF_INSEREENREGBIS;
		}
	}
}
