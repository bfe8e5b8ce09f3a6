/*
 * Static helpers for copying files, reading and writing text lines, working out the executable and
 * application directories, passing hardware queries through, and checking or setting the device
 * date, time and time zone. Many methods branch on FMateriel.M_PDA(). On a PDA they call native
 * memory, clock and time-zone functions and create the application directory. Elsewhere they
 * return a constant, use DateTime.Now or only validate their input. REPEXEINFOS must run before
 * REPEXE, NOMEXE and REPAPP can return the static Xrepexe and Xnomexe values, and INITDIRAPP sets
 * the XrepAppPda value that REPAPP returns on a PDA. Failures are caught and turned into byte
 * codes or booleans instead of being rethrown.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using Borland.Delphi;
using System.Reflection;
using System.Windows.Forms;
using Borland.Delphi.Units;
using static Borland.Delphi.Units.System;
using FMateriel.Units;

namespace fgeneral.Units
{
    public sealed partial class fgeneral
    {
        /// <summary>
        /// Copies pathnomficorig to pathnomficdest, appending when ajout is true. It returns 0 on
        /// success, 1 when TAILLEFIC gives a negative size for the source, 2 when the source cannot
        /// be opened or read, and 3 when the destination cannot be created, opened, written or
        /// closed. The flag byte from LITLECTSEULEFIC is carried over to the destination through
        /// ECRITLECTSEULEFIC.
        /// </summary>
        public static Byte COPIEFIC(string pathnomficorig, string pathnomficdest, Boolean ajout)
        {
            Byte RETCOPIEFIC = 0;
            // The sign of this size picks the path: negative returns code 1, zero only creates or
            // keeps an empty destination, and positive does a streamed copy.
            int TAILLEORIG = TAILLEFIC(pathnomficorig);
            FileStream viseuse;
            FileStream visee;
            Byte ENTETELECTSEUL;
            int NBLU;
            int NBCUMULE;
            Byte[] X = new Byte[4096];

            if (TAILLEORIG < 1)
                if (TAILLEORIG == 0)
                    {
                        ENTETELECTSEUL = LITLECTSEULEFIC(pathnomficorig);
                        int TAILLEDEST = TAILLEFIC(pathnomficdest);
                        Boolean REECRIVFICDEST = false;
                        // With ajout true, an empty source only creates the destination when it is
                        // absent (negative size) and leaves an existing one untouched. With ajout
                        // false, a destination of any nonzero size (absent or non-empty) is erased
                        // and recreated empty, and an already empty one is kept.
                        if (ajout == true)
                            if (TAILLEDEST < 0)
                                REECRIVFICDEST = true;
                            else ;
                        else if (TAILLEDEST != 0)
                        {
                            EFFACEFIC(pathnomficdest);
                            REECRIVFICDEST = true;
                        }
                        if (REECRIVFICDEST == true)
                            try
                            {
                                visee = new FileStream(pathnomficdest, FileMode.Create);
                                visee.Close();
                            }
                            catch (System.Exception e)
                            {
                                RETCOPIEFIC = 3;
                            }
                        // The source flag is copied only when the destination was absent or the
                        // call overwrites, so appending an empty file onto an existing destination
                        // keeps that destination's own flag.
                        if ((RETCOPIEFIC == 0) && (TAILLEDEST < 0 || ajout == false))
                            if (ENTETELECTSEUL == 0)
                                ECRITLECTSEULEFIC(pathnomficdest, false);
                            else if (ENTETELECTSEUL == 1)
                                ECRITLECTSEULEFIC(pathnomficdest, true);
                    }
                    else RETCOPIEFIC = 1;
            else
            {
                ENTETELECTSEUL = LITLECTSEULEFIC(pathnomficorig);
                viseuse = null;
                visee = null;
                try
                {
                    viseuse = new FileStream(pathnomficorig, FileMode.Open, FileAccess.Read);
                }
                catch (System.Exception e)
                {
                    RETCOPIEFIC = 2;
                }
                if (RETCOPIEFIC == 0)
                {
                    int TAILLEDEST = TAILLEFIC(pathnomficdest);
                    Byte ENTETELECTSEULDEST;
                    // When the destination is absent its flag is set to 3, so that neither the
                    // clear-before-append step nor the restore-after-append step, which both test
                    // for 1, runs.
                    if (TAILLEDEST >= 0)
                        ENTETELECTSEULDEST = LITLECTSEULEFIC(pathnomficdest);
                    else ENTETELECTSEULDEST = 3;
                    // Appending is only done into an existing, non-empty destination. An absent or
                    // empty destination falls through to the erase-and-create path.
                    if (TAILLEDEST <= 0) ajout = false;
                    try
                    {
                        if (ajout == true)
                        {
                            // A destination whose flag is 1 is set to false before it is opened
                            // for writing. The same flag is set back to true after a successful
                            // append.
                            if (ENTETELECTSEULDEST == 1)
                                ECRITLECTSEULEFIC(pathnomficdest, false);
                            visee = new FileStream(pathnomficdest, FileMode.Open);
                            // The write position starts at the old destination size, so the new
                            // bytes follow the existing content.
                            visee.Seek(TAILLEDEST, SeekOrigin.Begin);
                        }
                        else
                        {
                            EFFACEFIC(pathnomficdest);
                            visee = new FileStream(pathnomficdest, FileMode.Create);
                        }
                    }
                    catch (System.Exception e)
                    {
                        RETCOPIEFIC = 3;
                    }
                    if (RETCOPIEFIC == 0)
                    {
                        // The copy runs in 4096-byte chunks until the running total reaches the
                        // source size measured at the start. For example, a 10000-byte source
                        // gives reads of 4096, 4096 and 1808, totals of 4096, 8192 and 10000, and
                        // the loop ends on the third pass.
                        NBCUMULE = 0;
                        if (RETCOPIEFIC == 0)
                            do
                            {
                                NBLU = 0;
                                try
                                {
                                    NBLU = viseuse.Read(X, 0, 4096);
                                }
                                catch (System.Exception e)
                                {
                                    RETCOPIEFIC = 2;
                                }
                                if (RETCOPIEFIC == 0)
                                    try
                                    {
                                        visee.Write(X, 0, NBLU);
                                        NBCUMULE = NBCUMULE + NBLU;
                                        // 255 is used only as a loop-exit marker for "all bytes
                                        // written", so that 0 can keep meaning "continue". It is
                                        // turned back into 0 after the loop.
                                        if (NBCUMULE >= TAILLEORIG) RETCOPIEFIC = 255;
                                    }
                                    catch (System.Exception e)
                                    {
                                        RETCOPIEFIC = 3;
                                    }
                            } while (RETCOPIEFIC == 0);
                        // remettre le code de retour à 0 si on est sorti par 255
                        if (RETCOPIEFIC == 255) RETCOPIEFIC = 0;
                    }
                    try
                    {
                        viseuse.Close();
                    }
                    catch (System.Exception e)
                    { }
                    try
                    {
                        // If the destination never opened, visee is null and this Close fails
                        // inside the try. Because the code is already 3, the earlier result is
                        // kept.
                        visee.Close();
                    }
                    catch (System.Exception e)
                    {
                        if (RETCOPIEFIC == 0) RETCOPIEFIC = 3;
                    }
                    // si la copie est ok on change l'etat du fichier dest en clectseul si l'orig est en clectseul
                    // si ajout=false alors le ecrit lect seul du dest est mis d'après lecteur seul du orig
                    if (RETCOPIEFIC == 0)
                        if (ajout == false)
                            if (ENTETELECTSEUL == 0)
                                ECRITLECTSEULEFIC(pathnomficdest, false);
                            else if (ENTETELECTSEUL == 1)
                                ECRITLECTSEULEFIC(pathnomficdest, true);
                            else ;
                        else // ajout = true donc les fichiers existaient deja si TAILLEDEST > 0
                            if (ENTETELECTSEULDEST == 1)
                                ECRITLECTSEULEFIC(pathnomficdest, true);
                            else ;

                }
            }
            return RETCOPIEFIC;
        }
        /// <summary>
        /// Returns RAM bytes on a PDA as RamPages times PageSize from GetSystemMemoryDivision. A
        /// failed or throwing call, or a non-positive page size, gives 0. Off a PDA it returns a
        /// fixed constant.
        /// </summary>
        public static UInt64 OCTLIBRERAM()
        {
            Int64 RESULTAT;
            int StoragePages = 0;
            int RamPages = 0;
            int PageSize = 0;
            if (FMateriel.Units.FMateriel.M_PDA() == true)
            {
                try
                {
                    if (GetSystemMemoryDivision(ref StoragePages, ref RamPages, ref PageSize) == true)
                        if (PageSize <= 0) RamPages = 0;
                        else ;
                    else RamPages = 0;
                }
                catch (System.Exception e)
                {
                    RamPages = 0;
                }
                RESULTAT = RamPages * PageSize;
            }
            else RESULTAT = 99614720;
            
            return (UInt64)RESULTAT;
        }

        /// <summary>
        /// Writes ligne to the file in the system default encoding, replacing the content unless
        /// ajoutfin is true and ending with a line break when avecCrLf is true. It returns true on
        /// success and false when any step throws.
        /// </summary>
        public static Boolean ECRITINFOFIC(string pathnomfic, string ligne, Boolean avecCrLf, Boolean ajoutfin)
        {
            StreamWriter viseuse;
            Boolean ERRECRITINFOFIC;
            try
            {
                if (ajoutfin == true)
                    viseuse = new StreamWriter(pathnomfic, true, Encoding.Default);
                else
                    viseuse = new StreamWriter(pathnomfic, false, Encoding.Default);
                if (avecCrLf)
                    viseuse.WriteLine(ligne);
                else
                    viseuse.Write(ligne);
                viseuse.Close();
                ERRECRITINFOFIC = true;
            }
            catch (System.Exception e)
            {
                ERRECRITINFOFIC = false;
            }
            return ERRECRITINFOFIC;
        }

        /// <summary>
        /// Replaces the whole file with the single line ligne.
        /// </summary>
        public static Boolean ECRITLIGFICDEB(string pathnomfic, string ligne)
        {
            Boolean ERRECRITLIGFICDEB;
            ERRECRITLIGFICDEB = ECRITINFOFIC(pathnomfic, ligne, true, false);
            return ERRECRITLIGFICDEB;
        }

        /// <summary>
        /// Appends ligne followed by a line break, creating the file if needed.
        /// </summary>
        public static Boolean ECRITLIGFIC(string pathnomfic, string ligne)
        {
            Boolean ERRECRITLIGFIC;
            ERRECRITLIGFIC = ECRITINFOFIC(pathnomfic, ligne, true, true);
            return ERRECRITLIGFIC;
        }

        /// <summary>
        /// Returns the first line of the file that is not skipped. Matching against commencepar and
        /// ignorecardeb is case-insensitive because both they and each line are compared in upper
        /// case, but the returned text keeps its original case. A line is trimmed by SUPESPACE with
        /// retireEsp as mode only when retireEsp is below 3.
        /// </summary>
        public static string LITLIGFIC(
               string Pathnomfic,
               string commencepar,
               string ignorecardeb,
               Byte retireEsp,
               Boolean ignoreligvide,
               string retnontrouve,
               string retficabsent,
               string retficerr)
        // les lignes commencant par ignorecardeb sont ignorées
        // retour =  retnontrouve si aucune ligne ne convient
        //        = retficabsent si le fichier n'existe pas
        //        = retficerr sur Io erreur
        {
            Int32 TAILLEFIC;
            string RESULTAT;
            string EPURLIG;
            string EPURLIGMAJ;
            Byte MODEREG;
            Boolean ERREXCSEP;
            FileInfo FZ;

            // A prefix search never matches an empty line, so empty lines are always skipped when
            // commencepar is given, whatever the caller passed for ignoreligvide.
            if (!String.IsNullOrEmpty(commencepar))
            {
                ignoreligvide = true;
                commencepar = MAJUS(commencepar);
            }
            if (!String.IsNullOrEmpty(ignorecardeb))
                ignorecardeb = MAJUS(ignorecardeb);

            try
            {
                // A missing file makes FileInfo.Length throw, which is turned into -1 and then
                // into the retficabsent result.
                FZ = new FileInfo(Pathnomfic);
                TAILLEFIC = (Int32)FZ.Length;
                TObjectHelper.Free(FZ);
            }
            catch (System.Exception e)
            {
                TAILLEFIC = -1;
            }
            if (TAILLEFIC < 0)
                RESULTAT = retficabsent;
            else if (TAILLEFIC == 0)
                RESULTAT = retnontrouve;
            else
            {
                // MODEREG tracks the read state: 0 is still reading, 1 is open failure, 2 is read
                // failure and 3 is line found.
                RESULTAT = retnontrouve;
                MODEREG = 0;
                StreamReader viseur;
                try
                {
                    viseur = new StreamReader(Pathnomfic, Encoding.Default);
                }
                catch (System.Exception e)
                {
                    viseur = null;
                    MODEREG = 1;
                }
                // When the open failed, MODEREG is 1 and the condition stops before Peek is called
                // on the null reader.
                while ((MODEREG == 0) && (viseur.Peek() >= 0))
                {
                    try
                    {
                        EPURLIG = viseur.ReadLine();
                        // Trimming happens before the empty test, so with a trimming mode a line
                        // of only spaces can count as empty.
                        if (retireEsp < 3) EPURLIG = SUPESPACE(EPURLIG, retireEsp);
                        EPURLIGMAJ = MAJUS(EPURLIG);
                        ERREXCSEP = false;
                        if (String.IsNullOrEmpty(EPURLIG))
                            if (ignoreligvide == true)
                                ERREXCSEP = true;
                        if (ERREXCSEP == false)
                            if (!String.IsNullOrEmpty(ignorecardeb))
                                if (Pos(ignorecardeb, EPURLIGMAJ) == 1)
                                    ERREXCSEP = true;
                        if (ERREXCSEP == false)
                            if (!String.IsNullOrEmpty(commencepar))
                            {
                                if (Pos(commencepar, EPURLIGMAJ) == 1)
                                {
                                    // The text after the prefix is returned. For example, with
                                    // prefix "key=" and line "Key=abc", the uppercase line
                                    // "KEY=ABC" starts with "KEY=", and Copy from position 5 for 7
                                    // - 4 = 3 characters gives "abc". A line equal to the prefix
                                    // gives an empty string.
                                    if (EPURLIG.Length > commencepar.Length)
                                        RESULTAT = Copy(EPURLIG, commencepar.Length + 1, EPURLIG.Length - commencepar.Length);
                                    else RESULTAT = string.Empty;
                                    MODEREG = 3;
                                }
                            }
                            else
                            {
                                // With no prefix, the first line that is not skipped is returned,
                                // even an empty one when ignoreligvide is false.
                                RESULTAT = EPURLIG;
                                MODEREG = 3;
                            }
                    }
                    catch (System.Exception e)
                    {
                        MODEREG = 2;
                    }
                }
                try
                {
                    // After an open failure viseur is null, so this Close throws and is ignored.
                    viseur.Close();
                }
                catch (System.Exception e)
                {
                }
                // Codes 1 and 2 give retficerr. Running out of lines with MODEREG still 0 keeps
                // the retnontrouve value set above.
                if (MODEREG != 3)
                    if ((MODEREG == 1) || (MODEREG == 2))
                        RESULTAT = retficerr;
            }
            return RESULTAT;
        }

        /// <summary>
        /// Truncates toward zero, then, when arrondirsup is true, moves one step away from zero if
        /// the dropped fraction is at least 0.5. For example, 2.5 becomes 3, -2.5 becomes -3, 2.4
        /// becomes 2 and -2.4 becomes -2. Any exception gives 0.
        /// </summary>
        public static Int32 FN(float unfloat, Boolean arrondirsup)
        //     si arrondirsup=true on arrondi en plus si la parti >= 0.5
        {
            Int32 RESULTAT;
            try
            {
                RESULTAT = (Int32)Math.Truncate(unfloat);
                if (arrondirsup == true)
                    if (unfloat > 0)
                        if ((double)unfloat - (double)RESULTAT >= 0.5f) RESULTAT++;
                        else ;
                    else if (unfloat < 0)
                            if ((double)RESULTAT - (double)unfloat >= 0.5f) RESULTAT--;
                            else ;
            }
            catch (System.Exception e)
            {
                RESULTAT = 0;
            }
            return RESULTAT;
        }

        /// <summary>
        /// Converts the number to decimal digits. Negative numbers give an empty string instead of
        /// a minus sign.
        /// </summary>
        public static string NT(Int32 unchiffre)
        {
            string RESULTAT;
            if (unchiffre < 0)
                RESULTAT = String.Empty;
            else
                RESULTAT = unchiffre.ToString();
            return RESULTAT;
        }

        public static string MAJUS(string uneligne)
        {
            string RESULTAT = UPCASESTR(uneligne);
            return RESULTAT;
        }

        public static void MSGBOX(string info)
        {
            MessageBox.Show(info);
        }

        /// <summary>
        /// Removes one trailing backslash. A single "\" becomes empty, and "a\\" becomes "a\", so
        /// only one backslash is removed.
        /// </summary>
        public static string SUPSLASHFIN(string lig)
        {
            if (!String.IsNullOrEmpty(lig))
                if (lig[lig.Length - 1] == '\\')
                    if (lig.Length == 1) lig = string.Empty;
                    else lig = Copy(lig, 1, lig.Length - 1);
            return lig;
        }
        /// <summary>
        /// Fills Xrepexe and Xnomexe from the first module of the assembly that contains this code.
        /// It must run before REPEXE, NOMEXE or REPAPP are used.
        /// </summary>
        internal static void REPEXEINFOS()
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            string asmName = assembly.GetModules()[0].FullyQualifiedName;
            Xrepexe = Path.GetDirectoryName(asmName);
            Xnomexe = Path.GetFileNameWithoutExtension(asmName);
            // GetDirectoryName keeps the separator for a root directory, so it is stripped here to
            // keep the "no trailing backslash" rule of REPEXE.
            Xrepexe = SUPSLASHFIN(Xrepexe);

        }
        public static string REPEXE()
        {
            //  retour SANS / à la fin
            return Xrepexe;
        }

        public static string NOMEXE()
        {
            return Xnomexe;
        }

        /// <summary>
        /// On a PDA this returns the directory stored by INITDIRAPP, which is empty until that call
        /// succeeds. Elsewhere it returns the executable directory.
        /// </summary>
        public static string REPAPP()
        {
            //  retour SANS / à la fin
            string RESULTAT;
            if (FMateriel.Units.FMateriel.M_PDA())
                RESULTAT = XrepAppPda;
            else
                RESULTAT = Xrepexe;
            return RESULTAT;
        }

        /// <summary>
        /// Returns true when the name is empty, when the directory already exists or when it was
        /// created, including missing parent directories. It returns false only when creation
        /// throws.
        /// </summary>
        public static Boolean CREERDIR(string nomrepert)
        {
            Boolean CREERDIR;
            nomrepert = SUPSLASHFIN(nomrepert);
            CREERDIR = true;
            if (!String.IsNullOrEmpty(nomrepert))
                if (!Directory.Exists(nomrepert))
                {
                    try
                    {
                        Directory.CreateDirectory(nomrepert);
                    }
                    catch (System.Exception e)
                    {
                        CREERDIR = false;
                    }
                }
            return CREERDIR;
        }


        /// <summary>
        /// Stores the application directory in XrepAppPda. Off a PDA the stripped name is stored
        /// unchanged and no directory is created. An empty input stores an empty value and returns
        /// true.
        /// </summary>
        public static Boolean INITDIRAPP(string RepAppPda)
        {
            //  entree sans / à la fin
            //  créer le repertoire si nek
            //  maj XrepAppPda
            //  retour false si erreur : pas de droits ecriture ou autre erreur windows
            Boolean RESULTAT;
            RepAppPda = SUPSLASHFIN(RepAppPda);
            RESULTAT = true;
            if (!String.IsNullOrEmpty(RepAppPda))
                if (FMateriel.Units.FMateriel.M_PDA())
                    if (Pos("\\", RepAppPda) != 1)
                        RepAppPda = "\\" + RepAppPda;
                    else ;
                else ;
            else ;
            if (!String.IsNullOrEmpty(RepAppPda))
                if (FMateriel.Units.FMateriel.M_PDA())
                    if (!Directory.Exists(RepAppPda))
                    {
                        try
                        {
                            Directory.CreateDirectory(RepAppPda);
                        }
                        catch (System.Exception e)
                        {
                            // On a creation failure the stored directory is cleared, so REPAPP
                            // then returns an empty string instead of a directory that does not
                            // exist.
                            RESULTAT = false;
                            RepAppPda = string.Empty;
                        }
                    }
            XrepAppPda = RepAppPda;
            return RESULTAT;
        }

        /// <summary>
        /// This method and the TP methods that follow only forward to the matching FMateriel member
        /// and return its result unchanged.
        /// </summary>
        static public Boolean TPPDA()
        {
            Boolean RESULTAT;
            RESULTAT = FMateriel.Units.FMateriel.M_PDA();
            return RESULTAT;
        }
        static public UInt16 TPCONSTRUCTEUR()
        {
            UInt16 RESULTAT = FMateriel.Units.FMateriel.M_CONSTRUCTEUR();
            return RESULTAT;
        }
        static public UInt16 TPIDENTITE()
        {
            UInt16 RESULTAT = FMateriel.Units.FMateriel.M_IDENTITE();
            return RESULTAT;
        }
        static public string TPNOSERIE()
        {
            string RESULTAT = FMateriel.Units.FMateriel.M_NOSERIE();
            return RESULTAT;
        }

        static public UInt16 TPPLATEFORME()
        {
            UInt16 RESULTAT = FMateriel.Units.FMateriel.M_PLATEFORME();
            return RESULTAT;
        }


        public static string TESTMATERIELAFFGEN(byte mode)
        {
            string RESULTAT = FMateriel.Units.FMateriel.M_TESTMATERIELAFFGEN(mode);
            return RESULTAT;
        }

        public static void BACKLIGHT(Boolean active)
        {
            FMateriel.Units.FMateriel.M_BACKLIGHT(active);
        }
        /// <summary>
        /// On a PDA the local time is built from GetLocalTime, down to milliseconds. Off a PDA, or
        /// when the call returns 0, throws, or gives fields that DateTime rejects, DateTime.Now is
        /// used instead.
        /// </summary>
        public static DateTime APPNOW() // GetLocalTime
        {
            // Retrieves the current local date and time.
            DateTime RESULTAT = new DateTime();
            Boolean OK;
            SystemTime SYSTM1 = new SystemTime();
            if (FMateriel.Units.FMateriel.M_PDA() == false)
                OK = false;
            else
                try
                {
                    OK = (int)GetLocalTime(ref SYSTM1) != 0;
                }
                catch (System.Exception e)
                {
                    OK = false;
                }
            if (OK == true)
                try
                {
                    RESULTAT = new DateTime(
                       SYSTM1.wYear,
                       SYSTM1.wMonth,
                       SYSTM1.wDay,
                       SYSTM1.wHour,
                       SYSTM1.wMinute,
                       SYSTM1.wSecond,
                       SYSTM1.wMilliseconds);
                }
                catch (System.Exception e)
                {
                    OK = false;
                }
            if (OK == false)
                RESULTAT = System.DateTime.Now;
            return RESULTAT;
        }

        /// <summary>
        /// On a PDA whose current zone name does not contain "ROMANCE", installs a fixed zone with
        /// bias -60 and standard and daylight rules. It returns true on success, when not on a PDA,
        /// or when the zone already matches, and false when a step fails.
        /// </summary>
        public static Boolean UTCGMTPARIS()
        {
            Boolean RESULTAT;
            Boolean ERREURDLL;
            Byte[] TTZ = null;
            if (FMateriel.Units.FMateriel.M_PDA() == false)
            {
                ERREURDLL = true;
            }
            else
            {
                // The 172-byte buffer follows the Win32 TIME_ZONE_INFORMATION layout: Bias at 0,
                // StandardName at 4 (32 UTF-16 chars), StandardDate at 68, StandardBias at 84,
                // DaylightName at 88, DaylightDate at 152 and DaylightBias at 168.
                Byte[] TTZORIG = new byte[172];
                GetTimeZoneInformation(TTZORIG);
                // The zone name is the 64 bytes from offset 4, decoded as UTF-16 and upper-cased
                // so the test ignores case.
                string zonetimex = MAJUS(Encoding.Unicode.GetString(TTZORIG, 4, 64));
                if (Pos("ROMANCE", zonetimex) > 0)
                    ERREURDLL = true;
                else
                {
                    string DAYLIGHT; // UTC+2
                    string STANDARD;  // UTC+1

                    ERREURDLL = false;
                    Int32 BIAS = -60;
                    STANDARD = "Romance Standard Time\0";
                    SystemTime STANDARDDATE = new SystemTime();
                    // With wYear 0 the date is a recurring rule: wDay 5 means the last occurrence
                    // of the weekday wDayOfWeek (0, Sunday) in the month. Standard time therefore
                    // starts on the last Sunday of October at 03:00, and daylight time on the last
                    // Sunday of March at 02:00.
                    STANDARDDATE.wYear = 0;
                    STANDARDDATE.wMonth = 10;
                    STANDARDDATE.wDayOfWeek = 0;
                    STANDARDDATE.wDay = 5; // dts det dimanche 5
                    STANDARDDATE.wHour = 3; //   de 3 heure
                    STANDARDDATE.wMinute = 0;
                    STANDARDDATE.wSecond = 0;
                    STANDARDDATE.wMilliseconds = 0;
                    Int32 DLTBIAS = 0;
                    DAYLIGHT = "Romance Daylight Time\0";
                    SystemTime DAYLIGHTDATE = new SystemTime();
                    DAYLIGHTDATE.wYear = 0;
                    DAYLIGHTDATE.wMonth = 3;
                    DAYLIGHTDATE.wDayOfWeek = 0; // jour anniv le dimanche
                    DAYLIGHTDATE.wDay = 5; // dts les 5 derniers jours
                    DAYLIGHTDATE.wHour = 2; //   à 2  heures
                    DAYLIGHTDATE.wMinute = 0;
                    DAYLIGHTDATE.wSecond = 0;
                    DAYLIGHTDATE.wMilliseconds = 0;
                    Int32 BIAS1 = -60;
                    try
                    {
                        TTZ = new byte[172];
                        Buffer.BlockCopy(BitConverter.GetBytes(BIAS), 0, TTZ, 0, 4);
                        byte[] TEMP = Encoding.Unicode.GetBytes(STANDARD);
                        // Names are capped at 64 bytes so they cannot spill into the date field at
                        // offset 68. The added "\0" keeps the name terminated inside the field.
                        Buffer.BlockCopy(TEMP, 0, TTZ, 4, Math.Min(TEMP == null ? 0 : TEMP.Length, 64));
                        // SYSTEMTIME fields are written as 16-bit values in their struct order
                        // (year, month, day of week, day, hour, minute, second, milliseconds), 2
                        // bytes each from offset 68.
                        Buffer.BlockCopy(BitConverter.GetBytes(STANDARDDATE.wYear), 0, TTZ, 68, 2);
                        Buffer.BlockCopy(BitConverter.GetBytes(STANDARDDATE.wMonth), 0, TTZ, 70, 2);
                        Buffer.BlockCopy(BitConverter.GetBytes(STANDARDDATE.wDayOfWeek), 0, TTZ, 72, 2);
                        Buffer.BlockCopy(BitConverter.GetBytes(STANDARDDATE.wDay), 0, TTZ, 74, 2);
                        Buffer.BlockCopy(BitConverter.GetBytes(STANDARDDATE.wHour), 0, TTZ, 76, 2);
                        Buffer.BlockCopy(BitConverter.GetBytes(STANDARDDATE.wMinute), 0, TTZ, 78, 2);
                        Buffer.BlockCopy(BitConverter.GetBytes(STANDARDDATE.wSecond), 0, TTZ, 80, 2);
                        Buffer.BlockCopy(BitConverter.GetBytes(STANDARDDATE.wMilliseconds), 0, TTZ, 82, 2);
                        Buffer.BlockCopy(BitConverter.GetBytes(DLTBIAS), 0, TTZ, 84, 4);
                        TEMP = Encoding.Unicode.GetBytes(DAYLIGHT);
                        Buffer.BlockCopy(TEMP, 0, TTZ, 88, Math.Min(TEMP == null ? 0 : TEMP.Length, 64));
                        Buffer.BlockCopy(BitConverter.GetBytes(DAYLIGHTDATE.wYear), 0, TTZ, 152, 2);
                        Buffer.BlockCopy(BitConverter.GetBytes(DAYLIGHTDATE.wMonth), 0, TTZ, 154, 2);
                        Buffer.BlockCopy(BitConverter.GetBytes(DAYLIGHTDATE.wDayOfWeek), 0, TTZ, 156, 2);
                        Buffer.BlockCopy(BitConverter.GetBytes(DAYLIGHTDATE.wDay), 0, TTZ, 158, 2);
                        Buffer.BlockCopy(BitConverter.GetBytes(DAYLIGHTDATE.wHour), 0, TTZ, 160, 2);
                        Buffer.BlockCopy(BitConverter.GetBytes(DAYLIGHTDATE.wMinute), 0, TTZ, 162, 2);
                        Buffer.BlockCopy(BitConverter.GetBytes(DAYLIGHTDATE.wSecond), 0, TTZ, 164, 2);
                        Buffer.BlockCopy(BitConverter.GetBytes(DAYLIGHTDATE.wMilliseconds), 0, TTZ, 166, 2);
                        Buffer.BlockCopy(BitConverter.GetBytes(BIAS1), 0, TTZ, 168, 4);
                        ERREURDLL = true;
                    }
                    catch (System.Exception e)
                    {
                        ERREURDLL = false;
                    }
                    // The local clock is read before the zone change and written back after it, so
                    // the displayed time stays as it was and only the zone rules change.
                    SystemTime SYSTM1 = new SystemTime();
                    if (ERREURDLL == true)
                        try
                        {
                            ERREURDLL = (int)GetLocalTime(ref SYSTM1) != 0;
                        }
                        catch (System.Exception e)
                        {
                            ERREURDLL = false;
                        }
                    if (ERREURDLL == true)
                        try
                        {
                            // This result is only tested for true here, so an exception or a false
                            // return both end the sequence before the clock is written back.
                            ERREURDLL = SetTimeZoneInformation(TTZ);
                        }
                        catch (System.Exception e)
                        {
                            ERREURDLL = false;
                        }
                    if (ERREURDLL == true)
                        try
                        {
                            ERREURDLL = (int)SetLocalTime(ref SYSTM1) != 0;
                        }
                        catch (System.Exception e)
                        {
                            ERREURDLL = false;
                        }
                }
            }
            RESULTAT = ERREURDLL;
            return RESULTAT;
        }

        /// <summary>
        /// Tests whether ssaa is a multiple of 4 from 1980 on by stepping from 1980 in fours. For
        /// example, 2024 is reached and gives true, while 2023 overshoots to 2024 and gives false.
        /// Years below 1980 always give false, and no century rule is applied.
        /// </summary>
        public static Boolean ANBISEXTILE(UInt16 ssaa)
        {
            Boolean ANBISEXT;
            UInt16 I = 1976;
            ANBISEXT = false;
            do
            {
                I = (UInt16)(I + 4);
                if (I == ssaa) ANBISEXT = true;
            }
            while (I < ssaa);
            return ANBISEXT;
        }

        /// <summary>
        /// Checks a date given as JJMMAA or JJMMAAAA and, when MajDate is true on a PDA, sets it as
        /// the local date. It returns 0 on success, 1 for a bad length, 2 for a bad month, 3 for a
        /// bad day, 4 for a bad year, 5 when reading the clock fails and 6 when setting it fails.
        /// </summary>
        internal static byte CHGTLOCALDATE(string datex, Boolean MajDate)
        {
            byte RESULTAT = 0;
            UInt16 AAAA;
            UInt16 MM;
            UInt16 JJ;
            string strtemp;
            string strtemp1;
            string strtemp2;
            int STRERR = 0;
            UInt16 MAXJJ = 31;
            MM = 1;
            JJ = 1;
            AAAA = 1980;
            // Only lengths 6 and 8 are accepted. A null string counts as length 0 and gives 1.
            if ((datex == null ? 0 : datex.Length) != 6)
                if ((datex == null ? 0 : datex.Length) != 8) RESULTAT = 1;
            if (RESULTAT == 0)
            {
                if (datex.Length == 6)
                {
                    //21.03.011
                    // 0123456789
                    // 210321 = JJMMAA
                    strtemp = Copy(datex, 5, 2);
                    AAAA = (UInt16)Val(strtemp, ref STRERR);
                    if (STRERR != 0)
                        RESULTAT = 4;
                    else
                        if (AAAA >= 80) AAAA = (UInt16)(1900 + AAAA);
                    else
                      AAAA = (UInt16)(2000 + AAAA);

                }
                else
                {
                    //21.03.2011
                    // 0123456789
                    // 21032011 = JJMMAAAA
                    strtemp = Copy(datex, 5, 4);
                    AAAA = (UInt16)Val(strtemp, ref STRERR);
                    if (STRERR != 0) RESULTAT = 4;
                }
            }
            // Because of this range check, ANBISEXTILE's plain every-fourth-year rule is exact for
            // every year that can reach it, 2000 included.
            if (RESULTAT == 0)
                if ((AAAA < 1980) || (AAAA > 2099))
                    RESULTAT = 4;
            // Fields are checked in the order month text, day text, month range and then day
            // range, so a string that is bad in several places reports the first failure.
            if (RESULTAT == 0)
            {
                strtemp1 = Copy(datex, 3, 2);
                MM = (UInt16)Val(strtemp1, ref STRERR);
                if (STRERR != 0)
                    RESULTAT = 2;
                else
                {
                    strtemp2 = Copy(datex, 1, 2);
                    JJ = (UInt16)Val(strtemp2, ref STRERR);
                    if (STRERR != 0)
                        RESULTAT = 3;
                    else
                        if ((MM == 0) || (MM > 12))
                        RESULTAT = 2;
                    else
                    {
                        switch (MM)
                        {
                            case 1:
                            case 3:
                            case 5:
                            case 7:
                            case 8:
                            case 10:
                            case 12:
                                MAXJJ = 31;
                                break;
                            case 2:
                                // For example, day 29 of month 02 is accepted in 2024 (MAXJJ 29)
                                // and rejected with code 3 in 2023 (MAXJJ 28).
                                if (ANBISEXTILE(AAAA))
                                    MAXJJ = 29;
                                else
                                    MAXJJ = 28;
                                break;
                            case 4:
                            case 6:
                            case 9:
                            case 11:
                                MAXJJ = 30;
                                break;
                            default:
                                {
                                }
                                break;
                        }
                        if ((JJ == 0) || (JJ > MAXJJ))
                            RESULTAT = 3;
                    }
                }
            }
            SystemTime AA = new SystemTime();
            if ((RESULTAT == 0) && (MajDate == true))
                if (FMateriel.Units.FMateriel.M_PDA())
                {
                    try
                    {
                        // The current local time is read first so that only year, month and day
                        // are replaced and the time of day is kept.
                        if ((int)GetLocalTime(ref AA) == 0)
                            RESULTAT = 5;
                    }
                    catch (System.Exception e)
                    {
                        RESULTAT = 5;
                    }
                    if (RESULTAT == 0)
                    {
                        AA.wYear = AAAA;
                        AA.wMonth = MM;
                        AA.wDay = JJ;
                        try
                        {
                            if ((int)SetLocalTime(ref AA) == 0) RESULTAT = 6;
                        }
                        catch (System.Exception e)
                        {
                            RESULTAT = 6;
                        }
                    }
                }
            return RESULTAT;
        }

        /// <summary>
        /// Checks a time given as HHMMSS, for example "035623" for 03:56:23, and, when MajHeure is
        /// true on a PDA, sets it as the local time while keeping the current date. It returns 0 on
        /// success, 1 for a bad length, 2 for a bad hour, 3 for a bad minute, 4 for a bad second, 5
        /// when reading the clock fails and 6 when setting it fails.
        /// </summary>
        internal static byte CHGTLOCALHEURE(string heurex, Boolean MajHeure)
        {
            byte RESULTAT;
            UInt16 HH;
            UInt16 MIN;
            UInt16 SS;
            string strtemp;
            string strtemp1;
            string strtemp2;
            int STRERR = 0;
            HH = 0;
            MIN = 0;
            SS = 0;
            RESULTAT = 0;
            if ((heurex == null ? 0 : heurex.Length) != 6) RESULTAT = 1;
            if (RESULTAT == 0)
            {
                //03.56.23
                // 0123456789
                // 035623 = HHMMSS
                strtemp = Copy(heurex, 1, 2);
                strtemp1 = Copy(heurex, 3, 2);
                strtemp2 = Copy(heurex, 5, 2);
                HH = (UInt16)Val(strtemp, ref STRERR);
                if (STRERR != 0)
                    RESULTAT = 2;
                else
                {
                    MIN = (UInt16)Val(strtemp1, ref STRERR);
                    if (STRERR != 0)
                        RESULTAT = 3;
                    else
                    {
                        SS = (UInt16)Val(strtemp2, ref STRERR);
                        if (STRERR != 0) RESULTAT = 4;
                    }
                }
            }
            if (RESULTAT == 0)
            {
                // Range checks run only after all three fields parsed, and the first field out of
                // range sets the code.
                if (HH > 23) RESULTAT = 2;
                else if (MIN > 59) RESULTAT = 3;
                else if (SS > 59) RESULTAT = 4;
            }
            SystemTime AA = new SystemTime();
            if ((RESULTAT == 0) && (MajHeure == true))
                if (FMateriel.Units.FMateriel.M_PDA())
                {
                    try
                    {
                        if ((int)GetLocalTime(ref AA) == 0)
                            RESULTAT = 5;
                    }
                    catch (System.Exception e)
                    {
                        RESULTAT = 5;
                    }
                    if (RESULTAT == 0)
                    {
                        AA.wHour = HH;
                        AA.wMinute = MIN;
                        AA.wSecond = SS;
                        try
                        {
                            if ((int)SetLocalTime(ref AA) == 0) RESULTAT = 6;
                        }
                        catch (System.Exception e)
                        {
                            RESULTAT = 6;
                        }
                    }
                }
            return RESULTAT;
        }

        /// <summary>
        /// When MajDate is true and FuseauUtc is 1, UTCGMTPARIS runs first and its result is
        /// ignored, so the zone can change even if the date is then rejected. With MajDate false
        /// the date is only validated and the zone is left alone.
        /// </summary>
        public static Byte CHGTUTCDATE(string datex, Byte FuseauUtc, Boolean MajDate)
        {
            Byte RESULTAT;  // RESULTAT renvoi 0..6
            if (MajDate == false)
                FuseauUtc = 0;
            if (FuseauUtc == 1) UTCGMTPARIS();
            RESULTAT = CHGTLOCALDATE(datex, MajDate);
            return RESULTAT;
        }

        /// <summary>
        /// Same flow as CHGTUTCDATE, applied to the time string and CHGTLOCALHEURE.
        /// </summary>
        public static Byte CHGTUTCHEURE(string heurex, Byte FuseauUtc, Boolean MajHeure)
        {
            byte RESULTAT;  // RESULTAT renvoi 0..6
            if (MajHeure == false)
                FuseauUtc = 0;
            if (FuseauUtc == 1) UTCGMTPARIS();
            RESULTAT = CHGTLOCALHEURE(heurex, MajHeure);
            return RESULTAT;
        }


    }
}
