/*
 * Exposes a static front end for the polling routines in FpollExecute, mostly as thin wrappers
 * that pass their arguments straight through. The main logic of its own is in
 * POLLCO_FICPARAMPROXY, which checks the station, host, port and proxy settings in a fixed order,
 * stops at the first failure with a numbered code, and rewrites the parameter file as key=value
 * lines. POLLCO_LITFICPARAMPROXY reads that file back and folds the IP or DNS value into one
 * output. POLLCO_FENPARAMETRES makes sure a file exists before it opens the settings dialog. The
 * static constructor runs the class constructors of the units this class calls into.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.CompilerServices;

namespace FpollPrincipal.Units {
  public sealed class FpollPrincipal {

    /// <summary>
    /// Each colour, window and beep wrapper returns exactly what the matching FpollExecute routine
    /// returns.
    /// </summary>
    public static Color POLLCO_INPUTBACKCOLOR(byte Mode, Color InputBackColor) {
      return  FpollExecute.Units.FpollExecute.POLLCOINPUTBACKCOLOR(Mode, InputBackColor);
    }

    public static Color POLLCO_BOUTONSBACKCOLOR(byte Mode, Color BtnBackColor) {
      return  FpollExecute.Units.FpollExecute.POLLCOBOUTONSBACKCOLOR(Mode, BtnBackColor);
    }

    public static Color POLLCO_FONDBACKCOLOR(byte Mode, Color FondBackColor) {
      return  FpollExecute.Units.FpollExecute.POLLCOFONDBACKCOLOR(Mode, FondBackColor);
    }

    public static void POLLCO_DEBDHFIGE(bool Fige) {
      FpollExecute.Units.FpollExecute.POLLCODEBDHFIGE(Fige);
    }

    /// <summary>
    /// Passes every UI control and connection setting unchanged, and returns FpollExecute's byte
    /// result as is.
    /// </summary>
    public static byte POLLCO_LANCEMENTPROXY2(Label XlabelInfo, Label XlabelCompteur, ProgressBar Xprogressbarcompteur, TextBox XeditPasse, string Xhost, int Xport, string Xlogin
       , string XrepTravail, string Xscript, byte Xnumdeb, byte Xnumfin, byte Xfuseau, byte Xnumstat, byte XproxyActif, string XproxyServeur, int XproxyPort, string XproxyLogin, string XproxyPasse, byte XproxyMode
       ) {
      return  FpollExecute.Units.FpollExecute.POLLCOLANCEMENTPROXY2(XlabelInfo, XlabelCompteur, Xprogressbarcompteur, XeditPasse, Xhost, Xport, Xlogin
       , XrepTravail, Xscript, Xnumdeb, Xnumfin, Xfuseau, Xnumstat, XproxyActif, XproxyServeur, XproxyPort, XproxyLogin, XproxyPasse, XproxyMode
       );
    }

    /// <summary>
    /// Turns an integer into text for a parameter line, and gives an empty string for negative
    /// values: NTX(5) is "5", NTX(-1) is "". Byte arguments can never hit the empty case.
    /// </summary>
    internal static string NTX(int unchiffre) {
      return  unchiffre < 0 ? "" : unchiffre.ToString();
    }

    /// <summary>
    /// Returns 0 on success. Validation failures return 1 for station number, 2 for host choice, 3
    /// for the IP check, 4 for an empty DNS name, 5 for the TCP port, 6 for the zone value, 7 for
    /// proxy activity, 8 for the proxy port and 9 for proxy mode. A failed write returns 100.
    /// </summary>
    public static byte POLLCO_FICPARAMPROXY(bool XRecreer, string XPathnomficPar, byte Xfuseau, byte XNumStat, string Xlogin
       , byte XHostChoix, string XHostIpOUHostDNS, int XPortTcp, byte XProxyActif, string XProxyServeur, int XProxyPort, string XProxyLogin
       , string XProxyPasse, byte XProxyMode
       ) {
const bool XVrai = true;
      byte Xretour= 0;
      // If rebuilding is not requested and the file already has content, no validation or writing
      // takes place and the method returns 0.
      if( !XRecreer && FpollExecute.Units.FpollExecute.POLLCOTAILLEFIC(XPathnomficPar) <= 0) XRecreer=XVrai;
      if ( XRecreer== XVrai) {
        byte Xnumstatmaxi= 0;
        string Xhostip = "0.0.0.0", Xhostdns = "";
        if( string.IsNullOrEmpty(Xlogin)) Xlogin="Anonyme";
        // The station number must be 1–251 and also no higher than the maximum FpollExecute
        // reports. With a maximum of 20, a value of 30 gives code 1.
        if( XNumStat < 1 || XNumStat > 251) Xretour = 1;
        if( Xretour == 0) {
          Xnumstatmaxi=FpollExecute.Units.FpollExecute.POLLCONUMSTATMAXI(0);
          if( XNumStat > Xnumstatmaxi) Xretour = 1;
        }
        if( Xretour == 0) {
          if( XHostChoix < 1 || XHostChoix > 3) Xretour = 2;
        }
        // The zone value is checked before the host switch, so a bad zone with a valid host still
        // gives 6 and not 3 or 4.
        if( Xretour == 0 && Xfuseau > 1) Xretour = 6;
        if( Xretour == 0) {
          switch( XHostChoix) {
          case 1:
            Xhostip="0.0.0.0";
            Xhostdns="";
            break;
          case 2:
            Xhostip=FpollExecute.Units.FpollExecute.POLLCOVERIFIPOK(XHostIpOUHostDNS, 0);
            // The IP is rejected when the checker returns an empty string or "#".
            if( string.IsNullOrEmpty(Xhostip) || Xhostip == "#") Xretour = 3;
            Xhostdns="";
            break;
          case 3:
            Xhostip="0.0.0.0";
            Xhostdns=XHostIpOUHostDNS;
            if( string.IsNullOrEmpty(Xhostdns)) Xretour = 4;
            break;
          default:
            {
              break;
            }
          }
        }
        if( Xretour == 0) {
          // A port of 0 becomes 12345 and then passes the range check. A value of 40000, or any
          // negative value, gives code 5.
          if( XPortTcp == 0) XPortTcp = 12345;
          if( XPortTcp < 1 || XPortTcp > 30000) Xretour = 5;
        }
        if( Xretour == 0 && XProxyActif > 1) Xretour = 7;
        if( Xretour == 0) {
          // A proxy port of 0 becomes 1080 in the same way, and this happens even when the proxy
          // is inactive, as with the POLLCO_FICPARAM alias.
          if( XProxyPort == 0) XProxyPort = 1080;
          if( XProxyPort < 1 || XProxyPort > 30000) Xretour = 8;
        }
        if( Xretour == 0) {
          if( XProxyMode < 1 || XProxyMode > 2) Xretour = 9;
        }
        if( Xretour == 0) {
          // The proxy password is cut to its first 29 characters before encoding, so a
          // 40-character password is stored from 29.
          if( XProxyPasse != null && XProxyPasse.Length > 29)
            XProxyPasse = XProxyPasse.Substring(0, 29);
          // The proxy is switched off when no server is given. Mode 2 drops back to mode 1 when
          // both the proxy login and the password are empty.
          if( string.IsNullOrEmpty(XProxyServeur) && XProxyActif == 1) XProxyActif = 0;
          if( string.IsNullOrEmpty(XProxyLogin) && string.IsNullOrEmpty(XProxyPasse) && XProxyMode == 2) XProxyMode = 1;
        }
        if( Xretour == 0) {
          // The file is erased first, and then the lines are written in a fixed order. Every write
          // is attempted even after an earlier one fails.
          FpollExecute.Units.FpollExecute.POLLCOEFFACEFIC(XPathnomficPar);
          if( !FpollExecute.Units.FpollExecute.POLLCOECRITLIGFIC(XPathnomficPar, "Fuseau=" + NTX(Xfuseau))) Xretour = 100;
          if( !FpollExecute.Units.FpollExecute.POLLCOECRITLIGFIC(XPathnomficPar, "Numstat=" + NTX(XNumStat))) Xretour = 100;
          if( !FpollExecute.Units.FpollExecute.POLLCOECRITLIGFIC(XPathnomficPar, "Login=" + Xlogin)) Xretour = 100;
          if( !FpollExecute.Units.FpollExecute.POLLCOECRITLIGFIC(XPathnomficPar, "Hostchoix=" + NTX(XHostChoix))) Xretour = 100;
          if( !FpollExecute.Units.FpollExecute.POLLCOECRITLIGFIC(XPathnomficPar, "HostIp=" + Xhostip)) Xretour = 100;
          if( !FpollExecute.Units.FpollExecute.POLLCOECRITLIGFIC(XPathnomficPar, "HostDNS=" + Xhostdns)) Xretour = 100;
          if( !FpollExecute.Units.FpollExecute.POLLCOECRITLIGFIC(XPathnomficPar, "PortTcp=" + NTX(XPortTcp))) Xretour = 100;
          if( !FpollExecute.Units.FpollExecute.POLLCOECRITLIGFIC(XPathnomficPar, "ProxyActif=" + NTX(XProxyActif))) Xretour = 100;
          if( !FpollExecute.Units.FpollExecute.POLLCOECRITLIGFIC(XPathnomficPar, "ProxyServeur=" + XProxyServeur)) Xretour = 100;
          if( !FpollExecute.Units.FpollExecute.POLLCOECRITLIGFIC(XPathnomficPar, "ProxyPort=" + NTX(XProxyPort))) Xretour = 100;
          if( !FpollExecute.Units.FpollExecute.POLLCOECRITLIGFIC(XPathnomficPar, "ProxyLogin=" + XProxyLogin)) Xretour = 100;
          // Only the password goes through POLLCOENCODEMODE, and the other values are written as
          // they are.
          if( !FpollExecute.Units.FpollExecute.POLLCOECRITLIGFIC(XPathnomficPar, "ProxyPasse=" + FpollExecute.Units.FpollExecute.POLLCOENCODEMODE(XProxyPasse))) Xretour = 100;
          if( !FpollExecute.Units.FpollExecute.POLLCOECRITLIGFIC(XPathnomficPar, "ProxyMode=" + NTX(XProxyMode))) Xretour = 100;
          // Any failed write erases the whole file, so a partial file is not left behind.
          if( Xretour == 100) FpollExecute.Units.FpollExecute.POLLCOEFFACEFIC(XPathnomficPar);
        }
      }
      return  Xretour;
    }
   /* alias de POLLCO_FICPARAMPROXY */
    public static byte POLLCO_FICPARAM(bool XRecreer, string XPathnomficPar, byte Xfuseau, byte XNumStat, string Xlogin
       , byte XHostChoix, string XHostIpOUHostDNS, int XPortTcp
       ) {
      // Calls the proxy version with the proxy off, an empty server, port 0 (which becomes 1080),
      // empty credentials and mode 1.
      return  POLLCO_FICPARAMPROXY(XRecreer, XPathnomficPar, Xfuseau, XNumStat, Xlogin
       , XHostChoix, XHostIpOUHostDNS, XPortTcp, 0, "", 0, ""
       , "", 1
       );
    }

    public static byte POLLCO_FENPARAMETRES(int XPosOx, int XPosOy, string XPathnomficPar) {
      byte Xretour= 0;
      // Because rebuilding is off, this only creates a default file when the file is missing or
      // empty. The defaults are zone 1, the maximum station number, login "Anonyme", host choice 1
      // and port 12345.
      Xretour=POLLCO_FICPARAM(false, XPathnomficPar, 1, FpollExecute.Units.FpollExecute.POLLCONUMSTATMAXI(0), "", 1, "", 0
       );
      // The dialog opens only when the file check or creation returns 0. It is shown modally and
      // then disposed.
      if( Xretour == 0) {
        FpollParametres.FormPollParametres Form_Parametres = new FpollParametres.FormPollParametres();
        Form_Parametres.PosOx=XPosOx;
        Form_Parametres.PosOy=XPosOy;
        Form_Parametres.PathNomFicParam=XPathnomficPar;
        Form_Parametres.ShowDialog();
        Form_Parametres.Dispose();
      }
      return  Xretour;
    }

    public static byte POLLCO_FENTAILLEFIXE(byte TypeFen) {
      return  FpollExecute.Units.FpollExecute.POLLCOFENTAILLEFIXE(TypeFen);
    }

    public static byte POLLCO_FENBORDURE(byte XBordure) {
      return  FpollExecute.Units.FpollExecute.POLLCOFENBORDURE(XBordure);
    }
   /* XDemande = 1 --> Pose de la demande ; 0 Arret */
    public static bool POLLCO_STOPDEMANDE(byte XDemande) {
      // A value of 0 clears the stop flag. A value of 1 sets the flag only when POLLCOETATPASSE
      // returns true, and otherwise clears it. Any other value leaves the flag as it is. Either
      // way, the current flag is returned.
      switch( XDemande) {
      case 0:
        FpollExecute.Units.FpollExecute.Xstopdemande=false;
        break;
      case 1:
        if( !FpollExecute.Units.FpollExecute.POLLCOETATPASSE()) FpollExecute.Units.FpollExecute.Xstopdemande=false;
        else FpollExecute.Units.FpollExecute.Xstopdemande=true;
        break;
      }
      return  FpollExecute.Units.FpollExecute.Xstopdemande;
    }

    public static byte POLLCO_LITFICPARAMPROXY(string XPathNomFicPar, ref byte XFuseau, ref byte XNumStat, ref string Xlogin
       , ref byte XHostChoix, ref string XHostIpOUHostDNS, ref int XPortTcp, ref byte XProxyActif, ref string XProxyServeur, ref int XProxyPort, ref string XProxyLogin
       , ref string XProxyPasse, ref byte XProxyMode
       ) {
      byte Xretour= 0;
      string Xhostip = null, Xhostdns = null;
      // The IP and DNS values are read into locals, and then only one of them is passed back,
      // depending on the host choice.
      Xretour=FpollExecute.Units.FpollExecute.POLLCOLITFICPARPROXY(XPathNomFicPar, ref XFuseau, ref XNumStat, ref Xlogin, ref XHostChoix, ref Xhostip, ref Xhostdns, ref XPortTcp, ref XProxyActif, ref XProxyServeur, ref XProxyPort, ref XProxyLogin
       , ref XProxyPasse, ref XProxyMode
       );
      // Choice 1 gives an empty host, choice 2 gives the IP, and any other value gives the DNS
      // name.
      if( XHostChoix == 1) XHostIpOUHostDNS="";
      else if( XHostChoix == 2) XHostIpOUHostDNS=Xhostip;
      else XHostIpOUHostDNS=Xhostdns;
      return  Xretour;
    }

    public static byte POLLCO_BEEP(byte XMasqueBeep) {
      return  FpollExecute.Units.FpollExecute.POLLCOBEEPMASQUE(XMasqueBeep);
    }
public static void iu() {
}
/// <summary>
/// Forces the static initialisers of the four listed types to run before this class's own setup
/// call, iu.
/// </summary>
static FpollPrincipal() { RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
RuntimeHelpers.RunClassConstructor(typeof(FPollTransmission.Units.FPollTransmission).TypeHandle);
RuntimeHelpers.RunClassConstructor(typeof(FpollExecute.Units.FpollExecute).TypeHandle);
RuntimeHelpers.RunClassConstructor(typeof(FpollParametres.Units.FpollParametres).TypeHandle);
  iu();
}
  }
}
