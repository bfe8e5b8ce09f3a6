using System;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using Xunit;
using static StockInPDA.Tests.BoxDriver;

namespace StockInPDA.Tests
{
    /// <summary>The second message box (FboitesAutres), the date and time box, the pick list over
    /// a record file (FListeChoix) and the licence dialog, driven under Xvfb.</summary>
    [Collection("Gui")]
    public class BoxOtherTests
    {
        [Fact]
        public void SecondMessageAndConfirmBox()
        {
            string msg = null;
            Run(() => FboitesAutres.Units.FboitesAutres.BOITEASIMPLE(null, 0, "T", "Fichier envoyé", "", 0, 1), () => { msg = Find<Label>("Label1Info").Text; Click("Btn1Ok"); });
            Assert.Equal("Fichier envoyé", msg);
            Assert.True(Run(() => FboitesAutres.Units.FboitesAutres.BOITEAINFO(null, 0, "T", "Vider ?", "Non", "Oui", 0, 1), () => Click("Btn1Ok")));
            Assert.False(Run(() => FboitesAutres.Units.FboitesAutres.BOITEAINFO(null, 0, "T", "Vider ?", "Non", "Oui", 0, 1), () => Click("Btn1Annuler")));
        }

        [Fact]
        public void DateAndTimeBoxReturnsTheShownDateAndTime()
        {
            string s = Run(() => fdateheure.Units.fdateheure.BOITEDATEHEUREGEN(null, 0, "", "", ""), () => Click("BtnOk"));
            DateTime shown = DateTime.ParseExact(s, "ddMMyyyyHHmmss", CultureInfo.InvariantCulture);
            Assert.True(Math.Abs((DateTime.Now - shown).TotalMinutes) < 2, s);
        }

        [Fact]
        public void PickListColumnsAndNumbersTooLongForTheirField()
        {
            // A column without its start is left out, and the valid column after it stays.
            FListeChoix.TLigCol[] cols = null;
            Assert.True(FListeChoix.Units.FListeChoix.CHARGECOLONNESLISTVIEW(new ListView(), 0, ref cols, "A,5,,2;B,5,3,2;", 10, true));
            // An integer too long for its field is written as zero, not cut to its first digits.
            Assert.Equal("000", FListeChoix.Units.FListeChoix.BOURRE("12345", 3, 5));
            Assert.Equal("+00", FListeChoix.Units.FListeChoix.BOURRE("+1234", 3, 5));
        }

        [Fact]
        public void PickListSearchesTheFileAndReturnsTheChosenRecord()
        {
            string dir = Path.Combine(Path.GetTempPath(), "box-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                // Records of 18: code (1-6), label (7-16), CR LF; sorted on the code.
                string fic = Path.Combine(dir, "ref.txt");
                File.WriteAllText(fic, "A1    Nord      \r\nB2    Sud       \r\nB3    Sud-Est   \r\nC4    Est       \r\n");
                int pos = 0, nbLignes = 0;
                Func<string> show = () => FListeChoix.Units.FListeChoix.BOITELISTECHOIXFICRECH(null, 0, "Recherche", "", "", "", "", "", "", "", "", "",
                    "!Code,2000,1,6;Libellé,2000,7,10;", fic, "", "\r\n", 18, 1, 6, 0, 0, 0, 0, 0, 0, 0, 31, 1, ref pos);
                // The first records show while the key is empty; "b" (upper-cased) keeps the B
                // codes; Enter on the list returns the selected one.
                Assert.Equal("B2", Run(show, () => nbLignes = Find<ListView>("ListView1").Items.Count, () => Keys("b"), () => Keys("{ENTER}"),
                    () => { Assert.Equal(2, Find<ListView>("ListView1").Items.Count); Keys("{ENTER}"); }));
                Assert.Equal(4, nbLignes);
                Assert.Equal(2, pos);
                // A whole code typed and Enter returns it at once; Escape gives "\0" (bit 1).
                Assert.Equal("C4", Run(show, () => Keys("c4{ENTER}")));
                Assert.Equal(4, pos);
                Assert.Equal("\0", Run(show, () => Keys("{ESC}")));
                Assert.Equal(0, pos);
            }
            finally { Directory.Delete(dir, true); }
        }

        [Fact]
        public void LicenceDialogRefusesAShortKeyWithItsMessage()
        {
            string msg = null;
            Assert.False(Run(() => Flicence.Units.Flicence.BOITELICENCE(null, 0),
                () => { Tap(Find<TextBox>("TextBoxB")); Keys("ABC"); },
                () => Click("BtnOk"),
                () => { msg = Find<Label>("Label1Info").Text; Click("Btn1Ok"); },
                () => Click("BtnAnnuler")));
            Assert.Equal("La première partie du code licence est incorrecte", msg);
        }
    }
}
