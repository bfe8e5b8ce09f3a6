/*
 * Adds configuration, file-viewing and exit routines to the main form, each driven by modal dialog
 * boxes and by values read from the property store. Export and reset share the settings file in
 * the program folder: export is refused while that file has no content, and a reset deletes it.
 * The export path first runs an import of the remote list of configurations and then lets the user
 * pick or type a target name before the export call. Other methods check the clock, read a byte
 * from an embedded resource, show an internal data file and write back edits, and decide whether
 * the user may leave a menu or the application.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace FPrin
{
  public partial class Formprin : Form
  {
    /// <summary>
    /// Export runs only after a successful list import (empty message, cancel flag returned true).
    /// The user then picks a name and the export call runs. Any message from either call is shown
    /// at the end, and "Exportation terminée" appears only when the export returned no message and
    /// a true cancel flag.
    /// </summary>
    internal void EXPORTERCONFIGURATION()
    {
      bool flag1 = true;
      string filenameConfig = FDeclar.Units.FDeclar.VG_GRepProg + "\\" + FDeclar.Units.FDeclar.VG_GNomFicIni;
      // A size of zero or less means no settings file has been written yet, so there is nothing to
      // export. ZEROCONFIGURATION deletes this file, so a reset blocks export until properties are
      // saved again.
      if (fgeneral.Units.fgeneral.TAILLEFIC(filenameConfig) <= 0)
      {
        FboitesDiverses.Units.FboitesDiverses.BOITESIMPLE((Form) this, (short) 0, "Information", "L'Exportation n'est pas disponible\nVous n'avez réalisé encore aucune modification", "", 0U, 0);
      }
      else
      {
        bool flag2 = false;
        // Pos1 is a status value each property read overwrites, so it is checked only right after
        // the reads whose failure matters.
        int Pos1 = 0;
        string str1 = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING("Prop_Autres_GestionConfig_NomConfig", ref Pos1);
        // A failed read or an empty configuration name falls back to a fixed default name.
        if (Pos1 != 0 || System.String.Compare(str1, "", StringComparison.Ordinal) == 0)
          str1 = "StockInPDA";
        string str2 = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING("Prop_Autres_GestionConfig_VersionConfig", ref Pos1);
        if (System.String.Compare(str2, "", StringComparison.Ordinal) != 0)
          str2 = "Version " + str2 + "\n";
        string str3 = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING("Prop_Autres_GestionConfig_DateDernModif", ref Pos1);
        if (System.String.Compare(str3, "", StringComparison.Ordinal) != 0)
          str3 = "Dernière Sauvegarde : \n" + str3;
        string str4 = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING("Prop_Autres_GestionConfig_NomRep", ref Pos1);
        // The directory auto-create flag is passed to the import call as its reinitialise
        // argument, and it is forced to false if the read fails.
        bool reinitDatCfg = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEBOOLEAN("Prop_Autres_GestionConfig_AutoCreerRep", ref Pos1);
        if (Pos1 != 0)
          reinitDatCfg = false;
        // The menu is hidden and the progress panel shown with its stop button focused, and
        // DoEvents repaints the form before the blocking import call.
        this.LabelEnCoursPollcom.Text = "";
        this.LabelInfoPollcom.Text = "";
        this.LabelCompteurPollcom.Text = "";
        this.ProgressBarCompteurPollcom.Visible = false;
        this.ProgressBarCompteurPollcom.Value = 0;
        this.Panneaumenu.Visible = false;
        this.BtnArretPollcom.Visible = true;
        this.BtnArretPollcom.Enabled = true;
        this.PanneauPollcom.Visible = true;
        this.BtnArretPollcom.Focus();
        Application.DoEvents();
        string str5 = "";
        string fileMessageInfosGO = FDeclar.Units.FDeclar.VG_GNomficLst;
        string fichierDATA = FDeclar.Units.FDeclar.VG_GRepDat + "\\" + fileMessageInfosGO;
        bool cancel = false;
        string str6 = FPrin.Units.FPrin.IMPORTERLISTECONFIGURATIONSGO(str4, fileMessageInfosGO, reinitDatCfg, ref cancel);
        this.BtnArretPollcom.Visible = false;
        Application.DoEvents();
        if (System.String.Compare(str6, "", StringComparison.Ordinal) == 0 && cancel == flag1)
        {
          this.LabelEnCoursPollcom.Text = "";
          this.LabelInfoPollcom.Text = "";
          this.LabelCompteurPollcom.Text = "";
          string str7 = str1;
          int compteur = 0;
          // An empty result means no remote configurations are listed, and the else branch then
          // asks for a name once, with no list.
          string str8 = FPrin.Units.FPrin.LISTECONFIGURATIONS(fichierDATA, str1, ref compteur);
          if (System.String.Compare(str8, "", StringComparison.Ordinal) != 0)
          {
            // "Nouveau Nom" is put at the front of the list, so choice 1 always means "type a new
            // name". For that reason a positive compteur is moved up by one before it is used as
            // the first preselected line.
            string str9 = ";Nouveau Nom;" + str8;
            if (compteur > 0)
              ++compteur;
            // Upper-cased and wrapped in separators so one search for ";NAME;" finds only whole
            // names. With names "A;AB", typing "B" looks for ";B;" in ";A;AB;" and is not matched.
            string str10 = fgeneral.Units.fgeneral.MAJUS(";" + str8 + ";");
            int num = 1;
            // The loop repeats while num stays non-zero. It ends when a name is accepted, a
            // replacement is confirmed, or the list box returns zero or less.
            do
            {
              str5 = "";
              if (compteur > 0)
              {
                // Only the first pass preselects compteur. Later passes preselect the user's
                // previous choice num.
                num = FboitesDiverses.Units.FboitesDiverses.BOITEINFOLISTE((Form) this, (short) 10, "Configurations existantes", "Sélectionnez une ligne de la liste pour remplacer un fichier Distant existant\nOu Sélectionnez Nouveau Nom", "", "", compteur, str9, 1U, 1);
                compteur = 0;
              }
              else
                num = FboitesDiverses.Units.FboitesDiverses.BOITEINFOLISTE((Form) this, (short) 10, "Configurations existantes", "Sélectionnez une ligne de la liste pour remplacer un fichier Distant existant\nOu Sélectionnez Nouveau Nom", "", "", num, str9, 1U, 1);
              if (num > 0)
              {
                if (num == 1)
                {
                  // "\0" is the marker for "no name". It is reset to the default name so the
                  // prompt never opens on the marker.
                  if (System.String.Compare(str7, "\0", StringComparison.Ordinal) == 0)
                    str7 = str1;
                  str7 = FboitesDiverses.Units.FboitesDiverses.BOITESAISIEPROMPT((Form) this, (short) 0, "Exportation", "Nom du fichier d'Export\n\n" + str1 + "\n" + str2 + str3 + "\n" + "\n" + FDeclar.Units.FDeclar.VG_GNomAppli + " V" + "1.08", "", "", "", str7, "$12", 1, (short) 0, 1U, 1);
                  if (System.String.Compare(str7, "\0", StringComparison.Ordinal) != 0)
                  {
                    // Anything from the first dot on is dropped, so "Stock.cfg" becomes "Stock". A
                    // name that starts with a dot, such as ".cfg", becomes the no-name marker, and
                    // the list is shown again.
                    int startIndex = (int) str7.IndexOf('.');
                    if (startIndex >= 0)
                    {
                      if (startIndex == 0)
                        str7 = "\0";
                      else
                        str7 = str7.Substring(0, startIndex);
                    }
                  }
                  if (System.String.Compare(str7, "\0", StringComparison.Ordinal) != 0)
                  {
                    // A name already in the list is refused here. Replacing an existing name has
                    // to go through selecting it, which asks for confirmation.
                    if (str10.IndexOf(";" + fgeneral.Units.fgeneral.MAJUS(str7) + ";", StringComparison.Ordinal) >= 0)
                    {
                      FboitesDiverses.Units.FboitesDiverses.BOITESIMPLE((Form) this, (short) 0, "Information", "Le fichier " + str7 + " existe déjà dans la liste", "", 0U, 0);
                    }
                    else
                    {
                      // Typing the reserved entry name clears the input. The continue goes to the
                      // loop test with num still 1, so the list reopens.
                      if (System.String.Compare(fgeneral.Units.fgeneral.MAJUS(str7), fgeneral.Units.fgeneral.MAJUS("Nouveau Nom"), StringComparison.Ordinal) == 0)
                      {
                        str7 = "\0";
                        continue;
                      }
                      // Setting num to zero ends the loop with the new file name and its ".Cfg"
                      // extension ready.
                      num = 0;
                      str5 = str7 + ".Cfg";
                    }
                  }
                }
                else
                {
                  // Choice num is read as field num+1 because the list string has a separator and
                  // "Nouveau Nom" before the remote names.
                  str5 = fgeneral.Units.fgeneral.RENVCHAMP(str9, ';', (short) (num + 1));
                  if (System.String.Compare(str5, "", StringComparison.Ordinal) != 0)
                  {
                    string Str1 = str5;
                    str5 = str5 + ".Cfg";
                    // Only a "Oui" answer ends the loop. "Non" reopens the list, and str5 is
                    // cleared at the top of the next pass.
                    if (FboitesDiverses.Units.FboitesDiverses.BOITEINFO((Form) this, (short) 0, "Confirmation", "Remplacer le fichier Distant existant\n" + Str1 + " ?", "Non", "Oui", 0U, 2) == flag1)
                      num = 0;
                  }
                }
              }
              else
                num = 0;
            }
            while (num != 0);
          }
          else
          {
            str5 = "";
            // With no remote list the prompt is shown once, preset to the configuration name. A
            // cancelled or invalid entry leaves str5 empty, so no export happens.
            string str9 = FboitesDiverses.Units.FboitesDiverses.BOITESAISIEPROMPT((Form) this, (short) 0, "Exportation", "Nom du fichier d'Export\n\n" + str1 + "\n" + str2 + str3 + "\n" + "\n" + FDeclar.Units.FDeclar.VG_GNomAppli + " V" + "1.08", "", "", "", str7, "$12", 1, (short) 0, 1U, 1);
            if (System.String.Compare(str9, "\0", StringComparison.Ordinal) != 0)
            {
              int startIndex = (int) str9.IndexOf('.');
              if (startIndex >= 0)
              {
                if (startIndex == 0)
                  str9 = "\0";
                else
                  str9 = str9.Substring(0, startIndex);
              }
              // The reserved entry name is refused here too, even though no list is shown in this
              // branch.
              if (System.String.Compare(fgeneral.Units.fgeneral.MAJUS(str9), fgeneral.Units.fgeneral.MAJUS("Nouveau Nom"), StringComparison.Ordinal) == 0)
                str9 = "\0";
            }
            if (System.String.Compare(str9, "\0", StringComparison.Ordinal) != 0)
              str5 = str9 + ".Cfg";
          }
          if (System.String.Compare(str5, "", StringComparison.Ordinal) != 0)
          {
            this.BtnArretPollcom.Visible = true;
            this.BtnArretPollcom.Enabled = true;
            this.BtnArretPollcom.Focus();
            Application.DoEvents();
            // The stop button is shown again so the user can interrupt the export. The returned
            // cancel flag becomes the success flag tested at the end.
            str6 = FPrin.Units.FPrin.EXPORTERUNECONFIGURATIONGO(str4, str5, ref cancel);
            flag2 = cancel;
            this.BtnArretPollcom.Visible = false;
            Application.DoEvents();
          }
        }
        if (System.String.Compare(str6, "", StringComparison.Ordinal) != 0)
          FboitesDiverses.Units.FboitesDiverses.BOITESIMPLE((Form) this, (short) 0, "Information", str6, "", 0U, 0);
        this.Panneaumenu.Visible = true;
        this.PanneauPollcom.Visible = false;
        // The completion message is shown only when no message came back and the export's cancel
        // flag was true.
        if (System.String.Compare(str6, "", StringComparison.Ordinal) != 0 || !flag2)
          return;
        FboitesDiverses.Units.FboitesDiverses.BOITESIMPLE((Form) this, (short) 0, "Information", "Exportation terminée", "", 0U, 2);
      }
    }

    internal void ZEROCONFIGURATION()
    {
      // A non-empty result lists internal files that block a reset, and it is shown as the reason.
      string str = FPrin.Units.FPrin.FICHIERSINTERNESPRESENTS();
      if (System.String.Compare(str, "", StringComparison.Ordinal) != 0)
      {
        FboitesDiverses.Units.FboitesDiverses.BOITESIMPLE((Form) this, (short) 0, "Information", str + "\n" + "Une remise à zéro n'est pas réalisable", "", 0U, 0);
      }
      else
      {
        // Two confirmations are needed. Declining either one leaves everything unchanged.
        if (!FboitesDiverses.Units.FboitesDiverses.BOITEINFO((Form) this, (short) 0, "Configuration par défaut", "Confirmer la remise à zéro\ncomplète de la configuration\n\nToutes les propriétés seront repositionnées à leur valeur par défaut", "", "Mise à Zéro", 0U, 2) || !FboitesDiverses.Units.FboitesDiverses.BOITEINFO((Form) this, (short) 0, "Configuration par défaut", "Confimez à nouveau la remise à zéro", "Non", "Oui", 0U, 2))
          return;
        this.FERMERCABDECODEUR();
        // The menu's previous enabled state is saved so that it is restored, not forced on, after
        // the reset.
        bool enabled = this.Panneaumenu.Enabled;
        this.Panneaumenu.Enabled = false;
        FboitesDiverses.Units.FboitesDiverses.BOITEMSGOUVRE((Form) this, (short) ((int) this.Height - 100), "\nRestauration des propriétés", 0, 1U, 1);
        // Properties are reset first, and then every setting that depends on them (theme, hotkeys,
        // function keys, phone, signature, laser wedge) is applied again from the new values.
        this.PROPRIETESINIT();
        this.LIREINITHEME(false);
        fgeneral.Units.fgeneral.BACKLIGHT(true);
        FPrin.Units.FPrin.AFFECTEHOTKEYNOMCONFIG();
        FPrin.Units.FPrin.AFFECTATIONTOUCHESFONCTION();
        FPrin.Units.FPrin.AFFECTATIONTELEPHONE((Form) this);
        FPrin.Units.FPrin.AFFECTATIONSIGNATURE();
        FPrin.Units.FPrin.AFFECTATIONLASERWEDGE();
        FPrin.Units.FPrin.TESTEFICHIERSINTERNES();
        fgeneral.Units.fgeneral.BACKLIGHT(true);
        FboitesDiverses.Units.FboitesDiverses.BOITEMSGFERMEDELAI(500);
        this.Panneaumenu.Enabled = enabled;
        // Deleting the settings file makes the defaults the saved state, and it also stops export
        // until something is changed again.
        fgeneral.Units.fgeneral.EFFACEFIC(FDeclar.Units.FDeclar.VG_GRepProg + "\\" + FDeclar.Units.FDeclar.VG_GNomFicIni);
        this.SUPPRIMERIMPORTFICHIERSLIBELLE((byte) 1);
        FboitesDiverses.Units.FboitesDiverses.BOITESIMPLE((Form) this, (short) 0, "Information", "La configuration par défaut est active", "", 0U, 2);
      }
    }

    internal void INFOTERMINAL()
    {
      FboitesDiverses.Units.FboitesDiverses.BOITEINFOTEXTE((Form) this, (short) 26, "Matériel", fgeneral.Units.fgeneral.TESTMATERIELAFFGEN(1), 0U, 1);
    }

    /// <summary>
    /// Returns true at once when TPPDA is false. Otherwise it keeps asking for the date and time
    /// until the clock passes a fixed threshold, or until the user cancels when Annuler allows it.
    /// </summary>
    internal bool DATECOUROK(bool Annuler)
    {
      if (!fgeneral.Units.fgeneral.TPPDA())
        return true;
      // num is 0 to keep asking, 1 when the date is accepted and 2 when the user gave up. Only 1
      // gives true.
      byte num = 0;
      string str1 = fgeneral.Units.fgeneral.FORMATDATEHEURE('D', "SAMJ");
      do
      {
        // An ordinal comparison of the formatted date against a fixed eight-digit threshold. A
        // lower value means the clock counts as unset.
        if (System.String.Compare(str1, "20170303", StringComparison.Ordinal) < 0)
        {
          fgeneral.Units.fgeneral.BEEPSYSTEME((byte) 2);
          // An empty dialog result ends the loop only when Annuler is true. Otherwise the date is
          // read again and checked again.
          if (System.String.Compare(fdateheure.Units.fdateheure.BOITEDATEHEUREGEN((Form) this, (short) 0, "Mettez la date et l'heure à jour", "", ""), "", StringComparison.Ordinal) == 0 && Annuler)
            num = (byte) 2;
          Application.DoEvents();
          if (num == 0)
            str1 = fgeneral.Units.fgeneral.FORMATDATEHEURE('D', "SAMJ");
        }
        else
          num = (byte) 1;
      }
      while (num == 0);
      return num == (byte) 1;
    }

    /// <summary>
    /// Returns true only when byte 192 of the embedded bitmap resource equals 57. Any exception,
    /// including a null stream for a missing resource, gives false.
    /// </summary>
    internal bool IMAGEINFO()
    {
      bool flag;
      try
      {
        string name = "cyvilix-dalnevo-223x86-transparent.bmp";
        Stream manifestResourceStream = this.GetType().Assembly.GetManifestResourceStream(name);
        byte[] numArray = new byte[1];
        manifestResourceStream.Seek(192L, SeekOrigin.Begin);
        manifestResourceStream.Read(numArray, 0, 1);
        flag = numArray[0] == (byte) 57;
        manifestResourceStream.Close();
      }
      catch (Exception ex)
      {
        // The exception is unwrapped, stored in the shared exception field and then cleared, so
        // nothing stays in that field after the catch.
        object exception = ex is RuntimeWrappedException ? ((RuntimeWrappedException) ex).WrappedException : ex;
        Borland.Delphi.Units.System.fx = exception;
        flag = false;
        Borland.Delphi.Units.System.fx = null;
      }
      return flag;
    }

    /// <summary>
    /// Shows the internal file for menu '1' to '5' and then updates the stored position, counters
    /// and labels when the data changed. Any other MenuNum returns at once.
    /// </summary>
    internal void VISUALISERFICHIER(char MenuNum, char MenuLettre)
    {
      bool flag = true;
      byte MenuMinus;
      switch (MenuNum)
      {
        case '1':
          MenuMinus = (byte) 1;
          break;
        case '2':
          MenuMinus = (byte) 2;
          break;
        case '3':
          MenuMinus = (byte) 3;
          break;
        case '4':
          MenuMinus = (byte) 4;
          break;
        case '5':
          MenuMinus = (byte) 5;
          break;
        default:
          MenuMinus = (byte) 0;
          break;
      }
      if (MenuMinus <= (byte) 0)
        return;
      bool flag2 = false;
      // Pos1 is the FICHIERINTERNENBENREG value before viewing. It is compared again afterwards to
      // find out whether the viewer changed the file.
      int Pos1 = FPrin.Units.FPrin.FICHIERINTERNENBENREG(MenuNum);
      // The saved position is kept within 0..Pos1. For example, with Pos1 = 10 a saved 15 is reset
      // to 0, and so is a negative value.
      if (FDeclar.Units.FDeclar.VG_GTabInfoMenu[(int) MenuMinus].DernPosEnreg < 0)
        FDeclar.Units.FDeclar.VG_GTabInfoMenu[(int) MenuMinus].DernPosEnreg = 0;
      if (FDeclar.Units.FDeclar.VG_GTabInfoMenu[(int) MenuMinus].DernPosEnreg > Pos1)
        FDeclar.Units.FDeclar.VG_GTabInfoMenu[(int) MenuMinus].DernPosEnreg = 0;
      byte num1;
      int Pos2 = 0;
      int Pos3 = 0;
      if (Pos1 <= 0)
      {
        num1 = (byte) 0;
        Pos2 = 0;
        Pos3 = 0;
      }
      else
        num1 = FPrin.Units.FPrin.RECHINDEXCOMMUNSPOSDEBFINENREG(MenuMinus, ref Pos2, ref Pos3);
      int Pos4;
      int num2;
      // When the search returns 0 the viewer opens at Pos2 and edits the file in place. Otherwise
      // it opens at 0 in the mode that works on a separate view file.
      if (num1 == (byte) 0)
      {
        num2 = 0;
        Pos4 = Pos2;
      }
      else
      {
        num2 = 1;
        Pos4 = 0;
      }
      FfichierAffiche.Units.FfichierAffiche.BOITEFICHIERAFFICHE((Form) this, (short) -1, MenuNum, Pos4, num2 != 0);
      if (num2 == 1 && Pos3 > 0)
      {
        string fichierNomDATA = FDeclar.Units.FDeclar.VG_GRepDat + "\\" + FDeclar.Units.FDeclar.VG_GNomficVis;
        int Pos5 = FPrin.Units.FPrin.FICHIERVISUNBENREG();
        // A view file whose value from FICHIERVISUNBENREG differs from Pos3 is copied back into
        // the internal file and counts as a change. An unchanged view file is just deleted.
        if (Pos3 != Pos5)
        {
          flag2 = true;
          string fichierNomRefDiff = FDeclar.Units.FDeclar.VG_GTabInfoMenu[(int) MenuMinus].PathNomficInterne;
          FBase.Units.FBase.BF_COPIEFICVERSFICDIFF(fichierNomDATA, fichierNomRefDiff, (short) 435, (short) 435, ref Pos2, Pos3, 0, 0, "", "", true);
        }
        else
          fgeneral.Units.fgeneral.EFFACEFIC(fichierNomDATA);
      }
      if (Pos1 > 0)
      {
        int Pos5 = FPrin.Units.FPrin.FICHIERINTERNENBENREG(MenuNum);
        if (Pos1 != Pos5)
          flag2 = true;
        // If the file is now empty, its signature and date data are cleared and its flag and
        // labels are refreshed, so the menu no longer shows a file.
        if (Pos5 <= 0)
        {
          FPrin.Units.FPrin.EFFACEFICSIGNATURE(MenuNum);
          FDeclar.Units.FDeclar.ECRITFICDATEMEMVIDE(MenuNum);
          FPrin.Units.FPrin.POSITIONNERFLAGFICHIERINTERNE(MenuNum);
          FPrin.Units.FPrin.RAFRAICHIRLIBELLESFICHIER(MenuNum, MenuLettre);
        }
      }
      else
        FDeclar.Units.FDeclar.VG_GTabInfoMenu[(int) MenuMinus].DernPosEnreg = 0;
      // flag is always true, so the counters and labels are refreshed only when a change was
      // found.
      if (flag2 != flag)
        return;
      FDeclar.Units.FDeclar.VG_GTabInfoMenu[(int) MenuMinus].DernPosEnreg = 0;
      FPrin.Units.FPrin.COMPTEURAFFECTE(MenuMinus);
      this.AFFICHENBENREG(MenuMinus);
      this.AFFICHEDOSSIER(MenuNum);
    }

    /// <summary>
    /// Returns false only to block leaving a menu whose internal file is still present. This
    /// happens when the menu's VidageVisible property is true and its TestRetour value is 1 (exit
    /// always refused) or 3 (the user is asked). A '?' result from MENUNUM_SURLETTRE skips all
    /// checks.
    /// </summary>
    internal bool TESTRETOUR(char MenuLettre)
    {
      bool flag1 = true;
      bool flag2 = true;
      char ch = FPrin.Units.FPrin.MENUNUM_SURLETTRE(MenuLettre);
      int Pos = 0;
      if (ch != '?')
      {
        bool vidageVisible = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEBOOLEAN("Prop_Menu" + Convert.ToString(ch) + "_VidageVisible", ref Pos);
        if (vidageVisible == flag1)
        {
          int testRetour = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEINTEGER("Prop_Menu" + Convert.ToString(ch) + "_TestRetour", ref Pos);
          if (Pos == 0 && (testRetour == 1 || testRetour == 3) && FPrin.Units.FPrin.FICHIERINTERNEPRESENT(ch) == flag1)
          {
            string message = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING("Prop_Menu" + Convert.ToString(ch) + "_TestRetourMessage", ref Pos);
            if (string.IsNullOrEmpty(message))
              message = "Vous avez un Fichier présent";
            // '|' in the stored message stands for a line break.
            message = message.Replace('|', '\n');
            if (testRetour == 1)
            {
              FboitesDiverses.Units.FboitesDiverses.BOITESIMPLE((Form) this, (short) 0, "Information", message + "\n\n" + "Sortie interdite", "", 0U, 0);
              flag2 = false;
            }
            else
              flag2 = FboitesDiverses.Units.FboitesDiverses.BOITEINFO((Form) this, (short) 0, "Information", message + "\n" + "Quitter quand même ?", "Non", "Oui", 0U, 2);
          }
        }
      }
      return flag2;
    }

    /// <summary>
    /// Returns 0 to stay, 1 when TESTPASSE succeeds and 2 when SORTIEAPPLI succeeds. Without the
    /// UtilisateurSortie property, TESTPASSE is the only way out and no choice box is shown.
    /// </summary>
    internal byte CHOIXSORTIE()
    {
      byte num;
      int Pos = 0;
      if (Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEBOOLEAN("Prop_Autres_UtilisateurSortie", ref Pos) != true)
        return this.TESTPASSE() == true ? (byte) 1 : (byte) 0;
      // A return of 1 goes through TESTPASSE and a return of 2 through SORTIEAPPLI. Any other
      // result, including cancel, gives 0.
      switch (FboitesDiverses.Units.FboitesDiverses.BOITEOUINONANNULER((Form) this, (short) 0, "Sortie", "Quitter ferme " + FDeclar.Units.FDeclar.VG_GNomAppli, "Annuler", "Configuration", "Quitter", 2U, 2))
      {
        case 1:
          num = this.TESTPASSE() == true ? (byte) 1 : (byte) 0;
          break;
        case 2:
          num = this.SORTIEAPPLI() == true ? (byte) 2 : (byte) 0;
          break;
        default:
          num = (byte) 0;
          break;
      }
      return num;
    }
  }
}
