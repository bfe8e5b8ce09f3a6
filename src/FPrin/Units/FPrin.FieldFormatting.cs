/*
 * Formatting and signature-file helpers for field output. It computes display widths for choice
 * and numeric fields, pads decimals, builds dates from pattern letters, and pads or cuts text. It
 * also turns a date-time string into a base-36 code of at least seven characters, caching the day
 * part in the FDeclar globals VG_GDateprec/VG_GDatepreci. ENREGFICSIGNATURE builds a
 * 2120-character line (14-character key, six zeros, 2100 NUL-padded signature characters) and
 * stores it through FICSIGNATURE_ENREGISTRER. It returns a "-SIGD"+date-time or "-SIGE" tag, which
 * LITFICSIGNATURE later parses and resolves through FICSIGNATURE_LECTURE.
 * LIREUNCHAMPPREMLIGFICHIER reads one field from the first 435-character record of a per-menu data
 * file.
 */
using System;
using System.Windows.Forms;

namespace FPrin.Units
{

  public sealed partial class FPrin
  {
    /// <summary>
    /// Returns the longest run of characters counted after a '%' and before the next '+' or the
    /// end; null or empty input gives 0. Example "a%ab+%abcd": the 'a' before '%' is not counted,
    /// the first segment gives 2 at '+', the last gives 4 at the end, result 4.
    /// </summary>
    internal static int CHAMPCHOIX_LGMAX(string ValeurProp)
    {
	int i;
	int imax;
	int n;
	int CHAMPCHOIX_LGMAX;
	bool s;

      // longueur max des valeurs = celles des items (ou des paramètres %)
      imax = 0;
      // A null ValeurProp is treated as length 0, so the scan is skipped and 0 is returned.
      i = (ValeurProp == null? 0: ValeurProp.Length);
      if ( i > 0 )
      {
        n = 0;
        s = false;
	{
	  // Runs C13 from 1 to i, indexing the string 1-based with C13 - 1.
	  int B6 = i;
	  int Cf13 = 1, C13 = Cf13;
	  if (B6 >= C13)
	  {
	    B6++;
	    do
	    {
	      switch(ValeurProp[C13 - 1])
	      {
		// A second '%' inside a segment restarts the count rather than adding to it.
		case '%':
				  s = true;
				  n = 0;
				  break;
		case '+':
				  {
				    if ( n > imax )
				      imax = n;
				    n = 0;
				    // After '+', characters are ignored until another '%' turns counting back on.
				    s = false;
				  }
				  break;
		default:
				  if ( s )
				    n ++;
				  break;
	      } // switch
	    }
	    while ( !( ++ C13 == B6) );
	  } // { FOR }
	}
        // Closes the last segment, which has no trailing '+'.
        if ( n > imax )
          imax = n;
      }
      CHAMPCHOIX_LGMAX = imax;
      return CHAMPCHOIX_LGMAX;
    } // CHAMPCHOIX_LGMAX

    /// <summary>
    /// Width of a numeric field: length of ValeurMax (at least 1), plus one separator character
    /// unless FormatPoint is 1, plus NbDeci. Example "999", NbDeci 2: FormatPoint 0 gives 3+1+2 =
    /// 6, FormatPoint 1 gives 5. NbDeci of 0 or less adds nothing.
    /// </summary>
    internal static int CHAMPENTIEROUDECIMAL_LGMAX(string ValeurMax, int NbDeci, int FormatPoint)
    {
	int i;
	int CHAMPENTIEROUDECIMAL_LGMAX;

      i = (ValeurMax == null?  0: ValeurMax.Length);
      if ( i == 0 )
        i = 1;

      if ( NbDeci > 0 )
      {
        if ( FormatPoint != 1 )
        {
          // virgule ou point
          i ++;
        }
        i += NbDeci;
      }
      CHAMPENTIEROUDECIMAL_LGMAX = i;
      return CHAMPENTIEROUDECIMAL_LGMAX;
    } // CHAMPENTIEROUDECIMAL_LGMAX

    /// <summary>
    /// Extends champ to NbDeci decimal digits by appending zeros; empty champ or NbDeci of 0 or
    /// less returns it unchanged. A value that already has more decimals than NbDeci makes i zero
    /// or negative, so nothing is added and nothing is cut.
    /// </summary>
    internal static string DECIMALAJUSTE(string champ, int NbDeci, int FormatPoint)
    {
	int i;
	int n;
	int posd;
	string s;
	string DECIMALAJUSTE;

      n = (champ == null? 0: champ.Length);
      if ( n > 0 )
      {
        if ( NbDeci > 0 )
        {
          // Pos returns the 1-based position of '.', with 0 meaning the value has no point.
          posd = global::Borland.Delphi.Units.System.Pos(".", champ);
          if ( posd == 0 )
          {
            // Without a point, FormatPoint 0 or 2 appends '.', 3 appends ',', and any other value
            // appends no separator, though the NbDeci zeros are still added.
            switch( FormatPoint )
            {
              case 0: case 2:
                                   champ = champ + ".";
                                  break;
              case 3:
                                   champ = champ + ",";
                                  break;
            } // switch
            i = NbDeci;
          }
          else
          {
            // A leading point gets a "0" prefix; n and posd are moved by one so the decimal count
            // below stays right.
            if ( posd == 1 ) 
            {
              champ = "0" + champ;
              n ++;
              posd = 2;
            }
            // Decimals still missing: NbDeci minus the characters after the point. Example "3.5",
            // NbDeci 3: n=3, posd=2, i = 3-(3-2) = 2, giving "3.500" for FormatPoint 0.
            i = NbDeci - (n - posd);
            switch( FormatPoint ) 
            {
              // FormatPoint 1 rebuilds champ from two hd pieces bounded by posd; s stays empty
              // when the point is the last character.
              case 1:
                        if ( n > posd ) 
                          s = global::Borland.Delphi.Units.System.hd( champ, (int)posd + 1, (int)n - (int)posd );
                        else
                          s = "" ;
                        champ = global::Borland.Delphi.Units.System.hd( champ, 1, (int)posd - 1 ) + s;
                        break;
              case 3:
                        global::Borland.Delphi.Units.System.hg( ref champ, (int)posd - 1, ',' );
                        break;
            } // switch
          } // if posd
        	{
	          // Appends i zeros; the loop is skipped when i is below 1.
	          int B6 = i;
	          int Cf27 = 1, C27 = Cf27;
	          if (B6 >= C27)
	          {
	            B6++;
	            do
	            {
                  champ = champ + "0";
	            }
	            while ( !( ++ C27 == B6) );
	          } // { FOR }
	        }
        } // if NbDeci
      } // if champ
      DECIMALAJUSTE = champ;
      return DECIMALAJUSTE;
    } // DECIMALAJUSTE

    /// <summary>
    /// Maps 0..35 to one character of the digit-then-letter table, e.g. 10 gives 'A' and 35 gives
    /// 'Z'; anything out of range gives '?'. The index 1 + Code36 - 1 reduces to Code36.
    /// </summary>
    internal static char BASE36TOCHAR(long Code36)
    {
	char BASE36TOCHAR;

      if ( (Code36 >= 0) && (Code36 <= 35) )
      {
        BASE36TOCHAR = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ"[1 + (int)Code36 - 1];
      }
      else
      {
        BASE36TOCHAR = '?';
      }
      return BASE36TOCHAR;
    } // BASE36TOCHAR

    /// <summary>
    /// Encodes champdate as base 36, left-padded with '0' to at least seven characters. The (start,
    /// count) pairs given to hd are (1,8) for the day part, then (9,2), (11,2), (13,2) and (15,1)
    /// for hh, mm, ss and numjr. Any conversion error leaves the result "0000000".
    /// </summary>
    internal static string RENVBASE36_DATEUNIQUE(string champdate)
    {
	long DateUniq;
	double auxLongReal = 0d;
	bool OK = true;
	long CodeDate;
	long reste, quotient;
	string RENVBASE36_DATEUNIQUE;
	int erreur = 0;
	string partie36;
	ushort jour, mois;
	ushort annee;
	long anneecourte;
	int hh, mm, ss, numjr;
	string champdateprec, base36;

      partie36 = "";
      OK = true;

      // Calcul DateUnique date aaaammjj --> entier
      champdateprec = global::Borland.Delphi.Units.System.hd( champdate, 1, 8 );
      // c'est la date précédente ? return date unique precedente
      if ( global::Borland.Delphi.Units.System.ha( champdateprec, FDeclar.Units.FDeclar.VG_GDateprec ) == 0 )
        DateUniq = FDeclar.Units.FDeclar.VG_GDatepreci;
      else
      {
        // Each gd/gf/ge call reports through erreur, and any nonzero value clears OK; later calls
        // overwrite erreur, so OK, not erreur, carries the failure.
        annee = global::Borland.Delphi.Units.System.gd( global::Borland.Delphi.Units.System.hd( champdateprec, 1, 4 ), ref erreur );
        if ( erreur != 0 )
          OK = false;
        anneecourte = global::Borland.Delphi.Units.System.gf( global::Borland.Delphi.Units.System.hd( champdateprec, 3, 2 ), ref erreur );
        if ( erreur != 0 )
          OK = false;
        mois = global::Borland.Delphi.Units.System.gd( global::Borland.Delphi.Units.System.hd( champdateprec, 5, 2 ), ref erreur );
        if ( erreur != 0 )
          OK = false;
        jour = global::Borland.Delphi.Units.System.gd( global::Borland.Delphi.Units.System.hd( champdateprec, 7, 2 ), ref erreur );
        if ( erreur != 0 )
          OK = false;
        if ( OK == true )
        {
          // The day part is scaled so the time code added later stays inside the lower six decimal
          // digits.
          ushort RLVHMCG1_DATE_num_du_jour_le_plus_grand = fgeneral.Units.fgeneral.NBJOURS(annee, mois, jour );
          DateUniq = (anneecourte*1000 + RLVHMCG1_DATE_num_du_jour_le_plus_grand) * 1000000;
          // The cache is refreshed only after a successful parse, so a bad date never replaces the
          // cached pair.
          FDeclar.Units.FDeclar.VG_GDateprec = champdateprec;
          FDeclar.Units.FDeclar.VG_GDatepreci = DateUniq;
        }
        else
          DateUniq = 0;
      }

      if ( OK == true )
      {
        hh = global::Borland.Delphi.Units.System.ge( global::Borland.Delphi.Units.System.hd( champdate, 9, 2 ), ref erreur );
        if ( erreur != 0 )
          OK = false;
        mm = global::Borland.Delphi.Units.System.ge( global::Borland.Delphi.Units.System.hd( champdate, 11, 2 ), ref erreur );
        if ( erreur != 0 )
          OK = false;
        ss = global::Borland.Delphi.Units.System.ge( global::Borland.Delphi.Units.System.hd( champdate, 13, 2 ), ref erreur );
        if ( erreur != 0 )
          OK = false;
        numjr = global::Borland.Delphi.Units.System.ge( global::Borland.Delphi.Units.System.hd( champdate, 15, 1 ), ref erreur );
        if ( erreur != 0 )
          OK = false;
        if ( OK == true )
        {
          // Largest value with hh up to 23: 23*36000 + 59*600 + 59*10 + 9 = 863999, below the
          // 1000000 factor used for the day part, so the two parts never overlap.
          CodeDate = hh * 36000 + mm * 600 + ss * 10 + numjr;
          DateUniq += CodeDate;
          do
          {
            // Peels off base-36 digits from the right. Subtracting reste first makes the division
            // by 36 exact. Example 1300: 1300 % 36 = 4, quotient 36; 36 is not below 36, so it
            // loops: remainder 0, quotient 1. The leading '1' is added after the loop, giving
            // "104", then padded to "0000104".
            reste = (DateUniq) % 36;
            DateUniq = DateUniq - reste;
            quotient = global::Borland.Delphi.Units.System.fz( ((auxLongReal = DateUniq) == double.NegativeInfinity || auxLongReal == double.PositiveInfinity || double.IsNaN(auxLongReal))? ((auxLongReal == double.NegativeInfinity || auxLongReal == double.PositiveInfinity)? Math.Sign(auxLongReal) : auxLongReal) : (auxLongReal) / (36) );
            DateUniq = quotient;
            partie36 = global::Borland.Delphi.Units.System.hj(BASE36TOCHAR(reste)) + partie36;
          } while (!(quotient < 36));
          // The final quotient is the leading digit; it is dropped only when it is 0.
          if ( quotient > 0 )
          partie36 = global::Borland.Delphi.Units.System.hj(BASE36TOCHAR(quotient)) + partie36;
        } // OK
      }// OK

      base36 = partie36;
      // Padding only lengthens; a code longer than seven characters is returned whole.
      while ( ((base36 == null?  0: base36.Length) < 7) )
      {
        base36 = "0" + base36;
      }
      RENVBASE36_DATEUNIQUE = base36;
      return RENVBASE36_DATEUNIQUE;
    } // RENVBASE36_DATEUNIQUE

    /// <summary>
    /// Writes or replaces one signature record keyed by the 14-character date-time in
    /// StockInPDA_Sig&lt;MenuNumi&gt;.Dat under VG_GRepDat. It returns 2 for a menu outside 1..5, a
    /// key not 14 characters long or a line not exactly 2120 characters. Otherwise the lookup and
    /// write codes are folded into 0 for success, 2, or 1.
    /// </summary>
    internal static byte FICSIGNATURE_ENREGISTRER(int MenuNumi, string DateheureSignature, string LigneSignature)
    {
	int posle = 0;
	int posfin = 0;
	byte ret;
	byte retime = 0;
	int numli;
	int retinsere;
	byte FICSIGNATURE_ENREGISTRER;
	string nomfic, champpk = null;

      ret = 2;
      if ( (MenuNumi >= 1) && (MenuNumi <= 5) )
      {
        if ( (DateheureSignature == null?  0: DateheureSignature.Length) == 14 )
        {
          if ( (LigneSignature== null? 0: LigneSignature.Length) == 2120 )
          {
            ret = 0;
            nomfic = FDeclar.Units.FDeclar.VG_GRepDat + "\\" + "StockInPDA" + "_Sig" + MenuNumi.ToString() + ".Dat";
            numli = 0;
            // The record length 2120 and key position 1 must match the layout ENREGFICSIGNATURE
            // builds and FICSIGNATURE_LECTURE reads.
            retime = FBase.Units.FBase.BF_RECHENREGDICHOT(nomfic, 2120, DateheureSignature, 1, 0, 0, ref numli, ref posfin, ref posle, ref champpk);
            if ( retime <= 3 )
            {
              // Lookup code 1 overwrites record numli in place. Codes 0, 2 and 3 insert at the
              // posle returned by the lookup.
              if ( retime == 1 )
              {
                // existe : ReEcrit
                switch( FBase.Units.FBase.BF_ECRASEENREG(nomfic, 2120, numli, 1, LigneSignature, 0, false))
                {
                      // Overwrite result 0 means success, 1 maps to 2, and any other value maps to
                      // 1.
                      case 0:
                                retime = 0;
                                break;
                      case 1:
                                retime = 2;
                                break;
                      default:
                                retime = 1;
                                break;
                } // switch
              }
              else
              {
                // n'existe pas : Insere
                numli = 1;
                retinsere = FBase.Units.FBase.BF_INSEREENREGBIS(nomfic, 2120, ref posle, ref numli, LigneSignature, 0, false);
                // Insert results of 0 or more mean success; -3 and -6 map to 2, other negatives to
                // 1.
                if ( retinsere >= 0 )
                  retime = 0;
                else if ( (retinsere == -3) || (retinsere == -6) )
                  retime = 2;
                else
                  retime = 1;
              }
            }
            else
            {
              // Lookup codes above 3: 5 maps to 2, anything else to 1.
              if ( retime == 5 )
                retime = 2;
              else
                retime = 1;
            }
          } // Longueur ligne
        } // Longueur dateheure
      } // numero MenuNumi
      // ret stays 2 when argument validation failed; otherwise the mapped file result is returned.
      if ( ret != 0 )
        FICSIGNATURE_ENREGISTRER = ret;
      else
        FICSIGNATURE_ENREGISTRER = retime;
      return FICSIGNATURE_ENREGISTRER;
    } // FICSIGNATURE_ENREGISTRER

    /// <summary>
    /// Reads the signature stored under DateheureSignature for menu 1..5. It returns 0 when found,
    /// 3 when lookup code 0 reports no match, and 2 for bad arguments, a record not 2120 long or
    /// lookup code 5. Any other lookup code returns 1. Signature is cleared first, so callers see
    /// "" on any failure.
    /// </summary>
    internal static byte FICSIGNATURE_LECTURE(int MenuNumi, string DateheureSignature, ref string Signature)
    {
	int numli = 1;
	int posfin = 0;
	int posle = 0;
	byte ret;
	byte retime;
	string nomfic, Ligne = null;
	byte FICSIGNATURE_LECTURE;

      Signature = "";
      ret = 2;
      if ( (MenuNumi >= 1) && (MenuNumi <= 5) )
      {
        if ( (DateheureSignature == null?  0: DateheureSignature.Length) == 14 )
        {
          nomfic = FDeclar.Units.FDeclar.VG_GRepDat + "\\" + "StockInPDA" + "_Sig" + MenuNumi.ToString() + ".Dat";
          retime = FBase.Units.FBase.BF_RECHENREGDICHOT(nomfic, 2120, DateheureSignature, 1, 0, 0, ref numli, ref posfin, ref posle, ref Ligne);
          if ( retime == 1 )
          {
            if ( (Ligne == null?  0: Ligne.Length) == 2120 )
            {
              int memo_i = 0;

              ret = 0;
              // The (21, 2100) pair skips the 14-character key and six zeros that
              // ENREGFICSIGNATURE writes before the signature.
              Signature = global::Borland.Delphi.Units.System.hd( Ligne, 21, 2100 );
              // Undoes the NUL padding added on write: no NUL keeps all 2100 characters, a NUL at
              // position 1 gives "", and a NUL at k keeps the first k-1.
              memo_i = global::Borland.Delphi.Units.System.Pos("\0", Signature);
              if ( memo_i == 0 )
              {
                // pas de nul dans les 2100
              }
              else if ( memo_i == 1 )
              {
                // aucune donnée dans la signature !?
                Signature = "";
              }
              else
              {
                // tronque à posNul
                Signature = global::Borland.Delphi.Units.System.hd( Signature, 1, (int)memo_i - 1 );
              }
            }
            else
              ret = 2;
          }
          else
          {
            if ( retime == 0 )
              ret = 3; // pas trouvé
            else if ( retime == 5 )
              ret = 2;
            else
              ret = 1;
          }
        } // longueur DateHeureSignature
      } // numero MenuNum
      FICSIGNATURE_LECTURE = ret;
      return FICSIGNATURE_LECTURE;
    } // FICSIGNATURE_LECTURE

    /// <summary>
    /// Parses InfoFicInterne of the form name + "-SIGE" or name + "-SIGD" + 14-character date-time.
    /// It fills Signataire, SigDateheure and, for "-SIGD", Signature from the file. It returns 0
    /// when no read is made or the read succeeds, 1, 3 or 2 for read codes 1, 3 and any other
    /// nonzero code. Signataire starts as the whole input and is capped at 40 characters.
    /// </summary>
    internal static byte LITFICSIGNATURE(int MenuNumi, string InfoFicInterne, ref string Signataire, ref string Signature, ref string SigDateheure)
    {
	string s;
	byte signatureactive;
	int lg, posG, posSig, posE;
	byte retsig;
	byte LITFICSIGNATURE;
	string st;

      signatureactive = 0; // pas de signature
      lg = (InfoFicInterne == null? 0: InfoFicInterne.Length);
      Signataire = InfoFicInterne; // MAJ signataire
      Signature = "";
      SigDateheure = "";
      if (lg > 0)
      {
        // Matching uses an uppercase copy, but Signataire is cut from the original string, so its
        // case is kept.
        st = fgeneral.Units.fgeneral.MAJUS(InfoFicInterne);
        posG = 0;
        posE = (st == null? 0: st.Length);
        if (posE >= 1)
        {
          // Looks for the last 'G', which ends the "-SIG" marker; posSig = posG - 3 is where the
          // marker should start.
          do
          {
            if (st[posE - 1] == 'G') 
            {
              posG = posE;
              break;
            }
            posE --;
          } while(!(posE == 0));
        } // for
        if (posG > 0)
        {
          posSig = posG - 3;
          // The tag is rejected unless those four characters compare equal to "-SIG" through ha;
          // an unmatched input keeps Signataire as the whole string.
          if ((posSig > 0) && (global::Borland.Delphi.Units.System.ha( global::Borland.Delphi.Units.System.hd( st, posSig, 4 ), "-SIG" ) == 0))
          {
            posE = posSig + 4;
            if (posE <= lg)
            {
              // "-SIGE" counts only as the final characters. Example "JEAN-SIGE": lg 9, posG 8,
              // posSig 5, posE 9 = lg, so Signataire "JEAN".
              if (st[posE - 1] == 'E') 
              {
                if (posE == lg) 
                {
                  SigDateheure = "-SIGE";
                  if (posSig == 1)
                    Signataire = "";
                  else
                    Signataire = global::Borland.Delphi.Units.System.hd( InfoFicInterne, 1, posSig - 1 );
                }
              }
              else if ((st[posE - 1] == 'D') && ((posE + 14) == lg)) 
              {
                if (posSig == 1)
                  Signataire = "";
                else
                  Signataire = global::Borland.Delphi.Units.System.hd( InfoFicInterne, 1, posSig - 1 );
                s = global::Borland.Delphi.Units.System.hd( InfoFicInterne, posE + 1, 14 );
                SigDateheure = "-SIGD" + s;
                retsig = FICSIGNATURE_LECTURE(MenuNumi, s, ref Signature);
                if (retsig > 0)
                {
                  if (retsig == 1) 
                  {
                    signatureactive = 1;
                  }
                  else
                  {
                    if (retsig == 3)
                      signatureactive = 3;
                    else
                      signatureactive = 2;
                  }
                }
                // When no signature text comes back, the tag is reported as "-SIGE" though the
                // date-time was present.
                if ( global::Borland.Delphi.Units.System.ha(Signature, "") == 0 ) 
                  // on a pas trouvé la signature dans le fichier de signature
                  SigDateheure = "-SIGE";
              }
            }
          }
        }
      } // lg > 0

      // A name with no recognised tag still gets SigDateheure "-SIGE"; empty input leaves both
      // empty.
      if ( (global::Borland.Delphi.Units.System.ha(SigDateheure, "") == 0) && (global::Borland.Delphi.Units.System.ha(Signataire, "") != 0) )
        SigDateheure = "-SIGE";

      // Controle de la long,  ajuste
      {
        // The 40-character cap matches the one ENREGFICSIGNATURE applies before writing.
        string _temp = Signataire;
        if((_temp == null?  0: _temp.Length) > 40)
          Signataire = global::Borland.Delphi.Units.System.hd( Signataire, 1, 40 );
      }
      LITFICSIGNATURE = signatureactive;
      return LITFICSIGNATURE;
    } // LITFICSIGNATURE

    /// <summary>
    /// Builds the tag for InfoFicInterne and, for a non-empty signature, stores it in the menu's
    /// signature file. A "\0" signer or signature counts as empty, and they are capped at 40 and
    /// 2100 characters. Returns false only when the file write reports a nonzero code.
    /// </summary>
    internal static bool ENREGFICSIGNATURE(int MenuNumi, string signataire, string signature, ref string InfoFicInterne)
    {
	string dateheure, Ligne;
	byte retsig;
	bool ret = true;
	bool ENREGFICSIGNATURE;

      if ( global::Borland.Delphi.Units.System.ha(signataire, "\0") == 0 )
        signataire = "";
      if ( global::Borland.Delphi.Units.System.ha(signature, "\0") == 0 )
        signature = "";
      {
        string _temp = signataire;
        if((_temp == null?  0: _temp.Length) > 40)
          signataire = global::Borland.Delphi.Units.System.hd( signataire, 1, 40 );
      }

      {
        string _temp = signature;
        if((_temp == null?  0: _temp.Length) > 2100)
          signature = global::Borland.Delphi.Units.System.hd( signature, 1, 2100 );
      }

      if ( global::Borland.Delphi.Units.System.ha( signature, "" ) != 0 )
      {
        // signature non vide : enreg ou maj fichier signature
        dateheure = fgeneral.Units.fgeneral.FORMATDATEHEURE('X', "SAMJhms");
        // InfoFicInterne is set before the write, so it carries the "-SIGD" tag even when saving
        // fails.
        InfoFicInterne = signataire + "-SIGD" + dateheure;
        // NUL padding to 2100 gives 14 + 6 + 2100 = 2120 characters; FICSIGNATURE_LECTURE stops at
        // the first NUL when reading back.
        while ((signature == null?  0: signature.Length) < 2100)
        {
          signature = signature + "\0";
        }
        Ligne = dateheure + "000000" + signature;
        retsig = FICSIGNATURE_ENREGISTRER(MenuNumi, dateheure, Ligne);
        if (retsig != 0)
        {
          ret = false;
        }
      }
      else
        InfoFicInterne = signataire + "-SIGE";
      ENREGFICSIGNATURE = ret;
      return ENREGFICSIGNATURE;
    } // ENREGFICSIGNATURE

    /// <summary>
    /// MenuNum is a char, so '3' yields the same StockInPDA_Sig3.Dat name that the int-based
    /// methods build for 3.
    /// </summary>
    internal static void EFFACEFICSIGNATURE(char MenuNum)
    {

      fgeneral.Units.fgeneral.EFFACEFIC( FDeclar.Units.FDeclar.VG_GRepDat + "\\" + "StockInPDA" + "_Sig" + MenuNum.ToString() + ".Dat" );
    } // EFFACEFICSIGNATURE

    internal static bool EXISTEFICSIGNATURE(int MenuNumi)
    {
	bool EXISTEFICSIGNATURE;

      // pour vérifier la présenfe du fichier de signature d'un menu
      EXISTEFICSIGNATURE = fgeneral.Units.fgeneral.TAILLEFIC(FDeclar.Units.FDeclar.VG_GRepDat + "\\" + "StockInPDA" + "_Sig" + MenuNumi.ToString() + ".Dat") > 0;
      return EXISTEFICSIGNATURE;
    } // EXISTEFICSIGNATURE

    /// <summary>
    /// Builds a string from champdate following formatchampdate. "SAMJhms" and "hms" take hd with
    /// (1,14) and (9,6) directly. Other patterns go letter by letter, each mapping to a fixed
    /// (start, count) of champdate. '|' inserts separateur, 'U' inserts the base-36 code, and other
    /// characters are copied through hj.
    /// </summary>
    internal static string DATEAJUSTE(string champdate, string formatchampdate, string separateur)
    {
	char c;
	string DATEAJUSTE;
	string formatdate;

      if ( global::Borland.Delphi.Units.System.ha(formatchampdate, "SAMJhms") == 0 )
	  formatdate = global::Borland.Delphi.Units.System.hd( champdate, 1, 14 );
      else if ( global::Borland.Delphi.Units.System.ha(formatchampdate, "hms") == 0 )
	  formatdate = global::Borland.Delphi.Units.System.hd( champdate, 9, 6 );
      else
      {
	formatdate = "";
	{
	  int B6 = (formatchampdate == null? 0: formatchampdate.Length);
	  int Cf13 = 1, C13 = Cf13;
	  if (B6 >= C13)
	  {
	    B6++;
	    do
	    {
	      // Letters are case-sensitive: 'M' uses (5,2) while 'm' uses (11,2), and 'S' (1,2)
	      // differs from 's' (13,2). Example: "J|M" with separateur "/" gives the (7,2) piece,
	      // "/", then the (5,2) piece.
	      c = formatchampdate[C13 - 1];
	      switch(c)
	      {
		case '|': formatdate = formatdate + separateur;
			  break;
		case 'S': formatdate = formatdate + global::Borland.Delphi.Units.System.hd( champdate, 1, 2 );
			  break;
		case 'A': formatdate = formatdate + global::Borland.Delphi.Units.System.hd( champdate, 3, 2 );
			  break;
		case 'C': formatdate = formatdate + global::Borland.Delphi.Units.System.hd( champdate, 4, 1 );
			  break;
		case 'M': formatdate = formatdate + global::Borland.Delphi.Units.System.hd( champdate, 5, 2 );
			  break;
		case 'J': formatdate = formatdate + global::Borland.Delphi.Units.System.hd( champdate, 7, 2 );
			  break;
		case 'h': formatdate = formatdate + global::Borland.Delphi.Units.System.hd( champdate, 9, 2 );
			  break;
		case 'm': formatdate = formatdate + global::Borland.Delphi.Units.System.hd( champdate, 11, 2 );
			  break;
		case 's': formatdate = formatdate + global::Borland.Delphi.Units.System.hd( champdate, 13, 2 );
			  break;
		case 'i': formatdate = formatdate + global::Borland.Delphi.Units.System.hd( champdate, 15, 1 );
			  break;
		// 'U' re-runs RENVBASE36_DATEUNIQUE, which can refresh the FDeclar date cache.
		case 'U': formatdate = formatdate + RENVBASE36_DATEUNIQUE(champdate);
			  break;
		default:
			  formatdate += global::Borland.Delphi.Units.System.hj(c);
			  break;
	      } // switch
	    }
	    while ( !( ++ C13 == B6) );
	  } // { FOR }
	}
      } // if S*
      DATEAJUSTE = formatdate;
      return DATEAJUSTE;
    } // DATEAJUSTE

    /// <summary>
    /// Copies champ character by character, putting separateur in place of each '|'; a null champ
    /// gives "".
    /// </summary>
    internal static string TEXTEAJUSTE(string champ, string separateur)
    {
	char c;
	string TEXTEAJUSTE;
	string formattexte;

      formattexte = "";
	{
	  int B6 = (champ == null?  0: champ.Length);
	  int Cf12 = 1, C12 = Cf12;
	  if (B6 >= C12)
	  {
	    B6++;
	    do
	    {
	      c = champ[C12 - 1];
	      if (c == '|')
		formattexte += separateur;
	      else 
		formattexte += global::Borland.Delphi.Units.System.hj(c);
	    }
	    while ( !( ++ C12 == B6) );
	  } // { FOR }
	}

      TEXTEAJUSTE = formattexte;
      return TEXTEAJUSTE;
    } // TEXTEAJUSTE

    /// <summary>
    /// Forces Champ to LgBourrage characters when TypeBourrage is above 1 and LgBourrage is
    /// positive; otherwise Champ is returned unchanged. Longer values are cut with hd(1,
    /// LgBourrage) for any such type. Shorter values are padded: 2 with spaces on the left, 3 with
    /// spaces on the right, 4 with zeros on the left, 5 with zeros on the right. Example "42", type
    /// 4, length 5 gives "00042".
    /// </summary>
    internal static string BOURRAGEAJUSTE(string Champ, int TypeBourrage, int LgBourrage)
    {
	int n;
	string BOURRAGEAJUSTE;

      if ( (TypeBourrage > 1) && (LgBourrage > 0) )
      {
        n = (Champ == null?  0: Champ.Length);
        if ( n > LgBourrage )
          Champ = global::Borland.Delphi.Units.System.hd( Champ, 1, LgBourrage );
        else if ( n != LgBourrage )
        {
          // Types above 5 still cut long values but leave short ones as they are.
          switch( TypeBourrage )
          {
            case 2:
                      if ( n < LgBourrage ) 
                        do
                        {
                          n ++;
                          // A null Champ concatenates as empty, so it pads to a full run of fill
                          // characters.
                          Champ = " " + Champ;
                        } while ( n < LgBourrage );
                      break;
            case 3:
                      if ( n < LgBourrage ) 
                        do
                        {
                          n ++;
                          Champ = Champ + " ";
                        } while ( n < LgBourrage );
                      break;
            case 4:
                      if ( n < LgBourrage ) 
                        do
                        {
                          n ++;
                          Champ = "0" + Champ;
                        } while ( n < LgBourrage );
                      break;
            case 5:
                      if ( n < LgBourrage ) 
                        do
                        {
                          n ++;
                          Champ = Champ + "0";
                        } while ( n < LgBourrage );
                      break;
          } //switch 
        } //if n <> ..
      } // if type
      BOURRAGEAJUSTE = Champ;
      return BOURRAGEAJUSTE;
    } // BOURRAGEAJUSTE

    /// <summary>
    /// Formats a record position: FormatIncrement 2..5 zero-pads on the left to 3..6 digits, and
    /// any other value returns the plain number. Example 7 with format 3 gives "0007". A number
    /// with more digits than the width is cut by BOURRAGEAJUSTE.
    /// </summary>
    internal static string INCREMENTAJUSTE(int posenreglit, int FormatIncrement)
    {
	string retour;
	string INCREMENTAJUSTE;

      retour = posenreglit.ToString();
      switch( FormatIncrement )
      {
	case 2:
		  retour = BOURRAGEAJUSTE(retour, 4, 3);
		  break;
	case 3:
		  retour = BOURRAGEAJUSTE(retour, 4, 4);
		  break;
	case 4:
		  retour = BOURRAGEAJUSTE(retour, 4, 5);
		  break;
	case 5:
		  retour = BOURRAGEAJUSTE(retour, 4, 6);
		  break;
      } // switch

      INCREMENTAJUSTE = retour;
      return INCREMENTAJUSTE;
    } // INCREMENTAJUSTE

    /// <summary>
    /// Reads field ChampNum from record 1 of StockInPDA_Data&lt;n&gt;.Dat. Returns 0 with
    /// ValeurChamp set, 1 when the file read reports code 3 and nothing else failed, and 2 for a
    /// MenuNum outside 0..5, a read error, a record not 435 long or a field not in the menu's
    /// ListeEcrit.
    /// </summary>
    internal static byte LIREUNCHAMPPREMLIGFICHIER(char MenuNum, char ChampNum, ref string ValeurChamp)
    {
	int Cardi;
	int erreurconv = 0;
	int cardmax;
	byte erreurbbselit;
	string nomfic;
	int i;
	int indiceposition;
	string TamponChampsLit = null;
	string ListeEcrit;
	byte LIREUNCHAMPPREMLIGFICHIER;

      erreurbbselit = 2; // erreur fichier
      ValeurChamp = "";
      Cardi = global::Borland.Delphi.Units.System.ge(global::Borland.Delphi.Units.System.hj(MenuNum), ref erreurconv);
      if ( (erreurconv == 0) && (Cardi >= 0) && (Cardi <= 5) )
      {
        erreurbbselit = 1; // champ absent

        // MAJ ValeurChamp
        TamponChampsLit = "";
        // Menu 0 means any menu: '1' and '2' become 'V' and 'W', and files 1 to 5 are tried in
        // order.
        if (Cardi == 0)
        {
          if (ChampNum == '1') 
            ChampNum = 'V';
          else if (ChampNum == '2') 
            ChampNum = 'W';

          TamponChampsLit = "";
          i = 1;
          do
          {
            int tmpbyte;
            nomfic = FDeclar.Units.FDeclar.VG_GRepDat + "\\" + "StockInPDA" + "_Data" + i.ToString() + ".Dat";
            tmpbyte = FBase.Units.FBase.BF_LITENREG(nomfic, 435, 1, ref TamponChampsLit);

            if ( tmpbyte == 0 )
            {
              erreurbbselit = 0;
              // Cardi becomes the menu actually read, so the layout below comes from that menu's
              // ListeEcrit.
              Cardi = i;
              //* on en a trouvé un, on s'arrete
              break;
            }
            else if ( tmpbyte != 3 )
              erreurbbselit = 2;

            i++;
          } while ( i != 6 );
        }
        else
        {
          nomfic = FDeclar.Units.FDeclar.VG_GRepDat + "\\" + "StockInPDA" + "_Data" + global::Borland.Delphi.Units.System.hj(MenuNum) + ".Dat";
          switch( FBase.Units.FBase.BF_LITENREG(nomfic, 435, 1, ref TamponChampsLit) )
          {
                case 0:
                          erreurbbselit = 0;
                          break;
                case 3:
                          break;
                default:
                          erreurbbselit = 2;
                          break;
          } // switch
        } // if 0

        if ( erreurbbselit == 0 )
        {
          erreurbbselit = 2; // erreur champ
          if ( (TamponChampsLit== null? 0: TamponChampsLit.Length) == 435 )
          {
            ListeEcrit = FDeclar.Units.FDeclar.VG_GTabInfoMenu[Cardi].ListeEcrit;
            if ( global::Borland.Delphi.Units.System.ha(ListeEcrit, "") != 0 )
            {
              // Fields sit in 60-character slots from position 16, in ListeEcrit order: the k-th
              // letter starts at 16 + 60*(k-1). Seven slots end exactly at 435.
              indiceposition = 16;
	      {
	        int B51 = ListeEcrit.Length;
	        int Cf52 = 1, C52 = Cf52;
	        if (B51 >= C52)
	        {
		  B51++;
		  do
		  {
		    switch( ListeEcrit[C52 - 1] )
		    {
		      case 'V':
		      case 'W':
				      // Every letter, 'V' and 'W' included, gets width 60.
				      cardmax = 60;
				      break;
		      default:
				      cardmax = 60;
				      break;
		    } // switch

		    if ( ListeEcrit[C52 - 1] == ChampNum )
		    {
		      erreurbbselit = 0;
		      // The first matching letter wins; its slot goes through DEFORMATDAT before being
		      // returned.
		      ValeurChamp = FDeclar.Units.FDeclar.DEFORMATDAT(global::Borland.Delphi.Units.System.hd( TamponChampsLit, indiceposition, cardmax ));
		      break;
		    }
		    else
		      indiceposition += cardmax;
		  }
	          while ( !( ++ C52 == B51) );
	        } // { FOR }
	      }
            }
          } // if longueur TamponChampsLit ok
        } // if erreurbbselit 0
      } // if Cardi
      LIREUNCHAMPPREMLIGFICHIER = erreurbbselit;
      return LIREUNCHAMPPREMLIGFICHIER;
    } // LIREUNCHAMPPREMLIGFICHIER
  } // fin type
} //namespace FPrin.Units
