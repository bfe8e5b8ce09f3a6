/*
 * Reads per-field validation criteria and signature settings from named properties whose keys are
 * built as Prop_Champ{field}Menu{menu}_…. It decides whether an import may go ahead by checking
 * which StockInPDA_Data{n}.Dat files have a positive size, and shows the refusal message when it
 * may not. Refusal messages may start with '?' characters: RETIREINTERROGATION strips them and
 * turns their count into a negative timeout, which TESTMSGREFUSAUTORIMPORTS uses to choose between
 * a plain box and a timed one. The two FICINTERNE functions treat each menu's internal file, whose
 * path comes from VG_GTabInfoMenu, as fixed 435-byte records whose first 15 bytes are a stamp
 * compared as text with DateMem. DEFINITIONSSIGNATURE fills the shared VG_GTabInfoMenuSig table
 * for menus 1 to 5, and the remaining functions filter display orders and map menu letters A to E
 * to menu numbers.
 */
using System;
using Borland.Delphi;
using Borland.Delphi.Units;

namespace FPrin.Units
{
    public sealed partial class FPrin
    {
        /// <summary>
        /// Counts the '?' characters at the start of Msg, returns the text after them and reports
        /// their count through TimeoutMsg as minus one thousand per mark, capped at twenty marks.
        /// </summary>
        internal static string RETIREINTERROGATION(string Msg, ref int TimeoutMsg)
        {
            bool isTrue = true;
            int pos;
            bool done;
            int length;
            int i;
            string result;
            string text = "";
            TimeoutMsg = 0;
            // A null message counts as length 0, so null or empty input returns "" with TimeoutMsg
            // 0.
            length = ((Msg != null) ? Msg.Length : 0);
            if (length > 0)
            {
                pos = 0;
                done = false;
                i = 0;
                // Scans from the first character and stops at the first character that is not '?'
                // or at the end of the string, so i counts only the leading run of marks; a '?'
                // later in the text is not counted.
                do
                {
                    pos++;
                    if (Msg[pos - 1] == '?')
                    {
                        i++;
                    }
                    else
                    {
                        done = true;
                    }
                    if (pos == length)
                    {
                        done = true;
                    }
                }
                while (done != isTrue);
                // Without leading marks the message comes back unchanged and TimeoutMsg stays 0.
                if (i == 0)
                {
                    text = Msg;
                }
                else
                {
                    // When the message is made only of marks, i equals length, this branch is
                    // skipped and the returned text stays "".
                    if (i < length)
                    {
                        // Copy is 1-based, so starting at i + 1 skips exactly the i marks; for
                        // "??Hello", i is 2 and Copy(Msg, 3, 5) gives "Hello".
                        text = Borland.Delphi.Units.System.Copy(Msg, i + 1, length - i);
                    }
                    // The cap bounds the timeout at -20000 however many marks there are.
                    if (i > 20)
                    {
                        i = 20;
                    }
                    // The result is always zero or negative; "??Hello" gives -2000, and
                    // TESTMSGREFUSAUTORIMPORTS relies on that sign to pick the timed box.
                    TimeoutMsg = i * 1000 * -1;
                }
            }
            result = text;
            return result;
        }
        /// <summary>
        /// Resets every output to its default, reads the field's _Type property, then reads either
        /// the text-field group (type 1) or the numeric group (type 2) of properties for field
        /// ChampNum of menu MenuNum.
        /// </summary>
        internal static void CRITERESCHAMP(char MenuNum, char ChampNum, ref int Xtypeprop, ref int XNbCar_Min, ref int XNbCar_Max, ref int XVal_Min, ref int XVal_Max, ref int XNbdecimales, ref int XNumClef, ref string XListeCarAutor, ref bool Xmajuscules, ref bool XClefActualise, ref int XClefObligatoire, ref string XClefIntrouvable, ref bool XvaleurFixe, ref string XClefObligPasse, ref int XNumClefBis, ref char XChampIdem, ref int XClefRechDeb, ref int XClefRechNb, ref char XClefRechSep)
        {
            // Defaults are set first so that an unknown type or a failed read still leaves every
            // output with a known value.
            Xtypeprop = 0;
            XNbCar_Min = 0;
            XNbCar_Max = 0;
            XVal_Min = 0;
            XVal_Max = 0;
            XNbdecimales = 0;
            XListeCarAutor = "";
            Xmajuscules = true;
            XNumClef = 0;
            XClefActualise = true;
            XClefObligatoire = 1;
            XClefIntrouvable = "";
            XvaleurFixe = false;
            XClefObligPasse = "";
            XNumClefBis = 0;
            XChampIdem = '0';
            XClefRechDeb = 1;
            XClefRechNb = 0;
            XClefRechSep = '\0';
            int pipePos;
            int err = 0;
            // The type read here selects which group of properties is read below; every key is
            // built from the same Prop_Champ…Menu… prefix.
            Xtypeprop = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEINTEGER("Prop_Champ" + Borland.Delphi.Units.System.IntToStr(ChampNum) + "Menu" + Borland.Delphi.Units.System.IntToStr(MenuNum) + "_Type", ref err);
            // A separate error variable lets the optional _Idem read fail without making err
            // non-zero and resetting the whole group.
            int errIdem = 0;
            if (err == 0)
            {
                switch (Xtypeprop)
                {
                    case 1:
                        XNumClef = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEINTEGER("Prop_Champ" + Borland.Delphi.Units.System.IntToStr(ChampNum) + "Menu" + Borland.Delphi.Units.System.IntToStr(MenuNum) + "_ClefLibelle", ref err);
                        // The stored value is shifted down by one and clamped: a stored 3 gives 2,
                        // while a stored 1, 0 or negative gives 0.
                        XNumClef--;
                        if (XNumClef < 1)
                        {
                            XNumClef = 0;
                        }
                        XNbCar_Min = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEINTEGER("Prop_Champ" + Borland.Delphi.Units.System.IntToStr(ChampNum) + "Menu" + Borland.Delphi.Units.System.IntToStr(MenuNum) + "_NbCar_Min", ref err);
                        // Each later read runs only while err is still 0, so the first failed read
                        // skips the rest of the group and triggers the reset below.
                        if (err == 0)
                        {
                            XNbCar_Max = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEINTEGER("Prop_Champ" + Borland.Delphi.Units.System.IntToStr(ChampNum) + "Menu" + Borland.Delphi.Units.System.IntToStr(MenuNum) + "_NbCar_Max", ref err);
                        }
                        if (err == 0)
                        {
                            XListeCarAutor = Fproprietes.Units.Fproprietes.OBJET_LITVALEURINDEXINTERNEPROPRIETE("Prop_Champ" + Borland.Delphi.Units.System.IntToStr(ChampNum) + "Menu" + Borland.Delphi.Units.System.IntToStr(MenuNum) + "_ListeCarAutor", ref err);
                        }
                        if (err == 0)
                        {
                            Xmajuscules = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEBOOLEAN("Prop_Champ" + Borland.Delphi.Units.System.IntToStr(ChampNum) + "Menu" + Borland.Delphi.Units.System.IntToStr(MenuNum) + "_Majuscules", ref err);
                        }
                        if (err == 0)
                        {
                            XClefActualise = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEBOOLEAN("Prop_Champ" + Borland.Delphi.Units.System.IntToStr(ChampNum) + "Menu" + Borland.Delphi.Units.System.IntToStr(MenuNum) + "_ClefActualise", ref err);
                        }
                        if (err == 0)
                        {
                            XClefObligatoire = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEINTEGER("Prop_Champ" + Borland.Delphi.Units.System.IntToStr(ChampNum) + "Menu" + Borland.Delphi.Units.System.IntToStr(MenuNum) + "_ClefObligatoire", ref err);
                        }
                        if (err == 0)
                        {
                            XClefIntrouvable = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING("Prop_Champ" + Borland.Delphi.Units.System.IntToStr(ChampNum) + "Menu" + Borland.Delphi.Units.System.IntToStr(MenuNum) + "_ClefIntrouvable", ref err);
                            if (err == 0)
                            {
                                // Replaces every '|' with a newline, one per pass; Pos is 1-based,
                                // so pipePos - 1 is the 0-based index SetChar needs, and the loop
                                // ends when Pos returns 0. "A|B|C" becomes "A\nB\nC".
                                do
                                {
                                    pipePos = Borland.Delphi.Units.System.Pos("|", XClefIntrouvable);
                                    if (pipePos > 0)
                                    {
                                        Borland.Delphi.Units.System.SetChar(ref XClefIntrouvable, pipePos - 1, '\n');
                                    }
                                }
                                while (pipePos != 0);
                            }
                        }
                        if (err == 0)
                        {
                            XvaleurFixe = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEBOOLEAN("Prop_Champ" + Borland.Delphi.Units.System.IntToStr(ChampNum) + "Menu" + Borland.Delphi.Units.System.IntToStr(MenuNum) + "_ValeurFixe", ref err);
                        }
                        if (err == 0)
                        {
                            XClefObligPasse = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING("Prop_Champ" + Borland.Delphi.Units.System.IntToStr(ChampNum) + "Menu" + Borland.Delphi.Units.System.IntToStr(MenuNum) + "_ClefObligPasse", ref err);
                        }
                        if (err == 0)
                        {
                            XNumClefBis = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEINTEGER("Prop_Champ" + Borland.Delphi.Units.System.IntToStr(ChampNum) + "Menu" + Borland.Delphi.Units.System.IntToStr(MenuNum) + "_ClefBis", ref err);
                            XNumClefBis--;
                            if (XNumClefBis < 1)
                            {
                                XNumClefBis = 0;
                            }
                        }
                        if (err == 0)
                        {
                            string text;
                            // The _Idem property is looked up only for menus other than '0';
                            // otherwise XChampIdem keeps its default '0'.
                            if (MenuNum != '0')
                            {
                                text = Fproprietes.Units.Fproprietes.OBJET_LITVALEURINDEXINTERNEPROPRIETE("Prop_Champ" + Borland.Delphi.Units.System.IntToStr(ChampNum) + "Menu" + Borland.Delphi.Units.System.IntToStr(MenuNum) + "_Idem", ref errIdem);
                                if (errIdem == 0)
                                {
                                    if (Borland.Delphi.Units.System.CompareStr(text, "") != 0)
                                    {
                                        // Only the first character of the stored text is kept.
                                        XChampIdem = text[0];
                                    }
                                }
                            }
                        }
                        if (err == 0)
                        {
                            XClefRechDeb = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEINTEGER("Prop_Champ" + Borland.Delphi.Units.System.IntToStr(ChampNum) + "Menu" + Borland.Delphi.Units.System.IntToStr(MenuNum) + "_ClefRechDeb", ref err);
                            // A start position of 0 or less is forced to 1.
                            if (XClefRechDeb <= 0)
                            {
                                XClefRechDeb = 1;
                            }
                            XClefRechNb = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEINTEGER("Prop_Champ" + Borland.Delphi.Units.System.IntToStr(ChampNum) + "Menu" + Borland.Delphi.Units.System.IntToStr(MenuNum) + "_ClefRechNb", ref err);
                            // A negative count is forced to 0.
                            if (XClefRechNb <= 0)
                            {
                                XClefRechNb = 0;
                            }
                            // The err set by this read is not tested in this branch; a failure is
                            // still caught by the reset after the switch.
                            string text = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING("Prop_Champ" + Borland.Delphi.Units.System.IntToStr(ChampNum) + "Menu" + Borland.Delphi.Units.System.IntToStr(MenuNum) + "_ClefRechSep", ref err);
                            if (Borland.Delphi.Units.System.CompareStr(text, "") != 0)
                            {
                                XClefRechSep = text[0];
                            }
                            else
                            {
                                XClefRechSep = '\0';
                            }
                        }
                        break;
                    // Numeric fields only carry a range and a number of decimals; the text-field
                    // outputs keep their defaults.
                    case 2:
                        XVal_Min = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEINTEGER("Prop_Champ" + Borland.Delphi.Units.System.IntToStr(ChampNum) + "Menu" + Borland.Delphi.Units.System.IntToStr(MenuNum) + "_Val_Min", ref err);
                        if (err == 0)
                        {
                            XVal_Max = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEINTEGER("Prop_Champ" + Borland.Delphi.Units.System.IntToStr(ChampNum) + "Menu" + Borland.Delphi.Units.System.IntToStr(MenuNum) + "_Val_Max", ref err);
                        }
                        if (err == 0)
                        {
                            XNbdecimales = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEINTEGER("Prop_Champ" + Borland.Delphi.Units.System.IntToStr(ChampNum) + "Menu" + Borland.Delphi.Units.System.IntToStr(MenuNum) + "_NbDecimales", ref err);
                        }
                        break;
                    // Any type other than 1 or 2 is normalised to 0 and the other outputs keep
                    // their defaults.
                    default:
                        Xtypeprop = 0;
                        break;
                }
                // Any failed read within the selected group restores every default, so callers
                // never receive a half-read set of criteria. This block sits inside the test of
                // the _Type read, so it only covers failures of the reads that follow it.
                if (err != 0)
                {
                    Xtypeprop = 0;
                    XNbCar_Min = 0;
                    XNbCar_Max = 0;
                    XVal_Min = 0;
                    XVal_Max = 0;
                    XNbdecimales = 0;
                    XListeCarAutor = "";
                    Xmajuscules = true;
                    XNumClef = 0;
                    XClefActualise = true;
                    XClefObligatoire = 1;
                    XClefIntrouvable = "";
                    XvaleurFixe = false;
                    XClefObligPasse = "";
                    XNumClefBis = 0;
                    XChampIdem = '0';
                    XClefRechDeb = 1;
                    XClefRechNb = 0;
                    XClefRechSep = '\0';
                }
            }
        }
        /// <summary>
        /// Calls XI_RAZ once for each character of ListeChamps, in order, passing MenuNum; repeated
        /// characters cause repeated calls, and an empty or null list does nothing.
        /// </summary>
        internal static void CHAMPSRAZ(char MenuNum, string ListeChamps)
        {
            if (Borland.Delphi.Units.System.CompareStr(ListeChamps, "") != 0)
            {
                int first = 1;
                int last = ((ListeChamps != null) ? ListeChamps.Length : 0);
                int index = first;
                if (last >= index)
                {
                    // Delphi-style loop: last is raised to Length + 1 so that index runs from 1 to
                    // Length inclusive, and index - 1 converts it to the 0-based string index.
                    last++;
                    do
                    {
                        XI_RAZ(MenuNum, ListeChamps[index - 1]);
                        index++;
                    }
                    while (index != last);
                }
            }
        }
        /// <summary>
        /// Shows a refusal message on Xform if there is one; leading '?' marks choose a timed box,
        /// and a message that becomes empty only beeps.
        /// </summary>
        internal static void TESTMSGREFUSAUTORIMPORTS(System.Windows.Forms.Form Xform, string MsgRefus)
        {
            string text;
            int timeout = 0;
            if (Borland.Delphi.Units.System.CompareStr(MsgRefus, "") != 0)
            {
                // Strips the leading marks; timeout becomes 0 when there were none, or minus one
                // thousand per mark.
                text = RETIREINTERROGATION(MsgRefus, ref timeout);
                text = Fproprietes.Units.Fproprietes.OBJET_TRANSFORMEPIPE(text);
                // A message made only of marks, such as "???", leaves nothing to show, so an error
                // beep is sounded instead.
                if (Borland.Delphi.Units.System.CompareStr(text, "") == 0)
                {
                    fgeneral.Units.fgeneral.BEEPERR3();
                }
                else if (timeout >= 0)
                {
                    FboitesDiverses.Units.FboitesDiverses.BOITESIMPLE(Xform, 0, "Information", text + "\n", "", 0u, 0);
                }
                else
                {
                    // With marks, for example "??Import refused", the timeout is -2000 and it is
                    // passed on to BOITEMSGOUVRE.
                    FboitesDiverses.Units.FboitesDiverses.BOITEMSGOUVRE(Xform, 0, text + "\n", timeout, 0u, 0);
                }
            }
        }
        /// <summary>
        /// Returns whether importing is allowed for one menu; it reads that menu's own
        /// authorisation properties only when its data file has a positive size, and otherwise
        /// allows the import.
        /// </summary>
        internal static bool TESTAUTORIMPORTSIFICINTERNE(char MenuNum, ref string Msgrefus)
        {
            Msgrefus = "";
            bool autorise = true;
            bool result;
            // Only menus whose text form occurs in "12345" are checked; any other MenuNum returns
            // true with an empty message.
            if (Borland.Delphi.Units.System.Pos(Borland.Delphi.Units.System.IntToStr(MenuNum), "12345") > 0)
            {
                string path = FDeclar.Units.FDeclar.VG_GRepDat + "\\" + "StockInPDA" + "_Data" + Borland.Delphi.Units.System.IntToStr(MenuNum) + ".Dat";
                // The size comes from TAILLEFIC; a missing or empty data file leaves the import
                // allowed without reading any property.
                if (fgeneral.Units.fgeneral.TAILLEFIC(path) > 0)
                {
                    int err = 0;
                    autorise = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEBOOLEAN("Prop_Menu" + Borland.Delphi.Units.System.IntToStr(MenuNum) + "_Importer_Autor", ref err);
                    // The message is read with the same err and is returned even when the import
                    // is allowed.
                    Msgrefus = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING("Prop_Menu" + Borland.Delphi.Units.System.IntToStr(MenuNum) + "_Importer_MsgRefus", ref err);
                    // A refusal with no message beeps here, because the caller has no text to
                    // show.
                    if (!autorise && Borland.Delphi.Units.System.CompareStr(Msgrefus, "") == 0)
                    {
                        fgeneral.Units.fgeneral.BEEPERR3();
                    }
                }
            }
            result = autorise;
            return result;
        }
        /// <summary>
        /// Refuses the import when any menu named in the _Refus list of the main or intermediate
        /// menu has a data file with a positive size, and then returns that menu's refusal message.
        /// </summary>
        internal static bool TESTAUTORIMPORTS(bool MenuPrin, ref string MsgRefus)
        {
            bool isTrue = true;
            MsgRefus = "";
            int last;
            int index;
            char menuChar;
            bool autorise = true;
            bool result;
            string prefix;
            // MenuPrin selects which property prefix is used for the refusal list and the refusal
            // message.
            if (MenuPrin == isTrue)
            {
                prefix = "Prop_MenuPrin_Importer";
            }
            else
            {
                prefix = "Prop_MenuInter_Importer";
            }
            int err = 0;
            // The _Refus value is read as a string of menu characters, each of which names one
            // StockInPDA data file to check.
            string refusList = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING(prefix + "_Refus", ref err);
            if (Borland.Delphi.Units.System.CompareStr(refusList, "") != 0)
            {
                int first = 1;
                last = ((refusList != null) ? refusList.Length : 0);
                index = first;
                if (last >= index)
                {
                    last++;
                    do
                    {
                        menuChar = refusList[index - 1];
                        string path = FDeclar.Units.FDeclar.VG_GRepDat + "\\" + "StockInPDA" + "_Data" + Borland.Delphi.Units.System.IntToStr(menuChar) + ".Dat";
                        // The first non-empty data file refuses the import; break leaves the loop,
                        // so the remaining menus are not checked.
                        if (fgeneral.Units.fgeneral.TAILLEFIC(path) > 0)
                        {
                            autorise = false;
                            break;
                        }
                        index++;
                    }
                    while (index != last);
                }
                // The message is read only on refusal; an empty list or no non-empty file returns
                // true with MsgRefus "".
                if (!autorise)
                {
                    MsgRefus = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING(prefix + "_MsgRefus", ref err);
                }
            }
            result = autorise;
            return result;
        }
        /// <summary>
        /// Builds a string from the '1' and '2' characters of SequenceEnter, in their original
        /// order and keeping duplicates, appending IntToStr of each; all other characters are
        /// dropped, and empty or null input returns "".
        /// </summary>
        internal static string RENVORDREDEM0(string SequenceEnter)
        {
            int index;
            int last;
            string result;
            string text = "";
            if (Borland.Delphi.Units.System.CompareStr(SequenceEnter, "") != 0)
            {
                int first = 1;
                last = ((SequenceEnter != null) ? SequenceEnter.Length : 0);
                index = first;
                if (last >= index)
                {
                    last++;
                    do
                    {
                        if (SequenceEnter[index - 1] == '1' || SequenceEnter[index - 1] == '2')
                        {
                            text += Borland.Delphi.Units.System.IntToStr(SequenceEnter[index - 1]);
                        }
                        index++;
                    }
                    while (index != last);
                }
            }
            result = text;
            return result;
        }
        /// <summary>
        /// Looks for a record of the menu's internal file whose 15-byte stamp compares at or after
        /// DateMem. It returns 0 on success, 2 for an empty file, 3 when the file cannot be opened,
        /// 4 for bad arguments and 5 for a length or read error.
        /// </summary>
        internal static byte FICINTERNE_NBMAJSIGNATURE(int MenuNumi, string DateMem, ref bool EnregTrouve)
        {
            bool isTrue = true;
            EnregTrouve = false;
            byte status = 4;
            System.IO.FileStream fileStream;
            int bytesRead;
            int recordIndex;
            byte result;
            string path;
            int count;
            int fileLength;
            int recordCount;
            string recordDate;
            byte[] buffer = null;
            // Status stays 4 when MenuNumi is outside 1 to 5 or DateMem is not exactly 15
            // characters long.
            if (MenuNumi > 0 && MenuNumi <= 5)
            {
                if (((DateMem != null) ? DateMem.Length : 0) == 15)
                {
                    status = 0;
                    recordCount = 0;
                    path = FDeclar.Units.FDeclar.VG_GTabInfoMenu[MenuNumi].PathNomficInterne;
                    fileStream = null;
                    try
                    {
                        // The file is opened read-only but shared for reading and writing, so
                        // other handles may keep it open for writing.
                        fileStream = new System.IO.FileStream(path, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite);
                        if (fileStream == null)
                        {
                            status = 3;
                        }
                        else
                        {
                            fileLength = (int)fileStream.Length;
                            if (fileLength == 0)
                            {
                                status = 2;
                            }
                            else
                            {
                                // Whole records only: 870 bytes give 2 records; 871 bytes also
                                // give 2, but 2 × 435 differs from 871, so the status is 5; a file
                                // shorter than 435 bytes gives 0 records and status 2.
                                count = (int)Borland.Delphi.Units.System.Trunc((double)fileLength / 435.0);
                                recordCount = count;
                                if (recordCount == 0)
                                {
                                    status = 2;
                                }
                                else if (recordCount * 435 != fileLength)
                                {
                                    status = 5;
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {
                        status = 3;
                    }
                    if (status == 0)
                    {
                        byte[] oldBuffer = buffer;
                        // buffer is still null here, so the copy moves no bytes and the net effect
                        // is a new, zeroed 435-byte buffer.
                        byte[] newBuffer = new byte[435];
                        byte[] target = newBuffer;
                        int copyLength;
                        Array.Copy(oldBuffer ?? new byte[0], target ?? new byte[0], ((copyLength = oldBuffer == null ? 0 : oldBuffer.Length) > 435) ? 435 : copyLength);
                        buffer = newBuffer;
                        recordIndex = 0;
                        do
                        {
                            recordIndex++;
                            try
                            {
                                // Records are read one after another from the start of the file,
                                // each into the same buffer.
                                bytesRead = fileStream.Read(buffer, 0, 435);
                                if (bytesRead == 435)
                                {
                                    // The first 15 bytes are turned into a string and compared
                                    // with DateMem using CompareStr, which compares them as text.
                                    recordDate = Borland.Delphi.Units.System.ByteArrayToString((byte[])Borland.Delphi.Units.System.CopyRange(buffer, typeof(byte).TypeHandle, 0, 15));
                                    if (Borland.Delphi.Units.System.CompareStr(recordDate, DateMem) >= 0)
                                    {
                                        EnregTrouve = true;
                                    }
                                }
                                else
                                {
                                    // A short read means the file changed size or ended early, and
                                    // it is reported as status 5.
                                    status = 5;
                                }
                            }
                            catch (Exception)
                            {
                                status = 5;
                            }
                        }
                        while (status == 0 && (recordIndex != recordCount) && (EnregTrouve != isTrue));
                        byte[] oldBuffer2 = buffer;
                        byte[] newBuffer2 = new byte[0];
                        byte[] target2 = newBuffer2;
                        int copyLength2;
                        Array.Copy(oldBuffer2 ?? new byte[0], target2 ?? new byte[0], ((copyLength2 = oldBuffer2 == null ? 0 : oldBuffer2.Length) > 0) ? 0 : copyLength2);
                        buffer = newBuffer2;
                        buffer = null;
                    }
                    // The stream is closed whenever it was opened, including after errors;
                    // exceptions from Close are ignored.
                    try
                    {
                        if (fileStream != null)
                        {
                            fileStream.Close();
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            // Any non-zero status clears the flag, so EnregTrouve is true only together with
            // status 0.
            if (status != 0)
            {
                EnregTrouve = false;
            }
            result = status;
            return result;
        }
        /// <summary>
        /// Writes InfoSig into the 60-byte slot of field ChampNumi in every record of the menu's
        /// internal file whose stamp compares at or after DateMem, and returns the same status
        /// codes as FICINTERNE_NBMAJSIGNATURE.
        /// </summary>
        internal static byte FICINTERNE_MAJSIGNATURE(int MenuNumi, int ChampNumi, string DateMem, string InfoSig)
        {
            bool isTrue = true;
            byte status = 4;
            int index;
            // offset is a 1-based position within the data area that follows each record's 15-byte
            // stamp.
            int offset = 1;
            int bytesRead;
            byte result;
            string path;
            int count;
            int fileLength;
            int last;
            int recordIndex;
            string recordDate;
            System.IO.FileStream fileStream;
            byte[] buffer = null;
            // The field number's decimal text is compared with each entry of the menu's
            // ListeEcrit.
            string champText = ChampNumi.ToString();
            int recordCount;
            string listeEcrit;
            bool dateOk;
            int fieldLength = 0;
            // Both numbers must lie in 1 to 5 and DateMem must be 15 characters; otherwise
            // fieldLength stays 0 and status 4 is returned without touching the file.
            if (MenuNumi > 0 && MenuNumi <= 5 && ChampNumi > 0 && ChampNumi <= 5)
            {
                if (((DateMem != null) ? DateMem.Length : 0) == 15)
                {
                    listeEcrit = FDeclar.Units.FDeclar.VG_GTabInfoMenu[MenuNumi].ListeEcrit;
                    int first = 1;
                    last = ((listeEcrit != null) ? listeEcrit.Length : 0);
                    index = first;
                    if (last >= index)
                    {
                        last++;
                        // Each '1' to '5' and each 'V' or 'W' in ListeEcrit takes a 60-byte slot;
                        // any other character takes no space, so the slot's start is 1 plus 60 for
                        // every counted entry before it.
                        do
                        {
                            char c = listeEcrit[index - 1];
                            if (c >= '1' && c <= '5')
                            {
                                // On the matching entry the field length is set to 60 and the walk
                                // stops, leaving offset at that slot's start; for ListeEcrit
                                // "1V3", the third entry starts at 1 + 60 + 60 = 121.
                                if (Borland.Delphi.Units.System.CompareStr(champText, Borland.Delphi.Units.System.IntToStr(c)) == 0)
                                {
                                    fieldLength = 60;
                                    break;
                                }
                                offset += 60;
                            }
                            else if (c == 'V' || c == 'W')
                            {
                                offset += 60;
                            }
                            index++;
                        }
                        while (index != last);
                    }
                }
            }
            // Slot starts are 1, 61, …, 361; 361 + 59 = 420 still fits, but 421 + 59 = 480 does
            // not, so only the first seven slots can be written.
            if (fieldLength > 0 && offset + fieldLength - 1 <= 435)
            {
                status = 0;
                recordCount = 0;
                path = FDeclar.Units.FDeclar.VG_GTabInfoMenu[MenuNumi].PathNomficInterne;
                // Converts to a 0-based index in the record that skips the stamp: offset 1 becomes
                // 15, just after the stamp, and offset 361 becomes 375, whose 60 bytes end at byte
                // 434, the last byte of the record.
                offset = offset + 15 - 1;
                // The signature goes through FORMATDAT with the 60-byte field length before it is
                // copied.
                InfoSig = FDeclar.Units.FDeclar.FORMATDAT(InfoSig, fieldLength);
                fileStream = null;
                try
                {
                    // FileMode.Open without an explicit access mode opens the file for reading and
                    // writing, and fails if the file does not exist.
                    fileStream = new System.IO.FileStream(path, System.IO.FileMode.Open);
                    if (fileStream == null)
                    {
                        status = 3;
                    }
                    else
                    {
                        fileLength = (int)fileStream.Length;
                        if (fileLength == 0)
                        {
                            status = 2;
                        }
                        else
                        {
                            // Same whole-record check as the lookup: the length must be a positive
                            // multiple of 435.
                            count = (int)Borland.Delphi.Units.System.Trunc((double)fileLength / 435.0);
                            recordCount = count;
                            if (recordCount == 0)
                            {
                                status = 2;
                            }
                            else if (recordCount * 435 != fileLength)
                            {
                                status = 5;
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    status = 3;
                }
                if (status == 0)
                {
                    int sigLast;
                    byte[] oldBuffer = buffer;
                    byte[] newBuffer = new byte[435];
                    byte[] target = newBuffer;
                    int copyLength;
                    // Allocates a fresh 435-byte buffer; nothing is copied because buffer is still
                    // null.
                    Array.Copy(oldBuffer ?? new byte[0], target ?? new byte[0], (target == null) ? 435 : ((copyLength = oldBuffer == null ? 0 : oldBuffer.Length) > 435) ? 435 : copyLength);
                    buffer = newBuffer;
                    recordIndex = 0;
                    do
                    {
                        recordIndex++;
                        dateOk = false;
                        try
                        {
                            bytesRead = fileStream.Read(buffer, 0, 435);
                            if (bytesRead == 435)
                            {
                                recordDate = Borland.Delphi.Units.System.ByteArrayToString((byte[])Borland.Delphi.Units.System.CopyRange(buffer, typeof(byte).TypeHandle, 0, 15));
                                // Same stamp test as the lookup, but matching records are
                                // rewritten and the scan carries on to the end of the file.
                                if (Borland.Delphi.Units.System.CompareStr(recordDate, DateMem) >= 0)
                                {
                                    dateOk = true;
                                }
                            }
                            else
                            {
                                status = 5;
                            }
                        }
                        catch (Exception)
                        {
                            status = 5;
                        }
                        if (status == 0 && dateOk == isTrue) {
                            // Copies InfoSig into the buffer from the computed index; the (byte)
                            // cast keeps only the low 8 bits of each character.
                            int sigFirst = 1;
                            sigLast = ((InfoSig != null) ? InfoSig.Length : 0);
                            index = sigFirst;
                            if (sigLast >= index) {
                                sigLast++;
                                do {
                                    buffer[offset + index - 1] = (byte)InfoSig[index - 1];
                                    index++;
                                }
                                while (index != sigLast);
                            }
                            try {
                                // The Read left the position at the start of the next record;
                                // seeking back by one record makes the Write overwrite the record
                                // just read, and the Write brings the position back to the next
                                // record for the following Read.
                                fileStream.Position = (long)((recordIndex - 1) * 435);
                                fileStream.Write(buffer, 0, 435);
                            }
                            catch (Exception) {
                                // A failed write ends the scan with status 4; records rewritten
                                // before it keep their new signature.
                                status = 4;
                            }
                        }
                    }
                    while (status == 0 && recordIndex != recordCount);
                    byte[] oldBuffer2 = buffer;
                    byte[] newBuffer2 = new byte[0];
                    byte[] target2 = newBuffer2;
                    int copyLength2;
                    Array.Copy(oldBuffer2 ?? new byte[0], target2 ?? new byte[0], (target2 == null) ? 0 : ((copyLength2 = oldBuffer2 == null ? 0 : oldBuffer2.Length) > 0) ? 0 : copyLength2);
                    buffer = newBuffer2;
                    buffer = null;
                }
                // The stream is closed whenever it was opened, and exceptions from Close are
                // ignored.
                try
                {
                    if (fileStream != null)
                    {
                        fileStream.Close();
                    }
                }
                catch (Exception)
                {
                }
            }
            result = status;
            return result;
        }
        /// <summary>
        /// Filters a display order by the launch sequence: when the sequence contains a 'T', only
        /// the '1' and '2' entries of OrdreAffiche whose digit appears before the first 'T' are
        /// kept.
        /// </summary>
        internal static string MENUINTERORDREAFFICHE(string OrdreAffiche, string SequenceMenu0Lancement)
        {
            int index;
            int last;
            int posT;
            int pos;
            string result;
            string text = "";
            // An empty OrdreAffiche always returns "".
            if (Borland.Delphi.Units.System.CompareStr(OrdreAffiche, "") != 0)
            {
                if (Borland.Delphi.Units.System.CompareStr(SequenceMenu0Lancement, "") != 0)
                {
                    // Pos returns the first 'T', so any digit after it is treated as excluded.
                    posT = Borland.Delphi.Units.System.Pos("T", SequenceMenu0Lancement);
                    if (posT > 0)
                    {
                        int first = 1;
                        last = ((OrdreAffiche != null) ? OrdreAffiche.Length : 0);
                        index = first;
                        if (last >= index)
                        {
                            last++;
                            do
                            {
                                // Example: with OrdreAffiche "21" and sequence "1T2", posT is 2;
                                // the '2' is at 3, which is not before the 'T', so it is dropped;
                                // the '1' is at 1, so the result is "1". Characters other than '1'
                                // and '2' are always dropped.
                                if (OrdreAffiche[index - 1] == '1')
                                {
                                    pos = Borland.Delphi.Units.System.Pos("1", SequenceMenu0Lancement);
                                    if (pos > 0 && pos < posT)
                                    {
                                        text += "1";
                                    }
                                }
                                else if (OrdreAffiche[index - 1] == '2')
                                {
                                    pos = Borland.Delphi.Units.System.Pos("2", SequenceMenu0Lancement);
                                    if (pos > 0 && pos < posT)
                                    {
                                        text += "2";
                                    }
                                }
                                index++;
                            }
                            while (index != last);
                        }
                    }
                    else
                    {
                        // A sequence without a 'T' leaves the display order unchanged.
                        text = OrdreAffiche;
                    }
                }
                else
                {
                    // An empty sequence leaves the display order unchanged.
                    text = OrdreAffiche;
                }
            }
            result = text;
            return result;
        }
        /// <summary>
        /// Rebuilds the signature settings in VG_GTabInfoMenuSig for menus 1 to 5 by scanning
        /// fields 1 to 5 of each active menu for the first field whose type is 5.
        /// </summary>
        internal static void DEFINITIONSSIGNATURE(string SequenceMenu0)
        {
            bool isTrue = true;
            // A sequence equal to "P" counts as empty, which enables the downgrade of activation 3
            // below.
            if (Borland.Delphi.Units.System.CompareStr(SequenceMenu0, "P") == 0)
            {
                SequenceMenu0 = "";
            }
            int menu;
            int value;
            int champ;
            int nbActifs = 0;
            menu = 1;
            int err = 0;
            string menuText;
            do
            {
                // Each slot is reset before its properties are read, so an inactive menu, or one
                // without a type 5 field, ends with field 0 and activation 0.
                FDeclar.Units.FDeclar.VG_GTabInfoMenuSig[menu - 1].SigChampNum = 0;
                FDeclar.Units.FDeclar.VG_GTabInfoMenuSig[menu - 1].SigActivation = 0;
                menuText = menu.ToString();
                if (Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEBOOLEAN("Prop_Menu" + menuText + "_Actif", ref err) == isTrue) {
                    nbActifs++;
                    FDeclar.Units.FDeclar.VG_GTabInfoMenuSig[menu - 1].MenuActif = true;
                    champ = 1;
                    do {
                        string champText = champ.ToString();
                        value = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEINTEGER("Prop_Champ" + champText + "Menu" + menuText + "_Type", ref err);
                        // Only fields whose _Type reads 5 supply a signature activation.
                        if (value == 5) {
                            value = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEINTEGER("Prop_Champ" + champText + "Menu" + menuText + "_SigActivation", ref err);
                            if (err == 0) {
                                // Activation 3 becomes 2 when there is no launch sequence.
                                if (value == 3 && Borland.Delphi.Units.System.CompareStr(SequenceMenu0, "") == 0)
                                    value = 2;
                                // Only the first qualifying field of a menu is stored; later type
                                // 5 fields are read but ignored.
                                if (FDeclar.Units.FDeclar.VG_GTabInfoMenuSig[menu - 1].SigChampNum == 0) {
                                    FDeclar.Units.FDeclar.VG_GTabInfoMenuSig[menu - 1].SigChampNum = champ;
                                    FDeclar.Units.FDeclar.VG_GTabInfoMenuSig[menu - 1].SigActivation = value;
                                }
                            }
                        }
                        champ++;
                    }
                    while (champ != 6);
                }
                else
                    FDeclar.Units.FDeclar.VG_GTabInfoMenuSig[menu - 1].MenuActif = false;
                menu++;
            }
            while (menu != 6);
            // With exactly one active menu, every activation 3 is also downgraded to 2.
            if (nbActifs == 1) {
                menu = 1;
                do {
                    if (FDeclar.Units.FDeclar.VG_GTabInfoMenuSig[menu - 1].SigActivation == 3)
                        FDeclar.Units.FDeclar.VG_GTabInfoMenuSig[menu - 1].SigActivation = 2;
                    menu++;
                }
                while (menu != 6);
            }
        }
        /// <summary>
        /// Maps a menu letter to the character stored in its Prop_MenuX_Num property, or '?' when
        /// no usable number is found.
        /// </summary>
        internal static char MENUNUM_SURLETTRE(char MenuLettre)
        {
            char result;
            int err = 0;
            string text = "?";
            // Letters other than A to E leave text as "?".
            switch (MenuLettre)
            {
                case 'A':
                    text = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING("Prop_MenuA_Num", ref err);
                    break;
                case 'B':
                    text = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING("Prop_MenuB_Num", ref err);
                    break;
                case 'C':
                    text = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING("Prop_MenuC_Num", ref err);
                    break;
                case 'D':
                    text = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING("Prop_MenuD_Num", ref err);
                    break;
                case 'E':
                    text = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING("Prop_MenuE_Num", ref err);
                    break;
            }
            // A failed read or an empty value falls back to "?", which also ensures that text[0]
            // below has a character to read.
            if (err != 0)
                text = "?";
            if (Borland.Delphi.Units.System.CompareStr(text, "") == 0)
                text = "?";
            // Only the first character is used, and it is returned only when its IntToStr form
            // occurs in "12345".
            if (Borland.Delphi.Units.System.Pos(Borland.Delphi.Units.System.IntToStr(text[0]), "12345") > 0)
                result = text[0];
            else
                result = '?';
            return result;
        }
        /// <summary>
        /// Same lookup as MENUNUM_SURLETTRE, but returns the position Pos finds in "12345" instead
        /// of the character.
        /// </summary>
        internal static int MENUNUMI_SURLETTRE(char MenuLettre)
        {
            int pos;
            int result;
            int err = 0;
            string text = "?";
            switch (MenuLettre)
            {
                case 'A':
                    text = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING("Prop_MenuA_Num", ref err);
                    break;
                case 'B':
                    text = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING("Prop_MenuB_Num", ref err);
                    break;
                case 'C':
                    text = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING("Prop_MenuC_Num", ref err);
                    break;
                case 'D':
                    text = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING("Prop_MenuD_Num", ref err);
                    break;
                case 'E':
                    text = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING("Prop_MenuE_Num", ref err);
                    break;
            }
            if (err != 0)
                text = "?";
            if (Borland.Delphi.Units.System.CompareStr(text, "") == 0)
                text = "?";
            pos = Borland.Delphi.Units.System.Pos(Borland.Delphi.Units.System.IntToStr(text[0]), "12345");
            // A positive position is returned as is; no match, including the "?" fallback paths,
            // gives -1.
            if (pos > 0)
                result = pos;
            else
                result = -1;
            return result;
        }
    }
}
