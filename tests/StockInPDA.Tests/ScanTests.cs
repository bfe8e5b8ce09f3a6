/*
 * Tests scanning off a handheld: the generic decoder with no device, the clean-up of a read code
 * (GS replacement and character swap), the barcode rules of FRegles, and the key-code dialog.
 * Regle builds the property definition text for rule 1 and its zones, and Charger loads it and
 * assigns the rule. Each test then feeds a code to REGLECABTRAITEBEEP and reads back the primary
 * result, the status, the error message and, through Zone, the zones. Each test that changes the
 * GS replacement saves it first and restores it in finally.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using P = Fproprietes.Units.Fproprietes;
using R = FRegles.Units.FRegles;
using DCD = FDecodeurGen.Units.FDecodeurGen;

namespace StockInPDA.Tests
{
    // Scanning: the decoder off a handheld (wedge mode), the barcode rules of FRegles read from
    // the Prop_Regle1 / Prop_RegleDef<k> settings, and the key-code dialog.
    // FRegles, FDecodeurGen and Fproprietes keep their state in statics (tests run one by one).
    public class ScanTests
    {
        const char SansType = '\u00ff'; // DCDTYPECODELU off a handheld

        // Rule 1 and its zones, as PROPRIETESINIT defines them (Formprin.10.cs).
        // A zone is "Nom,Descripteur,NbreCar,Requise,AMemoriser,ExtPosDeb,ExtNbcar".
        static string Regle(string ident, string sepZones, string modeMemor, string sepMemor, params string[] zones)
        {
            // Each property is one OBJET_PROPRIETE entry after an OBJET_DEF header, and the block
            // ends with #; only the identification, zone separator, memorisation mode and
            // memorisation separator vary between tests.
            string d = P.OBJET_DEF("PropLst_Regle1", "Règle Prop_Regle1_NomRegle", 62)
                + P.OBJET_PROPRIETE("Prop_Regle1_NomRegle", 1, true, true, "", "", "$6|0", "", "Nom de la Règle", "", "Règle1", 1, 20)
                + P.OBJET_PROPRIETE("Prop_Regle1_Actif", 3, true, true, "", "", "", "Non|Oui", "Règle Active", "", "1", 0, 0)
                + P.OBJET_PROPRIETE("Prop_Regle1_Identification", 5, true, true, "", "", "", "Aucune (Lg fixe des Zones)|Par Descripteur|Par Séparateur de Zone", "Id des Zones", "", ident, 0, 0)
                + P.OBJET_PROPRIETE("Prop_Regle1_SepZones", 1, true, true, "", "", "$6|0", "", "Séparateur de Zones", "", sepZones, 1, 1)
                + P.OBJET_PROPRIETE("Prop_Regle1_ModeMemor", 5, true, true, "", "", "", "Code lu|Zones mémorisées", "Mémorisation", "", modeMemor, 0, 0)
                + P.OBJET_PROPRIETE("Prop_Regle1_SepMemor", 1, true, true, "", "", "$6|0", "", "Séparateur de mémorisation", "", sepMemor, 0, 1)
                + "#";
            // Zones are numbered from 1 as Prop_RegleDef1 and up, and each is written with
            // NomRegle set to 2.
            for (int k = 1; k <= zones.Length; k++)
            {
                // Each zone string needs all seven comma fields, since z[6] is read.
                string[] z = zones[k - 1].Split(',');
                string p = "Prop_RegleDef" + k;
                d += P.OBJET_DEF("PropLst_RegleDef" + k, "Zone " + p + "_NomZone", 63)
                    + P.OBJET_PROPRIETE(p + "_NomZone", 1, true, true, "", "", "$6|0", "", "Nom de la Zone", "", z[0], 1, 20)
                    + P.OBJET_PROPRIETE(p + "_NomRegle", 5, true, true, "", "", "0|1|2|3|4|5|6|7|8|", "Aucune|Prop_Regle1_NomRegle|Prop_Regle2_NomRegle|Prop_Regle3_NomRegle|Prop_Regle4_NomRegle|Prop_Regle5_NomRegle|", "Affecté à la Règle", "", "2", 0, 0)
                    + P.OBJET_PROPRIETE(p + "_Descripteur", 1, true, true, "", "", "$6|0", "", "Descripteur", "", z[1], 0, 20)
                    + P.OBJET_PROPRIETE(p + "_NbreCar", 2, true, true, "", "", "", "", "Nbre de car de la Zone", "", z[2], 0, 60)
                    + P.OBJET_PROPRIETE(p + "_Requise", 3, true, true, "", "", "", "Non|Oui", "Obligatoire", "", z[3], 0, 0)
                    + P.OBJET_PROPRIETE(p + "_AMemoriser", 3, true, true, "", "", "", "Non|Oui", "A mémoriser", "", z[4], 0, 0)
                    + P.OBJET_PROPRIETE(p + "_ExtPosDeb", 2, true, true, "", "", "", "", "Extraction Position", "", z[5], 0, 60)
                    + P.OBJET_PROPRIETE(p + "_ExtNbcar", 2, true, true, "", "", "", "", "Extraction Nbre de car", "", z[6], 0, 60)
                    + "#";
            }
            return d;
        }

        // Loads the settings, then the rule of primary zone 1 as REGLECABLANCE does.
        static void Charger(string definition, string listeCab = "")
        {
            // OBJET_CREE returns an empty string when the definition loads; any other text is
            // shown by the failing assert.
            Assert.Equal("", P.OBJET_CREE(definition, true));
            R.REGLECABTRAITEMSGERR(false);
            R.REGLECABACTIVE();
            // Rule "1" is assigned to primary zone 1 with the given list, and an empty return
            // means the assignment was accepted.
            Assert.Equal("", R.REGLECABAFFECTE(1, "1", listeCab));
        }

        static string Zone(bool memor, string nom)
        {
            string v = null;
            bool arrivee = false;
            // The test fails if the zone cannot be read. With memor false the name is a zone of
            // the last code; with true it is the rule's name and the memorised string comes back.
            Assert.True(R.REGLECABLITZONE(memor, nom, ref v, ref arrivee));
            return v;
        }

        [Fact]
        public void Scan_OffAHandheldTheDecoderIsNoneAndDoesNothing()
        {
            string nom = null;
            Assert.Equal(65535, DCD.XdeviceType);
            Assert.Equal(2, DCD.DCDINFOACTIF(ref nom));
            Assert.Equal("Décodeur non répertorié", nom);
            // Opening the barcode device fails, and a read returns an empty string.
            Assert.False(DCD.DCDOUVREavecSAUVEPARAM(FDecodeurGen.TypeDeDevice.Barcode));
            Assert.Equal("", DCD.DCDCODELU());
        }

        [Fact]
        public void Scan_ReadCodeGetsGsReplacedAndCharacterSwapped()
        {
            // Saves the current GS replacement so the finally block can put it back for the other
            // tests.
            char gs = DCD.DCDASCII29LIT();
            try
            {
                DCD.DCDASCII29('*');
                // GS becomes * and the trailing CR LF is dropped, so 0112<GS>10AB\r\n gives
                // 0112*10AB.
                Assert.Equal("0112*10AB", DCD.DCDTRAITECODELU("0112\u001D10AB\r\n", true));
                DCD.DCDSWAPCAR(';', ',');
                // With false the swap and the GS replacement still apply: ; becomes , and GS
                // becomes *.
                Assert.Equal("A,B*", DCD.DCDTRAITECODELU("A;B\u001D", false));
                // Swapping a character with itself leaves the code unchanged.
                DCD.DCDSWAPCAR(';', ';');
                Assert.Equal("A;B", DCD.DCDTRAITECODELU("A;B", false));
            }
            finally
            {
                DCD.DCDASCII29(gs);
                // The swap is set back with two null characters once the test ends.
                DCD.DCDSWAPCAR('\0', '\0');
            }
        }

        // One scanned code per kind of zone identification: the primary zone, a secondary zone
        // and the memorised zones come back.
        [Theory]
        [InlineData("1", "|", "2", "/", "ABCD123XY9", "BC", "LOT", "123", "123/XY9")]
        [InlineData("2", "|", "2", "", "0103012345678901\u001D10ABC\u001D17251231", "3012345678901", "LOT", "ABC", "10ABC*17251231")]
        [InlineData("3", "p", "1", "", "X1234;L7;Q9", "1234", "LOT", "L7", "X1234;L7;Q9")]
        public void Scan_CodeIsSplitByTheRule(string ident, string sep, string modeMemor, string sepMemor, string lu,
            string primaire, string nomZone, string zone, string memorise)
        {
            char gs = DCD.DCDASCII29LIT();
            DCD.DCDASCII29('*');
            try
            {
                // Zone 1 is the primary one, with an extraction from its 2nd character.
                int nb1 = ident == "1" ? 4 : ident == "2" ? 14 : 0;
                Charger(Regle(ident, sep, modeMemor, sepMemor, "ART,01," + nb1 + ",1,0,2," + (ident == "1" ? 2 : 0),
                    "LOT,10," + (ident == "1" ? 3 : 0) + ",0,1,0,0", "QTE,17,0,0,1,0,0"));
                // The code is first cleaned by the decoder, so GS becomes * before the rule splits
                // it.
                Assert.Equal(primaire, R.REGLECABTRAITEBEEP(DCD.DCDTRAITECODELU(lu, true), SansType));
                Assert.True(R.REGLECABLITOK());
                Assert.Equal(zone, Zone(false, nomZone));
                // The memorised value is read under the rule's name, Règle1, not under a zone
                // name.
                Assert.Equal(memorise, Zone(true, "Règle1"));
            }
            finally
            {
                DCD.DCDASCII29(gs);
            }
        }

        [Theory]
        [InlineData("1", "ART,,4,1,0,0,0|LOT,,3,0,0,0,0", "", "ABCD12", "Code à barres trop court")]
        [InlineData("2", "ART,01,4,1,0,0,0|LOT,10,0,1,0,0,0", "", "0112*10X", "2 : Nbre car non atteint (4 attendus )")]
        [InlineData("2", "ART,01,4,1,0,0,0|LOT,10,0,1,0,0,0", "", "011234", "Info Requise : Zone LOT")]
        [InlineData("1", "ART,,0,1,0,0,0", "\n", "ABCD", "Type de Code Exclus")]
        public void Scan_BadCodeIsRefusedWithItsReason(string ident, string zones, string listeCab, string lu, string raison)
        {
            char gs = DCD.DCDASCII29LIT();
            DCD.DCDASCII29('*');
            try
            {
                // The zones are split on | into Regle's zone list. Row 1: ABCD12 has 6 characters
                // against 4 + 3 fixed. Row 2: ART has only 12 before the *, 2 of its 4 characters.
                // Row 3: the required LOT has no 10 descriptor. Row 4: the list given to the
                // assignment is a line feed.
                Charger(Regle(ident, "|", "1", "", zones.Split('|')), listeCab);
                // A refused code returns an empty string, the status turns false, and the reason
                // lands in RegleRetMsgErr.
                Assert.Equal("", R.REGLECABTRAITEBEEP(lu, '\u0003'));
                Assert.False(R.REGLECABLITOK());
                Assert.Contains(raison, R.VG_FRegleCab.RegleRetMsgErr);
            }
            finally
            {
                DCD.DCDASCII29(gs);
            }
        }

        [Fact]
        public void Scan_CharacterNotAllowedInAZoneIsRefused()
        {
            Charger(Regle("1", "|", "1", "", "ART,,4,1,0,0,0"));
            // The allowed list is set on the loaded zone after Charger, so the A in 12A4 is
            // refused.
            R.VG_FTabRegleCabZone[0].ListecarAutorise = "$1"; // 0..9
            Assert.Equal("", R.REGLECABTRAITEBEEP("12A4", SansType));
            Assert.Contains("Car refusé", R.VG_FRegleCab.RegleRetMsgErr);
        }

        [Fact]
        public void Scan_SuspendedRuleLetsTheCodeThroughUntilActiveAgain()
        {
            Charger(Regle("1", "|", "1", "", "ART,,2,1,0,0,0"));
            // While the rule is suspended, the code comes back whole and the status is false.
            R.REGLECABSUSPEND();
            Assert.Equal("ABCD", R.REGLECABTRAITEBEEP("ABCD", SansType));
            Assert.False(R.REGLECABLITOK());
            R.REGLECABACTIVE();
            // The rule is activated and assigned again, as Charger does, before the next scan
            // returns AB, the 2-character zone.
            Assert.Equal("", R.REGLECABAFFECTE(1, "1", ""));
            Assert.Equal("AB", R.REGLECABTRAITEBEEP("ABCD", SansType));
            Assert.True(R.REGLECABLITOK());
        }

        // The key-code dialog under Xvfb: a key typed into it shows its code and modifiers.
        [Fact]
        public void Scan_KeyCodeDialogShowsTheKeyPressed()
        {
            string code = null, acs = null;
            int ticks = 0;
            // A WinForms timer ticks on the thread running the dialog, so it can reach the form
            // while BOITETOUCHES blocks.
            var t = new Timer { Interval = 300 };
            t.Tick += (s, e) =>
            {
                var f = Application.OpenForms.OfType<FTouches.FormTouches>().FirstOrDefault();
                // Ticks are counted only once the form exists: tick 1 waits, tick 2 focuses the
                // text box, tick 3 sends shift+a, and the next tick reads the labels and closes,
                // about 300 ms apart.
                if (f == null || ++ticks < 2)
                    return;
                if (ticks == 2)
                {
                    f.Controls["TextboxTexte"].Focus();
                    return;
                }
                if (ticks == 3)
                {
                    // No window manager under Xvfb, so no window is active for SendKeys: the key
                    // goes through X, to the window under the pointer.
                    var p = new Point(f.Left + f.Width / 2, f.Top + f.Height / 2);
                    try
                    {
                        // xdotool moves the pointer to the form's centre, then presses shift+a;
                        // the wait for it is capped at 5 s.
                        using (var x = System.Diagnostics.Process.Start("xdotool", "mousemove " + p.X + " " + p.Y + " key shift+a"))
                            x.WaitForExit(5000);
                    }
                    catch (Exception) { } // no key sent: the labels below stay as they were
                    return;
                }
                code = f.Controls["LabelCode"].Text;
                acs = f.Controls["LabelACS"].Text;
                t.Stop();
                // Cancel closes the dialog, and BOITETOUCHES then returns false, as asserted
                // below.
                f.DialogResult = DialogResult.Cancel;
            };
            t.Start();
            Assert.False(FTouches.Units.FTouches.BOITETOUCHES(null, 0));
            t.Stop();
            // Shift+a is reported as code 65, the A key, with only Shift set.
            Assert.Equal("Code Touche = 65", code);
            Assert.Equal("Alt=Non - Ctrl=Non - Shift=Oui", acs);
        }
    }
}
