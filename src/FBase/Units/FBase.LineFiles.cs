/*
 * Reads single text lines out of a file by byte position and searches a file for the lines whose
 * key field equals a given value. It can search by bisection over a file sorted on that key or by
 * a forward scan. A public entry point opens the file with BV_OUVRIRFICRECHMULTIPLE and runs one
 * of the two search loops. The loop reads each probed line with BV_LITLIGPOS, which rebuilds the
 * whole line around a byte position by joining B_LIGGAUCHEINFO's left part to B_LIGDROITEINFO's
 * right part. The line-ending Mode (1 CR, 2 CRLF, 3 LF, 0 not yet known) is passed by ref down the
 * chain, so it is detected once on the first read and reused by every later read of the same
 * search. File positions are 1-based byte offsets throughout, and results are byte status codes
 * where 0 means success.
 */
using System;
using System.Text;

namespace FBase.Units
{
    public sealed partial class FBase
    {
        /// <summary>
        /// Finds where the line containing buffer index posbuflit (1-based) begins and returns the
        /// text from that start up to, but not including, that byte. buffer[0] holds file byte
        /// posficLit, so a buffer index maps to file position posficLit + index. When no
        /// end-of-line byte lies to the left inside the buffer, earlier file bytes are read and
        /// prepended until a line break or the start of the file is reached. Returns 0 on success,
        /// 6 for bad arguments, 5 when the left part exceeds MaxLgLigne or a CR has no following LF
        /// in CRLF mode, and 2 on a read failure.
        /// </summary>
        internal static byte B_LIGGAUCHEINFO(System.IO.FileStream fstream, int nboctstream, int MaxLgLit, int MaxLgLigne, byte[] buffer, byte Mode, int posficLit, int posbuflit, ref int PosFicDebGauche, ref string LigGauche)
        {
            // The chunk size read per backward step has a floor of 64 bytes, and the line limit is
            // at least two chunks, so small or zero arguments still give a workable search.
            if (MaxLgLit < 64)
                MaxLgLit = 64;
            if (MaxLgLigne < 2 * MaxLgLit)
                MaxLgLigne = 2 * MaxLgLit;
            PosFicDebGauche = 0;
            LigGauche = "";
            byte Result;
            int j, p;
            int debbuf, lglig, nbbufmem, Nblu, posIncBuf;
            bool trouve;
            byte CarEOL;
            byte[] buffIntermd = null;

            if (fstream == null || buffer == null)
                Result = 6;
            else if ((Mode == 0) || ((int)Mode) > 3 || posficLit < 1 || posbuflit <= 1)
                Result = 6;
            else
            {
                nbbufmem = 0;
                if (nboctstream <= 0)
                    Result = 6;
                else if (posficLit > nboctstream)
                    Result = 6;
                else
                {
                    nbbufmem = buffer != null ? buffer.Length : 0;
                    if (nbbufmem < 2 || posbuflit > nbbufmem)
                        Result = 6;
                    else
                        Result = 0;
                }
                if (Result == 0)
                {
                    // Mode 1 splits lines on CR. Modes 2 and 3 both split on LF, and Mode 2
                    // additionally strips the CR of a CRLF pair below.
                    if (Mode == 1)
                        CarEOL = 13;
                    else
                        CarEOL = 10;
                    trouve = false;
                    // debbuf is the 0-based index of the searched byte. The left part is bytes j
                    // .. debbuf-1, so the searched byte itself belongs to the right part.
                    debbuf = posbuflit - 1;
                    posbuflit = debbuf;
                    do
                    {
                        // The left search starts from posbuflit. After a buffer extension
                        // posbuflit is set to the size of the prepended chunk, so only the new
                        // bytes are searched again.
                        j = B_POSGAUCHE(buffer, CarEOL, posbuflit, false);
                        if (j > 0)
                        {
                            trouve = true;
                            // j is used as both the 0-based index of the first byte after the line
                            // break and its offset from posficLit. For example, posficLit 744 and
                            // j 100 give a line start at file position 844.
                            PosFicDebGauche = posficLit + j;
                            // The left part runs from index j up to debbuf - 1. For example, j 100
                            // and debbuf 256 give 156 bytes.
                            lglig = debbuf - j;
                            if (lglig > 0)
                            {
                                if (Mode == 2)
                                {
                                    // In CRLF mode, when the searched byte is the LF of a CRLF
                                    // pair, the CR just before it is dropped from the left part so
                                    // that it does not appear as line text.
                                    if (buffer[debbuf - 1] == 13)
                                    {
                                        if (buffer[debbuf] == 10)
                                        {
                                            lglig--;
                                            if (lglig > 0)
                                                LigGauche = Borland.Delphi.Units.System.ho((byte[])(object)Borland.Delphi.Units.System.gk(buffer, typeof(byte).TypeHandle, j, lglig));
                                            else
                                                LigGauche = "";
                                        }
                                        else
                                        {
                                            // A CR directly before the searched byte that is not
                                            // followed by LF is reported as status 5. The start
                                            // position is cleared so that the caller gets no
                                            // partial result.
                                            PosFicDebGauche = 0;
                                            Result = 5;
                                        }
                                    }
                                    else
                                        LigGauche = Borland.Delphi.Units.System.ho((byte[])(object)Borland.Delphi.Units.System.gk(buffer, typeof(byte).TypeHandle, j, lglig));
                                }
                                else
                                    LigGauche = Borland.Delphi.Units.System.ho((byte[])(object)Borland.Delphi.Units.System.gk(buffer, typeof(byte).TypeHandle, j, lglig));
                            }
                            else
                                LigGauche = "";
                        }
                        else if (posficLit == 1)
                        {
                            // No line break lies to the left and the buffer already starts at file
                            // byte 1, so the line begins at the start of the file and its left
                            // part is buffer[0 .. debbuf-1].
                            trouve = true;
                            PosFicDebGauche = 1;
                            lglig = debbuf;
                            if (Mode == 2)
                            {
                                if (buffer[debbuf - 1] == 13)
                                {
                                    if (buffer[debbuf] == 10)
                                    {
                                        lglig--;
                                        if (lglig > 0)
                                            LigGauche = Borland.Delphi.Units.System.ho((byte[])(object)Borland.Delphi.Units.System.gk(buffer, typeof(byte).TypeHandle, 0, lglig));
                                        else
                                            LigGauche = "";
                                    }
                                    else
                                    {
                                        PosFicDebGauche = 0;
                                        Result = 5;
                                    }
                                }
                                else
                                    LigGauche = Borland.Delphi.Units.System.ho((byte[])(object)Borland.Delphi.Units.System.gk(buffer, typeof(byte).TypeHandle, 0, lglig));
                            }
                            else
                                LigGauche = Borland.Delphi.Units.System.ho((byte[])(object)Borland.Delphi.Units.System.gk(buffer, typeof(byte).TypeHandle, 0, lglig));
                        }
                        else
                        {
                            // Prepends at most MaxLgLit bytes, and never more than the file bytes
                            // that lie before the current buffer start. For example, posficLit
                            // 1000 and MaxLgLit 256 give 256, and posficLit 40 gives 39.
                            if (posficLit - 1 > MaxLgLit)
                                posIncBuf = MaxLgLit;
                            else
                                posIncBuf = posficLit - 1;
                            posficLit = posficLit - posIncBuf;
                            // The buffer start moves back by posIncBuf, so the searched byte's
                            // index grows by the same amount to keep pointing at the same file
                            // byte.
                            debbuf = debbuf + posIncBuf;
                            posbuflit = posIncBuf;
                            // A larger array is allocated, and the method's own reference switches
                            // to it, so the caller's array is never written to by this method.
                            byte[] newbuffer = new byte[nbbufmem + posIncBuf];
                            System.Array.Copy(buffer, newbuffer, nbbufmem);
                            buffer = newbuffer;
                            // Shifts the old bytes right by posIncBuf, copying from the end
                            // backward so that overlapping source bytes are moved before they are
                            // overwritten.
                            for (p = nbbufmem - 1; p >= 0; --p)
                                buffer[p + posIncBuf] = buffer[p];
                            nbbufmem = nbbufmem + posIncBuf;
                            // debbuf now counts every byte between the buffer start and the
                            // searched byte. Once it exceeds MaxLgLigne, the line is treated as
                            // too long and the search stops with status 5.
                            if (debbuf > MaxLgLigne)
                                Result = 5;
                            else
                            {
                                try
                                {
                                    // The stream is 0-based, so file position posficLit is at
                                    // stream offset posficLit - 1. For example, posficLit 744
                                    // reads bytes 744 to 999, just ahead of the old buffer start
                                    // at 1000.
                                    fstream.Position = posficLit - 1;
                                    buffIntermd = new byte[posIncBuf];
                                    Nblu = fstream.Read(buffIntermd, 0, posIncBuf);
                                    if (Nblu != posIncBuf)
                                        Result = 2;
                                    else
                                    {
                                        System.Buffer.BlockCopy(buffIntermd, 0, buffer, 0, Nblu);
                                    }
                                    buffIntermd = new byte[0];
                                }
                                catch (System.Exception)
                                {
                                    Result = 2;
                                }
                            }
                        }
                        // Any non-zero status ends the loop. Otherwise the loop repeats with the
                        // newly prepended bytes until the line start is found.
                        if (Result != 0)
                            trouve = true;
                    }
                    while (!(trouve));
                }
            }
            byte b_liggauche_info = Result;
            return b_liggauche_info;
        }

        /// <summary>
        /// Returns the full text of the line that contains file position posficrech, together with
        /// its first and last byte positions, without its line terminator as far as B_LIGGAUCHEINFO
        /// is concerned. When Mode is 0, the line ending is detected first and Mode is written back
        /// for later calls. Status 0 means found, 1 an empty file, 2 a bad stream, bad position or
        /// read failure, and 6 a Mode above 3 or a short read. On any failure liglue stays empty
        /// and both positions stay 0.
        /// </summary>
        internal static byte BV_LITLIGPOS(System.IO.FileStream Fstream, int NbOctStream, int posficrech, ref byte Mode, ref int posficdeblig, ref int posficfinlig, ref string liglue)
        {
            bool bTrue = true;
            liglue = "";
            posficdeblig = 0;
            posficfinlig = 0;
            byte Result;
            if (((int)Mode) > 3)
                Result = 6;
            else if (Fstream == null || posficrech <= 0)
                Result = 2;
            else
            {
                try
                {
                    if (NbOctStream == 0)
                        Result = 1;
                    else if (posficrech > NbOctStream)
                        Result = 2;
                    else
                        Result = 0;
                }
                catch (System.Exception)
                {
                    Result = 2;
                }
            }
            int nbgauche, nbdroite, nbavant, nbapres, debrech, nblire, posbuf, Nblu, poscarLG;
            int posfinlig = 0, posdebG = 0, posfinD = 0;
            bool ligtrouv = false;
            string ligPC = default, LigGauche = default, LigDroite = default;
            byte[] bbuffer;
            if (Result == 0)
            {
                // With an unknown Mode, the first line is read by BV_LIGPREMINFO, which also sets
                // Mode. That line is returned directly when posficrech falls inside it.
                if (Mode == 0)
                {
                    Result = BV_LIGPREMINFO(Fstream, NbOctStream, 256, 4092, ref Mode, ref posfinlig, ref ligtrouv, ref ligPC);
                    if (Result == 0)
                    {
                        int nligliglue = ligPC != null ? ligPC.Length : 0;
                        // The first line spans its text plus its terminator, 2 bytes for CRLF and
                        // 1 otherwise. For example, a 10-character first line in CRLF mode covers
                        // positions 1 to 12.
                        if (Mode == 2)
                            poscarLG = nligliglue + 2;
                        else
                            poscarLG = nligliglue + 1;
                        if (posficrech <= poscarLG)
                        {
                            posficdeblig = 1;
                            posficfinlig = posfinlig;
                            liglue = ligPC;
                        }
                        else
                        {
                            // When the position lies beyond the first line and BV_LIGPREMINFO
                            // reported ligtrouv true, the call ends with status 2 instead of
                            // reading a window.
                            if (ligtrouv == bTrue)
                                Result = 2;
                        }
                    }
                }
                if (Result == 0 && posficdeblig == 0)
                {
                    // Reads a window of up to 256 bytes on each side of the target. For example,
                    // posficrech 1000 in a 5000-byte file gives 256 before, 256 after, a window
                    // start debrech of 744, 513 bytes in total, and the target at 1-based buffer
                    // index 257.
                    nbapres = NbOctStream - posficrech;
                    if (nbapres > 256)
                        nbdroite = 256;
                    else
                        nbdroite = nbapres;
                    nbavant = posficrech - 1;
                    if (nbavant > 256)
                        nbgauche = 256;
                    else
                        nbgauche = nbavant;
                    debrech = posficrech - nbgauche;
                    nblire = nbgauche + 1 + nbdroite;
                    bbuffer = new byte[nblire];
                    // posbuf is the target's 1-based index in the window, which is the convention
                    // that both line-part helpers expect.
                    posbuf = nbgauche + 1;
                    try
                    {
                        Fstream.Position = debrech - 1;
                    }
                    catch (System.Exception)
                    {
                        Result = 2;
                    }
                    if (Result == 0)
                    {
                        try
                        {
                            Nblu = Fstream.Read(bbuffer, 0, nblire);
                            // A read shorter than the computed window is reported as status 6, not
                            // 2.
                            if (Nblu != nblire)
                                Result = 6;
                        }
                        catch (System.Exception)
                        {
                            Result = 2;
                        }
                    }
                    if (Result == 0)
                    {
                        // The right part is looked up first. B_LIGGAUCHEINFO is called only when
                        // bytes exist to the left, because it rejects a buffer index of 1.
                        Result = B_LIGDROITEINFO(Fstream, NbOctStream, 256, 4092, bbuffer, Mode, debrech, posbuf, ref posfinD, ref LigDroite);
                        if (Result == 0)
                        {
                            if (nbgauche > 0)
                            {
                                Result = B_LIGGAUCHEINFO(Fstream, NbOctStream, 256, 4092, bbuffer, Mode, debrech, posbuf, ref posdebG, ref LigGauche);
                                if (Result == 0)
                                {
                                    // The left part excludes the target byte and the right part
                                    // starts with it, so joining them gives the whole line.
                                    liglue = LigGauche + LigDroite;
                                    posficdeblig = posdebG;
                                    posficfinlig = posfinD;
                                }
                            }
                            else
                            {
                                // The target is file byte 1, so the line starts there and the
                                // right part alone is the whole line.
                                liglue = LigDroite;
                                posficdeblig = 1;
                                posficfinlig = posfinD;
                            }
                        }
                    }
                    bbuffer = new byte[0];
                }
            }
            byte b_litligpos = Result;
            return b_litligpos;
        }

        /// <summary>
        /// Opens a file read-only while allowing other readers and writers, and returns its length
        /// in bytes. It returns -1 when the file cannot be opened. On an empty file or a failure,
        /// the stream is closed and set to null so that the caller holds no open handle.
        /// </summary>
        public static int BV_OUVRIRFICRECHMULTIPLE(string pathnomficrech, ref System.IO.FileStream streamficrech)
        {
            int Result;
            try
            {
                streamficrech = new System.IO.FileStream(pathnomficrech, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite);
                if (streamficrech == null)
                    Result = -1;
                else
                    Result = (int)streamficrech.Length;
            }
            catch (System.Exception)
            {
                Result = -1;
            }
            // A zero-length file is treated like a failure for stream handling, so 0 is returned
            // with no stream. Callers tell 0 and -1 apart to report an empty file or an open
            // failure.
            if (Result <= 0)
            {
                try
                {
                    if (streamficrech != null)
                    {
                        streamficrech.Close();
                        streamficrech = null;
                    }
                }
                catch (System.Exception)
                {
                }
            }
            int result = Result;
            return result;
        }

        /// <summary>
        /// Closes a stream opened by BV_OUVRIRFICRECHMULTIPLE. A null stream is accepted and close
        /// errors are ignored, so it can be called unconditionally after a failed open.
        /// </summary>
        public static void BV_FERMERFICRECHMULTIPLE(System.IO.FileStream streamficrech)
        {
            try
            {
                if (streamficrech != null)
                    streamficrech.Close();
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Binary-searches a file whose lines are sorted, by ordinal comparison, on a key field,
        /// for lines whose key equals infotxt. On input, posdeb selects the form of ligdebfin on
        /// success. On output, posdeb and posfin give the first matching line, posnext the byte
        /// after the last match, and nbligt the match count. When nothing matches, the status is 0
        /// with posnext at the probe-based position next to the last line examined. Status 1 means
        /// found, and 2, 3, 4, 6 or 7 mean errors.
        /// </summary>
        public static byte BV_RECHENREGDICHOTMULTIPLE(System.IO.FileStream fstream, ref byte Mode, int nboctfic, int numchamp, char carsep, string infotxt, bool majusrech, int poscardeb, byte typechamp, byte doublon, ref int posdeb, ref int posfin, ref int posnext, ref int nbligt, ref string ligdebfin)
        {
            string STxt = default, SLigLue = default;
            bool bTrue = true;
            byte resu = 0;
            nbligt = 0;
            if (((int)typechamp) > 1)
                typechamp = 0;
            if (((int)doublon) > 1)
                doublon = 0;
            int pos, b, s;
            string ligTE;
            string champTE;
            string sTxt;
            bool ok;
            int sinf, ssup;
            byte cr, mosn;
            // The input value of posdeb only chooses the output form. It is overwritten by line
            // positions once the search starts.
            if (posdeb == 1)
                mosn = 1;
            else if (posdeb == 2)
                mosn = 2;
            else if (posdeb == 3)
                mosn = 3;
            else
                mosn = 0;
            if (poscardeb <= 0)
                poscardeb = 1;
            if (nboctfic <= 0)
                resu = 3;
            else if (fstream == null)
                resu = 3;
            if (resu == 0)
            {
                if (majusrech == bTrue)
                    infotxt = B_UPCASESTR(infotxt);
                // s and b bound the byte range still being searched, from 1 to the file length.
                // sinf and ssup keep the original bounds for the stop test.
                sinf = 1;
                ssup = nboctfic;
                s = sinf;
                b = ssup;
                ok = true;
                if (resu == 0)
                {
                    do
                    {
                        // The probe is the midpoint of s..b, rounded up when b - s is odd. For
                        // example, s 1 and b 100 give 49 + 1 + 1 = 51.
                        if (ok == true)
                        {
                            pos = (b - s) / 2;
                            if (pos << 1 == b - s)
                                pos = pos + s;
                            else
                                pos = pos + s + 1;
                        }
                        else
                        {
                            // After a move to the left, a two-byte range (b - s = 1) probes s
                            // instead of b, so the lower byte is still examined. For example, s 10
                            // and b 11 probe 10.
                            pos = (b - s) / 2;
                            if (pos << 1 == b - s)
                                pos = pos + s;
                            else
                            {
                                if (pos == 0)
                                    pos = s;
                                else
                                    pos = pos + s + 1;
                            }
                        }
                        // BV_LITLIGPOS codes are mapped to this method's codes: empty file to 2,
                        // position or read error to 4, and anything else to 6. Mode is passed by
                        // ref, so it is detected on the first probe only.
                        switch (BV_LITLIGPOS(fstream, nboctfic, pos, ref Mode, ref posdeb, ref posfin, ref ligdebfin))
                        {
                            case 0:
                                resu = 0;
                                break;
                            case 1:
                                resu = 2;
                                break;
                            case 2:
                                resu = 4;
                                break;
                            default:
                                resu = 6;
                                break;
                        }
                        if (resu == 0)
                        {
                            // Field 0 means the whole line is the key. An empty line asked for
                            // field 1 yields an empty key without calling B_RENVCHAMP.
                            if (numchamp == 0)
                                SLigLue = ligdebfin;
                            else if ((numchamp == 1 && string.IsNullOrEmpty(ligdebfin)))
                                SLigLue = "";
                            else
                                SLigLue = B_RENVCHAMP(ligdebfin, carsep, (int)numchamp);
                            // When B_RENVCHAMP returns the one-character string "\0", the search
                            // stops with status 7.
                            if (string.CompareOrdinal(SLigLue, "\0") == 0)
                                resu = 7;
                            else
                            {
                                // poscardeb is a 1-based start column inside the field. The key
                                // runs from there to the field's end, and it is empty when the
                                // field is shorter. For example, field "AB12345" with poscardeb 3
                                // gives "12345".
                                if (poscardeb > 1)
                                {
                                    if (poscardeb > (SLigLue != null ? SLigLue.Length : 0))
                                        STxt = "";
                                    else
                                        STxt = SLigLue.Substring((int)poscardeb - 1, (SLigLue != null ? SLigLue.Length : 0) - poscardeb + 1);
                                }
                                else
                                    STxt = SLigLue;
                            }
                            if (majusrech == bTrue)
                                STxt = B_UPCASESTR(STxt);
                        }
                        if (resu == 0)
                        {
                            sTxt = infotxt;
                            // The search value is padded to the key's length before comparing,
                            // with leading zeros for typechamp 1 and trailing spaces otherwise.
                            // For example, "42" against "00042" becomes "00042". A longer search
                            // value is left as it is and can never be equal.
                            if (typechamp == 1)
                            {
                                while ((sTxt != null ? sTxt.Length : 0) < (STxt != null ? STxt.Length : 0))
                                    sTxt = "0" + sTxt;
                            }
                            else
                            {
                                while ((sTxt != null ? sTxt.Length : 0) < (STxt != null ? STxt.Length : 0))
                                    sTxt = sTxt + " ";
                            }
                            if (string.CompareOrdinal(STxt, sTxt) == 0)
                                resu = 1;
                            else
                            {
                                // A key greater than the search value moves the upper bound to
                                // just before this line's first byte. Otherwise the lower bound
                                // moves to just after its last byte, so each probe drops a whole
                                // line from the range.
                                if (string.CompareOrdinal(STxt, sTxt) > 0)
                                {
                                    ok = false;
                                    b = posdeb - 1;
                                }
                                else
                                {
                                    ok = true;
                                    s = posfin + 1;
                                }
                                // Stops once the range has collapsed or reached either end of the
                                // file. Status 255 marks an exhausted search, not an error, and is
                                // turned into 0 below.
                                if (s >= ssup || b <= sinf || s >= b)
                                    resu = 255;
                            }
                        }
                    }
                    while (!(resu != 0));
                }
                if (resu == 255)
                    resu = 0;
                if (resu == 0)
                {
                    // On a miss, posnext is the byte after the last probed line when the last move
                    // was to the right, and otherwise that line's first byte. It is meant as the
                    // neighbouring position for the missing key.
                    if (ok == true)
                        posnext = posfin + 1;
                    else
                        posnext = posdeb;
                }
                else
                {
                    // A direct hit counts one line, and posnext is the byte after it until the
                    // duplicate walks below move it.
                    if (resu == 1)
                    {
                        nbligt = 1;
                        posnext = posfin + 1;
                    }
                }
                // With doublon 1, the matching block is widened. First it walks backward so that
                // posdeb, posfin and ligdebfin end on the earliest equal line, then it walks
                // forward to count the rest.
                if ((((int)doublon > 0 && resu == 1)))
                {
                    int tposdeb = posdeb, tposfin = posfin;
                    ligTE = ligdebfin;
                    do
                    {
                        cr = 0;
                        // Reads the line ending just before the current one. The walk stops at the
                        // start of the file (pos 0), at the first line that does not match, or on
                        // an error.
                        pos = tposdeb - 1;
                        if (pos > 0)
                        {
                            switch (BV_LITLIGPOS(fstream, nboctfic, pos, ref Mode, ref tposdeb, ref tposfin, ref ligTE))
                            {
                                case 0:
                                    cr = 0;
                                    break;
                                case 1:
                                    cr = 2;
                                    break;
                                case 2:
                                    cr = 4;
                                    break;
                                default:
                                    cr = 6;
                                    break;
                            }
                            if (cr == 0)
                            {
                                if (numchamp == 0)
                                    champTE = ligTE;
                                else if ((numchamp == 1 && string.IsNullOrEmpty(ligTE)))
                                    champTE = "";
                                else
                                    champTE = B_RENVCHAMP(ligTE, carsep, (int)numchamp);
                                if (string.CompareOrdinal(champTE, "\0") == 0)
                                    cr = 7;
                                else
                                {
                                    if (poscardeb > 1)
                                    {
                                        if (poscardeb > (champTE != null ? champTE.Length : 0))
                                            STxt = "";
                                        else
                                            STxt = champTE.Substring((int)poscardeb - 1, (champTE != null ? champTE.Length : 0) - poscardeb + 1);
                                    }
                                    else
                                        STxt = champTE;
                                    if (majusrech == bTrue)
                                        STxt = B_UPCASESTR(STxt);
                                    sTxt = infotxt;
                                    if (typechamp == 1)
                                    {
                                        while ((sTxt != null ? sTxt.Length : 0) < (STxt != null ? STxt.Length : 0))
                                            sTxt = "0" + sTxt;
                                    }
                                    else
                                    {
                                        while ((sTxt != null ? sTxt.Length : 0) < (STxt != null ? STxt.Length : 0))
                                            sTxt = sTxt + " ";
                                    }
                                    if (string.CompareOrdinal(STxt, sTxt) == 0)
                                    {
                                        cr = 1;
                                        // Each earlier match replaces the reported line, so the
                                        // final output is the first line of the run of equal keys.
                                        posdeb = tposdeb;
                                        posfin = tposfin;
                                        ligdebfin = ligTE;
                                        SLigLue = champTE;
                                        nbligt = nbligt + 1;
                                    }
                                }
                            }
                        }
                    }
                    while (cr == 1 && pos != 0);
                    // An error during the backward walk replaces the found status, so the forward
                    // walk is skipped and the outputs are cleared below.
                    if (cr > 1)
                        resu = cr;
                    if (resu == 1)
                    {
                        // The forward walk starts at posnext, the byte after the line of the
                        // binary hit, and counts each following equal line.
                        tposfin = posnext - 1;
                        do
                        {
                            cr = 0;
                            pos = tposfin + 1;
                            if (pos <= nboctfic)
                            {
                                switch (BV_LITLIGPOS(fstream, nboctfic, pos, ref Mode, ref tposdeb, ref tposfin, ref ligTE))
                                {
                                    case 0:
                                        cr = 0;
                                        break;
                                    case 1:
                                        cr = 2;
                                        break;
                                    case 2:
                                        cr = 4;
                                        break;
                                    default:
                                        cr = 6;
                                        break;
                                }
                                if (cr == 0)
                                {
                                    if (numchamp == 0)
                                        champTE = ligTE;
                                    else if ((numchamp == 1 && string.IsNullOrEmpty(ligTE)))
                                        champTE = "";
                                    else
                                        champTE = B_RENVCHAMP(ligTE, carsep, (int)numchamp);
                                    if (string.CompareOrdinal(champTE, "\0") == 0)
                                        cr = 7;
                                    else
                                    {
                                        if (poscardeb > 1)
                                        {
                                            if (poscardeb > (champTE != null ? champTE.Length : 0))
                                                STxt = "";
                                            else
                                                STxt = champTE.Substring((int)poscardeb - 1, (champTE != null ? champTE.Length : 0) - poscardeb + 1);
                                        }
                                        else
                                            STxt = champTE;
                                        if (majusrech == bTrue)
                                            STxt = B_UPCASESTR(STxt);
                                        sTxt = infotxt;
                                        if (typechamp == 1)
                                        {
                                            while ((sTxt != null ? sTxt.Length : 0) < (STxt != null ? STxt.Length : 0))
                                                sTxt = "0" + sTxt;
                                        }
                                        else
                                        {
                                            while ((sTxt != null ? sTxt.Length : 0) < (STxt != null ? STxt.Length : 0))
                                                sTxt = sTxt + " ";
                                        }
                                        if (string.CompareOrdinal(STxt, sTxt) == 0)
                                        {
                                            cr = 1;
                                            // posnext advances past every matching line, so it
                                            // ends at the first byte after the whole run.
                                            posnext = tposfin + 1;
                                            nbligt = nbligt + 1;
                                        }
                                    }
                                }
                            }
                        }
                        while (cr == 1 && pos < nboctfic);
                        if (cr > 1)
                            resu = cr;
                    }
                }
            }
            // Every outcome other than a hit clears the line outputs. posnext survives only for a
            // clean miss, where it holds the neighbouring position.
            if (resu != 1)
            {
                ligdebfin = "";
                nbligt = 0;
                posdeb = 0;
                posfin = 0;
                if (resu != 0)
                    posnext = 0;
            }
            if (resu == 1)
            {
                // Shapes ligdebfin according to the posdeb value captured at entry.
                switch (mosn)
                {
                    case 1:
                        ligdebfin = ligdebfin;
                        break;
                    // Form 2 appends the terminator that matches the detected Mode, so the line
                    // can be written back as it was.
                    case 2:
                        switch (Mode)
                        {
                            case 1:
                                ligdebfin = ligdebfin + "\r";
                                break;
                            case 2:
                                ligdebfin = ligdebfin + "\r\n";
                                break;
                            case 3:
                                ligdebfin = ligdebfin + "\n";
                                break;
                            default:
                                ligdebfin = ligdebfin;
                                break;
                        }
                        break;
                    // Form 3 returns the whole extracted field of the first matching line, before
                    // poscardeb trimming. For field 0 it returns the line.
                    case 3:
                        if (numchamp > 0)
                            ligdebfin = SLigLue;
                        else
                            ligdebfin = ligdebfin;
                        break;
                    // Any other input posdeb returns the search value itself, uppercased when
                    // majusrech is set.
                    default:
                        ligdebfin = infotxt;
                        break;
                }
            }
            byte result = resu;
            return result;
        }


        /// <summary>
        /// Opens the file, runs the binary search with Mode 0 so that the line ending is detected
        /// on the first read, and closes the file. Open failures give status 2 for an empty file
        /// and 3 for a file that could not be opened, with all position and line outputs cleared.
        /// </summary>
        public static byte BV_RECHENREGDICHOTGEN(string pathnomfic, int numchamp, char carsep, string infotxt, bool majusrech, int poscardeb, byte typechamp, byte doublon, ref int posdeb, ref int posfin, ref int posnext, ref int nbligt, ref string ligdebfin)
        {
            int nboctfic;
            byte resu, result;
            System.IO.FileStream fstream = default;
            byte Mode = 0;
            nbligt = 0;
            nboctfic = BV_OUVRIRFICRECHMULTIPLE(pathnomfic, ref fstream);
            if (nboctfic <= 0)
            {
                if (nboctfic == 0)
                    resu = 2;
                else
                    resu = 3;
                posdeb = 0;
                posfin = 0;
                posnext = 0;
                ligdebfin = "";
            }
            else
                resu = BV_RECHENREGDICHOTMULTIPLE(fstream, ref Mode, nboctfic, numchamp, carsep, infotxt, majusrech, poscardeb, typechamp, doublon, ref posdeb, ref posfin, ref posnext, ref nbligt, ref ligdebfin);
            // Runs on every path, because the close helper accepts the null stream that a failed
            // open leaves behind.
            BV_FERMERFICRECHMULTIPLE(fstream);
            result = resu;
            return result;
        }

        /// <summary>
        /// The binary search with case-sensitive comparison, because majusrech is passed as false.
        /// </summary>
        public static byte BV_RECHENREGDICHOT(string pathnomfic, int numchamp, char carsep, string infotxt, int poscardeb, byte typechamp, byte doublon, ref int posdeb, ref int posfin, ref int posnext, ref int nbligt, ref string ligdebfin)
        {
            byte resu = BV_RECHENREGDICHOTGEN(pathnomfic, numchamp, carsep, infotxt, false, poscardeb, typechamp, doublon, ref posdeb, ref posfin, ref posnext, ref nbligt, ref ligdebfin);
            return resu;
        }

        /// <summary>
        /// Scans the file line by line from byte 1 until a line's key equals infotxt. It uses the
        /// same key extraction, padding and result forms as the binary search, and the file does
        /// not need to be sorted. Because the scan starts at the top, the first hit is already the
        /// earliest match, so only a forward walk is needed for duplicates. On a miss, the status
        /// is 0 and posnext is the byte after the last line read.
        /// </summary>
        public static byte BV_RECHENREGMULTIPLE(System.IO.FileStream fstream, ref byte Mode, int nboctfic, int numchamp, char carsep, string infotxt, bool majusrech, int poscardeb, byte typechamp, byte doublon, ref int posdeb, ref int posfin, ref int posnext, ref int nbligt, ref string ligdebfin)
        {
            string STxt = default, SLigLue = default;
            int tposdeb = default;
            bool bTrue = true;
            byte resu = 0;
            nbligt = 0;
            if (((int)typechamp) > 1)
                typechamp = 0;
            if (((int)doublon) > 1)
                doublon = 0;
            int pos;
            string ligTE;
            string champTE;
            string sTxt;
            int tposfin;
            byte cr, mosn;
            if (posdeb == 1)
                mosn = 1;
            else if (posdeb == 2)
                mosn = 2;
            else if (posdeb == 3)
                mosn = 3;
            else
                mosn = 0;
            if (poscardeb <= 0)
                poscardeb = 1;
            if (nboctfic <= 0)
                resu = 3;
            else if (fstream == null)
                resu = 3;
            if (resu == 0)
            {
                if (majusrech == bTrue)
                    infotxt = B_UPCASESTR(infotxt);
                // Each iteration reads the line containing pos. On a mismatch, pos jumps past that
                // line's last byte.
                pos = 1;
                if (resu == 0)
                {
                    do
                    {
                        switch (BV_LITLIGPOS(fstream, nboctfic, pos, ref Mode, ref posdeb, ref posfin, ref ligdebfin))
                        {
                            case 0:
                                resu = 0;
                                break;
                            case 1:
                                resu = 2;
                                break;
                            case 2:
                                resu = 4;
                                break;
                            default:
                                resu = 6;
                                break;
                        }
                        if (resu == 0)
                        {
                            if (numchamp == 0)
                                SLigLue = ligdebfin;
                            else if ((numchamp == 1 && string.IsNullOrEmpty(ligdebfin)))
                                SLigLue = "";
                            else
                                SLigLue = B_RENVCHAMP(ligdebfin, carsep, (int)numchamp);
                            if (string.CompareOrdinal(SLigLue, "\0") == 0)
                                resu = 7;
                            else
                            {
                                if (poscardeb > 1)
                                {
                                    if (poscardeb > (SLigLue != null ? SLigLue.Length : 0))
                                        STxt = "";
                                    else
                                        STxt = SLigLue.Substring((int)poscardeb - 1, (SLigLue != null ? SLigLue.Length : 0) - poscardeb + 1);
                                }
                                else
                                    STxt = SLigLue;
                            }
                            if (majusrech == bTrue)
                                STxt = B_UPCASESTR(STxt);
                        }
                        if (resu == 0)
                        {
                            sTxt = infotxt;
                            if (typechamp == 1)
                            {
                                while ((sTxt != null ? sTxt.Length : 0) < (STxt != null ? STxt.Length : 0))
                                    sTxt = "0" + sTxt;
                            }
                            else
                            {
                                while ((sTxt != null ? sTxt.Length : 0) < (STxt != null ? STxt.Length : 0))
                                    sTxt = sTxt + " ";
                            }
                            if (string.CompareOrdinal(STxt, sTxt) == 0)
                                resu = 1;
                            else
                            {
                                pos = posfin + 1;
                                // Once the next position reaches the file length, the scan ends as
                                // a miss (255, later 0).
                                if (pos >= nboctfic)
                                    resu = 255;
                            }
                        }
                    }
                    while (!(resu != 0));
                }
                if (resu == 255)
                    resu = 0;
                // On a miss, posnext is the byte after the last line that was read.
                if (resu == 0)
                    posnext = posfin + 1;
                else
                {
                    if (resu == 1)
                    {
                        nbligt = 1;
                        posnext = posfin + 1;
                    }
                }
                if ((((int)doublon > 0 && resu == 1)))
                {
                    tposfin = posfin;
                    ligTE = ligdebfin;
                    // tposfin is recomputed from posnext, so the forward walk starts at the byte
                    // after the first matching line.
                    tposfin = posnext - 1;
                    do
                    {
                        cr = 0;
                        pos = tposfin + 1;
                        if (pos <= nboctfic)
                        {
                            switch (BV_LITLIGPOS(fstream, nboctfic, pos, ref Mode, ref tposdeb, ref tposfin, ref ligTE))
                            {
                                case 0:
                                    cr = 0;
                                    break;
                                case 1:
                                    cr = 2;
                                    break;
                                case 2:
                                    cr = 4;
                                    break;
                                default:
                                    cr = 6;
                                    break;
                            }
                            if (cr == 0)
                            {
                                if (numchamp == 0)
                                    champTE = ligTE;
                                else if ((numchamp == 1 && string.IsNullOrEmpty(ligTE)))
                                    champTE = "";
                                else
                                    champTE = B_RENVCHAMP(ligTE, carsep, (int)numchamp);
                                if (string.CompareOrdinal(champTE, "\0") == 0)
                                    cr = 7;
                                else
                                {
                                    if (poscardeb > 1)
                                    {
                                        if (poscardeb > (champTE != null ? champTE.Length : 0))
                                            STxt = "";
                                        else
                                            STxt = champTE.Substring((int)poscardeb - 1, (champTE != null ? champTE.Length : 0) - poscardeb + 1);
                                    }
                                    else
                                        STxt = champTE;
                                    if (majusrech == bTrue)
                                        STxt = B_UPCASESTR(STxt);
                                    sTxt = infotxt;
                                    if (typechamp == 1)
                                    {
                                        while ((sTxt != null ? sTxt.Length : 0) < (STxt != null ? STxt.Length : 0))
                                            sTxt = "0" + sTxt;
                                    }
                                    else
                                    {
                                        while ((sTxt != null ? sTxt.Length : 0) < (STxt != null ? STxt.Length : 0))
                                            sTxt = sTxt + " ";
                                    }
                                    if (string.CompareOrdinal(STxt, sTxt) == 0)
                                    {
                                        cr = 1;
                                        posnext = tposfin + 1;
                                        nbligt = nbligt + 1;
                                    }
                                }
                            }
                        }
                    }
                    while (cr == 1 && pos < nboctfic);
                    if (cr > 1)
                        resu = cr;
                }
            }
            if (resu != 1)
            {
                ligdebfin = "";
                nbligt = 0;
                posdeb = 0;
                posfin = 0;
                if (resu != 0)
                    posnext = 0;
            }
            if (resu == 1)
            {
                switch (mosn)
                {
                    case 1:
                        ligdebfin = ligdebfin;
                        break;
                    case 2:
                        switch (Mode)
                        {
                            case 1:
                                ligdebfin = ligdebfin + "\r";
                                break;
                            case 2:
                                ligdebfin = ligdebfin + "\r\n";
                                break;
                            case 3:
                                ligdebfin = ligdebfin + "\n";
                                break;
                            default:
                                ligdebfin = ligdebfin;
                                break;
                        }
                        break;
                    case 3:
                        if (numchamp > 0)
                            ligdebfin = SLigLue;
                        else
                            ligdebfin = ligdebfin;
                        break;
                    default:
                        ligdebfin = infotxt;
                        break;
                }
            }
            byte result = resu;
            return result;
        }

        /// <summary>
        /// Opens the file, runs the sequential scan with Mode 0 so that the line ending is detected
        /// once, and closes the file. It maps open results the same way as BV_RECHENREGDICHOTGEN: 2
        /// for an empty file and 3 for a file that could not be opened.
        /// </summary>
        public static byte BV_RECHENREGGEN(string pathnomfic, int numchamp, char carsep, string infotxt, bool majusrech, int poscardeb, byte typechamp, byte doublon, ref int posdeb, ref int posfin, ref int posnext, ref int nbligt, ref string ligdebfin)
        {
            int nboctfic;
            byte resu, result;
            System.IO.FileStream fstream = default;
            byte Mode = 0;
            nbligt = 0;
            nboctfic = BV_OUVRIRFICRECHMULTIPLE(pathnomfic, ref fstream);
            if (nboctfic <= 0)
            {
                if (nboctfic == 0)
                    resu = 2;
                else
                    resu = 3;
                posdeb = 0;
                posfin = 0;
                posnext = 0;
                ligdebfin = "";
            }
            else
                resu = BV_RECHENREGMULTIPLE(fstream, ref Mode, nboctfic, numchamp, carsep, infotxt, majusrech, poscardeb, typechamp, doublon, ref posdeb, ref posfin, ref posnext, ref nbligt, ref ligdebfin);
            BV_FERMERFICRECHMULTIPLE(fstream);
            result = resu;
            return result;
        }

        /// <summary>
        /// The sequential scan with case-sensitive comparison, because majusrech is passed as
        /// false.
        /// </summary>
        public static byte BV_RECHENREG(string pathnomfic, int numchamp, char carsep, string infotxt, int poscardeb, byte typechamp, byte doublon, ref int posdeb, ref int posfin, ref int posnext, ref int nbligt, ref string ligdebfin)
        {
            byte resu = BV_RECHENREGGEN(pathnomfic, numchamp, carsep, infotxt, false, poscardeb, typechamp, doublon, ref posdeb, ref posfin, ref posnext, ref nbligt, ref ligdebfin);
            return resu;
        }

        /// <summary>
        /// Derives the number of fixed-length records in a file of nboctfic bytes. It returns the
        /// count when the size divides evenly, -2 when exactly one byte is left over, -1 for any
        /// other remainder, and -3 for a negative size or a record length of zero or less.
        /// </summary>
        internal static int BF_TESTNBENREG(int nboctfic, int lgenreg)
        {
            int Result = -3;
            if (nboctfic >= 0 && lgenreg > 0)
            {
                if (nboctfic == 0)
                    Result = 0;
                else
                {
                    // For example, 1000 bytes of 100-byte records give 10. An empty file gives 0
                    // before this division.
                    Result = nboctfic / lgenreg;
                    if (nboctfic % lgenreg != 0)
                    {
                        // For example, 1001 bytes of 100-byte records leave one extra byte and
                        // give -2, while 1050 bytes give -1.
                        if ((nboctfic - 1) % lgenreg != 0)
                            Result = -1;
                        else
                            Result = -2;
                    }
                }
            }
            int __result = Result;
            return __result;
        }
    }
}
