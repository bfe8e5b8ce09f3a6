/*
 * Runs an interactive editor over the properties of a named object. It enumerates the object's
 * properties, keeps those whose display condition holds, and shows them as a label and value list
 * in a list box. Picking a row opens an entry dialog chosen by the property's TypeProp: integer,
 * yes/no, button or radio choice, check boxes, ordered list or free prompt. A changed value is
 * written back through OBJET_ECRITVALEURPROPRIETE, and the list is then rebuilt. A TypeProp of 0
 * names a nested object, which is edited in a second loop of the same shape, and ComparerChaines
 * supplies the null-tolerant string tests used throughout.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace FPrin
{
    /// <summary>
    /// Description résumée de Formprin.
    /// </summary>
    public partial class Formprin : System.Windows.Forms.Form
    {
        /// <summary>
        /// Edits the properties of the object named NomObj until one of three things happens: the
        /// user closes the list, the object has exactly one displayable property and it has been
        /// edited once, or the object has no displayable property. Returns true if any entered
        /// value differed from the current one and was passed to OBJET_ECRITVALEURPROPRIETE, even
        /// when that call reports a message. Returns false if the user only browsed, cancelled or
        /// re-entered the same values.
        /// </summary>
        internal bool AFFICHEOPTIONS(string NomObj)
        {
            // Stays false unless a write is issued at the outer or nested level, and is never set
            // back to false once it becomes true.
            bool result = false;
            // ObjCours is the 1-based row chosen in the outer list, where 0 or less means the list
            // was closed. Fini ends the outer loop.
            int NbObjProp, i, j, k, ObjCours;
            bool Aff, Fini;
            // LibelleObj is the title of the outer list and InfoObj the title of a nested list.
            // NBD and Produit are reused for different strings depending on the branch: yes/no
            // labels, InterneProp, or the nested list text.
            string NBD, Boite, Produit, LibelleObj = default, InfoObj = default;
            // PropObjProp holds only the displayable properties, in enumeration order, so list row
            // n maps to PropObjProp[n - 1]. PropObjPropLoc is the raw enumeration and is dropped
            // once it has been filtered.
            Fproprietes.Units.Fproprietes.TUnObjetPropriete[] PropObjProp = null, PropObjPropLoc = null;
            Fproprietes.Units.Fproprietes.TUnObjetPropriete PropObj;
            int NbObjLoc;
            // CoursObjetLoc is the text handed to the outer list box. Saisie is the user's entry,
            // where the string "\0" marks that nothing was entered.
            string CoursObjetLoc, RetBoite, Saisie, RetMsgLoc, DetailLoc;
            // ModificationValeurProp is 0 when ModifProp is not 1, 1 when ConditionModifProp holds
            // and 2 when it does not. BoiteOption copies TypeProp to pick the entry dialog.
            byte ModificationValeurProp, BoiteOption;
            string LibProp, NomSSProp, TranscodeLib;
            // WCabitem is 1 by default and becomes 3 when field 2 of InterneProp reads "1". It is
            // passed unchanged to the prompt dialog.
            byte WCabitem;
            int RadioIni, ValeurMax, ValeurMin, ValeurSaisie;
            // The nine LibelleBoutonN strings are shared out-buffers that LISTEOPTIONS or
            // LISTEOPTIONSAFF fill and that the choice dialogs then receive. They are reused
            // across rows and levels, so each case refills them before use, except type 7, which
            // assigns only the first two.
            string LibelleBouton1 = default, LibelleBouton2 = default, LibelleBouton3 = default, LibelleBouton4 = default, LibelleBouton5 = default, LibelleBouton6 = default, LibelleBouton7 = default, LibelleBouton8 = default, LibelleBouton9 = default, Checkoption;
            string ValeurCours = default;
            // Texte2 is the message shown after the nested loop when a nested object has nothing
            // to display, and Mess plays the same role for the outer object. Texte2 starts as
            // null, which ComparerChaines treats as empty.
            string RetMsgModif, Mess, Texte2 = default, LibelleValDico, NomDico;
            // Aff2 ends the nested loop and Fini2 requests a rebuild of the nested list. They
            // mirror Fini and Horseb at the outer level.
            bool Aff2, Fini2;
            bool Horseb;
            byte BoiteOption2;
            string SaisieDico;
            // NbS is the 1-based row chosen in the nested list. The integers ending in 2 mirror
            // the outer RadioIni, ValeurMax, ValeurMin and ValeurSaisie.
            int NbS, NbDico, RadioIni2, ValeurMax2, ValeurMin2, ValeurSaisie2;
            // PropDicoProp is the filtered property list of the nested object, and PropDicoPropLoc
            // is its raw enumeration.
            Fproprietes.Units.Fproprietes.TUnObjetPropriete[] PropDicoProp, PropDicoPropLoc;
            // Produit2 keeps the starting value as a string at both levels. The later comparison
            // with Saisie uses it to tell whether anything changed.
            string Produit2, Texte3;
            string RetMsg2;

            // NewBType is added to 1 in every list-box and ordered-list call, giving 1 when
            // TPPDA() is true and 9 otherwise. It is computed once and used at both levels.
            byte NewBType;
            if (fgeneral.Units.fgeneral.TPPDA())
                NewBType = 0;
            else
                NewBType = 8;

            // Outer-loop state. Mess empty means no closing message, ObjCours 1 is the first row
            // passed to the list box, and Horseb true forces the first pass to build the list.
            Fini = false;
            Mess = "";
            ObjCours = 1;
            Horseb = true;//indique qu'il faut recalculer la liste
            CoursObjetLoc = "";
            PropObjProp = null;

            // Each pass builds or reuses the list, asks for a row and processes it. The loop ends
            // only through Fini, which is set when the list is closed, when the object has exactly
            // one displayable property, or when it has none.
            do
            {
                // Skipped after a cancelled or unchanged entry, after a refused row, or after a
                // nested edit. In those cases the cached PropObjProp and CoursObjetLoc are reused
                // as they are.
                if (Horseb == true)//horseb indique que le recalcul est requis
                {
                    // Reset so the filtered array is rebuilt from scratch instead of being
                    // appended to the previous pass's entries.
                    PropObjProp = null;
                    PropObjPropLoc = null;
                    // The title and property set are read again on every rebuild. This way a value
                    // just written, and any condition it affects, shows up in the new list.
                    LibelleObj = FPrin.Units.FPrin.TRANSCODEOPTION(Fproprietes.Units.Fproprietes.OBJET_LITOBJETLIBELLE(NomObj));
                    PropObjPropLoc = Fproprietes.Units.Fproprietes.OBJET_ENUMPROPRIETE(NomObj);
                    // A null result from OBJET_ENUMPROPRIETE counts as zero properties, which
                    // leads to the "no property" message below.
                    NbObjProp = PropObjPropLoc != null ? PropObjPropLoc.Length : 0;

                    if (NbObjProp > 0)//attention parfois un objet n'a pas de propriétés affichables
                    {
                        for (i = 0, k = NbObjProp - 1; i <= k; i++) //on extraie les propriétés affichables du tableau public
                        {

                            PropObj = PropObjPropLoc[i];
                            // Only properties with ModifProp 1 are filtered by ConditionProp. All
                            // others pass this step regardless of any condition.
                            if (PropObj.ModifProp == 1)
                            {
                                Aff = Fproprietes.Units.Fproprietes.OBJET_CONDITIONPROP(PropObj.ConditionProp);
                            }
                            else
                            {
                                Aff = true;
                            }
                            // A type-0 property with an empty or null DetailProp names no nested
                            // object, so it is hidden even when its condition holds.
                            if ((PropObj.TypeProp == 0) && (ComparerChaines(PropObj.DetailProp, "") == 0))
                            {
                                Aff = false;
                            }
                            
                            if (Aff == true)
                            {
                                // Grows the array by one per visible property. PropObjProp
                                // therefore stays null when nothing is visible and otherwise has
                                // exactly the visible count.
                                Array.Resize(ref PropObjProp, (PropObjProp != null ? PropObjProp.Length : 0) + 1);
                                PropObjProp[PropObjProp.Length - 1] = PropObj;
                            }
                        }
                    }
                    PropObjPropLoc = null;
                }

                // Counted on every pass, including passes that reuse the cached list.
                NbObjLoc = PropObjProp != null ? PropObjProp.Length : 0;

                // A count of 0 goes to the final else branch, which records the "no property"
                // message and ends the loop.
                if (NbObjLoc > 0)
                {
                    // The display text is rebuilt only together with the list, so a pass without
                    // rebuild shows the same values as the previous one.
                    if (Horseb == true)
                    {
                        CoursObjetLoc = "";
                        // The header segment is NbObjLoc - 1 commas followed by ";". With three
                        // properties the loop runs for i = 1 and i = 0 and gives ",,;", after
                        // which each row adds "Label,Value;".
                        if (NbObjLoc > 1)
                        {
                            for (j = 1, i = NbObjLoc - 2, k = 0; i >= k; i--, j++)
                            {
                                CoursObjetLoc += ",";
                            }
                        }
                        CoursObjetLoc += ";";//pour permettre d'ajouter la ligne titre

                        // Adds one "Label,Value;" segment per visible property in array order.
                        // Example, assuming TRANSCODEOPTION returns the labels unchanged: a string
                        // property "Nom" holding "A1" and a yes/no property "Actif" holding false
                        // with no custom labels give ",;Nom,A1;Actif,Non;".
                        for (i = 0, k = NbObjLoc - 1; i <= k; i++)
                        {
                            PropObj = PropObjProp[i];
                            LibProp = FPrin.Units.FPrin.TRANSCODEOPTION(PropObj.LibelleProp);
                            DetailLoc = PropObj.DetailProp;
                            // The displayed value depends on TypeProp: 1 is the string value, 2
                            // the integer, 3 a yes/no label, 4 and 5 the text for the current
                            // index, 6 the check-box selection, 7 the ordered list, and 0 a nested
                            // object shown as "...". Any other type shows an empty value.
                            switch (PropObj.TypeProp)
                            {
                                case 1:
                                    ValeurCours = PropObj.Valeurcours;
                                    break;
                                case 2:
                                    ValeurCours = PropObj.Valeurcouri.ToString();
                                    break;
                                case 3:
                                    // Fields 1 and 2 of DetailProp, read by LIREOPTIONS, label the
                                    // false and true states, and an empty field falls back to
                                    // "Non" or "Oui". Example: an empty DetailProp with
                                    // Valeurcourb true displays "Oui".
                                    NBD = FPrin.Units.FPrin.LIREOPTIONS(DetailLoc, 1);
                                    if (ComparerChaines(NBD, "") == 0)
                                    {
                                        NBD = "Non";
                                    }
                                    Produit = FPrin.Units.FPrin.LIREOPTIONS(DetailLoc, 2);
                                    if (ComparerChaines(Produit, "") == 0)
                                    {
                                        Produit = "Oui";
                                    }
                                    if (PropObj.Valeurcourb == true)
                                    {
                                        ValeurCours = Produit;
                                    }
                                    else
                                    {
                                        ValeurCours = NBD;
                                    }
                                    break;
                                case 4:
                                case 5:
                                    // LISTEOPTIONS returns through ValeurCours the text for the
                                    // index Valeurcouri and also refills the nine label buffers.
                                    // Only ValeurCours is used here.
                                    FPrin.Units.FPrin.LISTEOPTIONS(DetailLoc, PropObj.Valeurcouri, ref ValeurCours, ref LibelleBouton1, ref LibelleBouton2, ref LibelleBouton3, ref LibelleBouton4, ref LibelleBouton5, ref LibelleBouton6, ref LibelleBouton7, ref LibelleBouton8, ref LibelleBouton9);
                                    ValeurCours = FPrin.Units.FPrin.TRANSCODEOPTION(ValeurCours);
                                    break;
                                case 6:
                                    // LIREOPTIONSVAL turns the stored selection into display text
                                    // using DetailProp. An empty result is shown as "Pas de
                                    // Sélection", so the row never has a blank value.
                                    ValeurCours = FPrin.Units.FPrin.LIREOPTIONSVAL(DetailLoc, PropObj.Valeurcours);
                                    if (ComparerChaines(ValeurCours, "") == 0)
                                    {
                                        ValeurCours = "Pas de Sélection";
                                    }
                                    break;
                                case 7:
                                    // Same pattern for ordered lists, where an empty result is
                                    // shown as "Vide".
                                    ValeurCours = FPrin.Units.FPrin.LIREOPTIONSORDRE(DetailLoc, PropObj.Valeurcours);
                                    if (ComparerChaines(ValeurCours, "") == 0)
                                    {
                                        ValeurCours = "Vide";
                                    }
                                    break;
                                case 0:
                                    // Choosing a type-0 row opens its nested object, so the row
                                    // shows "..." instead of a value.
                                    ValeurCours = "...";
                                    break;
                                default:
                                    ValeurCours = "";
                                    break;
                            }
                            // Rows are appended in the same order as PropObjProp, which keeps the
                            // list row numbers aligned with the array indexes.
                            CoursObjetLoc += LibProp + "," + ValeurCours + ";";
                        }
                    }
                    // With a single property the list box is skipped: row 1 is edited directly,
                    // and Fini is set beforehand. The method therefore returns after that one
                    // edit, whether the value was written or the entry was cancelled.
                    if (NbObjLoc == 1)
                    {
                        ObjCours = 1;
                        Fini = true;
                    }
                    else
                    {
                        // The previous choice ObjCours is passed back in, together with the title,
                        // the "Fermer" label and the prepared text. The return is the new 1-based
                        // row, and 0 or less closes the editor.
                        ObjCours = FboitesDiverses.Units.FboitesDiverses.BOITEINFOLISTE(this, 0, LibelleObj, "", "Fermer", "", ObjCours, CoursObjetLoc, (uint)(1 + NewBType), 1);
                    }

                    if (ObjCours <= 0)
                    {
                        Fini = true;
                    }
                    else
                    {
                        if (ObjCours > 0)
                        {
                            // Rows are 1-based, hence the -1. The property comes from the same
                            // cached array that produced the displayed text.
                            PropObj = PropObjProp[ObjCours - 1];
                            LibProp = FPrin.Units.FPrin.TRANSCODEOPTION(PropObj.LibelleProp);
                            // Three outcomes: 1 allows editing, 2 means ConditionModifProp is
                            // false right now, and 0 means ModifProp is not 1. Outcomes 2 and 0
                            // only show an explanatory message further down.
                            if (PropObj.ModifProp == 1)
                            {
                                if (Fproprietes.Units.Fproprietes.OBJET_CONDITIONPROP(PropObj.ConditionModifProp) == true)
                                {
                                    ModificationValeurProp = 1;
                                }
                                else
                                {
                                    ModificationValeurProp = 2;
                                }
                            }
                            else
                            {
                                ModificationValeurProp = 0;
                            }

                            if (ModificationValeurProp == 1)
                            {
                                // An editable property is still refused with "not available in
                                // this context" when ConditionProp is false. This is evaluated
                                // again at selection time even though ModifProp 1 properties were
                                // already filtered on it.
                                if (Fproprietes.Units.Fproprietes.OBJET_CONDITIONPROP(PropObj.ConditionProp) == true)
                                {
                                    NomSSProp = PropObj.NomProp;
                                    BoiteOption = PropObj.TypeProp;
                                    DetailLoc = PropObj.DetailProp;
                                    // Type 0 goes to the nested editor in the else part. Every
                                    // other type opens a single entry dialog and then shares the
                                    // change test after the switch.
                                    if (BoiteOption != 0)
                                    {
                                        // InterneProp, CommentProp and the bounds are read here
                                        // for all non-zero types. CommentProp is passed to each
                                        // dialog right after the label, while InterneProp is used
                                        // only by the default case.
                                        NBD = PropObj.InterneProp;
                                        Boite = PropObj.CommentProp;
                                        ValeurMin = PropObj.Valeurmin;
                                        ValeurMax = PropObj.Valeurmax;
                                        switch (BoiteOption)
                                        {
                                            // Integer entry: the dialog repeats until
                                            // OBJET_CHECKMINMAX returns no message or the entry is
                                            // empty. Saisie keeps the last typed text, so a
                                            // rejected value is offered again for correction.
                                            case 2:
                                                ValeurCours = PropObj.Valeurcouri.ToString();
                                                Saisie = ValeurCours;
                                                // Re-entering the starting number therefore counts
                                                // as no change and is not written.
                                                Produit2 = ValeurCours;//pour mémoire si saisie vide
                                                do
                                                {
                                                    // Cleared on each attempt, so an empty entry, which
                                                    // skips the bounds check, ends the loop.
                                                    RetMsgLoc = "";
                                                    ValeurSaisie = 0;
                                                    // XACTIVELASER is switched on only while the integer
                                                    // dialog is open at this level and switched off as
                                                    // soon as it returns.
                                                    FPrin.Units.FPrin.XACTIVELASER(true);
                                                    // A negative lower bound makes the dialog receive
                                                    // true instead of false as its boolean argument.
                                                    // Both calls pass the same bounds and write the
                                                    // parsed number into ValeurSaisie.
                                                    if (ValeurMin < 0)
                                                    {
                                                        Saisie = FboitesDiverses.Units.FboitesDiverses.BOITESAISIEENTIER(this, 0, LibProp, Boite, "", "", Saisie, true, ValeurMin, ValeurMax, 1, 1, ref ValeurSaisie);
                                                    }
                                                    else
                                                    {
                                                        Saisie = FboitesDiverses.Units.FboitesDiverses.BOITESAISIEENTIER(this, 0, LibProp, Boite, "", "", Saisie, false, ValeurMin, ValeurMax, 1, 1, ref ValeurSaisie);
                                                    }
                                                    FPrin.Units.FPrin.XACTIVELASER(false);
                                                    // An empty entry becomes "\0", the marker the code
                                                    // after the switch treats as no entry, so the
                                                    // current value stays untouched.
                                                    if (ComparerChaines(Saisie, "") == 0)
                                                    {
                                                        Saisie = "\0";
                                                    }
                                                    if (ComparerChaines(Saisie, "\0") != 0)
                                                    {
                                                        // The bounds check receives the property name, the
                                                        // whole filtered array and the parsed value. A
                                                        // non-empty message means the value was rejected:
                                                        // the message is shown and the loop runs again.
                                                        RetMsgLoc = Fproprietes.Units.Fproprietes.OBJET_CHECKMINMAX(NomSSProp, PropObjProp, ValeurSaisie);
                                                        // si on dépasse les bornes
                                                        if (ComparerChaines(RetMsgLoc, "") != 0)
                                                        {
                                                            FboitesDiverses.Units.FboitesDiverses.BOITESIMPLE(this, 0, "Information", RetMsgLoc, "", 0, 0);
                                                        }
                                                    }
                                                }
                                                while (ComparerChaines(RetMsgLoc, "") != 0);
                                                break;
                                            // Yes/no choice: the current bool becomes "Oui" or
                                            // "Non" in Produit2, and the dialog starts on radio 1
                                            // for false and radio 2 for true.
                                            case 3://radiobuton booleen
                                                {
                                                    if (PropObj.Valeurcourb == true)
                                                    {
                                                        Produit2 = "Oui";
                                                    }
                                                    else
                                                    {
                                                        Produit2 = "Non";
                                                    }

                                                    // Custom labels from DetailProp appear only on the
                                                    // buttons. The value written is always "Non" for the
                                                    // first button and "Oui" for the second, whatever
                                                    // the labels say.
                                                    NBD = FPrin.Units.FPrin.LIREOPTIONS(DetailLoc, 1);
                                                    if (ComparerChaines(NBD, "") == 0)
                                                    {
                                                        NBD = "Non";
                                                    }
                                                    Produit = FPrin.Units.FPrin.LIREOPTIONS(DetailLoc, 2);
                                                    if (ComparerChaines(Produit, "") == 0)
                                                    {
                                                        Produit = "Oui";
                                                    }

                                                    if (ComparerChaines(Produit2, "Non") == 0)
                                                    {
                                                        RadioIni = 1;
                                                    }
                                                    else
                                                    {
                                                        RadioIni = 2;
                                                    }
                                                    RadioIni = FboitesDiverses.Units.FboitesDiverses.BOITERADIOBOUTONSLABEL(this, 0, LibProp, Boite, "", "", RadioIni, NBD, Produit, "", "", "", "", "", "", "", 6, 1);
                                                    // Trace: a current value of true gives Produit2
                                                    // "Oui" and RadioIni 2. Choosing the first button
                                                    // returns 1, so Saisie becomes "Non", differs from
                                                    // Produit2 and is written. Any return other than 1
                                                    // or 2 counts as no entry.
                                                    if (RadioIni == 1)
                                                    {
                                                        Saisie = "Non";
                                                    }
                                                    else
                                                    {
                                                        if (RadioIni == 2)
                                                        {
                                                            Saisie = "Oui";
                                                        }
                                                        else
                                                        {
                                                            Saisie = "\0";
                                                        }
                                                    }

                                                    break;
                                                }
                                            // Index choice: Produit2 is the current index as text,
                                            // and the dialog starts on that index. Type 4 uses
                                            // BOITEBOUTONSLABEL and type 5 uses
                                            // BOITERADIOBOUTONSLABEL, both with the nine labels
                                            // from LISTEOPTIONSAFF.
                                            case 4:
                                            case 5:
                                                {
                                                    RadioIni = PropObj.Valeurcouri;
                                                    Produit2 = RadioIni.ToString();
                                                  
                                                    FPrin.Units.FPrin.LISTEOPTIONSAFF(DetailLoc, ref LibelleBouton1, ref LibelleBouton2, ref LibelleBouton3, ref LibelleBouton4, ref LibelleBouton5, ref LibelleBouton6, ref LibelleBouton7, ref LibelleBouton8, ref LibelleBouton9);
                                                    if (BoiteOption == 4)
                                                    {
                                                        RadioIni = FboitesDiverses.Units.FboitesDiverses.BOITEBOUTONSLABEL(this, 0, LibProp, Boite, "", RadioIni, LibelleBouton1, LibelleBouton2, LibelleBouton3, LibelleBouton4, LibelleBouton5, LibelleBouton6, LibelleBouton7, LibelleBouton8, LibelleBouton9, 2, 1);
                                                    }
                                                    else
                                                    {
                                                        RadioIni = FboitesDiverses.Units.FboitesDiverses.BOITERADIOBOUTONSLABEL(this, 0, LibProp, Boite, "", "", RadioIni, LibelleBouton1, LibelleBouton2, LibelleBouton3, LibelleBouton4, LibelleBouton5, LibelleBouton6, LibelleBouton7, LibelleBouton8, LibelleBouton9, 6, 1);
                                                    }
                                                    // A positive return is the chosen index as decimal
                                                    // text, and 0 or a negative value counts as no
                                                    // entry. Example: with current index 2, picking 3
                                                    // gives Saisie "3", which differs from "2" and is
                                                    // written.
                                                    if (RadioIni > 0)
                                                    {
                                                        Saisie = RadioIni.ToString();
                                                    }
                                                    else
                                                    {
                                                        Saisie = "\0";
                                                    }
                                                   
                                                    break;
                                                }
                                            // Check boxes: the dialog starts from the stored
                                            // selection string, and its result becomes Saisie as
                                            // it is. Only a result equal to "\0" counts as no
                                            // entry, and an identical selection counts as no
                                            // change.
                                            case 6:
                                                ValeurCours = PropObj.Valeurcours;
                                                Produit2 = ValeurCours;
                                              
                                                FPrin.Units.FPrin.LISTEOPTIONSAFF(DetailLoc, ref LibelleBouton1, ref LibelleBouton2, ref LibelleBouton3, ref LibelleBouton4, ref LibelleBouton5, ref LibelleBouton6, ref LibelleBouton7, ref LibelleBouton8, ref LibelleBouton9);
                                                Saisie = FboitesDiverses.Units.FboitesDiverses.BOITECHECKBOXLABEL(this, 0, LibProp, Boite, "", "", ValeurCours, LibelleBouton1, LibelleBouton2, LibelleBouton3, LibelleBouton4, LibelleBouton5, LibelleBouton6, LibelleBouton7, LibelleBouton8, LibelleBouton9, 2, 1);//selection plusieurs fois
                                                break;
                                            // Ordered list: the dialog receives the full option
                                            // list built from DetailProp and the current order
                                            // built from Valeurcours. LISTEOPTIONSORDRERET turns
                                            // its raw return into the string that is compared and
                                            // written below.
                                            case 7:
                                                ValeurCours = PropObj.Valeurcours;
                                                Produit2 = ValeurCours;
                                                LibelleBouton1 = FPrin.Units.FPrin.LISTEOPTIONSORDREAFF(true, DetailLoc);
                                                LibelleBouton2 = FPrin.Units.FPrin.LISTEOPTIONSORDREAFF(false, ValeurCours);
                                                RetBoite = FboitesDiverses.Units.FboitesDiverses.BOITEINFOLISTEORDRE(this, 0, LibProp, Boite, "", "", "", LibelleBouton1, LibelleBouton2, (uint)(1 + NewBType), 1);
                                                Saisie = FPrin.Units.FPrin.LISTEOPTIONSORDRERET(RetBoite);
                                                break;
                                            // Any other type, including 1, uses a free prompt, and
                                            // Produit2 is the current string value. NBD here holds
                                            // InterneProp: its field 1 becomes Checkoption, and a
                                            // field 2 of "1" switches WCabitem from 1 to 3.
                                            default:
                                                ValeurCours = PropObj.Valeurcours;
                                                Produit2 = ValeurCours;
                                                WCabitem = 1;
                                                Checkoption = "";
                                                if (ComparerChaines(NBD, "") != 0)
                                                {
                                                    Checkoption = FPrin.Units.FPrin.LIREOPTIONS(NBD, 1);
                                                    if (ComparerChaines(FPrin.Units.FPrin.LIREOPTIONS(NBD, 2), "1") == 0)
                                                    {
                                                        WCabitem = 3;
                                                    }
                                                }
                                                // REGLECABSUSPEND is called immediately before the
                                                // prompt opens, at both levels.
                                                FRegles.Units.FRegles.REGLECABSUSPEND();
                                                Saisie = FboitesSaisiesCabQte.Units.FboitesSaisiesCabQte.BOITESAISIECABSIMPLEPROMPT(this, 0, LibProp, Boite, "", "", "", ValeurCours, Checkoption, ValeurMin, ValeurMax, WCabitem, 1);
                                                break;
                                        }

                                        // With no entry, Horseb false makes the next pass
                                        // redisplay the cached list without reading the properties
                                        // again.
                                        if (ComparerChaines(Saisie, "\0") == 0)
                                        {
                                            Horseb = false;
                                        }
                                        else
                                        {
                                            // sauf si saisie incomplete, 
                                            if (ComparerChaines(Produit2, Saisie) != 0)
                                            {
                                                // A value equal to the starting one in Produit2 is
                                                // not written. A different one is written, sets the
                                                // result to true and forces a rebuild, so the list
                                                // shows the new value and any change of visibility
                                                // it causes.
                                                result = true;
                                                Horseb = true;

                                                // Every type is written as text together with
                                                // NomProp. A non-empty return is a message shown to
                                                // the user, and the result stays true even then.
                                                RetMsgModif = Fproprietes.Units.Fproprietes.OBJET_ECRITVALEURPROPRIETE(NomSSProp, Saisie);
                                                if (ComparerChaines(RetMsgModif, "") != 0)
                                                {
                                                    FboitesDiverses.Units.FboitesDiverses.BOITESIMPLE(this, 0, "Information", RetMsgModif, "", 0, 0);
                                                }

                                            }
                                            else
                                            {
                                                Horseb = false;
                                            }
                                        }

                                    }
                                    else
                                    {
                                        // Nested editor: the DetailProp of a type-0 property is
                                        // the name of another object. That object's properties are
                                        // listed and edited in a loop that mirrors the outer one,
                                        // with NbS, Fini2 and Aff2 in place of ObjCours, Horseb
                                        // and Fini.
                                        NomDico = DetailLoc;
                                        // NbS starts at row 1 each time a nested object is opened,
                                        // and Fini2 true forces the first pass to build its list.
                                        NbS = 1;
                                        Fini2 = true;
                                        NBD = "";
                                        Aff2 = false;
                                        PropDicoProp = null;
                                        do
                                        {
                                            // Rebuilt on the first pass and after each write. A
                                            // cancelled, unchanged or refused entry reuses the
                                            // cached nested list and its text.
                                            if (Fini2 == true)
                                            {
                                                PropDicoProp = null;
                                                PropDicoPropLoc = null;
                                                // Read again on every rebuild, so a sub-property
                                                // just written is shown with its new value.
                                                InfoObj = FPrin.Units.FPrin.TRANSCODEOPTION(Fproprietes.Units.Fproprietes.OBJET_LITOBJETLIBELLE(NomDico));
                                                PropDicoPropLoc = Fproprietes.Units.Fproprietes.OBJET_ENUMPROPRIETE(NomDico);
                                                k = PropDicoPropLoc != null ? PropDicoPropLoc.Length : 0;
                                                if (k > 0)//attention peut etre nil
                                                {
                                                    for (i = 0, j = k - 1; i <= j; i++)//on extraie les propriétés affichables du tableau public
                                                    {
                                                        PropObj = PropDicoPropLoc[i];
                                                        // Unlike the outer filter, every type-0 entry is
                                                        // hidden here, so this method opens nested objects
                                                        // only one level deep. Other entries with ModifProp
                                                        // 1 are shown only when ConditionProp holds.
                                                        if (PropObj.TypeProp != 0)
                                                        {
                                                            if (PropObj.ModifProp == 1)
                                                            {
                                                                Aff = Fproprietes.Units.Fproprietes.OBJET_CONDITIONPROP(PropObj.ConditionProp);
                                                            }
                                                            else
                                                            {
                                                                Aff = true;
                                                            }
                                                        }
                                                        else
                                                        {
                                                            Aff = false;
                                                        }
                                                        if (Aff == true)
                                                        {
                                                            // Same grow-by-one as the outer level: PropDicoProp
                                                            // stays null when nothing is visible.
                                                            Array.Resize(ref PropDicoProp, (PropDicoProp != null ? PropDicoProp.Length : 0) + 1);
                                                            PropDicoProp[PropDicoProp.Length - 1] = PropObj;
                                                        }
                                                    }
                                                }
                                                PropDicoPropLoc = null;
                                            }
                                            NbDico = PropDicoProp != null ? PropDicoProp.Length : 0;
                                            // An empty nested list skips to the else branch at the
                                            // end, which records Texte2 and ends the nested loop.
                                            if (NbDico > 0)
                                            {
                                                if (Fini2 == true)
                                                {
                                                    NBD = "";
                                                    // Same header rule as the outer list, kept in NBD:
                                                    // NbDico - 1 commas and ";", for example ",,;" for
                                                    // three sub-properties.
                                                    if (NbDico > 1)
                                                    {
                                                        for (i = 0, j = NbDico - 2, k = 0; j >= k; j--, i++)
                                                        {
                                                            NBD += ",";
                                                        }
                                                    }
                                                    NBD += ";";//pour permettre d'ajouter la ligne titre

                                                    for (i = 0, j = NbDico - 1; i <= j; i++)
                                                    {
                                                        PropObj = PropDicoProp[i];
                                                        LibProp = FPrin.Units.FPrin.TRANSCODEOPTION(PropObj.LibelleProp);
                                                        DetailLoc = PropObj.DetailProp;
                                                        // Same display rules as the outer list except that
                                                        // there is no case 0, since type-0 entries were
                                                        // filtered out above.
                                                        switch (PropObj.TypeProp)
                                                        {
                                                            case 1:
                                                                ValeurCours = PropObj.Valeurcours;
                                                                break;
                                                            case 2:
                                                                ValeurCours = PropObj.Valeurcouri.ToString();
                                                                break;
                                                            case 3:
                                                                LibelleValDico = FPrin.Units.FPrin.LIREOPTIONS(DetailLoc, 1);
                                                                if (ComparerChaines(LibelleValDico, "") == 0)
                                                                {
                                                                    LibelleValDico = "Non";
                                                                }
                                                                TranscodeLib = FPrin.Units.FPrin.LIREOPTIONS(DetailLoc, 2);
                                                                if (ComparerChaines(TranscodeLib, "") == 0)
                                                                {
                                                                    TranscodeLib = "Oui";
                                                                }
                                                                if (PropObj.Valeurcourb == true)
                                                                {
                                                                    ValeurCours = TranscodeLib;
                                                                }
                                                                else
                                                                {
                                                                    ValeurCours = LibelleValDico;
                                                                }
                                                                break;
                                                            case 4:
                                                            case 5:
                                                                FPrin.Units.FPrin.LISTEOPTIONS(DetailLoc, PropObj.Valeurcouri, ref ValeurCours, ref LibelleBouton1, ref LibelleBouton2, ref LibelleBouton3, ref LibelleBouton4, ref LibelleBouton5, ref LibelleBouton6, ref LibelleBouton7, ref LibelleBouton8, ref LibelleBouton9);
                                                                ValeurCours = FPrin.Units.FPrin.TRANSCODEOPTION(ValeurCours);
                                                                break;
                                                            case 6:
                                                                ValeurCours = FPrin.Units.FPrin.LIREOPTIONSVAL(DetailLoc, PropObj.Valeurcours);
                                                                if (ComparerChaines(ValeurCours, "") == 0)
                                                                {
                                                                    ValeurCours = "Pas de Sélection";
                                                                }
                                                                break;
                                                            case 7:
                                                                ValeurCours = FPrin.Units.FPrin.LIREOPTIONSORDRE(DetailLoc, PropObj.Valeurcours);
                                                                if (ComparerChaines(ValeurCours, "") == 0)
                                                                {
                                                                    ValeurCours = "Vide";
                                                                }
                                                                break;
                                                            default:
                                                                ValeurCours = "";
                                                                break;
                                                        }
                                                        // Row order again follows PropDicoProp, so nested
                                                        // row n is PropDicoProp[n - 1].
                                                        NBD += LibProp + "," + ValeurCours + ";";
                                                    }
                                                }
                                                // A single sub-property is edited directly, and Aff2
                                                // is set first, so the nested loop ends after that
                                                // one edit and control returns to the outer list.
                                                if (NbDico == 1)
                                                {
                                                    NbS = 1;
                                                    Aff2 = true;
                                                }
                                                else
                                                {
                                                    // Returns the 1-based row of the nested list, and 0
                                                    // or less closes it. Closing returns to the outer
                                                    // list, not out of the method.
                                                    NbS = FboitesDiverses.Units.FboitesDiverses.BOITEINFOLISTE(this, 0, InfoObj, "", "Fermer", "", NbS, NBD, (uint)(1 + NewBType), 1);
                                                }
                                                if (NbS <= 0)
                                                {
                                                    Aff2 = true;
                                                }
                                                else
                                                {
                                                    if (NbS > 0)
                                                    {
                                                        // Same permission logic as the outer level, applied
                                                        // to the chosen sub-property.
                                                        PropObj = PropDicoProp[NbS - 1];
                                                        LibProp = FPrin.Units.FPrin.TRANSCODEOPTION(PropObj.LibelleProp);
                                                        if (PropObj.ModifProp == 1)
                                                        {
                                                            if (Fproprietes.Units.Fproprietes.OBJET_CONDITIONPROP(PropObj.ConditionModifProp) == true)
                                                            {
                                                                ModificationValeurProp = 1;
                                                            }
                                                            else
                                                            {
                                                                ModificationValeurProp = 2;
                                                            }
                                                        }
                                                        else
                                                        {
                                                            ModificationValeurProp = 0;
                                                        }

                                                        if (ModificationValeurProp == 1)
                                                        {
                                                            if (Fproprietes.Units.Fproprietes.OBJET_CONDITIONPROP(PropObj.ConditionProp) == true)
                                                            {

                                                                NomSSProp = PropObj.NomProp;
                                                                // SaisieDico keeps InterneProp for the default
                                                                // prompt case, the role NBD plays at the outer
                                                                // level.
                                                                SaisieDico = PropObj.InterneProp;
                                                                Boite = PropObj.CommentProp;
                                                                DetailLoc = PropObj.DetailProp;
                                                                BoiteOption2 = PropObj.TypeProp;
                                                                ValeurMin2 = PropObj.Valeurmin;
                                                                ValeurMax2 = PropObj.Valeurmax;
                                                                switch (BoiteOption2)
                                                                {
                                                                    // Same integer loop as the outer level, bounded by
                                                                    // ValeurMin2 and ValeurMax2 and checked against the
                                                                    // nested array PropDicoProp. XACTIVELASER is not
                                                                    // called around this dialog.
                                                                    case 2:
                                                                        ValeurCours = PropObj.Valeurcouri.ToString();
                                                                        Saisie = ValeurCours;
                                                                        Produit2 = ValeurCours;//pour mémoire si saisie vide
                                                                        do
                                                                        {
                                                                            Texte3 = "";
                                                                            ValeurSaisie2 = 0;
                                                                            if (ValeurMin2 < 0)
                                                                            {
                                                                                Saisie = FboitesDiverses.Units.FboitesDiverses.BOITESAISIEENTIER(this, 0, LibProp, Boite, "", "", Saisie, true, ValeurMin2, ValeurMax2, 1, 1, ref ValeurSaisie2);
                                                                            }
                                                                            else
                                                                            {
                                                                                Saisie = FboitesDiverses.Units.FboitesDiverses.BOITESAISIEENTIER(this, 0, LibProp, Boite, "", "", Saisie, false, ValeurMin2, ValeurMax2, 1, 1, ref ValeurSaisie2);
                                                                            }

                                                                            // An empty entry becomes "\0", which both ends the
                                                                            // retry loop and marks no entry for the change test
                                                                            // below.
                                                                            if (ComparerChaines(Saisie, "") == 0)
                                                                            {
                                                                                Saisie = "\0";
                                                                            }
                                                                            if (ComparerChaines(Saisie, "\0") != 0)
                                                                            {
                                                                                Texte3 = Fproprietes.Units.Fproprietes.OBJET_CHECKMINMAX(NomSSProp, PropDicoProp, ValeurSaisie2);
                                                                                // si on dépasse les bornes
                                                                                if (ComparerChaines(Texte3, "") != 0)
                                                                                {
                                                                                    FboitesDiverses.Units.FboitesDiverses.BOITESIMPLE(this, 0, "Information", Texte3, "", 0, 0);
                                                                                }
                                                                            }
                                                                        }
                                                                        while (ComparerChaines(Texte3, "") != 0);
                                                                        break;
                                                                    // Same yes/no rule as the outer level: button 1
                                                                    // writes "Non" and button 2 writes "Oui", whatever
                                                                    // labels LIREOPTIONS supplies. Other returns mean no
                                                                    // entry.
                                                                    case 3://radiobuton booleen
                                                                        {
                                                                            
                                                                            if (PropObj.Valeurcourb == true)
                                                                            {
                                                                                Produit2 = "Oui";
                                                                            }
                                                                            else
                                                                            {
                                                                                Produit2 = "Non";
                                                                            }

                                                                            LibelleValDico = FPrin.Units.FPrin.LIREOPTIONS(DetailLoc, 1);
                                                                            if (ComparerChaines(LibelleValDico, "") == 0)
                                                                            {
                                                                                LibelleValDico = "Non";
                                                                            }
                                                                            TranscodeLib = FPrin.Units.FPrin.LIREOPTIONS(DetailLoc, 2);
                                                                            if (ComparerChaines(TranscodeLib, "") == 0)
                                                                            {
                                                                                TranscodeLib = "Oui";
                                                                            }
                                                                            if (ComparerChaines(Produit2, "Non") == 0)
                                                                            {
                                                                                RadioIni2 = 1;
                                                                            }
                                                                            else
                                                                            {
                                                                                RadioIni2 = 2;
                                                                            }

                                                                            RadioIni2 = FboitesDiverses.Units.FboitesDiverses.BOITERADIOBOUTONSLABEL(this, 0, LibProp, Boite, "", "", RadioIni2, LibelleValDico, TranscodeLib, "", "", "", "", "", "", "", 6, 1);
                                                                            if (RadioIni2 == 1)
                                                                            {
                                                                                Saisie = "Non";
                                                                            }
                                                                            else
                                                                            {
                                                                                if (RadioIni2 == 2)
                                                                                {
                                                                                    Saisie = "Oui";
                                                                                }
                                                                                else
                                                                                {
                                                                                    Saisie = "\0";
                                                                                }
                                                                            }

                                                                            break;
                                                                        }
                                                                    // Same index choice as the outer level: type 4 uses
                                                                    // buttons, type 5 radio buttons, and a non-positive
                                                                    // return means no entry.
                                                                    case 4:
                                                                    case 5:
                                                                        {
                                                                            RadioIni2 = PropObj.Valeurcouri;
                                                                            Produit2 = RadioIni2.ToString();
                                                                        
                                                                            FPrin.Units.FPrin.LISTEOPTIONSAFF(DetailLoc, ref LibelleBouton1, ref LibelleBouton2, ref LibelleBouton3, ref LibelleBouton4, ref LibelleBouton5, ref LibelleBouton6, ref LibelleBouton7, ref LibelleBouton8, ref LibelleBouton9);
                                                                            if (BoiteOption2 == 4)
                                                                            {
                                                                                RadioIni2 = FboitesDiverses.Units.FboitesDiverses.BOITEBOUTONSLABEL(this, 0, LibProp, Boite, "", RadioIni2, LibelleBouton1, LibelleBouton2, LibelleBouton3, LibelleBouton4, LibelleBouton5, LibelleBouton6, LibelleBouton7, LibelleBouton8, LibelleBouton9, 2, 1);
                                                                            }
                                                                            else
                                                                            {
                                                                                RadioIni2 = FboitesDiverses.Units.FboitesDiverses.BOITERADIOBOUTONSLABEL(this, 0, LibProp, Boite, "", "", RadioIni2, LibelleBouton1, LibelleBouton2, LibelleBouton3, LibelleBouton4, LibelleBouton5, LibelleBouton6, LibelleBouton7, LibelleBouton8, LibelleBouton9, 6, 1);
                                                                            }

                                                                            if (RadioIni2 > 0)
                                                                            {
                                                                                Saisie = RadioIni2.ToString();
                                                                            }
                                                                            else
                                                                            {
                                                                                Saisie = "\0";
                                                                            }

                                                                            break;
                                                                        }
                                                                    // Check boxes as at the outer level: the selection
                                                                    // string is compared and written as it is.
                                                                    case 6:
                                                                        ValeurCours = PropObj.Valeurcours;
                                                                        Produit2 = ValeurCours;
                                                                    
                                                                        FPrin.Units.FPrin.LISTEOPTIONSAFF(DetailLoc, ref LibelleBouton1, ref LibelleBouton2, ref LibelleBouton3, ref LibelleBouton4, ref LibelleBouton5, ref LibelleBouton6, ref LibelleBouton7, ref LibelleBouton8, ref LibelleBouton9);
                                                                        Saisie = FboitesDiverses.Units.FboitesDiverses.BOITECHECKBOXLABEL(this, 0, LibProp, Boite, "", "", ValeurCours, LibelleBouton1, LibelleBouton2, LibelleBouton3, LibelleBouton4, LibelleBouton5, LibelleBouton6, LibelleBouton7, LibelleBouton8, LibelleBouton9, 2, 1);//selection plusieurs fois.
                                                                        break;
                                                                    // Ordered list as at the outer level, converted back
                                                                    // through LISTEOPTIONSORDRERET.
                                                                    case 7:
                                                                        ValeurCours = PropObj.Valeurcours;
                                                                        Produit2 = ValeurCours;
                                                                        LibelleBouton1 = FPrin.Units.FPrin.LISTEOPTIONSORDREAFF(true, DetailLoc);
                                                                        LibelleBouton2 = FPrin.Units.FPrin.LISTEOPTIONSORDREAFF(false, ValeurCours);
                                                                        RetBoite = FboitesDiverses.Units.FboitesDiverses.BOITEINFOLISTEORDRE(this, 0, LibProp, Boite, "", "", "", LibelleBouton1, LibelleBouton2, (uint)(1 + NewBType), 1);
                                                                        Saisie = FPrin.Units.FPrin.LISTEOPTIONSORDRERET(RetBoite);
                                                                        break;
                                                                    // Free prompt as at the outer level, with
                                                                    // Checkoption and WCabitem taken from SaisieDico.
                                                                    default:
                                                                        ValeurCours = PropObj.Valeurcours;
                                                                        Produit2 = ValeurCours;
                                                                        WCabitem = 1;
                                                                        Checkoption = "";
                                                                        if (ComparerChaines(SaisieDico, "") != 0)
                                                                        {
                                                                            Checkoption = FPrin.Units.FPrin.LIREOPTIONS(SaisieDico, 1);
                                                                            if (ComparerChaines(FPrin.Units.FPrin.LIREOPTIONS(SaisieDico, 2), "1") == 0)
                                                                            {
                                                                                WCabitem = 3;
                                                                            }
                                                                        }
                                                                        FRegles.Units.FRegles.REGLECABSUSPEND();
                                                                        Saisie = FboitesSaisiesCabQte.Units.FboitesSaisiesCabQte.BOITESAISIECABSIMPLEPROMPT(this, 0, LibProp, Boite, "", "", "", ValeurCours, Checkoption, ValeurMin2, ValeurMax2, WCabitem, 1);
                                                                        break;
                                                                }

                                                                // No entry, or an unchanged value, keeps the nested
                                                                // list cached through Fini2 false. A different value
                                                                // is written, sets the result to true and rebuilds
                                                                // only the nested list.
                                                                if (ComparerChaines(Saisie, "\0") == 0)
                                                                {
                                                                    Fini2 = false;
                                                                }
                                                                else
                                                                {
                                                                    // sauf si saisie incomplete, 
                                                                    if (ComparerChaines(Produit2, Saisie) != 0)
                                                                    {

                                                                        result = true;
                                                                        Fini2 = true;
                                                                        // The write goes through the same
                                                                        // OBJET_ECRITVALEURPROPRIETE call as the outer
                                                                        // level, keyed by the sub-property's NomProp. A
                                                                        // non-empty return is shown as a message.
                                                                        RetMsg2 = Fproprietes.Units.Fproprietes.OBJET_ECRITVALEURPROPRIETE(NomSSProp, Saisie);
                                                                        if (ComparerChaines(RetMsg2, "") != 0)
                                                                        {
                                                                            FboitesDiverses.Units.FboitesDiverses.BOITESIMPLE(this, 0, "Information", RetMsg2, "", 0, 0);
                                                                        }

                                                                    }
                                                                    else
                                                                    {
                                                                        Fini2 = false;
                                                                    }
                                                                }
                                                            }
                                                            else
                                                            {
                                                                // Shown when the sub-property is editable but its
                                                                // ConditionProp is false. The nested list is then
                                                                // offered again.
                                                                FboitesDiverses.Units.FboitesDiverses.BOITESIMPLE(this, 0, LibProp, "Cette sous-propriété n'est pas disponible dans ce contexte", "", 0, 0);
                                                            }
                                                        }
                                                        else
                                                        {
                                                            // 0 means ModifProp is not 1. 2 means
                                                            // ConditionModifProp is false, and the message then
                                                            // names both possible reasons.
                                                            if (ModificationValeurProp == 0)
                                                            {
                                                                FboitesDiverses.Units.FboitesDiverses.BOITESIMPLE(this, 0, LibProp, "Cette propriété est en lecture seule", "", 0, 0);
                                                            }
                                                            else
                                                            {
                                                                FboitesDiverses.Units.FboitesDiverses.BOITESIMPLE(this, 0, LibProp, "Cette propriété n'est pas disponible actuellement\nou n'est pas modifiable en raison de la présence d'un fichier interne", "", 0, 0);
                                                            }

                                                        }
                                                    }
                                                }
                                            }
                                            else
                                            {//liste des sous -propriétés vide
                                                // Shown through MessageBox once the nested loop has
                                                // ended, after which the outer loop continues as
                                                // usual.
                                                Texte2 = "Propriété " + NomDico + " sans sous-propriété ou inexistant";
                                                Aff2 = true;
                                            }

                                        }
                                        while (Aff2 != true);//fin boucle sous-propirétés

                                        // Releases the nested list. Horseb false makes the next
                                        // outer pass reuse its cached list and text, so a nested
                                        // write does not rebuild the outer rows, whose type-0
                                        // entries show "..." in any case.
                                        PropDicoProp = null;
                                        Horseb = false;

                                        // Because ComparerChaines treats the initial null as
                                        // empty, this box appears only once some nested object has
                                        // been found to have no displayable property.
                                        if (ComparerChaines(Texte2, "") != 0)
                                        {
                                            System.Windows.Forms.MessageBox.Show(Texte2);
                                        }

                                    }
                                }
                                else
                                {
                                    // An editable property whose ConditionProp is false at
                                    // selection time. Nothing is written, Horseb keeps its value,
                                    // and the outer list is shown again.
                                    FboitesDiverses.Units.FboitesDiverses.BOITESIMPLE(this, 0, LibProp, "Cette propriété n'est pas disponible dans ce contexte", "", 0, 0);
                                }
                            }
                            else
                            {// propriété grisée
                                // ModificationValeurProp 0 means ModifProp is not 1, and 2 means
                                // ConditionModifProp was false. In either case nothing is written
                                // and the outer list is offered again.
                                if (ModificationValeurProp == 0)
                                {
                                    FboitesDiverses.Units.FboitesDiverses.BOITESIMPLE(this, 0, LibProp, "Cette propriété est en lecture seule", "", 0, 0);
                                }
                                else
                                {
                                    FboitesDiverses.Units.FboitesDiverses.BOITESIMPLE(this, 0, LibProp, "Cette propriété n'est pas disponible actuellement\nou n'est pas modifiable en raison de la présence d'un fichier interne", "", 0, 0);
                                }
                            }
                        }
                    }
                }


                else
                {
                    // Reached when the object has no displayable property, either on the first
                    // pass or after a rebuild that followed a write. The message is shown once the
                    // loop has ended.
                    Mess = "Objet " + NomObj + " sans propriété ou inexistant";
                    Fini = true;
                }
            }
            while (Fini != true);
            PropObjProp = null;

            // Mess is set only in the no-property branch, so a normal close of the list shows no
            // box.
            if (ComparerChaines(Mess, "") != 0)
            {
                System.Windows.Forms.MessageBox.Show(Mess);
            }

            // True if at least one differing value was sent to OBJET_ECRITVALEURPROPRIETE at
            // either level during this call.
            return result;
        }

        /// <summary>
        /// Null-tolerant ordinal comparison: null is compared as "", so ComparerChaines(null, "")
        /// is 0. A result of 0 means equal, otherwise the sign follows string.CompareOrdinal. Every
        /// string test in AFFICHEOPTIONS, including those against "\0", goes through this method.
        /// </summary>
        private static int ComparerChaines(string Chaine1, string Chaine2)
        {
            return string.CompareOrdinal(Chaine1 ?? "", Chaine2 ?? "");
        }
    }
}
