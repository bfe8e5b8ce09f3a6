/*
 * Keeps a small table of form-entry slots and drives file transfers through the FpollPrincipal
 * Pollcom routines. Slots are addressed by a menu character and a field character. XG_CONVNUM
 * validates each pair, and every setter and getter routes through it. Menu 0 maps to
 * VG_GTabChampSaisie0, while menus 1 to 5 all share VG_GTabChampSaisieN. VIDAGEFICDATGO is the
 * transfer entry point: it writes marker files, expands %nC% and %nL% tokens in names from menu 0
 * slots, writes a script through VIDAGEFICEXISTEDATTEL and a parameter file through
 * GENERERPOLLCOMPAR, runs the session through LANCERPOLLCOM, and then judges the outcome from
 * which files remain. Stages pass status to each other as a message string, and the folder and
 * file names come from shared FDeclar statics.
 */
using System;
using System.Windows.Forms;

using Borland.Delphi;
using fgeneral;
using FDeclar;
using Microsoft.WindowsCE.Forms;
using FpollPrincipal;

namespace FPrin.Units
{
    public sealed partial class FPrin
    {
        /// <summary>
        /// Display controls for a Pollcom run, each null until assigned. LANCERPOLLCOM checks
        /// VG_FPolllabelEnCours for null before writing to it. The info label, the counter label
        /// and the progress bar are passed to POLLCO_LANCEMENTPROXY2 as they stand, without a null
        /// check.
        /// </summary>
        internal static global::System.Windows.Forms.Label VG_FPolllabelInfo = null;
        internal static global::System.Windows.Forms.Label VG_FPolllabelCompteur = null;
        internal static global::System.Windows.Forms.Label VG_FPolllabelEnCours = null;
        internal static global::System.Windows.Forms.ProgressBar VG_FPollprogressBarCompteur = null;

        /// <summary>
        /// Turns the menu and field characters into bytes through gc and hj, and returns true only
        /// for a pair that the table accessors can index. Every reader and writer below calls this
        /// first and does nothing, or returns its default, when it gives false.
        /// </summary>
        internal static bool XG_CONVNUM(char MenuNum, char ChampNum, ref byte MenuNumb, ref byte ChampNumb)
        {
            bool Result = false;
            int iCodeRetourConversion = 0;

            // The second conversion runs only if the first reported code 0. On a failed menu
            // character, ChampNumb therefore keeps the caller's value, but the result is still
            // false because the code is tested again below.
            MenuNumb = Borland.Delphi.Units.System.gc(Borland.Delphi.Units.System.hj(MenuNum), ref iCodeRetourConversion);
            if (iCodeRetourConversion == 0)
                ChampNumb = Borland.Delphi.Units.System.gc(Borland.Delphi.Units.System.hj(ChampNum), ref iCodeRetourConversion);

            // Accepted pairs are menu 0 with field 1 or 2, and menus 1 to 5 with fields 1 to 5.
            // Examples by converted value: 0 and 2 give true and address index 1 of the menu 0
            // table; 0 and 3 give false; 4 and 5 give true; 6 and 1 fail the MenuNumb <= 5 test.
            // ChampNumb > 0 is what keeps the later ChampNumb - 1 index from going negative.
            if (iCodeRetourConversion == 0 && MenuNumb <= 5 && ChampNumb > 0)
            {
                if (MenuNumb == 0)
                {
                    if (ChampNumb <= 2)
                        Result = true;
                }
                else
                {
                    if (ChampNumb <= 5)
                        Result = true;
                }
            }
            return Result;
        }

        /// <summary>
        /// Returns one slot to the undefined state, blanking every text field and setting sel to 0;
        /// an invalid pair is ignored. Because menus 1 to 5 share VG_GTabChampSaisieN, clearing
        /// field 2 of menu 1 also clears what menu 3 field 2 reads.
        /// </summary>
        internal static void XI_RAZ(char MenuNum, char ChampNum)
        {
            byte MenuNumb = 0, ChampNumb = 0;

            if (XG_CONVNUM(MenuNum, ChampNum, ref MenuNumb, ref ChampNumb))
            {
                if (MenuNumb == 0)
                {
                    FDeclar.Units.FDeclar.VG_GTabChampSaisie0[ChampNumb - 1].valeur = "";
                    FDeclar.Units.FDeclar.VG_GTabChampSaisie0[ChampNumb - 1].defini = false;
                    FDeclar.Units.FDeclar.VG_GTabChampSaisie0[ChampNumb - 1].sel = 0;
                    FDeclar.Units.FDeclar.VG_GTabChampSaisie0[ChampNumb - 1].selvaleur = "";
                    FDeclar.Units.FDeclar.VG_GTabChampSaisie0[ChampNumb - 1].rappel = "";
                    FDeclar.Units.FDeclar.VG_GTabChampSaisie0[ChampNumb - 1].libelle = "";
                }
                else
                {
                    FDeclar.Units.FDeclar.VG_GTabChampSaisieN[ChampNumb - 1].valeur = "";
                    FDeclar.Units.FDeclar.VG_GTabChampSaisieN[ChampNumb - 1].defini = false;
                    FDeclar.Units.FDeclar.VG_GTabChampSaisieN[ChampNumb - 1].sel = 0;
                    FDeclar.Units.FDeclar.VG_GTabChampSaisieN[ChampNumb - 1].selvaleur = "";
                    FDeclar.Units.FDeclar.VG_GTabChampSaisieN[ChampNumb - 1].rappel = "";
                    FDeclar.Units.FDeclar.VG_GTabChampSaisieN[ChampNumb - 1].libelle = "";
                }
            }
        }
        /// <summary>
        /// Clears every slot the accessors can reach: fields 1 and 2 of the menu 0 table and fields
        /// 1 to 5 of the shared table. The loops count from 1 and index with xi - 1, matching the
        /// 1-based field numbers that XG_CONVNUM accepts.
        /// </summary>
        internal static void XI_RAZTOUT()
        {
            int xi;
            for (xi=1;xi<=2;xi++)
            {
                FDeclar.Units.FDeclar.VG_GTabChampSaisie0[xi-1].valeur = "";
	            FDeclar.Units.FDeclar.VG_GTabChampSaisie0[xi-1].defini = false;
    	        FDeclar.Units.FDeclar.VG_GTabChampSaisie0[xi-1].sel = 0;
	            FDeclar.Units.FDeclar.VG_GTabChampSaisie0[xi-1].selvaleur = "";
	            FDeclar.Units.FDeclar.VG_GTabChampSaisie0[xi-1].rappel = "";
	            FDeclar.Units.FDeclar.VG_GTabChampSaisie0[xi-1].libelle = "";
            }
            for (xi=1;xi<=5;xi++)
            {
                FDeclar.Units.FDeclar.VG_GTabChampSaisieN[xi-1].valeur = "";
	            FDeclar.Units.FDeclar.VG_GTabChampSaisieN[xi-1].defini = false;
    	        FDeclar.Units.FDeclar.VG_GTabChampSaisieN[xi-1].sel = 0;
	            FDeclar.Units.FDeclar.VG_GTabChampSaisieN[xi-1].selvaleur = "";
	            FDeclar.Units.FDeclar.VG_GTabChampSaisieN[xi-1].rappel = "";
	            FDeclar.Units.FDeclar.VG_GTabChampSaisieN[xi-1].libelle = "";
            }
        }
        /// <summary>
        /// Overwrites all six fields of one slot and marks it defined; an invalid pair is ignored.
        /// The values are stored exactly as given, so a null string passed in is what the readers
        /// later return.
        /// </summary>
        internal static void XE_TOUT(char MenuNum, char ChampNum, String Valeur, int Sel, String SelValeur, String Rappel, String libelle)
        {
            byte MenuNumb = 0, ChampNumb = 0;

            if (XG_CONVNUM(MenuNum, ChampNum, ref MenuNumb, ref ChampNumb))
            {
                if (MenuNumb == 0)
                {
                    FDeclar.Units.FDeclar.VG_GTabChampSaisie0[ChampNumb - 1].valeur = Valeur;
                    FDeclar.Units.FDeclar.VG_GTabChampSaisie0[ChampNumb - 1].defini = true;
                    FDeclar.Units.FDeclar.VG_GTabChampSaisie0[ChampNumb - 1].sel = Sel;
                    FDeclar.Units.FDeclar.VG_GTabChampSaisie0[ChampNumb - 1].selvaleur = SelValeur;
                    FDeclar.Units.FDeclar.VG_GTabChampSaisie0[ChampNumb - 1].rappel = Rappel;
                    FDeclar.Units.FDeclar.VG_GTabChampSaisie0[ChampNumb - 1].libelle = libelle;
                }
                else
                {
                    FDeclar.Units.FDeclar.VG_GTabChampSaisieN[ChampNumb - 1].valeur = Valeur;
                    FDeclar.Units.FDeclar.VG_GTabChampSaisieN[ChampNumb - 1].defini = true;
                    FDeclar.Units.FDeclar.VG_GTabChampSaisieN[ChampNumb - 1].sel = Sel;
                    FDeclar.Units.FDeclar.VG_GTabChampSaisieN[ChampNumb - 1].selvaleur = SelValeur;
                    FDeclar.Units.FDeclar.VG_GTabChampSaisieN[ChampNumb - 1].rappel = Rappel;
                    FDeclar.Units.FDeclar.VG_GTabChampSaisieN[ChampNumb - 1].libelle = libelle;
                }
            }
        }
        /// <summary>
        /// Sets valeur, sel and libelle and makes sure the slot is defined, but does not overwrite
        /// selvaleur or rappel of a slot that is already defined.
        /// </summary>
        internal static void XE_VALEUR_ET_SEL(char MenuNum, char ChampNum, String valeur, int sel, String libelle)
        {
            byte MenuNumb = 0, ChampNumb = 0;

            if (XG_CONVNUM(MenuNum, ChampNum, ref MenuNumb, ref ChampNumb))
            {
                if (MenuNumb == 0)
                {
                    FDeclar.Units.FDeclar.VG_GTabChampSaisie0[ChampNumb - 1].valeur = valeur;
                    FDeclar.Units.FDeclar.VG_GTabChampSaisie0[ChampNumb - 1].sel = sel;
                    FDeclar.Units.FDeclar.VG_GTabChampSaisie0[ChampNumb - 1].libelle = libelle;
                    // selvaleur and rappel are blanked only when this call defines the slot. A
                    // slot already set by XE_TOUT keeps its earlier selvaleur and rappel, so
                    // XL_SELVALEUR and XL_RAPPEL still return them afterwards.
                    if (!FDeclar.Units.FDeclar.VG_GTabChampSaisie0[ChampNumb - 1].defini)
                    {
                        FDeclar.Units.FDeclar.VG_GTabChampSaisie0[ChampNumb - 1].defini = true;
                        FDeclar.Units.FDeclar.VG_GTabChampSaisie0[ChampNumb - 1].selvaleur = "";
                        FDeclar.Units.FDeclar.VG_GTabChampSaisie0[ChampNumb - 1].rappel = "";
                    }
                }
                else
                {
                    FDeclar.Units.FDeclar.VG_GTabChampSaisieN[ChampNumb - 1].valeur = valeur;
                    FDeclar.Units.FDeclar.VG_GTabChampSaisieN[ChampNumb - 1].sel = sel;
                    FDeclar.Units.FDeclar.VG_GTabChampSaisieN[ChampNumb - 1].libelle = libelle;
                    if (!FDeclar.Units.FDeclar.VG_GTabChampSaisieN[ChampNumb - 1].defini)
                    {
                        FDeclar.Units.FDeclar.VG_GTabChampSaisieN[ChampNumb - 1].defini = true;
                        FDeclar.Units.FDeclar.VG_GTabChampSaisieN[ChampNumb - 1].selvaleur = "";
                        FDeclar.Units.FDeclar.VG_GTabChampSaisieN[ChampNumb - 1].rappel = "";
                    }
                }
            }
        }

        /// <summary>
        /// Returns valeur of a defined slot. An invalid pair or an undefined slot gives "", which
        /// cannot be told apart from a defined empty value; XL_VALEURSIDEFINI returns a different
        /// default for these cases.
        /// </summary>
        internal static String XL_VALEUR(char MenuNum, char ChampNum)
        {
            bool ok = true;
            String Result = "";
            byte MenuNumb = 0, ChampNumb = 0;

            if (XG_CONVNUM(MenuNum, ChampNum, ref MenuNumb, ref ChampNumb))
            {
                if (MenuNumb == 0)
                {
                    // ok is always true, so this is a plain test of the defini flag; the other
                    // readers use the same form.
                    if (FDeclar.Units.FDeclar.VG_GTabChampSaisie0[ChampNumb - 1].defini == ok)
                        Result = FDeclar.Units.FDeclar.VG_GTabChampSaisie0[ChampNumb - 1].valeur;
                }
                else
                {
                    if (FDeclar.Units.FDeclar.VG_GTabChampSaisieN[ChampNumb - 1].defini == ok)
                        Result = FDeclar.Units.FDeclar.VG_GTabChampSaisieN[ChampNumb - 1].valeur;
                }
            }
            return Result;
        }
        /// <summary>
        /// Same pattern as XL_VALEUR for the libelle text. TRANSFORMENOMFICVARIABLE uses it for the
        /// L tokens.
        /// </summary>
        internal static String XL_LIBELLE(char MenuNum, char ChampNum)
        {
            bool ok = true;
            String Result = "";
            byte MenuNumb = 0, ChampNumb = 0;

            if (XG_CONVNUM(MenuNum, ChampNum, ref MenuNumb, ref ChampNumb))
            {
                if (MenuNumb == 0)
                {
                    if (FDeclar.Units.FDeclar.VG_GTabChampSaisie0[ChampNumb - 1].defini == ok)
                        Result = FDeclar.Units.FDeclar.VG_GTabChampSaisie0[ChampNumb - 1].libelle;
                }
                else
                {
                    if (FDeclar.Units.FDeclar.VG_GTabChampSaisieN[ChampNumb - 1].defini == ok)
                        Result = FDeclar.Units.FDeclar.VG_GTabChampSaisieN[ChampNumb - 1].libelle;
                }
            }
            return Result;
        }
        /// <summary>
        /// Like XL_VALEUR, but the default is a one-character string holding '\0' instead of "". A
        /// caller can thus separate an invalid or undefined slot from a defined slot whose valeur
        /// is empty.
        /// </summary>
        internal static String XL_VALEURSIDEFINI(char MenuNum, char ChampNum)
        {
            bool ok = true;
            String Result = "\0";
            byte MenuNumb = 0, ChampNumb = 0;

            if (XG_CONVNUM(MenuNum, ChampNum, ref MenuNumb, ref ChampNumb))
            {
                if (MenuNumb == 0)
                {
                    if (FDeclar.Units.FDeclar.VG_GTabChampSaisie0[ChampNumb - 1].defini == ok)
                        Result = FDeclar.Units.FDeclar.VG_GTabChampSaisie0[ChampNumb - 1].valeur;
                }
                else
                {
                    if (FDeclar.Units.FDeclar.VG_GTabChampSaisieN[ChampNumb - 1].defini == ok)
                        Result = FDeclar.Units.FDeclar.VG_GTabChampSaisieN[ChampNumb - 1].valeur;
                }
            }
            return Result;
        }
        /// <summary>
        /// Returns selvaleur of a defined slot, else "". TRANSFORMENOMFICVARIABLE falls back to it
        /// when the ha test on a menu 0 valeur returns 0.
        /// </summary>
        internal static String XL_SELVALEUR(char MenuNum, char ChampNum)
        {
            bool ok = true;
            String Result = "";
            byte MenuNumb = 0, ChampNumb = 0;

            if (XG_CONVNUM(MenuNum, ChampNum, ref MenuNumb, ref ChampNumb))
            {
                if (MenuNumb == 0)
                {
                    if (FDeclar.Units.FDeclar.VG_GTabChampSaisie0[ChampNumb - 1].defini == ok)
                        Result = FDeclar.Units.FDeclar.VG_GTabChampSaisie0[ChampNumb - 1].selvaleur;;
                }
                else
                {
                    if (FDeclar.Units.FDeclar.VG_GTabChampSaisieN[ChampNumb - 1].defini == ok)
                        Result = FDeclar.Units.FDeclar.VG_GTabChampSaisieN[ChampNumb - 1].selvaleur;
                }
            }
            return Result;
        }
        /// <summary>
        /// Reports the defini flag itself and gives false for an invalid pair, so it needs no extra
        /// guard.
        /// </summary>
        internal static bool XL_DEFINI(char MenuNum, char ChampNum)
        {
            bool Result=false;
            byte MenuNumb = 0, ChampNumb = 0;

            if (XG_CONVNUM(MenuNum, ChampNum, ref MenuNumb, ref ChampNumb))
            {
                if (MenuNumb == 0)
                {
                    Result = FDeclar.Units.FDeclar.VG_GTabChampSaisie0[ChampNumb - 1].defini;
                }
                else
                {
                    Result = FDeclar.Units.FDeclar.VG_GTabChampSaisieN[ChampNumb - 1].defini;
                }
            }
            return Result;
        }
        /// <summary>
        /// Returns sel of a defined slot and 0 otherwise, so 0 is also what an undefined or invalid
        /// slot reports.
        /// </summary>
        internal static int XL_SEL(char MenuNum, char ChampNum)
        {
            bool ok = true;
            int Result = 0;
            byte MenuNumb = 0, ChampNumb = 0;

            if (XG_CONVNUM(MenuNum, ChampNum, ref MenuNumb, ref ChampNumb))
            {
                if (MenuNumb == 0)
                {
                    if (FDeclar.Units.FDeclar.VG_GTabChampSaisie0[ChampNumb - 1].defini == ok)
                        Result = FDeclar.Units.FDeclar.VG_GTabChampSaisie0[ChampNumb - 1].sel;
                }
                else
                {
                    if (FDeclar.Units.FDeclar.VG_GTabChampSaisieN[ChampNumb - 1].defini == ok)
                        Result = FDeclar.Units.FDeclar.VG_GTabChampSaisieN[ChampNumb - 1].sel;
                }
            }
            return Result;
        }
        /// <summary>
        /// Returns rappel of a defined slot, else "". Note that XE_VALEUR_ET_SEL blanks rappel only
        /// when it first defines the slot.
        /// </summary>
        internal static String XL_RAPPEL(char MenuNum, char ChampNum)
        {
            bool ok = true;
            String Result = "";
            byte MenuNumb = 0, ChampNumb = 0;

            if (XG_CONVNUM(MenuNum, ChampNum, ref MenuNumb, ref ChampNumb))
            {
                if (MenuNumb == 0)
                {
                    if (FDeclar.Units.FDeclar.VG_GTabChampSaisie0[ChampNumb - 1].defini == ok)
                        Result = FDeclar.Units.FDeclar.VG_GTabChampSaisie0[ChampNumb - 1].rappel;
                }
                else
                {
                    if (FDeclar.Units.FDeclar.VG_GTabChampSaisieN[ChampNumb - 1].defini == ok)
                        Result = FDeclar.Units.FDeclar.VG_GTabChampSaisieN[ChampNumb - 1].rappel;
                }
            }
            return Result;
        }

        /// <summary>
        /// Rebuilds NomFic with four-character tokens replaced by slot text: %1C% or %2C% become
        /// the valeur (or selvaleur) of menu 0 field 1 or 2, and %1L% or %2L% become its libelle.
        /// With ForceVide set, the tokens are dropped instead. Every other character is copied
        /// through hj.
        /// </summary>
        internal static String TRANSFORMENOMFICVARIABLE(bool ForceVide, String NomFic)
        {
            String Result="", Valeur = "";
            char carEncours, carSuiv = '\0';
            int Longueur = 0, i, j;

            // A null or empty name skips the loop and is returned as it came, null included.
            Longueur = NomFic?.Length ?? 0;
            if (Longueur > 0)
            {
                String NomFicLoc = NomFic;
                NomFic = "";
                j = 0;
                {
                    int forlimit = (int) Longueur;
                    i = 1;
                    // i walks the 1-based positions of the copy NomFicLoc, while NomFic is rebuilt
                    // from nothing.
                    while (i <= forlimit)
                    {
                        // j marks the position just past a consumed token. Positions with i < j
                        // are skipped, and reaching j resets it to 0. Example on "A%1C%B": 'A' is
                        // copied at i = 1, the token at i = 2 sets j = 6, positions 3 to 5 are
                        // skipped, and 'B' is copied at i = 6.
                        if (j <= i)
                        {
                            j = 0;
                            carEncours = NomFicLoc[i - 1];
                            if (carEncours == '%')
                            {
                                // A token needs a second '%' exactly three places on, inside the
                                // string. A '%' without one keeps j at 0 and is copied as an
                                // ordinary character by the j == 0 test below.
                                if (((i + 3) <= Longueur) && (NomFicLoc[i+3-1] == '%'))
                                {
                                    carSuiv = NomFicLoc[i + 1 - 1];
                                    // The letter is upper-cased, so %1c% and %1C% are treated
                                    // alike. Only the digits 1 and 2 are accepted, matching the
                                    // two fields of the menu 0 table.
                                    carEncours = Borland.Delphi.Units.System.UpCase(NomFicLoc[i + 2 - 1]);
                                    if ((carSuiv == '1') || (carSuiv == '2'))
                                    {
                                        if ((carEncours == 'C') || (carEncours == 'L'))
                                        {
                                            j = i + 4;
                                            // With ForceVide the token is still consumed through j
                                            // but nothing is appended, so every recognised token
                                            // is removed from the name.
                                            if (!ForceVide)
                                            {
                                                switch (carEncours)
                                                {
                                                    // C takes the slot valeur and falls back to
                                                    // selvaleur when the ha test on Valeur returns 0; L
                                                    // takes the libelle. Both read menu 0, with the
                                                    // token digit used as the field character, and the
                                                    // chosen text passes through SUPESPACE before it is
                                                    // appended.
                                                    case 'C': { Valeur = XL_VALEUR('0', carSuiv); if (Borland.Delphi.Units.System.ha(Valeur, "") == 0) Valeur = XL_SELVALEUR('0', carSuiv); } break;
                                                    case 'L': { Valeur = XL_LIBELLE('0', carSuiv); } break;
                                                }
                                                NomFic = NomFic + fgeneral.Units.fgeneral.SUPESPACE(Valeur, 0);
                                            }
                                        }
                                    }
                                }
                                if (j == 0)
                                    NomFic = NomFic + Borland.Delphi.Units.System.hj( carEncours );
                            }
                            else
                            {
                                NomFic = NomFic + Borland.Delphi.Units.System.hj( carEncours );
                            }
                        }
                        ++i;
                    }
                }
            }
            Result = NomFic;
            return Result;
        }

        /// <summary>
        /// Passes etat to POLLCO_STOPDEMANDE and returns its answer unchanged.
        /// </summary>
        internal static bool ARRETPOLLCOM(Byte etat)
        {
            bool Result = FpollPrincipal.Units.FpollPrincipal.POLLCO_STOPDEMANDE(etat);
            return Result;
        }

        /// <summary>
        /// Returns a local folder in the form a Pollcom script line accepts ("C:\..." or "\\...").
        /// Off Windows the host folder "/tmp/x" becomes "\\tmp\x", which MONO_IOMAP maps back.
        /// </summary>
        internal static String REPLOCALSCRIPT(String Rep)
        {
            // Only a leading '/' triggers the rewrite, and then every '/' in the string becomes
            // '\'. A null Rep throws on StartsWith.
            return Rep.StartsWith("/") ? "\\" + Rep.Replace('/', '\\') : Rep;
        }

        /// <summary>
        /// Writes the Pollcom parameter file into VG_GRepProg. It returns "" on success or an error
        /// message, following the message convention the transfer stages share. LANCERPOLLCOM reads
        /// this file back, so it has to be written before a session starts.
        /// </summary>
        internal static String GENERERPOLLCOMPAR()
        {
            String Result;
            String NomFicPar = FDeclar.Units.FDeclar.VG_GRepProg + "\\" + FDeclar.Units.FDeclar.VG_GNomFicPar;
            String MessErr = "";
            // The two calls differ only in their sixth and seventh arguments: the PDA branch
            // passes 1 with no address, and the other passes 2 with the loopback address
            // 127.0.0.1.
            if (fgeneral.Units.fgeneral.TPPDA())
            {
                if (FpollPrincipal.Units.FpollPrincipal.POLLCO_FICPARAM(false, NomFicPar, 1, 251, "Anonyme", 1, "", 12345) != 0)
                {
                    // On a nonzero return, the error beep sounds and the half-written file is
                    // deleted, so no partial parameter file from this call is kept.
                    fgeneral.Units.fgeneral.BEEPERR();
                    MessErr = "Erreur en création du fichier Param :" + FDeclar.Units.FDeclar.VG_GNomFicPar;
                    fgeneral.Units.fgeneral.EFFACEFIC(NomFicPar);
                }
            }
            else
            {
                if (FpollPrincipal.Units.FpollPrincipal.POLLCO_FICPARAM(false, NomFicPar, 1, 251, "Anonyme", 2, "127.0.0.1", 12345) != 0)
                {
                    fgeneral.Units.fgeneral.BEEPERR();
                    MessErr = "Erreur en création du fichier Param :" + FDeclar.Units.FDeclar.VG_GNomFicPar;
                    fgeneral.Units.fgeneral.EFFACEFIC(NomFicPar);
                }
            }
            Result = MessErr;
            return Result;
        }

        /// <summary>
        /// Runs one Pollcom session and returns the byte code from POLLCO_LANCEMENTPROXY2.
        /// VIDAGEFICDATGO reads 255 as a manual stop and 12 as an unreachable destination. The
        /// script file in VG_GRepDat and the parameter file in VG_GRepProg must already exist.
        /// </summary>
        internal static byte LANCERPOLLCOM(Byte Mode, Byte NumligFicTeldebut, Byte NumligFicTelfin, String TitreAff, bool PremFic, bool DernFic)
        {
            bool ok = true;
            Byte Result;
            String NomFicTel, RepFicTel, NomFicPar;

            {
                {
                    NomFicTel = FDeclar.Units.FDeclar.VG_GRepDat + "\\" + FDeclar.Units.FDeclar.VG_GNomFicTel;
                    RepFicTel = FDeclar.Units.FDeclar.VG_GRepProg;
                    NomFicPar = FDeclar.Units.FDeclar.VG_GRepProg + "\\" + FDeclar.Units.FDeclar.VG_GNomFicPar;
                    fgeneral.Units.fgeneral.BACKLIGHT(ok);
                    if (VG_FPolllabelEnCours != null)
                    {
                        // Update forces the label to repaint now, rather than waiting for the
                        // message loop.
                        VG_FPolllabelEnCours.Text = TitreAff;
                        VG_FPolllabelEnCours.Update();
                    }
                    // The beep code depends on whether this is the first file, the last file, both
                    // or neither, which gives four different codes.
                    if (PremFic == ok)
                    {
                        if (DernFic == ok)
                            FpollPrincipal.Units.FpollPrincipal.POLLCO_BEEP(15);
                        else
                            FpollPrincipal.Units.FpollPrincipal.POLLCO_BEEP(11);
                    }
                    else
                    {
                        if (DernFic == ok)
                            FpollPrincipal.Units.FpollPrincipal.POLLCO_BEEP(12);
                        else
                            FpollPrincipal.Units.FpollPrincipal.POLLCO_BEEP(8);

                    }
                    byte etatRemplirOptions = 0, FicCritMode = 0, TailleMini = 0;
                    byte FicMode = 0;
                    String FicParType = "", FicAdrCom = "";
                    int FicCom = 0, FicTet = 0;
                    String FicNomCrypt = "", FicVersCode = "", FicNomTelPar = "";
                    Byte NumDecron = 0;
        
                    // The settings are read back from the parameter file into locals. They are
                    // then passed straight to POLLCO_LANCEMENTPROXY2, together with the progress
                    // controls, the script folder and path, and the two NumligFicTel bounds.
                    FpollPrincipal.Units.FpollPrincipal.POLLCO_LITFICPARAMPROXY(NomFicPar, ref etatRemplirOptions, ref FicCritMode, ref FicParType, ref FicMode, ref FicAdrCom, ref FicCom, ref TailleMini, ref FicNomCrypt, ref FicTet, ref FicVersCode, ref FicNomTelPar, ref NumDecron);
                    Result = FpollPrincipal.Units.FpollPrincipal.POLLCO_LANCEMENTPROXY2(VG_FPolllabelInfo, VG_FPolllabelCompteur, VG_FPollprogressBarCompteur, null, FicAdrCom, FicCom, FicParType, RepFicTel, NomFicTel, NumligFicTeldebut, NumligFicTelfin, etatRemplirOptions, FicCritMode, TailleMini, FicNomCrypt, FicTet, FicVersCode, FicNomTelPar, NumDecron);
                    // DoEvents lets pending UI messages run before the cleanup below.
                    Application.DoEvents();
                    // Pollcom.ret in the executable's folder is deleted after every session,
                    // whatever code was returned. The backlight is then set on and the title label
                    // is cleared.
                    fgeneral.Units.fgeneral.EFFACEFIC(fgeneral.Units.fgeneral.REPEXE() + "\\" + "Pollcom.ret");
                    fgeneral.Units.fgeneral.BACKLIGHT(true);
                    if (VG_FPolllabelEnCours != null)
                    {
                        VG_FPolllabelEnCours.Text = "";
                        VG_FPolllabelEnCours.Update();
                    }
                }
            }
            return Result;
        }
        /// <summary>
        /// Writes the Pollcom script file for a transfer and returns "" or an error message. Which
        /// lines are written depends on TestPresence, Ajout and whether an executable is named.
        /// Tokens in the names are not expanded here; VIDAGEFICDATGO expands them before calling.
        /// </summary>
        internal static String VIDAGEFICEXISTEDATTEL(String NomRepDistant, String NomFicDistant, bool TestPresence, bool Ajout, String NomExec, String RepExec, String ParametresExec, String RepExecTravail)
        {
            bool ok = true;
            bool EcritureFic;
            String Result, NomFicTel;
            String RepFicDat, MessErr = "";

            // In the branch without an executable, a leftover exec marker file is removed.
            // VIDAGEFICDATGO reads a non-empty exec marker as a failed execution.
            if (Borland.Delphi.Units.System.ha(NomExec, "") == 0)
            {
                fgeneral.Units.fgeneral.EFFACEFIC(FDeclar.Units.FDeclar.VG_GRepDat + "\\" + FDeclar.Units.FDeclar.VG_GNomFicExc);
            }
            {
                // Both remote names are required. The first check that fails sets its message, and
                // no script file is touched.
                if (Borland.Delphi.Units.System.ha(NomFicDistant, "") == 0)
                {
                    MessErr = "Le Nom du fichier à transmettre ne peut être vide";
                }
                else
                {
                    if (Borland.Delphi.Units.System.ha(NomRepDistant, "") == 0)
                    {
                        MessErr = "Le Nom du répertoire distant ne peut être vide";
                    }
                    else
                    {

                        // Local paths written into the script use a 'D:' prefix on the PDA and
                        // REPLOCALSCRIPT's form elsewhere. NomFicTel itself is written through the
                        // plain VG_GRepDat path.
                        if (fgeneral.Units.fgeneral.TPPDA() == ok)
                            RepFicDat = "D:" + FDeclar.Units.FDeclar.VG_GRepDat;
                        else
                            RepFicDat = REPLOCALSCRIPT(FDeclar.Units.FDeclar.VG_GRepDat);
                        NomFicTel = FDeclar.Units.FDeclar.VG_GRepDat + "\\" + FDeclar.Units.FDeclar.VG_GNomFicTel;
                        // Any earlier script file is deleted before the lines below are written.
                        fgeneral.Units.fgeneral.EFFACEFIC(NomFicTel);
                        // EcritureFic chains the writes: each line is written only if every
                        // earlier write succeeded. The first failure stops further lines and
                        // yields the error message at the end.
                        EcritureFic = true;
                        // TestPresence changes only the third field of the first line, from 3 to
                        // 0.
                        if (TestPresence)
                        {
                            if (EcritureFic)
                                EcritureFic = fgeneral.Units.fgeneral.ECRITLIGFIC(NomFicTel, "P,1,0,2,0,D,5," + NomFicDistant + "," + NomRepDistant);
                        }
                        else
                        {
                            if (EcritureFic)
                                EcritureFic = fgeneral.Units.fgeneral.ECRITLIGFIC(NomFicTel, "P,1,3,2,0,D,5," + NomFicDistant + "," + NomRepDistant);
                        }
                        if (EcritureFic)
                            EcritureFic = fgeneral.Units.fgeneral.ECRITLIGFIC(NomFicTel, "P,2,3,0,2,L,6," + FDeclar.Units.FDeclar.VG_GNomFicLeu + "," + RepFicDat);
                        if (Borland.Delphi.Units.System.ha(NomExec, "") == 0)
                        {
                            // Ajout selects the flag after E on the third line: 1 when true, 0
                            // when false. The rest of the line is identical in both cases.
                            if (Ajout == ok)
                            {
                                if (EcritureFic)
                                    EcritureFic = fgeneral.Units.fgeneral.ECRITLIGFIC(NomFicTel, "P,3,4,5,0,E,1," + FDeclar.Units.FDeclar.VG_GNomFicDat + "," + RepFicDat + "," + NomFicDistant + "," + NomRepDistant);
                            }
                            else
                            {
                                if (EcritureFic)
                                    EcritureFic = fgeneral.Units.fgeneral.ECRITLIGFIC(NomFicTel, "P,3,4,5,0,E,0," + FDeclar.Units.FDeclar.VG_GNomFicDat + "," + RepFicDat + "," + NomFicDistant + "," + NomRepDistant);
                            }
                            if (EcritureFic)
                                EcritureFic = fgeneral.Units.fgeneral.ECRITLIGFIC(NomFicTel, "P,4,5,0,4,L,6," + FDeclar.Units.FDeclar.VG_GNomFicDat + "," + RepFicDat);
                            if (EcritureFic)
                                EcritureFic = fgeneral.Units.fgeneral.ECRITLIGFIC(NomFicTel, "P,5,0,0,0,R,0,POLLINFO.DHA," + NomRepDistant + ",Pollinfo.Dha," + RepFicDat);
                        }
                        else
                        {
                            if (Ajout == ok)
                            {
                                if (EcritureFic)
                                    EcritureFic = fgeneral.Units.fgeneral.ECRITLIGFIC(NomFicTel, "P,3,4,20,0,E,1," + FDeclar.Units.FDeclar.VG_GNomFicDat + "," + RepFicDat + "," + NomFicDistant + "," + NomRepDistant);
                            }
                            else
                            {
                                if (EcritureFic)
                                    EcritureFic = fgeneral.Units.fgeneral.ECRITLIGFIC(NomFicTel, "P,3,4,20,0,E,0," + FDeclar.Units.FDeclar.VG_GNomFicDat + "," + RepFicDat + "," + NomFicDistant + "," + NomRepDistant);
                            }
                            if (EcritureFic)
                                EcritureFic = fgeneral.Units.fgeneral.ECRITLIGFIC(NomFicTel, "P,4,5,10,4,D,4," + NomExec + "," + RepExec + "," + RepExecTravail + "," + ParametresExec);
                            if (EcritureFic)
                                EcritureFic = fgeneral.Units.fgeneral.ECRITLIGFIC(NomFicTel, "P,5,6,6,5,L,6," + FDeclar.Units.FDeclar.VG_GNomFicExc + "," + RepFicDat);
                            if (EcritureFic)
                                EcritureFic = fgeneral.Units.fgeneral.ECRITLIGFIC(NomFicTel, "P,6,7,0,6,L,6," + FDeclar.Units.FDeclar.VG_GNomFicDat + "," + RepFicDat);
                            if (EcritureFic)
                                EcritureFic = fgeneral.Units.fgeneral.ECRITLIGFIC(NomFicTel, "P,7,0,0,0,R,0,POLLINFO.DHA," + NomRepDistant + ",Pollinfo.Dha," + RepFicDat);
                            if (Ajout == ok)
                            {
                                if (EcritureFic)
                                    EcritureFic = fgeneral.Units.fgeneral.ECRITLIGFIC(NomFicTel, "P,10,11,12,10,L,5," + FDeclar.Units.FDeclar.VG_GNomFicLeu + "," + RepFicDat);
                                if (EcritureFic)
                                    EcritureFic = fgeneral.Units.fgeneral.ECRITLIGFIC(NomFicTel, "P,11,0,0,11,L,6," + FDeclar.Units.FDeclar.VG_GNomFicDat + "," + RepFicDat);
                                if (EcritureFic)
                                    EcritureFic = fgeneral.Units.fgeneral.ECRITLIGFIC(NomFicTel, "P,12,0,11,12,D,6," + NomFicDistant + "," + NomRepDistant);
                            }
                            else
                            {
                                if (EcritureFic)
                                    EcritureFic = fgeneral.Units.fgeneral.ECRITLIGFIC(NomFicTel, "P,10,0,11,10,D,6," + NomFicDistant + "," + NomRepDistant);
                                if (EcritureFic)
                                    EcritureFic = fgeneral.Units.fgeneral.ECRITLIGFIC(NomFicTel, "P,11,0,0,11,L,6," + FDeclar.Units.FDeclar.VG_GNomFicDat + "," + RepFicDat);
                            }
                            if (EcritureFic)
                                EcritureFic = fgeneral.Units.fgeneral.ECRITLIGFIC(NomFicTel, "P,20,0,0,20,L,6," + FDeclar.Units.FDeclar.VG_GNomFicExc + "," + RepFicDat);
                        }
                        // A false EcritureFic here means at least one line was not written.
                        if (!(EcritureFic))
                            MessErr = "Erreur en création du fichier Tel : " + FDeclar.Units.FDeclar.VG_GNomFicTel;
                    }
                }
            }
            Result = MessErr;
	      return Result;
        }
        /// <summary>
        /// Returns lig with every '&lt;' and '&gt;' removed, so "&lt;prog.exe&gt;" becomes
        /// "prog.exe". When ha(lig, "") returns 0, lig is returned without scanning. VIDAGEFICDATGO
        /// applies it to NomExec in its failure message.
        /// </summary>
        internal static String RETIREDIVERS(String lig)
        {
            String Result;
            int Longueur, i;
            if (Borland.Delphi.Units.System.ha(lig, "") != 0)
            {
                String ligx = "";
                {
                    int forlimit = Longueur = lig?.Length ?? 0;
                    i = 1;
                    while (i <= forlimit)
                    {
                        if ((lig[i - 1] != '<') && (lig[i - 1] != '>'))
                        {
                            ligx = ligx + Borland.Delphi.Units.System.hj(lig[i - 1]);
                        }
                        ++i;
                    }
                }
                lig = ligx;
            }
            Result = lig;
            return Result;
        }
        /// <summary>
        /// Sends the data file through Pollcom and returns a message, with fok telling whether the
        /// data file is judged transmitted. The stages run in order: check the data file, write the
        /// presence marker, write the exec marker when an executable is named, expand tokens, write
        /// the script, write the parameter file, and run the session. Each stage runs only while
        /// the ha test on MessInfo returns 0, so the first stage to set a message skips the rest.
        /// </summary>
        internal static String VIDAGEFICDATGO(String NomRepDistant, String NomFicDistant, ref bool fok, int FicModeVidage, String FicPresenceMsg, String NomExec, String RepExec, String ParametresExec, String RepExecTravail, bool PremFic, bool DernFic)
        {
            bool ok = true;
            bool FicTestPresence, FicAjout;
            String Result, MessInfo = "";

            // Modes outside 1 to 3 fall back to 1. Mode 1 means no presence test with append, mode
            // 2 a presence test without append, and mode 3 neither.
            if ((FicModeVidage <= 0) || (FicModeVidage > 3))
                FicModeVidage = 1;
            switch (FicModeVidage)
            {
                case 1: { FicTestPresence = false; FicAjout = true; } break;
                case 2: { FicTestPresence = true; FicAjout = false; } break;
                default: { FicTestPresence = false; FicAjout = false; } break;
            }
            if (Borland.Delphi.Units.System.ha(FicPresenceMsg, "") == 0)
                FicPresenceMsg = "Le fichier n'a pas été téléchargé" + "\n" + "car des données précédentes existent et n'ont pas encore été traitées";
            // fok starts false. It becomes true only where the data file's TAILLEFIC is 0 or less
            // after the run.
            fok = false;
            // A data file whose TAILLEFIC is 0 or less ends the call with 'Aucun Fichier présent',
            // before any marker is written.
            if (fgeneral.Units.fgeneral.TAILLEFIC(FDeclar.Units.FDeclar.VG_GRepDat + "\\" + FDeclar.Units.FDeclar.VG_GNomFicDat) <= 0)
            {
                MessInfo = "Aucun Fichier présent";
            }
            if (Borland.Delphi.Units.System.ha(MessInfo, "") == 0)
            {
                // The presence marker sits beside the data file. In mode 2, whether it still has
                // content after the run is what separates the presence refusal from the other
                // failures.
                if (!(fgeneral.Units.fgeneral.ECRITLIGFIC(FDeclar.Units.FDeclar.VG_GRepDat + "\\" + FDeclar.Units.FDeclar.VG_GNomFicLeu, "Leurre présence")))
                    MessInfo = "Création impossible du Fichier Leurre de présence";
            }
            if (Borland.Delphi.Units.System.ha(MessInfo, "") == 0)
            {
                // The exec marker is written only when an executable is named. A non-empty exec
                // marker after the run is read as a failed execution.
                if (Borland.Delphi.Units.System.ha(NomExec, "") != 0)
                {
                    if (!(fgeneral.Units.fgeneral.ECRITLIGFIC(FDeclar.Units.FDeclar.VG_GRepDat + "\\" + FDeclar.Units.FDeclar.VG_GNomFicExc, "Leurre execution")))
                        MessInfo = "Création impossible du Fichier Leurre d'exécution";
                }
            }
            if (Borland.Delphi.Units.System.ha(MessInfo, "") == 0)
            {
                // Tokens are expanded with ForceVide false, so %1C%-style tokens in all six names
                // take menu 0 slot values before the script is built.
                NomFicDistant = TRANSFORMENOMFICVARIABLE(false, NomFicDistant);
                NomRepDistant = TRANSFORMENOMFICVARIABLE(false, NomRepDistant);
                NomExec = TRANSFORMENOMFICVARIABLE(false, NomExec);
                RepExec = TRANSFORMENOMFICVARIABLE(false, RepExec);
                ParametresExec = TRANSFORMENOMFICVARIABLE(false, ParametresExec);
                RepExecTravail = TRANSFORMENOMFICVARIABLE(false, RepExecTravail);
                MessInfo = VIDAGEFICEXISTEDATTEL(NomRepDistant, NomFicDistant, FicTestPresence, FicAjout, NomExec, RepExec, ParametresExec, RepExecTravail);
            }
            if (Borland.Delphi.Units.System.ha(MessInfo, "") == 0)
            {
                MessInfo = GENERERPOLLCOMPAR();
            }
            if (Borland.Delphi.Units.System.ha(MessInfo, "") == 0)
            {
                // Mode 0 and the bounds 1 and 0 are fixed values here; PremFic and DernFic only
                // choose the start beep.
                byte CodeRetour = LANCERPOLLCOM(0, 1, 0, "Transfert en Cours...", PremFic, DernFic);
                if (CodeRetour == 255)
                    MessInfo = "Arrêt manuel" + "\n" + "Le transfert a été arrêté";
                else
                {
                    // The outcome is read from the files left behind. A non-empty exec marker
                    // means the execution failed, and the data file's size then decides between
                    // the cancelled message and a transmitted file with fok set.
                    if (fgeneral.Units.fgeneral.TAILLEFIC(FDeclar.Units.FDeclar.VG_GRepDat + "\\" + FDeclar.Units.FDeclar.VG_GNomFicExc) > 0)
                    {
                        MessInfo = "L'exécution de " + RETIREDIVERS(NomExec) + " dans le répertoire " + RepExec + " ne s'est pas bien déroulée";
                        if (fgeneral.Units.fgeneral.TAILLEFIC(FDeclar.Units.FDeclar.VG_GRepDat + "\\" + FDeclar.Units.FDeclar.VG_GNomFicDat) > 0)
                        {
                            MessInfo = MessInfo + "\n\n" + "Le transfert a été annulé";
                        }
                        else
                        {
                            MessInfo = MessInfo + "\n\n" + "MAIS Le fichier a bien été transmis !!!";
                            fok = true;
                        }
                    }
                    else
                    {
                        // With no exec failure, a data file that still has content means the file
                        // was not sent. In mode 2, a presence marker that still has content gives
                        // FicPresenceMsg. Otherwise code 12 gets its own message, and any other
                        // code is appended to the text as a number.
                        if (fgeneral.Units.fgeneral.TAILLEFIC(FDeclar.Units.FDeclar.VG_GRepDat + "\\" + FDeclar.Units.FDeclar.VG_GNomFicDat) > 0)
                        {
                            if (FicTestPresence == ok)
                            {
                                if (fgeneral.Units.fgeneral.TAILLEFIC(FDeclar.Units.FDeclar.VG_GRepDat + "\\" + FDeclar.Units.FDeclar.VG_GNomFicLeu) > 0)
                                    MessInfo = FicPresenceMsg;
                                else
                                {
                                    if (CodeRetour == 12)
                                        MessInfo = "Le fichier n'a pas été téléchargé" + "\n" + "La Destination n'est pas accessible";
                                    else
                                        MessInfo = "Le fichier n'a pas été téléchargé" + "\n" + "La Communication a retourné le message : " + CodeRetour;
                                }
                            }
                            else
                            {
                                if (CodeRetour == 12)
                                    MessInfo = "Le fichier n'a pas été téléchargé" + "\n" + "La Destination n'est pas accessible";
                                else
                                    MessInfo = "Le fichier n'a pas été téléchargé" + "\n" + "La Communication a retourné le message : " + CodeRetour;
                            }
                        }
                        else
                            fok = true;
                    }
                }
            }
            // Cleanup runs on every path, early failures included, and deletes the script and both
            // marker files. The data file and the parameter file are left in place.
            fgeneral.Units.fgeneral.EFFACEFIC(FDeclar.Units.FDeclar.VG_GRepDat + "\\" + FDeclar.Units.FDeclar.VG_GNomFicTel);
            fgeneral.Units.fgeneral.EFFACEFIC(FDeclar.Units.FDeclar.VG_GRepDat + "\\" + FDeclar.Units.FDeclar.VG_GNomFicLeu);
            fgeneral.Units.fgeneral.EFFACEFIC(FDeclar.Units.FDeclar.VG_GRepDat + "\\" + FDeclar.Units.FDeclar.VG_GNomFicExc);
            Result = MessInfo;
            return Result;
        }
        
        /// <summary>
        /// Writes a two-line script for running an executable alone and returns "" or an error
        /// message. Both names are required. Unlike VIDAGEFICDATGO's path, token expansion, marker
        /// files and launching the session are left to the caller.
        /// </summary>
        internal static String VIDAGEFICEXECTEL(String NomExec, String RepExec, String ParametresExec, String RepExecTravail)
        {
            bool ok = true;
            bool EcritureFic;
            String Result, RepFicDat;
            String NomFicTel, MessErr = "";

            if (Borland.Delphi.Units.System.ha(NomExec, "") == 0)
            {
                MessErr = "Le Nom du fichier d'exécution ne peut être vide";
            }
            else
            {
                if (Borland.Delphi.Units.System.ha(RepExec, "") == 0)
                {
                    MessErr = "Le Nom du répertoire d'exécution ne peut être vide";
                }
                else
                {
                    // The local path rule is the same as in VIDAGEFICEXISTEDATTEL: a 'D:' prefix
                    // on the PDA, REPLOCALSCRIPT otherwise.
                    if (fgeneral.Units.fgeneral.TPPDA() == ok)
                        RepFicDat = "D:" + FDeclar.Units.FDeclar.VG_GRepDat;
                    else
                        RepFicDat = REPLOCALSCRIPT(FDeclar.Units.FDeclar.VG_GRepDat);
                    NomFicTel = FDeclar.Units.FDeclar.VG_GRepDat + "\\" + FDeclar.Units.FDeclar.VG_GNomFicTel;
                    fgeneral.Units.fgeneral.EFFACEFIC(NomFicTel);
                    EcritureFic = true;
                    // EcritureFic is always true at this test. The chained form still means the
                    // second line is written only if the first write succeeded.
                    if (EcritureFic)
                        EcritureFic = fgeneral.Units.fgeneral.ECRITLIGFIC(NomFicTel, "P,1,2,0,4,D,4," + NomExec + "," + RepExec + "," + RepExecTravail + "," + ParametresExec);
                    if (EcritureFic)
                        EcritureFic = fgeneral.Units.fgeneral.ECRITLIGFIC(NomFicTel, "P,2,0,2,5,L,6," + FDeclar.Units.FDeclar.VG_GNomFicExc + "," + RepFicDat);
                    if (!(EcritureFic))
                        MessErr = "Erreur en création du fichier Tel : " + FDeclar.Units.FDeclar.VG_GNomFicTel;
                }
            }
            Result = MessErr;
            return Result;
        }
    }
}
