/*
 * Opens and closes the barcode decoder for the main form and deletes a menu's dump file.
 * LITETATDECODEUR reads the Prop_ModeWedge property and routes to OUVRIRCABDECODEUR or
 * FERMERCABDECODEUR. Those two share the global flags VG_GWedge (wedge mode) and VG_GBeepWedge
 * (beep mode in use), and they disable the menu panel while a message box is shown.
 * SUPPRIMERFICHIERINTERNE checks that the file exists, asks SUPPFICHIERPASSE for permission unless
 * the letter is 'Z', and asks the user to confirm. It then deletes the file and resets everything
 * tied to that menu number.
 */
using System.Windows.Forms;

namespace FPrin
{
    public partial class Formprin : System.Windows.Forms.Form
    {
        internal void FERMERCABDECODEUR()
        {
            FDecodeurGen.Units.FDecodeurGen.DCDSWAPCAR('\0', '\0');
            byte ERRCODE;
            bool RESULTACTIF;
            string AN = null;
            // DCDINFOACTIF fills AN with the decoder name for the message. Only code 1 runs the
            // close sequence; any other code goes straight to setting wedge mode.
            ERRCODE = FDecodeurGen.Units.FDecodeurGen.DCDINFOACTIF(ref AN);
            if (ERRCODE == 1)
            {
                // The panel's previous state is saved so it is restored as it was, not forced to
                // enabled.
                RESULTACTIF = Panneaumenu.Enabled;
                Panneaumenu.Enabled = false;
                FboitesDiverses.Units.FboitesDiverses.BOITEMSGOUVRE(this, this.Height - 100, "\nFermeture du décodeur " + AN, 0, 1u, 1);
                FDecodeurGen.Units.FDecodeurGen.DCDFERMEavecRESTAUREPARAM();
                // The beep flag is cleared because the decoder that owned it is now closed.
                FDeclar.Units.FDeclar.VG_GBeepWedge = false;
                FboitesDiverses.Units.FboitesDiverses.BOITEMSGFERMEDELAI(500);
                Panneaumenu.Enabled = RESULTACTIF;
            }
            // Wedge mode is switched on whether or not a decoder was closed.
            FDeclar.Units.FDeclar.VG_GWedge = true;
        }

        internal void OUVRIRCABDECODEUR()
        {
            string MMAPIACTIF = null;
            int STYPCAB = 0;
            // RESULTACTIF stays true, so the comparisons with it below are plain truth tests.
            bool RESULTACTIF = true;
            // On a terminal where TPPDA is false, no decoder is touched: wedge mode is forced on
            // and XACTIVELASER is not called.
            if (!fgeneral.Units.fgeneral.TPPDA())
            {
                FDeclar.Units.FDeclar.VG_GWedge = true;
            }
            else
            {
                // The decoder is handled only while wedge mode is off. LITETATDECODEUR clears the
                // flag first for that reason.
                if (!FDeclar.Units.FDeclar.VG_GWedge)
                {
                    // The text shown pairs true with the application's beep and false with the
                    // decoder's own beep.
                    bool BOLBEEPDECOD = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEBOOLEAN("Prop_ModeBeepWedge", ref STYPCAB);
                    byte ERRCODE = FDecodeurGen.Units.FDecodeurGen.DCDINFOACTIF(ref MMAPIACTIF);
                    bool RESULTEXISTINTERNE;
                    switch (ERRCODE)
                    {
                        case 0:
                            RESULTEXISTINTERNE = Panneaumenu.Enabled;
                            Panneaumenu.Enabled = false;
                            if (!BOLBEEPDECOD)
                            {
                                FboitesDiverses.Units.FboitesDiverses.BOITEMSGOUVRE(this, this.Height - 100, "\nOuverture du décodeur " + MMAPIACTIF + "\n" + "avec Bip du décodeur", 0, 1u, 1);
                            }
                            else
                            {
                                FboitesDiverses.Units.FboitesDiverses.BOITEMSGOUVRE(this, this.Height - 100, "\nOuverture du décodeur " + MMAPIACTIF + "\n" + "avec Bip de l'Application", 0, 1u, 1);
                            }
                            // Parameters are applied and the beep is set only when opening
                            // succeeds.
                            bool RETOURACTIF = FDecodeurGen.Units.FDecodeurGen.DCDOUVREavecSAUVEPARAM(FDecodeurGen.TypeDeDevice.Barcode);
                            if (RETOURACTIF == RESULTACTIF)
                            {
                                FDecodeurGen.Units.FDecodeurGen.DCDACTIVEPARAMEXT('I', "", 0, 0, 0, 0, 0);
                                if (BOLBEEPDECOD == RESULTACTIF)
                                {
                                    FDecodeurGen.Units.FDecodeurGen.DCDBEEP(0);
                                }
                                FDeclar.Units.FDeclar.VG_GBeepWedge = BOLBEEPDECOD;
                            }
                            // The box is closed and the panel restored whether opening worked or
                            // not, before any failure message.
                            FboitesDiverses.Units.FboitesDiverses.BOITEMSGFERMEDELAI(500);
                            Panneaumenu.Enabled = RESULTEXISTINTERNE;
                            // If opening fails, the code falls back to wedge mode and does not
                            // activate the decoders.
                            if (!RETOURACTIF)
                            {
                                FboitesDiverses.Units.FboitesDiverses.BOITESIMPLE(this, 0, "Information", "Le décodeur n'a pas pu être activé" + "\nsur ce terminal" + "\nActivation du Mode Wedge", "", 0u, 0);
                                FDeclar.Units.FDeclar.VG_GWedge = true;
                            }
                            else
                            {
                                FPrin.Units.FPrin.ACTIVATIONDECODEURS();
                            }
                            break;
                        case 1:
                            // The beep mode is switched only when the stored flag differs from the
                            // property. Example: the flag is false and the property is true, so
                            // the application-beep message is shown, DCDBEEP(0) runs and the flag
                            // becomes true.
                            if (FDeclar.Units.FDeclar.VG_GBeepWedge != BOLBEEPDECOD)
                            {
                                RESULTEXISTINTERNE = Panneaumenu.Enabled;
                                Panneaumenu.Enabled = false;
                                if (!BOLBEEPDECOD)
                                {
                                    FboitesDiverses.Units.FboitesDiverses.BOITEMSGOUVRE(this, this.Height - 100, "\nActivation du Bip du décodeur", 0, 1u, 1);
                                    FDecodeurGen.Units.FDecodeurGen.DCDBEEP(7);
                                }
                                else
                                {
                                    FboitesDiverses.Units.FboitesDiverses.BOITEMSGOUVRE(this, this.Height - 100, "\nActivation du Bip de l'Application", 0, 1u, 1);
                                    FDecodeurGen.Units.FDecodeurGen.DCDBEEP(0);
                                }
                                FDeclar.Units.FDeclar.VG_GBeepWedge = BOLBEEPDECOD;
                                FPrin.Units.FPrin.ACTIVATIONDECODEURS();
                                FboitesDiverses.Units.FboitesDiverses.BOITEMSGFERMEDELAI(500);
                                Panneaumenu.Enabled = RESULTEXISTINTERNE;
                            }
                            else
                            {
                                FPrin.Units.FPrin.ACTIVATIONDECODEURS();
                            }
                            break;
                        // Any code other than 0 or 1 is treated as an unlisted decoder, and wedge
                        // mode is used.
                        default:
                            FboitesDiverses.Units.FboitesDiverses.BOITESIMPLE(this, 0, "information", "Le décodeur n'est répertorié" + "\npour ce terminal" + "\nActivation du Mode Wedge", "", 0u, 0);
                            FDeclar.Units.FDeclar.VG_GWedge = true;
                            break;
                    }
                }
                FPrin.Units.FPrin.XACTIVELASER(false);
            }
        }

        internal void LITETATDECODEUR()
        {
            bool RETOURACTIF;
            int STYPCAB = 0;
            // Nothing happens unless STYPCAB, passed by reference, is still 0 after the read.
            RETOURACTIF = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEBOOLEAN("Prop_ModeWedge", ref STYPCAB);
            if (STYPCAB == 0)
            {
                if (RETOURACTIF == true)
                {
                    // The wedge flag is cleared first because OUVRIRCABDECODEUR opens the decoder
                    // only when it is false.
                    FDeclar.Units.FDeclar.VG_GWedge = false;
                    this.OUVRIRCABDECODEUR();
                }
                else
                {
                    this.FERMERCABDECODEUR();
                }
            }
        }

        internal void SUPPRIMERFICHIERINTERNE(char MenuNum, char MenuLettre)
        {
            string MMAPIACTIF;
            // The path is VG_GRepDat, a backslash, "StockInPDA_Data", a part derived from MenuNum,
            // then ".Dat".
            MMAPIACTIF = FDeclar.Units.FDeclar.VG_GRepDat + "\\" + "StockInPDA" + "_Data" + Borland.Delphi.Units.System.hj(MenuNum) + ".Dat";
            // A negative size is treated as a missing file and leads to the message at the end.
            if (fgeneral.Units.fgeneral.TAILLEFIC(MMAPIACTIF) >= 0)
            {
                bool RETOURACTIF;
                // Letter 'Z' skips the permission check in SUPPFICHIERPASSE.
                if (MenuLettre == 'Z')
                {
                    RETOURACTIF = true;
                }
                else
                {
                    RETOURACTIF = this.SUPPFICHIERPASSE(MenuNum);
                }
                // Because of short-circuit evaluation, the confirmation box appears only when
                // permission was granted.
                if (RETOURACTIF && FboitesDiverses.Units.FboitesDiverses.BOITEINFO(this, 0, "Suppression de fichier", "Supprimer le fichier de Vidage ?", "", "", 0u, 0) == true)
                {
                    // After the data file, the signature, the internal-file flag, the empty-memory
                    // date and the counter are reset for the same menu number.
                    fgeneral.Units.fgeneral.EFFACEFIC(MMAPIACTIF);
                    FPrin.Units.FPrin.EFFACEFICSIGNATURE(MenuNum);
                    FPrin.Units.FPrin.POSITIONNERFLAGFICHIERINTERNE(MenuNum);
                    FDeclar.Units.FDeclar.ECRITFICDATEMEMVIDE(MenuNum);
                    FPrin.Units.FPrin.COMPTEURAFFECTERAZ(MenuNum);
                    // For a normal letter the labels are refreshed and that menu's folder is
                    // shown; for 'Z', folder '0' is shown.
                    if (MenuLettre != 'Z')
                    {
                        FPrin.Units.FPrin.RAFRAICHIRLIBELLESFICHIER(MenuNum, MenuLettre);
                        this.AFFICHEDOSSIER(MenuNum);
                    }
                    else
                    {
                        this.AFFICHEDOSSIER('0');
                    }
                }
            }
            else
            {
                FboitesDiverses.Units.FboitesDiverses.BOITESIMPLE(this, 0, "Information", "Le fichier de Vidage n'existe pas", "", 0u, 0);
            }
        }

        internal bool SUPPFICHIERPASSE(char MenuNum)
        {
            int ErreurItem;
            bool RESULTSUPP;
            int STYPCAB = 0;
            // The visibility value decides the result: 0 or below denies deletion, 3 needs the
            // password check, and any other positive value, such as 1 or 2, allows it.
            ErreurItem = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEINTEGER("Prop_Menu" + Borland.Delphi.Units.System.hj(MenuNum) + "_SuppFichierVisibilite", ref STYPCAB);
            if (ErreurItem > 0)
            {
                if (ErreurItem == 3)
                {
                    string LCODEPROP = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING("Prop_Menu" + Borland.Delphi.Units.System.hj(MenuNum) + "_SuppFichierPasse", ref STYPCAB);
                    // A zero result from ha grants deletion without a prompt; otherwise
                    // BOITEMOTDEPASSESAV decides, given the stored code LCODEPROP.
                    if (Borland.Delphi.Units.System.ha(LCODEPROP, "") == 0)
                    {
                        RESULTSUPP = true;
                    }
                    else
                    {
                        RESULTSUPP = FboitesDiverses.Units.FboitesDiverses.BOITEMOTDEPASSESAV(this, 0, "Mot de Passe", "", "", LCODEPROP, "portable", 0u, 2);
                    }
                }
                else
                {
                    RESULTSUPP = true;
                }
            }
            else
            {
                RESULTSUPP = false;
            }
            return RESULTSUPP;
        }
    }
}
