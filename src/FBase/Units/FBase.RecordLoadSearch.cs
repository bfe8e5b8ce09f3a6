/*
 * Reads fixed-length records from a file opened read-only with shared read/write access. It either
 * loads a range of records into a string array or scans a range for a key at a fixed character
 * position. BF_LITENREGMEMGEN normalises and checks its range arguments against the record length,
 * then uses BF_TESTNBENREG to turn the file size into a record count before it seeks and reads one
 * record at a time. BF_RECHENREGPOSGEN follows the same open, count, seek, read and close sequence
 * and stops at the first match; BF_RECHENREGPOS and BF_RECHENREG only fill in default bounds for
 * it. Caught exceptions become numeric return codes, and record and character positions are
 * 1-based throughout.
 */
using Borland.Delphi.Units;
using System;
using System.IO;

namespace FBase.Units
{
    public sealed partial class FBase
    {
        /// <summary>
        /// Loads nbenregExt records starting at record posenregExt into Tabmem, taking nbCarExt
        /// characters from character poscarExt of each record. With NumEcrit, each line gets an
        /// 8-digit record number prefix, and records whose number already starts a line are counted
        /// as duplicates rather than added. Returns 0 on success, 1 for a bad record length or a
        /// file size that doesn't fit it, 2 for a seek or read error, 3 when the file can't be
        /// opened or is empty, 4 for a bad start record, 5 for a setup exception or a negative
        /// count, and 6 when the character window leaves the record.
        /// </summary>
        internal static byte BF_LITENREGMEMGEN(string pathnomfic, int lgenreg, int posenregExt, int nbenregExt, int poscarExt, int nbCarExt, ref string[] Tabmem, bool initTabMem, bool NumEcrit, ref int NbLigAjoutTabmem, ref int NbLigDoublonTabmem)
        {
            byte b = 0;
            // Count of lines already in Tabmem; it grows with each append and gives the index of
            // the next slot.
            int nbligdebtab = 0;
            // Both counters are reset on every call, so they describe only this call.
            NbLigAjoutTabmem = 0;
            NbLigDoublonTabmem = 0;

            try
            {
                // A count of 0 means "up to the end", so negative counts are folded into 0 and a
                // start character below 1 becomes 1.
                if (nbenregExt < 0)
                {
                    nbenregExt = 0;
                }
                if (poscarExt <= 0)
                {
                    poscarExt = 1;
                }
                if (nbCarExt < 0)
                {
                    nbCarExt = 0;
                }

                //Traiter initTabmem
                if (initTabMem)
                {
                    // Clearing starts a fresh load; otherwise new lines are appended after the
                    // existing ones, and those older lines also take part in the duplicate check.
                    Array.Resize(ref Tabmem, 0);
                    nbligdebtab = 0;
                }
                else
                {
                    nbligdebtab = Tabmem == null ? 0 : Tabmem.Length;
                }
            }
            catch (Exception ex)
            {
                // A non-CLS exception is unwrapped before it is assigned to fx, and fx is cleared
                // right after, so only the code in b carries the failure out.
                object err = ex is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException)ex).WrappedException : ex;
                Borland.Delphi.Units.System.fx = err;
                b = 5;
                Borland.Delphi.Units.System.fx = null;
                return b;
            }

            // Checks run in this order and the first failure sets b. Example: lgenreg 10,
            // poscarExt 3, nbCarExt 0 gives nbCarExt = 10 - 3 + 1 = 8, the rest of the record;
            // poscarExt 3 with nbCarExt 9 ends at 11 > 10 and gives 6.
            if (posenregExt < 0)
            {
                b = 4;
            }
            else if (lgenreg <= 0)
            {
                b = 1;
            }
            else if (poscarExt > lgenreg)
            {
                b = 6;
            }
            else if (nbCarExt > 0)
            {
                if (poscarExt + nbCarExt - 1 > lgenreg)
                {
                    b = 6;
                }
            }
            else
            {
                nbCarExt = lgenreg - poscarExt + 1;
            }

            if (b == 0)
            {
                System.IO.FileStream fic = null;
                try
                {
                    // FileShare.ReadWrite lets other handles keep writing to the file while it is
                    // read here.
                    fic = new FileStream(pathnomfic, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite);
                }
                catch (Exception ex)
                {
                    object err = ex is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException)ex).WrappedException : ex;
                    Borland.Delphi.Units.System.fx = err;
                    fic = null;
                    b = 3;
                    Borland.Delphi.Units.System.fx = null;
                }


                if (fic != null)
                {
                    int nom, n, x;
                    string l = "";
                    bool pris;

                    nom = (int)fic.Length;
                    if (nom == 0)
                    {
                        // An empty file is reported with the same code as a file that can't be
                        // opened.
                        b = 3; // Fichier vide
                    }

                    if (b == 0)
                    {
                        // A negative record count means the file length isn't compatible with
                        // lgenreg.
                        n = BF_TESTNBENREG(nom, lgenreg);
                        if (n < 0)
                        {
                            b = 1; // taille du fichier incompatible avec la taille des enregs
                        }
                        else
                        {
                            // Position 0 selects the last record. For example, with n = 10 and
                            // nbenregExt 0, posenregExt becomes 10 and nbenregExt becomes 10 - 10
                            // + 1 = 1.
                            if (posenregExt == 0)
                            {
                                posenregExt = n; // on initialise à partir du fin si pose = 0  => on lit fin
                            }
                            else if (posenregExt > n)
                            {
                                b = 4; // pos dépasse le nb real des enregs
                            }

                            if (b == 0)
                            {
                                // A count that runs past the end is clipped. Example: n = 10,
                                // posenregExt 8, nbenregExt 5 gives 10 - 8 + 1 = 3 records.
                                if (nbenregExt == 0)
                                {
                                    nbenregExt = n - posenregExt + 1;
                                }
                                else if (posenregExt + nbenregExt - 1 > n)
                                {
                                    nbenregExt = n - posenregExt + 1;
                                }

                                ulong c = 0;
                                // The number of records read is capped by the value from
                                // B_OCTLIBRERAM less 5000 bytes.
                                c = B_OCTLIBRERAM() - 5000;
                                if (c <= 0)
                                {
                                    // With no room, the count becomes 0: nothing is read and b
                                    // stays 0.
                                    nbenregExt = 0;
                                }
                                else
                                {
                                    if (NumEcrit == true)
                                    {
                                        // Each prefixed line carries 8 extra characters for the
                                        // record number, so the per-record size grows by 8.
                                        x = nbCarExt + 8;
                                    }
                                    else
                                    {
                                        x = nbCarExt;
                                    }

                                    if ((ulong)(x * nbenregExt) > c)
                                    {
                                        // When x times the count exceeds c, the count is
                                        // recomputed from c divided by x. Example: x = 18 and c =
                                        // 90 allow 5 records.
                                        nbenregExt = (int)Borland.Delphi.Units.System.fz((double)c / x);
                                    }
                                }

                                if (nbenregExt < 0)
                                {
                                    b = 5; //Trop d'enregistrements demandés par rapport à la place disponible en mémoire
                                }
                                else
                                {
                                    byte[] buf = new byte[(lgenreg <= 0 ? 0 : lgenreg)];

                                    try
                                    {
                                        // Record k starts at byte (k - 1) * lgenreg. Record 4 with
                                        // lgenreg 10 starts at byte 30.
                                        fic.Seek((posenregExt - 1) * lgenreg, System.IO.SeekOrigin.Begin);
                                    }
                                    catch (Exception ex)
                                    {
                                        object err = ex is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException)ex).WrappedException : ex;
                                        Borland.Delphi.Units.System.fx = err;
                                        b = 2; // Erreur de positionnement début
                                        Borland.Delphi.Units.System.fx = null;
                                    }

                                    if (b == 0 && nbenregExt > 0)
                                    {
                                        // i is incremented before use, so inside the loop it holds
                                        // the 1-based number of the record just read.
                                        int i = posenregExt - 1;
                                        do
                                        {
                                            i++;
                                            nbenregExt--;
                                            try
                                            {
                                                fic.Read(buf, 0, lgenreg);
                                                // buf, the zero-based start poscarExt - 1 and the
                                                // length nbCarExt are passed on to build the line l.
                                                l = Borland.Delphi.Units.System.ho((byte[])(object)Borland.Delphi.Units.System.gk(buf, typeof(byte).TypeHandle, poscarExt - 1 - 0, nbCarExt));
                                                pris = false;
                                                if (NumEcrit == true)
                                                {
                                                    // Left-pads the record number with zeros to 8
                                                    // digits. Record 42 becomes "00000042", and that
                                                    // prefix is prepended to l.
                                                    String s = i.ToString();
                                                    while (s.Length < 8)
                                                    {
                                                        s = "0" + s;
                                                    }
                                                    l = s + l;
                                                    if (Tabmem != null && Tabmem.Length > 0)
                                                    {
                                                        for (int j = 1, _x = Tabmem.Length; j <= _x; j++)
                                                        {
                                                            // Pos returning 1 means an existing line begins with
                                                            // this record number. The scan covers every line,
                                                            // including lines added earlier in this call.
                                                            if (Borland.Delphi.Units.System.Pos(s, Tabmem[j - 1]) == 1)
                                                            {
                                                                //l'enreg est un doublon de numero
                                                                NbLigDoublonTabmem++;
                                                                pris = true;
                                                                break;
                                                            }
                                                        }
                                                    }
                                                }

                                                if (pris == false)
                                                {
                                                    NbLigAjoutTabmem++;
                                                    nbligdebtab++;
                                                    // Tabmem grows by one slot per accepted record, and
                                                    // the new line goes into the last index.
                                                    Array.Resize(ref Tabmem, (nbligdebtab < 0 ? 0 : nbligdebtab));
                                                    Tabmem[nbligdebtab - 1] = l;
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                object err = ex is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException)ex).WrappedException : ex;
                                                Borland.Delphi.Units.System.fx = err;
                                                // A read error stops the loop through the loop
                                                // condition. Lines appended before it remain until
                                                // the failure handling below.
                                                b = 2;
                                                Borland.Delphi.Units.System.fx = null;
                                            }

                                        } while (!(b != 0 || nbenregExt == 0));
                                    }

                                    // The record buffer is released before the file is closed.
                                    Array.Resize(ref buf, 0);
                                }
                            }
                        }
                    }

                    try
                    {
                        // A failure to close is swallowed and doesn't change b.
                        fic.Close();
                    }
                    catch (Exception ex)
                    {
                        object err = ex is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException)ex).WrappedException : ex;
                        Borland.Delphi.Units.System.fx = err;
                        Borland.Delphi.Units.System.fx = null;
                    }

                }
            }

            // On any failure, a fresh load (initTabMem) leaves Tabmem empty. When appending, the
            // lines added before the failure remain, and the counters still count them.
            if (b != 0)
            {
                try
                {
                    if (initTabMem)
                    {
                        Array.Resize(ref Tabmem, 0);
                    }
                }
                catch (Exception ex)
                {
                    object err = ex is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException)ex).WrappedException : ex;
                    Borland.Delphi.Units.System.fx = err;
                    Borland.Delphi.Units.System.fx = null;
                }
            }
            return b;
        }

        /// <summary>
        /// Scans records posprem to posfin for the first one whose characters at Poscardeb, over
        /// the length of InfoRech, match InfoRech. Returns the 1-based number of that record and
        /// sets LigComplete to the whole record. Returns 0 for invalid arguments, no match or an
        /// empty range, -1 when the file can't be opened, -2 for a size mismatch, and -3 for a seek
        /// or read error.
        /// </summary>
        public static int BF_RECHENREGPOSGEN(string pathnomfic, int lgenreg, int posprem, int posfin, string InfoRech, int Poscardeb, bool Majuscules, ref string LigComplete)
        {
            // Here ret = 1 only means "arguments valid so far". Once the file is opened it is
            // reset, so a final 1 can only mean a match at record 1.
            int ret = 1;
            int lrech = 0;
            int n;
            byte[] zo = new byte[0];
            string l;

            LigComplete = "";
            if (Majuscules == true)
            {
                // The key is transformed before its length is taken, and each record slice gets
                // the same B_UPCASESTR call, so both sides of the comparison match.
                InfoRech = B_UPCASESTR(InfoRech);
            }
            lrech = (InfoRech == null ? 0 : InfoRech.Length);
            // Last character covered by the key. Example: Poscardeb 5 and a 3-character key cover
            // characters 5 to 7, which must be no more than lgenreg.
            int PoscarFin = Poscardeb + lrech - 1;
            if (lgenreg < 1)
            {
                ret = 0;
            }
            else if (lrech == 0)
            {
                ret = 0;
            }
            else if (Poscardeb < 1)
            {
                ret = 0;
            }
            else if (PoscarFin > lgenreg)
            {
                ret = 0;
            }

            if (ret == 1)
            {
                System.IO.FileStream FRecord = null;
                try
                {
                    FRecord = new FileStream(pathnomfic, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite);
                }
                catch (Exception ex)
                {
                    object err = ex is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException)ex).WrappedException : ex;
                    Borland.Delphi.Units.System.fx = err;
                    ret = -1;
                    FRecord = null;
                    Borland.Delphi.Units.System.fx = null;
                }

                if (FRecord != null)
                {
                    int nom = (int)FRecord.Length;
                    n = BF_TESTNBENREG(nom, lgenreg);
                    if (n < 0)
                    {
                        ret = -2; //taille de fichier incompatible avec la taille d'enreg
                    }
                    else
                    {
                        // From here, 0 means "not found" until a match or an error replaces it.
                        ret = 0;
                        // Non-positive bounds mean "from the first record" and "to the last
                        // record", and posfin is clipped to n.
                        if (posprem <= 0)
                        {
                            posprem = 1;
                        }

                        if (posfin <= 0)
                        {
                            posfin = n;
                        }
                        else if (posfin > n)
                        {
                            posfin = n;
                        }

                        // When the range is empty or posprem lies past the end, no record is read
                        // and 0 is returned.
                        if (posprem <= n && posfin >= posprem)
                        {
                            int _NbLuCurrRecord = 0;
                            // The seek is skipped for record 1. _NbLuCurrRecord tracks the last
                            // record passed, so it equals the current record number after the
                            // increment in the loop.
                            if (posprem > 1)
                            {
                                try
                                {
                                    FRecord.Seek((posprem - 1) * lgenreg, System.IO.SeekOrigin.Begin);
                                    _NbLuCurrRecord = posprem - 1;
                                }
                                catch (Exception ex)
                                {
                                    object err = ex is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException)ex).WrappedException : ex;
                                    Borland.Delphi.Units.System.fx = err;
                                    ret = -3;
                                    Borland.Delphi.Units.System.fx = null;
                                }
                            }



                            if (ret == 0)
                            {
                                Array.Resize(ref zo, (lgenreg <= 0 ? 0 : lgenreg));
                                do
                                {
                                    // The loop stops at the last record of the file, at posfin, at
                                    // a match, or on an error.
                                    _NbLuCurrRecord++;
                                    try
                                    {
                                        // A short read leaves the record unexamined, but the scan
                                        // continues.
                                        int nblu = FRecord.Read(zo, 0, lgenreg);
                                        // il faut que le nombre lu redonne la longueur d'enreg
                                        if (nblu == lgenreg)
                                        {
                                            // zo, the zero-based start Poscardeb - 1 and the key
                                            // length lrech are passed on to build the slice l.
                                            l = Borland.Delphi.Units.System.ho((byte[])(object)Borland.Delphi.Units.System.gk(zo, typeof(byte).TypeHandle, Poscardeb - 1 - 0, lrech));
                                            if (Majuscules == true)
                                            {
                                                l = B_UPCASESTR(l);
                                            }
                                            // il doit y avoir coincidence exacte de taille
                                            if (Borland.Delphi.Units.System.ha(l, InfoRech) == 0)
                                            {
                                                // ha returning 0 counts as a match, and its record
                                                // number becomes the result.
                                                ret = _NbLuCurrRecord;
                                                // LigComplete is built from the raw buffer, so it
                                                // keeps the record's original case even when
                                                // Majuscules is set.
                                                LigComplete = Borland.Delphi.Units.System.ho((byte[])(object)Borland.Delphi.Units.System.gk(zo, typeof(byte).TypeHandle, 0, lgenreg));
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        object err = ex is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException)ex).WrappedException : ex;
                                        Borland.Delphi.Units.System.fx = err;
                                        ret = -3;
                                        Borland.Delphi.Units.System.fx = null;
                                    }
                                } while (!(_NbLuCurrRecord == n || (ret != 0 || _NbLuCurrRecord == posfin)));

                                Array.Resize(ref zo, 0);
                            }
                        }
                    }

                    try
                    {
                        // Close errors are swallowed, so the search result stands.
                        FRecord.Close();
                    }
                    catch (Exception ex)
                    {
                        object err = ex is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException)ex).WrappedException : ex;
                        Borland.Delphi.Units.System.fx = err;
                        Borland.Delphi.Units.System.fx = null;
                    }

                }
            }

            return ret;
        }

        /// <summary>
        /// Searches from posprem to the last record; the posfin of 0 is widened to the record
        /// count.
        /// </summary>
        public static int BF_RECHENREGPOS(string pathnomfic, int lgenreg, int posprem, string InfoRech, int Poscardeb, bool Majuscules, ref string LigComplete)
        {
            int ret = BF_RECHENREGPOSGEN(pathnomfic, lgenreg, posprem, 0, InfoRech, Poscardeb, Majuscules, ref LigComplete);
            return ret;
        }

        public static int BF_RECHENREG(string pathnomfic, int lgenreg, string InfoRech, int Poscardeb, bool Majuscules, ref string LigComplete)
        {
            // Passing posprem 1 makes the search cover the whole file.
            int ret = BF_RECHENREGPOS(pathnomfic, lgenreg, 1, InfoRech, Poscardeb, Majuscules, ref LigComplete);
            return ret;
        }
    }
}
