/*
 * Static helpers that turn stored configuration into runtime behaviour. They parse menu-option
 * identifiers against the FDeclar menu table, read Fproprietes values to decide per-menu automatic
 * behaviour and to configure barcode decoding through FDecodeurGen, and rewrite property names and
 * values depending on two integer inputs. Other helpers quote or unquote parameter text and load
 * embedded resources into a form's icon or a picture box. The methods share no fields of their
 * own; each works only through its parameters and the external units it calls. The resource
 * loaders swallow every exception, so their callers never see a failure.
 */
using System;
using Borland.Delphi;
using Borland.Delphi.Units;

namespace FPrin.Units
{
    public sealed partial class FPrin
    {
        /// <summary>
        /// Parses an identifier shaped as MENUOPT_MENU, a letter, anything, then _OPT and one final
        /// character. When every check passes it returns true with the letter, the number
        /// MENUNUM_SURLETTRE gives for it, and an Action of 0 to 5 read from that menu's option
        /// table. On any failure it returns false with both chars '?' and Action -1.
        /// </summary>
        internal static bool MENUOPTMENUABCDE_OPT(string MenuOpt_Menu, ref char MenuNum, ref char MenuLettre, ref int Action)
        {
            int erreur = default;
            // The outputs start in the failure state, so every early exit below already leaves
            // '?', '?' and -1, and the final test turns that into false.
            MenuNum = '?';
            MenuLettre = '?';
            Action = -1;
            MenuOpt_Menu = fgeneral.Units.fgeneral.MAJUS(MenuOpt_Menu);
            // Pos is 1-based, so posMenu == 1 requires the text to start with MENUOPT_MENU, not
            // merely contain it.
            int posMenu = Borland.Delphi.Units.System.Pos("MENUOPT_MENU", MenuOpt_Menu);
            int posOpt;
            bool resultat;
            if (posMenu == 1)
            {
                posOpt = Borland.Delphi.Units.System.Pos("_OPT", MenuOpt_Menu);
                if (posOpt > 0)
                {
                    // posOpt + 4 equals the length only when exactly one character follows _OPT.
                    // For MENUOPT_MENUA_OPT3 (length 18), _OPT starts at 14 and 14 + 4 = 18.
                    if (posOpt + 4 == (MenuOpt_Menu?.Length ?? 0))
                    {
                        // Index 12 is 0-based: it is the first character after the 12-character
                        // MENUOPT_MENU prefix, for example 'A' in MENUOPT_MENUA_OPT3.
                        MenuLettre = MenuOpt_Menu[12];
                        int numMenu;
                        // The option selector is always the last character, '3' in the example
                        // above.
                        char chiffreOpt = MenuOpt_Menu[(MenuOpt_Menu?.Length ?? 0) - 1];
                        MenuNum = MENUNUM_SURLETTRE(MenuLettre);
                        // A '?' from MENUNUM_SURLETTRE skips the table lookup, and the identifier
                        // is rejected.
                        if (MenuNum != '?')
                        {
                            numMenu = Borland.Delphi.Units.System.ge(Borland.Delphi.Units.System.hj(MenuNum), ref erreur);
                            // Only menu numbers 1 to 5 with erreur at 0 reach the table. numMenu
                            // indexes VG_GTabInfoMenu as is, without subtracting one.
                            if (erreur == 0 && numMenu > 0 && numMenu <= 5)
                            {
                                int numOpt = Borland.Delphi.Units.System.ge(Borland.Delphi.Units.System.hj(chiffreOpt), ref erreur);
                                // Option numbers 1 to 9 are shifted to a 0-based index into
                                // MenuOpt, so option 3 reads MenuOpt[2].
                                if (erreur == 0 && numOpt > 0 && numOpt <= 9)
                                {
                                    // A table character from '0' to '5' becomes the Action value.
                                    // Any other character leaves Action at -1, and the identifier
                                    // is rejected.
                                    switch (FDeclar.Units.FDeclar.VG_GTabInfoMenu[numMenu].MenuOpt[numOpt - 1])
                                    {
                                        case '0':
                                            Action = 0;
                                            break;
                                        case '1':
                                            Action = 1;
                                            break;
                                        case '2':
                                            Action = 2;
                                            break;
                                        case '3':
                                            Action = 3;
                                            break;
                                        case '4':
                                            Action = 4;
                                            break;
                                        case '5':
                                            Action = 5;
                                            break;
                                        default:
                                            Action = -1;
                                            break;
                                    }
                                }
                            }
                        }
                        // The letter and the number are reset together, so a rejected option never
                        // reports a partly parsed menu.
                        if (Action < 0)
                        {
                            MenuNum = '?';
                            MenuLettre = '?';
                        }
                    }
                }
            }
            // Success depends only on a valid Action being found, and Action 0 counts as success.
            if (Action < 0)
            {
                resultat = false;
            }
            else
            {
                resultat = true;
            }
            return resultat;
        }

        /// <summary>
        /// Wraps the whole parameter in double quotes when Pos finds a space anywhere in it, so My
        /// File becomes "My File". Text without a space is returned unchanged.
        /// </summary>
        internal static string GUILLPARAM(string Parametre)
        {
            if (Borland.Delphi.Units.System.Pos(" ", Parametre) > 0)
            {
                Parametre = "\"" + Parametre + "\"";
            }
            string resultat = Parametre;
            return resultat;
        }

        /// <summary>
        /// Removes one double quote from each end of the line. SUPESPACE is applied first, then a
        /// leading quote is handled, then a trailing quote, then SUPESPACE again. Each index into
        /// lig comes after an ha test against "", so an empty line is never indexed.
        /// </summary>
        internal static string RETIREGUILL(string lig)
        {
            if (Borland.Delphi.Units.System.ha(lig, "") != 0)
            {
                lig = fgeneral.Units.fgeneral.SUPESPACE(lig, 0);
                if (Borland.Delphi.Units.System.ha(lig, "") != 0)
                {
                    if (lig[0] == '"')
                    {
                        // A line that is only a single quote is set to "" directly instead of
                        // going through hd.
                        if ((lig?.Length ?? 0) == 1)
                        {
                            lig = "";
                        }
                        else
                        {
                            lig = Borland.Delphi.Units.System.hd(lig, 2, (lig?.Length ?? 0) - 1);
                        }
                    }
                    // Tested again because the leading-quote step may have set lig to "", and
                    // lig[Length - 1] must not run on it.
                    if (Borland.Delphi.Units.System.ha(lig, "") != 0)
                    {
                        if (lig[(lig?.Length ?? 0) - 1] == '"')
                        {
                            if ((lig?.Length ?? 0) == 1)
                            {
                                lig = "";
                            }
                            else
                            {
                                // For the trailing quote, hd starts at position 1 instead of 2,
                                // mirroring the leading-quote call above.
                                lig = Borland.Delphi.Units.System.hd(lig, 1, (lig?.Length ?? 0) - 1);
                            }
                        }
                    }
                    // SUPESPACE runs again so that text exposed by removing the quotes gets the
                    // same treatment as the outer text.
                    lig = fgeneral.Units.fgeneral.SUPESPACE(lig, 0);
                }
            }
            string resultat = lig;
            return resultat;
        }

        /// <summary>
        /// Reads Prop_Menu&lt;n&gt;_EntreeAuto when TestEntree is true and
        /// Prop_Menu&lt;n&gt;_SortieAuto otherwise, with &lt;n&gt; built from MenuNum through hj. A
        /// value of 2 gives true. A value of 3 gives true only when FICHIERINTERNEPRESENT(MenuNum)
        /// is false. Any other value, or a non-zero erreur, gives false.
        /// </summary>
        internal static bool MENUENTREESORTIEAUTO(bool TestEntree, char MenuNum)
        {
            bool vrai = true;
            bool auto = false;
            bool resultat;
            int valeurEntree, valeurSortie, erreur = default;
            if (TestEntree == vrai)
            {
                valeurEntree = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEINTEGER("Prop_Menu" + Borland.Delphi.Units.System.hj(MenuNum) + "_EntreeAuto", ref erreur);
                if (erreur == 0)
                {
                    if (valeurEntree == 2)
                    {
                        auto = true;
                    }
                    else if (valeurEntree == 3 && !FICHIERINTERNEPRESENT(MenuNum))
                    {
                        auto = true;
                    }
                }
            }
            else
            {
                valeurSortie = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEINTEGER("Prop_Menu" + Borland.Delphi.Units.System.hj(MenuNum) + "_SortieAuto", ref erreur);
                if (erreur == 0)
                {
                    if (valeurSortie == 2)
                    {
                        auto = true;
                    }
                    else if (valeurSortie == 3 && !FICHIERINTERNEPRESENT(MenuNum))
                    {
                        auto = true;
                    }
                }
            }
            resultat = auto;
            return resultat;
        }

        /// <summary>
        /// Loads the StockInPDA.ico manifest resource and makes it the form's icon. The resource is
        /// looked up in the assembly that defines the form's runtime type, not necessarily this
        /// class's assembly.
        /// </summary>
        internal static void CHARGEMAINICONE(System.Windows.Forms.Form XForm)
        {
            try
            {
                System.IO.Stream flux = XForm.GetType().Assembly.GetManifestResourceStream("StockInPDA.ico");
                XForm.Icon = new System.Drawing.Icon(flux);
                flux.Close();
            }
            catch (System.Exception ex)
            {
                // Any failure is swallowed, including a missing resource, for which
                // GetManifestResourceStream returns null. The exception is unwrapped when it is a
                // RuntimeWrappedException, assigned to System.fx and cleared at once, so nothing
                // propagates to the caller.
                object exObjet = ex is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException)ex).WrappedException : ex;
                Borland.Delphi.Units.System.fx = exObjet;
                Borland.Delphi.Units.System.fx = null;
            }
        }

        /// <summary>
        /// Replaces the picture box image with the named embedded bitmap drawn over the box's
        /// background colour, with one key colour treated as transparent. The box is resized to the
        /// bitmap's size.
        /// </summary>
        internal static void CHARGEIMAGEPICTUREBOXTRANSPARENT(System.Windows.Forms.Form XForm, System.Windows.Forms.PictureBox Xpicturebox, string NomImage)
        {
            try
            {
                // The previous image is disposed and cleared first. If a later step throws, the
                // box is left with no image.
                if (Xpicturebox.Image != null)
                {
                    Xpicturebox.Image.Dispose();
                    Xpicturebox.Image = (System.Drawing.Image)null;
                }
                // The parent's colour is copied so that keyed pixels blend with the surroundings.
                // A null Parent throws here, and the whole method ends in the catch.
                Xpicturebox.BackColor = Xpicturebox.Parent.BackColor;
                System.Drawing.Bitmap image;
                int largeur, hauteur;
                System.IO.Stream flux = XForm.GetType().Assembly.GetManifestResourceStream(NomImage);
                image = new System.Drawing.Bitmap(flux);
                if (image != null)
                {
                    System.Drawing.Graphics graphique;
                    System.Drawing.Rectangle rectangle;
                    System.Drawing.Imaging.ImageAttributes attributs;
                    System.Drawing.SolidBrush pinceau;
                    // Pixels of exactly RGB (0, 128, 128) form the colour key. SetColorKey is
                    // given the same low and high bound, so only that one colour is skipped when
                    // drawing.
                    System.Drawing.Color couleurTransparente = System.Drawing.Color.FromArgb(0, 128, 128);
                    largeur = image.Width;
                    hauteur = image.Height;
                    Xpicturebox.Width = largeur;
                    Xpicturebox.Height = hauteur;
                    rectangle = new System.Drawing.Rectangle(0, 0, largeur, hauteur);
                    attributs = new System.Drawing.Imaging.ImageAttributes();
                    attributs.SetColorKey(couleurTransparente, couleurTransparente);
                    // A new bitmap of the source size is filled with BackColor and the source is
                    // drawn over it. Keyed pixels therefore keep the fill colour inside the stored
                    // image itself, not only through the control's background.
                    Xpicturebox.Image = (System.Drawing.Image)new System.Drawing.Bitmap(largeur, hauteur);
                    graphique = System.Drawing.Graphics.FromImage(Xpicturebox.Image);
                    pinceau = new System.Drawing.SolidBrush(Xpicturebox.BackColor);
                    graphique.FillRectangle((System.Drawing.Brush)pinceau, 0, 0, largeur, hauteur);
                    graphique.DrawImage((System.Drawing.Image)image, rectangle, 0, 0, largeur, hauteur, System.Drawing.GraphicsUnit.Pixel, attributs);
                    // The graphics, brush and source bitmap are disposed here. Only the new bitmap
                    // stays, owned by the picture box until the next call disposes it.
                    graphique.Dispose();
                    pinceau.Dispose();
                    image.Dispose();
                }
                flux.Close();
            }
            catch (System.Exception ex)
            {
                // Exceptions are swallowed the same way as in CHARGEMAINICONE, so a bad resource
                // name or a missing parent fails silently.
                object exObjet = ex is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException)ex).WrappedException : ex;
                Borland.Delphi.Units.System.fx = exObjet;
                Borland.Delphi.Units.System.fx = null;
            }
        }

        /// <summary>
        /// Returns the GeneralFond colour of the theme whose name LITLIGFIC reads from
        /// StockInPDA_Theme.Mem in the REPEXE directory. Color.Empty is returned when the name read
        /// fails the ha test or RECHERCHEUNTHEME reports no positive index.
        /// </summary>
        internal static System.Drawing.Color LITTHEMEMEM()
        {
            System.Drawing.Color couleur;
            string nomTheme = fgeneral.Units.fgeneral.LITLIGFIC(string.Concat(fgeneral.Units.fgeneral.REPEXE(), "\\", "StockInPDA", "_Theme.Mem"), "", "", 0, true, "", "", "");
            int indice = default;
            if (Borland.Delphi.Units.System.ha(nomTheme, "") == 0)
            {
                couleur = System.Drawing.Color.Empty;
            }
            else
            {
                FDeclar.TTheme theme = FDeclar.Units.FDeclar.RECHERCHEUNTHEME(nomTheme, ref indice);
                // Only a positive index counts as a found theme. Otherwise the returned theme
                // value is ignored.
                if (indice > 0)
                {
                    couleur = theme.GeneralFond;
                }
                else
                {
                    couleur = System.Drawing.Color.Empty;
                }
            }
            return couleur;
        }

        /// <summary>
        /// Pushes barcode settings from properties to FDecodeurGen in a fixed sequence. The
        /// sequence is: extended parameters, one 'R' call listing the codes of every disabled
        /// property, length limits for the two 2p5 properties, the Prop_Cab39 mode, the EAN128
        /// separator character, and finally the character swap.
        /// </summary>
        internal static void ACTIVATIONDECODEURS()
        {
            bool vrai = true;
            // DCDACTIVEPARAMEXT is called first, with fixed arguments, before any call that
            // depends on a property.
            FDecodeurGen.Units.FDecodeurGen.DCDACTIVEPARAMEXT('+', "", 1, 60, 1, 1000, 0);
            bool actif;
            char carSource, carCible;
            int nbCarMin;
            string codesInactifs = "\u0002";
            bool actif2p5I, actif2p5S, actifEAN128, actif39, actif39FullAscii;
            int nbCarMax, erreur = default;
            actif = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEBOOLEAN("Prop_Cab2p5I", ref erreur);
            actif2p5I = actif;
            if (!actif)
            {
                codesInactifs += "\u0005";
            }
            actif = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEBOOLEAN("Prop_Cab2p5S", ref erreur);
            actif2p5S = actif;
            if (!actif)
            {
                codesInactifs += "\u0004";
            }
            actif = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEBOOLEAN("Prop_Cab39", ref erreur);
            if (!actif)
            {
                codesInactifs += "\u0001";
            }
            actif39 = actif;
            actif39FullAscii = false;
            if (actif39 == vrai)
            {
                // Prop_Cab39_FullAscii is read only when Prop_Cab39 is on; otherwise the flag
                // stays false.
                actif39FullAscii = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEBOOLEAN("Prop_Cab39_FullAscii", ref erreur);
            }
            actif = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEBOOLEAN("Prop_CabEAN128", ref erreur);
            actifEAN128 = actif;
            if (!actif)
            {
                codesInactifs += "\u0012";
            }
            if (!actifEAN128)
            {
                actif = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEBOOLEAN("Prop_Cab128", ref erreur);
                if (!actif)
                {
                    codesInactifs += "\u0003";
                }
            }
            actif = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEBOOLEAN("Prop_CabEAN13", ref erreur);
            if (!actif)
            {
                codesInactifs += "\n";
            }
            actif = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEBOOLEAN("Prop_CabEAN8", ref erreur);
            if (!actif)
            {
                codesInactifs += "\u000B";
            }
            actif = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEBOOLEAN("Prop_CabUPCA", ref erreur);
            if (!actif)
            {
                codesInactifs += "\u0007";
            }
            actif = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEBOOLEAN("Prop_CabUPCE0", ref erreur);
            if (!actif)
            {
                codesInactifs += "\u0008";
            }
            actif = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEBOOLEAN("Prop_CabUPCE1", ref erreur);
            if (!actif)
            {
                codesInactifs += "\t";
            }
            actif = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEBOOLEAN("Prop_Cab93", ref erreur);
            if (!actif)
            {
                codesInactifs += "\u0006";
            }
            actif = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEBOOLEAN("Prop_Cab11", ref erreur);
            if (!actif)
            {
                codesInactifs += "\u000C";
            }
            actif = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEBOOLEAN("Prop_CabMSI", ref erreur);
            if (!actif)
            {
                codesInactifs += "\u000E";
            }
            actif = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEBOOLEAN("Prop_CabRSS14", ref erreur);
            if (!actif)
            {
                codesInactifs += "\u0013";
            }
            actif = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEBOOLEAN("Prop_CabPDF417", ref erreur);
            if (!actif)
            {
                codesInactifs += "\u0010";
            }
            actif = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEBOOLEAN("Prop_CabDatamatrix", ref erreur);
            if (!actif)
            {
                codesInactifs += "\u0015";
            }
            actif = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEBOOLEAN("Prop_CabQRCode", ref erreur);
            if (!actif)
            {
                codesInactifs += "\u0017";
            }
            actif = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEBOOLEAN("Prop_CabMaxicode", ref erreur);
            if (!actif)
            {
                codesInactifs += "\u0016";
            }
            actif = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEBOOLEAN("Prop_CabAztec", ref erreur);
            if (!actif)
            {
                codesInactifs += "\u0014";
            }
            if (Borland.Delphi.Units.System.ha(codesInactifs, "") != 0)
            {
                FDecodeurGen.Units.FDecodeurGen.DCDACTIVEPARAM('R', codesInactifs, 0, 0, 0);
            }
            // Length limits are read only when at least one of the two 2p5 properties is on, and
            // the same limits are then sent for each enabled one.
            if (actif2p5I == vrai || actif2p5S == vrai)
            {
                nbCarMin = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEINTEGER("Prop_Cab2p5_NbCar_Min", ref erreur);
                nbCarMax = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEINTEGER("Prop_Cab2p5_NbCar_Max", ref erreur);
                // Both limits are clamped into 1..60, then the minimum is pulled down to the
                // maximum. For example, min 0 with max 80 becomes 1..60, and min 70 with max 20
                // becomes 60 and then 20, giving 20..20.
                if (nbCarMin <= 0)
                {
                    nbCarMin = 1;
                }
                if (nbCarMin > 60)
                {
                    nbCarMin = 60;
                }
                // A maximum of 0 or less becomes 60, the top of the range, rather than being
                // rejected.
                if (nbCarMax <= 0)
                {
                    nbCarMax = 60;
                }
                if (nbCarMax > 60)
                {
                    nbCarMax = 60;
                }
                if (nbCarMin > nbCarMax)
                {
                    nbCarMin = nbCarMax;
                }
                if (actif2p5S == vrai)
                {
                    FDecodeurGen.Units.FDecodeurGen.DCDACTIVEPARAM('A', "\u0004", nbCarMin, nbCarMax, 0);
                }
                if (actif2p5I == vrai)
                {
                    FDecodeurGen.Units.FDecodeurGen.DCDACTIVEPARAM('A', "\u0005", nbCarMin, nbCarMax, 0);
                }
            }
            if (actif39 == vrai)
            {
                // The last argument is 1 when Prop_Cab39_FullAscii is on and 0 otherwise. Nothing
                // is sent when Prop_Cab39 is off.
                if (!actif39FullAscii)
                {
                    FDecodeurGen.Units.FDecodeurGen.DCDACTIVEPARAM('S', "\u0001", 0, 0, 0);
                }
                else
                {
                    FDecodeurGen.Units.FDecodeurGen.DCDACTIVEPARAM('S', "\u0001", 0, 0, 1);
                }
            }
            // Only the first character of Prop_CabEAN128_C1 is passed to DCDASCII29, with "-" used
            // when the ha test against "" returns 0.
            string separateurEAN128 = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING("Prop_CabEAN128_C1", ref erreur);
            if (Borland.Delphi.Units.System.ha(separateurEAN128, "") == 0)
            {
                separateurEAN128 = "-";
            }
            FDecodeurGen.Units.FDecodeurGen.DCDASCII29(separateurEAN128[0]);
            // Both swap characters default to '\0'. DCDSWAPCAR is called on every run and receives
            // that pair whenever no valid swap is configured.
            carSource = '\0';
            carCible = '\0';
            string swapInfo = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING("Prop_SwapCarInfo", ref erreur);
            // Prop_SwapCarInfo must be exactly two characters, source then target. Any other
            // length keeps the '\0' pair.
            if ((swapInfo?.Length ?? 0) == 2)
            {
                carSource = swapInfo[0];
                carCible = swapInfo[1];
                // The letters p and v are translated to ';' and ',' on either side. For example,
                // "pv" gives source ';' and target ','.
                if (carSource == 'p')
                {
                    carSource = ';';
                }
                else if (carSource == 'v')
                {
                    carSource = ',';
                }
                if (carCible == 'p')
                {
                    carCible = ';';
                }
                else if (carCible == 'v')
                {
                    carCible = ',';
                }
                // A swap onto the same character is cancelled back to '\0'. This covers "vv" and
                // also ",v", where both sides end up ','.
                if (carSource == carCible)
                {
                    carSource = '\0';
                    carCible = '\0';
                }
            }
            FDecodeurGen.Units.FDecodeurGen.DCDSWAPCAR(carSource, carCible);
        }

        /// <summary>
        /// Runs \Windows\cprog.exe through EXECFICPARAM, with an empty parameter string, only when
        /// TPPDA() is true and TPPLATEFORME() returns 3 or 4. Otherwise it does nothing.
        /// </summary>
        internal static void AFFICHEPHONE()
        {
            if (fgeneral.Units.fgeneral.TPPDA())
            {
                if (fgeneral.Units.fgeneral.TPPLATEFORME() == 3 || fgeneral.Units.fgeneral.TPPLATEFORME() == 4)
                {
                    fgeneral.Units.fgeneral.EXECFICPARAM("\\Windows\\cprog.exe"
                    , "", 0);
                }
            }
        }

        /// <summary>
        /// Rewrites a property name and value in place depending on VGaucheIni and VDroiteIni. It
        /// returns false for names containing _CONVERSIONVIRGULE when VDroiteIni is below 3, and
        /// for _ORDREVIDAGE names when ha(ValeurProp, "") returns 0 and VDroiteIni is 3 to 7. In
        /// every other case it returns true, including names no rule touches.
        /// </summary>
        internal static bool PROPRIETESMODIF(ref string NomProp, ref string ValeurProp, int VGaucheIni, int VDroiteIni)
        {
            bool resultat = true;
            // All tests run on nomMaj, the MAJUS form of the name, against uppercase literals.
            // NomProp itself is never edited, only replaced with a new mixed-case name.
            string nomMaj = fgeneral.Units.fgeneral.MAJUS(NomProp);
            if (VGaucheIni == 1 && VDroiteIni < 3)
            {
                // Any name containing _CONVERSIONVIRGULE yields false, and the name and value stay
                // as they are.
                if (Borland.Delphi.Units.System.Pos("_CONVERSIONVIRGULE", nomMaj) > 0)
                {
                    resultat = false;
                }
                else if (Borland.Delphi.Units.System.Pos("_VAR", nomMaj) > 0)
                {
                    // Within the _VAR family, only names matching PROP_MENU1_VAR to PROP_MENU5_VAR
                    // are renamed, for example to Prop_FichierVidageMenu3_ValeurMenu for menu 3.
                    // The value is kept, and other _VAR names pass through unchanged.
                    if (Borland.Delphi.Units.System.ha(nomMaj, "PROP_MENU1_VAR") == 0)
                    {
                        NomProp = "Prop_FichierVidageMenu1_ValeurMenu";
                    }
                    else if (Borland.Delphi.Units.System.ha(nomMaj, "PROP_MENU2_VAR") == 0)
                    {
                        NomProp = "Prop_FichierVidageMenu2_ValeurMenu";
                    }
                    else if (Borland.Delphi.Units.System.ha(nomMaj, "PROP_MENU3_VAR") == 0)
                    {
                        NomProp = "Prop_FichierVidageMenu3_ValeurMenu";
                    }
                    else if (Borland.Delphi.Units.System.ha(nomMaj, "PROP_MENU4_VAR") == 0)
                    {
                        NomProp = "Prop_FichierVidageMenu4_ValeurMenu";
                    }
                    else if (Borland.Delphi.Units.System.ha(nomMaj, "PROP_MENU5_VAR") == 0)
                    {
                        NomProp = "Prop_FichierVidageMenu5_ValeurMenu";
                    }
                }
                else if (Borland.Delphi.Units.System.Pos("_FORMATDATE", nomMaj) > 0)
                {
                    // Each of the five FORMATDATE names maps value "1" to SAMJhms, "2" to SAMJ,
                    // "3" to hms and anything else to SAMJhms, then takes the FormatDateA name of
                    // the same menu. For example, menu 2 with "2" becomes
                    // Prop_FichierVidageMenu2_FormatDateA with SAMJ.
                    if (Borland.Delphi.Units.System.ha(nomMaj, "PROP_FICHIERVIDAGEMENU1_FORMATDATE") == 0)
                    {
                        if (Borland.Delphi.Units.System.ha(ValeurProp, "1") == 0)
                        {
                            ValeurProp = "SAMJhms";
                        }
                        else if (Borland.Delphi.Units.System.ha(ValeurProp, "2") == 0)
                        {
                            ValeurProp = "SAMJ";
                        }
                        else if (Borland.Delphi.Units.System.ha(ValeurProp, "3") == 0)
                        {
                            ValeurProp = "hms";
                        }
                        else
                        {
                            ValeurProp = "SAMJhms";
                        }
                        NomProp = "Prop_FichierVidageMenu1_FormatDateA";
                    }
                    else if (Borland.Delphi.Units.System.ha(nomMaj, "PROP_FICHIERVIDAGEMENU2_FORMATDATE") == 0)
                    {
                        if (Borland.Delphi.Units.System.ha(ValeurProp, "1") == 0)
                        {
                            ValeurProp = "SAMJhms";
                        }
                        else if (Borland.Delphi.Units.System.ha(ValeurProp, "2") == 0)
                        {
                            ValeurProp = "SAMJ";
                        }
                        else if (Borland.Delphi.Units.System.ha(ValeurProp, "3") == 0)
                        {
                            ValeurProp = "hms";
                        }
                        else
                        {
                            ValeurProp = "SAMJhms";
                        }
                        NomProp = "Prop_FichierVidageMenu2_FormatDateA";
                    }
                    else if (Borland.Delphi.Units.System.ha(nomMaj, "PROP_FICHIERVIDAGEMENU3_FORMATDATE") == 0)
                    {
                        if (Borland.Delphi.Units.System.ha(ValeurProp, "1") == 0)
                        {
                            ValeurProp = "SAMJhms";
                        }
                        else if (Borland.Delphi.Units.System.ha(ValeurProp, "2") == 0)
                        {
                            ValeurProp = "SAMJ";
                        }
                        else if (Borland.Delphi.Units.System.ha(ValeurProp, "3") == 0)
                        {
                            ValeurProp = "hms";
                        }
                        else
                        {
                            ValeurProp = "SAMJhms";
                        }
                        NomProp = "Prop_FichierVidageMenu3_FormatDateA";
                    }
                    else if (Borland.Delphi.Units.System.ha(nomMaj, "PROP_FICHIERVIDAGEMENU4_FORMATDATE") == 0)
                    {
                        if (Borland.Delphi.Units.System.ha(ValeurProp, "1") == 0)
                        {
                            ValeurProp = "SAMJhms";
                        }
                        else if (Borland.Delphi.Units.System.ha(ValeurProp, "2") == 0)
                        {
                            ValeurProp = "SAMJ";
                        }
                        else if (Borland.Delphi.Units.System.ha(ValeurProp, "3") == 0)
                        {
                            ValeurProp = "hms";
                        }
                        else
                        {
                            ValeurProp = "SAMJhms";
                        }
                        NomProp = "Prop_FichierVidageMenu4_FormatDateA";
                    }
                    else if (Borland.Delphi.Units.System.ha(nomMaj, "PROP_FICHIERVIDAGEMENU5_FORMATDATE") == 0)
                    {
                        if (Borland.Delphi.Units.System.ha(ValeurProp, "1") == 0)
                        {
                            ValeurProp = "SAMJhms";
                        }
                        else if (Borland.Delphi.Units.System.ha(ValeurProp, "2") == 0)
                        {
                            ValeurProp = "SAMJ";
                        }
                        else if (Borland.Delphi.Units.System.ha(ValeurProp, "3") == 0)
                        {
                            ValeurProp = "hms";
                        }
                        else
                        {
                            ValeurProp = "SAMJhms";
                        }
                        NomProp = "Prop_FichierVidageMenu5_FormatDateA";
                    }
                }
            }
            else if (VGaucheIni == 1 && VDroiteIni < 8 && Borland.Delphi.Units.System.Pos("_ORDREVIDAGE", nomMaj) > 0)
            {
                if (Borland.Delphi.Units.System.ha(ValeurProp, "") != 0)
                {
                    // A value that already contains |30% is left alone, so applying the rewrite
                    // twice does not append the suffix twice.
                    if (Borland.Delphi.Units.System.Pos("|30%", ValeurProp) == 0)
                    {
                        if (Borland.Delphi.Units.System.ha(nomMaj, "PROP_FICHIERVIDAGEMENU1_ORDREVIDAGE") == 0)
                        {
                            string valeur = ValeurProp;
                            string valeurCopie = ValeurProp;
                            // A '|' separator is added only when the value does not already end
                            // with one. For example, 1%1|2%0 becomes
                            // 1%1|2%0|25%0|26%0|27%0|28%0|29%0|30%0|.
                            if (valeur[(valeurCopie?.Length ?? 0) - 1] != '|')
                            {
                                ValeurProp = ValeurProp + "|";
                            }
                            ValeurProp = ValeurProp + "25%0|26%0|27%0|28%0|29%0|30%0|";
                        }
                        else if (Borland.Delphi.Units.System.ha(nomMaj, "PROP_FICHIERVIDAGEMENU2_ORDREVIDAGE") == 0)
                        {
                            string valeur = ValeurProp;
                            string valeurCopie = ValeurProp;
                            if (valeur[(valeurCopie?.Length ?? 0) - 1] != '|')
                            {
                                ValeurProp = ValeurProp + "|";
                            }
                            ValeurProp = ValeurProp + "25%0|26%0|27%0|28%0|29%0|30%0|";
                        }
                        else if (Borland.Delphi.Units.System.ha(nomMaj, "PROP_FICHIERVIDAGEMENU3_ORDREVIDAGE") == 0)
                        {
                            string valeur = ValeurProp;
                            string valeurCopie = ValeurProp;
                            if (valeur[(valeurCopie?.Length ?? 0) - 1] != '|')
                            {
                                ValeurProp = ValeurProp + "|";
                            }
                            ValeurProp = ValeurProp + "25%0|26%0|27%0|28%0|29%0|30%0|";
                        }
                        else if (Borland.Delphi.Units.System.ha(nomMaj, "PROP_FICHIERVIDAGEMENU4_ORDREVIDAGE") == 0)
                        {
                            string valeur = ValeurProp;
                            string valeurCopie = ValeurProp;
                            if (valeur[(valeurCopie?.Length ?? 0) - 1] != '|')
                            {
                                ValeurProp = ValeurProp + "|";
                            }
                            ValeurProp = ValeurProp + "25%0|26%0|27%0|28%0|29%0|30%0|";
                        }
                        else if (Borland.Delphi.Units.System.ha(nomMaj, "PROP_FICHIERVIDAGEMENU5_ORDREVIDAGE") == 0)
                        {
                            string valeur = ValeurProp;
                            string valeurCopie = ValeurProp;
                            if (valeur[(valeurCopie?.Length ?? 0) - 1] != '|')
                            {
                                ValeurProp = ValeurProp + "|";
                            }
                            ValeurProp = ValeurProp + "25%0|26%0|27%0|28%0|29%0|30%0|";
                        }
                    }
                }
                else
                {
                    // In this case the name and value stay unchanged, and the method reports
                    // false.
                    resultat = false;
                }
            }
            return resultat;
        }
    }
}
