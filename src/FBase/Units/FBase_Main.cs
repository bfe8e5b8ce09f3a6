/*
 * Static helpers shared through the partial FBase class: a stop-request flag pair, digit-only
 * integer parsing and comparison, 256-entry uppercase tables that fold accented Latin letters to
 * plain capitals, padding and field splitting, and file routines that delete a file, strip a
 * trailing ^Z byte, read a numbered line and find line ends. B_INITTABUPCHAR fills TabUpcaseChar
 * and then TabUpcaseAnsiChar, and the upcase methods read those tables, so it must run before
 * them. BV_VERIFIC chains B_RETIREEOF and B_EFFACEFIC. BV_LIGPREMINFO detects the line-end style
 * that B_LIGDROITEINFO then needs, and both scan bytes with B_POSDROITE.
 */
using System;
using System.Text;
using Borland.Delphi.Units;
using Borland.Delphi;
using System.Runtime.InteropServices;
using System.IO;

namespace FBase.Units
{
    /// <summary>
    /// Définition d'une unité
    /// </summary>
    public sealed partial class FBase
    {
        //Unité FBase
        /////////////

        internal static bool B_tpPDA;

        /// <summary>
        /// Set to true by B_STOPDEMANDEFORCE when B_BloqueStopDemande is false.
        /// </summary>
        internal static bool B_Stopdemande; //Pour les sorties en Loop

        /// <summary>
        /// While true, B_STOPDEMANDEFORCE returns false and leaves B_Stopdemande untouched.
        /// </summary>
        internal static bool B_BloqueStopDemande; // Bloque la fonction B_STOPDEMANDEFORCE

        /// <summary>
        /// The static constructor runs iv once, before the first access to any static member of
        /// FBase.
        /// </summary>
        static FBase()
        {
            iv();
        }

        /// <summary>
        /// Forcer l'arrêt en mode demande
        /// </summary>
        /// <returns></returns>
        public static bool B_STOPDEMANDEFORCE()
        {
            // Result is only the constant true, used to compare the flag. The method returns true
            // when the stop request is recorded and false when it is blocked.
            bool Result = true;
            if (B_BloqueStopDemande == Result)
                return (false);
            else
                B_Stopdemande = true;
            return (true);
        }
        //InitTabUpcaseChar
        internal static char[] TabUpcaseChar = new char[256];
        /// <summary>
        /// Both tables have 256 entries, one per code 0..255. They hold '\0' until B_INITTABUPCHAR
        /// fills TabUpcaseChar and copies its low bytes into TabUpcaseAnsiChar.
        /// </summary>
        internal static AnsiChar[] TabUpcaseAnsiChar = new AnsiChar[256];

        /// <summary>
        /// Retourner UnChiffre en mode résultat
        /// </summary>
        /// <param name="lig"></param>
        /// <param name="UnChiffre"></param>
        /// <param name="VideEgalZero"></param>
        /// <returns></returns>
        internal static bool B_RETCHIFFREENTIER(string lig, ref string UnChiffre,
            bool VideEgalZero)
        {
            // Accepts only digits and blanks. Scanning stops at the first other character, or at
            // any digit that follows a blank once BlancLu is set. The method returns true only if
            // PosRet is still 0, and on failure UnChiffre is left empty. For example "12a" reaches
            // 'a' at position 3, so the result is false and UnChiffre is "". A null or empty lig
            // yields "0" and true when VideEgalZero is set, and false otherwise.
            bool Result;
            UnChiffre = "";
            // PosRet holds the 1-based position of the character that ended the parse, and 0 means
            // no failure so far. The value 1 is also used just as a failure mark when nothing
            // usable was read.
            int PosRet = 0;
            char Car;
            int Fin = (lig == null) ? 0 : lig.Length;
            if (Fin > 0)
            {
                bool ZeroLu = false;
                bool BlancLu = false;
                for (int II = 1; II <= Fin; II++)
                {
                    // II counts from 1 so that PosRet can store a 1-based position directly.
                    Car = lig[II - 1];
                    switch (Car)
                    {//l'ecriture numerique anglaise : seuls les chiffres et les blancs sont autorises
                        case '0':
                            // A '0' after a trailing blank is a failure, as for any other digit.
                            if (BlancLu)
                            {
                                PosRet = II;
                            }
                            else if (Borland.Delphi.Units.System.ha(UnChiffre, "") != 0)
                            {
                                // A zero is appended only when ha(UnChiffre, "") is nonzero.
                                // Otherwise it only sets ZeroLu, so a zero read while that test is
                                // zero adds no character.
                                UnChiffre = UnChiffre + ("0");
                            }
                            else
                            {
                                // ZeroLu lets the end of the method still return "0" for input
                                // that held zeros but added no character.
                                ZeroLu = true;
                            }
                            break;
                        case ' ':
                            // A blank sets BlancLu only when ha(UnChiffre, "") is nonzero or
                            // ZeroLu is set. In any other case it is skipped without effect.
                            if (Borland.Delphi.Units.System.ha(UnChiffre, "") != 0)
                            {
                                BlancLu = true;
                            }
                            else if (ZeroLu)
                            {
                                BlancLu = true;
                            }
                            break;
                        case '1':
                        case '2':
                        case '3':
                        case '4':
                        case '5':
                        case '6':
                        case '7':
                        case '8':
                        case '9':
                            // After BlancLu is set, a nonzero digit fails as well, so only blanks
                            // may follow the number.
                            if (BlancLu)
                            {
                                PosRet = II;
                            }
                            else
                            {
                                UnChiffre = UnChiffre + (Borland.Delphi.Units.System.hj(Car));
                            }
                            break;
                        default:
                            // Any other character, such as a sign, a comma or a tab, fails at its
                            // own position.
                            PosRet = II;
                            break;
                    }
                    // The loop exits on the first failure, so later characters are not examined.
                    if (PosRet != 0)
                    {
                        break;
                    }
                }
                if (PosRet == 0)
                {
                    //il faut permettre le retour a vide
                    if (Borland.Delphi.Units.System.ha(UnChiffre, "") == 0)
                    {
                        // When ha(UnChiffre, "") is zero, a zero seen earlier gives "0". Otherwise
                        // VideEgalZero decides between "0" and failure.
                        if (ZeroLu)
                        {
                            UnChiffre = "0";
                        }
                        else if (VideEgalZero)
                        {
                            UnChiffre = "0";
                        }
                        else
                        {
                            // PosRet is set to 1 only to make Result false; no character is at
                            // fault.
                            PosRet = 1;
                        }
                    }
                }
                else
                {
                    // On failure, the digits collected before the bad character are discarded.
                    UnChiffre = "";
                }
            }
            else if (VideEgalZero)
            {
                UnChiffre = "0";
            }
            else
            {
                PosRet = 1;
            }
            Result = PosRet == 0;
            return (Result);
        }
        /// <summary>
        /// Renvoie 0 pour PremierChiffre = SecondChiffre, 1 pour  PremierChiffre > SecondChiffre, 2 pour PremierChiffre < SecondChiffre
        /// </summary>

        internal static byte B_COMPARECHIFFREENTIER(string PremierChiffre,
            string SecondChiffre)
        {
            // Result stays 0 when the lengths match and ha returns 0. Length is compared first,
            // with null counting as length 0, so the order is numeric only for strings without
            // leading zeros. "100" against "99" gives 1 by length, while "007" against "10" also
            // gives 1.
            byte Result = 0;
            if ((PremierChiffre == null ? 0 : PremierChiffre.Length) > (SecondChiffre == null ? 0 : SecondChiffre.Length))
            {
                Result = 1;
            }
            else if ((PremierChiffre == null ? 0 : PremierChiffre.Length) < (SecondChiffre == null ? 0 : SecondChiffre.Length))
            {
                Result = 2;
            }
            else if (Borland.Delphi.Units.System.ha(PremierChiffre, SecondChiffre) > 0)
            {
                Result = 1;
            }
            else if (Borland.Delphi.Units.System.ha(PremierChiffre, SecondChiffre) < 0)
            {
                Result = 2;
            }
            return (Result);
        }
        /// <summary>
        /// UpCase(car)
        /// </summary>

        internal static char B_UPSPECIALCHAR(char car)
        {
            // Upper- and lowercase accented Latin-1 letters fold to the plain capital, so 'é' and
            // 'É' both give 'E', and 'Ð' gives 'D'. Characters not listed, including 'ð', 'æ', 'ß'
            // and all ASCII letters, come back unchanged. B_INITTABUPCHAR uses that unchanged
            // result as its signal to fall back on char.ToUpper.
            switch (car)
            {
                /* À  Á   Â   Ã   Ä   Å   à   á   â   ã   ä   å */
                case 'À':
                case 'Á':
                case 'Â':
                case 'Ã':
                case 'Ä':
                case 'Å':
                case 'à':
                case 'á':
                case 'â':
                case 'ã':
                case 'ä':
                case 'å':
                    car = ('A');
                    break;
                /* Ç  ç */
                case 'Ç':
                case 'ç':
                    car = ('C');
                    break;
                /* È  É  Ê   Ë   è   é    ê   ë */
                case 'È':
                case 'É':
                case 'Ê':
                case 'Ë':
                case 'è':
                case 'é':
                case 'ê':
                case 'ë':
                    car = ('E');
                    break;
                /* Ì  Í   Î   Ï   ì   í    î   ï */
                case 'Ì':
                case 'Í':
                case 'Î':
                case 'Ï':
                case 'ì':
                case 'í':
                case 'î':
                case 'ï':
                    car = ('I');
                    break;
                case 'Ð':
                    car = ('D');
                    break;
                /* Ñ  ñ */
                case 'Ñ':
                case 'ñ':
                    car = ('N');
                    break;
                /* Ò  Ó   Ô   Õ   Ö    Ø   ò   ó   ô   õ   ö   ø */
                case 'Ò':
                case 'Ó':
                case 'Ô':
                case 'Õ':
                case 'Ö':
                case 'Ø':
                case 'ò':
                case 'ó':
                case 'ô':
                case 'õ':
                case 'ö':
                case 'ø':
                    car = ('O');
                    break;
                /* Ù  Ú   Û   Ü   ù   ú   û   ü */
                case 'Ù':
                case 'Ú':
                case 'Û':
                case 'Ü':
                case 'ù':
                case 'ú':
                case 'û':
                case 'ü':
                    car = ('U');
                    break;
                /* Ý  ý   ÿ */
                case 'Ý':
                case 'ý':
                case 'ÿ':
                    car = ('Y');
                    break;
            }
            return (car);
        }
        /// <summary>
        /// Initialise les tables de majuscules
        /// </summary>

        internal static void B_INITTABUPCHAR()
        {
            // CarPos walks codes 0 to 255. The do-while stops when the incremented char reaches
            // 256, so each table entry is written once.
            char CarPos = ((char)0);
            do
            {
                char UpcCar = B_UPSPECIALCHAR(CarPos);
                // A changed result from B_UPSPECIALCHAR wins over char.ToUpper, so 'é' maps to 'E'
                // rather than 'É'. Unchanged characters use char.ToUpper, which follows the
                // current culture.
                if (UpcCar != CarPos)
                {
                    TabUpcaseChar[(int)CarPos] = UpcCar;
                }
                else
                {
                    TabUpcaseChar[(int)CarPos] = (char.ToUpper(CarPos));
                }
                CarPos++;
            } while (CarPos != 256);
            // The second pass must follow the first because it copies from TabUpcaseChar.
            CarPos = ((char)0);
            do
            {
                // The (byte) cast keeps only the low 8 bits of each uppercase char.
                // TabUpcaseAnsiChar can therefore differ from TabUpcaseChar for any entry whose
                // uppercase form is above 255.
                TabUpcaseAnsiChar[(int)CarPos] = ((AnsiChar)((byte)TabUpcaseChar[(int)CarPos]));
                CarPos++;
            } while (CarPos != 256);
        }
        /// <summary>
        /// retourne une ligne en majuscule
        /// </summary>

        internal static string B_UPCASESTR(string lig)
        {
            //procedure Strupcase
            int StrPos;
            // A null or empty lig is returned as it is.
            int stop = (lig == null) ? 0 : lig.Length;
            if (stop > 0)
            {
                for (StrPos = 1; StrPos <= stop; StrPos++)
                {
                    int I = StrPos - 1;
                    // A character code of 256 or more indexes past the 256-entry table and throws.
                    // The catch path then passes Char.ToUpper of that character instead.
                    try
                    {
                        Borland.Delphi.Units.System.hg(ref lig, I, TabUpcaseChar[(int)lig[I]]);
                    }
                    catch (Exception e)
                    {
                        // fx holds the caught exception only while the fallback runs and is reset
                        // to null afterwards. Each catch block in this file follows the same
                        // set-then-clear pattern.
                        Borland.Delphi.Units.System.fx = e;
                        Borland.Delphi.Units.System.hg(ref lig, I, (Char.ToUpper(lig[I])));
                        Borland.Delphi.Units.System.fx = null;
                    }
                }
            }
            return (lig);
        }

        /// <summary>
        /// majuscule d'un Ansi Char 
        /// </summary>
        /// <param name="car"></param>

        internal static AnsiChar B_UPCASEANSICHAR(AnsiChar car)
        {
            // Every byte value 0..255 is a valid index into the 256-entry table. Entries are '\0'
            // until B_INITTABUPCHAR has run.
            AnsiChar result = TabUpcaseAnsiChar[(int)(byte)car];
            return (result);
        }

        /// <summary>
        /// majuscule d'une Ansi String
        /// </summary>
        /// <param name="chaine"></param>

        internal static AnsiString B_UPCASEANSISTR(AnsiString chaine)
        {
            // result gets a new byte array of chaine's length, and each byte is mapped through
            // B_UPCASEANSICHAR into the same index.
            AnsiString result = new AnsiString(new byte[chaine.Data.Length]);
            for (int i = 0; i < chaine.Data.Length; i++)
                result.Data[i] = (byte)B_UPCASEANSICHAR((AnsiChar)chaine.Data[i]);
            return (result);
        }

        /// <summary>
        /// Retourne les octets libres de la ram en pda  (en desktop on utilise la valeur par défaut de l'environnement)  
        /// </summary>
        /// <returns></returns>
        public static UInt64 B_OCTLIBRERAM()
        {
            // Result is only the constant true, compared with B_tpPDA. When B_tpPDA is false, the
            // method skips the native call and returns a fixed constant.
            bool Result = true;
            if (B_tpPDA == Result)
            {
                int storagePages = default(int);

                int ramPages = default(int);

                int pageSize = default(int);

                try
                {
                    // GetSystemMemoryDivision fills the three counters. A false return, or a page
                    // size of zero or less, forces ramPages to 0, so the product below is 0.
                    if ((GetSystemMemoryDivision(ref storagePages, ref ramPages, ref pageSize) == true))
                    {
                        if (pageSize <= 0)
                        {
                            ramPages = 0;
                        }
                    }
                    else
                    {
                        ramPages = 0;
                    }
                }
                catch (Exception e)
                {
                    // If Coredll.dll cannot be loaded or the call throws for another reason, this
                    // catch also turns the outcome into 0 bytes.
                    Borland.Delphi.Units.System.fx = e;
                    ramPages = 0;
                    Borland.Delphi.Units.System.fx = null;
                }

                // ramPages * pageSize is multiplied as int before Convert.ToInt64, so the widening
                // happens after the product. For example, 2000 pages of 4096 bytes give 8192000.
                return ((UInt64)(Convert.ToInt64((ramPages * pageSize))));

            }
            else
                return (99614720);
        }

        /// <summary>
        /// P/Invoke into Coredll.dll. The entry point is resolved on the first call, which
        /// B_OCTLIBRERAM makes only when B_tpPDA is true.
        /// </summary>
        [DllImport("Coredll.dll", EntryPoint = "GetSystemMemoryDivision", CharSet = CharSet.Auto)]
        internal static extern bool GetSystemMemoryDivision(ref int StoragePages, ref int RamPages, ref int PageSize);

        [DllImport("Coredll.dll", EntryPoint = "SystemIdleTimerReset", CharSet = CharSet.Auto)]
        internal static extern void SystemIdleTimerReset();

        //externe
        /// <summary>
        /// Bourrage d'une chaine avec car jusqu'à LgMax (troncature si elle dépasse LgMax)
        /// </summary>
        /// <param name="lig"></param>
        /// <param name="Devant"></param>
        /// <param name="car"></param>
        /// <param name="LgMax"></param>
        /// <param name="depassement"></param>
        /// <returns></returns> 

        public static string B_BOURRAGE(string lig, bool Devant, char car,
            int LgMax, ref bool depassement)
        {
            // depassement is reset first, so it is true only after a truncation in this call. An
            // LgMax of zero or less returns lig unchanged.
            depassement = false;
            if (LgMax > 0)
            {
                // A null lig counts as length 0 here and in the loop, so it is padded like an
                // empty string.
                if ((lig == null ? 0 : lig.Length) > LgMax)
                {
                    // hd is called with start 1 and count LgMax, and depassement reports that lig
                    // was longer than LgMax.
                    lig = Borland.Delphi.Units.System.hd(lig, 1, LgMax);
                    depassement = true;
                }
                else
                {
                    // Each pass adds hj(car) at the front when Devant is true and at the back
                    // otherwise. A lig of length 2 with LgMax 5 takes three passes, and a lig
                    // already of length LgMax takes none.
                    while ((lig == null ? 0 : lig.Length) < LgMax)
                    {
                        if (Devant)
                        {
                            lig = Borland.Delphi.Units.System.hj(car) + lig;
                        }
                        else
                        {
                            lig = lig + Borland.Delphi.Units.System.hj(car);
                        }
                    }
                }
            }
            return (lig);
        }
        /// <summary>
        /// renvoyer un champ d'une chaine délimitée par des caractères séparateurs
        /// </summary>
        /// <param name="chainex"> contient la chaine analysée</param> 
        /// <param name="carsep"> caractère de séparation</param> 
        /// <param name="position"> numéro du champ buté à 1</param>
        /// <returns></returns>

        internal static string B_RENVCHAMP(string chainex, char carsep, int position)
        {
            int PosDeb,
            //Debut champ correspondant au separ0
            //Fin du mot de position La ligne
            Fin;
            int Lg; //Longueur du champ a assigner au retour

            int II; //temporaire

            string Result = default(string);
            // A negative position returns "\0", position 0 returns the whole chainex, and a
            // chainex for which ha(chainex, "") is 0 also returns "\0". "\0" marks a missing
            // field, distinct from "" for an empty one.
            if (position < 0)
            {
                Result = ("\0");
            }
            else if (position == 0)
            {
                Result = chainex;
            }
            else if (Borland.Delphi.Units.System.ha(chainex, "") == 0)
            {
                Result = ("\0");
            }
            else
            //123456
            //123(123;123;;123)
            {
                bool recu = false;
                // Fin counts the separators seen, PosDeb is the 0-based start of the current
                // field, and Lg is its length so far.
                Fin = 0;
                char[] chainexChar = chainex.ToCharArray();
                int D2 = (chainexChar == null ? 0 : chainexChar.Length);
                Lg = 0;
                PosDeb = 0; /* buté a 1 */
                for (II = 0; II < D2; II++)
                {
                    // Reaching the position-th separator closes the wanted field. On "a;bc;;d"
                    // with ';', position 2 stops at the separator at index 4 with PosDeb 2 and Lg
                    // 2, so hd is called with start 3 and count 2.
                    if (chainexChar[II] == carsep)
                    {
                        Fin++;
                        if (Fin == position)
                        {
                            recu = true;
                            break;
                        }
                        // Otherwise the next field starts just after this separator, with its
                        // length reset.
                        PosDeb = II + 1;
                        Lg = 0;
                    }
                    else
                    {
                        Lg++;
                    }
                }
                // The last field has no closing separator, so it is chosen when exactly position-1
                // separators were found. In "a;bc;;d", position 4 gives PosDeb 6 and Lg 1, while
                // position 5 gives "\0".
                if ((!recu) && (position == Fin + 1))
                {
                    recu = true;
                }
                if (recu)

                {
                    // A field between two adjacent separators has Lg 0 and returns "", as position
                    // 3 does on "a;bc;;d".
                    if (Lg == 0)
                    {
                        Result = ("");
                    }
                    else
                    {
                        // PosDeb is 0-based, so PosDeb + 1 is passed as the 1-based start.
                        Result = Borland.Delphi.Units.System.hd(chainex, PosDeb + 1, Lg);
                    }
                }
                else
                {
                    Result = ("\0");
                }
            }
            return (Result);
        }

        /// <summary>
        /// Effacer un fichier (dans tous les cas : on retire aussi l'attribut lecture seule)
        /// </summary>
        /// <param name="pathnomfic">chemin + Nom fichier</param>
        /// <param name="DansTousLesCas"></param>
        /// <returns></returns>
        public static bool B_EFFACEFIC(string pathnomfic, bool DansTousLesCas)
        {
            bool Result = true;
            int Err;
            FileInfo fic;

            //test fichier connu
            fic = new FileInfo(pathnomfic);
            // Reading fic.Length serves as the existence probe. FileInfo.Length throws for a
            // missing file or a directory, which sets Err to -1.
            try
            {
                int stop = (int)fic.Length;
                Err = stop;
            }
            catch (Exception e1)
            {
                Borland.Delphi.Units.System.fx = e1;
                Err = -1;
                Borland.Delphi.Units.System.fx = null;
            }
            // A missing file counts as success, since there is nothing to delete.
            if (Err >= 0)
            {
                //s'il fichier existe
                try
                {
                    // Result is the constant true. When DansTousLesCas is true, all attributes are
                    // reset to Normal first, which clears read-only before Delete.
                    if (DansTousLesCas == Result)
                        fic.Attributes = FileAttributes.Normal;
                    fic.Delete();

                }
                catch (Exception e)
                {
                    Borland.Delphi.Units.System.fx = e;
                    // Err -2 is the only way to get false: the file existed, but the attribute
                    // change or Delete threw.
                    Err = -2;
                    Borland.Delphi.Units.System.fx = null;
                }
                if (Err == -2)
                {
                    return (false);
                }
                else
                {
                    return (true);
                }
            }
            else
            {
                return (true);
            }
        }
        /// <summary>
        /// suppression code de fin de fichier (^Z)
        /// </summary>
        /// <param name="pathnomfic">chemin + Nom fichier</param>
        /// <param name="nboctfic"> nbre octets du fichier </param> parametre sortant
        /// <returns></returns>
        public static byte B_RETIREEOF(string pathnomfic, ref int nboctfic)
        {
            // Return codes: 0 means a trailing ^Z was removed, and 1 means the file opened but
            // nothing was removed (an empty file, or a last byte other than 26). 2 means the open
            // or the length read failed, and 3 means the seek, read or truncate failed. Only the
            // last byte is checked, so a file ending in two ^Z bytes loses one per call.
            byte Result = 1;
            FileStream fstream = default(FileStream);
            int Car;
            // nboctfic is -1 until the length is read, and it is reset to -1 at the end for code
            // 2.
            nboctfic = -1;
            try
            {
                // ReadWrite access is requested even when nothing is removed, so a read-only or
                // locked file gives code 2.
                fstream = new FileStream(pathnomfic, (System.IO.FileMode.Open), FileAccess.ReadWrite);
                nboctfic = (int)fstream.Length;
                if (nboctfic > 0)
                {
                    try
                    {
                        fstream.Seek((long)(nboctfic - 1), (System.IO.SeekOrigin.Begin));
                        Car = fstream.ReadByte();
                        // Byte 26 is the DOS end-of-file mark. For a 10-byte file ending in it,
                        // SetLength(9) truncates the file and nboctfic becomes 9.
                        if (Car == 26)
                        {/*00011010 26 ^Z dos Eof*/
                            try
                            {
                                fstream.SetLength((long)(nboctfic - 1));
                                nboctfic = nboctfic - 1;
                                Result = 0;
                            }
                            catch (Exception e3)
                            {
                                Borland.Delphi.Units.System.fx = e3; Result = 3; Borland.Delphi.Units.System.fx = null;
                            }
                        }
                    }
                    catch (Exception e2)
                    {
                        Borland.Delphi.Units.System.fx = e2; Result = 3; Borland.Delphi.Units.System.fx = null;
                    }
                }
                // Close failures are ignored and do not change the result.
                try
                {
                    fstream.Close();
                }
                catch (Exception e1)
                {
                    Borland.Delphi.Units.System.fx = e1;
                    Borland.Delphi.Units.System.fx = null; /* evite erreur fxconfirm */
                }
            }
            catch (Exception e)
            {
                Borland.Delphi.Units.System.fx = e;
                Result = 2;
                Borland.Delphi.Units.System.fx = null;
            }
            if (Result == 2)
            {
                nboctfic = -1;
            }
            return (Result);
        }
        /// <summary>
        /// chercher le premier caractère egal à byterech à partir de posrech vers la droite
        /// </summary>
        /// <param name="Xbuffer">chaine de recherche</param> en byte
        /// <param name="ByteRech"> byte recherché </param> en byte
        /// <param name="PosRech"> position de depart</param> buté à1
        /// <param name="PosrechExclue"> true -> la position de depart n'est pas comptée donc posrech+1</param>
        /// <returns>0 si non trouvé ou erreur</returns>

        internal static int B_POSDROITE(byte[] Xbuffer, byte ByteRech, int PosRech,
            bool PosrechExclue)
        {
            // PosRechTrouve is only the constant true, compared with PosrechExclue. The search is
            // 1-based and returns the position of the first ByteRech at or after the start. It
            // returns 0 when the buffer is null or empty, PosRech is below 1, the start lies past
            // the end, or nothing matches.
            bool PosRechTrouve = true;
            int D1, II;
            int Result = 0;


            if ((Xbuffer != null) && (PosRech >= 1))
            {

                // pour que l'on ne puisse pas quitter l'intervalle de recherche
                D1 = (Xbuffer == null ? 0 : Xbuffer.Length);
                if (D1 > 0)
                {
                    // With PosrechExclue set, the start moves to PosRech + 1, and a PosRech at or
                    // past the last byte leaves nothing to search. For buffer {10, 13, 10} and
                    // ByteRech 10 from PosRech 1, the exclusive search returns 3 and the inclusive
                    // one returns 1.
                    if (PosrechExclue == PosRechTrouve)
                    {
                        if (PosRech >= D1)
                        {
                            PosRech = 0; /* buté a 1 */
                        }
                        else
                        {
                            PosRech++;
                        }
                    }
                    else if (PosRech > D1)
                    {
                        PosRech = 0; /* buté a 1 */
                    }
                    if (PosRech > 0)
                    { /* buté a 1 */
                        // II is 0-based, so the scan starts at index PosRech - 1 and runs to the
                        // end of the whole array.
                        for (II = PosRech - 1; II < D1; II++)
                        {
                            if (Xbuffer[II] == ByteRech)
                            {
                                Result = II + 1;//buté a 1
                                break;
                            }
                        }
                    }
                }
            }
            return (Result);

        }

        /// <summary>
        /// chercher le premier caractère egal à byterech à partir de posrech vers la gauche
        /// </summary>
        /// <param name="Xbuffer"></param>
        /// <param name="ByteRech"></param>
        /// <param name="PosRech"></param>
        /// <param name="PosRechExclue"></param>
        /// <returns></returns>

        internal static int B_POSGAUCHE(byte[] Xbuffer, byte ByteRech, int PosRech,
            bool PosRechExclue)
        {
            // Mirrors B_POSDROITE, scanning toward the start. It returns the 1-based position of
            // the nearest ByteRech at or before the start, or 0.
            bool PosRechTrouve = true;
            int I;
            int Result = 0; /* buté a 1 */
            if ((Xbuffer != null) && (PosRech >= 1))
            {
                int D1 = (Xbuffer == null ? 0 : Xbuffer.Length);
                if (D1 > 0)
                {
                    // With PosRechExclue set, the start moves to PosRech - 1, so PosRech 1 leaves
                    // nothing to search. A PosRech past the end returns 0 in both modes rather
                    // than starting from the last byte. For a 5-byte buffer, exclusive PosRech 5
                    // scans indices 3 down to 0.
                    if (PosRechExclue == PosRechTrouve)
                    {
                        if (PosRech > D1)
                        {
                            PosRech = 0;
                            /* buté a 1 */
                        }
                        else
                        {
                            PosRech--;
                        }
                    }
                    else if (PosRech > D1)
                    {
                        PosRech = 0;
                        /* buté a 1 */
                    }
                    if (PosRech > 0)
                    {
                        /* buté a 1 */
                        I = PosRech - 1;//buté a 1
                        if (I >= 0)
                        {
                            do
                            {
                                if (Xbuffer[I] == ByteRech)
                                {
                                    Result = I + 1;
                                    /* buté a 1 */
                                    break;
                                }
                                // The loop ends after index 0 has been checked.
                                if (--I == -1)
                                    break;
                            }
                            while (true);
                        }
                    }
                }
            }
            /* buté a 1 */
            return (Result);
        }

        /// <summary>
        /// Retire le ^Z de fin de fichier et retourne le nombre d'octets du fichier
        /// (un fichier vide est effacé)
        /// -1 -> Fichier inexistant ou inaccessible
        /// -2 -> pb de lecture ou de suppression du ^Z
        /// </summary>
        /// <param name="pathnomfic">chemin + Nom fichier</param>
        /// <returns></returns> 
        public static int BV_VERIFIC(string pathnomfic)
        {
            int Result;
            int W_stream = default(int);
            // B_RETIREEOF codes 2 and 3 become -1 and -2. Codes 0 and 1 keep the byte count it
            // reported.
            switch (B_RETIREEOF(pathnomfic, ref W_stream))
            {
                case 2:
                    W_stream = -1;
                    break;
                case 3:
                    //il y a une erreur lecture seulement
                    W_stream = -2;
                    break;
                default:
                    // A zero count, from an empty file or one that held only a ^Z, deletes the
                    // file and still returns 0. The result of B_EFFACEFIC is not checked.
                    if (W_stream == 0)
                    {
                        B_EFFACEFIC(pathnomfic, false);
                    }
                    break;
            }
            Result = W_stream;
            return (Result);
        }


        /// <summary>
        /// Lire la ligne NoLigne (butée à 1) du fichier
        /// 0 -> ligne lue, 1 -> ligne absente, 2 -> erreur d'accès
        /// </summary>
        /// <param name="Pathnomfic"></param>
        /// <param name="NoLigne"></param> 
        /// <param name="LigFic"></param> parametre sortant
        /// <returns></returns>
        public static byte BV_LITLIG(string Pathnomfic, int NoLigne, ref string LigFic)
        {
            // Result starts at 1 (line absent), and the loop runs only while it stays 1 and Peek
            // shows more data. It therefore ends at the wanted line, at end of file, or on a read
            // error. A NoLigne of 0 or less never matches and gives 1 with LigFic empty.
            byte Result = 1;
            StreamReader file;
            int I = 0;
            LigFic = "";
            try
            {
                file = new StreamReader(Pathnomfic, Encoding.Default);
                while ((Result == 1) && (file.Peek() >= 0))
                {
                    try
                    {
                        // Lines are counted as StreamReader.ReadLine splits them, so CR, LF and
                        // CRLF all end a line. For "a\r\nb", NoLigne 2 gives "b" and NoLigne 3
                        // gives 1.
                        string Ligne = file.ReadLine();
                        I++;
                        if (I == NoLigne)
                        {
                            LigFic = Ligne;
                            Result = 0;
                        }
                    }
                    catch (Exception e1)
                    {
                        Borland.Delphi.Units.System.fx = e1; Result = 2; Borland.Delphi.Units.System.fx = null;
                    }
                }
                // Close errors are swallowed, so a line already read still returns 0.
                try
                {
                    file.Close();
                }
                catch (Exception e)
                {
                    Borland.Delphi.Units.System.fx = e;
                    Borland.Delphi.Units.System.fx = null; /* evite erreur fxconfirm */
                }
            }
            catch (Exception e)
            {
                Borland.Delphi.Units.System.fx = e;
                Result = 2;
                Borland.Delphi.Units.System.fx = null;
            }
            return (Result);
        }

        /// <summary>
        /// Rendre Mode, posfiLig1(posFicFinLigPrem),FinFic, LigPrem
        /// </summary>
        /// <param name="Fstream"></param>
        /// <param name="nboctstream"></param>
        /// <param name="MaxLglit"></param>
        /// <param name="Mode"></param>
        /// parametre sortant 
        /// <param name="PosFicFinLigPrem"> corespond au poslig1</param> parametre sortant
        /// <param name="FinFic"></param> parametre sortant
        /// <param name="LigPrem"></param> parametre sortant
        /// <returns></returns>
        /// 
        /// 
        internal static byte BV_LIGPREMINFO(FileStream fstream, int nboctstream,
            int MaxLglit, int MaxLgligne, ref byte Mode, ref int PosFicFinLigPrem, ref bool FinFic,
            ref string LigPrem)
        {
            byte[] buf;
            byte[] tampon;
            int L;
            int NbOctets;
            int NbLus;
            int PosFin;
            byte result = default(byte);

            // MaxLglit is raised to at least 64 and MaxLgligne to at least twice MaxLglit, so 10
            // and 50 become 64 and 128.
            if (MaxLglit < 64)
            {
                MaxLglit = 64;
            }
            if (MaxLgligne < (2 * MaxLglit))
            {
                MaxLgligne = (2 * MaxLglit);
            }

            // Mode, PosFicFinLigPrem and FinFic are reset up front. LigPrem is assigned only when
            // a line end is found, so on any nonzero result it keeps the caller's value.
            Mode = (Convert.ToByte(0));
            PosFicFinLigPrem = 0;
            FinFic = false;

            // Return codes: 0 means a line end was found, and 2 means a read error or short read.
            // 3 means no line end within MaxLgligne bytes or within the file, and 6 means a null
            // stream or an nboctstream of zero or less. Mode is 1 for CR alone, 2 for CR followed
            // by LF, and 3 for LF alone.
            if (fstream == null)
            {
                result = (Convert.ToByte(6));
            }
            else
            {
                try
                {
                    if (nboctstream <= 0)
                    {
                        result = (Convert.ToByte(6));
                    }
                    else
                    {
                        // The stream is always rewound, so the first line is read from the start
                        // whatever the current position.
                        fstream.Position = 0;
                        result = (Convert.ToByte(0));
                    }
                }
                catch (Exception e1)
                {
                    Borland.Delphi.Units.System.fx = e1; result = (2); Borland.Delphi.Units.System.fx = null;
                }

                if (result == 0)
                {
                    bool stop = false;
                    // tampon holds MaxLgligne + MaxLglit bytes, exactly enough for the last chunk
                    // appended before the length limit trips. With 64 and 128, chunks end at 64,
                    // 128 and 192, and after the third chunk 192 > 128 gives code 3.
                    buf = new byte[MaxLglit];
                    tampon = new byte[MaxLgligne + MaxLglit];
                    // L is the 1-based offset in tampon where the next chunk lands and where each
                    // new search begins.
                    L = 1;
                    NbOctets = 0;
                    do
                    {
                        // R is the number of bytes still unread, capped at one chunk.
                        int R = nboctstream - NbOctets;
                        if (R > MaxLglit)
                        {
                            R = MaxLglit;
                        }
                        try
                        {
                            NbLus = fstream.Read(buf, 0, R);
                            // A short read is treated as an error, since nboctstream is taken as
                            // the exact length.
                            if (NbLus != R)
                            {
                                result = (Convert.ToByte(2));
                            }
                        }
                        catch (Exception e1)
                        {
                            Borland.Delphi.Units.System.fx = e1; NbLus = 0; result = (2); Borland.Delphi.Units.System.fx = null;
                        }
                        if (result == 0)
                        {
                            System.Buffer.BlockCopy(buf, 0, tampon, L - 1, NbLus);
                            NbOctets += NbLus;
                            // The search runs from the new chunk to the end of tampon, and bytes
                            // past NbOctets are still zero from allocation. A CR anywhere in the
                            // chunk is looked for before any LF, so in "a\nb\r" read as one chunk,
                            // the CR at 4 is the one found.
                            PosFin = B_POSDROITE(tampon, 13, L, false);
                            if (PosFin > 0)
                            {
                                // PosFin < NbOctets means the byte after the CR is already in
                                // tampon. tampon[PosFin] is that byte because PosFin is 1-based.
                                if (PosFin < NbOctets)
                                {
                                    if (tampon[PosFin] == 10)
                                    {
                                        // For "ab\r\ncd", the CR at 3 and LF at 4 give Mode 2,
                                        // PosFicFinLigPrem 4 and a line of 4 - 2 = 2 bytes.
                                        // PosFicFinLigPrem points at the LF.
                                        Mode = 2;
                                        PosFicFinLigPrem = PosFin + 1;
                                        if (PosFicFinLigPrem == nboctstream)
                                        {
                                            FinFic = true;
                                        }
                                        // PosFicFinLigPrem 2 means the file starts with CR LF, so
                                        // the first line is empty.
                                        if (PosFicFinLigPrem == 2)
                                        {
                                            LigPrem = "";
                                        }
                                        else
                                        {
                                            // gk is called with start 0 and count PosFicFinLigPrem
                                            // - 2, the bytes before the CR, and ho turns its
                                            // result into LigPrem.
                                            LigPrem = (Borland.Delphi.Units.System.ho((byte[])(object)Borland.Delphi.Units.System.gk(tampon, typeof(byte).TypeHandle, 0, PosFicFinLigPrem - 2)));
                                        }
                                    }
                                    else
                                    {
                                        // A CR not followed by LF is Mode 1, and PosFicFinLigPrem
                                        // points at the CR itself, so the line has
                                        // PosFicFinLigPrem - 1 bytes.
                                        Mode = 1;
                                        PosFicFinLigPrem = PosFin;
                                        if (PosFicFinLigPrem == nboctstream)
                                        {
                                            FinFic = true;
                                        }
                                        if (PosFicFinLigPrem == 1)
                                        {
                                            LigPrem = "";
                                        }
                                        else
                                        {
                                            LigPrem = (Borland.Delphi.Units.System.ho((byte[])(object)Borland.Delphi.Units.System.gk(tampon, typeof(byte).TypeHandle, 0, PosFicFinLigPrem - 1)));
                                        }
                                    }
                                }
                                else
                                {
                                    // The CR was the last byte read so far. One more byte is
                                    // fetched, when the file has it, to tell CR from CR LF.
                                    if (PosFin < nboctstream)
                                    {
                                        try
                                        {
                                            R = 1;
                                            NbLus = fstream.Read(buf, 0, R);
                                            if (NbLus != R)
                                            {
                                                result = (Convert.ToByte(2));
                                            }
                                            else
                                            {
                                                // The extra byte goes right after the bytes already
                                                // held, at L = NbOctets + 1.
                                                L = NbOctets + 1;
                                                System.Buffer.BlockCopy(buf, 0, tampon, L - 1, NbLus);
                                                NbOctets += NbLus;
                                                if (tampon[PosFin] == 10)
                                                {
                                                    Mode = 2;
                                                    PosFicFinLigPrem = PosFin + 1;
                                                    if (PosFicFinLigPrem == nboctstream)
                                                    {
                                                        FinFic = true;
                                                    }
                                                    if (PosFicFinLigPrem == 2)
                                                    {
                                                        LigPrem = ("");
                                                    }
                                                    else
                                                    {
                                                        LigPrem = (Borland.Delphi.Units.System.ho((byte[])(object)Borland.Delphi.Units.System.gk(tampon, typeof(byte).TypeHandle, 0, PosFicFinLigPrem - 2)));
                                                    }
                                                }
                                                else
                                                {
                                                    Mode = 1;
                                                    PosFicFinLigPrem = PosFin;
                                                    if (PosFicFinLigPrem == nboctstream)
                                                    {
                                                        FinFic = true;
                                                    }
                                                    if (PosFicFinLigPrem == 1)
                                                    {
                                                        LigPrem = ("");
                                                    }
                                                    else
                                                    {
                                                        LigPrem = (Borland.Delphi.Units.System.ho((byte[])(object)Borland.Delphi.Units.System.gk(tampon, typeof(byte).TypeHandle, 0, PosFicFinLigPrem - 1)));
                                                    }
                                                }
                                            }
                                        }
                                        catch (Exception e1)
                                        {
                                            Borland.Delphi.Units.System.fx = e1; result = (2); Borland.Delphi.Units.System.fx = null;
                                        }
                                    }
                                    else
                                    {
                                        // A CR that is the last byte of the file can only be Mode
                                        // 1, and it ends the file.
                                        Mode = 1;
                                        PosFicFinLigPrem = PosFin;
                                        FinFic = true;
                                        if (PosFicFinLigPrem == 1)
                                        {
                                            LigPrem = ("");
                                        }
                                        else
                                        {
                                            LigPrem = (Borland.Delphi.Units.System.ho((byte[])(object)Borland.Delphi.Units.System.gk(tampon, typeof(byte).TypeHandle, 0, PosFicFinLigPrem - 1)));
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // With no CR in the chunk, an LF found from the same start means
                                // Mode 3, and PosFicFinLigPrem points at the LF.
                                PosFin = B_POSDROITE(tampon, 10, L, false);
                                if (PosFin > 0)
                                {
                                    Mode = 3;
                                    PosFicFinLigPrem = PosFin;
                                    if (PosFicFinLigPrem == nboctstream)
                                    {
                                        FinFic = true;
                                    }
                                    if (PosFicFinLigPrem == 1)
                                    {
                                        LigPrem = ("");
                                    }
                                    else
                                    {
                                        LigPrem = (Borland.Delphi.Units.System.ho((byte[])(object)Borland.Delphi.Units.System.gk(tampon, typeof(byte).TypeHandle, 0, PosFicFinLigPrem - 1)));
                                    }
                                }
                            }
                        }
                        // The loop stops on any error or once a line end is set. Otherwise the
                        // length checks decide whether to read another chunk.
                        if (result != 0)
                        {
                            stop = true;
                        }
                        else if (PosFicFinLigPrem > 0)
                        {
                            stop = true;
                        }
                        else
                        {
                            // More than MaxLgligne bytes without a line end gives 3.
                            if (NbOctets > MaxLgligne)
                            {
                                result = (Convert.ToByte(3));
                            }
                            else
                            {
                                L = NbOctets + 1;
                                // L past nboctstream means the whole file was read with no line
                                // end, which also gives 3.
                                if (L > nboctstream)
                                {/*+1*/
                                    result = (Convert.ToByte(3));
                                }
                            }
                            if (result != 0)
                            {
                                stop = true;
                            }
                        }
                    }
                    while (!(stop));
                }
            }
            return (result);
        }
        /// <summary>
        /// Rendre  posfiDroite, Lig...
        /// </summary>
        /// <param name="fstream"></param>
        /// <param name="nboctstream"></param>
        /// <param name="MaxLgLit"></param>
        /// <param name="MaxLgLigne"></param>
        /// <param name="buffer"></param>
        /// <param name="Mode"></param>
        /// <param name="posficLit"></param>
        /// <param name="posbuflit"></param>
        /// <param name="PosFicFinDroite"></param> parametre sortant
        /// <param name="LigDroite"></param> parametre sortant
        /// <returns></returns> 
        /// 
        internal static byte B_LIGDROITEINFO(System.IO.FileStream fstream, int nboctstream, int MaxLgLit,
                    int MaxLgLigne, byte[] buffer, byte Mode, int posficLit, int posbuflit, ref int PosFicFinDroite, ref string LigDroite)
        {
            byte[] tampon;

            int W_stream;
            int PosEol;
            int NbLus;
            byte x;
            bool stop;
            byte result;
            // Same limits as BV_LIGPREMINFO: MaxLgLit is at least 64, and MaxLgLigne at least
            // twice that.
            if (MaxLgLit < 64)
            {
                MaxLgLit = 64;
            }
            if (MaxLgLigne < (2 * MaxLgLit))
            {
                MaxLgLigne = (2 * MaxLgLit);
            }

            // Outputs are cleared first, so they stay empty unless a line end is found. buffer
            // holds file bytes starting at 1-based file position posficLit, and the search begins
            // at 1-based buffer position posbuflit.
            PosFicFinDroite = 0;
            LigDroite = "";

            // Code 6 covers each bad argument: a null stream or buffer, a Mode outside 1 to 3,
            // positions below 1, an nboctstream of zero or less, posficLit past it, an empty
            // buffer, or posbuflit past the buffer.
            if (((fstream == null) || (buffer == null)))
            {
                result = (Convert.ToByte(6));/* Erreur parametre passés err.sys */
            }
            else if ((Mode == 0) || (Mode > 3) || (posficLit < 1) || (posbuflit < 1))
            {
                result = (Convert.ToByte(6));/* Erreur parametre passés err.sys */
            }
            else
            {
                W_stream = 0;//nboct
                if (nboctstream <= 0)
                {
                    result = (Convert.ToByte(6));/* Erreur parametre passés err.sys */
                }
                else if (posficLit > nboctstream)
                {
                    result = (Convert.ToByte(6));/* Erreur parametre passés err.sys */
                }
                else
                {
                    W_stream = (buffer == null ? 0 : buffer.Length);//nboct
                    if (W_stream == 0)
                    {
                        result = (Convert.ToByte(6));/* Erreur parametre passés err.sys */
                    }
                    else if (posbuflit > W_stream)
                    {
                        result = (Convert.ToByte(6));/* Erreur parametre passés err.sys */
                    }
                    else
                    {
                        result = (Convert.ToByte(0));
                    }
                }
                if (result == 0)
                {
                    long L;
                    // PosFin keeps the original posbuflit as the start of the line, while
                    // posbuflit itself moves forward when the buffer grows.
                    int PosFin = posbuflit; /* recherche sur le buffer en cours a partir de posbuflit*/
                    int US, D;
                    // Mode 1 looks for CR. Modes 2 and 3 look for LF, and Mode 2 then checks the
                    // byte before it for a CR.
                    if (Mode == 1)
                    {
                        x = 13;
                    }
                    else
                    {
                        x = 10;
                    }
                    stop = false;
                    do
                    {
                        // Each pass searches from posbuflit, which after growth points at the
                        // first new byte, so old bytes are not rescanned.
                        PosEol = B_POSDROITE(buffer, x, posbuflit, false); /* dans le buffer en cours */

                        if (PosEol > 0)
                        {
                            /* EOL trouve dans le buffer en cours */
                            stop = true;
                            switch (Mode)
                            {
                                case 1:
                                    // PosFicFinDroite is the 1-based file position of the line
                                    // end, so posficLit 101 and PosEol 5 give 105. The line has
                                    // PosEol - PosFin bytes, so from PosFin 1 a CR at 4 leaves 3
                                    // bytes.
                                    PosFicFinDroite = posficLit + PosEol - 1;
                                    US = PosEol - PosFin; //US hors chariot
                                    if (US > 0)
                                    {
                                        LigDroite =
                                        (Borland.Delphi.Units.System.ho((byte[])(object)Borland.Delphi.Units.System.gk(buffer, typeof(byte).TypeHandle, PosFin - 1, US)));/* PosFin -1 buté a 0 */
                                    }
                                    else
                                    {
                                        LigDroite = "";
                                    }
                                    break;
                                case 2:
                                    // In Mode 2, an LF whose previous byte is not CR gives code 5.
                                    // An LF at buffer position 1 skips this check.
                                    if ((PosEol > 1) && (buffer[PosEol - 2] != 13))
                                    {
                                        result = (Convert.ToByte(5));/* Erreur sur EOL sys */
                                    }
                                    if (result != 0)
                                    {
                                        break;
                                    }
                                    PosFicFinDroite = posficLit + PosEol - 1;
                                    // The extra 1 drops the CR before the LF, so PosFin 1 and an
                                    // LF at 5 give 3 bytes.
                                    US = PosEol - PosFin - 1; //US hors chariot et saut de ligne
                                    if (US > 0)
                                    {
                                        LigDroite = (Borland.Delphi.Units.System.ho((byte[])(object)Borland.Delphi.Units.System.gk(buffer, typeof(byte).TypeHandle, PosFin - 1, US)));
                                    }
                                    else
                                    {
                                        LigDroite = "";
                                    }
                                    break;
                                case 3:
                                    PosFicFinDroite = posficLit + PosEol - 1;
                                    // Mode 3 counts like Mode 1, with LF in place of CR.
                                    US = PosEol - PosFin; //US hors saut de ligne
                                    if (US > 0)
                                    {
                                        LigDroite = (Borland.Delphi.Units.System.ho((byte[])(object)Borland.Delphi.Units.System.gk(buffer, typeof(byte).TypeHandle, PosFin - 1, US)));
                                    }
                                    else
                                    {
                                        LigDroite = "";
                                    }
                                    break;
                            }
                        }
                        else if ((posficLit + W_stream - 1) >= nboctstream)
                        {/* car  fichier  borne a 1 dans le test */
                            // The buffer already reaches the last file byte, so no line end exists
                            // and the result is 5.
                            result = (Convert.ToByte(5));/* Pas EOL trouve sys */
                        }
                        else
                        {
                            // L is the 1-based file position just after the buffer, where the next
                            // read starts.
                            L = posficLit + W_stream; //fin du bloc du buffer
                            posbuflit = W_stream + 1; /* a partir de la position du buffer */
                            // D is what the file holds after the buffer, capped at MaxLgLit.
                            D = nboctstream - (int)(L - 1);
                            // With nboctstream 1000, posficLit 1 and a 200-byte buffer, L is 201
                            // and D is 800, then capped to MaxLgLit.
                            if (D > MaxLgLit)
                            {
                                D = MaxLgLit;
                            }
                            W_stream = W_stream + D;
                            // Growth stops with 5 once the buffer would exceed PosFin + MaxLgLigne
                            // bytes, which bounds the line length.
                            if (W_stream > (PosFin + MaxLgLigne))
                            {
                                result = (Convert.ToByte(5));/* Data trop grand sys */
                            }
                            else
                            {
                                try
                                {
                                    // Position is 0-based, hence L - 1.
                                    fstream.Position = ((L - 1));
                                    tampon = new byte[D];
                                    NbLus = fstream.Read(tampon, 0, D);
                                    if (NbLus != D)
                                    {
                                        result = (Convert.ToByte(2));/* Erreur acces fichier fs */
                                    }
                                    else
                                    {
                                        // Array.Resize allocates the larger array and rebinds only
                                        // this method's buffer parameter. The caller's array keeps
                                        // its original length after the call.
                                        System.Array.Resize(ref buffer, W_stream);
                                        // The new bytes land at posbuflit - 1, right after the old
                                        // content.
                                        System.Buffer.BlockCopy(tampon, 0, buffer, posbuflit - 1, NbLus);
                                    }
                                }
                                catch (Exception e1)
                                {
                                    Borland.Delphi.Units.System.fx = e1; result = (2);
                                    Borland.Delphi.Units.System.fx = null; /* erreur acces fichier */
                                }
                            }
                        }
                        if (result != 0)
                        {
                            stop = true;
                        }
                    }
                    while (!(stop));
                }
            }
            return (result);
        }

    }
    /// <summary>
    /// Fin Définition de :FBase
    /// </summary>
}
