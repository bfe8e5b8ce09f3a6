/*
 * Loads a text file line by line into an ArrayList, TextBox, ListBox or ListView, and returns the
 * number of lines loaded or a negative error code; each line can optionally be cut to a column
 * range and cleaned of tabs and leading spaces. The other static helpers size and place controls
 * and forms: they center one or two controls in their shared parent, place a form against the
 * primary screen or a calling form, size a label from a line height, and load an embedded bitmap
 * with a colour key. The ListView helpers take 1-based row and column numbers, where 0 can mean
 * "last" or "append", and convert them to the control's 0-based indexes. Caught exceptions are
 * stored in Borland.Delphi.Units.System.fx and then cleared, and are turned into a return value or
 * ignored.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.Collections;
using Borland.Delphi;
using Borland.Delphi.Units;

namespace fgeneral.Units {
    
    public sealed partial class fgeneral {

        /// <summary>
        /// Returns the count of lines added to the target, or an error code. -3 means the object
        /// type is unsupported or clearing or adding failed, -1 means the file size could not be
        /// read, and -2 means the file could not be opened or read. An empty file returns 0 and
        /// adds nothing. posdeb (1-based) and nbcar select the part of each line that is kept.
        /// infocharge picks the cleaning mode.
        /// </summary>
        public static Int32 STRINGOBJETCHARGEPOS(System.Object XStringObjet, string Pathnomfic, bool ajout, byte infocharge, Int32 posdeb, Int32 nbcar)  {
            System.Int32 result = 0;
            bool jusquafin = false;
            StreamReader lecteur = null;
            string ligne = "";
            string texte = "";
            FileInfo infofic = null;
            ListViewItem item = null;
            int longueur = 0;
            int taillefic = 0;
            int pos = 0;
            int erreur = 0;
            int typeobjet = 0;
            int nbcharge = 0;
            bool ajoutligne = false;
            int nbextrait = 0;
            // A negative start is treated the same as 0, which means no extraction.
            if (posdeb < 0) {
                posdeb = 0;
            }
            // These are the normalization rules. Start 0 with a nonzero count becomes start 1.
            // Start 1 with count 0 is the whole line, so it is reset to 0 and the cutting step is
            // skipped. After this, any nonzero nbcar goes with a start of at least 1.
            switch (posdeb) {
                case 0:
                    if (nbcar != 0) {
                        posdeb = 1;
                    }
                    break;
                default:
                    if ((nbcar == 0) && (posdeb == 1)) {
                        posdeb = 0;
                    }
                    break;
            }
            // A negative count means "up to this many characters, but accept a shorter remainder".
            // For example, start 5 and count -10 on an 8-character line keep characters 5 to 8.
            // With +10 the same line would become empty.
            if ((posdeb > 0) && (nbcar < 0)) {
                jusquafin = true;
                nbcar = (nbcar * (-1));
            }
            // Sets the type code used by every switch below: 1 ArrayList, 2 TextBox, 3 ListBox, 4
            // ListView. Any other object returns -3 before the file is touched.
            if (XStringObjet is ArrayList) {
                typeobjet = 1;
            } else {
                if (XStringObjet is TextBox) {
                    typeobjet = 2;
                } else {
                    if (XStringObjet is ListBox) {
                        typeobjet = 3;
                    } else {
                        if (XStringObjet is ListView) {
                            typeobjet = 4;
                        } else {
                            typeobjet = 0;
                        }
                    }
                }
            }
            if (typeobjet == 0) {
                result = -3;
            } else {
                texte = "";
                erreur = 0;
                nbcharge = 0;
                // Values above 3 fall back to 0. Mode 0 adds every line unchanged. Modes 1 to 3
                // drop lines that start out empty and clean the rest. Only mode 3 keeps lines that
                // become empty after cleaning. Modes 1 and 2 are handled identically here.
                if (infocharge > 3) {
                    infocharge = (byte)0;
                }
                // Paired with EndUpdate after the file is processed, so the ListView is not
                // redrawn for each added item.
                if (typeobjet == 4) {
                    (XStringObjet as ListView).BeginUpdate();
                }
                // In replace mode the target is emptied first. If that fails, the code is -3 and
                // the file is not read at all.
                if (!ajout) {
                    try {
                        switch (typeobjet) {
                            case 1:
                                {
                                    (XStringObjet as ArrayList).Clear();
                                }
                                break;
                            case 2:
                                {
                                    (XStringObjet as TextBox).Text = "";
                                }
                                break;
                            case 3:
                                {
                                    (XStringObjet as ListBox).Items.Clear();
                                }
                                break;
                            case 4:
                                {
                                    (XStringObjet as ListView).Items.Clear();
                                }
                                break;
                        }
                    } catch (System.Exception Xe) {
                        System.Object ExceptObjet = Xe is RuntimeWrappedException ? (Xe as RuntimeWrappedException).WrappedException : Xe;
                        Borland.Delphi.Units.System.fx = ExceptObjet;
                        erreur = -3;
                        Borland.Delphi.Units.System.fx = null;
                    }
                }
                if (erreur == 0) {
                    try {
                        // The file size is read first. An exception gives -1. A zero length skips
                        // reading, so the result is 0 and the target has only been cleared.
                        infofic = new FileInfo(Pathnomfic);
                        taillefic = (int)infofic.Length;
                        Borland.Delphi.TObjectHelper.Free(infofic);
                    } catch (System.Exception Xe) {
                        System.Object ExceptObjet = Xe is RuntimeWrappedException ? (Xe as RuntimeWrappedException).WrappedException : Xe;
                        Borland.Delphi.Units.System.fx = ExceptObjet;
                        taillefic = -1;
                        Borland.Delphi.Units.System.fx = null;
                    }
                    if (taillefic <= 0) {
                        if (taillefic < 0) {
                            erreur = -1;
                        }
                    } else {
                        // If the open fails, lecteur stays null with error -2. The loop condition
                        // tests erreur before Peek, so Peek is never called on the null reader.
                        try {
                            lecteur = new StreamReader(Pathnomfic, System.Text.Encoding.Default);
                        } catch (System.Exception Xe) {
                            System.Object ExceptObjet = Xe is RuntimeWrappedException ? (Xe as RuntimeWrappedException).WrappedException : Xe;
                            Borland.Delphi.Units.System.fx = ExceptObjet;
                            lecteur = null;
                            erreur = -2;
                            Borland.Delphi.Units.System.fx = null;
                        }
                        // Stops at the end of the stream (Peek returns -1) or at the first error.
                        // Lines read before an error stay in list-type targets.
                        while ((erreur == 0) && (lecteur.Peek() >= 0)) {
                            try {
                                ligne = lecteur.ReadLine();
                                ajoutligne = true;
                                longueur = (ligne == null) ? 0 : ligne.Length;
                                // Cutting applies only to non-empty lines when a start is set. For
                                // example, with start 3 on a 10-character line: count 0 keeps 8
                                // characters; count 4 keeps 4 because 3+4-1=6 is within 10. Start
                                // 8 with count 5 needs position 12, so it keeps nothing, or 3
                                // characters when the count was given as negative.
                                if ((longueur > 0) && (posdeb > 0)) {
                                    nbextrait = 0;
                                    if (nbcar == 0) {
                                        if (posdeb <= longueur) {
                                            nbextrait = ((longueur - posdeb) + 1);
                                        }
                                    } else {
                                        if (((posdeb + nbcar) - 1) > longueur) {
                                            if ((jusquafin == true) && (posdeb <= longueur)) {
                                                nbextrait = ((longueur - posdeb) + 1);
                                            }
                                        } else {
                                            nbextrait = nbcar;
                                        }
                                    }
                                    // When nothing can be extracted, the line becomes empty and is
                                    // then subject to the empty-line rules below.
                                    if (nbextrait == 0) {
                                        ligne = "";
                                    } else {
                                        // Passes the 1-based start and the computed count to hd.
                                        ligne = Borland.Delphi.Units.System.hd(ligne, posdeb, nbextrait);
                                    }
                                }
                                // Lines for which ha returns 0 against the empty string are
                                // dropped in every cleaning mode. Mode 0 keeps them.
                                if (Borland.Delphi.Units.System.ha(ligne, "") == 0) {
                                    if (infocharge != 0) {
                                        ajoutligne = false;
                                    }
                                } else {
                                    if (infocharge != 0) {
                                        // The length is taken again because the line may have been
                                        // cut above. Each tab position is passed to hg with a
                                        // space, converting the 1-based loop counter to a 0-based
                                        // index (pos - 1).
                                        if (Borland.Delphi.Units.System.Pos("\t", ligne) > 0) {
                                            longueur = (ligne == null) ? 0 : ligne.Length;
                                            for (pos = 1; pos <= longueur; pos++) {
                                                if (ligne[pos - 1] == '\t') {
                                                    Borland.Delphi.Units.System.hg(ref ligne, pos - 1, ' ');
                                                }
                                            }
                                        }
                                        // Only a line whose first character is a space is passed
                                        // through SUPESPACE with argument 1.
                                        if (ligne[0] == ' ') {
                                            ligne = SUPESPACE(ligne, 1);
                                        }
                                        // After cleaning, mode 3 keeps the line even if ha now
                                        // returns 0 for it. Modes 1 and 2 drop it.
                                        if ((infocharge != ((byte)3)) && (Borland.Delphi.Units.System.ha(ligne, "") == 0)) {
                                            ajoutligne = false;
                                        }
                                    }
                                }
                                // ArrayList, ListBox and ListView receive each line at once. The
                                // TextBox lines are collected in texte and assigned in a single
                                // step after the loop.
                                if (ajoutligne == true) {
                                    try {
                                        switch (typeobjet) {
                                            case 1:
                                                {
                                                    (XStringObjet as ArrayList).Add(ligne);
                                                }
                                                break;
                                            case 2:
                                                {
                                                    if (Borland.Delphi.Units.System.ha(texte, "") == 0) {
                                                        // Every line, the last one included, ends with CR
                                                        // LF, so the TextBox text ends with a line break.
                                                        texte = ligne + "\r" + "\n";
                                                    } else {
                                                        texte = ((texte + ligne) + "\r") + "\n";
                                                    }
                                                }
                                                break;
                                            case 3:
                                                {
                                                    (XStringObjet as ListBox).Items.Add(ligne);
                                                }
                                                break;
                                            case 4:
                                                {
                                                    item = new ListViewItem();
                                                    item.Text = ligne;
                                                    (XStringObjet as ListView).Items.Add(item);
                                                }
                                                break;
                                        }
                                        // Counts only lines actually added. Dropped empty lines
                                        // are not counted.
                                        nbcharge ++;
                                    } catch (System.Exception Xe) {
                                        System.Object ExceptObjet = Xe is RuntimeWrappedException ? (Xe as RuntimeWrappedException).WrappedException : Xe;
                                        Borland.Delphi.Units.System.fx = ExceptObjet;
                                        erreur = -3;
                                        Borland.Delphi.Units.System.fx = null;
                                    }
                                }
                            } catch (System.Exception Xe) {
                                System.Object ExceptObjet = Xe is RuntimeWrappedException ? (Xe as RuntimeWrappedException).WrappedException : Xe;
                                Borland.Delphi.Units.System.fx = ExceptObjet;
                                erreur = -2;
                                Borland.Delphi.Units.System.fx = null;
                            }
                        }
                        // Close is wrapped on its own, so a failure here does not change the
                        // result. When the open failed, calling Close on the null reader throws,
                        // and that exception is caught here too.
                        try {
                            lecteur.Close();
                        } catch (System.Exception Xe) {
                            System.Object ExceptObjet = Xe is RuntimeWrappedException ? (Xe as RuntimeWrappedException).WrappedException : Xe;
                            Borland.Delphi.Units.System.fx = ExceptObjet;
                            Borland.Delphi.Units.System.fx = null;
                        }
                        // The TextBox is filled only when no error occurred, so it never shows a
                        // partial load.
                        if ((erreur == 0) && (typeobjet == 2)) {
                            (XStringObjet as TextBox).Text = texte;
                        }
                    }
                }
                if (typeobjet == 4) {
                    (XStringObjet as ListView).EndUpdate();
                }
                // An error code replaces the count, so the caller cannot tell how many lines were
                // added before the failure.
                if (erreur != 0) {
                    nbcharge = erreur;
                }
                result = nbcharge;
            }
            return result;
        }

        /// <summary>
        /// Loads whole lines: start 0 and count 0 turn extraction off.
        /// </summary>
        public static Int32 STRINGOBJETCHARGE(System.Object XStringObjet, string Pathnomfic, bool ajout, byte infocharge)
        {
            System.Int32 result = fgeneral.STRINGOBJETCHARGEPOS(XStringObjet, Pathnomfic, ajout, infocharge, 0, 0);
            return result;
        }

        /// <summary>
        /// Acts only when M_PDA() returns true and GETHWND gives a non-zero handle. SetWindowPos is
        /// called only after SetForegroundWindow succeeds. devant selects -1 or -2 as its second
        /// argument, with zero position and size and flag value 3. Exceptions are swallowed.
        /// </summary>
        public static void FORMTOP(Form Xform, bool devant)  {
            IntPtr handle = IntPtr.Zero;
            if (FMateriel.Units.FMateriel.M_PDA() == true) {
                handle = GETHWND(Xform);
                if (handle != IntPtr.Zero) {
                    try {
                        if (SetForegroundWindow(handle) == true) {
                            if (devant == true) {
                                SetWindowPos(handle, -1, 0, 0, 0, 0, 3);
                            } else {
                                SetWindowPos(handle, -2, 0, 0, 0, 0, 3);
                            }
                        }
                    } catch (System.Exception Xe) {
                        System.Object ExceptObjet = Xe is RuntimeWrappedException ? (Xe as RuntimeWrappedException).WrappedException : Xe;
                        Borland.Delphi.Units.System.fx = ExceptObjet;
                        Borland.Delphi.Units.System.fx = null;
                    }
                }
            }
        }
        
        /// <summary>
        /// The height comes from the measured height of "X" in the label's font. For example, 3
        /// lines at 13 pixels give 3*13+1 = 40. A zero measurement or a non-positive line count
        /// leaves the height unchanged.
        /// </summary>
        public static void LABELHAUTEUR(Label XLabel, Int32 nblignes)  {
            Size taille;
            taille = TAILLETEXTE("X", XLabel.Font, true);
            if ((taille.Height > 0) && (nblignes > 0)) {
                XLabel.Height = ((nblignes * taille.Height) + 1);
            }
        }

        /// <summary>
        /// Uses the full bounds of the primary screen, not its working area.
        /// </summary>
        public static Int32 ECRANLARGEUR()
        {
            System.Int32 result = Screen.PrimaryScreen.Bounds.Width;
            return result;
        }
        
        public static Int32 ECRANHAUTEUR()
        {
            System.Int32 result = Screen.PrimaryScreen.Bounds.Height;
            return result;
        }

        /// <summary>
        /// Centers one control, or places two side by side, within their parent's client width. A
        /// positive width is applied to the control. A zero or negative width keeps the current
        /// width in the two-control case; in the one-control case, 0 fills the parent and a
        /// negative value keeps the current width. The top is set only when PosTopObjet &gt;= 0.
        /// </summary>
        public static void CENTREROBJET(System.Object FormObjet1, System.Object FormObjet2, Int32 LargeurObjet1, Int32 LargeurObjet2, Int32 PosTopObjet)  {
            Rectangle zone;
            Control Parent1 = null;
            Control Parent2 = null;
            Int32 largeurparent = 0;
            Int32 marge = 0;
            // Does nothing when both objects are null. Objects that are not Controls, or have no
            // parent, are treated as absent.
            if ((!(FormObjet1 == null)) || (!(FormObjet2 == null))) {
                if ((FormObjet1 != null) && (FormObjet1 is Control)) {
                    Parent1 = (FormObjet1 as Control).Parent;
                }
                if ((FormObjet2 != null) && (FormObjet2 is Control)) {
                    Parent2 = (FormObjet2 as Control).Parent;
                }
                if ((Parent1 != null) && (Parent2 != null)) {
                    // Two controls are laid out only when they share the same parent. If the
                    // parents differ, neither control is touched, because the single-control
                    // branches below are not reached.
                    if (object.Equals(Parent1, Parent2)) {
                        zone = Parent1.ClientRectangle;
                        largeurparent = zone.Width;
                        if (LargeurObjet1 > 0) {
                            (FormObjet1 as Control).Width = LargeurObjet1;
                        } else {
                            LargeurObjet1 = (FormObjet1 as Control).Width;
                        }
                        if (LargeurObjet2 > 0) {
                            (FormObjet2 as Control).Width = LargeurObjet2;
                        } else {
                            LargeurObjet2 = (FormObjet2 as Control).Width;
                        }
                        // When both controls fit, the free space is split into quarters: one on
                        // the left, two between the controls and one on the right. For example, a
                        // 400-wide parent with widths 100 and 140 leaves 160 free. If fz of 160/4
                        // gives 40, the first control goes at 40 and the second at 100+120 = 220,
                        // leaving 40 on the right.
                        if ((LargeurObjet1 + LargeurObjet2) < largeurparent) {
                            marge = ((Int32)Borland.Delphi.Units.System.fz((largeurparent - LargeurObjet1 - LargeurObjet2) / 4d));
                            (FormObjet1 as Control).Left = marge;
                            (FormObjet2 as Control).Left = ((FormObjet1 as Control).Width + (3 * marge));
                        } else {
                            // When the controls don't fit, the first gets fz of half the parent
                            // width and the second gets the rest. Their widths therefore add up to
                            // exactly the parent width, and they are placed edge to edge from 0.
                            LargeurObjet1 = ((Int32)Borland.Delphi.Units.System.fz(largeurparent / 2d));
                            LargeurObjet2 = (largeurparent - LargeurObjet1);
                            (FormObjet1 as Control).Width = LargeurObjet1;
                            (FormObjet2 as Control).Width = LargeurObjet2;
                            (FormObjet1 as Control).Left = 0;
                            (FormObjet2 as Control).Left = (FormObjet1 as Control).Width;
                        }
                        // A negative PosTopObjet (the overload passes -1 for the unused second
                        // control) leaves the vertical position unchanged.
                        if (PosTopObjet >= 0) {
                            (FormObjet1 as Control).Top = PosTopObjet;
                        }
                        if (PosTopObjet >= 0) {
                            (FormObjet2 as Control).Top = PosTopObjet;
                        }
                    }
                } else if (Parent1 != null) {
                    // Reached when only the first control has a parent, including when the second
                    // object is null. Width 0 makes the control as wide as the parent.
                    zone = Parent1.ClientRectangle;
                    largeurparent = zone.Width;
                    if (LargeurObjet1 > 0) {
                        (FormObjet1 as Control).Width = LargeurObjet1;
                    } else {
                        switch (LargeurObjet1) {
                            case 0:
                                {
                                    LargeurObjet1 = largeurparent;
                                    (FormObjet1 as Control).Width = LargeurObjet1;
                                }
                                break;
                            default:
                                {
                                    LargeurObjet1 = (FormObjet1 as Control).Width;
                                }
                                break;
                        }
                    }
                    // The control is centered with half the free space on each side. A control as
                    // wide as or wider than the parent is narrowed to the parent and placed at 0.
                    if (LargeurObjet1 < largeurparent) {
                        marge = ((Int32)Borland.Delphi.Units.System.fz((largeurparent - LargeurObjet1) / 2d));
                    } else {
                        (FormObjet1 as Control).Width = largeurparent;
                        marge = 0;
                    }
                    (FormObjet1 as Control).Left = marge;
                    if (PosTopObjet >= 0) {
                        (FormObjet1 as Control).Top = PosTopObjet;
                    }
                } else if (Parent2 != null) {
                    // Mirrors the single-control case for the second control when the first has no
                    // parent.
                    largeurparent = Parent2.ClientRectangle.Width;
                    if (LargeurObjet2 > 0) {
                        (FormObjet2 as Control).Width = LargeurObjet2;
                    } else {
                        switch (LargeurObjet2) {
                            case 0:
                                {
                                    LargeurObjet2 = largeurparent;
                                    (FormObjet2 as Control).Width = LargeurObjet2;
                                }
                                break;
                            default:
                                {
                                    LargeurObjet2 = (FormObjet2 as Control).Width;
                                }
                                break;
                        }
                    }
                    if (LargeurObjet2 < largeurparent) {
                        marge = ((Int32)Borland.Delphi.Units.System.fz((largeurparent - LargeurObjet2) / 2d));
                    } else {
                        (FormObjet2 as Control).Width = largeurparent;
                        marge = 0;
                    }
                    (FormObjet2 as Control).Left = marge;
                    if (PosTopObjet >= 0) {
                        (FormObjet2 as Control).Top = PosTopObjet;
                    }
                }
            }
        }

        /// <summary>
        /// Single-control form: the second object is null and its width -1, so only the Parent1
        /// branch can run.
        /// </summary>
        public static void CENTREROBJET(System.Object FormObjet1, Int32 LargeurObjet1, Int32 PosTopObjet)  {
            fgeneral.CENTREROBJET(FormObjet1, null, LargeurObjet1, -1, PosTopObjet);
        }
        
        /// <summary>
        /// Positions the form. Without a calling form, a non-negative margin is an absolute screen
        /// coordinate; a negative margin centers the form on the primary screen, less one pixel.
        /// With a calling form, margins and centering are relative to the caller's Top and Left.
        /// For example, an 800-wide screen and a 300-wide form use fz of 250.0 minus 1 as the left
        /// edge.
        /// </summary>
        public static void CENTRERFORM(Form XFormACentrer, Form XformAppelante, Int32 Margehaute, Int32 Margegauche)  {
            Int32 haut = 0;
            Int32 gauche = 0;
            if (XformAppelante == null) {
                if (Margehaute >= 0) {
                    haut = Margehaute;
                } else {
                    Rectangle ecran = Screen.PrimaryScreen.Bounds;
                    haut = ((Int32)(Borland.Delphi.Units.System.fz((ecran.Height - XFormACentrer.Height) / 2d) - 1));
                }
                if (Margegauche >= 0) {
                    gauche = Margegauche;
                } else {
                    gauche = ((Int32)(Borland.Delphi.Units.System.fz((Screen.PrimaryScreen.Bounds.Width - XFormACentrer.Width) / 2d) - 1));
                }
            } else {
                if (Margehaute >= 0) {
                    haut = Margehaute;
                } else {
                    haut = ((Int32)Borland.Delphi.Units.System.fz((XformAppelante.Height - XFormACentrer.Height) / 2d));
                }
                haut = (haut + XformAppelante.Top);
                if (Margegauche >= 0) {
                    gauche = Margegauche;
                } else {
                    gauche = ((Int32)Borland.Delphi.Units.System.fz((XformAppelante.Width - XFormACentrer.Width) / 2d));
                }
                gauche = (gauche + XformAppelante.Left);
            }
            // The result is clamped to 0. A form larger than the screen or the caller would
            // otherwise get a negative position, which can place it partly off screen.
            if (haut < 0) {
                haut = 0;
            }
            if (gauche < 0) {
                gauche = 0;
            }
            XFormACentrer.Top = haut;
            XFormACentrer.Left = gauche;
        }
        
        /// <summary>
        /// Replaces the PictureBox image with the named manifest resource from the assembly that
        /// defines the form's type. Pixels of colour (0,128,128) are keyed out and show the
        /// parent's background colour. The PictureBox is resized to the bitmap. A missing resource
        /// gives a null stream, which makes the Bitmap constructor throw; the catch swallows it and
        /// leaves the box without an image.
        /// </summary>
        public static void CHARGEIMAGEPICTUREBOXTRANSPARENT(Form XForm, PictureBox Xpicturebox, string NomImage)  {
            Bitmap image = null;
            Stream flux = null;
            Int32 largeur = 0;
            Int32 hauteur = 0;
            Graphics graphique = null;
            Rectangle zone;
            System.Drawing.Imaging.ImageAttributes attributs = null;
            SolidBrush pinceau = null;
            System.Drawing.Color couleurtransparente = new System.Drawing.Color();
            try {
                // The previous image is disposed before being dropped, so its GDI+ resources are
                // released instead of waiting for collection.
                if (Xpicturebox.Image != null) {
                    Xpicturebox.Image.Dispose();
                    Xpicturebox.Image = null;
                }
                Xpicturebox.BackColor = Xpicturebox.Parent.BackColor;
                flux = XForm.GetType().Assembly.GetManifestResourceStream(NomImage);
                image = new Bitmap(flux);
                if (image != null) {
                    couleurtransparente = Color.FromArgb(0, 128, 128);
                    largeur = image.Width;
                    hauteur = image.Height;
                    Xpicturebox.Width = largeur;
                    Xpicturebox.Height = hauteur;
                    zone = new Rectangle(0, 0, largeur, hauteur);
                    attributs = new System.Drawing.Imaging.ImageAttributes();
                    attributs.SetColorKey(couleurtransparente, couleurtransparente);
                    // The visible image is a new bitmap first filled with the back colour.
                    // DrawImage with the colour key then leaves that fill showing wherever the
                    // source has the key colour.
                    Xpicturebox.Image = new Bitmap(largeur, hauteur);
                    graphique = Graphics.FromImage(Xpicturebox.Image);
                    pinceau = new SolidBrush(Xpicturebox.BackColor);
                    graphique.FillRectangle(pinceau, 0, 0, largeur, hauteur);
                    graphique.DrawImage(image, zone, 0, 0, largeur, hauteur, GraphicsUnit.Pixel, attributs);
                    graphique.Dispose();
                    pinceau.Dispose();
                    image.Dispose();
                }
                // The stream is closed only after the source bitmap has been disposed, because a
                // Bitmap created from a stream needs that stream open for as long as the bitmap is
                // in use.
                flux.Close();
            } catch (System.Exception Xe) {
                System.Object ExceptObjet = Xe is RuntimeWrappedException ? (Xe as RuntimeWrappedException).WrappedException : Xe;
                Borland.Delphi.Units.System.fx = ExceptObjet;
                Borland.Delphi.Units.System.fx = null;
            }
        }
        
        /// <summary>
        /// Returns the ListView header height in pixels, or 0 when there is no handle, a call fails
        /// or the height is not positive. Message 4127 is sent through SendMessage or SendMessagePC
        /// depending on M_PDA(). The non-zero result is used as a window handle for GetWindowRect
        /// or GetWindowRectPC, and the height is Bottom minus Top.
        /// </summary>
        public static Int32 LISTVIEWHAUTEURHEADER(ListView XListView)  {
            Int32 result = 0;
            Int32 hauteur = 0;
            Int32 handleentete = 0;
            TRect rect = new TRect();
            IntPtr handle = GETHWND(XListView);
            if (handle != IntPtr.Zero) {
                try {
                    if (FMateriel.Units.FMateriel.M_PDA() == true) {
                        handleentete = SendMessage(handle, 4127, 0, 0);
                    } else {
                        handleentete = SendMessagePC(handle, 4127, 0, 0);
                    }
                } catch (System.Exception Xe) {
                    System.Object ExceptObjet = Xe is RuntimeWrappedException ? (Xe as RuntimeWrappedException).WrappedException : Xe;
                    Borland.Delphi.Units.System.fx = ExceptObjet;
                    handleentete = 0;
                    Borland.Delphi.Units.System.fx = null;
                }
            }
            if (handleentete != 0) {
                try {
                    if (FMateriel.Units.FMateriel.M_PDA() == true) {
                        GetWindowRect(((IntPtr)handleentete), ref rect);
                    } else {
                        GetWindowRectPC(((IntPtr)handleentete), ref rect);
                    }
                    hauteur = (rect.Bottom - rect.Top);
                } catch (System.Exception Xe) {
                    System.Object ExceptObjet = Xe is RuntimeWrappedException ? (Xe as RuntimeWrappedException).WrappedException : Xe;
                    Borland.Delphi.Units.System.fx = ExceptObjet;
                    hauteur = 0;
                    Borland.Delphi.Units.System.fx = null;
                }
                // Desktop builds add 2 pixels to a positive height. A zero or negative height
                // becomes 0.
                if (hauteur > 0) {
                    if (FMateriel.Units.FMateriel.M_PDA() == false) {
                        hauteur = (hauteur + 2);
                    }
                } else {
                    hauteur = 0;
                }
                result = hauteur;
            }
            return result;
        }
        
        /// <summary>
        /// Appends a column. Passing PremColonne true on the first call clears the existing
        /// columns, so a column set is built with one true call followed by false calls. Alignment
        /// 1 is right, 2 is center, and any other value is left. A negative width becomes 0.
        /// </summary>
        public static void LISTVIEWAJOUTCOLONNE(ListView Xlistview, string TitreColonne, Int32 largeurColonne, byte Alignement, bool PremColonne)  {
            if (PremColonne == true) {
                Xlistview.Columns.Clear();
            }
            if (largeurColonne < 0) {
                largeurColonne = 0;
            }
            switch (Alignement) {
                case 1:
                    {
                        Xlistview.Columns.Add(TitreColonne, largeurColonne, HorizontalAlignment.Right);
                    }
                    break;
                case 2:
                    {
                        Xlistview.Columns.Add(TitreColonne, largeurColonne, HorizontalAlignment.Center);
                    }
                    break;
                default:
                    {
                        Xlistview.Columns.Add(TitreColonne, largeurColonne, HorizontalAlignment.Left);
                    }
                    break;
            }
        }
        
        /// <summary>
        /// Widens the last column with a non-zero width so that the columns fill the client width,
        /// minus LARGEURSCROLLVERT() when VerticalScroll is true. Columns are only grown, never
        /// shrunk. For example, client 300 and scroll 16 leave 284. Widths 100, 0 and 120 total
        /// 220, so column 3 becomes 284-100 = 184. Zero-width columns are skipped.
        /// </summary>
        public static void LISTVIEWAJUSTE(ListView XListview, bool VerticalScroll)  {
            if (XListview != null) {
                int largeurcol = 0;
                Int32 largeurdispo = XListview.ClientRectangle.Width;
                if (VerticalScroll == true) {
                    largeurdispo = (largeurdispo - LARGEURSCROLLVERT());
                }
                int col;
                int nbcol;
                int dercol;
                int total;
                int largeurder;
                if (largeurdispo > 0) {
                    nbcol = XListview.Columns.Count;
                    if (nbcol > 0) {
                        total = 0;
                        dercol = 0;
                        largeurder = 0;
                        for (col = 1; col <= nbcol; col++) {
                            largeurcol = XListview.Columns[col - 1].Width;
                            if (largeurcol != 0) {
                                total = (total + largeurcol);
                                dercol = col;
                                largeurder = largeurcol;
                            }
                        }
                        if ((dercol > 0) && (total < largeurdispo)) {
                            total = (total - largeurder);
                            largeurder = (largeurdispo - total);
                            try {
                                XListview.Columns[dercol - 1].Width = largeurder;
                            } catch (System.Exception Xe) {
                                System.Object ExceptObjet = Xe is RuntimeWrappedException ? (Xe as RuntimeWrappedException).WrappedException : Xe;
                                Borland.Delphi.Units.System.fx = ExceptObjet;
                                Borland.Delphi.Units.System.fx = null;
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Returns the 1-based index of the first entry in SelectedIndices, or 0 when nothing is
        /// selected.
        /// </summary>
        public static Int32 LISTVIEWPREMSELECT(ListView XListview)  {
            System.Int32 result;
            if (XListview.SelectedIndices.Count > 0) {
                result = (XListview.SelectedIndices[0] + 1);
            } else {
                result = 0;
            }
            return result;
        }
        
        /// <summary>
        /// Clears every selection, then selects the 1-based row Index after scrolling it into view.
        /// Index 0 means the last row; with 5 items that is 0-based item 4. An out-of-range index
        /// leaves nothing selected.
        /// </summary>
        public static void LISTVIEWSELECTUN(Int32 Index, ListView XListview)  {
            int ligne = 0;
            int nbitems;
            nbitems = XListview.Items.Count;
            if (nbitems > 0) {
                for (ligne = 0; ligne < nbitems; ligne++) {
                    if (XListview.Items[ligne].Selected == true) {
                        XListview.Items[ligne].Selected = false;
                    }
                }
                if (Index == 0) {
                    Index = nbitems;
                }
                if (Index > 0 && Index <= nbitems) {
                    XListview.EnsureVisible(Index - 1);
                    XListview.Items[Index - 1].Selected = true;
                }
            }
        }
        
        /// <summary>
        /// Reads the cell at a 1-based column and row. Column 1 is the item text. Column k reads
        /// SubItems[k-1], because SubItems[0] holds the item text in WinForms. An out-of-range row
        /// or column returns an empty string.
        /// </summary>
        public static string INFOLISTVIEW(ListView XListview, Int32 Colonne, Int32 Index)  {
            Colonne--;
            int nbitems = 0;
            ListViewItem item = null;
            string info = "";
            nbitems = XListview.Items.Count;
            if ((Colonne > (-1)) && (Index <= nbitems) && (Index > 0) && (Colonne < XListview.Columns.Count)) {
                item = XListview.Items[Index - 1];
                if (Colonne == 0) {
                    info = item.Text;
                } else {
                    info = item.SubItems[Colonne].Text;
                }
            }
            return info;
        }
        
        /// <summary>
        /// Writes Info into a cell and returns true on success. With Insere true, Index 0 or
        /// count+1 appends a new row and 1 to count inserts before that row. With Insere false, 0
        /// means the last row and 1 to count overwrites a cell. Other indexes, bad columns and any
        /// exception return false.
        /// </summary>
        public static bool ECRITINFOLISTVIEW(ListView Xlistview, bool Insere, Int32 Colonne, Int32 Index, string Info)  {
            bool ok = false;
            ListViewItem item = null;
            int col = 0;
            int nbcol = 0;
            // Converts the column to 0-based. Below, -1 marks an invalid request, and the column
            // range test then rejects it.
            Colonne--;
            try {
                nbcol = Xlistview.Columns.Count;
                int nbitems = Xlistview.Items.Count;
                if (Index > 0) {
                    if (Index > nbitems) {
                        if (Index == (nbitems + 1) && Insere == true) {
                            Index = 0;
                        } else {
                            Colonne = (-1);
                        }
                    }
                } else if(Index == 0) {
                    // Index 0 without insertion targets the last row. On an empty list it stays 0,
                    // so reading row Index - 1 throws; the catch below turns that into false.
                    if (Insere == false) {
                        Index = nbitems;
                    }
                } else {
                    Colonne = (-1);
                }
                if ((Colonne >= 0) && (Colonne < nbcol)) {
                    // A new row gets one subitem for each column after the first. Info goes in the
                    // target column and "" in the others. For example, with 3 columns and 0-based
                    // column 2, the row is "", "", Info.
                    if ((Index == 0) && (Insere == true)) {
                        if (Colonne == 0) {
                            item = new ListViewItem(Info);
                        } else {
                            item = new ListViewItem("");
                        }
                        for (col = 1; col < nbcol; col++) {
                            if (col != Colonne) {
                                item.SubItems.Add("");
                            } else {
                                item.SubItems.Add(Info);
                            }
                        }
                        Xlistview.Items.Add(item);
                        ok = true;
                    } else if (Insere == false) {
                        item = Xlistview.Items[Index - 1];
                        if (Colonne == 0) {
                            item.Text = Info;
                        } else {
                            item.SubItems[Colonne].Text = Info;
                        }
                        ok = true;
                    } else {
                        // Inserting at Index - 1 pushes the existing row at that position, and all
                        // rows after it, down by one.
                        if (Colonne == 0) {
                            item = new ListViewItem(Info);
                        } else {
                            item = new ListViewItem("");
                        }
                        for (col = 1; col < nbcol; col++) {
                            if (col != Colonne) {
                                item.SubItems.Add("");
                            } else {
                                item.SubItems.Add(Info);
                            }
                        }
                        Xlistview.Items.Insert(Index - 1, item);
                        ok = true;
                    }
                }
            } catch (System.Exception Xe) {
                System.Object ExceptObjet = Xe is RuntimeWrappedException ? (Xe as RuntimeWrappedException).WrappedException : Xe;
                Borland.Delphi.Units.System.fx = ExceptObjet;
                Borland.Delphi.Units.System.fx = null;
            }
            return ok;
        }

        /// <summary>
        /// Removes the 1-based row index. Out-of-range values, including 0, return false and leave
        /// the list unchanged.
        /// </summary>
        public static bool SUPPRIMELISTVIEW(ListView Xlistview, Int32 index)
        {
            bool supprime = false;
            Int32 nbitems = 0;
            nbitems = Xlistview.Items.Count;
            if ((index > 0) && (index <= nbitems)) {
                Xlistview.Items.RemoveAt(index - 1);
                supprime = true;
            }
            return supprime;
        }
        
        /// <summary>
        /// Rewrites the text through UPCASESTR while typing. Setting Text moves the caret to the
        /// start, so the saved caret position is restored. Nothing is done while the caret is at
        /// position 0.
        /// </summary>
        public static void TESTSAISIECARMAJUS(TextBox ObjetAffiche)  {
            Int32 position = 0;
            string texte = "";
            position = ObjetAffiche.SelectionStart;
            if (position > 0) {
                texte = ObjetAffiche.Text;
                ObjetAffiche.Text = UPCASESTR(texte);
                ObjetAffiche.SelectionStart = position;
            }
        }
   }
}
