/*
 * Binary search over files of fixed-length records kept sorted on a key field, where record
 * positions start at 1 and record p begins at byte (p - 1) times the record length.
 * BF_RECHENREGDICHOTGEN checks the key and the range, opens the file and halves the range until it
 * reads an equal record or runs out of candidates. On a hit it passes the same open stream to
 * BF_RECHENREGDICHOTDOUBLON to stretch the hit to the first and last equal records. On a miss it
 * reports where the key would be inserted. The two extraction routines run that search and hand
 * the run of matches to helpers that copy a column range into a file or a string array, while
 * BF_COPIEFICVERSFICDIFF grows or shrinks a block of a destination file and recopies a source file
 * into it.
 */
using System;
using System.Text;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace FBase.Units
{
    public sealed partial class FBase
    {
        /// <summary>
        /// Starts from a record postrouveun already known to match, inside [posprem, posdern], and
        /// binary-searches the records above it (recherchehautdoub true) for the first equal one,
        /// or the records below it (false) for the last. Because the file is sorted, equal keys are
        /// contiguous, so each match moves the search further outward. Returns 0 on success, 1 when
        /// postrouveun is not positive or lies outside the range, 2 on a seek or read failure, and
        /// 3 when a record field is rejected by B_RETCHIFFREENTIER. postrouve stays 0 when no
        /// further equal record exists, and the caller then keeps its own position.
        /// </summary>
        internal static byte BF_RECHENREGDICHOTDOUBLON(bool recherchehautdoub, ref System.IO.FileStream Fstream, int lgenreg, string infotxt, string infotxtchiffre, bool majusrech, int poscardeb, int poscarfin, byte typechamp, ref int postrouve, ref string ligdebfin, int postrouveun, int posprem, int posdern, byte renvmin)
        {
            // Output of B_RETCHIFFREENTIER for the record field when typechamp is 1; it is
            // compared with infotxtchiffre.
            string txtligrech = default;
            string buffer = default;
            byte[] tabbuf = default;
            {
                bool trouve;
                byte retfctBF_RECHENREGDICHOTDOUBLON;
                int posrech;
                bool encore;
                byte err;
                int possup;
                string sousligrech;
                int posinf;
                err = 0;
                // 0 means "no further duplicate found". It is only set to a real position by the
                // boundary shortcut below or by a match inside the loop.
                postrouve = 0;

                // A non-positive or out-of-range start cannot anchor a run of duplicates, so the
                // search is skipped with code 1.
                if (postrouveun <= 0 || postrouveun < posprem || postrouveun > posdern)
                {
                    err = 1;
                }
                else if (recherchehautdoub == true)
                {
                    // A hit already on the first record of the range has nothing above it, so it
                    // is its own first duplicate. ligdebfin is left as the caller passed it.
                    if (postrouveun == posprem)
                    {
                        postrouve = postrouveun;
                    };
                }
                else if (postrouveun == posdern)
                {
                    // Same shortcut for the downward direction: a hit on the last record of the
                    // range is its own last duplicate.
                    postrouve = postrouveun;
                };

                // The loop runs only when neither the shortcut nor the range check settled the
                // result.
                if (postrouve == 0 && err == 0)
                {
                    if ((recherchehautdoub == true))
                    {
                        // The upward search covers posprem..postrouveun-1 and leaves out the known
                        // match. For example, posprem 1 and postrouveun 8 search records 1 to 7.
                        posinf = posprem;
                        possup = postrouveun - 1;
                    }
                    else
                    {
                        // The downward search covers postrouveun+1..posdern, the records after the
                        // known match.
                        posinf = postrouveun + 1;
                        possup = posdern;
                    };
                    encore = false;
                    // One buffer of one record length is reused for every read in the loop.
                    tabbuf = new byte[lgenreg < 0 ? 0 : lgenreg];
                    do {
                        trouve = false;
                        // Midpoint rounded down, offset from posinf. For example, posinf 5 and
                        // possup 7 give 5 + trunc(2 / 2) = 6.
                        posrech = (int)Math.Truncate((possup - posinf) / 2.0);
                        posrech = posrech + posinf;

                        try
                        {
                            // Record positions are 1-based, so record posrech starts at byte
                            // (posrech - 1) * lgenreg. With lgenreg 100, record 6 starts at byte
                            // 500.
                            Fstream.Position = (posrech - 1) * lgenreg;
                        }
                        catch (Exception)
                        {
                            err = 2;
                        };

                        if (err == 0)
                        {
                            buffer = "";
                            sousligrech = "";

                            try
                            {
                                Fstream.Read(tabbuf, 0, lgenreg);
                                // The whole record is decoded only when renvmin asks for text
                                // back. Otherwise buffer stays "", and a match then hands "" back
                                // through ligdebfin.
                                if (renvmin != 0)
                                {
                                    buffer = Encoding.Default.GetString(tabbuf, 0, lgenreg);
                                }

                                // The key occupies columns poscardeb..poscarfin, 1-based and
                                // inclusive, so the slice starts at index poscardeb - 1 and is
                                // poscarfin - poscardeb + 1 bytes long.
                                sousligrech = Encoding.Default.GetString(tabbuf, poscardeb - 1, poscarfin - poscardeb + 1);
                                if (majusrech == true)
                                {
                                    // The record field goes through B_UPCASESTR only when the
                                    // caller asked for case folding, matching the form the search
                                    // key was given.
                                    sousligrech = B_UPCASESTR(sousligrech);
                                }
                            }
                            catch (Exception)
                            {
                                err = 2;
                            };

                            if (err == 0)
                            {
                                // Only typechamp 0 and 1 can set trouve. With any other value no
                                // record matches, and the loop narrows to the end with postrouve
                                // still 0.
                                switch (typechamp)
                                {
                                    case 0:
                                        // Binary string comparison: the key and the field must be
                                        // equal character for character.
                                        if (Operators.CompareString(infotxt, sousligrech, false) == 0)
                                        {
                                            trouve = true;
                                        }
                                        break;
                                    case 1:
                                        // For numeric fields the record field is first passed
                                        // through B_RETCHIFFREENTIER. A rejection aborts the whole
                                        // search with code 3, and the output is compared as a
                                        // string with infotxtchiffre.
                                        if (B_RETCHIFFREENTIER(sousligrech, ref txtligrech, false) == false)
                                        {
                                            err = 3;
                                        }
                                        else if (Operators.CompareString(infotxtchiffre, txtligrech, false) == 0)
                                        {
                                            trouve = true;
                                        };
                                        break;
                                }
                            };
                        };

                        // Any error ends the loop at once. The error branch after the loop then
                        // clears the outputs.
                        if (err != 0)
                        {
                            encore = true;
                        }
                        else
                        {
                            if (trouve == true)
                            {
                                // Each match overwrites the previous one, so after the loop
                                // postrouve and ligdebfin hold the outermost equal record seen.
                                ligdebfin = buffer;
                                postrouve = posrech;
                            };

                            // Upward: a match means the run may start even lower, so the upper
                            // bound drops. A miss means the record lies before the run, so the
                            // lower bound rises. With duplicates at 5..8 and start 8: mid 4
                            // misses, mid 6 matches, mid 5 matches, and the search stops at 5.
                            if ((recherchehautdoub == true))
                            {
                                if (trouve == true)
                                {
                                    possup = posrech - 1;
                                }
                                else
                                {
                                    posinf = posrech + 1;
                                };
                            }
                            else if (trouve == true)
                            {
                                // Downward is the mirror: a match pushes the lower bound past it,
                                // and a miss means the record is beyond the run.
                                posinf = posrech + 1;
                            }
                            else
                            {
                                possup = posrech - 1;
                            };

                            // The bounds have crossed, so no candidate is left.
                            if (posinf > possup)
                            {
                                encore = true;
                            };
                        };
                    } while (encore != true);
                    tabbuf = null;
                }

                // Any failure discards partial results, so the caller never sees a position from
                // an interrupted search.
                if (err != 0)
                {
                    ligdebfin = "";
                    postrouve = 0;
                };

                retfctBF_RECHENREGDICHOTDOUBLON = err;

                return retfctBF_RECHENREGDICHOTDOUBLON;
            }
        }

        /// <summary>
        /// Looks up infotxt in the sorted fixed-length records posprem..posdern of pathnomfic,
        /// where posdern 0 means the last record. The key is compared with the columns that start
        /// at poscardeb and are as wide as infotxt. Returns 1 when found, with posdeb..posfin the
        /// run of equal records that doublon asks for and posnext = posfin + 1. Returns 0 when
        /// absent, with posnext the position where the key would be inserted. Returns 2 for an
        /// empty or sub-record file, 3 when opening fails, 4 on seek or read failure, and 5 for bad
        /// arguments, a size that is not a multiple of lgenreg, or an unconvertible field.
        /// ligdebfin is only filled on 1.
        /// </summary>
        public static byte BF_RECHENREGDICHOTGEN(string pathnomfic, int lgenreg, string infotxt, bool majusrech, int poscardeb, byte typechamp, byte doublon, ref int posdeb, ref int posfin, ref int posnext, ref string ligdebfin, int posprem, int posdern)
        {
            // Output of B_RETCHIFFREENTIER for the record field; B_COMPARECHIFFREENTIER then
            // compares it with chiffreinfotxt.
            string sousligrechchiffre = default;
            byte[] tabbuf = default;

            {
                int nbenreg;
                int taillefic;
                int rang;
                int rang2;
                int i;
                string sousligrech;
                int pasfin;
                string chiffreinfotxt;
                string buffer;
                int posrech;
                byte errenreg;
                int posinf;
                int possup;
                int posretcarfin;
                byte pt;
                byte sens;
                byte err;
                string buffer2;
                // The stream stays open from validation through the duplicate searches. Those
                // searches receive it by reference and reposition it, and it is closed once near
                // the end whatever the outcome.
                System.IO.FileStream Fstream = default;
                byte errdblon;
                // Receives the outer duplicate position from BF_RECHENREGDICHOTDOUBLON, where 0
                // means no further duplicate.
                int postrouveun = 0;
                // These flags choose which directions the duplicate expansion explores. Both stay
                // true unless doublon 3 or 4 turns one of them off.
                bool doublonhaut = true;
                bool doublonbas = true;

                // A non-positive first position means the start of the file.
                if (posprem <= 0)
                {
                    posprem = 1;
                };

                // 0 (or any negative value) is later replaced by the record count, meaning "up to
                // the last record".
                if (posdern <= 0)
                {
                    posdern = 0;
                };

                // Only text (0) and integer (1) comparisons are kept. Any larger value falls back
                // to text, and 2 also raises a message box first.
                if (typechamp > 1)
                {
                    if (typechamp == 2)
                    {
                        MessageBox.Show("TypeChamp ne peut être assigné à 2 dans FBase");
                    }
                    typechamp = 0;
                };

                // doublon 0 means no duplicate expansion. 1 expands both ways and returns the
                // first record. 2 expands both ways and returns the last. 3 acts as 1 but only
                // searches upward, and 4 acts as 2 but only searches downward. Values above 4
                // become 0.
                if (doublon > 4)
                {
                    doublon = 0;
                }
                else if (doublon == 3)
                {
                    doublon = 1;
                    doublonbas = false;
                }
                else if (doublon == 4)
                {
                    doublon = 2;
                    doublonhaut = false;
                };

                ligdebfin = "";
                rang = 0;
                posinf = 0;
                possup = 0;
                pasfin = 0;
                sens = 0;

                // On entry posdeb chooses what ligdebfin returns on success: 1 gives the full
                // record, 2 gives the record cut at its first CR or LF, and any other value gives
                // the search key. From here on posdeb is an output.
                if (posdeb == 1)
                {
                    pt = 1;
                }
                else if (posdeb == 2)
                {
                    pt = 2;
                }
                else
                {
                    pt = 0;
                };

                posdeb = 0;

                posfin = 0;

                posnext = 0;
                // The key length is read before any case folding and fixes the width of the
                // compared field in every record.
                i = Strings.Len(infotxt);

                if (majusrech == true)
                {
                    infotxt = B_UPCASESTR(infotxt);
                };

                // poscardeb 0 means the key starts at column 1. For example, poscardeb 4 with key
                // "ABC" compares columns 4 to 6.
                if (poscardeb == 0)
                {
                    poscardeb = 1;
                    posretcarfin = i;
                }
                else
                {
                    posretcarfin = poscardeb + i - 1;
                };

                // During validation 1 means "no problem yet". It only turns into 0, meaning ready
                // to search, once the file checks below succeed.
                err = 1;
                chiffreinfotxt = "";

                if (i == 0)
                {
                    err = 5;
                }
                else if (i > lgenreg)
                {
                    // Since i is at least 1 here, this test also rejects a zero or negative
                    // lgenreg, which keeps the division by lgenreg below from seeing zero.
                    err = 5;
                }
                else if (poscardeb > lgenreg)
                {
                    err = 5;
                }
                else if (posretcarfin > lgenreg)
                {
                    err = 5;
                }
                else
                {
                    switch (typechamp)
                    {
                        case 0:
                            if (Operators.CompareString(infotxt, "", false) == 0)
                            {
                                err = 5;
                            }
                            break;
                        case 1:
                            // infotxt is replaced by the output of B_RETCHIFFREENTIER, so that
                            // form is what the duplicate search compares and what pt 0 returns.
                            // posretcarfin still uses the original key length.
                            if (B_RETCHIFFREENTIER(infotxt, ref chiffreinfotxt, false) == false)
                            {
                                err = 5;
                            };

                            infotxt = chiffreinfotxt;
                            break;
                        case 2:
                            if (B_RETCHIFFREENTIER(infotxt, ref chiffreinfotxt, false) == false)
                            {
                                err = 5;
                            };

                            infotxt = chiffreinfotxt;
                            typechamp = 1;
                            posretcarfin = 10;
                            break;
                    }
                };

                if (err == 1)
                {
                    try
                    {
                        // Opened read-only while still letting other handles read and write the
                        // same file.
                        Fstream = new System.IO.FileStream(pathnomfic, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite);

                        if (Fstream == null)
                        {
                            err = 3;
                        }
                        else
                        {
                            taillefic = (int)Fstream.Length;

                            if (taillefic == 0)
                            {
                                err = 2;
                            }
                            else
                            {
                                // Number of whole records. For example, 1000 bytes with lgenreg
                                // 100 give 10 records.
                                nbenreg = (int)Math.Truncate((double)taillefic / (double)lgenreg);

                                if (nbenreg == 0)
                                {
                                    err = 2;
                                }
                                else if (nbenreg * lgenreg != taillefic)
                                {
                                    err = 5;
                                }
                                else if (posprem > nbenreg)
                                {
                                    err = 5;
                                }
                                else
                                {
                                    // posdern is clamped to the real record count, whether it was
                                    // left at 0 or asked for more records than exist.
                                    if (posdern == 0)
                                    {
                                        posdern = nbenreg;
                                    };

                                    if (posdern > nbenreg)
                                    {
                                        posdern = nbenreg;
                                    };

                                    if (posprem > posdern)
                                    {
                                        err = 5;
                                    }
                                    else
                                    {
                                        // nbenreg is reused as the size of the searched range.
                                        // When that size is even, posdern is moved one past the
                                        // range as a sentinel, and landing on it later ends the
                                        // search as "greater than every record". For example,
                                        // range 1..8 becomes 1..9 with pasfin 1, and it is
                                        // restored after the loop.
                                        nbenreg = posdern - posprem + 1;
                                        rang = (int)Math.Truncate(nbenreg / 2.0);
                                        if (rang << 1 == nbenreg)
                                        {
                                            pasfin = 1;
                                            posdern = posdern + 1;
                                        }
                                        else
                                        {
                                            pasfin = 0;
                                        };

                                        posinf = posprem;

                                        possup = posdern;

                                        // Starting rang at posprem makes the first sens-1 step set
                                        // posinf to posprem and probe the middle of the whole
                                        // range.
                                        rang = posprem;

                                        // A sens of 1 moves the lower bound up to the last probe,
                                        // and 2 moves the upper bound down to it.
                                        sens = 1;

                                        err = 0;
                                    };
                                };
                            };
                        };
                    }
                    catch (Exception)
                    {
                        err = 3;
                    };
                };

                if (err == 0)
                {
                    // One record-sized buffer is reused for every probe of the loop.
                    tabbuf = new byte[lgenreg < 0 ? 0 : lgenreg];
                    // posrech stays 0 unless a probe matches, so after the loop it tells a hit
                    // from an exhausted search.
                    posrech = 0;

                    // Inside the loop 1 means "keep searching" and 0 means "stop, found or
                    // exhausted". 4 and 5 are failures that also end it.
                    err = 1;
                    do {
                        if (sens == 1)
                        {
                            posinf = rang;
                            // The next probe is the midpoint between the last probe and possup. A
                            // zero step means they are adjacent, so the probe moves to posinf + 1,
                            // or to posprem itself when the range has a single record.
                            rang = (int)Math.Truncate((possup - posinf) / 2.0);
                            if (rang == 0)
                            {
                                if (posdern - posprem + 1 == 1)
                                {
                                    rang = posprem;
                                }
                                else
                                {
                                    rang = posinf + 1;
                                };
                            }
                            else
                            {
                                rang = rang + posinf;
                            };
                        }
                        else
                        {
                            possup = rang;
                            // Downward step: possup becomes the last probe, and the midpoint
                            // between posinf and it is rounded down.
                            rang = (int)Math.Round(posinf + Math.Truncate((possup - posinf) / 2.0));
                        };

                        // Reaching the sentinel added for an even range size means the key sorts
                        // after every record, so the search stops without reading past the range.
                        if ((rang == posdern && pasfin != 0))
                        {
                            err = 0;
                        }
                        else
                        {
                            rang2 = rang;

                            try
                            {
                                // Byte offset of record rang, 1-based. A seek failure becomes code
                                // 4.
                                Fstream.Position = (rang2 - 1) * lgenreg;
                                errenreg = 0;
                            }
                            catch (Exception)
                            {
                                errenreg = 1;
                            };

                            if (errenreg != 0)
                            {
                                err = 4;
                            }
                            else
                            {
                                buffer = "";
                                sousligrech = "";

                                try
                                {
                                    // A short read leaves buffer and sousligrech empty, and the
                                    // empty field is then compared like any other value.
                                    i = Fstream.Read(tabbuf,
                                                     0,
                                                     lgenreg);
                                    errenreg = 0;

                                    if (i == lgenreg)
                                    {
                                        if (pt != 0)
                                        {
                                            buffer = Encoding.Default.GetString(tabbuf, 0, lgenreg);
                                        }

                                        // The key field spans columns poscardeb..posretcarfin,
                                        // 1-based, so the slice starts at index poscardeb - 1.
                                        sousligrech = Encoding.Default.GetString(tabbuf, poscardeb - 1, posretcarfin - poscardeb + 1);
                                        if (majusrech == true)
                                        {
                                            sousligrech = B_UPCASESTR(sousligrech);
                                        }
                                    }
                                }
                                catch (Exception)
                                {
                                    errenreg = 1;
                                };

                                if (errenreg != 0)
                                {
                                    err = 4;
                                }
                                else
                                {
                                    switch (typechamp)
                                    {
                                        case 0:
                                            // Equal means found. A key greater than the field
                                            // sends the search to the upper part (sens 1), and a
                                            // smaller key sends it to the lower part (sens 2).
                                            if (Operators.CompareString(infotxt, sousligrech, false) == 0)
                                            {
                                                err = 0;
                                            }
                                            else if (Operators.CompareString(infotxt, sousligrech, false) > 0)
                                            {
                                                sens = 1;
                                            }
                                            else
                                            {
                                                sens = 2;
                                            };
                                            break;
                                        case 1:
                                            // A record field rejected by B_RETCHIFFREENTIER stops
                                            // the whole search with code 5.
                                            if (B_RETCHIFFREENTIER(sousligrech, ref sousligrechchiffre, false) == false)
                                            {
                                                err = 5;
                                            }
                                            else
                                            {
                                                // Result 0 counts as a match, 1 sends the search
                                                // downward and 2 sends it upward, mirroring the text
                                                // branch above.
                                                switch (B_COMPARECHIFFREENTIER(sousligrechchiffre, chiffreinfotxt))
                                                {
                                                    case 0:
                                                        err = 0;
                                                        break;
                                                    case 1:
                                                        sens = 2;
                                                        break;
                                                    case 2:
                                                        sens = 1;
                                                        break;
                                                }
                                            };
                                            break;
                                    }
                                };

                                // Only a match records posrech and keeps the decoded record, which
                                // stays "" unless pt asked for record text.
                                if (err == 0)
                                {
                                    posrech = rang;
                                    ligdebfin = buffer;
                                };
                            };
                        };

                        if (err == 1)
                        {
                            // Without a match, a probe that lands on either bound means every
                            // candidate between them has been seen, so the loop ends with err 0
                            // and posrech 0.
                            if (possup == rang || posinf == rang)
                            {
                                err = 0;
                            };
                        };
                    } while (err == 1);
                    tabbuf = null;

                    if (err == 0)
                    {
                        posdeb = posrech;
                        posfin = posrech;
                        posnext = 0;
                        // Removes the sentinel so posdern is again the real last record for
                        // posnext and the duplicate searches.
                        if (pasfin != 0)
                        {
                            posdern = posdern - 1;
                        };

                        // A recorded match turns code 0 into 1 (found). Otherwise code 0 stays and
                        // posnext gets the insertion point.
                        if (posrech > 0)
                        {
                            err = 1;
                        }
                        else if (err == 0)
                        {
                            // With keys 10, 20, 30 in records 1..3 and key 25, the probes are 2
                            // then 3, the last sens is 2 and rang is 3, so posnext is 3. With key
                            // 35 the last sens is 1 and rang 3 equals posdern, so posnext is 4.
                            if (sens == 1)
                            {
                                if (rang >= posdern)
                                {
                                    posnext = posdern + 1;
                                }
                                else
                                {
                                    posnext = rang + 1;
                                }
                            }
                            else if (rang <= posprem)
                            {
                                posnext = posprem;
                            }
                            else
                            {
                                posnext = rang;
                            };
                        };
                    };

                    // The run of equal records is only expanded after a hit and when doublon asks
                    // for it. posdeb and posfin both start at the hit.
                    if (err == 1)
                    {
                        if (doublon != 0)
                        {
                            // A hit on record 1 has nothing above it.
                            if (posdeb > 1)
                            {
                                if (doublonhaut == true)
                                {
                                    // A copy goes to the helper because it clears its ligdebfin
                                    // argument on failure. The caller's ligdebfin only changes
                                    // below on success.
                                    buffer2 = ligdebfin;

                                    // The last argument passes pt on as the helper's renvmin, so
                                    // full record text is only decoded there when the caller
                                    // wanted record text.
                                    errdblon = BF_RECHENREGDICHOTDOUBLON(true,
                                                                         ref Fstream,
                                                                         lgenreg,
                                                                         infotxt,
                                                                         chiffreinfotxt,
                                                                         majusrech,
                                                                         poscardeb,
                                                                         posretcarfin,
                                                                         typechamp,
                                                                         ref postrouveun,
                                                                         ref buffer2,
                                                                         posrech,
                                                                         posprem,
                                                                         posdern,
                                                                         pt);

                                    // Helper code 2 (seek or read) becomes 4 and code 3
                                    // (conversion) becomes 5. Helper code 1 and a 0 position leave
                                    // posdeb at the hit.
                                    if (errdblon == 2)
                                    {
                                        err = 4;
                                    }
                                    else if (errdblon == 3)
                                    {
                                        err = 5;
                                    }
                                    else if (errdblon == 0 && postrouveun > 0)
                                    {
                                        posdeb = postrouveun;
                                        // Mode 1 returns the text of the first equal record rather
                                        // than the one the binary search hit.
                                        if (doublon == 1)
                                        {
                                            ligdebfin = buffer2;
                                        };
                                    };
                                };
                            };

                            if (posfin < posdern)
                            {
                                // The err == 1 test skips the downward expansion when the upward
                                // one has already failed.
                                if (doublonbas == true && err == 1)
                                {
                                    buffer2 = ligdebfin;

                                    errdblon = BF_RECHENREGDICHOTDOUBLON(false,
                                                                         ref Fstream,
                                                                         lgenreg,
                                                                         infotxt,
                                                                         chiffreinfotxt,
                                                                         majusrech,
                                                                         poscardeb,
                                                                         posretcarfin,
                                                                         typechamp,
                                                                         ref postrouveun,
                                                                         ref buffer2,
                                                                         posrech,
                                                                         posprem,
                                                                         posdern,
                                                                         pt);

                                    if (errdblon == 2)
                                    {
                                        err = 4;
                                    }
                                    else if (errdblon == 3)
                                    {
                                        err = 5;
                                    }
                                    else if (errdblon == 0 && postrouveun > 0)
                                    {
                                        posfin = postrouveun;
                                        // Mode 2 returns the text of the last equal record.
                                        if (doublon == 2)
                                        {
                                            ligdebfin = buffer2;
                                        };
                                    };
                                };
                            };
                        };
                    };
                };

                // The stream is closed on every path once it was opened. A failure while closing
                // does not change the result.
                try
                {
                    if (Fstream != null)
                    {
                        Fstream.Close();
                    };
                }
                catch (Exception)
                {
                };

                // Positions are only meaningful on a hit. posnext survives a miss (code 0) as the
                // insertion point and is cleared for codes 2 to 5.
                if (err != 1)
                {
                    posdeb = 0;
                    posfin = 0;
                    if (err != 0)
                    {
                        posnext = 0;
                    }
                }
                else
                {
                    // On a hit the next position is the record after the last duplicate.
                    posnext = posfin + 1;
                };

                // ligdebfin is built only on a hit. pt 0 returns the key in its compared form,
                // which may be uppercased or passed through B_RETCHIFFREENTIER.
                if (err == 1)
                {
                    if (pt == 0)
                    {
                        ligdebfin = infotxt;
                    }
                    else if (pt == 2)
                    {
                        // For pt 2 the record is cut before its first CR and then before its first
                        // LF (InStr is 1-based). For example, "AB\r\nCD" becomes "AB", and a
                        // record starting with CR becomes "".
                        posrech = Strings.InStr(ligdebfin, "\r", 0);

                        if (posrech > 0)
                        {
                            if (posrech == 1)
                            {
                                ligdebfin = "";
                            }
                            else
                            {
                                ligdebfin = Strings.Mid(ligdebfin, 1, posrech - 1);
                            };
                        };

                        posrech = Strings.InStr(ligdebfin, "\n", 0);

                        if (posrech > 0)
                        {
                            if (posrech == 1)
                            {
                                ligdebfin = "";
                            }
                            else
                            {
                                ligdebfin = Strings.Mid(ligdebfin, 1, posrech - 1);
                            };
                        };
                    };
                }
                else
                {
                    ligdebfin = "";
                };

                return err;
            }
        }

        /// <summary>
        /// Same search over the whole file, with exact-case comparison.
        /// </summary>
        public static byte BF_RECHENREGDICHOT(string pathnomfic, int lgenreg, string infotxt, int poscardeb, byte typechamp, byte doublon, ref int posdeb, ref int posfin, ref int posnext, ref string ligdebfin)
        {
            return BF_RECHENREGDICHOTGEN(pathnomfic, lgenreg, infotxt, false, poscardeb, typechamp, doublon, ref posdeb, ref posfin, ref posnext, ref ligdebfin, 0, 0);
        }

        /// <summary>
        /// Writes to pathnomficDest, for each record of pathnomficOrig, columns PosdebExtrait
        /// onward (LgExtrait long, where 0 means to the end) framed by Prefixe and suffixe, which
        /// must total LgEnregDest. With posDest 0 the copy helper is called with position 0. With a
        /// posDest inside the destination, the block that held NbEnregficOrigAvantModif records is
        /// first grown or shrunk to the current source count and then copied into from posDest.
        /// Returns the count copied, or the destination count when nothing was copied, or a
        /// negative code.
        /// </summary>
        public static int BF_COPIEFICVERSFICDIFF(string pathnomficOrig,
                                                 string pathnomficDest,
                                                 int LgenregOrig,
                                                 int LgEnregDest,
                                                 ref int posDest,
                                                 int NbEnregficOrigAvantModif,
                                                 int PosdebExtrait,
                                                 int LgExtrait,
                                                 string Prefixe,
                                                 string suffixe,
                                                 bool SuppFicOrig)
        {
            {
                // realenrendu is the running result. s, w and x keep the insert, delete and copy
                // helper codes so they can be checked in order at the end.
                int realenrendu = 0, nbenrficorig, nbenrficdest, i, m, n, s, w, x, y, nbenrinsert = 0;

                // Negative counts and positions are clamped to their neutral values before
                // validation.
                if (NbEnregficOrigAvantModif < 0)
                {
                    NbEnregficOrigAvantModif = 0;
                };

                if (posDest < 0)
                {
                    posDest = 0;
                };

                if (PosdebExtrait <= 0)
                {
                    PosdebExtrait = 1;
                };

                if (LgExtrait < 0)
                {
                    LgExtrait = 0;
                };

                // Both record lengths must be positive and the extract must start inside a source
                // record, otherwise code -3.
                if (LgenregOrig <= 0 || LgEnregDest <= 0)
                {
                    realenrendu = -3;
                }
                else if (PosdebExtrait > LgenregOrig)
                {
                    realenrendu = -3;
                }
                else
                {
                    // An extract running past the record is cut to fit. For example, LgenregOrig
                    // 20, PosdebExtrait 15 and LgExtrait 10 give 6. A length of 0 takes everything
                    // to the end of the record.
                    if (LgExtrait > 0)
                    {
                        if (PosdebExtrait + LgExtrait - 1 > LgenregOrig)
                        {
                            LgExtrait = LgenregOrig - PosdebExtrait + 1;
                        }
                    }
                    else
                    {
                        LgExtrait = LgenregOrig - PosdebExtrait + 1;
                    };

                    // Prefix, extract and suffix must exactly fill a destination record. For
                    // example, a 16-character extract with prefix "AB" and no suffix needs
                    // LgEnregDest 18.
                    if (Strings.Len(Prefixe) + LgExtrait + Strings.Len(suffixe) != LgEnregDest)
                    {
                        realenrendu = -3;
                    };
                };

                nbenrficorig = 0;
                nbenrficdest = 0;

                if (realenrendu == 0)
                {
                    // A negative count from BF_VERIFFIC makes the whole call fail with -3. The
                    // destination is only checked when the source passed.
                    nbenrficorig = BF_VERIFFIC(pathnomficOrig,
                                               LgenregOrig);

                    if (nbenrficorig < 0)
                    {
                        realenrendu = -3;
                    }
                    else
                    {
                        nbenrficdest = BF_VERIFFIC(pathnomficDest,
                                                   LgEnregDest);

                        if (nbenrficdest < 0)
                        {
                            realenrendu = -3;
                        }
                        else if (nbenrficdest == 0)
                        {
                            posDest = 0;
                        }
                        else if (posDest > nbenrficdest)
                        {
                            posDest = 0;
                        };
                    };
                };

                // Without a block position, the old source count no longer describes anything in
                // the destination.
                if (posDest == 0)
                {
                    NbEnregficOrigAvantModif = 0;
                };

                if (realenrendu == 0)
                {
                    // An empty source with no old block leaves nothing to do, and the destination
                    // count is returned.
                    if (nbenrficorig == 0 && NbEnregficOrigAvantModif == 0)
                    {
                        realenrendu = nbenrficdest;
                    }
                    else if (posDest == 0)
                    {
                        // y is the first source record to copy, so the copy starts at record 1.
                        y = 1;

                        i = BF_RECHENREGPOSEXTRAITGEN(pathnomficOrig,
                                                      LgenregOrig,
                                                      ref y,
                                                      0,
                                                      "",
                                                      0,
                                                      false,
                                                      pathnomficDest,
                                                      ref posDest,
                                                      true,
                                                      false,
                                                      PosdebExtrait,
                                                      LgExtrait,
                                                      Prefixe,
                                                      suffixe,
                                                      0,
                                                      ref LgEnregDest,
                                                      ref nbenrinsert);

                        if (i < 0)
                        {
                            // Copy helper failures are shifted by 10, so -1 from the helper is
                            // returned as -11 and can be told apart from this method's own -3.
                            realenrendu = i - 10;
                        }
                        else
                        {
                            realenrendu = nbenrinsert;
                        };
                    }
                    else
                    {
                        m = 0;
                        n = 0;
                        s = 0;
                        w = 0;
                        x = 0;

                        // The source gained records, so that many are inserted at posDest first.
                        // For example, 5 before and 8 now gives 3 inserted.
                        if (nbenrficorig > NbEnregficOrigAvantModif)
                        {
                            n = nbenrficorig - NbEnregficOrigAvantModif;
                            s = BF_INSEREENREG(pathnomficDest, LgEnregDest, ref posDest, ref n, "", 0, false);
                        }
                        else if (NbEnregficOrigAvantModif > nbenrficorig)
                        {
                            // The source lost records, so the surplus is removed from the block at
                            // posDest.
                            m = NbEnregficOrigAvantModif - nbenrficorig;
                            w = BF_SUPPRIMEENREG(pathnomficDest, LgEnregDest, posDest, ref m);
                            // A delete result of -1 is folded into 0, and a 0 result restarts the
                            // copy position at record 1.
                            if (w == -1)
                            {
                                w = 0;
                            };
                            if (w == 0)
                            {
                                posDest = 1;
                            };
                        };

                        // The copy only runs when both resize steps succeeded and the source still
                        // has records.
                        if (s >= 0 && w >= 0)
                        {
                            if (nbenrficorig > 0)
                            {
                                y = 1;

                                x = BF_RECHENREGPOSEXTRAITGEN(pathnomficOrig,
                                                              LgenregOrig,
                                                              ref y,
                                                              0,
                                                              "",
                                                              0,
                                                              false,
                                                              pathnomficDest,
                                                              ref posDest,
                                                              true,
                                                              false,
                                                              PosdebExtrait,
                                                              LgExtrait,
                                                              Prefixe,
                                                              suffixe,
                                                              0,
                                                              ref LgEnregDest,
                                                              ref nbenrinsert);
                            };
                        };

                        // The insert error comes first, then the delete error, then the shifted
                        // copy error, then the count copied.
                        if (s < 0)
                        {
                            realenrendu = s;
                        }
                        else if (w < 0)
                        {
                            realenrendu = w;
                        }
                        else if (x < 0)
                        {
                            realenrendu = x - 10;
                        }
                        else if (nbenrficorig > 0)
                        {
                            realenrendu = nbenrinsert;
                        }
                        else
                        {
                            // A source emptied since the block was written only has its old block
                            // deleted. The destination count measured before that deletion is
                            // returned.
                            realenrendu = nbenrficdest;
                        };
                    };
                };

                // No positive result leaves posDest with no meaningful position.
                if (realenrendu <= 0)
                {
                    posDest = 0;
                };

                // The source is deleted when asked, only if the copy did not fail.
                if (SuppFicOrig == true && realenrendu >= 0)
                {
                    B_EFFACEFIC(pathnomficOrig, true);
                };

                return realenrendu;
            }
        }

        /// <summary>
        /// Finds every record of pathnomficorig whose field at PoscarRech equals InfoRech, using
        /// BF_RECHENREGDICHOTGEN in mode 1 (both directions). The run from the first to the last
        /// match then goes to BF_RECHENREGPOSEXTRAITGEN, which writes columns PoscarExtrait onward,
        /// framed by Prefixe and suffixe, to pathnomficDest. pospremtrouve receives the first
        /// matching position. Returns the helper's count, 0 when the key is empty or absent or the
        /// source is empty, or a negative code mapped from the failures.
        /// </summary>
        public static int BF_RECHDICHOTENREGPOSEXTRAITGEN(string pathnomficorig,
                                                          int lgenregorig,
                                                          int PoscarRech,
                                                          byte typechamp,
                                                          string InfoRech,
                                                          bool MajusRech,
                                                          string pathnomficDest,
                                                          bool ModeAjout,
                                                          bool veriflgenregdest,
                                                          int PoscarExtrait,
                                                          int NbCarExtrait,
                                                          string Prefixe,
                                                          string suffixe,
                                                          int posprem,
                                                          int posdern,
                                                          ref int pospremtrouve)
        {
            // Always true, so each comparison of ModeAjout with it only tests ModeAjout.
            bool Majuscules = true;

            {
                int nbenreturned, NbEnregFicDest, n, x, NbEnregTrouve = 0, nbenrinsert, posrech, posrefin = 0, posarret, posdestinsert, lgenregdest = 0;
                string lignedebfin = default;

                pospremtrouve = 0;

                // Outside append mode the destination is deleted before any check, so even an
                // empty key or a failed search leaves no old output. In append mode NbEnregFicDest
                // starts at -2, which the cleanup at the end does not treat as 0, so no deletion
                // happens on that path.
                if (!ModeAjout)
                {
                    B_EFFACEFIC(pathnomficDest, true);
                    NbEnregFicDest = 0;
                }
                else
                {
                    NbEnregFicDest = -2;
                };

                if ((Strings.Len(InfoRech) == 0))
                {
                    nbenreturned = 0;
                }
                else
                {
                    // n is the status: 1 means continue, 0 means nothing to return and negative
                    // values are errors.
                    n = 1;
                    nbenrinsert = 0;
                    nbenreturned = 0;
                    if (posprem <= 0)
                    {
                        posprem = 1;
                    };

                    if (posdern <= 0)
                    {
                        posdern = 0;
                    };

                    if (PoscarRech <= 0)
                    {
                        PoscarRech = 1;
                    };

                    // posrech holds the key length here. It is checked against the source record
                    // length below.
                    posrech = Strings.Len(InfoRech);

                    if (PoscarExtrait <= 0)
                    {
                        PoscarExtrait = 1;
                    };

                    // A non-positive NbCarExtrait means "to the end of the record". For example,
                    // record length 50 with PoscarExtrait 11 gives 40.
                    if (NbCarExtrait <= 0)
                    {
                        NbCarExtrait = lgenregorig - PoscarExtrait + 1;
                    };

                    if (posrech <= 0)
                    {
                        n = -4;
                    }
                    else if (PoscarRech + posrech - 1 > lgenregorig)
                    {
                        // The key must fit in a record. For example, PoscarRech 48 with a
                        // 5-character key needs records of at least 52 bytes.
                        n = -4;
                    }
                    else if (NbCarExtrait <= 0)
                    {
                        n = -4;
                    }
                    else if (PoscarExtrait + NbCarExtrait - 1 > lgenregorig)
                    {
                        n = -4;
                    }
                    else
                    {
                        // nbenrinsert is reused as the destination record length (prefix + extract
                        // + suffix), which is then used to check the destination file.
                        nbenrinsert = Strings.Len(Prefixe) + NbCarExtrait + Strings.Len(suffixe);
                    };

                    if (n == 1)
                    {
                        x = BF_VERIFFICSIMPLE(pathnomficorig,
                                              lgenregorig);

                        if (x < 0)
                        {
                            // A negative result from BF_VERIFFICSIMPLE is reported as -3, and an
                            // empty source returns 0.
                            n = -3;
                        }
                        else if (x == 0)
                        {
                            n = 0;
                        }
                        else
                        {
                            // posdern 0 or past the end is clamped to the source record count.
                            if (posdern == 0)
                            {
                                posdern = x;
                            }
                            else if (posdern > x)
                            {
                                posdern = x;
                            };

                            if (posprem > posdern)
                            {
                                n = -4;
                            }
                            else
                            {
                                // In append mode the existing destination is checked against the
                                // computed destination record length. Otherwise it has already
                                // been deleted.
                                if (ModeAjout == Majuscules)
                                {
                                    NbEnregFicDest = BF_VERIFFICSIMPLE(pathnomficDest,
                                                                       nbenrinsert);
                                }
                                else
                                {
                                    NbEnregFicDest = 0;
                                };

                                if (ModeAjout == Majuscules && NbEnregFicDest < 0)
                                {
                                    // When the existing destination does not pass the check,
                                    // veriflgenregdest decides whether that is fatal (-3) or only
                                    // noted as -1 and the call carries on.
                                    if (veriflgenregdest)
                                    {
                                        n = -3;
                                    }
                                    else
                                    {
                                        NbEnregFicDest = -1;
                                    };
                                };
                            };
                        };
                    };

                    if (n == 1)
                    {
                        x = 0;

                        byte ret1;
                        byte TypeRecher;
                        posarret = 0;
                        // Search mode 1 expands to the first and last duplicates. x starts at 0,
                        // which makes the search return the key rather than a record in
                        // lignedebfin.
                        TypeRecher = 1;

                        ret1 = BF_RECHENREGDICHOTGEN(pathnomficorig,
                                                     lgenregorig,
                                                     InfoRech,
                                                     MajusRech,
                                                     PoscarRech,
                                                     typechamp,
                                                     TypeRecher,
                                                     ref x,
                                                     ref posrefin,
                                                     ref posarret,
                                                     ref lignedebfin,
                                                     posprem,
                                                     posdern);

                        // x is the first matching record and posrefin the last, and they bound the
                        // extraction.
                        if (ret1 == 1)
                        {
                            // The search text is cleared before it is passed to the extraction
                            // helper.
                            InfoRech = "";

                            // The destination position passed to the helper is -1 outside append
                            // mode and 0 in append mode.
                            if (!ModeAjout)
                            {
                                posdestinsert = -1;
                            }
                            else
                            {
                                posdestinsert = 0;
                            };

                            posprem = x;
                            pospremtrouve = x;

                            int ret2;
                            byte TypeFinCar;
                            TypeFinCar = 0;
                            ret2 = BF_RECHENREGPOSEXTRAITGEN(pathnomficorig,
                                                             lgenregorig,
                                                             ref posprem,
                                                             posrefin,
                                                             InfoRech,
                                                             PoscarRech,
                                                             false,
                                                             pathnomficDest,
                                                             ref posdestinsert,
                                                             false,
                                                             false,
                                                             PoscarExtrait,
                                                             NbCarExtrait,
                                                             Prefixe,
                                                             suffixe,
                                                             TypeFinCar,
                                                             ref lgenregdest,
                                                             ref NbEnregTrouve);
                            // A non-negative helper result is the count returned to the caller.
                            nbenreturned = ret2;

                            // Helper codes are mapped as follows: -1 becomes 0, -2 and -4 become
                            // -3, -3 becomes -1, -5 becomes -2, and any other negative code
                            // becomes -4.
                            if (ret2 < 0)
                            {
                                if (ret2 == -1)
                                {
                                    n = 0;
                                }
                                else if (ret2 == -2 || ret2 == -4)
                                {
                                    n = -3;
                                }
                                else if (ret2 == -3)
                                {
                                    n = -1;
                                }
                                else if (ret2 == -5)
                                {
                                    n = -2;
                                }
                                else
                                {
                                    n = -4;
                                };
                            };
                        }
                        else if (ret1 == 2 || ret1 == 3)
                        {
                            n = 0;
                        }
                        else if (ret1 != 0)
                        {
                            // A seek or read failure (4) becomes -1, and argument or format errors
                            // (5) become -4.
                            if (ret1 == 4)
                            {
                                n = -1;
                            }
                            else
                            {
                                n = -4;
                            };
                        };
                    };

                    // On failure or an empty result the first-match output is cleared, and the
                    // destination is deleted only if it held no records before this call.
                    if (n <= 0)
                    {
                        pospremtrouve = 0;
                        nbenreturned = n;

                        if (NbEnregFicDest == 0)
                        {
                            B_EFFACEFIC(pathnomficDest, true);
                        };
                    };
                }
                return nbenreturned;
            }
        }

        /// <summary>
        /// Same search as the file variant, but the matching records are read through
        /// BF_LITENREGMEMGEN into Tabmem, taking the columns from PoscarExtrait. Maxmem caps the
        /// total array length, where 0 means no cap. NbTrouve receives the full number of matches
        /// before capping, and the return value is the number of entries added, 0, or a negative
        /// code. InitTabMem starts from an empty array, otherwise new entries are added to what
        /// Tabmem already holds.
        /// </summary>
        public static int BF_RECHDICHOTENREGPOSEXTRAITMEM(string pathnomficorig,
                                                          int lgenregorig,
                                                          int PoscarRech,
                                                          byte typechamp,
                                                          string InfoRech,
                                                          bool MajusRech,
                                                          int Maxmem,
                                                          ref string[] Tabmem,
                                                          bool InitTabMem,
                                                          int PoscarExtrait,
                                                          int NbCarExtrait,
                                                          int posprem,
                                                          int posdern,
                                                          ref int NbTrouve,
                                                          bool NumEcrit,
                                                          ref bool DoublonMem)
        {
            {
                // Nbtrouve3 and nbenrlu are outputs of BF_LITENREGMEMGEN. A positive nbenrlu sets
                // DoublonMem.
                int Nbtrouve3 = 0, nbenrlu = 0, Nbtrouvetotal;

                int nbenreturned, n;
                int posretrech = 0, PosRetFin = 0;
                // Array length before this call. It is subtracted from the final length to count
                // what was added.
                int memencours = 0;

                DoublonMem = false;

                // A negative cap is treated as 0, meaning unlimited.
                if (Maxmem < 0)
                {
                    Maxmem = 0;
                };

                if (InitTabMem)
                {
                    try
                    {
                        // A fresh empty array, so memencours stays 0 and the whole cap is
                        // available.
                        Tabmem = new string[0];
                    }
                    catch (Exception)
                    {
                        return -5;
                    };
                }
                else
                {
                    try
                    {
                        if (Tabmem == null)
                        {
                            memencours = 0;
                        }
                        else
                        {
                            memencours = Tabmem.Length;
                        };

                        // An array that has already reached the cap makes the call return 0 before
                        // any file is touched.
                        if (memencours > 0)
                        {
                            if (Maxmem > 0)
                            {
                                if (memencours >= Maxmem)
                                {
                                    return 0;
                                };
                            };
                        };
                    }
                    catch (Exception)
                    {
                        return -5;
                    };
                };

                // An empty key returns 0 and leaves NbTrouve as the caller passed it, since
                // NbTrouve is only reset in the else branch.
                if ((Strings.Len(InfoRech) == 0))
                {
                    nbenreturned = 0;
                }
                else
                {
                    NbTrouve = 0;
                    n = 1;
                    nbenreturned = 0;
                    if (posprem <= 0)
                    {
                        posprem = 1;
                    };

                    if (posdern <= 0)
                    {
                        posdern = 0;
                    };

                    if (PoscarRech <= 0)
                    {
                        PoscarRech = 1;
                    };

                    // Key length, checked so the key fits inside a source record.
                    int posrech2 = Strings.Len(InfoRech);
                    if (PoscarExtrait <= 0)
                    {
                        PoscarExtrait = 1;
                    };

                    // A non-positive extract length means "to the end of the record".
                    if (NbCarExtrait <= 0)
                    {
                        NbCarExtrait = lgenregorig - PoscarExtrait + 1;
                    };

                    if (posrech2 <= 0)
                    {
                        n = -4;
                    }
                    else if (PoscarRech + posrech2 - 1 > lgenregorig)
                    {
                        n = -4;
                    }
                    else if (NbCarExtrait <= 0)
                    {
                        n = -4;
                    }
                    else if (PoscarExtrait + NbCarExtrait - 1 > lgenregorig)
                    {
                        n = -4;
                    };

                    if (n == 1)
                    {
                        int x = BF_VERIFFICSIMPLE(pathnomficorig,
                                                  lgenregorig);

                        if (x < 0)
                        {
                            // An invalid source (-3) or an empty one (0) stops here. posdern is
                            // otherwise clamped to the record count.
                            n = -3;
                        }
                        else if (x == 0)
                        {
                            n = 0;
                        }
                        else
                        {
                            if (posdern == 0)
                            {
                                posdern = x;
                            }
                            else if (posdern > x)
                            {
                                posdern = x;
                            };

                            if (posprem > posdern)
                            {
                                n = -4;
                            };
                        };
                    };

                    if (n == 1)
                    {
                        int NumDebFin;
                        byte retrec;
                        string LigFin = default;
                        byte TypRech;

                        // NumDebFin 0 makes the search return the key rather than a record in
                        // LigFin. After the call it holds the first matching position.
                        NumDebFin = 0;

                        // Mode 1 expands the hit to the first and last equal records.
                        TypRech = 1;

                        retrec = BF_RECHENREGDICHOTGEN(pathnomficorig,
                                                       lgenregorig,
                                                       InfoRech,
                                                       MajusRech,
                                                       PoscarRech,
                                                       typechamp,
                                                       TypRech,
                                                       ref NumDebFin,
                                                       ref PosRetFin,
                                                       ref posretrech,
                                                       ref LigFin,
                                                       posprem,
                                                       posdern);

                        if (retrec == 1)
                        {
                            // Size of the run of matches. For example, matches at 12 to 16 give 5.
                            Nbtrouvetotal = PosRetFin - NumDebFin + 1;

                            NbTrouve = Nbtrouvetotal;

                            // The read is cut so the array does not pass Maxmem. For example,
                            // Maxmem 10 with 7 entries held and 5 matches reads only 3, while
                            // NbTrouve still reports 5.
                            if (Maxmem != 0)
                            {
                                if (Nbtrouvetotal + memencours > Maxmem)
                                {
                                    Nbtrouvetotal = Maxmem - memencours;
                                };
                            };

                            int retmem;

                            // Reads Nbtrouvetotal records starting at the first match into Tabmem,
                            // taking NbCarExtrait columns from PoscarExtrait. InitTabMem and
                            // NumEcrit are passed through to it.
                            retmem = BF_LITENREGMEMGEN(pathnomficorig,
                                                       lgenregorig,
                                                       NumDebFin,
                                                       Nbtrouvetotal,
                                                       PoscarExtrait,
                                                       NbCarExtrait,
                                                       ref Tabmem,
                                                       InitTabMem,
                                                       NumEcrit,
                                                       ref Nbtrouve3,
                                                       ref nbenrlu);
                            switch (retmem)
                            {
                                case 0:
                                    // Any positive nbenrlu from the reader sets DoublonMem.
                                    if (nbenrlu > 0)
                                    {
                                        DoublonMem = true;
                                    };
                                    // The count added is measured from the array length before and
                                    // after, so it reflects what the reader actually stored.
                                    if (ReferenceEquals(Tabmem, null))
                                    {
                                        nbenreturned = -memencours;
                                    }
                                    else
                                    {
                                        nbenreturned = Tabmem.Length - memencours;
                                    };
                                    // Nothing added counts as an empty result, and the cleanup
                                    // below then runs.
                                    if (nbenreturned == 0)
                                    {
                                        n = 0;
                                    };

                                    break;
                                case 1:
                                    // Reader code 1 becomes -3, 2 becomes -1, 3 becomes 0
                                    // (nothing), 5 becomes -5, and any other code becomes -4.
                                    n = -3;
                                    break;
                                case 2:
                                    n = -1;
                                    break;
                                case 3:
                                    n = 0;
                                    break;
                                case 5:
                                    n = -5;
                                    break;
                                default:
                                    n = -4;
                                    break;
                            };
                        }
                        else if (retrec == 2 || retrec == 3)
                        {
                            n = 0;
                        }
                        else if (retrec != 0)
                        {
                            // A seek or read failure becomes -1, and argument or format errors
                            // become -4.
                            if (retrec == 4)
                            {
                                n = -1;
                            }
                            else
                            {
                                n = -4;
                            };
                        };
                    };

                    // Failure or an empty result reports no matches. The array is reset only when
                    // this call created it, so entries the caller passed in are kept.
                    if (n <= 0)
                    {
                        NbTrouve = 0;
                        nbenreturned = n;

                        try
                        {
                            if (InitTabMem)
                            {
                                Tabmem = new string[0];
                            };
                        }
                        catch (Exception)
                        {
                        };
                    };
                };
                return nbenreturned;
            }
        }
    }
}
