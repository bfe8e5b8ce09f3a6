/*
 * Builds a command file with one fetch line for each selected label-import key. It runs the
 * communication tool over that file, converts fetched files where a key asks for it, and reports
 * the state of each key's local file. A second routine lists the settings and file state of the
 * eight keys and lets the user delete a key's local file. Both import routines read the import
 * table and directories held in FDeclar, and both swap the menu panel for the communication panel
 * while the tool runs. The remaining routines import a licence list through the same panel, repeat
 * a date-and-time dialog, close the dialog helpers before closing the form, and compare a
 * character-code sum.
 */
namespace FPrin {
  public partial class Formprin : System.Windows.Forms.Form {
    /// <summary>
    /// ListeInclus holds the digits of the keys to import, and MenuNum picks the menu whose
    /// properties give the overwrite and confirm settings. With 'Z', every active key that is not
    /// excluded is imported and ListeInclus is ignored. Keys are numbered 1 to 8 and tested with
    /// Contains on their digit, so "135" selects keys 1, 3 and 5, and other characters select
    /// nothing.
    /// </summary>
    internal void IMPORTERFICHIERSLIBELLE ( string ListeInclus, char MenuNum ) {
      int activeKeyCount = 0;
      int propError = 0;
      string prefix = "";
      string suffix = "";
      bool selected;
      int index;
      bool cancelled;
      bool writeOk;
      int lineCount;
      int nextLine;
      string message;
      string telFile;
      string importDir;
      string targetFile;
      bool reload;
      string remoteDir;
      string remoteFile;
      string keyFileName;
      string keyName;
      string lastRemoteDir;
      string convFileName;
      bool yesToAll;
      bool variableType;
      bool overwrite;
      byte answer;
      byte reportStatus;
      byte reportFlags;
      int recordLength;
      int recordCount;
      int checkResult;
      byte pollResult;
      string indexText;
      string confirmText;
      string statusText;
      string menuName = "";
      string variablePrompt;
      string scannedValue;
      bool showStatus;
      int convType;
      bool[] toConvert = new bool[8];

      // toConvert marks keys whose fetched file goes to a conversion file. It drives the
      // conversion pass and the later deletion of those files.
      for (index = 1; index <= 8; index++) {
        toConvert[index - 1] = false;
      }

      // 'Z' clears the list so that the later Length and Contains tests treat the run as all keys.
      // An empty list with any other menu does nothing. A menu character other than '0', '1' to
      // '5' or 'Y' also returns, because menuName stays empty.
      if (string.IsNullOrEmpty(ListeInclus) || MenuNum == 'Z') {
        ListeInclus = "";
        if (MenuNum != 'Z') {
          return;
        }
      } else {
        if (MenuNum == '0') {
          menuName = "MenuPrin";
        } else if (MenuNum >= '1' && MenuNum <= '5') {
          menuName = "Menu" + MenuNum;
        } else if (MenuNum == 'Y') {
          menuName = "MenuInter";
        }
        if (string.IsNullOrEmpty(menuName)) {
          return;
        }
      }

      reportStatus = 0;
      reportFlags = 0;
      // The call fills activeKeyCount. A non-empty result is an error: it skips the whole import
      // and is shown in the report box at the end, and so is the case of no active key.
      message = FDeclar.Units.FDeclar.CHARGEIMPORTERFICHIERSLIBELLE(ref activeKeyCount);
      if (string.IsNullOrEmpty(message) && activeKeyCount == 0) {
        message = "Vous n'avez aucune clef d'Import active donc pas de fichier à Importer";
      }

      if (string.IsNullOrEmpty(message)) {
        if (!string.IsNullOrEmpty(ListeInclus)) {
          // Overwrite and confirm apply only when a key list is given. With 'Z', overwrite stays
          // false, so the user is asked about existing files. Declining the confirmation returns
          // without any report.
          overwrite = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEBOOLEAN("Prop_" + menuName + "_Importer_Ecraser", ref propError);
          confirmText = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING("Prop_" + menuName + "_Importer_Confirmer", ref propError);
          if (!string.IsNullOrEmpty(confirmText) && !FboitesAutres.Units.FboitesAutres.BOITEAINFO(this, 0, "Confirmation", confirmText, "", "", 0u, 2)) {
            return;
          }
        } else {
          overwrite = false;
        }

        // The command file is passed to EFFACEFIC before any line is written and again at the end,
        // so each run works from its own lines.
        telFile = FDeclar.Units.FDeclar.VG_GRepDat + "\\" + FDeclar.Units.FDeclar.VG_GNomFicTel;
        fgeneral.Units.fgeneral.EFFACEFIC(telFile);
        // On the handheld the import directory is prefixed with the "D:" drive for the transfer
        // tool. On other platforms the configured path is given in the script's folder form.
        if (fgeneral.Units.fgeneral.TPPDA()) {
          importDir = "D:" + FDeclar.Units.FDeclar.VG_GRepImport;
        } else {
          importDir = FPrin.Units.FPrin.REPLOCALSCRIPT(FDeclar.Units.FDeclar.VG_GRepImport);
        }

        yesToAll = false;
        lineCount = 0;
        writeOk = true;
        lastRemoteDir = "";
        cancelled = false;

        // Selection rule, which must match the status loop further down: with a list, a key must
        // be listed and Actif; without one, it must be Actif and not Exclus.
        for (index = 1; index <= 8; index++) {
          indexText = index.ToString();
          if (!string.IsNullOrEmpty(ListeInclus)) {
            if (ListeInclus.Contains(indexText)) {
              selected = FDeclar.Units.FDeclar.VG_GTabInfoImportLib[index - 1].Actif;
            } else {
              selected = false;
            }
          } else {
            selected = FDeclar.Units.FDeclar.VG_GTabInfoImportLib[index - 1].Actif;
            if (selected && FDeclar.Units.FDeclar.VG_GTabInfoImportLib[index - 1].Exclus) {
              selected = false;
            }
          }

          if (selected) {
            remoteDir = FDeclar.Units.FDeclar.VG_GTabInfoImportLib[index - 1].NomRep;
            // Both names pass through TRANSFORMENOMFICVARIABLE with a flag that is true only for
            // 'Z'. lastRemoteDir follows every selected key, whether reloaded or not, and gives
            // the folder of the closing line written after the loop.
            remoteDir = FPrin.Units.FPrin.TRANSFORMENOMFICVARIABLE(MenuNum == 'Z', remoteDir);
            lastRemoteDir = remoteDir;
            remoteFile = FDeclar.Units.FDeclar.VG_GTabInfoImportLib[index - 1].NomFic;
            remoteFile = FPrin.Units.FPrin.TRANSFORMENOMFICVARIABLE(MenuNum == 'Z', remoteFile);

            // A non-empty prompt means part of the file name is scanned. The laser is enabled and
            // auto-scan disabled around the prompt, then both are restored. A "\0" answer cancels
            // the run; otherwise the name becomes prefix + scan + suffix, so "L" + "0042" + ".TXT"
            // gives "L0042.TXT".
            variablePrompt = FPrin.Units.FPrin.IMPORTERVARIABLE(remoteFile, ref prefix, ref suffix);
            if (!string.IsNullOrEmpty(variablePrompt)) {
              FboitesSaisiesCabQte.Units.FboitesSaisiesCabQte.AUTOCABLASER(false);
              FPrin.Units.FPrin.XACTIVELASER(true);
              FRegles.Units.FRegles.REGLECABSUSPEND();
              scannedValue = FboitesSaisiesCabQte.Units.FboitesSaisiesCabQte.BOITESAISIECABSIMPLEPROMPT(this, 0, "Import", "", variablePrompt, "", "", "", "$6", 1, 0, 65u, 1);
              if (scannedValue == "\0") {
                cancelled = true;
              } else {
                FPrin.Units.FPrin.XBEEPVAL();
                remoteFile = prefix + scannedValue + suffix;
              }
              FPrin.Units.FPrin.XACTIVELASER(false);
              FboitesSaisiesCabQte.Units.FboitesSaisiesCabQte.AUTOCABLASER(true);
            }

            if (!cancelled) {
              keyFileName = FDeclar.Units.FDeclar.VG_GTabInfoImportLib[index - 1].NomficClef;
              keyName = FDeclar.Units.FDeclar.VG_GTabInfoImportLib[index - 1].NomClef;
              variableType = FDeclar.Units.FDeclar.VG_GTabInfoImportLib[index - 1].TypeFic;
              convFileName = FDeclar.Units.FDeclar.VG_GTabInfoImportLib[index - 1].ConvNomficClef;
              convType = FDeclar.Units.FDeclar.VG_GTabInfoImportLib[index - 1].ConvTypeFic;

              // With overwrite, every key reloads, and a key with a scanned name first has its
              // existing local file passed to EFFACEFIC. Otherwise a non-empty local file triggers
              // a question unless yesToAll is set.
              if (overwrite) {
                if (!string.IsNullOrEmpty(variablePrompt)) {
                  fgeneral.Units.fgeneral.EFFACEFIC(FDeclar.Units.FDeclar.VG_GRepImport + "\\" + keyFileName);
                }
                reload = true;
              } else if (!yesToAll) {
                if (fgeneral.Units.fgeneral.TAILLEFIC(FDeclar.Units.FDeclar.VG_GRepImport + "\\" + keyFileName) > 0) {
                  // A single listed key gets a two-button box whose true result maps to answer 1
                  // and false to 4. An empty list (menu 'Z') has length 0 and gets the four-button
                  // box. Answer 1 reloads and sets yesToAll so later keys are not asked, 2 reloads
                  // this key only, 3 skips it, and any other value cancels the run.
                  if (ListeInclus.Length == 1) {
                    if (FboitesDiverses.Units.FboitesDiverses.BOITEINFO(this, 0, "Import déjà Présent", "L'Import " + keyName + " existe déjà\nVoulez-vous le recharger ?", "Non", "Oui", 0u, 2)) {
                      answer = 1;
                    } else {
                      answer = 4;
                    }
                  } else {
                    answer = FboitesDiverses.Units.FboitesDiverses.BOITEOUINONANNULERAUTRE(this, 0, "Import déjà Présent", "L'Import " + keyName + " existe déjà\nVoulez-vous le recharger ?", "Annuler", "Oui pour Tous", "Oui", "Non", 0u, 2);
                  }
                  if (answer == 1) {
                    reload = true;
                    yesToAll = true;
                  } else if (answer == 2) {
                    reload = true;
                  } else if (answer == 3) {
                    reload = false;
                  } else {
                    reload = false;
                    cancelled = true;
                  }
                } else {
                  reload = true;
                }
              } else {
                reload = true;
              }

              // Each reloaded key adds one line numbered lineCount that chains to lineCount + 1,
              // so the first is "P,1,2,..." and the second "P,2,3,...". A fixed-length key with
              // ConvTypeFic 2 is fetched under its conversion file name and marked for conversion.
              if (reload) {
                lineCount++;
                nextLine = lineCount + 1;
                targetFile = keyFileName;
                if (!variableType && convType == 2) {
                  targetFile = convFileName;
                  toConvert[index - 1] = true;
                }
                writeOk = fgeneral.Units.fgeneral.ECRITLIGFIC(telFile, "P," + lineCount.ToString() + "," + nextLine.ToString() + ",0,0,R,0," + remoteFile + "," + remoteDir + "," + targetFile + "," + importDir);
              }
            }
          }

          // A failed write or a cancel ends the key loop at once. A key whose scan prompt was
          // cancelled writes no line.
          if (!writeOk || cancelled) {
            break;
          }
        }

        // The closing line fetches POLLINFO.DHA and has next number 0, which ends the chain; with
        // two reloaded keys the lines run 1→2, 2→3, 3→0. No closing line is added when nothing was
        // reloaded.
        if (!cancelled) {
          if (!writeOk) {
            message = "Erreur en création du fichier Tel : " + FDeclar.Units.FDeclar.VG_GNomFicTel;
          } else if (lineCount > 0) {
            nextLine = lineCount + 1;
            writeOk = fgeneral.Units.fgeneral.ECRITLIGFIC(telFile, "P," + nextLine.ToString() + ",0,0,0,R,0,POLLINFO.DHA," + lastRemoteDir + ",Pollinfo.Dha," + importDir);
            if (!writeOk) {
              message = "Erreur en création du fichier Tel : " + FDeclar.Units.FDeclar.VG_GNomFicTel;
            }
          }
        }

        if (string.IsNullOrEmpty(message)) {
          // A cancel zeroes lineCount, so it is reported as "Aucun fichier à importer" with status
          // 2, and the tool is not run.
          if (cancelled) {
            lineCount = 0;
          }

          // DoEvents lets the panel paint before the blocking generation and tool run.
          if (lineCount > 0) {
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
            System.Windows.Forms.Application.DoEvents();

            message = FPrin.Units.FPrin.GENERERPOLLCOMPAR();
            if (string.IsNullOrEmpty(message)) {
              // Result 0 or 10 counts as success and 255 as a manual stop, both with status 1.
              // Results 11 and 12 mean a file failed, and any other code is shown as it is; both
              // set status 0. Conversions run only if no message was set.
              pollResult = FPrin.Units.FPrin.LANCERPOLLCOM(0, 1, 0, "Importation en Cours...", true, true);
              if (pollResult == 255) {
                message = "Arrêt manuel";
                reportStatus = 1;
              } else if (pollResult != 10 && pollResult != 0) {
                reportStatus = 0;
                if (pollResult == 11 || pollResult == 12) {
                  message = "Un fichier n'a pas pu être importé";
                } else {
                  message = "La Communication a retourné le message : " + pollResult.ToString();
                }
              } else {
                reportStatus = 1;
              }
            }

            if (string.IsNullOrEmpty(message)) {
              string convError = "";
              // The stop flag is reset before the conversions. convError keeps the text of the
              // last conversion and is checked for every key, so the first error ends the pass and
              // becomes the message.
              FDeclar.Units.FDeclar.VG_GStopConversion = false;
              for (index = 1; index <= 8; index++) {
                if (toConvert[index - 1]) {
                  keyName = FDeclar.Units.FDeclar.VG_GTabInfoImportLib[index - 1].NomClef;
                  LabelEnCoursPollcom.Text = "Conversions...";
                  LabelEnCoursPollcom.Update();
                  LabelInfoPollcom.Text = "Clef " + keyName;
                  LabelInfoPollcom.Update();
                  LabelCompteurPollcom.Text = "";
                  convError = CONVERTIRFICHIERSLIBELLE(index, LabelCompteurPollcom);
                }
                if (!string.IsNullOrEmpty(convError)) {
                  message = convError;
                  break;
                }
              }
            }

            Panneaumenu.Visible = true;
            PanneauPollcom.Visible = false;
          } else {
            reportStatus = 2;
            message = "Aucun fichier à importer";
          }

          // Status lines are shown for a 'Z' run or when a message exists. A missing or badly
          // formed file turns them on below.
          if (string.IsNullOrEmpty(ListeInclus)) {
            showStatus = true;
          } else if (!string.IsNullOrEmpty(message)) {
            showStatus = true;
          } else {
            showStatus = false;
          }

          // Conversion files are deleted for every marked key, whatever the result of the tool or
          // the conversion.
          for (index = 1; index <= 8; index++) {
            if (toConvert[index - 1]) {
              convFileName = FDeclar.Units.FDeclar.VG_GTabInfoImportLib[index - 1].ConvNomficClef;
              fgeneral.Units.fgeneral.EFFACEFIC(FDeclar.Units.FDeclar.VG_GRepImport + "\\" + convFileName);
            }
          }

          reportFlags = 16;
          statusText = "";
          // Keys are selected again by the same rule, so keys that were skipped or not fetched are
          // still reported with the current state of their local file.
          for (index = 1; index <= 8; index++) {
            indexText = index.ToString();
            if (!string.IsNullOrEmpty(ListeInclus)) {
              if (ListeInclus.Contains(indexText)) {
                selected = FDeclar.Units.FDeclar.VG_GTabInfoImportLib[index - 1].Actif;
              } else {
                selected = false;
              }
            } else {
              selected = FDeclar.Units.FDeclar.VG_GTabInfoImportLib[index - 1].Actif;
              if (selected && FDeclar.Units.FDeclar.VG_GTabInfoImportLib[index - 1].Exclus) {
                selected = false;
              }
            }

            if (selected) {
              keyFileName = FDeclar.Units.FDeclar.VG_GTabInfoImportLib[index - 1].NomficClef;
              keyName = FDeclar.Units.FDeclar.VG_GTabInfoImportLib[index - 1].NomClef;
              variableType = FDeclar.Units.FDeclar.VG_GTabInfoImportLib[index - 1].TypeFic;
              // For fixed-length files, BF_VERIFFIC gives a record count. A negative value falls
              // back to size divided by record length: 250 bytes of 100-byte records gives "2
              // Lignes ??", and under 100 bytes gives 0 and a format error. A count of zero
              // reports the file as missing. Variable files are only checked with BV_VERIFIC
              // greater than 0.
              if (!variableType) {
                recordLength = FDeclar.Units.FDeclar.VG_GTabInfoImportLib[index - 1].LgEnreg;
                recordCount = FBase.Units.FBase.BF_VERIFFIC(FDeclar.Units.FDeclar.VG_GRepImport + "\\" + keyFileName, recordLength);
                if (recordCount < 0) {
                  recordCount = (int)System.Math.Truncate((double)fgeneral.Units.fgeneral.TAILLEFIC(FDeclar.Units.FDeclar.VG_GRepImport + "\\" + keyFileName) / recordLength);
                  if (recordCount == 0) {
                    statusText = statusText + "\n" + keyName + " : ERR DE FORMAT";
                    showStatus = true;
                  } else {
                    statusText = statusText + "\n" + keyName + " : " + recordCount.ToString() + " Lignes ??";
                  }
                  // Any problem line sets reportStatus to 0, even after a successful tool run.
                  reportStatus = 0;
                } else if (recordCount == 0) {
                  statusText = statusText + "\n" + keyName + " : INEXISTANT";
                  showStatus = true;
                  reportStatus = 0;
                } else {
                  statusText = statusText + "\n" + keyName + " : " + recordCount.ToString() + " Lignes OK";
                }
              } else {
                checkResult = FBase.Units.FBase.BV_VERIFIC(FDeclar.Units.FDeclar.VG_GRepImport + "\\" + keyFileName);
                if (checkResult > 0) {
                  statusText = statusText + "\n" + keyName + " : PRESENT";
                } else {
                  statusText = statusText + "\n" + keyName + " : INEXISTANT";
                  showStatus = true;
                  reportStatus = 0;
                }
              }
            }
          }

          // The message and the status text are joined by a newline, and the status appears under
          // a "Statut courant :" heading when shown.
          if (!string.IsNullOrEmpty(message)) {
            message += "\n";
          }
          if (showStatus) {
            if (!string.IsNullOrEmpty(statusText)) {
              statusText = "\nStatut courant :" + statusText;
            }
            message += statusText;
          }
        }

        // Reached after a success, a failure or a cancel, as long as the import began.
        fgeneral.Units.fgeneral.EFFACEFIC(telFile);
      }

      // The report box is shown only for a non-empty message. Errors from the initial load reach
      // it with flags and status both 0.
      if (!string.IsNullOrEmpty(message)) {
        FboitesDiverses.Units.FboitesDiverses.BOITESIMPLE(this, 0, "Rapport d'Importation", message, "", reportFlags, reportStatus);
      }
    }

    /// <summary>
    /// Shows one row per key built from the import properties, not from the loaded table, and loops
    /// until the list box returns 0 or less. Rows are rebuilt only when listData is empty, which
    /// happens on entry and after a deletion.
    /// </summary>
    internal void LISTEIMPORTFICHIERSLIBELLE (  ) {
      int propError = 0;
      string lineCountText = "";
      string filePresent = "";
      string firstLine = "";
      string keyText;
      int separatorCode;
      byte errorCode;
      int selection;
      int keyIndex;
      string keyName;
      bool active;
      bool annexActive;
      string remoteDir;
      string remoteFile;
      string localFile;
      int recordLength, keyPos, keyField, keyLength, labelPos, labelField, labelLength;
      int fileSize, lineCount, annexPos, annexField, annexLength;
      string activeText;
      string listData;
      string header;
      bool variableType;
      string statusText;
      bool done = false;

      selection = 1;
      listData = "";
      header = "Clef,Active,Nbre de Lignes,Statut,Fichier présent";
      do {
        if (string.IsNullOrEmpty(listData)) {
          for (keyIndex = 1; keyIndex <= 8; keyIndex++) {
            keyText = keyIndex.ToString();
            errorCode = 0;
            keyName = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING("Prop_FichierImportLib" + keyText + "_NomClef", ref propError);
            if (string.IsNullOrEmpty(keyName)) {
              keyName = "Clef No " + keyText;
            }
            active = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEBOOLEAN("Prop_FichierImportLib" + keyText + "_Actif", ref propError);
            annexActive = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEBOOLEAN("Prop_FichierImportLib" + keyText + "_AnnexeActif", ref propError);
            remoteDir = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING("Prop_FichierImportLib" + keyText + "_NomRep", ref propError);
            remoteFile = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING("Prop_FichierImportLib" + keyText + "_NomFic", ref propError);
            recordLength = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEINTEGER("Prop_FichierImportLib" + keyText + "_LgEnreg", ref propError);
            keyPos = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEINTEGER("Prop_FichierImportLib" + keyText + "_ClefPos", ref propError);
            keyLength = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEINTEGER("Prop_FichierImportLib" + keyText + "_ClefLg", ref propError);
            // The local file of key n has a fixed name ending in "_ImportLib_n.Dat" in the import
            // directory.
            localFile = "StockInPDA_ImportLib_" + keyText + ".Dat";
            keyField = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEINTEGER("Prop_FichierImportLib" + keyText + "_ClefPosNum", ref propError);
            labelPos = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEINTEGER("Prop_FichierImportLib" + keyText + "_LibellePos", ref propError);
            labelLength = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEINTEGER("Prop_FichierImportLib" + keyText + "_LibelleLg", ref propError);
            labelField = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEINTEGER("Prop_FichierImportLib" + keyText + "_LibellePosNum", ref propError);
            annexPos = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEINTEGER("Prop_FichierImportLib" + keyText + "_AnnexePos", ref propError);
            annexLength = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEINTEGER("Prop_FichierImportLib" + keyText + "_AnnexeLg", ref propError);
            annexField = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEINTEGER("Prop_FichierImportLib" + keyText + "_AnnexePosNum", ref propError);
            separatorCode = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEINTEGER("Prop_FichierImportLib" + keyText + "_Separateur", ref propError);
            int fieldCount;
            char separator;
            // Separator code 2 gives ';', code 3 gives a tab, and any other value gives ','. It is
            // used only to count the fields on the first line of a variable file.
            if (separatorCode == 2) {
              separator = ';';
            } else if (separatorCode == 3) {
              separator = '\t';
            } else {
              separator = ',';
            }
            variableType = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEBOOLEAN("Prop_FichierImportLib" + keyText + "_TypeFic", ref propError);

            if (active) {
              // Every position, length and field number must be positive, annex ones included even
              // when the annex is off; otherwise the code is error 1. For fixed-length keys, each
              // end position (start + length - 1) must fit in the record: a key at 5 with length
              // 10 ends at 14, so a 12-byte record gives error 2.
              if (string.IsNullOrEmpty(remoteDir) || string.IsNullOrEmpty(remoteFile) || recordLength <= 0 || keyPos <= 0 || keyLength <= 0 || labelPos <= 0 || labelLength <= 0 || annexPos <= 0 || annexLength <= 0 || keyField <= 0 || labelField <= 0 || annexField <= 0) {
                errorCode = 1;
              } else if (!variableType) {
                if (keyPos + keyLength - 1 > recordLength) {
                  errorCode = 2;
                } else if (labelPos + labelLength - 1 > recordLength) {
                  errorCode = 3;
                } else if (annexActive && annexPos + annexLength - 1 > recordLength) {
                  errorCode = 4;
                }
              }

              if (errorCode != 0) {
                activeText = "Non Activable";
                if (errorCode == 2) {
                  statusText = "Err Position Clef";
                } else if (errorCode == 3) {
                  statusText = "Err Libellé Position";
                } else if (errorCode == 4) {
                  statusText = "Err Annexe Position";
                } else {
                  statusText = "Err Applicative Clef";
                }
              } else {
                activeText = "Active";
                fileSize = fgeneral.Units.fgeneral.TAILLEFIC(FDeclar.Units.FDeclar.VG_GRepImport + "\\" + localFile);
                if (fileSize <= 0) {
                  statusText = "Pas de fichier";
                  lineCountText = "0";
                  filePresent = "Non";
                } else if (!variableType) {
                  // The line count is size divided by record length, truncated, and a remainder
                  // marks the format as wrong. For example, 250 bytes of 100-byte records gives 2
                  // lines and "Err Format".
                  lineCount = (int)System.Math.Truncate((double)fileSize / recordLength);
                  if (lineCount * recordLength != fileSize) {
                    statusText = "Err Format";
                  } else {
                    statusText = "Ok";
                  }
                  lineCountText = lineCount.ToString();
                  filePresent = "Oui";
                } else {
                  // Variable files are checked on their first line only. A failed read or zero
                  // fields gives "Err Lecture"; otherwise the key and label field numbers, plus
                  // the annex one when active, must not exceed the field count.
                  if (FBase.Units.FBase.BV_LITLIG(FDeclar.Units.FDeclar.VG_GRepImport + "\\" + localFile, 1, ref firstLine) != 0) {
                    fieldCount = 0;
                  } else {
                    fieldCount = fgeneral.Units.fgeneral.NBCHAMPS(separator, firstLine);
                  }
                  if (fieldCount == 0) {
                    statusText = "Err Lecture";
                  } else if (keyField <= fieldCount && labelField <= fieldCount) {
                    if (annexActive) {
                      if (annexField <= fieldCount) {
                        statusText = "Ok : " + fieldCount.ToString() + " Champ(s)";
                      } else {
                        statusText = "Err Pos Annexe=" + annexField.ToString() + " > Nbre Champs=" + fieldCount.ToString();
                      }
                    } else {
                      statusText = "Ok : " + fieldCount.ToString() + " Champ(s)";
                    }
                  } else if (keyField > fieldCount) {
                    statusText = "Err Pos Clef=" + keyField.ToString() + " > Nbre Champs=" + fieldCount.ToString();
                  } else {
                    statusText = "Err Pos Libellé=" + labelField.ToString() + " > Nbre Champs=" + fieldCount.ToString();
                  }
                  lineCountText = "Variable";
                  filePresent = "Oui";
                }
              }
            } else {
              // Inactive keys only report whether a local file exists.
              activeText = "Inactive";
              if (fgeneral.Units.fgeneral.TAILLEFIC(FDeclar.Units.FDeclar.VG_GRepImport + "\\" + localFile) > 0) {
                filePresent = "Oui";
              } else {
                filePresent = "Non";
              }
              statusText = "";
              lineCountText = "";
            }

            // Rows are joined with ';' and fields with ','. The header is put in front once all
            // eight rows are built.
            listData = listData + ";" + keyName + "," + activeText + "," + lineCountText + "," + statusText + "," + filePresent;
          }
          listData = header + listData;
        }

        // The returned selection is taken as the key number, with row 1 as key 1, and is passed
        // back in so the same row stays selected. Choosing a row whose file exists asks whether to
        // delete it. After a deletion the list is rebuilt; otherwise it is shown again unchanged.
        selection = FboitesDiverses.Units.FboitesDiverses.BOITEINFOLISTE(this, 0, "Statut des Imports", "", "Fermer", "", selection, listData, 1u, 1);
        if (selection <= 0) {
          done = true;
        } else {
          localFile = "StockInPDA_ImportLib_" + selection.ToString() + ".Dat";
          if (fgeneral.Units.fgeneral.TAILLEFIC(FDeclar.Units.FDeclar.VG_GRepImport + "\\" + localFile) > 0) {
            keyName = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING("Prop_FichierImportLib" + selection.ToString() + "_NomClef", ref propError);
            if (FboitesDiverses.Units.FboitesDiverses.BOITEINFO(this, 0, "Confirmation", "Supprimer le fichier lié à la Clef " + keyName + " ?", "Non", "Oui", 0u, 2)) {
              fgeneral.Units.fgeneral.EFFACEFIC(FDeclar.Units.FDeclar.VG_GRepImport + "\\" + localFile);
              listData = "";
            }
          }
        }
      } while (!done);
    }

    /// <summary>
    /// Takes the list name from a property, cuts it at the first ".LIX" found in its MAJUS form,
    /// falls back to a default base name when empty, and then appends ".Lix". When MAJUS gives
    /// "SITE.LIX", extPos is 5 and "Site.lix" becomes "Site.Lix".
    /// </summary>
    internal bool IMPORTERUNELISTEDELICENCES (  ) {
      int extPos;
      bool imported = false;
      string message;
      string directory;
      string listName;
      int propError = 0;

      listName = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING("Prop_Autres_GestionConfig_NomListeLicences", ref propError);
      if (!string.IsNullOrEmpty(listName)) {
        extPos = fgeneral.Units.fgeneral.MAJUS(listName).IndexOf(".LIX", System.StringComparison.Ordinal) + 1;
        if (extPos > 0) {
          // A name that starts with ".LIX" has nothing before it, so it falls back to the default.
          if (extPos == 1) {
            listName = "";
          } else {
            listName = listName.Substring(0, extPos - 1);
          }
        }
      }
      if (string.IsNullOrEmpty(listName)) {
        listName = "StockInPDA";
      }
      listName += ".Lix";
      directory = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING("Prop_Autres_GestionConfig_NomRep", ref propError);

      // The panel is shown and painted with DoEvents before the import runs. The stop button is
      // hidden as soon as the import returns, before any message box.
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
      System.Windows.Forms.Application.DoEvents();

      message = FPrin.Units.FPrin.IMPORTERUNELISTEDELICENCESGO(directory, listName, ref imported);
      BtnArretPollcom.Visible = false;
      if (!string.IsNullOrEmpty(message)) {
        FboitesDiverses.Units.FboitesDiverses.BOITESIMPLE(this, 0, "Information", message, "", 0u, 0);
      }
      Panneaumenu.Visible = true;
      PanneauPollcom.Visible = false;
      // The flag set by IMPORTERUNELISTEDELICENCESGO is returned even when a message was shown.
      return imported;
    }

    /// <summary>
    /// Reopens the date-and-time dialog until title is empty. On the handheld, a date that sorts
    /// before a fixed date string beeps and reopens the dialog with "La date est incorrecte" as
    /// title; elsewhere the dialog runs once. The ordinal comparison orders dates correctly only
    /// while both strings are digits of the same width with the largest unit first.
    /// </summary>
    internal void DATEREGLAGE (  ) {
      string title = "Date et Heure";
      do {
        fdateheure.Units.fdateheure.BOITEDATEHEUREGEN(this, 0, title, "", "");
        if (fgeneral.Units.fgeneral.TPPDA()) {
          string today = fgeneral.Units.fgeneral.FORMATDATEHEURE('D', "SAMJ");
          if (string.CompareOrdinal(today, "20170303") < 0) {
            fgeneral.Units.fgeneral.BEEPSYSTEME(2);
            title = "La date est incorrecte";
          } else {
            title = "";
          }
        } else {
          title = "";
        }
      } while (!string.IsNullOrEmpty(title));
    }

    /// <summary>
    /// On handheld platforms 3 and 4, ACTIVEALLKEYS(false) is called first. Then the async keyboard
    /// is stopped and false is passed to each dialog generator before Close, the taskbar is
    /// reactivated and the input panel hidden. Only off the handheld does it also end the
    /// application.
    /// </summary>
    internal void FERMEFORMSIMPLE (  ) {
      if (fgeneral.Units.fgeneral.TPPDA()) {
        if (fgeneral.Units.fgeneral.TPPLATEFORME() == 3 || fgeneral.Units.fgeneral.TPPLATEFORME() == 4) {
          fgeneral.Units.fgeneral.ACTIVEALLKEYS(false);
        }
      }
      FClavierAsync.Units.FClavierAsync.KEYASYNCARRETE();
      FListeChoix.Units.FListeChoix.BOITELISTECHOIXGEN(false);
      FboitesSaisiesCabSig.Units.FboitesSaisiesCabSig.BOITESAISIECABSIGGEN(false);
      FfichierAffiche.Units.FfichierAffiche.BOITEFICHIERAFFICHEGEN(false);
      fdateheure.Units.fdateheure.DATEHEUREGEN(false);
      FboitesDiverses.Units.FboitesDiverses.BOITEDIVERSESGEN(false);
      FboitesAutres.Units.FboitesAutres.BOITEAUTRESGEN(false);
      FboitesSaisiesCabQte.Units.FboitesSaisiesCabQte.BOITESAISIECABGEN(false);
      FBoitesListeCab.Units.FBoitesListeCab.BOITELISTECABGEN(false);
      FboitesDiverses.Units.FboitesDiverses.BOITEMSGFERME();
      fgeneral.Units.fgeneral.BARRETACHEACTIVE(true);
      fgeneral.Units.fgeneral.SIP(false);
      fgeneral.Units.fgeneral.SIPBTNCACHE(false);
      Close();
      if (!fgeneral.Units.fgeneral.TPPDA()) {
        System.Windows.Forms.Application.Exit();
      }
    }

    /// <summary>
    /// Adds the character codes of the marker and compares the total with 442. Editing the marker
    /// changes the result unless its codes still add up to 442.
    /// </summary>
    internal bool PROPINFO (  ) {
      const string marker = "ATSCAN";
      int total = 0;
      for (int position = 0; position < marker.Length; position++) {
        total += marker[position];
      }
      return total == 442;
    }
  }
}
