/*
 * Exercises the modal boxes of FboitesDiverses through BoxDriver.Run. Run shows a box, plays the
 * given steps against it one by one (typed keys or clicks on named controls), then returns the
 * box's result. The "Gui" collection makes xUnit run these tests one at a time, so boxes from
 * different tests never share the display. The last test builds its own form instead, because the
 * menu buttons sit on a panel rather than in a modal box.
 */
using System.Windows.Forms;
using Xunit;
using D = FboitesDiverses.Units.FboitesDiverses;
using static StockInPDA.Tests.BoxDriver;

namespace StockInPDA.Tests
{
    /// <summary>The message, entry, list and option boxes of FboitesDiverses, driven by keys and
    /// clicks under Xvfb.</summary>
    [Collection("Gui")]
    public class BoxDiversesTests
    {
        [Fact]
        public void MessageAndConfirmBoxesReturnTheButtonPressed()
        {
            string msg = null;
            // The label is read inside the step, while the box is still open, and only then does
            // Ok close it.
            Run(() => D.BOITESIMPLE(null, 0, "Titre", "Stock mis à jour", "", 0, 1), () => { msg = Find<Label>("Label1Info").Text; Click("Btn1Ok"); });
            Assert.Equal("Stock mis à jour", msg);
            // Enter confirms and gives true, while Escape cancels and gives false.
            Assert.True(Run(() => D.BOITEINFO(null, 0, "T", "Sûr ?", "", "", 0, 1), () => Keys("{ENTER}")));
            Assert.False(Run(() => D.BOITEINFO(null, 0, "T", "Sûr ?", "", "", 0, 1), () => Keys("{ESC}")));
            // Oui gives 1, Non gives 2 and Annuler gives 0.
            Assert.Equal(1, Run(() => D.BOITEOUINONANNULER(null, 0, "T", "Garder ?", "", "", "", 0, 1), () => Click("Btn7Oui")));
            Assert.Equal(2, Run(() => D.BOITEOUINONANNULER(null, 0, "T", "Garder ?", "", "", "", 0, 1), () => Click("Btn7Non")));
            Assert.Equal(0, Run(() => D.BOITEOUINONANNULER(null, 0, "T", "Garder ?", "", "", "", 0, 1), () => Click("Btn7Annuler")));
        }

        [Fact]
        public void WrongPasswordIsRefusedAndTheRightOneAccepted()
        {
            // After the wrong password the box stays open with its entry cleared. The second entry
            // differs from the expected "portable" only by a capital P, and it is accepted.
            string after = null;
            Assert.True(Run(() => D.BOITEMOTDEPASSESAV(null, 0, "Accès", "", "", "secret", "portable", 0, 1),
                () => Keys("faux{ENTER}"), () => { after = Find<TextBox>("TextBox2texte").Text; Keys("Portable{ENTER}"); }));
            Assert.Equal("", after);
            Assert.False(Run(() => D.BOITEMOTDEPASSESAV(null, 0, "Accès", "", "", "secret", "", 0, 1), () => Click("Btn2Annuler")));
        }

        [Fact]
        public void TextIntegerAndDecimalEntry()
        {
            // The typed "abc" comes back upper-cased. Escape gives "\0" rather than the initial
            // text "x".
            Assert.Equal("ABC", Run(() => D.BOITESAISIE(null, 0, "T", "Nom", "", "", "", "", 0, 10, 2, 1), () => Keys("abc{ENTER}")));
            Assert.Equal("\0", Run(() => D.BOITESAISIE(null, 0, "T", "Nom", "", "", "x", "", 0, 10, 1, 1), () => Keys("{ESC}")));
            int n = 0;
            // The 'a' is refused as it is typed, so the entry reads "42" and n is set through ref.
            Assert.Equal("42", Run(() => D.BOITESAISIEENTIER(null, 0, "T", "Quantité", "", "", "", false, 0, 0, 0, 1, ref n), () => Keys("4a"), () => Keys("2{ENTER}")));
            Assert.Equal(42, n);
            // Cancelling returns an empty string and sets n to 0, even though the initial text was
            // "7".
            Assert.Equal("", Run(() => D.BOITESAISIEENTIER(null, 0, "T", "Quantité", "", "", "7", false, 0, 0, 0, 1, ref n), () => Click("Btn2Annuler")));
            Assert.Equal(0, n);
            double d = 0;
            // As with integers, the refused 'x' is dropped, and ".5" completes 3.5, which is
            // returned both as a string and through d.
            string s = Run(() => D.BOITESAISIEDECIMAL(null, 0, "T", "Prix", "", "", "", 2, 0, 0, 0, 1, ref d), () => Keys("3x"), () => Keys(".5{ENTER}"));
            Assert.Equal(3.5, d);
            Assert.Equal("3.5", s);
        }

        [Fact]
        public void ListPickAndReorder()
        {
            // Tapping the item at index 1 and pressing Enter returns 2, one more than that index.
            // Cancelling gives -1.
            Assert.Equal(2, Run(() => D.BOITEINFOLISTE(null, 0, "T", "Dépôt", "", "", 1, "Code,Nom;A1,Nord;B2,Sud;C3,Est", 0, 1),
                () => { var lv = Find<ListView>("ListView6"); Tap(lv, lv.Items[1].Bounds); Keys("{ENTER}"); }));
            Assert.Equal(-1, Run(() => D.BOITEINFOLISTE(null, 0, "T", "Dépôt", "", "", 1, "Code,Nom;A1,Nord;B2,Sud", 0, 1), () => Click("Btn6Annuler")));
            // One press of Btn6Plus swaps the first two entries in the resulting pairs, and the
            // third stays "3,3".
            string order = Run(() => D.BOITEINFOLISTEORDRE(null, 0, "T", "Ordre", "", "", "", "N°,Colonne;Code;Libellé;Quantité", "", 0, 1),
                () => Click("Btn6Plus"), () => Click("Btn6Ok"));
            Assert.Equal("2,1;1,2;3,3", order);
        }

        [Fact]
        public void NumberedRadioAndCheckBoxOptions()
        {
            // Typing a button's digit picks it at once with no confirm key. The check boxes
            // instead toggle on "1" and "3" and need Btn5Valider, which gives "13".
            Assert.Equal(2, Run(() => D.BOITEBOUTONSLABEL(null, 0, "T", "Choix", "", 1, "Entrée", "Sortie", "Inventaire", "", "", "", "", "", "", 0, 1), () => Keys("2")));
            Assert.Equal(3, Run(() => D.BOITERADIOBOUTONSLABEL(null, 0, "T", "Choix", "", "", 1, "Un", "Deux", "Trois", "", "", "", "", "", "", 0, 1), () => Keys("3")));
            Assert.Equal("13", Run(() => D.BOITECHECKBOXLABEL(null, 0, "T", "Champs", "", "", "", "Code", "Libellé", "Prix", "", "", "", "", "", "", 0, 1), () => Keys("13"), () => Click("Btn5Valider")));
        }

        [Fact]
        public void MenuButtonsCallBackOnTheirDigit()
        {
            int pressed = -1;
            // The menu buttons are not modal, so the test supplies a shown form and panel to hold
            // them instead of using Run.
            var form = new Form { Width = 240, Height = 300 };
            var panel = new Panel { Dock = DockStyle.Fill };
            form.Controls.Add(panel);
            form.Show();
            // The finally block removes the buttons and closes the form even when the assert
            // fails, so no window stays open for the next Gui test.
            try
            {
                D.BOUTONSMENUINIT(panel, 0, n => pressed = n, 1, "Saisie", "Envoi", "Réglages", "", "", "", "", "", "", 0, 1);
                // Xvfb has no window manager, so Activate gives the form the X focus, letting the
                // typed 3 reach the buttons.
                Activate(form);
                Keys("3");
                Assert.Equal(3, pressed);
            }
            finally { D.BOUTONSMENUSUPPRIME(false); form.Close(); form.Dispose(); }
        }
    }
}
