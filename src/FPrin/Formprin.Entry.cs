/*
 * Runs the entry of one configured field of a menu and reports how it ended. The single method
 * reads the field's property list and turns it into limits, a choice table and an info text. It
 * then looks up any value already stored for the field and may accept a value handed over by a
 * barcode rule without showing any dialog. Otherwise it opens the dialog that fits the field type,
 * retries key lookups as the settings require, and on acceptance records the result through
 * XE_TOUT and, for menu '0', through the common-data routines. It reads and writes shared state in
 * FDeclar, such as VG_GWedge and VG_GTabInfoMenu, and calls XI_RAZ before any result is recorded.
 */
using System;

namespace FPrin
{
    public partial class Formprin
    {
        /// <summary>
        /// Returns 0 when the field has no properties or an unhandled type, 1 when the user
        /// cancels, 2 when a value is accepted, and 3 when it is accepted and Cablu holds a jump
        /// target found through the jump or key-jump settings. On other outcomes Cablu can carry
        /// the raw scanned entry or a barcode read in place of a quantity, and in that last case
        /// CabLuSurQte is 1. MenuNumi indexes the menu table and the rule calls, while MenuNum and
        /// ChampNum are the characters used to name the property list and the stored value.
        /// </summary>
        internal int AFFICHERSAISIE(int MenuNumi, char MenuNum, char ChampNum, string OrdreAffiche, string CabPrec, ref string Cablu, ref byte CabLuSurQte, bool DoublonInterdit, bool DernEnregExiste, bool RappelChampsCommuns, char ChampNumIgnore)
        {
            // Stays 0 when the property list is empty, which skips the whole body, and is set back
            // to 0 for a field type outside 1 to 5; every dialog path below overwrites it with 1,
            // 2 or 3.
            int status = 0;
            // Both out values are cleared first, so a return of 0, or any path that leaves them
            // untouched, hands back no barcode and a zero flag.
            CabLuSurQte = 0;
            Cablu = "";
            // The list name is built from the two characters; for MenuNum '1' and ChampNum '3' it
            // is "PropLst_Champ3Menu1".
            var properties = Fproprietes.Units.Fproprietes.OBJET_ENUMPROPRIETE("PropLst_Champ" + ChampNum + "Menu" + MenuNum);
            // A null array is treated like an empty one, so a field without properties falls
            // straight through to the final return of 0.
            int propertyCount = (properties == null) ? 0 : properties.Length;
            if (propertyCount > 0)
            {
                int ruleIndex;
                // ruleIndex is the field character read as an integer and is passed to every rule
                // call; TryParse leaves 0 when the character is not a digit, so '7' gives 7 and
                // 'A' gives 0. Its boolean result is ignored.
                int.TryParse(ChampNum.ToString(), out ruleIndex);
                // The stored value, selection and label read here are only starting points;
                // clearPrevious, the stored-record lookup and the fixed-value step below can
                // replace them.
                string initialValue = FPrin.Units.FPrin.XL_VALEUR(MenuNum, ChampNum);
                int selection = FPrin.Units.FPrin.XL_SEL(MenuNum, ChampNum);
                string storedLabel = FPrin.Units.FPrin.XL_LIBELLE(MenuNum, ChampNum);
                bool readPrevious = true;
                // When ChampNum is the field to ignore and MenuNumi is above 0, any stored record
                // for it is treated as absent, so the dialog does not resume from it.
                if (MenuNumi > 0 && ChampNum == ChampNumIgnore)
                    readPrevious = false;
                // The values below are the defaults for settings missing from the property list:
                // editMode, resumeAdd, autoValidation, autoValidationRule, keyMandatory and
                // listDisplay start at 1, recall and upperCase start true, and the key columns
                // start at 0, which means no key label column.
                int choiceCount = 0;
                string label = "";
                int fieldType = 0;
                int minChars = 0;
                int maxChars = 0;
                string allowedChars = "";
                string sameAsFields = "";
                int minValue = 0;
                int maxValue = 0;
                int decimals = 0;
                bool barcodeEntry = false;
                string prompt = "";
                string info = "";
                string okButton = "";
                string cancelButton = "";
                bool clearPrevious = true;
                string comment = "";
                bool recall = true;
                int autoValidation = 1;
                bool autoIncrement = false;
                bool defaultActive = false;
                int defaultValue = 1;
                bool upperCase = true;
                int keyLabelColumn = 0;
                int keyBisColumn = 0;
                bool keyRefresh = false;
                int keyMandatory = 1;
                string keyNotFoundMessage = "";
                string keyPassword = "";
                bool fixedValue = false;
                bool resumeBeep = false;
                int editMode = 1;
                int resumeAdd = 1;
                string duplicateMessage = "";
                int autoValidationRule = 1;
                string choices = "";
                string keyJump = "";
                string jumps = "";
                int scanDelay = 0;
                bool masked = false;
                int listDisplay = 1;
                int openDisplay = 1;
                int keySearchStart = 1;
                int keySearchCount = 0;
                char keySearchSeparator = '\0';
                int emptyJumpRule = 1;
                bool codeVisible = true;
                int signatureEntry = 1;
                int signatureMandatory = 1;
                bool echoLabel = true;
                // Nine slots hold the parsed choices, matching the nine label arguments of the
                // button dialogs; a label and its value share the same index.
                string[] choiceLabels = new string[9];
                string[] choiceValues = new string[9];

                string fieldInfo;
                double amount;
                string selectedLabel = "";
                string firstLineValue = "";
                string keyBis = "";
                string keyValue = "";
                string scannedBarcode = "";
                char scannedEnd = '\0';
                char signatureChar = '\0';
                int messageDelay = 0;
                byte resumeMode = 0;
                uint boxOptions = 0;
                bool keyFound;
                bool listShown;
                byte listMode;
                byte columnMode1, columnMode2;
                string listHeader1 = "", listHeader2 = "";
                int listColumn1 = 0, listColumn2 = 0, listOption1 = 0, listOption2 = 0, listOption3 = 0;
                string listFilter = "";
                int listOption4 = 0;
                string listResult = "";
                bool listVisible = false;

                // Each property name is tested against the suffixes in the order written, and only
                // the first true branch is taken, so a name that satisfies more than one test is
                // stored by the earliest. Properties that match none are ignored. Text settings
                // come from Valeurcours, integer settings from Valeurcouri and flags from
                // Valeurcourb.
                for (int i = 0; i < propertyCount; i++)
                {
                    var property = properties[i];
                    // The name is passed through MAJUS once and then compared by PROPRECH against
                    // each suffix in turn.
                    var propName = fgeneral.Units.fgeneral.MAJUS(property.NomProp);
                    if (FPrin.Units.FPrin.PROPRECH("_LIBELLE", propName))
                    {
                        label = property.Valeurcours;
                    }
                    else if (FPrin.Units.FPrin.PROPRECH("_TYPE", propName))
                    {
                        fieldType = property.Valeurcouri;
                    }
                    else if (FPrin.Units.FPrin.PROPRECH("_NBCAR_MIN", propName))
                    {
                        minChars = property.Valeurcouri;
                    }
                    else if (FPrin.Units.FPrin.PROPRECH("_NBCAR_MAX", propName))
                    {
                        maxChars = property.Valeurcouri;
                    }
                    else if (FPrin.Units.FPrin.PROPRECH("_LISTECARAUTOR", propName))
                    {
                        // allowedChars is resolved through OBJET_RECHERCHEOPT from the internal
                        // property and its integer value; for numeric fields it is replaced after
                        // the loop by a code chosen from the decimal count.
                        allowedChars = Fproprietes.Units.Fproprietes.OBJET_RECHERCHEOPT(property.InterneProp, property.Valeurcouri);
                    }
                    else if (FPrin.Units.FPrin.PROPRECH("_VAL_MIN", propName))
                    {
                        minValue = property.Valeurcouri;
                    }
                    else if (FPrin.Units.FPrin.PROPRECH("_VAL_MAX", propName))
                    {
                        maxValue = property.Valeurcouri;
                    }
                    else if (FPrin.Units.FPrin.PROPRECH("_NBDECIMALES", propName))
                    {
                        decimals = property.Valeurcouri;
                    }
                    else if (FPrin.Units.FPrin.PROPRECH("_SAISIECAB", propName))
                    {
                        // barcodeEntry selects between the barcode dialog paths and the keyboard
                        // paths, and it is forced off later for text fields with list display 4 or
                        // 5.
                        barcodeEntry = property.Valeurcourb;
                    }
                    else if (FPrin.Units.FPrin.PROPRECH("_CHOIX", propName))
                    {
                        choices = property.Valeurcours;
                    }
                    else if (FPrin.Units.FPrin.PROPRECH("_PROMPT", propName))
                    {
                        prompt = property.Valeurcours;
                    }
                    else if (FPrin.Units.FPrin.PROPRECH("_INFO", propName))
                    {
                        info = property.Valeurcours;
                    }
                    else if (FPrin.Units.FPrin.PROPRECH("_BTNOK", propName))
                    {
                        okButton = property.Valeurcours;
                    }
                    else if (FPrin.Units.FPrin.PROPRECH("_BTNANNULER", propName))
                    {
                        cancelButton = property.Valeurcours;
                    }
                    else if (FPrin.Units.FPrin.PROPRECH("_COMMENTAIRE", propName))
                    {
                        // The comment, the key-not-found message and the duplicate message all
                        // pass through OBJET_TRANSFORMEPIPE before use, while the stored label
                        // later only has '|' replaced by a newline.
                        comment = Fproprietes.Units.Fproprietes.OBJET_TRANSFORMEPIPE(property.Valeurcours);
                    }
                    else if (FPrin.Units.FPrin.PROPRECH("_VIDERSAISIEPREC", propName))
                    {
                        clearPrevious = property.Valeurcourb;
                    }
                    else if (FPrin.Units.FPrin.PROPRECH("_NUMAUTOVALIDATION", propName))
                    {
                        // autoValidation 2 changes the rule query for numeric fields and picks the
                        // numeric barcode boxes that return a scanned barcode in Cablu.
                        autoValidation = property.Valeurcouri;
                    }
                    else if (FPrin.Units.FPrin.PROPRECH("_NUMAUTOINCREMENTATION", propName))
                    {
                        autoIncrement = property.Valeurcourb;
                    }
                    else if (FPrin.Units.FPrin.PROPRECH("_RAPPEL", propName))
                    {
                        recall = property.Valeurcourb;
                    }
                    else if (FPrin.Units.FPrin.PROPRECH("_VALDEFAUT", propName))
                    {
                        // defaultValue is the starting number when defaultActive is set, the step
                        // added when resumeAdd is 3, and in edit mode 3 the replacement amount for
                        // a stored value.
                        defaultValue = property.Valeurcouri;
                    }
                    else if (FPrin.Units.FPrin.PROPRECH("_VALDEFAUTACTIF", propName))
                    {
                        defaultActive = property.Valeurcourb;
                    }
                    else if (FPrin.Units.FPrin.PROPRECH("_MAJUSCULES", propName))
                    {
                        upperCase = property.Valeurcourb;
                    }
                    else if (FPrin.Units.FPrin.PROPRECH("_CLEFACTUALISE", propName))
                    {
                        keyRefresh = property.Valeurcourb;
                    }
                    else if (FPrin.Units.FPrin.PROPRECH("_CLEFLIBELLE", propName))
                    {
                        // Column numbers are stored minus one, so a configured 1 becomes 0, which
                        // the rest of the method treats as no key label column, and a configured 3
                        // becomes 2; keyState and the empty-field skip only test keyLabelColumn >
                        // 0.
                        keyLabelColumn = property.Valeurcouri - 1;
                    }
                    else if (FPrin.Units.FPrin.PROPRECH("_CLEFBIS", propName))
                    {
                        keyBisColumn = property.Valeurcouri - 1;
                    }
                    else if (FPrin.Units.FPrin.PROPRECH("_CLEFOBLIGATOIRE", propName))
                    {
                        keyMandatory = property.Valeurcouri;
                    }
                    else if (FPrin.Units.FPrin.PROPRECH("_CLEFINTROUVABLE", propName))
                    {
                        keyNotFoundMessage = Fproprietes.Units.Fproprietes.OBJET_TRANSFORMEPIPE(property.Valeurcours);
                    }
                    else if (FPrin.Units.FPrin.PROPRECH("_CLEFOBLIGPASSE", propName))
                    {
                        keyPassword = property.Valeurcours;
                    }
                    else if (FPrin.Units.FPrin.PROPRECH("_VALEURFIXE", propName))
                    {
                        fixedValue = property.Valeurcourb;
                    }
                    else if (FPrin.Units.FPrin.PROPRECH("_BIPREPRISE", propName))
                    {
                        resumeBeep = property.Valeurcourb;
                    }
                    else if (FPrin.Units.FPrin.PROPRECH("_EDITION", propName))
                    {
                        // editMode picks the numeric dialog mode: 2 and 3 have their own branches
                        // and any other value uses the default branch. A rejected rule value turns
                        // 1 into 2, and a rule amount that differs from the stored one forces 2
                        // unless it is already 2 or 3.
                        editMode = property.Valeurcouri;
                    }
                    else if (FPrin.Units.FPrin.PROPRECH("_AJOUTREPRISE", propName))
                    {
                        resumeAdd = property.Valeurcouri;
                    }
                    else if (FPrin.Units.FPrin.PROPRECH("_DOUBLON", propName))
                    {
                        duplicateMessage = Fproprietes.Units.Fproprietes.OBJET_TRANSFORMEPIPE(property.Valeurcours);
                    }
                    else if (FPrin.Units.FPrin.PROPRECH("_REGLEAUTOVALIDATION", propName))
                    {
                        autoValidationRule = property.Valeurcouri;
                    }
                    else if (FPrin.Units.FPrin.PROPRECH("_CLEFSAUT", propName))
                    {
                        keyJump = property.Valeurcours;
                    }
                    else if (FPrin.Units.FPrin.PROPRECH("_SAUTS", propName))
                    {
                        jumps = property.Valeurcours;
                    }
                    else if (FPrin.Units.FPrin.PROPRECH("_DELAILCT", propName))
                    {
                        // scanDelay is the soft-trigger delay used for a first entry; it is zeroed
                        // in wedge mode, and its last digit can enable the retrigger delay.
                        scanDelay = property.Valeurcouri;
                    }
                    else if (FPrin.Units.FPrin.PROPRECH("_MASQUE", propName))
                    {
                        masked = property.Valeurcourb;
                    }
                    else if (FPrin.Units.FPrin.PROPRECH("_AFFLISTE", propName))
                    {
                        listDisplay = property.Valeurcouri;
                    }
                    else if (FPrin.Units.FPrin.PROPRECH("_IDEM", propName))
                    {
                        // sameAsFields is resolved like allowedChars and is handed only to
                        // CONTROLECHAMPIDEM after a text entry.
                        sameAsFields = Fproprietes.Units.Fproprietes.OBJET_RECHERCHEOPT(property.InterneProp, property.Valeurcouri);
                    }
                    else if (FPrin.Units.FPrin.PROPRECH("_CLEFRECHDEB", propName))
                    {
                        keySearchStart = property.Valeurcouri;
                    }
                    else if (FPrin.Units.FPrin.PROPRECH("_CLEFRECHNB", propName))
                    {
                        keySearchCount = property.Valeurcouri;
                    }
                    else if (FPrin.Units.FPrin.PROPRECH("_CLEFRECHSEP", propName))
                    {
                        // Only the first character of the separator text is kept, so ";;" gives
                        // ';'; an empty or null text gives '\0'.
                        string separatorText = property.Valeurcours;
                        if (!string.IsNullOrEmpty(separatorText))
                        {
                            keySearchSeparator = separatorText[0];
                        }
                        else
                        {
                            keySearchSeparator = '\0';
                        }
                    }
                    else if (FPrin.Units.FPrin.PROPRECH("_REGLESAUTVIDE", propName))
                    {
                        emptyJumpRule = property.Valeurcouri;
                    }
                    else if (FPrin.Units.FPrin.PROPRECH("_CODEVIS", propName))
                    {
                        codeVisible = property.Valeurcourb;
                    }
                    else if (FPrin.Units.FPrin.PROPRECH("_SIGSAISIE", propName))
                    {
                        signatureEntry = property.Valeurcouri;
                    }
                    else if (FPrin.Units.FPrin.PROPRECH("_SIGOBLIG", propName))
                    {
                        signatureMandatory = property.Valeurcouri;
                    }
                    else if (FPrin.Units.FPrin.PROPRECH("_ECHOLIBELLE", propName))
                    {
                        echoLabel = property.Valeurcourb;
                    }
                    else if (FPrin.Units.FPrin.PROPRECH("_AFFOUVRE", propName))
                    {
                        openDisplay = property.Valeurcouri;
                    }
                }

                // openDisplay survives only for list displays 2 and 4; any other value resets it
                // to 1, and the list branches later add their extra option only while openDisplay
                // is above 1.
                switch (listDisplay)
                {
                    case 2:
                    case 4:
                        break;
                    default:
                        openDisplay = 1;
                        break;
                }

                string ruleBarcode = "";
                int ruleMode = 0;
                bool ruleShowErrors = false;
                bool ruleAllowsEmpty = false;
                bool ruleActive;
                // REGLECABLIREINFO fills the rule barcode, the rule mode, the error display flag
                // and the empty-skip flag, and its return becomes ruleActive, which decides
                // whether ruleBarcode is used in place of a dialog. The fifth argument is true
                // only for numeric fields with autoValidation 2. The filled flags are read later
                // even when the call returns false, as ruleAllowsEmpty is in the empty-skip test.
                if ((fieldType == 2) && (autoValidation == 2))
                {
                    ruleActive = FPrin.Units.FPrin.REGLECABLIREINFO(MenuNumi, ruleIndex, ref ruleBarcode, ref ruleMode, true, ref ruleShowErrors, ref ruleAllowsEmpty);
                }
                else
                {
                    ruleActive = FPrin.Units.FPrin.REGLECABLIREINFO(MenuNumi, ruleIndex, ref ruleBarcode, ref ruleMode, false, ref ruleShowErrors, ref ruleAllowsEmpty);
                }

                // maxAmount is the integer maximum widened to cover the allowed decimals: maxValue
                // 50 with 1 decimal gives 50.9, with 2 gives 50.99, and with 3 or more gives
                // 50.999. It is the upper limit for both the rule check and the numeric dialog.
                double maxAmount = maxValue;
                if (fieldType == 2)
                {
                    if (decimals > 0)
                    {
                        switch (decimals)
                        {
                            case 1:
                                maxAmount = maxAmount + 0.9;
                                // For numeric fields the configured allowedChars is discarded and
                                // replaced by a code keyed on the decimal count, so _LISTECARAUTOR
                                // has no effect on them.
                                allowedChars = "$21";
                                break;
                            case 2:
                                maxAmount = maxAmount + 0.99;
                                allowedChars = "$22";
                                break;
                            default:
                                maxAmount = maxAmount + 0.999;
                                allowedChars = "$23";
                                break;
                        }
                    }
                    else
                    {
                        allowedChars = "$1";
                    }
                }
                else if (fieldType == 3 || fieldType == 4)
                {
                    // Choice fields read choices as items separated by '+', each item being a
                    // label, then '%', then the value. For "Yes%1+No%0" the labels are Yes and No
                    // with values 1 and 0; an item without '%' gets an empty value.
                    if (!string.IsNullOrEmpty(choices))
                    {
                        // The appended '\0' acts as a final separator, so the last item is stored
                        // like the others.
                        choices += "\0";
                        bool readingLabel = true;
                        string choiceLabel = "";
                        string choiceValue = "";
                        for (int x = 0; x < choices.Length; x++)
                        {
                            char ch = choices[x];
                            if (ch == '%')
                            {
                                // Once '%' is seen, the rest of the item is the value; a further
                                // '%' in the same item is dropped.
                                readingLabel = false;
                            }
                            else if (ch == '\0' || ch == '+')
                            {
                                // An item with no label, such as the first one in "+A%1", is shown
                                // as "?" but keeps its value.
                                if (choiceLabel == "")
                                {
                                    choiceLabel = "?";
                                }

                                // Parsing stops at the tenth item, so only the first nine choices
                                // are kept and the rest are dropped without notice.
                                if (choiceCount >= 9)
                                {
                                    break;
                                }

                                choiceCount++;
                                choiceLabels[choiceCount - 1] = choiceLabel;
                                choiceValues[choiceCount - 1] = choiceValue;
                                readingLabel = true;
                                choiceLabel = "";
                                choiceValue = "";
                            }
                            else if (readingLabel)
                            {
                                choiceLabel += ch;
                            }
                            else
                            {
                                choiceValue += ch;
                            }
                        }
                    }
                }

                // Every field type reaches this step, so choiceCount is at least 1 afterwards; a
                // choice field with no valid items shows a single "?" button whose value is empty.
                if (choiceCount == 0)
                {
                    choiceCount = 1;
                    choiceLabels[choiceCount - 1] = "?";
                    choiceValues[choiceCount - 1] = "";
                }

                string infoText = "";
                // With recall on, info lines come first from the common fields of menu 0, when
                // this is another menu, the caller asks for them and the common order is not
                // empty, and then from the fields listed in OrdreAffiche for this menu. Empty
                // lines are skipped and the rest are joined by newlines: common info "A" and menu
                // lines "B" and "" give "A\nB".
                if (recall)
                {
                    if (MenuNum != '0' && RappelChampsCommuns && !string.IsNullOrEmpty(FDeclar.Units.FDeclar.VG_GOrdreAfficheMenu0))
                    {
                        int commonLength = FDeclar.Units.FDeclar.VG_GOrdreAfficheMenu0.Length;
                        for (int x = 0; x < commonLength; x++)
                        {
                            char fieldChar = FDeclar.Units.FDeclar.VG_GOrdreAfficheMenu0[x];
                            // LITINFOAFFCHAMP gives the display line of a common field of menu
                            // '0'; the line is used only when it is not empty.
                            fieldInfo = FPrin.Units.FPrin.LITINFOAFFCHAMP('0', fieldChar);
                            if (!string.IsNullOrEmpty(fieldInfo))
                            {
                                if (string.IsNullOrEmpty(infoText))
                                {
                                    infoText = fieldInfo;
                                }
                                else
                                {
                                    infoText += "\n" + fieldInfo;
                                }
                            }
                        }
                    }

                    if (!string.IsNullOrEmpty(OrdreAffiche))
                    {
                        for (int x = 0; x < OrdreAffiche.Length; x++)
                        {
                            char fieldChar = OrdreAffiche[x];
                            fieldInfo = FPrin.Units.FPrin.LITINFOAFFCHAMP(MenuNum, fieldChar);
                            if (!string.IsNullOrEmpty(fieldInfo))
                            {
                                if (string.IsNullOrEmpty(infoText))
                                {
                                    infoText = fieldInfo;
                                }
                                else
                                {
                                    infoText += "\n" + fieldInfo;
                                }
                            }
                        }
                    }

                    // The transform runs only when recall is on; with recall off infoText stays
                    // empty until the comment and labels below are added.
                    infoText = Fproprietes.Units.Fproprietes.OBJET_TRANSFORMEPIPE(infoText);
                }

                // The configured comment goes above the recalled info, with a newline inserted
                // only when the comment does not already end with one, so "Scan\n" and "A" give
                // "Scan\nA" without a blank line between them.
                if (!string.IsNullOrEmpty(comment))
                {
                    if (!string.IsNullOrEmpty(infoText))
                    {
                        if (comment[comment.Length - 1] != '\n')
                        {
                            infoText = comment + "\n" + infoText;
                        }
                        else
                        {
                            infoText = comment + infoText;
                        }
                    }
                    else
                    {
                        infoText = comment;
                    }
                }

                // XI_RAZ runs before any dialog and before the early rule returns, so every result
                // later recorded through XE_TOUT follows it.
                FPrin.Units.FPrin.XI_RAZ(MenuNum, ChampNum);
                // clearPrevious drops the stored starting value and selection. Otherwise a stored
                // value that has a label puts that label, with '|' turned into newlines, at the
                // top of the info text; text fields with list display 4 or 5 are left out here,
                // and only the fixed-value branch below adds the label for them.
                if (clearPrevious)
                {
                    initialValue = "";
                    selection = 0;
                }
                else if (!string.IsNullOrEmpty(initialValue) && !string.IsNullOrEmpty(storedLabel)
                    && !(fieldType == 1 && (listDisplay == 4 || listDisplay == 5)))
                {
                    storedLabel = storedLabel.Replace('|', '\n');
                    if (!string.IsNullOrEmpty(infoText))
                    {
                        infoText = storedLabel + "\n" + infoText;
                    }
                    else
                    {
                        infoText = storedLabel;
                    }
                }

                // previousValue uses the string "\0" as its marker for no stored record, and every
                // later test compares against that marker rather than against null or an empty
                // string.
                int previousChoice = 0;
                string previousValue;
                string storedKey = "";
                string storedExtra = "";
                int recordPosition = 0;
                if (!readPrevious)
                {
                    previousValue = "\0";
                }
                else
                {
                    // FICINTERNE_LITVALEURCHAMP returns the field's stored value and fills its
                    // key, record position and an extra string; the position goes into the menu
                    // table only when a value was found.
                    previousValue = FPrin.Units.FPrin.FICINTERNE_LITVALEURCHAMP(MenuNumi, MenuNum, ChampNum, ref storedKey, ref recordPosition, ref storedExtra);
                    if (previousValue != "\0")
                    {
                        FDeclar.Units.FDeclar.VG_GTabInfoMenu[MenuNumi].DernPosEnreg = recordPosition;
                    }
                }

                // previousChoice is the 1-based index of the choice whose value equals the stored
                // value, or 0 when none matches; for values "1" and "0" and a stored "0" it is 2.
                if (readPrevious && previousValue != "\0")
                {
                    if (fieldType == 3 || fieldType == 4)
                    {
                        for (int y = 1; y <= choiceCount; y++)
                        {
                            if ((choiceValues[y - 1] ?? "") == (previousValue ?? ""))
                            {
                                previousChoice = y;
                                break;
                            }
                        }
                    }
                }

                bool fixedApplied = false;
                bool fixedFound = false;
                // A fixed value applies to text and signature fields. With nothing stored, the
                // value from LIREUNCHAMPPREMLIGFICHIER is used when that call returns 0; with a
                // stored value, the stored one counts as the fixed one. fixedApplied then keeps
                // the rule path closed, and fixedFound keeps the barcode triggers off and changes
                // the dialogs.
                if (fixedValue)
                {
                    if (fieldType == 1 || fieldType == 5)
                    {
                        if (previousValue == "\0")
                        {
                            if (FPrin.Units.FPrin.LIREUNCHAMPPREMLIGFICHIER(MenuNum, ChampNum, ref firstLineValue) == 0)
                            {
                                previousValue = firstLineValue;
                                fixedFound = true;
                            }
                        }
                        else
                        {
                            fixedFound = true;
                        }

                        fixedApplied = fixedFound;
                        // For a fixed text value the shown label comes from the key file unless
                        // the stored value and label are both present; when they are, only list
                        // display 4 or 5 adds the stored label, because the earlier label step
                        // skipped those modes.
                        if (fixedFound && (fieldType == 1))
                        {
                            if (string.IsNullOrEmpty(initialValue) || string.IsNullOrEmpty(storedLabel))
                            {
                                // The key-file label is looked up only when this field is not one
                                // of the OrdreAffiche fields; a null OrdreAffiche counts as not
                                // listing it.
                                if (OrdreAffiche == null || OrdreAffiche.IndexOf(ChampNum) < 0)
                                {
                                    // RECHFICHIERLIBELLEOUBISSIMPLE returns the label for the
                                    // fixed value and fills keyBis; the bis text replaces an empty
                                    // label, and any non-empty result goes above the info text.
                                    fieldInfo = FDeclar.Units.FDeclar.RECHFICHIERLIBELLEOUBISSIMPLE(previousValue, keyLabelColumn, keyBisColumn, keySearchStart, keySearchCount, keySearchSeparator, ref keyBis);
                                    if (string.IsNullOrEmpty(fieldInfo))
                                    {
                                        fieldInfo = keyBis;
                                    }

                                    if (!string.IsNullOrEmpty(fieldInfo))
                                    {
                                        if (!string.IsNullOrEmpty(infoText))
                                        {
                                            infoText = fieldInfo + "\n" + infoText;
                                        }
                                        else
                                        {
                                            infoText = fieldInfo;
                                        }
                                    }
                                }
                            }
                            else if (listDisplay == 4 || listDisplay == 5)
                            {
                                storedLabel = storedLabel.Replace('|', '\n');
                                if (!string.IsNullOrEmpty(infoText))
                                {
                                    infoText = storedLabel + "\n" + infoText;
                                }
                                else
                                {
                                    infoText = storedLabel;
                                }
                            }
                        }
                    }
                }

                bool entryLocked = false;
                bool duplicateMode;
                // A caller-reported existing last record, or a forbidden duplicate with a stored
                // value, locks the entry: rule values are ignored and the dialogs use resumeMode
                // 0. The message gets a trailing newline because the dialogs show it as
                // duplicateMessage + infoText; when neither case holds the message is emptied so
                // nothing is put in front.
                if (DernEnregExiste)
                {
                    duplicateMode = true;
                    entryLocked = true;
                    if (!string.IsNullOrEmpty(duplicateMessage))
                    {
                        duplicateMessage += "\n";
                    }
                }
                else if (DoublonInterdit && previousValue != "\0")
                {
                    duplicateMode = true;
                    entryLocked = true;
                    if (!string.IsNullOrEmpty(duplicateMessage))
                    {
                        duplicateMessage += "\n";
                    }
                }
                else
                {
                    duplicateMessage = "";
                    duplicateMode = false;
                }

                // With readPrevious off, previousValue can still hold the first-line value set by
                // the fixed-value step; resetting it keeps that value out of the resume and rule
                // logic, while fixedFound and the duplicate decision above keep their effect.
                if (!readPrevious)
                {
                    previousValue = "\0";
                }

                // infoWithoutMark is info after SUPCAR with '!' and is passed only to the numeric
                // dialog; XE_TOUT receives the unmodified info on every path.
                string infoWithoutMark = fgeneral.Units.fgeneral.SUPCAR('!', info, 1);
                string keyLabel = "";
                string enteredValue = "";
                int selectedIndex = 0;
                double ruleAmount = 0.0;
                // Rule values are considered only for text and numeric fields that are neither
                // locked nor fixed; in every other case ruleActive is cleared so a dialog is
                // shown.
                if (fieldType == 1 || fieldType == 2)
                {
                    if (!entryLocked && !fixedApplied)
                    {
                        if (ruleActive)
                        {
                            // A numeric rule barcode is checked by VERIFCABENTIEROUDECIMAL against
                            // the numeric code, minValue and maxAmount; an empty result is mapped
                            // to -1, so the single negative test below catches both a rejected
                            // barcode and a negative amount.
                            if (fieldType == 2)
                            {
                                string rawRuleBarcode = ruleBarcode;
                                ruleBarcode = FboitesSaisiesCabQte.Units.FboitesSaisiesCabQte.VERIFCABENTIEROUDECIMAL(ruleBarcode, allowedChars, minValue, maxAmount);
                                if (string.IsNullOrEmpty(ruleBarcode))
                                {
                                    ruleAmount = -1.0;
                                }
                                else
                                {
                                    ruleAmount = FPrin.Units.FPrin.CONVSTRINGTOREAL(ruleBarcode);
                                }

                                if (ruleAmount < 0.0)
                                {
                                    // A rejected rule value beeps, optionally reports the raw
                                    // barcode and the limits, and then falls back to a normal
                                    // dialog with no starting value, no resume addition and no
                                    // default.
                                    fgeneral.Units.fgeneral.BEEPERR3();
                                    if (ruleShowErrors)
                                    {
                                        // The message is built from fourteen parts so the label,
                                        // the raw barcode, the decimals, the minimum and the
                                        // widened maximum each sit on their own line.
                                        string[] messageParts = new string[14];
                                        messageParts[0] = "Traitement sur Règle\nDéfaut de contenu\n\nChamp=";
                                        messageParts[1] = label;
                                        messageParts[2] = "\n";
                                        messageParts[3] = "Valeur=";
                                        messageParts[4] = rawRuleBarcode;
                                        messageParts[5] = "\n";
                                        messageParts[6] = "Autor NbDecimales=";
                                        messageParts[7] = decimals.ToString();
                                        messageParts[8] = "\n";
                                        messageParts[9] = "Autor Val Min=";
                                        messageParts[10] = minValue.ToString();
                                        messageParts[11] = "\n";
                                        messageParts[12] = "Autor Val Max=";
                                        messageParts[13] = maxAmount.ToString();
                                        System.Windows.Forms.MessageBox.Show(string.Concat(messageParts));
                                    }

                                    ruleActive = false;
                                    initialValue = "";
                                    resumeAdd = 1;
                                    defaultActive = false;
                                    if (editMode == 1)
                                        editMode = 2;
                                }

                                if (ruleActive)
                                {
                                    // When a stored value exists and the rule amount equals it,
                                    // the value is accepted without a dialog unless
                                    // autoValidationRule is 3; a stored "12" and a rule barcode
                                    // "12" return 2 here. Like the other early returns, this skips
                                    // the common-data write and the rule attribution at the end.
                                    if (previousValue != "\0")
                                    {
                                        amount = FPrin.Units.FPrin.CONVSTRINGTOREAL(previousValue);
                                        if (ruleAmount == amount && autoValidationRule != 3)
                                        {
                                            FPrin.Units.FPrin.BEEPREPRISE(resumeBeep);
                                            selectedIndex = 0;
                                            selectedLabel = "";
                                            CabLuSurQte = 0;
                                            Cablu = "";
                                            enteredValue = ruleBarcode;
                                            FPrin.Units.FPrin.XE_TOUT(MenuNum, ChampNum, enteredValue, selectedIndex, selectedLabel, info, keyLabel);
                                            return 2;
                                        }

                                        // A differing rule amount forces editMode to 2 unless it
                                        // is 2 or 3, so the numeric dialog starts from the rule
                                        // amount with the stored amount passed as previousAmount.
                                        switch (editMode)
                                        {
                                            case 2:
                                            case 3:
                                                break;
                                            default:
                                                editMode = 2;
                                                break;
                                        }
                                    }
                                    else if (autoValidationRule == 2)
                                    {
                                        selectedIndex = 0;
                                        selectedLabel = "";
                                        CabLuSurQte = 0;
                                        Cablu = "";
                                        enteredValue = ruleBarcode;
                                        FPrin.Units.FPrin.XE_TOUT(MenuNum, ChampNum, enteredValue, selectedIndex, selectedLabel, info, keyLabel);
                                        return 2;
                                    }
                                }
                            }
                        }
                        else if (emptyJumpRule == 2 && ruleAllowsEmpty && previousValue == "\0")
                        {
                            switch (fieldType)
                            {
                                case 1:
                                    {
                                        if (minChars == 0 && !(keyMandatory == 2 && keyLabelColumn > 0))
                                        {
                                            selectedIndex = 0;
                                            selectedLabel = "";
                                            CabLuSurQte = 0;
                                            Cablu = "";
                                            enteredValue = "";
                                            FPrin.Units.FPrin.XE_TOUT(MenuNum, ChampNum, enteredValue, selectedIndex, selectedLabel, info, keyLabel);
                                            return 2;
                                        }

                                        break;
                                    }

                                case 2:
                                    {
                                        if (minValue == 0)
                                        {
                                            selectedIndex = 0;
                                            selectedLabel = "";
                                            CabLuSurQte = 0;
                                            Cablu = "";
                                            enteredValue = "0";
                                            FPrin.Units.FPrin.XE_TOUT(MenuNum, ChampNum, enteredValue, selectedIndex, selectedLabel, info, keyLabel);
                                            return 2;
                                        }

                                        break;
                                    }
                            }
                        }
                    }
                    else
                    {
                        ruleActive = false;
                    }
                }
                else
                {
                    ruleActive = false;
                }

                // In wedge mode the delay is zeroed, so every trigger call below receives 0 and no
                // retrigger delay is set.
                if (FDeclar.Units.FDeclar.VG_GWedge)
                {
                    scanDelay = 0;
                }

                // Text fields shown with list display 4 or 5 drop barcode entry, which sends them
                // to the non-barcode dialog path and sets the soft triggers to 0.
                if (fieldType == 1)
                {
                    if (listDisplay == 4 || listDisplay == 5)
                    {
                        barcodeEntry = false;
                    }
                }

                int retriggerDelay = 0;
                // Soft triggers are armed only for a first entry: a text, numeric, or signature
                // field with signatureEntry 2, with barcode entry on, no fixed value and nothing
                // stored. Every other case sets all three triggers to 0.
                if ((fieldType == 1 || fieldType == 2 || (fieldType == 5 && signatureEntry == 2))
                    && !fixedFound && previousValue == "\0" && barcodeEntry)
                {
                    if (scanDelay > 0)
                    {
                        string delayText = scanDelay.ToString();
                        // retriggerDelay is set only when the delay's last decimal digit is 9 and
                        // M_IDENTITE returns 21; a delay of 1509 qualifies on its digit while 1500
                        // does not. It is used only to re-arm the text-field triggers on repeated
                        // dialogs.
                        if (delayText[delayText.Length - 1] == '9' && FMateriel.Units.FMateriel.M_IDENTITE() == 21)
                        {
                            retriggerDelay = 1009;
                        }
                    }

                    // Signature fields arm only the signature trigger; numeric fields arm the
                    // quantity trigger and set the list trigger to 0, while text fields arm both.
                    if (fieldType == 5)
                    {
                        FboitesSaisiesCabSig.Units.FboitesSaisiesCabSig.AUTOCABSIGSOFTTRIGGER(scanDelay);
                    }
                    else
                    {
                        FboitesSaisiesCabQte.Units.FboitesSaisiesCabQte.AUTOCABSOFTTRIGGER(scanDelay);
                        if (fieldType == 1)
                        {
                            FBoitesListeCab.Units.FBoitesListeCab.AUTOLISTECABSOFTTRIGGER(scanDelay);
                        }
                        else
                        {
                            FBoitesListeCab.Units.FBoitesListeCab.AUTOLISTECABSOFTTRIGGER(0);
                        }
                    }
                }
                else
                {
                    FboitesSaisiesCabQte.Units.FboitesSaisiesCabQte.AUTOCABSOFTTRIGGER(0);
                    FBoitesListeCab.Units.FBoitesListeCab.AUTOLISTECABSOFTTRIGGER(0);
                    FboitesSaisiesCabSig.Units.FboitesSaisiesCabSig.AUTOCABSIGSOFTTRIGGER(0);
                }

                switch (fieldType)
                {
                    case 1:
                        {
                            // A stored value becomes the starting entry and closes any open list
                            // display, and resumeMode 2 is used only with resumeBeep and without a
                            // fixed value. Without a stored value, a starting entry cancels
                            // openDisplay 3.
                            if (previousValue != "\0")
                            {
                                openDisplay = 1;
                                initialValue = previousValue;
                                if (!fixedFound)
                                {
                                    if (resumeBeep)
                                    {
                                        resumeMode = 2;
                                    }
                                    else
                                    {
                                        resumeMode = 1;
                                    }
                                }
                                else
                                {
                                    resumeMode = 1;
                                }
                            }
                            else
                            {
                                resumeMode = 1;
                                if (!string.IsNullOrEmpty(initialValue) && openDisplay == 3)
                                    openDisplay = 1;
                            }

                            // A locked entry uses resumeMode 0 whatever was chosen above.
                            if (duplicateMode)
                            {
                                resumeMode = 0;
                            }

                            byte loopState;
                            // loopState 100 tells the loop to use ruleBarcode instead of a dialog
                            // on its first pass. The other states are 0 to leave the loop, 1 after
                            // a failed key lookup, 2 and 3 for the mandatory-key modes, and 4 to
                            // show the dialog again with the rule value as its start.
                            if (ruleActive)
                            {
                                loopState = 100;
                            }
                            else
                            {
                                loopState = 0;
                            }

                            bool alreadyShown = false;
                            byte keyState = 0;
                            int idemCheck;
                            // The outer loop repeats the whole entry while CONTROLECHAMPIDEM
                            // returns non-zero; the inner loop repeats the dialog while the key
                            // handling leaves loopState non-zero.
                            do
                            {
                                idemCheck = 0;
                                do
                                {
                                    // keyState restarts on each pass: 0 without a key label
                                    // column, 1 with one, and 2 once a lookup finds the key; the
                                    // key-jump rules after the loop depend on 1 versus 2.
                                    if (keyLabelColumn > 0)
                                    {
                                        keyState = 1;
                                    }
                                    else
                                    {
                                        keyState = 0;
                                    }

                                    // From the second dialog on, the text triggers are re-armed
                                    // with retriggerDelay when it is set; the first pass uses the
                                    // triggers set before the loop.
                                    if (alreadyShown && retriggerDelay > 0)
                                    {
                                        FboitesSaisiesCabQte.Units.FboitesSaisiesCabQte.AUTOCABSOFTTRIGGER(retriggerDelay);
                                        FBoitesListeCab.Units.FBoitesListeCab.AUTOLISTECABSOFTTRIGGER(retriggerDelay);
                                    }

                                    alreadyShown = true;
                                    keyLabel = "";
                                    // Any state other than 100 reaches a dialog, and ruleActive is
                                    // cleared here so a value confirmed through a dialog is not
                                    // returned as a rule value.
                                    if (loopState != 100)
                                    {
                                        loopState = 0;
                                        ruleActive = false;
                                        // Three dialog paths follow: barcode entry outside wedge
                                        // mode, barcode entry in wedge mode, and no barcode entry
                                        // or a fixed value. Each tries a list box when listDisplay
                                        // is above 1 and RENVFICHIERINFO returns true, and
                                        // otherwise shows a single-entry box.
                                        if (!fixedFound && barcodeEntry)
                                        {
                                            if (!FDeclar.Units.FDeclar.VG_GWedge)
                                            {
                                                if (listDisplay > 1)
                                                {
                                                    // Masked or hidden codes ask for column mode 4 on
                                                    // both columns instead of 1.
                                                    if (masked || !codeVisible)
                                                    {
                                                        columnMode1 = 4;
                                                        columnMode2 = 4;
                                                    }
                                                    else
                                                    {
                                                        columnMode1 = 1;
                                                        columnMode2 = 1;
                                                    }

                                                    listShown = FDeclar.Units.FDeclar.RENVFICHIERINFO(keyLabelColumn, echoLabel, columnMode1, columnMode2, ref listHeader1, ref listHeader2, ref listColumn1, ref listColumn2, ref listOption1, ref listOption2, ref listOption3, ref listFilter, ref listOption4, ref listVisible);
                                                    if (listShown)
                                                    {
                                                        // List box options start at 297, adding 16 for upper
                                                        // case and 4 for masking; list modes 2 and 4 add
                                                        // 4096, plus 16184 while openDisplay is above 1.
                                                        // Upper case, masking, list display 2 and
                                                        // openDisplay 2 give 297 + 16 + 4 + 4096 + 16184 =
                                                        // 20597.
                                                        boxOptions = 297;
                                                        if (upperCase)
                                                        {
                                                            boxOptions += 16;
                                                        }

                                                        if (masked)
                                                        {
                                                            boxOptions += 4;
                                                        }

                                                        // An empty filter downgrades list display 2 to 3 and
                                                        // 4 to 5. The change stays in listDisplay, so later
                                                        // passes of the loop use the downgraded value.
                                                        switch (listDisplay)
                                                        {
                                                            case 2:
                                                                if (string.IsNullOrEmpty(listFilter))
                                                                    listDisplay = 3;
                                                                break;
                                                            case 4:
                                                                if (string.IsNullOrEmpty(listFilter))
                                                                    listDisplay = 5;
                                                                break;
                                                        }

                                                        // listDisplay 2 maps to list mode 2, 3 to 3 and 4 to
                                                        // 1; 5 and any other value map to 0.
                                                        switch (listDisplay)
                                                        {
                                                            case 2:
                                                                listMode = 2;
                                                                boxOptions += 4096;
                                                                if (openDisplay > 1)
                                                                {
                                                                    boxOptions += 16184;
                                                                }

                                                                break;
                                                            case 3:
                                                                listMode = 3;
                                                                break;
                                                            case 4:
                                                                listMode = 1;
                                                                boxOptions += 4096;
                                                                if (openDisplay > 1)
                                                                {
                                                                    boxOptions += 16184;
                                                                }

                                                                break;
                                                            default:
                                                                listMode = 0;
                                                                break;
                                                        }

                                                        // openDisplay is reset after the first list, and
                                                        // nothing raises it again, so the 16184 option is
                                                        // added at most once per call.
                                                        openDisplay = 1;
                                                        // Rule mode 2 calls REGLECABLANCE before the dialog
                                                        // and any other mode calls REGLECABSUSPEND; the
                                                        // numeric barcode boxes without auto validation make
                                                        // the same choice.
                                                        if (ruleMode == 2)
                                                        {
                                                            FPrin.Units.FPrin.REGLECABLANCE(MenuNumi, ruleIndex);
                                                        }
                                                        else
                                                        {
                                                            FRegles.Units.FRegles.REGLECABSUSPEND();
                                                        }

                                                        // When RENVFICHIERINFO reports listVisible false,
                                                        // the second column value is passed with its sign
                                                        // flipped.
                                                        if (!listVisible)
                                                        {
                                                            listColumn2 *= -1;
                                                        }

                                                        // The string "\0" is the result this method treats
                                                        // as a cancel; any other list result passes through
                                                        // SUPESPACE before the key lookup.
                                                        enteredValue = FBoitesListeCab.Units.FBoitesListeCab.BOITELISTECABSIMPLE(this, listMode, -2, label, duplicateMessage + infoText, initialValue, prompt, listHeader1, listHeader2, "", listColumn1, listColumn2, 0, listOption1, listOption2, listOption3, allowedChars, minChars, maxChars, listFilter, listOption4, "", boxOptions, resumeMode, ref listResult);
                                                        if (enteredValue != "\0")
                                                        {
                                                            enteredValue = fgeneral.Units.fgeneral.SUPESPACE(enteredValue, 0);
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    listShown = false;
                                                }

                                                if (!listShown)
                                                {
                                                    // The plain barcode box uses 99 with upper case or
                                                    // 97 without, plus 128 when masked, so upper case
                                                    // and masking give 227.
                                                    if (upperCase)
                                                    {
                                                        boxOptions = 99;
                                                    }
                                                    else
                                                    {
                                                        boxOptions = 97;
                                                    }

                                                    if (masked)
                                                    {
                                                        boxOptions += 128;
                                                    }

                                                    if (ruleMode == 2)
                                                    {
                                                        FPrin.Units.FPrin.REGLECABLANCE(MenuNumi, ruleIndex);
                                                    }
                                                    else
                                                    {
                                                        FRegles.Units.FRegles.REGLECABSUSPEND();
                                                    }

                                                    enteredValue = FboitesSaisiesCabQte.Units.FboitesSaisiesCabQte.BOITESAISIECABSIMPLEPROMPT(this, 0, label, duplicateMessage + infoText, prompt, cancelButton, okButton, initialValue, allowedChars, minChars, maxChars, boxOptions, resumeMode);
                                                }

                                                // The duplicate message is cleared after the first
                                                // dialog, so it appears only once even when the loop
                                                // repeats.
                                                duplicateMessage = "";
                                                if (enteredValue == "\0")
                                                {
                                                    status = 1;
                                                }
                                                else
                                                {
                                                    // In this path Cablu receives the raw entry before
                                                    // the key lookup can replace enteredValue with the
                                                    // key value.
                                                    Cablu = enteredValue;
                                                    // RECHFICHIERLIBELLEOUBIS returns whether the key
                                                    // was found and fills its label, bis text and key
                                                    // value. An empty label falls back to the bis text,
                                                    // a found key replaces the entry with the key value,
                                                    // and a miss sets loopState 1 for the mandatory-key
                                                    // handling.
                                                    keyFound = FDeclar.Units.FDeclar.RECHFICHIERLIBELLEOUBIS(enteredValue, keyLabelColumn, keyBisColumn, keySearchStart, keySearchCount, keySearchSeparator, allowedChars, keyRefresh, minChars, maxChars, ref keyLabel, ref keyBis, ref keyValue);
                                                    if (string.IsNullOrEmpty(keyLabel))
                                                    {
                                                        keyLabel = keyBis;
                                                    }

                                                    if (keyFound)
                                                    {
                                                        enteredValue = keyValue;
                                                    }
                                                    else
                                                    {
                                                        loopState = 1;
                                                    }

                                                    if (keyState != 0 && keyFound)
                                                    {
                                                        keyState = 2;
                                                    }

                                                    status = 2;
                                                    // XBEEPVAL follows an accepted entry here and in the
                                                    // non-barcode path, but not in the wedge path.
                                                    FPrin.Units.FPrin.XBEEPVAL();
                                                }
                                            }
                                            else
                                            {
                                                // In wedge mode the laser is switched on for the
                                                // dialog and off after it; a shown list box also
                                                // sets its trigger to 0 and its laser off around its
                                                // own call, and turns that laser back on afterwards.
                                                FPrin.Units.FPrin.XACTIVELASER(true);
                                                if (listDisplay > 1)
                                                {
                                                    if (masked || !codeVisible)
                                                    {
                                                        columnMode1 = 4;
                                                        columnMode2 = 4;
                                                    }
                                                    else
                                                    {
                                                        columnMode1 = 1;
                                                        columnMode2 = 1;
                                                    }

                                                    listShown = FDeclar.Units.FDeclar.RENVFICHIERINFO(keyLabelColumn, echoLabel, columnMode1, columnMode2, ref listHeader1, ref listHeader2, ref listColumn1, ref listColumn2, ref listOption1, ref listOption2, ref listOption3, ref listFilter, ref listOption4, ref listVisible);
                                                    if (listShown)
                                                    {
                                                        FBoitesListeCab.Units.FBoitesListeCab.AUTOLISTECABSOFTTRIGGER(0);
                                                        FBoitesListeCab.Units.FBoitesListeCab.AUTOLISTECABLASER(false);
                                                        boxOptions = 297;
                                                        if (upperCase)
                                                        {
                                                            boxOptions += 16;
                                                        }

                                                        if (masked)
                                                        {
                                                            boxOptions += 4;
                                                        }

                                                        switch (listDisplay)
                                                        {
                                                            case 2:
                                                                if (string.IsNullOrEmpty(listFilter))
                                                                    listDisplay = 3;
                                                                break;
                                                            case 4:
                                                                if (string.IsNullOrEmpty(listFilter))
                                                                    listDisplay = 5;
                                                                break;
                                                        }

                                                        switch (listDisplay)
                                                        {
                                                            case 2:
                                                                listMode = 2;
                                                                boxOptions += 4096;
                                                                if (openDisplay > 1)
                                                                {
                                                                    boxOptions += 16184;
                                                                }

                                                                break;
                                                            case 3:
                                                                listMode = 3;
                                                                break;
                                                            case 4:
                                                                listMode = 1;
                                                                boxOptions += 4096;
                                                                if (openDisplay > 1)
                                                                {
                                                                    boxOptions += 16184;
                                                                }

                                                                break;
                                                            default:
                                                                listMode = 0;
                                                                break;
                                                        }

                                                        openDisplay = 1;
                                                        FRegles.Units.FRegles.REGLECABSUSPEND();
                                                        if (!listVisible)
                                                        {
                                                            listColumn2 *= -1;
                                                        }

                                                        enteredValue = FBoitesListeCab.Units.FBoitesListeCab.BOITELISTECABSIMPLE(this, listMode, -2, label, duplicateMessage + infoText, initialValue, prompt, listHeader1, listHeader2, "", listColumn1, listColumn2, 0, listOption1, listOption2, listOption3, allowedChars, minChars, maxChars, listFilter, listOption4, "", boxOptions, resumeMode, ref listResult);
                                                        if (enteredValue != "\0")
                                                        {
                                                            enteredValue = fgeneral.Units.fgeneral.SUPESPACE(enteredValue, 0);
                                                        }

                                                        FBoitesListeCab.Units.FBoitesListeCab.AUTOLISTECABLASER(true);
                                                    }
                                                }
                                                else
                                                {
                                                    listShown = false;
                                                }

                                                if (!listShown)
                                                {
                                                    if (upperCase)
                                                    {
                                                        // Wedge and non-barcode text boxes use 51 with upper
                                                        // case or 49 without, plus 8 when masked; the
                                                        // non-barcode path also adds 64 for a fixed value,
                                                        // so upper case, fixed and masked give 123.
                                                        boxOptions = 51;
                                                    }
                                                    else
                                                    {
                                                        boxOptions = 49;
                                                    }

                                                    if (masked)
                                                    {
                                                        boxOptions += 8;
                                                    }

                                                    enteredValue = FboitesDiverses.Units.FboitesDiverses.BOITESAISIEPROMPT(this, 0, label, duplicateMessage + infoText, prompt, cancelButton, okButton, initialValue, allowedChars, minChars, maxChars, boxOptions, resumeMode);
                                                }

                                                duplicateMessage = "";
                                                if (enteredValue == "\0")
                                                {
                                                    status = 1;
                                                }
                                                else
                                                {
                                                    keyFound = FDeclar.Units.FDeclar.RECHFICHIERLIBELLEOUBIS(enteredValue, keyLabelColumn, keyBisColumn, keySearchStart, keySearchCount, keySearchSeparator, allowedChars, keyRefresh, minChars, maxChars, ref keyLabel, ref keyBis, ref keyValue);
                                                    if (string.IsNullOrEmpty(keyLabel))
                                                    {
                                                        keyLabel = keyBis;
                                                    }

                                                    if (keyFound)
                                                    {
                                                        enteredValue = keyValue;
                                                    }
                                                    else
                                                    {
                                                        loopState = 1;
                                                    }

                                                    if (keyState != 0 && keyFound)
                                                    {
                                                        keyState = 2;
                                                    }

                                                    status = 2;
                                                }

                                                FPrin.Units.FPrin.XACTIVELASER(false);
                                            }
                                        }
                                        else
                                        {
                                            FPrin.Units.FPrin.XACTIVELASER(false);
                                            // A fixed value never opens the list box; it goes to
                                            // the single-entry box with the extra fixed option.
                                            if (fixedFound)
                                            {
                                                listShown = false;
                                            }
                                            else if (listDisplay > 1)
                                            {
                                                if (masked || !codeVisible)
                                                {
                                                    columnMode1 = 4;
                                                    columnMode2 = 4;
                                                }
                                                else
                                                {
                                                    columnMode1 = 1;
                                                    columnMode2 = 1;
                                                }

                                                listShown = FDeclar.Units.FDeclar.RENVFICHIERINFO(keyLabelColumn, echoLabel, columnMode1, columnMode2, ref listHeader1, ref listHeader2, ref listColumn1, ref listColumn2, ref listOption1, ref listOption2, ref listOption3, ref listFilter, ref listOption4, ref listVisible);
                                                if (listShown)
                                                {
                                                    // As in the wedge path, the list box runs with its
                                                    // trigger at 0 and its laser off, and the laser is
                                                    // turned back on after it.
                                                    FBoitesListeCab.Units.FBoitesListeCab.AUTOLISTECABSOFTTRIGGER(0);
                                                    FBoitesListeCab.Units.FBoitesListeCab.AUTOLISTECABLASER(false);
                                                    boxOptions = 297;
                                                    if (upperCase)
                                                    {
                                                        boxOptions += 16;
                                                    }

                                                    if (masked)
                                                    {
                                                        boxOptions += 4;
                                                    }

                                                    switch (listDisplay)
                                                    {
                                                        case 2:
                                                            if (string.IsNullOrEmpty(listFilter))
                                                                listDisplay = 3;
                                                            break;
                                                        case 4:
                                                            if (string.IsNullOrEmpty(listFilter))
                                                                listDisplay = 5;
                                                            break;
                                                    }

                                                    switch (listDisplay)
                                                    {
                                                        case 2:
                                                            listMode = 2;
                                                            boxOptions += 4096;
                                                            if (openDisplay > 1)
                                                            {
                                                                boxOptions += 16184;
                                                            }

                                                            break;
                                                        case 3:
                                                            listMode = 3;
                                                            break;
                                                        case 4:
                                                            listMode = 1;
                                                            boxOptions += 4096;
                                                            if (openDisplay > 1)
                                                            {
                                                                boxOptions += 16184;
                                                            }

                                                            break;
                                                        default:
                                                            listMode = 0;
                                                            break;
                                                    }

                                                    openDisplay = 1;
                                                    FRegles.Units.FRegles.REGLECABSUSPEND();
                                                    if (!listVisible)
                                                    {
                                                        listColumn2 *= -1;
                                                    }

                                                    enteredValue = FBoitesListeCab.Units.FBoitesListeCab.BOITELISTECABSIMPLE(this, listMode, -2, label, duplicateMessage + infoText, initialValue, prompt, listHeader1, listHeader2, "", listColumn1, listColumn2, 0, listOption1, listOption2, listOption3, allowedChars, minChars, maxChars, listFilter, listOption4, "", boxOptions, resumeMode, ref listResult);
                                                    if (enteredValue != "\0")
                                                    {
                                                        enteredValue = fgeneral.Units.fgeneral.SUPESPACE(enteredValue, 0);
                                                    }

                                                    FBoitesListeCab.Units.FBoitesListeCab.AUTOLISTECABLASER(true);
                                                }
                                            }
                                            else
                                            {
                                                listShown = false;
                                            }

                                            if (!listShown)
                                            {
                                                if (upperCase)
                                                {
                                                    boxOptions = 51;
                                                }
                                                else
                                                {
                                                    boxOptions = 49;
                                                }

                                                if (fixedFound)
                                                {
                                                    boxOptions += 64;
                                                }

                                                if (masked)
                                                {
                                                    boxOptions += 8;
                                                }

                                                enteredValue = FboitesDiverses.Units.FboitesDiverses.BOITESAISIEPROMPT(this, 0, label, duplicateMessage + infoText, prompt, cancelButton, okButton, initialValue, allowedChars, minChars, maxChars, boxOptions, resumeMode);
                                            }

                                            duplicateMessage = "";
                                            if (enteredValue == "\0")
                                            {
                                                status = 1;
                                            }
                                            else
                                            {
                                                keyFound = FDeclar.Units.FDeclar.RECHFICHIERLIBELLEOUBIS(enteredValue, keyLabelColumn, keyBisColumn, keySearchStart, keySearchCount, keySearchSeparator, allowedChars, keyRefresh, minChars, maxChars, ref keyLabel, ref keyBis, ref keyValue);
                                                if (string.IsNullOrEmpty(keyLabel))
                                                {
                                                    keyLabel = keyBis;
                                                }

                                                // Here a key miss with a fixed value is accepted as
                                                // it is and counted like a found key for the
                                                // key-jump rules; without a fixed value it starts
                                                // the mandatory-key handling.
                                                if (keyFound)
                                                {
                                                    enteredValue = keyValue;
                                                    if (keyState != 0)
                                                        keyState = 2;
                                                }
                                                else if (!fixedFound)
                                                {
                                                    loopState = 1;
                                                }
                                                else
                                                {
                                                    if (keyState != 0)
                                                        keyState = 2;
                                                }

                                                status = 2;
                                                FPrin.Units.FPrin.XBEEPVAL();
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // On the rule pass the barcode is looked up like a typed
                                        // entry. A found key leaves the loop with state 0 only
                                        // when it equals the stored value with autoValidationRule
                                        // other than 3, or when nothing is stored and
                                        // autoValidationRule is 2; otherwise state 4 shows the
                                        // dialog for confirmation. A miss gives state 4 unless
                                        // autoValidationRule is 2, which gives 1.
                                        enteredValue = ruleBarcode;
                                        keyFound = FDeclar.Units.FDeclar.RECHFICHIERLIBELLEOUBIS(enteredValue, keyLabelColumn, keyBisColumn, keySearchStart, keySearchCount, keySearchSeparator, allowedChars, keyRefresh, minChars, maxChars, ref keyLabel, ref keyBis, ref keyValue);
                                        if (string.IsNullOrEmpty(keyLabel))
                                        {
                                            keyLabel = keyBis;
                                        }

                                        if (keyFound)
                                        {
                                            loopState = 0;
                                            enteredValue = keyValue;
                                            if (previousValue != "\0")
                                            {
                                                if (autoValidationRule == 3)
                                                {
                                                    loopState = 4;
                                                }
                                                else if ((previousValue ?? "") != (enteredValue ?? ""))
                                                    loopState = 4;
                                            }
                                            else if (autoValidationRule != 2)
                                            {
                                                loopState = 4;
                                            }
                                        }
                                        else if (autoValidationRule != 2)
                                        {
                                            loopState = 4;
                                        }
                                        else
                                        {
                                            loopState = 1;
                                        }

                                        if (keyState != 0 && keyFound)
                                        {
                                            keyState = 2;
                                        }
                                    }

                                    // The last entry becomes the starting value of the next dialog
                                    // pass.
                                    initialValue = enteredValue;
                                    // States other than 0 and 4 are remapped by keyMandatory: 2
                                    // keeps the dialog repeating, 3 asks for confirmation, and any
                                    // other value shows the not-found message once when one is
                                    // configured and otherwise accepts the entry.
                                    if (loopState != 0 && loopState != 4)
                                    {
                                        switch (keyMandatory)
                                        {
                                            case 2:
                                                {
                                                    loopState = 2;
                                                    break;
                                                }

                                            case 3:
                                                {
                                                    loopState = 3;
                                                    break;
                                                }

                                            default:
                                                {
                                                    if (!string.IsNullOrEmpty(keyNotFoundMessage))
                                                        loopState = 1;
                                                    else
                                                        loopState = 0;
                                                    break;
                                                }
                                        }

                                        // States 1 and 3 are cleared without a message when the
                                        // entry equals the stored value or, with nothing stored,
                                        // when FICINTERNE_VALCHAMPINDEXEXISTE returns true; state
                                        // 2 is not relaxed by this check.
                                        if (loopState == 1 || loopState == 3)
                                        {
                                            if (previousValue != "\0")
                                            {
                                                if ((enteredValue ?? "") == (previousValue ?? ""))
                                                    loopState = 0;
                                            }
                                            else if (FPrin.Units.FPrin.FICINTERNE_VALCHAMPINDEXEXISTE(enteredValue, MenuNumi, MenuNum, ChampNum))
                                                loopState = 0;
                                        }

                                        if (loopState != 0)
                                        {
                                            if (ruleActive && previousValue != "\0")
                                            {
                                                FPrin.Units.FPrin.BEEPREPRISE(resumeBeep);
                                            }

                                            if (!string.IsNullOrEmpty(keyNotFoundMessage))
                                            {
                                                // RETIREINTERROGATION returns the message text and
                                                // sets messageDelay; the shown text is the entry,
                                                // the message and the key label on three lines.
                                                string notFoundText = FPrin.Units.FPrin.RETIREINTERROGATION(keyNotFoundMessage, ref messageDelay);
                                                string message = enteredValue + "\n" + notFoundText + "\n" + keyLabel;
                                                // State 3 ends the loop only when confirmed: with a
                                                // password, when BOITEMOTDEPASSEGEN returns true,
                                                // and without one, when BOITEINFO returns true.
                                                // Otherwise the dialog is shown again.
                                                if (loopState == 3)
                                                {
                                                    if (!string.IsNullOrEmpty(keyPassword))
                                                    {
                                                        if (FboitesDiverses.Units.FboitesDiverses.BOITEMOTDEPASSEGEN(this, 0, "Confirmation", message, "Mot de Passe", "", "", keyPassword, "", 0, 0))
                                                        {
                                                            loopState = 0;
                                                        }
                                                    }
                                                    else if (FboitesDiverses.Units.FboitesDiverses.BOITEINFO(this, 0, "Confirmation", message, "Non", "Oui", 0, 0))
                                                    {
                                                        loopState = 0;
                                                    }
                                                }
                                                else if (messageDelay >= 0)
                                                {
                                                    // For states 1 and 2, a delay of 0 or more shows the
                                                    // message in BOITESIMPLE and a negative delay passes
                                                    // it to BOITEMSGOUVRE.
                                                    FboitesDiverses.Units.FboitesDiverses.BOITESIMPLE(this, 0, "Information", message, "", 0, 0);
                                                }
                                                else
                                                {
                                                    FboitesDiverses.Units.FboitesDiverses.BOITEMSGOUVRE(this, 0, "\n" + message, messageDelay, 0, 0);
                                                }

                                                // After a message the next dialog resumes with mode
                                                // 1; without a message resumeMode 0 is used.
                                                resumeMode = 1;
                                            }
                                            else
                                            {
                                                resumeMode = 0;
                                            }

                                            // State 1 ends the loop after its message and keeps
                                            // the entry; states 2 and 3 show the dialog again.
                                            if (loopState == 1)
                                            {
                                                loopState = 0;
                                            }
                                        }
                                    }
                                } while (loopState != 0);

                                // The idem check runs after every inner loop, a cancel included,
                                // and a non-zero result restarts the entry from the key-state
                                // reset.
                                idemCheck = CONTROLECHAMPIDEM(MenuNum, sameAsFields, enteredValue, fieldType);
                            } while (idemCheck != 0);

                            selectedIndex = 0;
                            selectedLabel = "";
                            // ruleActive is still true only when the rule pass ended the loop
                            // without any dialog. The key-resolved value is recorded, Cablu gets
                            // the raw rule barcode, and the method returns 2 without applying the
                            // jump rules or the common-data and rule-attribution steps at the end.
                            if (ruleActive)
                            {
                                if (previousValue != "\0")
                                {
                                    FPrin.Units.FPrin.BEEPREPRISE(resumeBeep);
                                }

                                selectedIndex = 0;
                                selectedLabel = "";
                                CabLuSurQte = 0;
                                Cablu = ruleBarcode;
                                FPrin.Units.FPrin.XE_TOUT(MenuNum, ChampNum, enteredValue, selectedIndex, selectedLabel, info, keyLabel);
                                return 2;
                            }

                            // After an accepted entry the value jumps come first: when
                            // RECHERCHEVALEUR does not return "\0", its result goes to Cablu and
                            // the status becomes 3. The key jump is tried only if no value jump
                            // applied.
                            if (status == 2)
                            {
                                if (!string.IsNullOrEmpty(jumps))
                                {
                                    string jumpValue = FPrin.Units.FPrin.RECHERCHEVALEUR(enteredValue, jumps);
                                    if (jumpValue != "\0")
                                    {
                                        Cablu = jumpValue;
                                        status = 3;
                                    }
                                }

                                if (status == 2 && keyState > 0 && !string.IsNullOrEmpty(keyJump))
                                {
                                    // A key jump starting with '!' applies when a key label column
                                    // exists but the key was not found: "!5" jumps to "5" and "!"
                                    // alone gives an empty target. Without '!' the key jump
                                    // applies only to a found key.
                                    if (keyJump[0] == '!')
                                    {
                                        if (keyJump != "!")
                                        {
                                            if (keyState == 1)
                                            {
                                                Cablu = keyJump.Substring(1);
                                                status = 3;
                                            }
                                        }
                                        else if (keyState == 1)
                                        {
                                            Cablu = "";
                                            status = 3;
                                        }
                                    }
                                    else if (keyState == 2)
                                    {
                                        Cablu = keyJump;
                                        status = 3;
                                    }
                                }
                            }

                            break;
                        }

                    case 2:
                        {
                            // A stored number becomes the starting entry; otherwise the default
                            // value is used when defaultActive is set. resumeMode follows the same
                            // resume-beep and lock rules as text fields.
                            if (previousValue != "\0")
                            {
                                initialValue = previousValue;
                                if (resumeBeep)
                                {
                                    resumeMode = 2;
                                }
                                else
                                {
                                    resumeMode = 1;
                                }
                            }
                            else
                            {
                                if (defaultActive)
                                {
                                    initialValue = defaultValue.ToString();
                                }

                                resumeMode = 1;
                            }

                            if (duplicateMode)
                            {
                                resumeMode = 0;
                            }

                            double decimalValue = 0.0;
                            // An empty starting entry is replaced by "#", which is passed to the
                            // numeric dialog as it is.
                            if (string.IsNullOrEmpty(initialValue))
                            {
                                initialValue = "#";
                            }

                            byte decimalMode;
                            double previousAmount;
                            // editMode decides how a stored amount is offered. Mode 2 starts from
                            // the stored amount, replaced by the rule amount when active, or
                            // increased by 1 or by defaultValue for resumeAdd 2 or 3: a stored "4"
                            // with resumeAdd 3 and defaultValue 6 gives 10. Negative stored
                            // amounts count as 0, and previousAmount keeps the stored amount for
                            // the dialog.
                            switch (editMode)
                            {
                                case 2:
                                    {
                                        decimalMode = 2;
                                        if (previousValue != "\0")
                                        {
                                            amount = FPrin.Units.FPrin.CONVSTRINGTOREAL(previousValue);
                                            if (amount < 0.0)
                                            {
                                                amount = 0.0;
                                            }

                                            previousAmount = amount;
                                            if (ruleActive)
                                            {
                                                amount = ruleAmount;
                                            }
                                            else if (resumeAdd == 2)
                                            {
                                                amount = amount + 1.0;
                                            }
                                            else if (resumeAdd == 3)
                                            {
                                                amount = amount + defaultValue;
                                            }

                                            // The amount goes to the dialog through decimalValue,
                                            // its ref argument, with initialValue emptied.
                                            initialValue = "";
                                            decimalValue = amount;
                                        }
                                        else
                                        {
                                            if (ruleActive)
                                            {
                                                initialValue = ruleBarcode;
                                            }

                                            previousAmount = 0.0;
                                        }

                                        break;
                                    }

                                case 3:
                                    {
                                        // Mode 3 with a stored value uses decimal mode 5 and
                                        // replaces the amount instead of adding to it: 1 for
                                        // resumeAdd 2, defaultValue for resumeAdd 3, the rule
                                        // amount when active, and "#" with no amount otherwise.
                                        // Without a stored value it behaves like mode 2.
                                        if (previousValue != "\0")
                                        {
                                            decimalMode = 5;
                                            amount = FPrin.Units.FPrin.CONVSTRINGTOREAL(previousValue);
                                            if (amount < 0.0)
                                            {
                                                amount = 0.0;
                                            }

                                            previousAmount = amount;
                                            if (ruleActive)
                                            {
                                                amount = ruleAmount;
                                                initialValue = "";
                                                decimalValue = amount;
                                            }
                                            else if (resumeAdd == 2)
                                            {
                                                amount = 1.0;
                                                initialValue = "";
                                                decimalValue = amount;
                                            }
                                            else if (resumeAdd == 3)
                                            {
                                                amount = defaultValue;
                                                initialValue = "";
                                                decimalValue = amount;
                                            }
                                            else
                                            {
                                                initialValue = "#";
                                            }
                                        }
                                        else
                                        {
                                            decimalMode = 2;
                                            if (ruleActive)
                                            {
                                                initialValue = ruleBarcode;
                                            }

                                            previousAmount = 0.0;
                                        }

                                        break;
                                    }

                                default:
                                    {
                                        // Other edit modes use decimal mode 0 and previousAmount
                                        // 0; a stored amount is increased only when resumeAdd is
                                        // above 1, and otherwise the stored text itself stays the
                                        // starting entry.
                                        decimalMode = 0;
                                        previousAmount = 0.0;
                                        if (previousValue != "\0")
                                        {
                                            if (resumeAdd > 1)
                                            {
                                                amount = FPrin.Units.FPrin.CONVSTRINGTOREAL(previousValue);
                                                if (amount < 0.0)
                                                {
                                                    amount = 0.0;
                                                }

                                                if (resumeAdd == 2)
                                                {
                                                    amount = amount + 1.0;
                                                }
                                                else if (resumeAdd == 3)
                                                {
                                                    amount = amount + defaultValue;
                                                }

                                                initialValue = "";
                                                decimalValue = amount;
                                            }
                                        }
                                        else if (ruleActive)
                                        {
                                            initialValue = ruleBarcode;
                                        }

                                        break;
                                    }
                            }

                            string barcodePrevious, barcodeMarker;
                            byte extraOption;
                            if (barcodeEntry)
                            {
                                // Outside wedge mode, numeric barcode entry has four forms chosen
                                // by autoIncrement and autoValidation; they differ in the previous
                                // barcode and marker passed to BOITESAISIECABDECIMAL and in
                                // whether 16 is added to the base 96. Auto increment needs a
                                // previous barcode and is turned off when CabPrec is empty.
                                if (!FDeclar.Units.FDeclar.VG_GWedge)
                                {
                                    if (string.IsNullOrEmpty(CabPrec))
                                    {
                                        autoIncrement = false;
                                    }

                                    if (autoIncrement)
                                    {
                                        // With auto validation, a barcode scanned into the
                                        // quantity box is returned in Cablu with CabLuSurQte 1;
                                        // without a scan the entry is confirmed with XBEEPVAL and
                                        // Cablu is emptied. The rule is suspended before the box.
                                        if (autoValidation == 2)
                                        {
                                            barcodePrevious = CabPrec;
                                            barcodeMarker = "";
                                            extraOption = 16;
                                            boxOptions = 96u + extraOption;
                                            FRegles.Units.FRegles.REGLECABSUSPEND();
                                            enteredValue = FboitesSaisiesCabQte.Units.FboitesSaisiesCabQte.BOITESAISIECABDECIMAL(this, 0, decimalMode, label, duplicateMessage + infoText, cancelButton, okButton, initialValue, false, (byte)decimals, minValue, maxAmount, boxOptions, resumeMode, ref decimalValue, prompt, infoWithoutMark, previousAmount, barcodePrevious, barcodeMarker, 0, 0, 0, ref scannedBarcode, ref scannedEnd);
                                            // Numeric boxes signal a cancel with an empty or null
                                            // result, not with "\0".
                                            if (string.IsNullOrEmpty(enteredValue))
                                            {
                                                status = 1;
                                            }
                                            else
                                            {
                                                if (!string.IsNullOrEmpty(scannedBarcode))
                                                {
                                                    CabLuSurQte = 1;
                                                    Cablu = scannedBarcode;
                                                }
                                                else
                                                {
                                                    Cablu = "";
                                                    FPrin.Units.FPrin.XBEEPVAL();
                                                }

                                                status = 2;
                                            }
                                        }
                                        else
                                        {
                                            // This form passes infoText without the duplicate
                                            // message, unlike the other numeric boxes.
                                            barcodePrevious = CabPrec;
                                            barcodeMarker = "!";
                                            extraOption = 0;
                                            boxOptions = 96u + extraOption;
                                            if (ruleMode == 2)
                                            {
                                                FPrin.Units.FPrin.REGLECABLANCE(MenuNumi, ruleIndex);
                                            }
                                            else
                                            {
                                                FRegles.Units.FRegles.REGLECABSUSPEND();
                                            }

                                            enteredValue = FboitesSaisiesCabQte.Units.FboitesSaisiesCabQte.BOITESAISIECABDECIMAL(this, 0, decimalMode, label, infoText, cancelButton, okButton, initialValue, false, (byte)decimals, minValue, maxAmount, boxOptions, resumeMode, ref decimalValue, prompt, infoWithoutMark, previousAmount, barcodePrevious, barcodeMarker, 0, 0, 0, ref scannedBarcode, ref scannedEnd);
                                            if (string.IsNullOrEmpty(enteredValue))
                                            {
                                                status = 1;
                                            }
                                            else
                                            {
                                                FPrin.Units.FPrin.XBEEPVAL();
                                                Cablu = "";
                                                status = 2;
                                            }
                                        }
                                    }
                                    else if (autoValidation == 2)
                                    {
                                        // Without auto increment, auto validation passes "*" as
                                        // the previous barcode when CabPrec is empty, or CabPrec
                                        // with marker "?" otherwise; both add 16, for options 112.
                                        if (string.IsNullOrEmpty(CabPrec))
                                        {
                                            barcodePrevious = "*";
                                            barcodeMarker = "";
                                            extraOption = 16;
                                        }
                                        else
                                        {
                                            barcodePrevious = CabPrec;
                                            barcodeMarker = "?";
                                            extraOption = 16;
                                        }

                                        boxOptions = 96u + extraOption;
                                        FRegles.Units.FRegles.REGLECABSUSPEND();
                                        enteredValue = FboitesSaisiesCabQte.Units.FboitesSaisiesCabQte.BOITESAISIECABDECIMAL(this, 0, decimalMode, label, duplicateMessage + infoText, cancelButton, okButton, initialValue, false, (byte)decimals, minValue, maxAmount, boxOptions, resumeMode, ref decimalValue, prompt, infoWithoutMark, previousAmount, barcodePrevious, barcodeMarker, 0, 0, 0, ref scannedBarcode, ref scannedEnd);
                                        if (string.IsNullOrEmpty(enteredValue))
                                        {
                                            status = 1;
                                        }
                                        else
                                        {
                                            if (!string.IsNullOrEmpty(scannedBarcode))
                                            {
                                                CabLuSurQte = 1;
                                                Cablu = scannedBarcode;
                                            }
                                            else
                                            {
                                                Cablu = "";
                                                FPrin.Units.FPrin.XBEEPVAL();
                                            }

                                            status = 2;
                                        }
                                    }
                                    else
                                    {
                                        // The remaining non-wedge form passes "!" as both previous
                                        // barcode and marker, with options 96.
                                        barcodePrevious = "!";
                                        barcodeMarker = "!";
                                        extraOption = 0;
                                        boxOptions = 96u + extraOption;
                                        if (ruleMode == 2)
                                        {
                                            FPrin.Units.FPrin.REGLECABLANCE(MenuNumi, ruleIndex);
                                        }
                                        else
                                        {
                                            FRegles.Units.FRegles.REGLECABSUSPEND();
                                        }

                                        enteredValue = FboitesSaisiesCabQte.Units.FboitesSaisiesCabQte.BOITESAISIECABDECIMAL(this, 0, decimalMode, label, duplicateMessage + infoText, cancelButton, okButton, initialValue, false, (byte)decimals, minValue, maxAmount, boxOptions, resumeMode, ref decimalValue, prompt, infoWithoutMark, previousAmount, barcodePrevious, barcodeMarker, 0, 0, 0, ref scannedBarcode, ref scannedEnd);
                                        if (string.IsNullOrEmpty(enteredValue))
                                        {
                                            status = 1;
                                        }
                                        else
                                        {
                                            FPrin.Units.FPrin.XBEEPVAL();
                                            Cablu = "";
                                            status = 2;
                                        }
                                    }
                                }
                                else
                                {
                                    // In wedge mode and without barcode entry the box gets no
                                    // previous barcode; the quantity laser is off during the call
                                    // and turned back on after it, and the general laser is on
                                    // only in wedge mode.
                                    barcodePrevious = "";
                                    barcodeMarker = "";
                                    extraOption = 0;
                                    FboitesSaisiesCabQte.Units.FboitesSaisiesCabQte.AUTOCABLASER(false);
                                    FPrin.Units.FPrin.XACTIVELASER(true);
                                    boxOptions = 96u + extraOption;
                                    FRegles.Units.FRegles.REGLECABSUSPEND();
                                    enteredValue = FboitesSaisiesCabQte.Units.FboitesSaisiesCabQte.BOITESAISIECABDECIMAL(this, 0, decimalMode, label, duplicateMessage + infoText, cancelButton, okButton, initialValue, false, (byte)decimals, minValue, maxAmount, boxOptions, resumeMode, ref decimalValue, prompt, infoWithoutMark, previousAmount, barcodePrevious, barcodeMarker, 0, 0, 0, ref scannedBarcode, ref scannedEnd);
                                    if (string.IsNullOrEmpty(enteredValue))
                                    {
                                        status = 1;
                                    }
                                    else
                                    {
                                        FPrin.Units.FPrin.XBEEPVAL();
                                        Cablu = "";
                                        status = 2;
                                    }

                                    FPrin.Units.FPrin.XACTIVELASER(false);
                                    FboitesSaisiesCabQte.Units.FboitesSaisiesCabQte.AUTOCABLASER(true);
                                }
                            }
                            else
                            {
                                barcodePrevious = "";
                                barcodeMarker = "";
                                extraOption = 0;
                                FboitesSaisiesCabQte.Units.FboitesSaisiesCabQte.AUTOCABLASER(false);
                                FPrin.Units.FPrin.XACTIVELASER(false);
                                boxOptions = 96u + extraOption;
                                FRegles.Units.FRegles.REGLECABSUSPEND();
                                enteredValue = FboitesSaisiesCabQte.Units.FboitesSaisiesCabQte.BOITESAISIECABDECIMAL(this, 0, decimalMode, label, duplicateMessage + infoText, cancelButton, okButton, initialValue, false, (byte)decimals, minValue, maxAmount, boxOptions, resumeMode, ref decimalValue, prompt, infoWithoutMark, previousAmount, barcodePrevious, barcodeMarker, 0, 0, 0, ref scannedBarcode, ref scannedEnd);
                                if (string.IsNullOrEmpty(enteredValue))
                                {
                                    status = 1;
                                }
                                else
                                {
                                    FPrin.Units.FPrin.XBEEPVAL();
                                    Cablu = "";
                                    status = 2;
                                }

                                FboitesSaisiesCabQte.Units.FboitesSaisiesCabQte.AUTOCABLASER(true);
                            }

                            selectedIndex = 0;
                            selectedLabel = "";
                            break;
                        }

                    case 3:
                    case 4:
                        {
                            // Choice fields turn the laser off. A fixed value is read through
                            // LIREUNCHAMPPREMLIGFICHIER whenever fixedValue is set, whatever
                            // fixedFound holds, and is used only if it equals one of the choice
                            // values.
                            FPrin.Units.FPrin.XACTIVELASER(false);
                            string fixedChoiceLabel = "";
                            if (fixedValue && FPrin.Units.FPrin.LIREUNCHAMPPREMLIGFICHIER(MenuNum, ChampNum, ref firstLineValue) == 0 && choiceCount > 0)
                            {
                                for (int y = 1; y <= choiceCount; y++)
                                {
                                    if ((choiceValues[y - 1] ?? "") == (firstLineValue ?? ""))
                                    {
                                        fixedChoiceLabel = choiceLabels[y - 1];
                                        previousChoice = y;
                                        break;
                                    }
                                }
                            }

                            // A fixed choice is offered as a single button with its label; a
                            // result of 1 is mapped back to the choice's real index and anything
                            // else counts as a cancel. Options are 2 for buttons or 6 for radio
                            // buttons, plus 16 with recall.
                            if (!string.IsNullOrEmpty(fixedChoiceLabel))
                            {
                                resumeMode = 1;
                                if (fieldType == 3)
                                {
                                    if (recall)
                                    {
                                        boxOptions = 18;
                                    }
                                    else
                                    {
                                        boxOptions = 2;
                                    }

                                    selectedIndex = FboitesDiverses.Units.FboitesDiverses.BOITEBOUTONSLABEL(this, 0, label, duplicateMessage + infoText, cancelButton, 1, fixedChoiceLabel, "", "", "", "", "", "", "", "", boxOptions, resumeMode);
                                }
                                else
                                {
                                    if (recall)
                                    {
                                        boxOptions = 22;
                                    }
                                    else
                                    {
                                        boxOptions = 6;
                                    }

                                    selectedIndex = FboitesDiverses.Units.FboitesDiverses.BOITERADIOBOUTONSLABEL(this, 0, label, duplicateMessage + infoText, cancelButton, okButton, 1, fixedChoiceLabel, "", "", "", "", "", "", "", "", boxOptions, resumeMode);
                                }

                                if (selectedIndex == 1)
                                {
                                    selectedIndex = previousChoice;
                                }
                                else
                                {
                                    selectedIndex = 0;
                                }
                            }
                            else
                            {
                                // Unused label slots are filled with empty strings so that all
                                // nine can be passed to the dialog.
                                while (choiceCount < 9)
                                {
                                    choiceCount++;
                                    choiceLabels[choiceCount - 1] = "";
                                }

                                // The preselected button is the stored choice; a stored value that
                                // matches no choice preselects the first button with resumeMode 0.
                                // Without a stored value the selection read from XL_SEL is kept,
                                // or 0 after clearPrevious, and a final 0 becomes 1.
                                if (previousValue != "\0")
                                {
                                    selection = previousChoice;
                                    if (previousChoice == 0)
                                    {
                                        resumeMode = 0;
                                    }
                                    else if (resumeBeep)
                                    {
                                        resumeMode = 2;
                                    }
                                    else
                                    {
                                        resumeMode = 1;
                                    }
                                }
                                else
                                {
                                    resumeMode = 1;
                                }

                                if (duplicateMode)
                                {
                                    resumeMode = 0;
                                }

                                if (selection == 0)
                                {
                                    selection = 1;
                                }

                                // Type 3 uses BOITEBOUTONSLABEL with options 0, or 16 with recall;
                                // type 4 uses BOITERADIOBOUTONSLABEL with 4, or 20 with recall,
                                // and also receives the OK button text.
                                if (fieldType == 3)
                                {
                                    if (recall)
                                    {
                                        boxOptions = 16;
                                    }
                                    else
                                    {
                                        boxOptions = 0;
                                    }

                                    selectedIndex = FboitesDiverses.Units.FboitesDiverses.BOITEBOUTONSLABEL(this, 0, label, duplicateMessage + infoText, cancelButton, selection, choiceLabels[0], choiceLabels[1], choiceLabels[2], choiceLabels[3], choiceLabels[4], choiceLabels[5], choiceLabels[6], choiceLabels[7], choiceLabels[8], boxOptions, resumeMode);
                                }
                                else
                                {
                                    if (recall)
                                    {
                                        boxOptions = 20;
                                    }
                                    else
                                    {
                                        boxOptions = 4;
                                    }

                                    selectedIndex = FboitesDiverses.Units.FboitesDiverses.BOITERADIOBOUTONSLABEL(this, 0, label, duplicateMessage + infoText, cancelButton, okButton, selection, choiceLabels[0], choiceLabels[1], choiceLabels[2], choiceLabels[3], choiceLabels[4], choiceLabels[5], choiceLabels[6], choiceLabels[7], choiceLabels[8], boxOptions, resumeMode);
                                }
                            }

                            Cablu = "";
                            CabLuSurQte = 0;
                            // A positive result is the 1-based choice index, which gives the
                            // recorded value and label, and a value found in jumps turns the
                            // status into 3 with the target in Cablu. A result of 0 or less is a
                            // cancel with an empty value.
                            if (selectedIndex > 0)
                            {
                                enteredValue = choiceValues[selectedIndex - 1];
                                selectedLabel = choiceLabels[selectedIndex - 1];
                                if (!string.IsNullOrEmpty(jumps))
                                {
                                    string jumpValue = FPrin.Units.FPrin.RECHERCHEVALEUR(enteredValue, jumps);
                                    if (jumpValue != "\0")
                                    {
                                        Cablu = jumpValue;
                                        status = 3;
                                    }
                                    else
                                    {
                                        status = 2;
                                    }
                                }
                                else
                                {
                                    status = 2;
                                }
                            }
                            else
                            {
                                selectedIndex = 0;
                                selectedLabel = "";
                                status = 1;
                                enteredValue = "";
                            }

                            break;
                        }

                    case 5:
                        {
                            string signatureData = "", storedSignatureData = "", signatureCode = "", storedSignatureCode = "", signatureSuffix = "", storedValue = "";
                            // A stored signature value is read back through LITFICSIGNATURE into
                            // its code, data and suffix; the dialog works on the copies in
                            // signatureCode and signatureData, while the stored ones are kept for
                            // the comparison after it.
                            if (previousValue != "\0")
                            {
                                storedValue = previousValue;
                                FPrin.Units.FPrin.LITFICSIGNATURE(MenuNumi, previousValue, ref storedSignatureCode, ref storedSignatureData, ref signatureSuffix);
                                signatureCode = storedSignatureCode;
                                signatureData = storedSignatureData;
                                if (!fixedFound)
                                {
                                    if (resumeBeep)
                                    {
                                        resumeMode = 2;
                                    }
                                    else
                                    {
                                        resumeMode = 1;
                                    }
                                }
                                else
                                {
                                    resumeMode = 1;
                                }
                            }
                            else
                            {
                                resumeMode = 1;
                            }

                            if (duplicateMode)
                            {
                                resumeMode = 0;
                            }

                            // Signature options start at 17. A fixed value adds 64 and 512, giving
                            // 593, and skips the rest; signatureEntry 2 adds 32 and 256, plus 2
                            // with upper case, and signatureMandatory 1 adds 128. Entry mode 2
                            // with upper case and a mandatory signature gives 17 + 2 + 32 + 256 +
                            // 128 = 435.
                            boxOptions = 17;
                            if (fixedFound)
                            {
                                boxOptions += 64;
                                boxOptions += 512;
                            }
                            else
                            {
                                if (signatureEntry == 2)
                                {
                                    if (upperCase)
                                    {
                                        boxOptions += 2;
                                        boxOptions += 32;
                                        boxOptions += 256;
                                    }
                                    else
                                    {
                                        boxOptions += 32;
                                        boxOptions += 256;
                                    }
                                }

                                if (signatureMandatory == 1)
                                {
                                    boxOptions += 128;
                                }
                            }

                            Cablu = "";
                            CabLuSurQte = 0;
                            // signatureEntry 1 uses BOITESAISIECABSIG, which gets only the
                            // signature data by reference; other modes use
                            // BOITESAISIECABSIGPROMPTTYPE, which also takes a typed code. In wedge
                            // mode the general laser is on for typed codes unless the value is
                            // fixed, and without barcode entry it stays off.
                            if (barcodeEntry)
                            {
                                if (!FDeclar.Units.FDeclar.VG_GWedge)
                                {
                                    if (signatureEntry == 1)
                                    {
                                        enteredValue = FboitesSaisiesCabSig.Units.FboitesSaisiesCabSig.BOITESAISIECABSIG(this, 0, label, duplicateMessage + infoText, cancelButton, okButton, boxOptions, resumeMode, ref signatureData);
                                    }
                                    else
                                    {
                                        enteredValue = FboitesSaisiesCabSig.Units.FboitesSaisiesCabSig.BOITESAISIECABSIGPROMPTTYPE(this, 0, label, duplicateMessage + infoText, prompt, cancelButton, okButton, signatureCode, allowedChars, minChars, maxChars, boxOptions, resumeMode, ref signatureChar, ref signatureData);
                                    }

                                    if (enteredValue == "\0")
                                    {
                                        status = 1;
                                    }
                                    else
                                    {
                                        status = 2;
                                    }
                                }
                                else
                                {
                                    if (signatureEntry == 1)
                                    {
                                        enteredValue = FboitesSaisiesCabSig.Units.FboitesSaisiesCabSig.BOITESAISIECABSIG(this, 0, label, duplicateMessage + infoText, cancelButton, okButton, boxOptions, resumeMode, ref signatureData);
                                    }
                                    else
                                    {
                                        if (fixedFound)
                                        {
                                            FPrin.Units.FPrin.XACTIVELASER(false);
                                        }
                                        else
                                        {
                                            FboitesSaisiesCabSig.Units.FboitesSaisiesCabSig.AUTOCABSIGLASER(false);
                                            FPrin.Units.FPrin.XACTIVELASER(true);
                                        }

                                        enteredValue = FboitesSaisiesCabSig.Units.FboitesSaisiesCabSig.BOITESAISIECABSIGPROMPTTYPE(this, 0, label, duplicateMessage + infoText, prompt, cancelButton, okButton, signatureCode, allowedChars, minChars, maxChars, boxOptions, resumeMode, ref signatureChar, ref signatureData);
                                        if (fixedFound)
                                        {
                                            FPrin.Units.FPrin.XACTIVELASER(false);
                                        }
                                        else
                                        {
                                            FPrin.Units.FPrin.XACTIVELASER(false);
                                            FboitesSaisiesCabSig.Units.FboitesSaisiesCabSig.AUTOCABSIGLASER(true);
                                        }
                                    }

                                    if (enteredValue == "\0")
                                    {
                                        status = 1;
                                    }
                                    else
                                    {
                                        status = 2;
                                    }
                                }
                            }
                            else
                            {
                                if (signatureEntry == 1)
                                {
                                    enteredValue = FboitesSaisiesCabSig.Units.FboitesSaisiesCabSig.BOITESAISIECABSIG(this, 0, label, duplicateMessage + infoText, cancelButton, okButton, boxOptions, resumeMode, ref signatureData);
                                }
                                else
                                {
                                    FboitesSaisiesCabSig.Units.FboitesSaisiesCabSig.AUTOCABSIGLASER(false);
                                    FPrin.Units.FPrin.XACTIVELASER(false);
                                    enteredValue = FboitesSaisiesCabSig.Units.FboitesSaisiesCabSig.BOITESAISIECABSIGPROMPTTYPE(this, 0, label, duplicateMessage + infoText, prompt, cancelButton, okButton, signatureCode, allowedChars, minChars, maxChars, boxOptions, resumeMode, ref signatureChar, ref signatureData);
                                    FboitesSaisiesCabSig.Units.FboitesSaisiesCabSig.AUTOCABSIGLASER(true);
                                }

                                if (enteredValue == "\0")
                                {
                                    status = 1;
                                }
                                else
                                {
                                    status = 2;
                                }
                            }

                            // On a non-cancel result without a fixed value the entry becomes the
                            // code. If neither code nor data changed, the stored value is kept; if
                            // only the code changed, the result is the code plus the stored
                            // suffix, or plus "-SIGE" when there is none, so "B2" gives "B2-SIGE".
                            // If the data changed, ENREGFICSIGNATURE sets the result, and a false
                            // return shows a message. A fixed value keeps the stored value.
                            if (enteredValue != "\0")
                            {
                                if (!fixedFound)
                                {
                                    if (signatureData == "\0")
                                        signatureData = "";
                                    signatureCode = enteredValue;
                                    if ((signatureCode ?? "") != (storedSignatureCode ?? "") || (signatureData ?? "") != (storedSignatureData ?? ""))
                                    {
                                        if ((signatureData ?? "") == (storedSignatureData ?? ""))
                                        {
                                            if (string.IsNullOrEmpty(signatureSuffix))
                                            {
                                                enteredValue = signatureCode + "-SIGE";
                                            }
                                            else
                                            {
                                                enteredValue = signatureCode + signatureSuffix;
                                            }
                                        }
                                        else if (!FPrin.Units.FPrin.ENREGFICSIGNATURE(MenuNumi, signatureCode, signatureData, ref enteredValue))
                                        {
                                            fgeneral.Units.fgeneral.MSGBOX("ENREGFICSIGNATURE=false MenuNum=" + MenuNumi.ToString());
                                        }
                                    }
                                    else
                                    {
                                        enteredValue = storedValue;
                                    }
                                }
                                else
                                {
                                    enteredValue = storedValue;
                                }
                            }

                            selectedIndex = 0;
                            selectedLabel = "";
                            break;
                        }

                    default:
                        {
                            // Field types outside 1 to 5 show nothing and return 0.
                            status = 0;
                            break;
                        }
                }

                // Only accepted results are recorded here: XE_TOUT gets the value, index, label,
                // info and key label, and fields '1' and '2' of menu '0' are also written through
                // ECRITFICCOMMUNDAT. A rule in mode 2 is attributed through REGLECABATTRIBUER
                // unless a barcode was read in place of a quantity.
                if (status == 2 || status == 3)
                {
                    FPrin.Units.FPrin.XE_TOUT(MenuNum, ChampNum, enteredValue, selectedIndex, selectedLabel, info, keyLabel);
                    if (MenuNum == '0')
                    {
                        if (ChampNum == '1' || ChampNum == '2')
                        {
                            FDeclar.Units.FDeclar.ECRITFICCOMMUNDAT(ChampNum, enteredValue, selectedIndex, selectedLabel, info, keyLabel);
                        }
                    }

                    if (ruleMode == 2 && CabLuSurQte == 0)
                    {
                        FPrin.Units.FPrin.REGLECABATTRIBUER(MenuNumi, ruleIndex);
                    }
                }
                else if (status == 1 && MenuNum == '0')
                {
                    // A cancel on field '1' or '2' of menu '0' clears their common data through
                    // EFFACEFICCOMMUNDAT; a cancel on any other field writes nothing here.
                    if (ChampNum == '1' || ChampNum == '2')
                    {
                        FDeclar.Units.FDeclar.EFFACEFICCOMMUNDAT(ChampNum);
                    }
                }
            }

            // The early rule returns bypass this point; every other path ends here with 0, 1, 2 or
            // 3.
            return status;
        }
    }
}
