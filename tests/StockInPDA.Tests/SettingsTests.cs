/*
 * Tests the settings model, the declarations unit and the theme dialog by calling their static
 * entry points directly, with every data folder pointed at a fresh temporary directory. Settings
 * tests first build objects from a definition string with OBJET_CREE, then write, read, test
 * conditions, save to an .Ini and load it back. Declarations tests cover padded fixed-width
 * fields, turning a separated lookup file into a sorted fixed one and searching it, the
 * common-field and date-memory files, and themes. The constructor resets the unit's statics before
 * each test, and Dispose puts back the current directory and removes the temporary folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;
using P = Fproprietes.Units.Fproprietes;
using D = FDeclar.Units.FDeclar;

namespace StockInPDA.Tests
{
    // Settings model (Fproprietes), declarations (FDeclar) and the theme dialog (FCouleurs).
    // Both units keep their state in statics, so these tests share one class and run one by one.
    public class SettingsTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own folder.
        /// </summary>
        readonly string Dir;
        /// <summary>
        /// Saved here so Dispose can restore it; two conversion tests make Dir the current
        /// directory.
        /// </summary>
        readonly string OldCwd = Environment.CurrentDirectory;
        /// <summary>
        /// OBJET_ECRITINI writes this, in brackets, as the first line; its V1.08 falls inside the
        /// V1.01..V1.08 range that the Ini tests accept.
        /// </summary>
        const string Entete = "StockInPDA 03/03/2017 V1.08";

        public SettingsTests()
        {
            // The "N" format gives 32 hex digits with no hyphens, so the folder name is unique and
            // plain.
            Dir = Path.Combine(Path.GetTempPath(), "h3_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Dir);
            // As at the start of the program, then the folders go to a temp dir.
            D.INITDECLAR();
            // The tests read the written files back from Dir, and Dispose deletes Dir, so nothing
            // is left in the program folder.
            D.VG_GRepProg = D.VG_GRepDat = D.VG_GRepImport = Dir;
            // A new table of eight empty entries: entry 0 is filled from the settings by
            // CHARGEIMPORTERFICHIERSLIBELLE, and entry 3 is set by hand in the common-field test.
            D.VG_GTabInfoImportLib = new FDeclar.TinfoImportLib[8];
        }

        public void Dispose()
        {
            // Restored first, so the process is no longer inside Dir when Dir is deleted.
            Environment.CurrentDirectory = OldCwd;
            // A file still held open leaves the folder behind instead of failing the test.
            try { Directory.Delete(Dir, true); } catch (IOException) { }
        }

        // An object of group 5 with one property of each kind the editor uses.
        static string Definition() =>
            P.OBJET_DEF("Obj_A", "Objet A", 5)
            + P.OBJET_PROPRIETE("P_Nom", 1, true, true, "", "", "", "", "Nom", "", "abc", 2, 8)
            + P.OBJET_PROPRIETE("P_Qte_MIN", 2, true, true, "", "", "", "", "Qte mini", "", "1", 0, 100)
            + P.OBJET_PROPRIETE("P_Qte_MAX", 2, true, true, "", "", "", "", "Qte maxi", "", "50", 0, 100)
            + P.OBJET_PROPRIETE("P_Actif", 3, true, true, "", "", "Off|On", "Non|Oui", "Actif", "", "Oui", 0, 0)
            + P.OBJET_PROPRIETE("P_Mode", 5, true, true, "", "P_Actif:1", "X|Y|Z", "Un|Deux|Trois", "Mode", "", "2", 0, 0)
            + P.OBJET_PROPRIETE("P_Memo", 1, false, true, "", "", "", "", "Memo", "", "m", 0, 0)
            + "#" + P.OBJET_DEF("Obj_B", "Objet B", 6)
            + P.OBJET_PROPRIETE("P_Autre", 2, true, true, "", "", "", "", "", "", "7", 0, 0) + "#";

        [Fact]
        public void Settings_DefinitionIsParsedReadAndWritten()
        {
            // An empty string means the whole definition was taken without error.
            Assert.Equal("", P.OBJET_CREE(Definition(), true));
            int err = 1;
            // Names match regardless of case ("p_nom" finds P_Nom), and err is set to 0 on
            // success.
            Assert.Equal("abc", P.OBJET_LITVALEURPROPRIETESTRING("p_nom", ref err));
            Assert.Equal(0, err);
            Assert.Equal(50, P.OBJET_LITVALEURPROPRIETEINTEGER("P_Qte_MAX", ref err));
            Assert.True(P.OBJET_LITVALEURPROPRIETEBOOLEAN("P_Actif", ref err));
            // The default "2" is a one-based index into the internal list X|Y|Z, so the internal
            // value read is Y.
            Assert.Equal("Y", P.OBJET_LITVALEURINDEXINTERNEPROPRIETE("P_Mode", ref err));

            // Eleven characters are accepted but stored cut to the maximum of 8, as the read below
            // shows.
            Assert.Equal("", P.OBJET_ECRITVALEURPROPRIETE("P_Nom", "abcdefghijk"));
            // The spaces around 80 are trimmed, and 80 lies within 0..100.
            Assert.Equal("", P.OBJET_ECRITVALEURPROPRIETE("P_Qte_MAX", " 80 "));
            // A boolean takes its display label: "Non" from Non|Oui is stored as the internal
            // "Off" from Off|On.
            Assert.Equal("", P.OBJET_ECRITVALEURPROPRIETE("P_Actif", "Non"));
            // "3" picks the third entry, whose internal value is Z.
            Assert.Equal("", P.OBJET_ECRITVALEURPROPRIETE("P_Mode", "3"));
            Assert.Equal("abcdefgh", P.OBJET_LITVALEURPROPRIETESTRING("P_Nom", ref err));
            Assert.Equal(80, P.OBJET_LITVALEURPROPRIETEINTEGER("P_Qte_MAX", ref err));
            Assert.False(P.OBJET_LITVALEURPROPRIETEBOOLEAN("P_Actif", ref err));
            Assert.Equal("Off", P.OBJET_LITVALEURINDEXINTERNEPROPRIETE("P_Actif", ref err));
            Assert.Equal("Z", P.OBJET_LITVALEURINDEXINTERNEPROPRIETE("P_Mode", ref err));
        }

        [Fact]
        public void Settings_BadValuesAreRefusedAndLeaveTheValue()
        {
            P.OBJET_CREE(Definition(), true);
            // Each refusal returns a message ending with its reason and leaves the old value, as
            // the reads after them show: 101 is above the maximum of 100.
            Assert.EndsWith("Echec sur Valeur non située entre min et max", P.OBJET_ECRITVALEURPROPRIETE("P_Qte_MAX", "101"));
            // "1.5" is not an integer.
            Assert.EndsWith("Echec sur Valeur non integer", P.OBJET_ECRITVALEURPROPRIETE("P_Qte_MAX", "1.5"));
            // "a" is one character, under P_Nom's minimum of 2.
            Assert.EndsWith("Nombre de car minimum non respecté", P.OBJET_ECRITVALEURPROPRIETE("P_Nom", "a"));
            Assert.EndsWith("Echec sur Valeur non booleene", P.OBJET_ECRITVALEURPROPRIETE("P_Actif", "peut-être"));
            // Index 4 is past the three entries of X|Y|Z.
            Assert.EndsWith("Echec sur Dépassement de capacité", P.OBJET_ECRITVALEURPROPRIETE("P_Mode", "4"));
            // An unknown name gives this whole message, with no prefix.
            Assert.Equal("Propriété P_Rien non trouvée", P.OBJET_ECRITVALEURPROPRIETE("P_Rien", "1"));
            int err = 0;
            Assert.Equal(50, P.OBJET_LITVALEURPROPRIETEINTEGER("P_Qte_MAX", ref err));
            Assert.Equal("abc", P.OBJET_LITVALEURPROPRIETESTRING("P_Nom", ref err));
            Assert.True(P.OBJET_LITVALEURPROPRIETEBOOLEAN("P_Actif", ref err));
            // Reading with the wrong type, or a name not defined.
            P.OBJET_LITVALEURPROPRIETEINTEGER("P_Nom", ref err);
            // -3 means the read asked for a kind the property is not: P_Nom is a string (kind 1).
            Assert.Equal(-3, err);
            P.OBJET_LITVALEURPROPRIETESTRING("P_Rien", ref err);
            // -1 means the name is not defined.
            Assert.Equal(-1, err);
            // The MIN of a pair may not pass its MAX.
            Assert.Contains("ne peut-être supérieur à Qte maxi", P.OBJET_CHECKMINMAX("P_Qte_MIN", P.OBJET_ENUMPROPRIETE("Obj_A"), 60));
            Assert.Equal("", P.OBJET_CHECKMINMAX("P_Qte_MIN", P.OBJET_ENUMPROPRIETE("Obj_A"), 40));
            // A definition with a wrong type or flag is reported and the property not made.
            string err2 = P.OBJET_CREE("Obj_C,,1=P_X,9,1,1,,,,,,,;P_Y,2,oui,peut-être,,,,,,,1;#", false);
            Assert.Contains("TypeProp incorrect dans la propriété P_X", err2);
            Assert.Contains("ModifProp incorrect dans la propriété P_Y", err2);
            // With its properties refused, Obj_C has no property list.
            Assert.Null(P.OBJET_ENUMPROPRIETE("Obj_C"));
        }

        [Fact]
        public void Settings_ConditionsAndEnumeration()
        {
            P.OBJET_CREE(Definition(), true);
            // ":" tests equality and ">" or "<" compare numbers, while "&" needs both sides:
            // P_Actif holds 1 and 50 > 49.
            Assert.True(P.OBJET_CONDITIONPROP("P_Actif:1&P_Qte_MAX>49"));
            Assert.False(P.OBJET_CONDITIONPROP("P_Actif:1&P_Qte_MAX<49"));
            // "|" needs one side only: 50 is not 1, but P_Nom is abc.
            Assert.True(P.OBJET_CONDITIONPROP("P_Qte_MAX:1|P_Nom:abc"));
            // "!" means not equal: P_Mode holds 2.
            Assert.True(P.OBJET_CONDITIONPROP("P_Mode!3"));
            // An unknown name or a value that does not match makes the condition false.
            Assert.False(P.OBJET_CONDITIONPROP("P_Rien:1"));
            Assert.False(P.OBJET_CONDITIONPROP("P_Qte_MAX:x"));
            // Objects are listed by group: group 5 holds only Obj_A, and a group with no object
            // gives null.
            Assert.Equal(new[] { "Obj_A" }, P.OBJET_ENUMOBJ(5).Select(o => o.NomObj));
            Assert.Equal("Objet B", P.OBJET_ENUMOBJ(6)[0].LibelleObj);
            Assert.Null(P.OBJET_ENUMOBJ(7));
            // Properties come in definition order, and the object name matches regardless of case.
            Assert.Equal(new[] { "P_Nom", "P_Qte_MIN", "P_Qte_MAX", "P_Actif", "P_Mode", "P_Memo" },
                P.OBJET_ENUMPROPRIETE("obj_a").Select(p => p.NomProp));
            // Index 4 is P_Mode, and its condition is kept as written.
            Assert.Equal("P_Actif:1", P.OBJET_ENUMPROPRIETE("Obj_A")[4].ConditionProp);
        }

        [Fact]
        public void Settings_IniIsSavedAndReadBack()
        {
            P.OBJET_CREE(Definition(), true);
            P.OBJET_ECRITVALEURPROPRIETE("P_Nom", "xyz");
            // An internal value such as "0" is taken for a boolean too.
            P.OBJET_ECRITVALEURPROPRIETE("P_Actif", "0");
            P.OBJET_ECRITVALEURPROPRIETE("P_Mode", "3");
            string ini = Path.Combine(Dir, "StockInPDA.Ini");
            // Every property of both objects is written in definition order as Name=value, except
            // P_Memo, the only one defined with its first flag false. P_Mode is saved as its index
            // 3, not as Z.
            Assert.True(P.OBJET_ECRITINI(ini, Entete));
            Assert.Equal(new[] { "[" + Entete + "]", "P_Nom=xyz", "P_Qte_MIN=1", "P_Qte_MAX=50", "P_Actif=0", "P_Mode=3", "P_Autre=7" },
                File.ReadAllLines(ini, Encoding.Default));
            // The name matches and V1.08 is within V1.01..V1.08, so the empty string means
            // accepted.
            Assert.Equal("", P.OBJET_VERIFVERSIONINI(ini, "StockInPDA", "V1.01", "V1.08"));

            // Building the objects again puts back the defaults, so the values read next can only
            // come from the file.
            P.OBJET_CREE(Definition(), true);
            P.OBJET_LITINI(ini, "StockInPDA");
            int err = 0;
            Assert.Equal("xyz", P.OBJET_LITVALEURPROPRIETESTRING("P_Nom", ref err));
            Assert.False(P.OBJET_LITVALEURPROPRIETEBOOLEAN("P_Actif", ref err));
            Assert.Equal("Z", P.OBJET_LITVALEURINDEXINTERNEPROPRIETE("P_Mode", ref err));
        }

        [Fact]
        public void Settings_IniWithAWrongHeaderIsRefused()
        {
            P.OBJET_CREE(Definition(), true);
            string ini = Path.Combine(Dir, "Autre.Cfg");
            File.WriteAllText(ini, "[StockInPDA 01/01/2020 V1.09]\r\nP_Nom=neuf\r\n");
            // V1.09 is above the highest accepted version, V1.08.
            Assert.StartsWith("Le fichier contient une Version Supérieure (V1.09)", P.OBJET_VERIFVERSIONINI(ini, "StockInPDA", "V1.01", "V1.08"));
            // A header with no date and V1.00, below the minimum of V1.01.
            File.WriteAllText(ini, "[StockInPDA V1.00]\r\n");
            Assert.Contains("au minimum accepté (V1.01)", P.OBJET_VERIFVERSIONINI(ini, "StockInPDA", "V1.01", "V1.08"));
            File.WriteAllText(ini, "[AutreAppli 01/01/2020 V1.05]\r\nP_Nom=neuf\r\n");
            Assert.Equal("L'Entête n'est pas associée à cette Application", P.OBJET_VERIFVERSIONINI(ini, "StockInPDA", "V1.01", "V1.08"));
            // A missing file gives "!".
            Assert.Equal("!", P.OBJET_VERIFVERSIONINI(Path.Combine(Dir, "absent.Ini"), "StockInPDA", "V1.01", "V1.08"));
            // A file of another application leaves the values alone.
            P.OBJET_LITINI(ini, "StockInPDA");
            int err = 0;
            // P_Nom keeps its default, though the file holds "neuf".
            Assert.Equal("abc", P.OBJET_LITVALEURPROPRIETESTRING("P_Nom", ref err));
        }

        [Fact]
        public void Declar_InitDeclarUsesTheProgramFolder()
        {
            // Folders go back to the assembly's directory, undoing the constructor's redirect.
            D.INITDECLAR();
            string prog = Path.GetDirectoryName(typeof(D).Assembly.Location);
            Assert.Equal(prog, D.VG_GRepProg);
            Assert.True(Directory.Exists(D.VG_GRepDat));
            Assert.Equal(prog, D.VG_GRepDat);
            Assert.Equal(prog, D.VG_GRepImport);
            Assert.Equal("StockInPDA.Ini", D.VG_GNomFicIni);
            Assert.Equal("StockInPDA_DataDate.Mem", D.VG_GNomficMem);
        }

        [Fact]
        public void Declar_FormatDatAndBack()
        {
            // FORMATDAT pads to the width with one NUL then spaces ("AB" at 5 gives "AB\0  ") and
            // cuts longer text with no NUL. DEFORMATDAT keeps what comes before the NUL, trailing
            // spaces included.
            Assert.Equal("AB\0  ", D.FORMATDAT("AB", 5));
            Assert.Equal("ABCDE", D.FORMATDAT("ABCDEFG", 5));
            Assert.Equal("AB ", D.DEFORMATDAT(D.FORMATDAT("AB ", 6)));
            Assert.Equal("ABCDE", D.DEFORMATDAT("ABCDE"));
            Assert.Equal("", D.DEFORMATDAT(D.FORMATDAT("", 60)));
        }

        // Lookup file N defined through the settings, as the program's settings tree does.
        static string ImportDef(int n, bool fixe, bool dichot, int lgEnreg) =>
            P.OBJET_DEF("PropLst_FichierImportLib" + n, "", 61) + string.Concat(new[] {
                ("NomClef", 1, "", "Clef" + n), ("Actif", 3, "", "1"), ("NomRep", 1, "", "Rep"), ("NomFic", 1, "", "Fic.Txt"),
                ("AutoSupp", 5, "Oui|Non", "1"), ("TypeFic", 3, "", fixe ? "0" : "1"), ("Dichot", 3, "", dichot ? "1" : "0"),
                ("ClefBourrage", 5, "Espaces derrière|Zeros devant", "2"), ("AnnexeActif", 3, "", "1"), ("AnnexeLibelle", 3, "", "0"),
                ("Exclus", 3, "", "0"), ("LgEnreg", 2, "", lgEnreg.ToString()), ("ClefPos", 2, "", "1"), ("ClefLg", 2, "", "6"),
                ("LibellePos", 2, "", "7"), ("LibelleLg", 2, "", "20"), ("AnnexePos", 2, "", "27"), ("AnnexeLg", 2, "", "4"),
                ("ConvTypeFic", 5, "Non|Oui", "2"), ("ConvSeparateur", 5, "Virgule|Point-Virgule", "1"), ("ConvClefPosNum", 2, "", "1"),
                ("ConvLibellePosNum", 2, "", "2"), ("ConvAnnexePosNum", 2, "", "3"), ("ConvTri", 3, "", "1"), ("ConvSupDoublons", 3, "", "1"),
                ("Separateur", 5, "Virgule|Point-Virgule", "1"), ("ClefPosNum", 2, "", "1"), ("LibellePosNum", 2, "", "2"), ("AnnexePosNum", 2, "", "3") }
                .Select(p => P.OBJET_PROPRIETE("Prop_FichierImportLib" + n + "_" + p.Item1, p.Item2, true, true, "", "", "", p.Item3, "", "", p.Item4, 0, 1000)))
            + "#";

        [Fact]
        public void Declar_ConvertedImportFileGivesLabels()
        {
            // File 1 is fixed and searched by halves (Dichot), file 2 is separated; both are
            // active, so the count is 2.
            Assert.Equal("", P.OBJET_CREE(ImportDef(1, true, true, 30) + ImportDef(2, false, false, 30), true));
            int actives = 0;
            Assert.Equal("", D.CHARGEIMPORTERFICHIERSLIBELLE(ref actives));
            Assert.Equal(2, actives);
            var lib = D.VG_GTabInfoImportLib[0];
            // Entry 0 holds file 1, and the name of its fixed file carries that number.
            Assert.Equal("StockInPDA_ImportLib_1.Dat", lib.NomficClef);

            // A separated file, unsorted and with a repeated code, becomes a sorted fixed file.
            Environment.CurrentDirectory = Dir;
            string src = Path.Combine(Dir, lib.ConvNomficClef), fixe = Path.Combine(Dir, lib.NomficClef);
            // Unsorted, with code 42 twice.
            File.WriteAllText(src, "42,Vis,A\r\n7,Ecrou,B\r\n42,Vis bis,C\r\n100,Rondelle,D\r\n", Encoding.Default);
            // The call sorts, drops repeated codes and reads comma-separated columns 1, 2 and 3.
            // It builds 30-character records, padding the key with zeros (ClefBourrage 2): key at
            // 1 for 6, label at 7 for 20, annexe at 27 for 4.
            Assert.Equal("", D.CONVERTIRFICHIERVARENFIXE(null, true, src, fixe, lib.ConvTri, lib.ConvSupDoublons, lib.ConvSeparateur,
                lib.ConvClefPosNum, lib.ConvLibellePosNum, lib.ConvAnnexePosNum, lib.LgEnreg, lib.ClefBourrage, 1, 1,
                lib.Clefpos, lib.Cleflg, lib.LibellePos, lib.Libellelg, lib.AnnexePos, lib.AnnexeLg));
            // Each record is "000007" + 20-character label + 4-character annexe, with no line
            // ends. The order is 7, 42, 100, and of the two 42 lines only the first (Vis, A) is
            // kept.
            Assert.Equal("000007" + "Ecrou".PadRight(20) + "B   " + "000042" + "Vis".PadRight(20) + "A   " + "000100" + "Rondelle".PadRight(20) + "D   ",
                File.ReadAllText(fixe, Encoding.Default));
            // The source file is removed once converted, and no .Tmp work file is left.
            Assert.False(File.Exists(src));
            Assert.Empty(Directory.GetFiles(Dir, "*.Tmp"));

            // Found (the code takes the stored key), not found, and found through the Bis file.
            File.WriteAllText(Path.Combine(Dir, "StockInPDA_ImportLib_2.Dat"), "3560001,100,x\r\n", Encoding.Default);
            string libelle = "", bis = "", code = "";
            // Key 42 is found: the label is Vis and code takes the stored key 000042.
            Assert.True(D.RECHFICHIERLIBELLEOUBIS("42", 1, 0, 1, 0, '\0', "", true, 0, 0, ref libelle, ref bis, ref code));
            Assert.Equal(("Vis", "000042"), (libelle, code));
            // A stored key breaking the field's rules is found but not taken (with the error beep).
            Assert.True(D.RECHFICHIERLIBELLEOUBIS("42", 1, 0, 1, 0, '\0', "", true, 0, 5, ref libelle, ref bis, ref code));
            Assert.Equal(("Vis", "42"), (libelle, code));
            // Not found: false, an empty label, and code left as typed.
            Assert.False(D.RECHFICHIERLIBELLEOUBIS("43", 1, 0, 1, 0, '\0', "", true, 0, 0, ref libelle, ref bis, ref code));
            Assert.Equal(("", "43"), (libelle, code));
            // With 2 as the third argument, 3560001 is looked up in file 2, whose record gives
            // 100, which file 1 holds as 000100 Rondelle.
            Assert.True(D.RECHFICHIERLIBELLEOUBIS("3560001", 1, 2, 1, 0, '\0', "", true, 0, 0, ref libelle, ref bis, ref code));
            Assert.Equal(("Rondelle", "000100"), (libelle, code));
            // Only the label comes back: "X7" yields Ecrou, the label stored under 000007.
            Assert.Equal("Ecrou", D.RECHFICHIERLIBELLEOUBISSIMPLE("X7", 1, 0, 2, 0, '\0', ref bis));

            // The browse layout of the fixed file.
            string path = "", structfic = "", cols = "";
            int echo = 0, lg = 0, pos = 0, lgc = 0, type = 0, mode = 0;
            bool dichot = false;
            // The structure and column strings are built from the positions: code 1 for 6, label 7
            // for 20, annexe length 4.
            Assert.True(D.RENVFICHIERINFO(1, true, 1, 1, ref path, ref structfic, ref echo, ref lg, ref pos, ref lgc, ref type, ref cols, ref mode, ref dichot));
            Assert.Equal(fixe, path.Replace('\\', Path.DirectorySeparatorChar));
            Assert.Equal("!1|6,,0,,,1,2000,0,Code|20,,0,,,2,2000,0,Libellé|4", structfic);
            Assert.Equal("!Code,2000,1,6;Libellé,2000,7,20;", cols);
            // File 2, defined as not fixed, gives false.
            Assert.False(D.RENVFICHIERINFO(2, true, 1, 1, ref path, ref structfic, ref echo, ref lg, ref pos, ref lgc, ref type, ref cols, ref mode, ref dichot));
        }

        [Fact]
        public void Declar_ConversionErrorsAreReported()
        {
            Environment.CurrentDirectory = Dir;
            string src = Path.Combine(Dir, "conv.Txt"), fixe = Path.Combine(Dir, "fixe.Dat");
            // An output left before the conversion; the failures below end with it removed.
            File.WriteAllText(fixe, "old");
            Assert.Equal("Fichier à convertir introuvable", D.CONVERTIRFICHIERVARENFIXE(null, false, src, fixe, true, true, ',', 1, 2, 0, 30, 2, 1, 1, 1, 6, 7, 20, 0, 0));
            File.WriteAllText(src, "1,A\r\n");
            // A record length of 20 is too short for a label at 7 for 20, which ends at character
            // 26.
            Assert.Equal("Dépassement en longueur de conversion sur le Libellé", D.CONVERTIRFICHIERVARENFIXE(null, false, src, fixe, true, true, ',', 1, 2, 0, 20, 2, 1, 1, 1, 6, 7, 20, 0, 0));
            File.WriteAllText(src, "1,A\r\n");
            // A label starting at 5 overlaps the key, which spans 1 to 6.
            Assert.Equal("Chevauchement du Libellé en conversion", D.CONVERTIRFICHIERVARENFIXE(null, true, src, fixe, true, true, ',', 1, 2, 0, 30, 2, 1, 1, 1, 6, 5, 20, 0, 0));
            Assert.False(File.Exists(fixe));
        }

        [Fact]
        public void Declar_CommonFieldFileIsWrittenAndRead()
        {
            D.ECRITFICCOMMUNDAT('1', "DEPOT 3", 2, "Sel", "Rap", "Lib");
            string v = "", sv = "", r = "", l = "";
            int sel = 0;
            // Each value written for field 1 reads back unchanged.
            Assert.True(D.LITFICCOMMMUNDAT('1', ref v, ref sel, ref sv, ref r, ref l));
            Assert.Equal(("DEPOT 3", 2, "Sel", "Rap", "Lib"), (v, sel, sv, r, l));
            // Field 2 was never written.
            Assert.False(D.LITFICCOMMMUNDAT('2', ref v, ref sel, ref sv, ref r, ref l));
            File.WriteAllText(Path.Combine(Dir, D.VG_GNomficCommun2Dat), "COM\0A\0-1\0B\0C\0D\r\n");
            // A file for field 2 written by hand is refused, and the value comes back empty.
            Assert.False(D.LITFICCOMMMUNDAT('2', ref v, ref sel, ref sv, ref r, ref l));
            Assert.Equal("", v);

            // A changed common value removes the imports named after it (AutoSupp "Oui").
            D.VG_GTabInfoImportLib[3] = new FDeclar.TinfoImportLib { Actif = true, AutoSupp = 1, NomRep = "Rep", NomFic = "Art%1c%.txt", NomficClef = "Imp4.Dat" };
            string imp = Path.Combine(Dir, "Imp4.Dat");
            File.WriteAllText(imp, "x");
            // Only the reminder changed, so the import stays.
            D.ECRITFICCOMMUNDAT('1', "DEPOT 3", 2, "Sel", "Autre rappel", "Lib");
            Assert.True(File.Exists(imp));
            // The common value changed from DEPOT 3 to DEPOT 4, so the import file is deleted.
            D.ECRITFICCOMMUNDAT('1', "DEPOT 4", 2, "Sel", "Rap", "Lib");
            Assert.False(File.Exists(imp));
        }

        [Fact]
        public void Declar_DateMemoryFollowsTheDataFile()
        {
            string dat = Path.Combine(Dir, "StockInPDA_Data2.Dat");
            // With no data file 2 present, the date is not kept.
            D.ECRITFICDATEMEM(2, "20240131 120000");
            Assert.Equal("", D.LITETATDATEMEM(2));
            File.WriteAllText(dat, "record");
            D.ECRITFICDATEMEM(2, "20240131 120000");
            D.ECRITFICDATEMEM(2, "20240201 080000");
            // Once a date is held, the later write does not replace it.
            Assert.Equal("20240131 120000", D.LITETATDATEMEM(2));
            // Reading the file back keeps the same date.
            D.LITFICDATEMEM();
            Assert.Equal("20240131 120000", D.LITETATDATEMEM(2));
            // Without its data file the date is dropped, in memory and in the file.
            File.Delete(dat);
            D.LITFICDATEMEM();
            Assert.Equal("", D.VG_GTabDateMem[1]);
            Assert.Equal("", File.ReadAllLines(Path.Combine(Dir, D.VG_GNomficMem))[1]);
        }

        [Fact]
        public void Declar_ThemesAreFoundAndTheChoiceKept()
        {
            D.INITTHEMES();
            int pos = 0;
            // The search ignores case and gives position 2.
            Assert.Equal("Sables", D.RECHERCHEUNTHEME("SABLES", ref pos).nom);
            Assert.Equal(2, pos);
            // An unknown name gives the default theme with position -1.
            Assert.Equal("Thème par défaut", D.RECHERCHEUNTHEME("Inconnu", ref pos).nom);
            Assert.Equal(-1, pos);
            D.ECRITTHEMEMEM("Parme");
            // The chosen name is written to the theme memory file in Dir.
            Assert.Equal("Parme", File.ReadAllText(Path.Combine(Dir, D.VG_GNomficThemeMem), Encoding.Default).Trim());
        }

        [Fact]
        public void Couleurs_DialogChoosesATheme()
        {
            D.INITTHEMES();
            D.VG_GNomThemeCourant = "Chlorophylle";
            string seen = null;
            // BOITECOULEURS does not return while its dialog is shown, so this timer, ticking in
            // the dialog's message loop, drives it. It polls every 200 ms for up to 50 ticks
            // (about 10 s) and stops if no dialog appears.
            var timer = new Timer { Interval = 200 };
            int ticks = 0;
            timer.Tick += (s, e) =>
            {
                var f = Application.OpenForms.OfType<FCouleurs.FormCouleurs>().FirstOrDefault();
                if (f == null && ++ticks < 50) return;
                timer.Stop();
                if (f == null) return;
                var combo = (ComboBox)f.Controls.Find("ComboBoxTheme", true)[0];
                // The combo first shows the current theme.
                seen = combo.Text;
                // Index 3 is Parme, as the last assertion checks.
                combo.SelectedIndex = 3;
                // Closed as by its close box.
                f.DIALOGFERME((char)27);
            };
            timer.Start();
            // True means the theme changed, and the current theme name now holds the new choice.
            bool changed = FCouleurs.Units.FCouleurs.BOITECOULEURS(null, 0);
            timer.Dispose();
            Assert.Equal("Chlorophylle", seen);
            Assert.True(changed);
            Assert.Equal("Parme", D.VG_GNomThemeCourant);
        }
    }
}
