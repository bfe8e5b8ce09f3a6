/*
 * Works out how one key number is exported from a data line, applies those export settings to
 * field text, copies signature records into an output text file, and counts records in fixed-size
 * data files. RENVINFOCLEF finds the key in three parallel lists and locates its field letter in
 * the line. It then reads the key's settings from the property store and returns them through ref
 * parameters. RENVSUPCAR and RENVCADRE take the character-removal mask and framing value it
 * produces and apply them to a field string. ECRIREIMAGESFICDAT reads 2120-byte signature records
 * and writes one line per record. The counters divide file sizes by 435 and clean up zero-length
 * files; LITSEQUENCE and RECHCHAMPNOUVELENREG read sequence properties and return a field
 * character, or '?' when none applies.
 */
using System;

using Borland.Delphi;
using Borland.Delphi.Units;

namespace FPrin.Units {
    public sealed partial class FPrin {
        /// <summary>
        /// Success is signalled by PosClef &gt; 0; any failed step sets PosClef to 0, and the block
        /// at the end then resets every output, so callers can test PosClef alone. ListeClefs,
        /// ListeEcrit and ListeClefsBis are read as parallel strings: the same index gives a key,
        /// its field letter and its secondary key. If NumClef is '0', or the ha test on LigneDat
        /// gives 0, nothing is looked up. MenuNum is passed by value, so the change made for 'V'
        /// and 'W' stays inside this method.
        /// </summary>
        internal static void RENVINFOCLEF(
                    char MenuNum, bool RechLibelle, char NumClef, string LigneDat,
                    string ListeEcrit, string ListeClefs, string ListeClefsBis,
                    ref int PosClef, ref int PosLgClef, ref int PosLgBourrage,
                    ref int PosTypeBourrage, ref int PosSupCar, ref int PosEncadrement,
                    ref int PosNumClefBis, ref int posClefrechdeb, ref int posClefrechNb,
                    ref char posClefrechSep) {
            // codeErr is shared by every property read and overwritten by each one. Only the
            // length, removal, padding-type and search reads are followed by a codeErr test; the
            // framing read is not. codeConv is used only by the ge call on the secondary key.
            int codeErr = 0, codeConv = 0;
            // vrai exists only to be compared with RechLibelle. That flag chooses between the
            // "_Vidage..." and "_VidageA..." property families.
            bool vrai = true;
            // Every output is cleared first, so a key that is not found returns the same defaults
            // as the reset at the end of the method.
            PosClef = 0;
            PosLgClef = 0;
            PosLgBourrage = 0;
            PosTypeBourrage = 0;
            PosSupCar = 0;
            PosEncadrement = 0;
            PosNumClefBis = 0;
            // The search start defaults to 1 rather than 0, the same value the clamp further down
            // and the final reset use.
            posClefrechdeb = 1;
            posClefrechNb = 0;
            posClefrechSep = '\0';
            // The three lists must have the same length as ListeClefs. A missing list counts as
            // length 0, so a null ListeEcrit or ListeClefsBis next to a non-empty ListeClefs finds
            // nothing.
            int nbClefs = ListeClefs == null ? 0 : ListeClefs.Length;
            if (nbClefs > 0) {
                if ((ListeEcrit == null ? 0 : ListeEcrit.Length)== nbClefs) {
                    if((ListeClefsBis == null ? 0 : ListeClefsBis.Length)== nbClefs) {
                        if(Borland.Delphi.Units.System.ha(LigneDat,"")!=0&&NumClef!='0') {
                            // Pos gives the 1-based index of the key in ListeClefs, or 0 when the
                            // key is absent. In that case the else branch at the end searches
                            // ListeClefsBis instead. Only the first occurrence counts, so a key
                            // repeated in the list always uses its first column.
                            int posListe = Borland.Delphi.Units.System.Pos(Borland.Delphi.Units.System.hj(NumClef),ListeClefs);
                            if(posListe>0) {
                                // The secondary key is the character at the same index in
                                // ListeClefsBis. When the ha test against NumClef gives 0 it
                                // becomes "0", which keeps PosNumClefBis at 0 further down.
                                string clefBis = Borland.Delphi.Units.System.hj(ListeClefsBis[posListe-1]);
                                if(Borland.Delphi.Units.System.ha(clefBis,Borland.Delphi.Units.System.hj(NumClef))==0) {
                                    clefBis="0";
                                }
                                // PosClef is the 1-based position of the first occurrence of the
                                // field letter in LigneDat. For example, LigneDat "A1B" with
                                // letter '1' gives 2. A letter that does not occur gives 0, and
                                // the whole lookup stops.
                                char champEcrit = ListeEcrit[posListe-1];
                                PosClef = Borland.Delphi.Units.System.Pos(Borland.Delphi.Units.System.hj(champEcrit),LigneDat);
                                if(PosClef>0) {
                                    // Only the field letters V, W and 1 to 5 are accepted, each
                                    // with a key length of 60; any other letter cancels the key.
                                    // For V and W the menu becomes '0' and the letter becomes '1'
                                    // or '2'. That changes only the "Prop_Champ..." names built
                                    // for the search settings: 'V' reads
                                    // "Prop_Champ1Menu0_ClefRechDeb".
                                    switch (champEcrit) {
                                        case 'V': 
                                            PosLgClef = 60;
                                            MenuNum = '0';
                                            champEcrit = '1';
                                            break;
                                        case 'W': 
                                            PosLgClef = 60;
                                            MenuNum = '0';
                                            champEcrit = '2';
                                            break;
                                        case '1': 
                                            PosLgClef = 60;
                                            break;
                                        case '2': 
                                            PosLgClef = 60;
                                            break;
                                        case '3': 
                                            PosLgClef = 60;
                                            break;
                                        case '4': 
                                            PosLgClef = 60;
                                            break;
                                        case '5': 
                                            PosLgClef = 60;
                                            break;
                                        default: 
                                            PosClef = 0;
                                            break;
                                        }
                                    if(PosClef>0) {
                                        if(RechLibelle==vrai) {
                                            // The property name is built from the key number and
                                            // the RechLibelle family. For example, key '3' with
                                            // RechLibelle true reads
                                            // "Prop_FichierImportLib3_VidageLg", and with false it
                                            // reads "Prop_FichierImportLib3_VidageALg".
                                            PosLgBourrage = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEINTEGER("Prop_FichierImportLib"+Borland.Delphi.Units.System.hj(NumClef)+"_VidageLg",ref codeErr);
                                        }
                                        else {
                                            PosLgBourrage = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEINTEGER("Prop_FichierImportLib"+Borland.Delphi.Units.System.hj(NumClef)+"_VidageALg",ref codeErr);
                                        }
                                        // A failed length read cancels the key: PosClef 0 skips
                                        // every later read and triggers the final reset.
                                        if(codeErr!=0) {
                                            PosClef = 0;
                                        }
                                        else {
                                            string supCar;
                                            if(RechLibelle==vrai) {
                                                supCar = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING("Prop_FichierImportLib"+Borland.Delphi.Units.System.hj(NumClef)+"_VidageSupCar",ref codeErr);
                                            }
                                            else {
                                                supCar = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING("Prop_FichierImportLib"+Borland.Delphi.Units.System.hj(NumClef)+"_VidageASupCar",ref codeErr);
                                            }
                                            if(codeErr!=0) {
                                                PosClef = 0;
                                            }
                                            else {
                                                // Builds PosSupCar as a bit mask: each '1', '2', '3'
                                                // or '4' in the setting adds 1, 2, 4 or 8, and other
                                                // characters are ignored. For example, "13" gives
                                                // 1+4 = 5, which RENVSUPCAR reads as bits 1 and 4.
                                                // Each occurrence adds again, so "11" gives 2.
                                                if(Borland.Delphi.Units.System.ha(supCar,"")!=0) {
                                                    int debut = 1;
                                                    int fin = supCar == null ? 0 : supCar.Length;
                                                    int idx=debut;
                                                    // This is a 1-based loop written as do-while. fin is
                                                    // raised by one so that the loop stops after idx
                                                    // equals the string length, and idx-1 turns each
                                                    // position into a 0-based index. For "13", idx takes
                                                    // 1 and 2, then stops at fin = 3.
                                                    if(fin>=idx) {
                                                        fin ++;
                                                        do {
                                                            switch (supCar[idx-1]) {
                                                                case '1': 
                                                                    PosSupCar = PosSupCar+1;
                                                                    break;
                                                                case '2': 
                                                                    PosSupCar = PosSupCar+2;
                                                                    break;
                                                                case '3': 
                                                                    PosSupCar = PosSupCar+4;
                                                                    break;
                                                                case '4': 
                                                                    PosSupCar = PosSupCar+8;
                                                                    break;
                                                                }
                                                            idx ++;
                                                        } while(idx!=fin);
                                                    }
                                                }
                                                // The padding type is read only when a padding
                                                // length was found. Types 1 to 4 become 2 to 5. Any
                                                // other type sets the padding length to 0, so
                                                // padding is switched off but the key is kept; a
                                                // failed read cancels the key.
                                                if(PosLgBourrage>0) {
                                                    int typeBourrage;
                                                    if(RechLibelle==vrai) {
                                                        typeBourrage = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEINTEGER("Prop_FichierImportLib"+Borland.Delphi.Units.System.hj(NumClef)+"_VidageBourrage",ref codeErr);
                                                    }
                                                    else {
                                                        typeBourrage = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEINTEGER("Prop_FichierImportLib"+Borland.Delphi.Units.System.hj(NumClef)+"_VidageABourrage",ref codeErr);
                                                    }
                                                    if(codeErr!=0) {
                                                        PosClef = 0;
                                                    }
                                                    else {
                                                        switch (typeBourrage) {
                                                            case 1: 
                                                                PosTypeBourrage = 2;
                                                                break;
                                                            case 2: 
                                                                PosTypeBourrage = 3;
                                                                break;
                                                            case 3: 
                                                                PosTypeBourrage = 4;
                                                                break;
                                                            case 4: 
                                                                PosTypeBourrage = 5;
                                                                break;
                                                            default: 
                                                                PosLgBourrage = 0;
                                                                break;
                                                            }
                                                    }
                                                }
                                                // The framing value is kept as read even when
                                                // codeErr is set by this call. RENVCADRE acts only
                                                // on the value 2.
                                                if(PosClef!=0) {
                                                    if(RechLibelle==vrai) {
                                                        PosEncadrement = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEINTEGER("Prop_FichierImportLib"+Borland.Delphi.Units.System.hj(NumClef)+"_VidageCadre",ref codeErr);
                                                    }
                                                    else {
                                                        PosEncadrement = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEINTEGER("Prop_FichierImportLib"+Borland.Delphi.Units.System.hj(NumClef)+"_VidageACadre",ref codeErr);
                                                    }
                                                }
                                                // PosNumClefBis keeps the ge result only when
                                                // codeConv is 0 and the value is in 0..8; anything
                                                // else falls back to 0.
                                                if(PosClef!=0) {
                                                    PosNumClefBis = Borland.Delphi.Units.System.ge(clefBis, ref codeConv);
                                                    if(codeConv!=0) {
                                                        PosNumClefBis = 0;
                                                    }
                                                    else if(PosNumClefBis<0||PosNumClefBis>8) {
                                                        PosNumClefBis = 0;
                                                    }
                                                }
                                                // The search settings are keyed by the field letter
                                                // and menu, possibly remapped for V and W, instead
                                                // of by the key number. codeErr is not tested here.
                                                // Instead a start below 1 becomes 1, a count below 1
                                                // becomes 0, and the separator is the first
                                                // character of its value or '\0'.
                                                if(PosClef!=0) {
                                                    posClefrechdeb = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEINTEGER("Prop_Champ"+Borland.Delphi.Units.System.hj(champEcrit)+"Menu"+Borland.Delphi.Units.System.hj(MenuNum)+"_ClefRechDeb",ref codeErr);
                                                    if(posClefrechdeb<=0) {
                                                        posClefrechdeb = 1;
                                                    }
                                                    posClefrechNb = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEINTEGER("Prop_Champ"+Borland.Delphi.Units.System.hj(champEcrit)+"Menu"+Borland.Delphi.Units.System.hj(MenuNum)+"_ClefRechNb",ref codeErr);
                                                    if(posClefrechNb<=0) {
                                                        posClefrechNb = 0;
                                                    }
                                                    string separateur = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING("Prop_Champ"+Borland.Delphi.Units.System.hj(champEcrit)+"Menu"+Borland.Delphi.Units.System.hj(MenuNum)+"_ClefRechSep",ref codeErr);
                                                    if(Borland.Delphi.Units.System.ha(separateur,"")!=0) {
                                                        posClefrechSep = separateur[0];
                                                    }
                                                    else {
                                                        posClefrechSep = '\0';
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            else {
                                // This fallback treats NumClef as a secondary key. It matches only
                                // when the primary key in the same column is not '0'. The property
                                // names still use NumClef itself, V and W are not remapped, and
                                // PosNumClefBis and the search settings keep their defaults in
                                // this branch.
                                posListe = Borland.Delphi.Units.System.Pos(Borland.Delphi.Units.System.hj(NumClef), ListeClefsBis);
                                if(posListe>0&&ListeClefs[posListe-1]!='0') {
                                    // The field letter comes from the same column where the
                                    // secondary key matched. PosClef is again its first 1-based
                                    // position in LigneDat.
                                    char champEcrit = ListeEcrit[posListe-1];
                                    PosClef = Borland.Delphi.Units.System.Pos(Borland.Delphi.Units.System.hj(champEcrit),LigneDat);
                                    if(PosClef>0) {
                                        // The same letters are accepted as in the main branch,
                                        // with the same length of 60. The menu and letter are left
                                        // unchanged here.
                                        switch (champEcrit) {
                                            case 'V': 
                                                PosLgClef = 60;
                                                break;
                                            case 'W': 
                                                PosLgClef = 60;
                                                break;
                                            case '1': 
                                                PosLgClef = 60;
                                                break;
                                            case '2': 
                                                PosLgClef = 60;
                                                break;
                                            case '3': 
                                                PosLgClef = 60;
                                                break;
                                            case '4': 
                                                PosLgClef = 60;
                                                break;
                                            case '5': 
                                                PosLgClef = 60;
                                                break;
                                            default: 
                                                PosClef = 0;
                                                break;
                                            }
                                        // These reads repeat the main branch: padding length,
                                        // removal mask, padding type and framing. A failed codeErr
                                        // on the length, removal or type read cancels the key.
                                        if(PosClef>0) {
                                            if(RechLibelle==vrai) {
                                                PosLgBourrage = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEINTEGER("Prop_FichierImportLib"+Borland.Delphi.Units.System.hj(NumClef)+"_VidageLg",ref codeErr);
                                            }
                                            else {
                                                PosLgBourrage = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEINTEGER("Prop_FichierImportLib"+Borland.Delphi.Units.System.hj(NumClef)+"_VidageALg",ref codeErr);
                                            }
                                            if(codeErr!=0) {
                                                PosClef = 0;
                                            }
                                            else {
                                                string supCar;
                                                if(RechLibelle==vrai) {
                                                    supCar = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING("Prop_FichierImportLib"+Borland.Delphi.Units.System.hj(NumClef)+"_VidageSupCar",ref codeErr);
                                                }
                                                else {
                                                    supCar = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING("Prop_FichierImportLib"+Borland.Delphi.Units.System.hj(NumClef)+"_VidageASupCar",ref codeErr);
                                                }
                                                if(codeErr!=0) {
                                                    PosClef = 0;
                                                }
                                                else {
                                                    if(Borland.Delphi.Units.System.ha(supCar,"")!=0) {
                                                        int debut = 1;
                                                        int fin = supCar == null ? 0 : supCar.Length;
                                                        int idx=debut;
                                                        if(fin>=idx) {
                                                            fin ++;
                                                            // The removal mask is built the same way as in the
                                                            // main branch: digits 1 to 4 add 1, 2, 4 and 8.
                                                            do {
                                                                switch (supCar[idx-1]) {
                                                                    case '1': 
                                                                        PosSupCar = PosSupCar+1;
                                                                        break;
                                                                    case '2': 
                                                                        PosSupCar = PosSupCar+2;
                                                                        break;
                                                                    case '3': 
                                                                        PosSupCar = PosSupCar+4;
                                                                        break;
                                                                    case '4': 
                                                                        PosSupCar = PosSupCar+8;
                                                                        break;
                                                                    }
                                                                idx ++;
                                                            } while(idx!=fin);
                                                        }
                                                    }
                                                    if(PosLgBourrage>0) {
                                                        int typeBourrage;
                                                        if(RechLibelle==vrai) {
                                                            typeBourrage = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEINTEGER("Prop_FichierImportLib"+Borland.Delphi.Units.System.hj(NumClef)+"_VidageBourrage",ref codeErr);
                                                        }
                                                        else {
                                                            typeBourrage = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEINTEGER("Prop_FichierImportLib"+Borland.Delphi.Units.System.hj(NumClef)+"_VidageABourrage",ref codeErr);
                                                        }
                                                        if(codeErr!=0) {
                                                            PosClef = 0;
                                                        }
                                                        else {
                                                            // Padding types 1 to 4 again become 2 to 5, and any
                                                            // other type switches padding off.
                                                            switch (typeBourrage) {
                                                                case 1: 
                                                                    PosTypeBourrage = 2;
                                                                    break;
                                                                case 2: 
                                                                    PosTypeBourrage = 3;
                                                                    break;
                                                                case 3: 
                                                                    PosTypeBourrage = 4;
                                                                    break;
                                                                case 4: 
                                                                    PosTypeBourrage = 5;
                                                                    break;
                                                                default: 
                                                                    PosLgBourrage = 0;
                                                                    break;
                                                                }
                                                        }
                                                    }
                                                    if(PosClef!=0) {
                                                        if(RechLibelle==vrai) {
                                                            PosEncadrement = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEINTEGER("Prop_FichierImportLib"+Borland.Delphi.Units.System.hj(NumClef)+"_VidageCadre",ref codeErr);
                                                        }
                                                        else {
                                                            PosEncadrement = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEINTEGER("Prop_FichierImportLib"+Borland.Delphi.Units.System.hj(NumClef)+"_VidageACadre",ref codeErr);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Any failure, at any depth of either branch, ends here with PosClef 0. All outputs
            // are then returned to the same defaults set at the start, so partial settings read
            // before the failure are not returned.
            if(PosClef==0) {
                PosLgClef = 0;
                PosLgBourrage = 0;
                PosTypeBourrage = 0;
                PosSupCar = 0;
                PosEncadrement = 0;
                PosNumClefBis = 0;
                posClefrechdeb = 1;
                posClefrechNb = 0;
                posClefrechSep = '\0';
            }
        }
        /// <summary>
        /// Applies the PosSupCar mask in a fixed order: bit 1, then 2, then 4, then 8. Bits 1 and 2
        /// pass a space to SUPCAR, bits 4 and 8 pass '0', and the third argument is 1 for bits 1
        /// and 4 and 2 for bits 2 and 8. For example, mask 5 calls SUPCAR(' ', ..., 1) and then
        /// SUPCAR('0', ..., 1). A mask of 0 or below returns the text unchanged.
        /// </summary>
        internal static string RENVSUPCAR(string infochamp, int PosSupCar) {
            if(Borland.Delphi.Units.System.ha(infochamp,"")!=0&&PosSupCar>0) {
                if((PosSupCar&1)==1) {
                    infochamp = fgeneral.Units.fgeneral.SUPCAR(' ', infochamp, 1);
                }
                if((PosSupCar&2)==2) {
                    infochamp = fgeneral.Units.fgeneral.SUPCAR(' ', infochamp, 2);
                }
                if((PosSupCar&4)==4) {
                    infochamp = fgeneral.Units.fgeneral.SUPCAR('0', infochamp, 1);
                }
                if((PosSupCar&8)==8) {
                    infochamp = fgeneral.Units.fgeneral.SUPCAR('0', infochamp, 2);
                }
            }
            string resultat=infochamp;
            return resultat;
        }
        /// <summary>
        /// Only the value 2 wraps the text in double quotes, so "abc" becomes "\"abc\""; any other
        /// value returns the text as given. A null text concatenated with the quote characters
        /// gives "\"\"".
        /// </summary>
        internal static string RENVCADRE(string infochamp, int PosEncadrement) {
            string resultat;
            if(PosEncadrement==2) {
                resultat = '"'+infochamp+'"';
            }
            else {
                resultat = infochamp;
            }
            return resultat;
        }
        /// <summary>
        /// Returns 0 on success, including when the signature file is missing or empty. It returns
        /// 1 for a null writer or a failed write, 2 for a short or failed record read, and 3 when
        /// the file length is not a multiple of 2120. Records are processed in file order until the
        /// first error.
        /// </summary>
        internal static byte ECRIREIMAGESFICDAT(
                    int MenuNumi, System.IO.StreamWriter ficecrit, int VidSigCadreImg,
                    int VidSigBourrageImg, int VidSigCadreDate,string VidSigInfos,
                    string separateur, string findeligne) {
            byte resultat;
            if(ficecrit!=null) {
                resultat = 0;
                // The signature file name is built from the data directory and the menu number.
                // For example, menu 2 gives "<directory>\StockInPDA_Sig2.Dat".
                string nomFic = FDeclar.Units.FDeclar.VG_GRepDat+"\\"+"StockInPDA_Sig"+MenuNumi.ToString()+ ".Dat";
                System.IO.FileStream fic = null;
                int nbEnreg = 0;
                try {
                    // FileShare.ReadWrite lets other handles that already have the file open for
                    // reading or writing keep it open while it is read here.
                    fic = new System.IO.FileStream(nomFic,System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite);
                    if(fic!=null) {
                        int taille = (int)fic.Length;
                        if(taille>0) {
                            // The record count is the file length divided by 2120 in integer
                            // division. For example, 4240 bytes gives 2 records. 4250 bytes also
                            // gives 2, but 2*2120 = 4240 differs from 4250, so the result is 3 and
                            // no record is read.
                            nbEnreg = (int)Borland.Delphi.Units.System.fz(taille/2120);
                            if(nbEnreg*2120!=taille) {
                                resultat = 3;
                            }
                        }
                    }
                }
                catch (System.Exception ex) {
                    // An open failure is swallowed. fic stays null and nbEnreg stays 0, so the
                    // read loop is skipped and the method returns 0 without writing anything.
                    object exc=ex is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException)ex).WrappedException : ex;
                    Borland.Delphi.Units.System.fx = exc;
                    Borland.Delphi.Units.System.fx = null;
                }
                if(resultat==0&&nbEnreg>0) {
                    int numEnreg;
                    int nbLus;
                    string dateSig;
                    string bloc;
                    string image;
                    string ligne;
                    // One 2120-byte buffer is reused for every record. Each read fills it
                    // completely or the record is rejected.
                    byte[] enreg = new byte[2120];
                    numEnreg = 0;
                    image = "";
                    dateSig = "";
                    do {
                        numEnreg ++;
                        try {
                            nbLus = fic.Read(enreg,0,2120);
                            if(nbLus==2120) {
                                // The record is split by the arguments (0, 14) and (20, 2100). The
                                // second pair ends exactly at byte 2120, and bytes 14 to 19 are
                                // not read.
                                dateSig = Borland.Delphi.Units.System.ho((byte[])Borland.Delphi.Units.System.gk(enreg,typeof(byte).TypeHandle,0,14));
                                bloc = Borland.Delphi.Units.System.ho((byte[])Borland.Delphi.Units.System.gk(enreg,typeof(byte).TypeHandle,20,2100));
                                // The image is the block text before its first NUL. A NUL at
                                // position 1, or no NUL at all (Pos returns 0), gives an empty
                                // image. Otherwise hd gets 1 and posFin-1; for example, a NUL at
                                // position 6 keeps 5 characters.
                                int posFin = Borland.Delphi.Units.System.Pos("\0", bloc);
                                if(posFin<=1) {
                                    image = "";
                                }
                                else {
                                    image = Borland.Delphi.Units.System.hd(bloc,1,posFin-1);
                                }
                            }
                            else {
                                // A read shorter than 2120 bytes sets 2, which ends the loop after
                                // this pass.
                                resultat = 2;
                            }
                        }
                        catch (System.Exception ex) {
                            object exc=ex is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException)ex).WrappedException : ex;
                            Borland.Delphi.Units.System.fx = exc;
                            resultat = 2;
                            Borland.Delphi.Units.System.fx = null;
                        }
                        // Records with an empty image are skipped but still counted toward
                        // nbEnreg. The image is padded to 2100 and framed, the date is framed on
                        // its own, and the output line is: infos, separator, date, separator,
                        // image, then the line ending.
                        if(resultat==0&&Borland.Delphi.Units.System.ha(image,"")!=0) {
                            image = BOURRAGEAJUSTE(image, VidSigBourrageImg, 2100);
                            image = RENVCADRE(image, VidSigCadreImg);
                            dateSig = RENVCADRE(dateSig,VidSigCadreDate);
                            ligne = VidSigInfos+separateur+dateSig+separateur+image+findeligne;
                            try {
                                ficecrit.Write(ligne);
                            }
                            catch (System.Exception ex) {
                                object exc=ex is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException)ex).WrappedException : ex;
                                Borland.Delphi.Units.System.fx = exc;
                                resultat = 1;
                                Borland.Delphi.Units.System.fx = null;
                            }
                        }
                    } while(!(resultat!=0||numEnreg==nbEnreg));
                }
                // The file is closed whenever it was opened, whatever the result, and errors on
                // closing are swallowed.
                try {
                    if(fic!=null) {
                        fic.Close();
                    }
                }
                catch (System.Exception ex) {
                    object exc=ex is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException)ex).WrappedException : ex;
                    Borland.Delphi.Units.System.fx = exc;
                    Borland.Delphi.Units.System.fx = null;
                }
            }
            else {
                // A null writer returns 1 before the signature file is opened.
                resultat = 1;
            }
            byte retour = resultat;
            return retour;
        }
        /// <summary>
        /// Only menus '1' to '5' map to table entries 1 to 5; any other character changes nothing,
        /// so entry 0 is never touched here. The displayed record count of that entry is set to -1.
        /// </summary>
        internal static void COMPTEURAFFECTERAZ(char MenuNum) {
            int indice;
            switch (MenuNum) {
                case '1': 
                    indice = 1;
                    break;
                case '2': 
                    indice = 2;
                    break;
                case '3': 
                    indice = 3;
                    break;
                case '4': 
                    indice = 4;
                    break;
                case '5': 
                    indice = 5;
                    break;
                default: 
                    indice = 0;
                    break;
                }
            if(indice>0) {
                FDeclar.Units.FDeclar.VG_GTabInfoMenu[indice].NbEnregAff = -1;
            }
        }
        /// <summary>
        /// Counts 435-byte records in "StockInPDA_Data&lt;menu&gt;.Dat". It returns -1 when the
        /// size is not a whole number of records: 870 bytes gives 2, while 900 gives 900/435 = 2,
        /// and 870 differs from 900, so the result is -1. Menu '0' returns 0 without touching any
        /// file.
        /// </summary>
        internal static int FICHIERINTERNENBENREG(char MenuNum) {
            int nbEnreg, taille, retour;
            if(MenuNum != '0') {
                string nomFic = FDeclar.Units.FDeclar.VG_GRepDat+"\\"+"StockInPDA_Data"+MenuNum+".Dat";
                taille = fgeneral.Units.fgeneral.TAILLEFIC(nomFic);
                if(taille>0) {
                    nbEnreg = (int)Borland.Delphi.Units.System.fz((taille/435));
                    if(nbEnreg*435!=taille) {
                        nbEnreg = -1;
                    }
                }
                else {
                    // Only a size of exactly 0 triggers cleanup: the data file is deleted, then
                    // the signature file, then the empty date record is written and the counter is
                    // reset. A negative size returns 0 with no cleanup.
                    if(taille==0) {
                        fgeneral.Units.fgeneral.EFFACEFIC(nomFic);
                        EFFACEFICSIGNATURE(MenuNum);
                        FDeclar.Units.FDeclar.ECRITFICDATEMEMVIDE(MenuNum);
                        COMPTEURAFFECTERAZ(MenuNum);
                    }
                    nbEnreg = 0;
                }
            }
            else {
                nbEnreg = 0;
            }
            retour=nbEnreg;
            return retour;
        }
        /// <summary>
        /// Uses the same 435-byte rule for the file named by VG_GNomficVis. A zero-length file is
        /// deleted, but no other cleanup is done.
        /// </summary>
        internal static int FICHIERVISUNBENREG() {
            int taille, nbEnreg, retour;
            string nomFic = FDeclar.Units.FDeclar.VG_GRepDat+"\\"+FDeclar.Units.FDeclar.VG_GNomficVis;
            taille = fgeneral.Units.fgeneral.TAILLEFIC(nomFic);
            if(taille>0) {
                nbEnreg = (int)Borland.Delphi.Units.System.fz(taille/435);
                if(nbEnreg*435!=taille) {
                    nbEnreg = -1;
                }
            }
            else {
                if(taille==0) {
                    fgeneral.Units.fgeneral.EFFACEFIC(nomFic);
                }
                nbEnreg = 0;
            }
            retour =nbEnreg;
            return retour;
        }
        /// <summary>
        /// For menus '1' to '5', returns the first character of the menu's "_Enregistrer" sequence
        /// value. An empty value, a nonzero codeErr or any other menu gives '?'. Unlike
        /// LITSEQUENCE, the character is not checked against an allowed set.
        /// </summary>
        internal static char RECHCHAMPNOUVELENREG(char MenuNum) {
            char champ='?';
            if(MenuNum=='1' || MenuNum=='2' || MenuNum=='3' || MenuNum=='4' || MenuNum=='5') {
                int codeErr = 0;
                string nomProp = "Prop_SequenceMenu"+MenuNum+"_Enregistrer";
                string valeur = Fproprietes.Units.Fproprietes.OBJET_LITVALEURINDEXINTERNEPROPRIETE(nomProp, ref codeErr);
                if(Borland.Delphi.Units.System.ha(valeur,"")!=0&&codeErr==0) {
                    champ = valeur[0];
                }
            }
            char retour=champ;
            return retour;
        }
        /// <summary>
        /// Builds a sequence property name from the menu, field and mode (1 for "_Esc", 2 for
        /// "_Enter"). Any unsupported combination leaves the name empty and returns '?'. For
        /// example, menu '2', field '3' and mode 2 read "Prop_SequenceMenu2Champ3_Enter".
        /// </summary>
        internal static char LITSEQUENCE(char MenuNum, char ChampNum, int ModeNum) {
            char champ;
            string nomProp="";
            int codeErr=0;
            // Menu '0' accepts only 'D', fields '1' and '2' with a mode, and 'T', which maps to
            // the "Inter" names; any other field or mode leaves the name empty.
            if(MenuNum=='0') {
                if(ChampNum=='D') {
                    nomProp = "Prop_SequenceMenu"+MenuNum+"_Debut";
                }
                else {
                    if(ChampNum=='1' || ChampNum=='2') {
                        if(ModeNum==1) {
                            nomProp = "Prop_SequenceMenu"+MenuNum+"Champ"+ChampNum+"_Esc";
                        }
                        else {
                            if(ModeNum==2) {
                                nomProp = "Prop_SequenceMenu"+MenuNum+"Champ"+ChampNum+"_Enter";
                            }
                        }
                    }
                    else {
                        if(ChampNum=='T') {
                            if(ModeNum==1) {
                                nomProp = "Prop_SequenceMenu"+MenuNum+"Inter_Esc";
                            }
                            else {
                                if(ModeNum==2) {
                                    nomProp = "Prop_SequenceMenu"+MenuNum+"Inter_Enter";
                                }
                            }
                        }
                    }
                }
            }
            else {
                // Menus '1' to '5' accept 'D' for "_Debut", 'E' for "_Enregistrer", and fields '1'
                // to '5' with mode 1 or 2. Menus other than '0' to '5' leave the name empty.
                if(MenuNum=='1' || MenuNum=='2' || MenuNum=='3' || MenuNum=='4' || MenuNum=='5') {
                    if(ChampNum=='D') {
                        nomProp = "Prop_SequenceMenu"+MenuNum+"_Debut";
                    }
                    else {
                        if(ChampNum=='E') {
                            nomProp = "Prop_SequenceMenu"+MenuNum+"_Enregistrer";
                        }
                        else {
                            if(ChampNum=='1' || ChampNum=='2'|| ChampNum=='3'|| ChampNum=='4'|| ChampNum=='5'|| ChampNum=='E') {
                                if(ModeNum==1) {
                                    nomProp = "Prop_SequenceMenu"+MenuNum+"Champ"+ChampNum+"_Esc";
                                }
                                else {
                                    if(ModeNum==2) {
                                        nomProp = "Prop_SequenceMenu"+MenuNum+"Champ"+ChampNum+"_Enter";
                                    }
                                }
                            }
                        }
                    }
                }
            }
            if(Borland.Delphi.Units.System.ha(nomProp,"")==0) {
                champ='?';
            }
            else {
                // The first character of the value is accepted only if it is in the menu's allowed
                // set: "PQ12T" for menu '0', and "ME12345" for the other menus. For example, a
                // value starting with 'E' returns 'E' for menu 3 but '?' for menu 0.
                string valeur = Fproprietes.Units.Fproprietes.OBJET_LITVALEURINDEXINTERNEPROPRIETE(nomProp, ref codeErr);
                if(Borland.Delphi.Units.System.ha(valeur,"")!=0&&codeErr==0) {
                    if(MenuNum=='0') {
                        if(Borland.Delphi.Units.System.Pos(Borland.Delphi.Units.System.hj(valeur[0]),"PQ12T")>0) {
                            champ = valeur[0];
                        }
                        else {
                            champ = '?';
                        }
                    }
                    else {
                        if(Borland.Delphi.Units.System.Pos(Borland.Delphi.Units.System.hj(valeur[0]),"ME12345")>0) {
                            champ = valeur[0];
                        }
                        else {
                            champ = '?';
                        }
                    }
                }
                else {
                    champ = '?';
                }
            }
            char retour=champ;
            return retour;
        }
    }
}
