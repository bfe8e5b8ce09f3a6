/*
 * Loads and checks a key=value parameter file of connection and proxy settings, corrects bad
 * values and rewrites the file when needed. The same class also holds helpers for several other
 * jobs: sizing and placing forms on the primary screen, showing and moving the soft input panel on
 * PDA builds, parsing dotted IPv4 text, reading and changing file attributes, appending text lines
 * and playing WAV data from memory. POLLCOFENTAILLEFIXE sets the shared PollTypeFen, and
 * POLLCOFENTAILLE reads it and may change it. POLLCOFENPOSITIONNE in turn calls POLLCOFENTAILLE to
 * decide whether a full-screen request can be honoured. POLLCOSIPINIT stores the panel handle,
 * rectangle and border state that POLLCOSIP, POLLCOSIPPOSL and POLLCOSIPVIS read later, and those
 * methods act on the panel window only while that handle is non-zero. POLLCOIPOK is the IPv4
 * parser shared by the parameter loader and POLLCOVERIFIPOK.
 */
using System;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace FpollExecute.Units;

public sealed partial class FpollExecute
{
    /// <summary> POLLCOLITFICPARPROXY -> Ctrl Pathnomficpar </summary>
    public static byte POLLCOLITFICPARPROXY(
        string PathNomFicPar,
        ref byte Fuseau,
        ref byte NumStat,
        ref string login,
        ref byte HostChoix,
        ref string HostIp,
        ref string HostDNS,
        ref int PortTcp,
        ref byte ProxyActif,
        ref string ProxyServeur,
        ref int ProxyPort,
        ref string ProxyLogin,
        ref string ProxyPasse,
        ref byte ProxyMode)
    {
        /*
     Renvoi
                0 = fichier lu et paramètres ok
                1 = données incorrectes corrigées et fichier récrit
                2 = données incorrectes corrigées, fichier non récrit
                3 = fichier non lu et fichier récrit avec les valeurs par défaut
                4 = fichier non lu, fichier non récrit

         par défaut :
         Fuseau   : 0
         NumStat  : PollNumStatMaxi
         Login    : Anonyme
         HostChoix: Ip
         HostIp   : 0.0.0.0
         HostDNS  : <vide>
         PortTCP  : 12345
         ProxyActif : 0
         ProxyServeur : <vide>
         ProxyPort  :  1080
         ProxyLogin : <vide>
         ProxyPasse : <vide>
         ProxyMode  : 1
     */

        string LigneLue = null, jaForme, aForme;
        // Resultat stays 0 while reading. It becomes 1 when opening or reading fails and 2 when a
        // value had to be corrected. The rewrite step at the end then maps it to the final return
        // code.
        byte Resultat = 0;
        int i, Valtp;
        // Numeric keys are first kept as raw text and converted only after the whole file has been
        // read. A later line with the same key overwrites an earlier one, and a key missing from
        // the file shows up as an empty string.
        string LigFuseau = "",
            LigNumStat = "",
            LigHostChoix = "",
            LigPortTcp = "",
            LigProxyActif = "",
            LigProxyPort = "",
            LigProxyMode = "";
        // These octets only receive the output of POLLCOIPOK; this method uses only the text that
        // POLLCOIPOK returns.
        byte HostIp1 = 0, HostIp2 = 0, HostIp3 = 0, HostIp4 = 0;

        //par défaut
        Fuseau = 0;
        // Every out parameter is cleared before reading. A string key missing from the file
        // (HostDNS, ProxyServeur, ProxyLogin, ProxyPasse) therefore comes back empty, while the
        // numeric keys get their values during validation.
        NumStat = 0;
        login = "";
        HostChoix = 0;
        HostIp = "";
        HostDNS = "";
        PortTcp = 0;
        ProxyActif = 0;
        ProxyServeur = "";
        ProxyPort = 1080;
        ProxyLogin = "";
        ProxyPasse = "";
        ProxyMode = 1;

        Resultat = 0;

        try
        {
            // Any exception while opening, for example a missing file, reaches the outer catch and
            // gives Resultat 1, which later rewrites the file with defaults. The using declaration
            // disposes the reader on that path too.
            using var f = new StreamReader(PathNomFicPar, System.Text.Encoding.Default);
            // Reading stops at end of stream or as soon as one read fails.
            while (f.Peek() >= 0 && Resultat == 0)
            {
                try
                {
                    LigneLue = f.ReadLine();
                }
                catch
                {
                    // A failed ReadLine stops the loop and skips validation, so the file is
                    // handled like an unreadable one and every default is restored.
                    Resultat = 1;
                }

                // Null and blank lines are skipped without changing anything.
                if (Resultat == 0 && !String.IsNullOrEmpty(LigneLue))
                {
                    jaForme = "";
                    aForme = "";
                    // i is the position just after the first '='. A line without '=' gives i = 0
                    // and a line starting with '=' gives i = 1; both fail the test below and are
                    // ignored. Example: "PortTcp=8080" gives i = 8, key "PortTcp" and value
                    // "8080".
                    i = LigneLue.IndexOf("=") + 1;
                    if (i > 1)
                    {
                        jaForme = LigneLue.Substring(0, i - 1);
                        // A line ending with '=' leaves aForme empty, which validation later
                        // treats as a missing value.
                        if (i < LigneLue.Length)
                            aForme = LigneLue.Substring(i, LigneLue.Length - i);

                        // Keys are matched case-insensitively through ToUpper. Values are kept
                        // exactly as written, with no trimming, and lines with unknown keys are
                        // ignored.
                        if (jaForme.ToUpper() == "FUSEAU")
                        {
                            LigFuseau = aForme;
                        }
                        else if (jaForme.ToUpper() == "NUMSTAT")
                        {
                            LigNumStat = aForme;
                        }
                        else if (jaForme.ToUpper() == "LOGIN")
                        {
                            login = aForme;
                        }
                        else if (jaForme.ToUpper() == "HOSTCHOIX")
                        {
                            LigHostChoix = aForme;
                        }
                        else if (jaForme.ToUpper() == "HOSTIP")
                        {
                            HostIp = aForme;
                        }
                        else if (jaForme.ToUpper() == "HOSTDNS")
                        {
                            HostDNS = aForme;
                        }
                        else if (jaForme.ToUpper() == "PORTTCP")
                        {
                            LigPortTcp = aForme;
                        }
                        else if (jaForme.ToUpper() == "PROXYACTIF")
                        {
                            LigProxyActif = aForme;
                        }
                        else if (jaForme.ToUpper() == "PROXYSERVEUR")
                        {
                            ProxyServeur = aForme;
                        }
                        else if (jaForme.ToUpper() == "PROXYPORT")
                        {
                            LigProxyPort = aForme;
                        }
                        else if (jaForme.ToUpper() == "PROXYLOGIN")
                        {
                            ProxyLogin = aForme;
                        }
                        else if (jaForme.ToUpper() == "PROXYPASSE")
                        {
                            // The password read from the file is stored only after passing through
                            // POLLCODECODEMODE; the raw file text is not kept in ProxyPasse.
                            ProxyPasse = POLLCODECODEMODE(aForme);
                        }
                        else if (jaForme.ToUpper() == "PROXYMODE")
                        {
                            LigProxyMode = aForme;
                        }
                    }
                }
            }

            // Closing has its own try block, so a failure to close cannot turn values that were
            // already read into a read error.
            try
            {
                f.Close();
            }
            catch
            {
            }

            // Validation runs only when the whole file was read. Each rule either keeps the value
            // or puts in a default and sets Resultat to 2, which makes the file get rewritten.
            if (Resultat == 0)
            {
                //parametre fuseau
                if (String.IsNullOrEmpty(LigFuseau))
                {
                    Resultat = 2;
                    Fuseau = 0;
                }
                else
                {
                    Valtp = TN(LigFuseau);
                    // Fuseau accepts only 0 or 1. For example, a value of 2 is replaced by 0 and
                    // marks the file for rewriting.
                    if (Valtp < 0 || Valtp > 1)
                    {
                        Resultat = 2;
                        Fuseau = 0;
                    }
                    else
                    {
                        Fuseau = (byte)Valtp;
                    }
                }

                //parametre numstat
                if (String.IsNullOrEmpty(LigNumStat))
                {
                    Resultat = 2;
                    NumStat = 1;
                }
                else
                {
                    Valtp = TN(LigNumStat);
                    // NumStat must first be between 1 and 251, and values outside that range
                    // become 251. The next check then caps the value at PollNumStatMaxi. Example:
                    // 300 becomes 251, then PollNumStatMaxi if that is smaller.
                    if (Valtp <= 0 || Valtp > 251)
                    {
                        Resultat = 2;
                        NumStat = 251;
                    }
                    else
                    {
                        NumStat = (byte)Valtp;
                    }

                    if (NumStat > PollNumStatMaxi)
                    {
                        Resultat = 2;
                        NumStat = PollNumStatMaxi;
                    }
                }

                //parametre login
                if (String.IsNullOrEmpty(login))
                {
                    Resultat = 2;
                    login = "Anonyme";
                }


                //parametre hostCh (adresse IP au lieu du nom XXX.XXX.XXX.XXX
                if (String.IsNullOrEmpty(HostIp))
                {
                    HostIp = "0.0.0.0";
                    Resultat = 2;
                }
                else
                {
                    string HostIpOk = POLLCOIPOK(HostIp, ref HostIp1, ref HostIp2, ref HostIp3, ref HostIp4);
                    if (HostIpOk != HostIp)
                    {
                        HostIp = HostIpOk;
                        if (String.IsNullOrEmpty(HostIp))
                        {
                            HostIp = "0.0.0.0";
                        }

                        Resultat = 2;
                    }

                }

                // HostChoix accepts 1 to 3 and falls back to 1 otherwise. The value 3 is kept only
                // when HostDNS is non-empty.
                if (String.IsNullOrEmpty(LigHostChoix))
                {
                    HostChoix = 1;
                    Resultat = 2;
                }
                else
                {
                    Valtp = TN(LigHostChoix);
                    if (Valtp < 1 || Valtp > 3)
                    {
                        HostChoix = 1;
                        Resultat = 2;
                    }
                    else
                    {
                        HostChoix = (byte)Valtp;
                        if (HostChoix == 3 && String.IsNullOrEmpty(HostDNS))
                        {
                            HostChoix = 1;
                            Resultat = 2;
                        }
                    }
                }

                //parametre porttcp 
                if (String.IsNullOrEmpty(LigPortTcp))
                {
                    PortTcp = 12345;
                    Resultat = 2;
                }
                else
                {
                    Valtp = TN(LigPortTcp);
                    // PortTcp accepts 1 to 30000 only, so a value such as 40000 is replaced by
                    // 12345 and marks the file for rewriting.
                    if (Valtp < 1 || Valtp > 30000)
                    {
                        PortTcp = 12345;
                        Resultat = 2;
                    }
                    else
                    {
                        PortTcp = Valtp;
                    }
                }

                //parametre ProxyActif
                if (String.IsNullOrEmpty(LigProxyActif))
                {
                    ProxyActif = 0;
                    Resultat = 2;
                }
                else
                {
                    Valtp = TN(LigProxyActif);
                    // ProxyActif accepts 0 or 1 only; anything else, including text that does not
                    // convert, ends as 0.
                    if (Valtp is < 0 or > 1)
                    {
                        ProxyActif = 0;
                        Resultat = 2;
                    }
                    else
                    {
                        ProxyActif = (byte)Valtp;
                    }
                }

                //parametre ProxyPort 
                if (String.IsNullOrEmpty(LigProxyPort))
                {
                    ProxyPort = 1080;
                    Resultat = 2;
                }
                else
                {
                    Valtp = TN(LigProxyPort);
                    // The proxy port uses the same 1 to 30000 range as PortTcp but falls back to
                    // 1080.
                    if (Valtp < 1 || Valtp > 30000)
                    {
                        ProxyPort = 1080;
                        Resultat = 2;
                    }
                    else
                    {
                        ProxyPort = Valtp;
                    }
                }

                //parametre ProxyMode
                if (String.IsNullOrEmpty(LigProxyMode))
                {
                    ProxyMode = 1;
                    Resultat = 2;
                }
                else
                {
                    Valtp = TN(LigProxyMode);
                    // ProxyMode accepts 1 or 2 only and falls back to 1.
                    if (Valtp is < 1 or > 2)
                    {
                        ProxyMode = 1;
                        Resultat = 2;
                    }
                    else
                    {
                        ProxyMode = (byte)Valtp;
                    }
                }

                // These checks across fields run after the single-field checks, so they see the
                // corrected ProxyActif and ProxyMode values.
                if (String.IsNullOrEmpty(ProxyServeur) && ProxyActif == 1)
                {
                    //On à besoin d'avoir un serveur pour avoir un proxy
                    ProxyActif = 0;
                    Resultat = 2;
                }

                // Mode 2 is kept whenever either a proxy login or a proxy password is present.
                if (String.IsNullOrEmpty(ProxyLogin) && String.IsNullOrEmpty(ProxyPasse) && ProxyMode == 2)
                {
                    //Si on à pas de login et de mot de passe désactive le proxy authentifié pour passer en mode non authentifié
                    ProxyMode = 1;
                    Resultat = 2;
                }
            }
        }
        catch
        {
            // Any exception from opening, reading or validating ends up here and is treated as an
            // unreadable file.
            Resultat = 1;
        }

        //Crée le fichier
        if (Resultat != 0)
        {
            // All values are reset to defaults only after a read failure. After corrections (2),
            // the values read and repaired above are written back as they are.
            if (Resultat == 1)
            {
                //Valeurs par défaut
                Fuseau = 0;
                NumStat = PollNumStatMaxi;
                login = "Anonyme";
                HostChoix = 1;
                HostIp = "0.0.0.0";
                HostDNS = "";
                PortTcp = 12345;
                ProxyActif = 0;
                ProxyServeur = "";
                ProxyPort = 1080;
                ProxyLogin = "";
                ProxyPasse = "";
                ProxyMode = 1;
            }

            // Every value is written as text. ProxyPasse is passed as it is now held, that is,
            // after POLLCODECODEMODE when it came from the file.
            if (!POLLCOCREERFICPARPROXY(PathNomFicPar, Fuseau.ToString(), NumStat.ToString(), login, HostChoix.ToString(), HostIp, HostDNS, PortTcp.ToString(), ProxyActif.ToString(), ProxyServeur, ProxyPort.ToString(), ProxyLogin, ProxyPasse, ProxyMode.ToString()))
            {
                // After a read failure the result becomes 3 if the rewrite worked and 4 if it
                // failed. After a correction it becomes 1 if the rewrite worked and stays 2 if it
                // failed.
                Resultat = (byte)(Resultat == 1 ? 4 : 2);
            }
            else
            {
                Resultat = (byte)(Resultat == 1 ? 3 : 1);
            }
        }

        return Resultat;
    }
    
    /// <summary> POLLCOFENTAILLEFIXE </summary>
    public static byte POLLCOFENTAILLEFIXE(byte TypeFen)
    {
        // Values outside 1 to 3 leave the stored type as it is, so passing 0 simply reads the
        // current type.
        if (TypeFen is >= 1 and <= 3)
        {
            PollTypeFen = TypeFen;
        }
        return PollTypeFen;
    }
    
    /// <summary> POLLCOFENTAILLE </summary>
    public static Size POLLCOFENTAILLE()
    {
        Size POLLCOFENTAILLE = default;
        int jasl, jash;
        Size Resultat;
        Rectangle R = Screen.PrimaryScreen.Bounds;

        jasl = R.Width;
        jash = Screen.PrimaryScreen.Bounds.Height;
        // The chosen type is first checked against the screen. Type 2 gives 240x294 and type 3
        // gives 320x214. Any change is stored in PollTypeFen itself, so later calls start from the
        // adjusted type.
        switch (PollTypeFen)
        {
            case 2:
                // Type 2 switches to 3 only when the screen is at least 320 wide and 240 high but
                // not at least 240 wide and 320 high. For example, 320x240 turns 2 into 3, while
                // 240x320 and 640x480 keep 2.
                if (!((jasl >= 240 && jash >= 320) || jasl < 320 || jash < 240))
                    PollTypeFen = 3;
                break;
            case 3:
                // Type 3 switches to 2 only when the screen is narrower than 320 or lower than 240
                // and still measures at least 240 by 320. For example, 240x320 turns 3 into 2.
                if (jasl < 320 || jash < 240)
                {
                    if (jasl >= 240 && jash >= 320)
                        PollTypeFen = 2;
                }
                break;

            default:
                break;
        }

        switch (PollTypeFen)
        {
            case 2:
                POLLCOFENTAILLE.Width = 240;
                POLLCOFENTAILLE.Height = 294;
                break;
            case 3:
                POLLCOFENTAILLE.Width = 320;
                POLLCOFENTAILLE.Height = 214;
                break;
            // Any other type, including 1, picks a size from the screen. It uses 240x294 by
            // default, 320x214 when the screen is at least 320 wide and 240 to 319 high, and
            // 320x294 when the screen is exactly 320 wide and at least 320 high. Example: 320x240
            // gives 320x214, while 640x480 keeps 240x294.
            default:
                POLLCOFENTAILLE.Width = 240;
                POLLCOFENTAILLE.Height = 294;
                if (jasl >= 320)
                {
                    if (jash < 320)
                    {
                        if (jash >= 240)
                        {
                            POLLCOFENTAILLE.Width = 320;
                            POLLCOFENTAILLE.Height = 214;
                        }
                    }
                    else if (jasl == 320)
                    {
                        POLLCOFENTAILLE.Width = 320;
                        POLLCOFENTAILLE.Height = 294;
                    }
                }

                break;
        }

        Resultat = POLLCOFENTAILLE;
        return Resultat;
    }
    
    /// <summary> POLLCOFENPOSITIONNE </summary>
    public static void POLLCOFENPOSITIONNE(int Xox, int Xoy, Form Xfen)
    {
        int xsX, xsY;
        int decx, decy;
        byte FPollReduit;

        xsX = Screen.PrimaryScreen.Bounds.Width;
        xsY = Screen.PrimaryScreen.Bounds.Height;
        // decx and decy are the largest left and top values that keep the whole form on screen.
        // They are negative when the form is larger than the screen.
        decx = xsX - Xfen.Width;
        decy = xsY - Xfen.Height;


        // positione la fenetre en fonction de la resolution
        // xox,xoy = code de positionnement (-3 défaut, -2=max full ecran,-1=centré,0=gauche haut)
        if (Xox == -3 || Xoy == -3)
        {
            // par défaut
            if (PollPda == true)
            {
                // en fonction du type de rendu (pda=plein fenetre, autre gauche haut)
                Xox = -2;
                Xoy = -2;
            }
            else
            {
                Xox = 0;
                Xoy = 0;
            }
        }

        // A code below -2 that was not the -3 default is treated as 0, meaning top left.
        if (Xox < -2)
        {
            Xox = 0;
        }

        if (Xoy < -2)
        {
            Xoy = 0;
        }

        // limite par rapport a la taille
        if (Xox > decx)
        {
            // This limit is applied before the -2 and -1 codes are handled. Example: a form 10
            // pixels wider than the screen gives decx = -10, so a requested -1 becomes -10 here
            // and ends as 0 after the final limit below.
            Xox = decx;
        }

        if (Xoy > decy)
        {
            Xoy = decy;
        }

        // si ok en max, alors max sinon cas et petite taille
        if (Xox == -2 || Xoy == -2)
        {
            // fenetre standard -> plein ecran
            FPollReduit = POLLCOFENTAILLE().Width == 320 ? (byte)1 : (byte)0;
            // Full screen is kept only when the screen matches the size type exactly: 320x240 for
            // the 320-wide type, 240x320 otherwise. On any other screen the request becomes
            // centred. Both coordinates are set together, so one -2 affects both axes.
            if (FPollReduit == 1)
            {
                if (xsX != 320 || xsY != 240)
                {
                    // normal mais incorrect -> centré
                    Xox = -1;
                    Xoy = -1;
                }
                else
                {
                    Xox = -2;
                    Xoy = -2;
                }
            }
            else
            {
                if (xsX != 240 || xsY != 320)
                {
                    Xox = -1;
                    Xoy = -1;
                }
                else
                {
                    Xox = -2;
                    Xoy = -2;
                }
            }
        }

        // After the block above, both coordinates are -2 whenever either one was, so checking only
        // Xox is enough to decide on maximising.
        if (Xox == -2)
        {
            Xfen.WindowState = FormWindowState.Maximized;
        }
        else
        {
            if (Xox == -1)
            {
                // Centring example: a screen 800 wide and a form 240 wide give (800 - 240) / 2 =
                // 280.
                Xox = (int)Math.Round((xsX - Xfen.Width) / 2d);
            }

            // Negative offsets, which come from centring or limiting a form larger than the
            // screen, are set to 0 so the form's top-left corner stays visible.
            if (Xox < 0)
            {
                Xox = 0;
            }

            if (Xoy == -1)
            {
                Xoy = (int)Math.Round((xsY - Xfen.Height) / 2d);
            }

            if (Xoy < 0)
            {
                Xoy = 0;
            }

            Xfen.Left = Xox;
            Xfen.Top = Xoy;
        }
    }

    internal static bool POLLCOMODIFSTYLE(IntPtr Hwndfen, int addstyle, int removestyle)
    {
        // Adds or removes style bits of a native window, only on PDA builds and only for a
        // non-zero handle. addstyle wins: removestyle is used only when addstyle is 0.
        bool Resultat = false;
        int styledg;
        if (PollPda == true && Hwndfen != IntPtr.Zero)
        {
            try
            {
                styledg = GetWindowLong(Hwndfen, WTypes.GWL_STYLE); // WTypes.GWL_STYLE=-16
                if (addstyle != 0)
                {
                    SetWindowLong(Hwndfen, WTypes.GWL_STYLE, styledg | addstyle);
                }
                else
                {
                    SetWindowLong(Hwndfen, WTypes.GWL_STYLE, styledg & ~removestyle);
                }

                // Calling SetWindowPos with the frame-changed flag, and without moving, resizing
                // or changing z-order, makes the new style take effect.
                SetWindowPos(Hwndfen, IntPtr.Zero, 0, 0, 0, 0, WTypes.SWP_NOZORDER + WTypes.SWP_NOMOVE +
                                                               WTypes.SWP_NOSIZE +
                                                               WTypes.SWP_FRAMECHANGED);

                // The result reports only that no exception was thrown; the return values of the
                // native calls are not checked.
                Resultat = true;
            }
            catch
            {
            }
        }

        return Resultat;
    }

    internal static void POLLCOSIP(bool onoff)
    {
        // Shows or hides the soft input panel on PDA builds. InputPanelborder is 0 for no border,
        // 1 when the panel had a border at init, 2 when this method added one, and 255 when
        // unknown. A border is added only if the panel had none and removed only if this method
        // added it, so a border the panel had at init is never removed here.
        if (PollPda)
        {
            if (onoff == true)
            {
                SipShowIM(1); // SIPF_ON
                if (InputPanelHandle != IntPtr.Zero)
                {
                    try
                    {
                        if (InputPanelborder == 0)
                        {
                            POLLCOMODIFSTYLE(InputPanelHandle, WTypes.WS_BORDER, 0);
                            InputPanelborder = 2;
                        }
                    }
                    catch
                    {
                    }
                }
            }
            else
            {
                SipShowIM(0); // SIPF_OFF
                if (InputPanelHandle != IntPtr.Zero)
                {
                    try
                    {
                        if (InputPanelborder == 2)
                        {
                            InputPanelborder = 0;
                            POLLCOMODIFSTYLE(InputPanelHandle, 0, WTypes.WS_BORDER);
                        }
                    }
                    catch
                    {
                    }

                    // When hiding, the panel is moved back to the position saved by POLLCOSIPINIT,
                    // which undoes any move made by POLLCOSIPPOSL.
                    SetWindowPos(InputPanelHandle, IntPtr.Zero, InputPanelRect.left, InputPanelRect.top, 0, 0, WTypes.SWP_NOSIZE);
                }
            }
        }
    }

    public static void POLLCOSIPFERME()
    {
        // Hides the panel and restores its saved border state and position through the shared hide
        // path.
        POLLCOSIP(false);
    }

    /// <summary> POLLCOSIPVIS </summary>
    public static bool POLLCOSIPVIS()
    {
        // Off PDA, or when no panel window was found, this returns false without querying any
        // window.
        bool Resultat = false;
        if (PollPda == true && InputPanelHandle != IntPtr.Zero)
        {
            Resultat = IsWindowVisible(InputPanelHandle);
        }

        return Resultat;
    }
    
    //POSITION DU SIP AU DESSUS OU EN DESSOUS DU TEXTE EN FONCTION DE SES COORDONEES
    //PosfenLeft=-1 -> idem a a gauche du cbedit sinon ajust a gauche/droite si pas assez de place a gauche
    /// <summary> POLLCOSIPPOSL </summary>
    public static void POLLCOSIPPOSL(int PosfenLeft, object Formobjet)
    {
        // Places the input panel next to a TextBox, then shows it. The panel is moved only when
        // Formobjet is a TextBox whose native handle can be found and the saved panel height is
        // positive; otherwise it is just shown where it is.
        int sipgauche, siphaut, sipbas, sipdroite, DecalsipinitY;
        int textgauche, textframewidth, texthaut, textframehaut;
        IntPtr hdlobjet;
        Pollrect objrect = default;
        if (PollPda)
        {
            if (InputPanelHandle != IntPtr.Zero)
            {
                // Values below -1 become 0. -1 means align with the text box, and any other value
                // is a requested left edge.
                if (PosfenLeft < -1)
                {
                    PosfenLeft = 0;
                }

                textframehaut = -1; //la taille totale du cbedit
                texthaut = -1; //le label
                textgauche = -1; //le label
                textframewidth = -1; //la taille totale du cbedit
                // Sizes come from the rectangle saved by POLLCOSIPINIT: sipbas holds the panel
                // height and sipdroite its width.
                sipbas = InputPanelRect.bottom - InputPanelRect.top; //hauteur de la fenetre sip
                sipdroite = InputPanelRect.right - InputPanelRect.left;
                if (sipbas > 0)
                {
                    if (Formobjet is TextBox)
                    {
                        var objtext = (TextBox)Formobjet;

                        // Setting Capture makes the control the mouse-capture window, so
                        // GetCapture returns its native handle. Capture is released right after.
                        objtext.Capture = true;
                        hdlobjet = GetCapture();
                        objtext.Capture = false;

                        if (hdlobjet != IntPtr.Zero)
                        {
                            GetWindowRect(hdlobjet, ref objrect);
                            textframehaut = objrect.bottom - objrect.top; //ok
                            texthaut = objrect.top;
                            textgauche = objrect.left;
                            textframewidth = objrect.right - objrect.left;
                        }
                    }

                    if (textframehaut > 0 && texthaut >= 0)
                    {
                        // Inside this block, siphaut holds the screen height and sipgauche the
                        // screen width.
                        var screenRectangle = Screen.PrimaryScreen.Bounds;
                        siphaut = screenRectangle.Height;
                        sipgauche = Screen.PrimaryScreen.Bounds.Width;
                        if (PosfenLeft == -1)
                        {
                            // For -1, the panel's left edge is aligned with the box if the panel
                            // then fits on screen. Otherwise its right edge is aligned with the
                            // box's right edge when that is far enough right, and failing that it
                            // goes to 0. Example: screen 240, panel 240, box at 10 and 100 wide:
                            // 250 > 240, then 110 < 240, so left is 0.
                            if (textgauche + sipdroite <= sipgauche)
                            {
                                PosfenLeft = textgauche;
                            }
                            else
                            {
                                if (textgauche + textframewidth >= sipdroite)
                                {
                                    PosfenLeft = textgauche + textframewidth - sipdroite;
                                }
                                else
                                {
                                    PosfenLeft = 0;
                                }
                            }
                        }
                        else
                        {
                            // An explicit left edge that would push the panel past the right side
                            // of the screen is replaced by 0.
                            if (PosfenLeft + sipdroite > sipgauche)
                            {
                                PosfenLeft = 0;
                            }
                        }

                        // The panel goes below the box when it fits there, otherwise above it if
                        // there is room. It is moved only when one of these works and the screen
                        // is taller than box plus panel. Example: screen 320, panel 80, box top
                        // 200 and 20 high: 300 < 320, so the panel goes at 220.
                        DecalsipinitY = -1;
                        if (siphaut > textframehaut + sipbas) //mettre sous le cbedit
                        {
                            if (texthaut + textframehaut + sipbas < siphaut)
                            {
                                DecalsipinitY = texthaut + textframehaut;
                            }
                            else
                            {
                                if (texthaut > sipbas)
                                {
                                    DecalsipinitY = texthaut - sipbas;
                                }
                            }

                            if (DecalsipinitY >= 0)
                            {
                                SetWindowPos(InputPanelHandle, IntPtr.Zero, PosfenLeft, DecalsipinitY, 0, 0, WTypes.SWP_NOSIZE);
                            }
                        }
                    }
                }
            }

            // On PDA builds the panel is shown whether or not it was moved.
            POLLCOSIP(true);
        }
    }

    /// <summary> POLLCOSIPINIT </summary>
    // position initiale du sip
    internal static void POLLCOSIPINIT()
    {
        // The panel state is reset first. Off PDA, or when no window of class SipWndClass exists,
        // the handle therefore stays zero and the border state stays 255.
        InputPanelHandle = IntPtr.Zero;
        InputPanelborder = 255;
        if (PollPda)
        {
            try
            {
                InputPanelHandle = FindWindowW("SipWndClass", null); //trouve le sip si existe
                if (InputPanelHandle != IntPtr.Zero)
                {
                    // This rectangle is the home position and size that POLLCOSIP and
                    // POLLCOSIPPOSL use later.
                    GetWindowRect(InputPanelHandle, ref InputPanelRect);

                    try
                    {
                        // Records whether the panel already had WS_BORDER, so that POLLCOSIP adds
                        // and removes only a border the panel did not have originally.
                        int mystyle = GetWindowLong(InputPanelHandle, WTypes.GWL_STYLE);
                        if ((mystyle & WTypes.WS_BORDER) == WTypes.WS_BORDER)
                        {
                            InputPanelborder = 1;
                        }
                        else
                        {
                            InputPanelborder = 0;
                        }
                    }
                    catch
                    {
                        InputPanelborder = 255;
                    }
                }
            }
            catch
            {
                InputPanelHandle = IntPtr.Zero;
            }
        }
    }

    public static string POLLCOVERSION()
    {
        const string POLLCOVERSION = "DotNet TCP -V1.01-24/03/2016";
        return POLLCOVERSION;
    }
    
    /// <summary> POLLCOBOUTONMULTILIGNES </summary>
    public static void POLLCOBOUTONMULTILIGNES(Button XButton)
    {
    }
    
    /// <summary> POLLCONUMERICUPDOWNFIN </summary>
    public static void POLLCONUMERICUPDOWNFIN(NumericUpDown XNumericUpDown)
    {
        // Gives the control focus if it lacks it, then starts the selection at the end of its
        // text, which leaves the caret after the last character.
        if (!XNumericUpDown.Focused)
        {
            XNumericUpDown.Focus();
        }

        XNumericUpDown.Select(XNumericUpDown.Text.Length, XNumericUpDown.Text.Length); //position a la fin
    }
    
    /// <summary> SUPSLASHFINAL </summary>
    internal static String SUPSLASHFINAL(string lig)
    {
        // Removes one trailing backslash (0x5C) if there is one. Null and empty input come back
        // unchanged and a lone backslash becomes empty. Example: "C:\Data\\" loses only its last
        // backslash.
        if (!String.IsNullOrEmpty(lig))
        {
            if (lig[lig.Length - 1] == 0x005C)
            {
                if (lig.Length == 1)
                {
                    lig = "";
                }
                else
                {
                    lig = lig.Substring(0, lig.Length - 1);
                }
            }
        }
        return lig;
    }

    /// <summary> POLLCOREPEXE </summary>
    public static String POLLCOREPEXE()
    {
        String POLLCOREPEXE;
        // Takes the path of the first module of the running assembly and keeps its directory
        // without a trailing backslash. A module in the root of C: therefore gives "C:", so
        // callers must add a separator before a file name.
        string POLLCOREPEXE_Deb = System.Reflection.Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName;
        string POLLCOREPEXE_Arg = Path.GetDirectoryName(POLLCOREPEXE_Deb);
        POLLCOREPEXE_Arg = SUPSLASHFINAL(POLLCOREPEXE_Arg);
        POLLCOREPEXE = POLLCOREPEXE_Arg;
        return POLLCOREPEXE;
    }
    
    // Conversion adresse IP en octets
    // retour adresse IP formatée ou vide si erreur

    public static string POLLCOIPOK(string adresseIp, ref byte chp1b, ref byte chp2b, ref byte chp3b, ref byte chp4b)
    {
        chp2b = 0;
        chp3b = 0;
        chp4b = 0;

        bool isAdresseOK = false;
        if (!String.IsNullOrEmpty(adresseIp))
        {
            string chp1 = "",
            chp2 = "",
            chp3 = "",
            chp4 = "";
            // chps counts the fields. Each '.' moves to the next field, spaces are dropped, digits
            // go onto the current field, and any other character sets chps to 5, which fails the
            // final check. Example: "192.168. 1.20" gives 192, 168, 1 and 20 with chps 4, while
            // "1.2.3" and "1.2.3.4.5" are rejected.
            int chps = 1;
            for (int b = 1; b <= adresseIp.Length; b++)
                switch (adresseIp[b - 1])
                {
                    case '.':
                    {
                        chps++;
                        break;
                    }
                    case ' ':
                    {
                        break;
                    }
                    case '0':
                    case '1':
                    case '2':
                    case '3':
                    case '4':
                    case '5':
                    case '6':
                    case '7':
                    case '8':
                    case '9':
                        switch (chps)
                        {
                            case 1:
                            {
                                chp1 += adresseIp[b - 1];
                                break;
                            }
                            case 2:
                            {
                                chp2 += adresseIp[b - 1];
                                break;
                            }
                            case 3:
                            {
                                chp3 += adresseIp[b - 1];
                                break;
                            }
                            case 4:
                            {
                                chp4 += adresseIp[b - 1];
                                break;
                            }
                        }

                        break;
                    default:
                    {
                        chps = 5;
                        break;
                    }
                }

            // Exactly three dots and four non-empty fields are required.
            if (chps == 4 && chp1 != "" && chp2 != "" &&
                chp3 != "" && chp4 != "")
            {
                // Decode adresse
                bool chreadOk = byte.TryParse(chp1, out chp1b);
                if (chreadOk)
                {
                    chreadOk = byte.TryParse(chp2, out chp2b);
                }

                if (chreadOk)
                {
                    chreadOk = byte.TryParse(chp3, out chp3b);
                }

                if (chreadOk)
                {
                    chreadOk = byte.TryParse(chp4, out chp4b);
                }

                // Retape
                if (chreadOk)
                {
                    // Rebuilding the text from the parsed bytes removes leading zeros and spaces.
                    // This is how POLLCOLITFICPARPROXY detects that an address was corrected.
                    chp1 = chp1b.ToString();
                    chp2 = chp2b.ToString();
                    chp3 = chp3b.ToString();
                    chp4 = chp4b.ToString();
                    adresseIp = chp1 + "." + chp2 + "." + chp3 + "." + chp4;
                    isAdresseOK = true;
                }
            }
        }

        // On failure the result is an empty string and the last three octets are set to zero.
        if (isAdresseOK == false)
        {
            chp2b = 0;
            chp3b = 0;
            chp4b = 0;
            adresseIp = "";
        }

        return adresseIp;
    }

    /// <summary> POLLCOVERIFIPOK </summary>
    public static string POLLCOVERIFIPOK(string adresseIP, byte Mode)
    {
        string POLLCOVERIFIPOK;
        byte chp1b = 0, chp2b = 0, chp3b = 0, chp4b = 0;
        /*
        Mode : 0=tous
            1=sans les broadcast (255)
            2=sans 0.0.0.0
            3=sans les 2 broadcast
        */

        if (Mode > 3)
        {
            Mode = 0;
        }

        string chpc = POLLCOIPOK(adresseIP, ref chp1b, ref chp2b, ref chp3b, ref chp4b);
        if (!String.IsNullOrEmpty(chpc))
        {
            switch (Mode)
            {
                case 1:
                {
                    if (chp1b == 255 && chp2b == 255 && chp3b == 255 && chp4b == 255)
                    {
                        chpc = "#";
                    }

                    break;
                }
                case 2:
                {
                    if (chp1b == 0 && chp2b == 0 && chp3b == 0 && chp4b == 0)
                    {
                        chpc = "#";
                    }

                    break;
                }
                case 3:
                {
                    if (chp1b == 255 && chp2b == 255 && chp3b == 255 && chp4b == 255)
                    {
                        chpc = "#";
                    }
                    else
                    {
                        if (chp1b == 0 && chp2b == 0 && chp3b == 0 && chp4b == 0)
                        {
                            chpc = "#";
                        }
                    }

                    break;
                }
            }
        }

        POLLCOVERIFIPOK = chpc;
        return POLLCOVERIFIPOK;
    }
    
    // renvoi 0 ecriture possible, 1 lecture seule, 2 pas de fic ou erreur d'acces
    /// <summary> POLLCOLITLECTSEULEFIC </summary>
    internal static byte POLLCOLITLECTSEULEFIC(string PathNomfic)
    {
        FileInfo InfoFichier;
        byte Resultat = 2;
        int jai;
        
        try
        {
            // recherche deja creee
            InfoFichier = new FileInfo(PathNomfic);
            // Reading Length throws when the path names no existing file. That skips to the catch
            // and leaves the result at 2.
            jai = (int)InfoFichier.Length;
            if (jai >= 0)
            {
                if ((InfoFichier.Attributes & System.IO.FileAttributes.ReadOnly) ==
                    System.IO.FileAttributes.ReadOnly)
                {
                    Resultat = 1;
                }
                else
                {
                    Resultat = 0;
                }
            }
        }
        catch
        {
            //fichier pas trouve
        }

        return Resultat;
    }
    
    // renvoi 0 etait en ecriture, 1 etait en lecture seule, 2 pas de fic ou erreur d'acces, 3 erreur de modification
    /// <summary> POLLCOECRITLECTSEULEFIC </summary>
    internal static byte POLLCOECRITLECTSEULEFIC(string PathNomfic, bool LectSeule)
    {
        FileInfo InfoFichier = null;
        System.IO.FileAttributes Lesattributsracine = System.IO.FileAttributes.Normal;
        byte Resultat = 2;
        int jai;
        
        try
        {
            // recherche deja creee
            InfoFichier = new FileInfo(PathNomfic);
            jai = (int)InfoFichier.Length;
            if (jai >= 0)
            {
                // Copies the listed attribute flags, which leave out ReadOnly. Writing them back
                // later clears read-only and keeps these other flags.
                Lesattributsracine = InfoFichier.Attributes & System.IO.FileAttributes.Hidden;
                Lesattributsracine |= InfoFichier.Attributes & System.IO.FileAttributes.System;
                Lesattributsracine |= InfoFichier.Attributes & System.IO.FileAttributes.Directory;
                Lesattributsracine |= InfoFichier.Attributes & System.IO.FileAttributes.Archive;
                Lesattributsracine |= InfoFichier.Attributes & System.IO.FileAttributes.Device;
                Lesattributsracine |= InfoFichier.Attributes & System.IO.FileAttributes.Normal;
                Lesattributsracine |= InfoFichier.Attributes & System.IO.FileAttributes.Temporary;
                Lesattributsracine |= InfoFichier.Attributes & System.IO.FileAttributes.SparseFile;
                Lesattributsracine |= InfoFichier.Attributes & System.IO.FileAttributes.ReparsePoint;
                Lesattributsracine |= InfoFichier.Attributes & System.IO.FileAttributes.Compressed;
                Lesattributsracine |= InfoFichier.Attributes & System.IO.FileAttributes.Offline;
                Lesattributsracine |= InfoFichier.Attributes & System.IO.FileAttributes.NotContentIndexed;
                Lesattributsracine |= InfoFichier.Attributes & System.IO.FileAttributes.Encrypted;
                if ((InfoFichier.Attributes & System.IO.FileAttributes.ReadOnly) ==
                    System.IO.FileAttributes.ReadOnly)
                {
                    Resultat = 1;
                }
                else
                {
                    Resultat = 0;
                }
            }
        }
        catch
        {
            //fichier pas trouve
        }

        // Only an existing file is changed. Read-only is set only if the file was writable and
        // cleared only if it was read-only, so the return value reports the state before the call.
        if (Resultat != 2)
        {
            try
            {
                if (LectSeule == true)
                {
                    if (Resultat == 0)
                    {
                        InfoFichier.Attributes = InfoFichier.Attributes | System.IO.FileAttributes.ReadOnly;
                    }

                }
                else
                {
                    if (Resultat == 1)
                    {
                        InfoFichier.Attributes = Lesattributsracine;
                    }
                }
            }
            catch
            {
                // A failed attribute change reports 3 in place of the earlier state.
                Resultat = 3;
            }
        }

        // et on sort
        return Resultat;
    }

    /// <summary> POLLCOTAILLEFIC </summary>
    public static int POLLCOTAILLEFIC(string pathnomfic)
    {
        int POLLCOTAILLEFIC;
        FileInfo InfoFichier;
        int Resultat;
        
        // renvoi -1 pas de fic ou erreur d'acces
        try
        {
            // recherche deja creee
            InfoFichier = new FileInfo(pathnomfic);
            // A missing file makes Length throw, which gives -1. The long length is narrowed to
            // int, and a negative result is also reported as -1.
            Resultat = (int)InfoFichier.Length;
            if (Resultat < 0)
            {
                Resultat = -1;
            }
        }
        catch
        {
            Resultat = -1;
        }

        POLLCOTAILLEFIC = Resultat;
        return POLLCOTAILLEFIC;
    }
    
    /// <summary> POLLCOEFFACEFIC </summary>
    public static bool POLLCOEFFACEFIC(string pathnomfic)
    {
        int Resultat;
        // Returns true when the file is gone afterwards, either because it never existed (Length
        // throws) or because it was deleted. Only a failed attribute reset or delete returns
        // false.
        FileInfo InfoFichier = new FileInfo(pathnomfic);
        bool POLLCOEFFACEFIC;
        try
        {
            // recherche deja creee
            Resultat = (int)InfoFichier.Length;
        }
        catch
        {
            Resultat = -1;
        }

        if (Resultat >= 0)
        {
            try
            {
                // Attributes are reset to Normal before deleting, because FileInfo.Delete refuses
                // a read-only file.
                InfoFichier.Attributes = System.IO.FileAttributes.Normal;
                InfoFichier.Delete();
            }
            catch
            {
                Resultat = -2;
            }

            if (Resultat == -2)
            {
                POLLCOEFFACEFIC = false;
            }
            else
            {
                POLLCOEFFACEFIC = true;
            }
        }
        else
        {
            POLLCOEFFACEFIC = true;
        }

        return POLLCOEFFACEFIC;
    }

    /// <summary> POLLCOECRITLIGFIC </summary>
    public static bool POLLCOECRITLIGFIC(string pathnomfic, string ligne)
    {
        bool POLLCOECRITLIGFIC;
        try
        {
            // Opens in append mode, which creates the file if needed. It writes one line with a
            // line terminator and closes the file on every call; any exception while opening or
            // writing returns false.
            StreamWriter pfh = new StreamWriter(pathnomfic, true);
            pfh.WriteLine(ligne);
            pfh.Close();
            POLLCOECRITLIGFIC = true;
        }
        catch
        {
            POLLCOECRITLIGFIC = false;
        }

        return POLLCOECRITLIGFIC;
    }
    
    // Buffer of the last sound played asynchronously, kept pinned while it plays.
    private static GCHandle sonAsyncEpingle;

    // Asynchrone = false : attend la fin du son avant de sortir

    /// <summary> POLLCOEXECWAVMEM </summary>
    internal static bool POLLCOEXECWAVMEM(byte[] BufferWav, bool Asynchrone)
    {
        // A null buffer returns false without playing anything.
        bool Resultat = true;
        if (BufferWav == null)
        {
            Resultat = false;
        }

        if (Resultat)
        {
            try
            {
                // For asynchronous playback the new buffer is pinned and stored before it plays.
                // The previously pinned buffer is freed only after the new play call has been
                // made. Synchronous calls leave the stored handle untouched.
                GCHandle ancien = sonAsyncEpingle;
                if (Asynchrone)
                    sonAsyncEpingle = GCHandle.Alloc(BufferWav, GCHandleType.Pinned);
                // PDA builds go through PlaySoundX and others through PlaySoundPC, with the same
                // flag values in both cases.
                if (PollPda == true)
                {
                    if (Asynchrone == false)
                    {
                        // DoEvents before and after the blocking call lets pending window messages
                        // be handled around the wait.
                        System.Windows.Forms.Application.DoEvents();
                        Resultat = PlaySoundX(BufferWav, IntPtr.Zero, 6); // SND_NODEFAULT + SND_MEMORY
                        System.Windows.Forms.Application.DoEvents();
                    }
                    else
                    {
                        Resultat = PlaySoundX(BufferWav, IntPtr.Zero, 7); // SND_ASYNC + SND_NODEFAULT + SND_MEMORY
                    }
                }
                else
                {
                    if (Asynchrone == false)
                    {
                        System.Windows.Forms.Application.DoEvents();
                        Resultat = PlaySoundPC(BufferWav, 6); // SND_NODEFAULT + SND_MEMORY
                        System.Windows.Forms.Application.DoEvents();
                    }
                    else
                    {
                        Resultat = PlaySoundPC(BufferWav, 7); // SND_ASYNC + SND_NODEFAULT + SND_MEMORY
                    }
                }
                if (Asynchrone && ancien.IsAllocated)
                    ancien.Free();
            }
            catch
            {
                Resultat = false;
            }
        }

        return Resultat;
    }
}
