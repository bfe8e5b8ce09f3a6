/*
 * Reads and rewrites flat files made of fixed-length records: each record is lglig bytes with no
 * separator, and records are numbered from 1. OUVREFICSTREAM checks that the file length is a
 * whole number of records, counts them and can leave the stream positioned on a record and column;
 * the read, field-update and delete routines build on it, while append, insert and move open the
 * file themselves and repeat the same check. Insert, move and delete shift neighbouring records in
 * chunks sized from the OCTLIBRERAM budget, and copy in the direction that reads each overlapping
 * byte before it is overwritten. Integer results are record counts or negative codes, string
 * results are "" on success or an error text, and the remaining helpers pad and format field
 * values, expand date and time markers and test display conditions.
 */
using System;
using System.IO;

namespace FboitesListe.Units
{

    /// <summary>
    /// Stateless holder of static routines; the nested cw class holds the only fields and none of
    /// the shown methods touch them.
    /// </summary>
    public sealed class FboitesListe
   {
      /// <summary>
      /// Returns the record count (0 for an empty file) or a negative code: -1 for an empty path or
      /// a failed open, -2 for lglig &lt;= 0 or a length that is not a multiple of lglig, -3 for a
      /// column past lglig, -4 for a failed seek. Fstream stays open only when the result is
      /// positive, and the caller must then close it.
      /// </summary>
      internal static int OUVREFICSTREAM(string PathNomfic, int lglig, ref FileStream Fstream, int posligfic, int poscarlig)
      {
         int result = 0;
         int nbligfic = 0;
         // An empty path with lglig <= 0 reports -2, not -1, because the else branches test lglig
         // first.
         if ((PathNomfic??"").CompareTo("") != 0 && lglig > 0)
         {
            // Normalise the requested position: a negative record means no positioning and a
            // column of 0 or less means the first column.
            if (posligfic < 0)
            {
               posligfic = 0;
            }
            if (poscarlig <= 0)
            {
               poscarlig = 1;
            }
            // Record 1, column 1 is offset 0, where a freshly opened stream already stands, so
            // positioning is skipped for it.
            if (posligfic == 1 && poscarlig == 1)
            {
               posligfic = 0;
            }
            Fstream = null;
            try
            {
               // FileMode.Open never creates the file, so a missing file goes through the catch
               // and yields -1.
               Fstream = new FileStream(PathNomfic, FileMode.Open);
               if (Fstream == null) nbligfic = -1; else
               {
                  nbligfic = (int) Fstream.Length;
               }
            }
            catch (Exception ex)
            {
               // Any exception, including a wrapped non-Exception object, is set into ExceptObject
               // and cleared again at once; the failure reaches the caller only through the code
               // set here.
               object exobj = (ex is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException) ex).WrappedException : ex;
               Borland.Delphi.Units.System.ExceptObject = exobj;
               nbligfic = -1;
               Borland.Delphi.Units.System.ExceptObject = null;
            }
            // An empty file is closed and reports 0; otherwise the length must be an exact
            // multiple of lglig, e.g. 240 bytes with lglig = 80 gives 3 records and 250 bytes
            // gives -2.
            if (nbligfic <= 0)
            {
               if (nbligfic == 0) Fstream.Close();
               Fstream = null;
               if (nbligfic == 0) result = 0; else result = -1;
            }
            else if (nbligfic % lglig != 0)
            {
               Fstream.Close();
               Fstream = null;
               result = -2;
            }
            else result = (int) Borland.Delphi.Units.System.Trunc((double) nbligfic / (double) lglig);
            // Positioning happens only for a non-empty file and a record number of at least 1 that
            // survived the normalisation above.
            if (result > 0 && posligfic > 0)
            {
               // A record number past the end is clamped to the last record rather than reported,
               // so reads past the end return the last record.
               if (posligfic > result)
               {
                  posligfic = result;
               }
               // The column test runs after the clamp and turns the count into -3, which triggers
               // the close below.
               if (poscarlig > lglig)
               {
                  result = -3;
               }
               else
               {
                  try
                  {
                     // Offset is (record - 1) * lglig + (column - 1); e.g. record 3, column 5 with
                     // lglig = 80 gives 160 + 4 = 164.
                     Fstream.Position = (posligfic - 1) * lglig + (poscarlig - 1);
                  }
                  catch (Exception ex)
                  {
                     object exobj = (ex is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException) ex).WrappedException : ex;
                     Borland.Delphi.Units.System.ExceptObject = exobj;
                     result = -4;
                     Borland.Delphi.Units.System.ExceptObject = null;
                  }
               }
               // Any negative code at this stage closes and drops the stream so the caller never
               // receives an open stream with an error result.
               if (result < 0)
               {
                  try
                  {
                     Fstream.Close();
                  }
                  catch (Exception ex)
                  {
                     object exobj = (ex is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException) ex).WrappedException : ex;
                     Borland.Delphi.Units.System.ExceptObject = exobj;
                     Borland.Delphi.Units.System.ExceptObject = null;
                  }
                  Fstream = null;
               }
            }
         }
         else if (lglig <= 0) result = -2;
         else result = -1;
         return result;
      }

      /// <summary>
      /// Appends one record at the end of the file, creating the file if needed, and returns the
      /// new record count or -1 (open or path), -2 (wrong line length, lglig, or file size), -4
      /// (seek) or -6 (write or close).
      /// </summary>
      internal static int AJOUTFICLIGNE(string PathNomfic, int lglig, string Lignefic)
      {
         int result = 0;
         int nbligfic = 0;
         FileStream fic = null;
         // The line must be exactly one record long; this check runs before the path check, so a
         // wrong length reports -2 even for an empty path.
         if ((Lignefic!=null?Lignefic.Length:0) != lglig)
         {
            result = -2;
         }
         else if ((PathNomfic??"").CompareTo("") != 0 && lglig > 0)
         {
            fic = null;
            try
            {
               // OpenOrCreate lets the first append create the file; a new file has length 0 and
               // needs no seek.
               fic = new FileStream(PathNomfic, FileMode.OpenOrCreate);
               if (fic == null) nbligfic = -1; else
               {
                  nbligfic = (int) fic.Length;
               }
            }
            catch (Exception ex)
            {
               object exobj = (ex is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException) ex).WrappedException : ex;
               Borland.Delphi.Units.System.ExceptObject = exobj;
               nbligfic = -1;
               Borland.Delphi.Units.System.ExceptObject = null;
            }
            // A length that is not a whole number of records closes the file and reports -2
            // without writing, so a damaged file is never extended.
            if (nbligfic > 0)
            {
               if (nbligfic % lglig != 0)
               {
                  fic.Close();
                  fic = null;
                  nbligfic = -2;
               }
               else nbligfic = (int) Borland.Delphi.Units.System.Trunc((double) nbligfic / (double) lglig);
            }
            else if (nbligfic == 0) nbligfic = 0; else nbligfic = -1;
            if (nbligfic >= 0)
            {
               try
               {
                  // Only a non-empty file needs the seek to its end; an empty file is already at
                  // offset 0.
                  if (nbligfic > 0)
                     fic.Position = fic.Length;
               }
               catch (Exception ex)
               {
                  object exobj = (ex is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException) ex).WrappedException : ex;
                  Borland.Delphi.Units.System.ExceptObject = exobj;
                  nbligfic = -4;
                  Borland.Delphi.Units.System.ExceptObject = null;
               }
               if (nbligfic >= 0)
               {
                  byte[] tablo = fgeneral.Units.fgeneral.STRINGTOBYTESX(Lignefic);
                  try
                  {
                     // The byte count written is the string length, so STRINGTOBYTESX must give at
                     // least lglig bytes for a full record; e.g. a 3-record file returns 4 after
                     // this write.
                     fic.Write(tablo, 0, Lignefic!=null?Lignefic.Length:0);
                     nbligfic = nbligfic + 1;
                  }
                  catch (Exception ex)
                  {
                     object exobj = (ex is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException) ex).WrappedException : ex;
                     Borland.Delphi.Units.System.ExceptObject = exobj;
                     nbligfic = -6;
                     Borland.Delphi.Units.System.ExceptObject = null;
                  }
               }
               // The file is closed on every path that opened it successfully, and a close failure
               // overrides the count with -6.
               try
               {
                  fic.Close();
               }
               catch (Exception ex)
               {
                  object exobj = (ex is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException) ex).WrappedException : ex;
                  Borland.Delphi.Units.System.ExceptObject = exobj;
                  nbligfic = -6;
                  Borland.Delphi.Units.System.ExceptObject = null;
               }
               fic = null;
            }
            result = nbligfic;
         }
         else if (lglig <= 0) result = -2;
         else result = -1;
         return result;
      }

      /// <summary>
      /// Inserts one record so that it becomes record positemfic, moving that record and every
      /// later one up by one record. Returns the new count or a negative code (-1, -2, -4, -6);
      /// positemfic is updated to the final position on the empty and append paths and set to 0 on
      /// failure.
      /// </summary>
      internal static int INSEREFICLIGNE(string PathNomfic, int lglig, string Lignefic, ref int positemfic)
      {
         int result = 0;
         int nbligfic = 0;
         int nbrestefic = 0;
         int tailleoct = 0;
         int delta = 0;
         int nbligdec = 0;
         int posftnbo = 0;
         int posftassoc = 0;
         FileStream fic = null;
         byte[] tablo = null;
         byte[] tabbuff = null;
         byte[] tabbo = null;
         if ((Lignefic!=null?Lignefic.Length:0) != lglig)
         {
            result = -2;
         }
         else if ((PathNomfic??"").CompareTo("") != 0 && lglig > 0)
         {
            fic = null;
            try
            {
               fic = new FileStream(PathNomfic, FileMode.OpenOrCreate);
               if (fic == null) nbligfic = -1; else
               {
                  nbligfic = (int) fic.Length;
               }
            }
            catch (Exception ex)
            {
               object exobj = (ex is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException) ex).WrappedException : ex;
               Borland.Delphi.Units.System.ExceptObject = exobj;
               nbligfic = -1;
               Borland.Delphi.Units.System.ExceptObject = null;
            }
            if (nbligfic > 0)
            {
               if (nbligfic % lglig != 0)
               {
                  fic.Close();
                  fic = null;
                  nbligfic = -2;
               }
               else nbligfic = (int) Borland.Delphi.Units.System.Trunc((double) nbligfic / (double) lglig);
            }
            else if (nbligfic == 0) nbligfic = 0; else nbligfic = -1;
            if (nbligfic >= 0)
            {
               // A position of 0 or less means insert before the first record.
               if (positemfic <= 0)
                  positemfic = 1;
               tablo = fgeneral.Units.fgeneral.STRINGTOBYTESX(Lignefic);
               // An empty or newly created file simply receives the line as record 1, whatever
               // position was requested.
               if (nbligfic == 0)
               {
                  try
                  {
                     fic.Write(tablo, 0, Lignefic!=null?Lignefic.Length:0);
                     nbligfic = 1;
                     positemfic = nbligfic;
                  }
                  catch (Exception ex)
                  {
                     object exobj = (ex is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException) ex).WrappedException : ex;
                     Borland.Delphi.Units.System.ExceptObject = exobj;
                     nbligfic = -6;
                     Borland.Delphi.Units.System.ExceptObject = null;
                  }
               }
               else if (positemfic > nbligfic)
               {
                  // A position past the last record turns the insert into an append, and
                  // positemfic is rewritten to the actual new record number.
                  try
                  {
                     fic.Position = fic.Length;
                  }
                  catch (Exception ex)
                  {
                     object exobj = (ex is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException) ex).WrappedException : ex;
                     Borland.Delphi.Units.System.ExceptObject = exobj;
                     nbligfic = -4;
                     Borland.Delphi.Units.System.ExceptObject = null;
                  }
                  if (nbligfic >= 0)
                  {
                     try
                     {
                        fic.Write(tablo, 0, Lignefic!=null?Lignefic.Length:0);
                        nbligfic = nbligfic + 1;
                        positemfic = nbligfic;
                     }
                     catch (Exception ex)
                     {
                        object exobj = (ex is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException) ex).WrappedException : ex;
                        Borland.Delphi.Units.System.ExceptObject = exobj;
                        nbligfic = -6;
                        Borland.Delphi.Units.System.ExceptObject = null;
                     }
                  }
               }
               else
               {
                  // Records positemfic..count must move, e.g. inserting at 2 in a 5-record file
                  // moves 4 records.
                  nbligdec = nbligfic - positemfic + 1;
                  // Chunk size: one record when OCTLIBRERAM returns 0, the whole moved block when
                  // the budget less 10000 exceeds it, otherwise the budget but never less than one
                  // record.
                  ulong OctMem = fgeneral.Units.fgeneral.OCTLIBRERAM();
                  if (OctMem == 0) tailleoct = lglig; else
                  {
                     OctMem = OctMem - 10000;
                     if (OctMem > (ulong) (long) (nbligdec * lglig)) tailleoct = nbligdec * lglig; else
                     {
                        tailleoct = (int) OctMem;
                        if (tailleoct < lglig) tailleoct = lglig;
                     }
                  }
                  // Split the moved bytes into full chunks plus a remainder; e.g. 40 bytes with
                  // 15-byte chunks gives 2 chunks and a remainder of 10.
                  nbrestefic = (int) Borland.Delphi.Units.System.Trunc((double) (nbligdec * lglig) / (double) tailleoct);
                  delta = nbligdec * lglig - nbrestefic * tailleoct;
                  // The remainder is the tail of the moved block and is copied first, lglig bytes
                  // further on, which extends the file by one record; with lglig = 10, insert at 2
                  // in 5 records: bytes 40..49 go to 50..59.
                  if (delta > 0)
                  {
                     tabbuff = new byte[delta];
                     posftnbo = (positemfic - 1) * lglig + nbligdec * lglig - delta;
                     posftassoc = posftnbo + lglig;
                     try
                     {
                        fic.Seek(posftnbo, SeekOrigin.Begin);
                        fic.Read(tabbuff, 0, delta);
                     }
                     catch (Exception ex)
                     {
                        object exobj = (ex is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException) ex).WrappedException : ex;
                        Borland.Delphi.Units.System.ExceptObject = exobj;
                        nbligfic = -4;
                        Borland.Delphi.Units.System.ExceptObject = null;
                     }
                     if (nbligfic > 0)
                     {
                        try
                        {
                           fic.Seek(posftassoc, SeekOrigin.Begin);
                           fic.Write(tabbuff, 0, tabbuff!=null?tabbuff.Length:0);
                        }
                        catch (Exception ex)
                        {
                           object exobj = (ex is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException) ex).WrappedException : ex;
                           Borland.Delphi.Units.System.ExceptObject = exobj;
                           nbligfic = -6;
                           Borland.Delphi.Units.System.ExceptObject = null;
                        }
                     }
                     tabbuff = new byte[0];
                  }
                  else
                  {
                     // Without a remainder the cursors start just past the end of the moved block,
                     // so the first loop step lands on the last full chunk.
                     posftnbo = (positemfic - 1) * lglig + nbrestefic * tailleoct;
                     posftassoc = lglig + posftnbo;
                  }
                  // Chunks are copied from the end backwards because each destination lies lglig
                  // bytes after its source; going backwards reads every overlapping byte before it
                  // is overwritten. Continuing the example: 25..39 go to 35..49, then 10..24 go to
                  // 20..34.
                  if (nbligfic > 0 && nbrestefic > 0)
                  {
                     tabbo = new byte[tailleoct];
                     while (nbrestefic > 0)
                     {
                        nbrestefic = nbrestefic - 1;
                        posftnbo = posftnbo - tailleoct;
                        posftassoc = posftassoc - tailleoct;
                        try
                        {
                           fic.Seek(posftnbo, SeekOrigin.Begin);
                           fic.Read(tabbo, 0, tailleoct);
                        }
                        catch (Exception ex)
                        {
                           object exobj = (ex is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException) ex).WrappedException : ex;
                           Borland.Delphi.Units.System.ExceptObject = exobj;
                           nbligfic = -4;
                           Borland.Delphi.Units.System.ExceptObject = null;
                        }
                        if (nbligfic > 0)
                        {
                           try
                           {
                              fic.Seek(posftassoc, SeekOrigin.Begin);
                              fic.Write(tabbo, 0, tabbo!=null?tabbo.Length:0);
                           }
                           catch (Exception ex)
                           {
                              object exobj = (ex is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException) ex).WrappedException : ex;
                              Borland.Delphi.Units.System.ExceptObject = exobj;
                              nbligfic = -6;
                              Borland.Delphi.Units.System.ExceptObject = null;
                           }
                        }
                        if (nbligfic <= 0)
                           nbrestefic = 0;
                     }
                     tabbo = new byte[0];
                  }
                  if (nbligfic > 0)
                  {
                     try
                     {
                        // The freed slot at (positemfic - 1) * lglig now receives the new line,
                        // e.g. bytes 10..19 for record 2.
                        fic.Seek((positemfic - 1) * lglig, SeekOrigin.Begin);
                        fic.Write(tablo, 0, Lignefic!=null?Lignefic.Length:0);
                        nbligfic = nbligfic + 1;
                     }
                     catch (Exception ex)
                     {
                        object exobj = (ex is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException) ex).WrappedException : ex;
                        Borland.Delphi.Units.System.ExceptObject = exobj;
                        nbligfic = -6;
                        Borland.Delphi.Units.System.ExceptObject = null;
                     }
                  }
               }
               try
               {
                  fic.Close();
               }
               catch (Exception ex)
               {
                  object exobj = (ex is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException) ex).WrappedException : ex;
                  Borland.Delphi.Units.System.ExceptObject = exobj;
                  nbligfic = -6;
                  Borland.Delphi.Units.System.ExceptObject = null;
               }
               fic = null;
            }
            // A failure reports position 0 so callers cannot take the requested position as the
            // inserted one.
            if (nbligfic <= 0)
               positemfic = 0;
            result = nbligfic;
         }
         else if (lglig <= 0) result = -2;
         else result = -1;
         return result;
      }

      /// <summary>
      /// Moves the record at positemfic to positemficnew, shifting the records in between by one,
      /// and writes Lignefic (not the bytes that were at positemfic) into the target slot. Returns
      /// the record count or -1 (open, path or empty file), -2 (lengths), -3 (size not a multiple),
      /// -4 (read), -5 (seek, write or close) or -7 (position out of range).
      /// </summary>
      internal static int DEPLACEFICLIGNE(string PathNomfic, int lglig, string Lignefic, int positemfic, int positemficnew)
      {
         int result = 0;
         int ret = 0;
         int nbligfic = 0;
         int i = 0;
         int nbrestefic = 0;
         int tailleoct = 0;
         int delta = 0;
         int nbligdec = 0;
         int restdec = 0;
         int posftnbo = 0;
         int posftassoc = 0;
         bool decal = false;
         FileStream fic = null;
         byte[] tablo = null;
         byte[] tabbuff = null;
         byte[] tabbo = null;
         if ((Lignefic!=null?Lignefic.Length:0) != lglig)
         {
            result = -2;
         }
         else if ((PathNomfic??"").CompareTo("") != 0 && lglig > 0)
         {
            // Both positions are 1-based and must be at least 1; otherwise -7 is returned without
            // opening the file.
            if (positemfic > 0 && positemficnew > 0)
            {
               ret = 0;
               fic = null;
               // Each char is cast to a byte, which keeps only its low 8 bits, so the record is
               // always exactly lglig bytes.
               tablo = new byte[lglig];
               for (i = 1; i <= lglig; i += 1)
               {
                  tablo[i - 1] = (byte) Lignefic[i - 1];
               }
               try
               {
                  // Unlike append and insert, the file must already exist; a missing file gives
                  // -1.
                  fic = new FileStream(PathNomfic, FileMode.Open);
               }
               catch (Exception ex)
               {
                  object exobj = (ex is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException) ex).WrappedException : ex;
                  Borland.Delphi.Units.System.ExceptObject = exobj;
                  fic = null;
                  ret = -1;
                  Borland.Delphi.Units.System.ExceptObject = null;
               }
               if (ret == 0)
               {
                  nbrestefic = 0;
                  nbligfic = (int) fic.Length;
                  // An empty file gives -1 and a size that is not a whole number of records gives
                  // -3; both close the file here, which is why the rest of the method is skipped.
                  if (nbligfic == 0)
                  {
                     fic.Close();
                     ret = -1;
                  }
                  else if (nbligfic % lglig != 0)
                  {
                     fic.Close();
                     ret = -3;
                  }
                  else nbrestefic = (int) Borland.Delphi.Units.System.Trunc((double) nbligfic / (double) lglig);
                  if (ret == 0)
                  {
                     // Both positions must lie within the existing records; -7 still falls through
                     // to the close below.
                     if (positemfic > nbrestefic || positemficnew > nbrestefic)
                        ret = -7;
                     else if (positemfic == positemficnew)
                     {
                        // Same source and target: the record is simply overwritten in place and
                        // ret stays 0 so the count is returned below.
                        try
                        {
                           fic.Seek((positemfic - 1) * lglig, SeekOrigin.Begin);
                           fic.Write(tablo, 0, tablo!=null?tablo.Length:0);
                        }
                        catch (Exception ex)
                        {
                           object exobj = (ex is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException) ex).WrappedException : ex;
                           Borland.Delphi.Units.System.ExceptObject = exobj;
                           ret = -5;
                           Borland.Delphi.Units.System.ExceptObject = null;
                        }
                     }
                     else ret = nbrestefic;
                     // Here ret held the record count only as a positive flag for a real move; it
                     // is reset to 0 to track errors.
                     if (ret > 0)
                     {
                        ret = 0;
                        // decal is true when the record moves towards the end, so the records
                        // between shift back one slot; otherwise they shift forward one slot.
                        // delta is the number of records that shift.
                        if (positemficnew > positemfic)
                        {
                           decal = true;
                           delta = positemficnew - positemfic;
                        }
                        else
                        {
                           decal = false;
                           delta = positemfic - positemficnew;
                        }
                        // Same chunk sizing as in INSEREFICLIGNE, applied to the delta * lglig
                        // bytes that shift.
                        ulong OctMem = fgeneral.Units.fgeneral.OCTLIBRERAM();
                        if (OctMem == 0) tailleoct = lglig; else
                        {
                           OctMem = OctMem - 10000;
                           if (OctMem > (ulong) (long) (delta * lglig)) tailleoct = delta * lglig; else
                           {
                              tailleoct = (int) OctMem;
                              if (tailleoct < lglig) tailleoct = lglig;
                           }
                        }
                        // Full chunks and leftover bytes of the shifted block; e.g. 30 bytes with
                        // 20-byte chunks gives 1 chunk and 10 leftover bytes.
                        nbligdec = (int) Borland.Delphi.Units.System.Trunc((double) (delta * lglig) / (double) tailleoct);
                        restdec = delta * lglig - nbligdec * tailleoct;
                        if (decal)
                        {
                           // Moving towards the end: the block starting after the moved record is
                           // copied one record back, front to back, since each destination lies
                           // before its source; with lglig = 10, moving 2 to 5 copies bytes 20..49
                           // onto 10..39.
                           posftnbo = positemfic * lglig;
                           posftassoc = (positemfic - 1) * lglig;
                           if (nbligdec > 0)
                           {
                              tabbo = new byte[tailleoct];
                              while (nbligdec > 0 && ret == 0)
                              {
                                 nbligdec = nbligdec - 1;
                                 try
                                 {
                                    fic.Seek(posftnbo, SeekOrigin.Begin);
                                    fic.Read(tabbo, 0, tailleoct);
                                 }
                                 catch (Exception ex)
                                 {
                                    object exobj = (ex is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException) ex).WrappedException : ex;
                                    Borland.Delphi.Units.System.ExceptObject = exobj;
                                    ret = -4;
                                    Borland.Delphi.Units.System.ExceptObject = null;
                                 }
                                 if (ret == 0)
                                 {
                                    try
                                    {
                                       fic.Seek(posftassoc, SeekOrigin.Begin);
                                       fic.Write(tabbo, 0, tabbo!=null?tabbo.Length:0);
                                    }
                                    catch (Exception ex)
                                    {
                                       object exobj = (ex is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException) ex).WrappedException : ex;
                                       Borland.Delphi.Units.System.ExceptObject = exobj;
                                       ret = -5;
                                       Borland.Delphi.Units.System.ExceptObject = null;
                                    }
                                 }
                                 // The cursors advance even after a failure; the loop condition on
                                 // ret stops further copies.
                                 posftnbo = posftnbo + tailleoct;
                                 posftassoc = posftassoc + tailleoct;
                              }
                              tabbo = new byte[0];
                           }
                           // The leftover bytes follow the last full chunk, so they are copied
                           // after the loop at the advanced cursors.
                           if (restdec > 0 && ret == 0)
                           {
                              tabbuff = new byte[restdec];
                              try
                              {
                                 fic.Seek(posftnbo, SeekOrigin.Begin);
                                 fic.Read(tabbuff, 0, restdec);
                              }
                              catch (Exception ex)
                              {
                                 object exobj = (ex is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException) ex).WrappedException : ex;
                                 Borland.Delphi.Units.System.ExceptObject = exobj;
                                 ret = -4;
                                 Borland.Delphi.Units.System.ExceptObject = null;
                              }
                              if (ret == 0)
                              {
                                 try
                                 {
                                    fic.Seek(posftassoc, SeekOrigin.Begin);
                                    fic.Write(tabbuff, 0, tabbuff!=null?tabbuff.Length:0);
                                 }
                                 catch (Exception ex)
                                 {
                                    object exobj = (ex is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException) ex).WrappedException : ex;
                                    Borland.Delphi.Units.System.ExceptObject = exobj;
                                    ret = -5;
                                    Borland.Delphi.Units.System.ExceptObject = null;
                                 }
                              }
                              tabbuff = new byte[0];
                           }
                        }
                        else
                        {
                           // Moving towards the start: the block from positemficnew is copied one
                           // record forward, back to front as in insertion; moving 5 to 2 with
                           // lglig = 10 copies bytes 10..39 onto 20..49, overwriting the old
                           // record 5.
                           if (restdec > 0)
                           {
                              tabbuff = new byte[restdec];
                              posftnbo = (positemficnew - 1) * lglig + delta * lglig - restdec;
                              posftassoc = posftnbo + lglig;
                              try
                              {
                                 fic.Seek(posftnbo, SeekOrigin.Begin);
                                 fic.Read(tabbuff, 0, restdec);
                              }
                              catch (Exception ex)
                              {
                                 object exobj = (ex is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException) ex).WrappedException : ex;
                                 Borland.Delphi.Units.System.ExceptObject = exobj;
                                 ret = -4;
                                 Borland.Delphi.Units.System.ExceptObject = null;
                              }
                              if (ret == 0)
                              {
                                 try
                                 {
                                    fic.Seek(posftassoc, SeekOrigin.Begin);
                                    fic.Write(tabbuff, 0, tabbuff!=null?tabbuff.Length:0);
                                 }
                                 catch (Exception ex)
                                 {
                                    object exobj = (ex is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException) ex).WrappedException : ex;
                                    Borland.Delphi.Units.System.ExceptObject = exobj;
                                    ret = -5;
                                    Borland.Delphi.Units.System.ExceptObject = null;
                                 }
                              }
                              tabbuff = new byte[0];
                           }
                           else
                           {
                              // Without leftover bytes the cursors start just past the shifted
                              // block so the first step takes its last chunk.
                              posftnbo = (positemficnew - 1) * lglig + nbligdec * tailleoct;
                              posftassoc = posftnbo + lglig;
                           }
                           // The do-while relies on nbligdec > 0 checked just above; an error
                           // zeroes the counter to end the loop.
                           if (ret == 0 && nbligdec > 0)
                           {
                              tabbo = new byte[tailleoct];
                              if (nbligdec > 0)
                                 do
                                 {
                                    nbligdec = nbligdec - 1;
                                    posftnbo = posftnbo - tailleoct;
                                    posftassoc = posftassoc - tailleoct;
                                    try
                                    {
                                       fic.Seek(posftnbo, SeekOrigin.Begin);
                                       fic.Read(tabbo, 0, tailleoct);
                                    }
                                    catch (Exception ex)
                                    {
                                       object exobj = (ex is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException) ex).WrappedException : ex;
                                       Borland.Delphi.Units.System.ExceptObject = exobj;
                                       ret = -4;
                                       Borland.Delphi.Units.System.ExceptObject = null;
                                    }
                                    if (ret == 0)
                                    {
                                       try
                                       {
                                          fic.Seek(posftassoc, SeekOrigin.Begin);
                                          fic.Write(tabbo, 0, tabbo!=null?tabbo.Length:0);
                                       }
                                       catch (Exception ex)
                                       {
                                          object exobj = (ex is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException) ex).WrappedException : ex;
                                          Borland.Delphi.Units.System.ExceptObject = exobj;
                                          ret = -5;
                                          Borland.Delphi.Units.System.ExceptObject = null;
                                       }
                                    }
                                    if (ret != 0)
                                       nbligdec = 0;
                                 }
                                 while (nbligdec > 0);
                              tabbo = new byte[0];
                           }
                        }
                        // The vacated target slot receives the line, e.g. offset 40 when moving 2
                        // to 5 and offset 10 when moving 5 to 2.
                        if (ret == 0)
                        {
                           try
                           {
                              fic.Seek((positemficnew - 1) * lglig, SeekOrigin.Begin);
                              fic.Write(tablo, 0, tablo!=null?tablo.Length:0);
                           }
                           catch (Exception ex)
                           {
                              object exobj = (ex is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException) ex).WrappedException : ex;
                              Borland.Delphi.Units.System.ExceptObject = exobj;
                              ret = -5;
                              Borland.Delphi.Units.System.ExceptObject = null;
                           }
                        }
                     }
                     // Success returns the unchanged record count, since a move neither adds nor
                     // removes records.
                     if (ret == 0)
                        ret = nbrestefic;
                     try
                     {
                        fic.Close();
                     }
                     catch (Exception ex)
                     {
                        object exobj = (ex is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException) ex).WrappedException : ex;
                        Borland.Delphi.Units.System.ExceptObject = exobj;
                        ret = -5;
                        Borland.Delphi.Units.System.ExceptObject = null;
                     }
                  }
               }
               tablo = new byte[0];
            }
            else ret = -7;
            result = ret;
         }
         else if (lglig <= 0) result = -2;
         else result = -1;
         return result;
      }

      /// <summary>
      /// Deletes record posligfic and returns "" on success, "#" when the file has no records, or
      /// an error text. The last remaining record deletes the whole file through EFFACEFIC, the
      /// last record is cut off by truncation, and any other record is removed by moving all later
      /// records back one slot.
      /// </summary>
      internal static string SUPPRIMEFICLIGNE(string PathNomfic, int lglig, int posligfic)
      {
         string result = null;
         int ret = 0;
         int nbligfic = 0;
         int l = 0;
         int tailleoct = 0;
         int nbrestefic = 0;
         int pos = 0;
         FileStream fic = default(FileStream);
         string erreur = "";
         byte[] tabbuff = null;
         // Non-positive indexes are rejected before the file is opened.
         if (posligfic <= 0)
         {
            erreur = "Err suppression sur index " + posligfic.ToString();
         }
         else
         {
            // Record 0 and column 0 leave the stream at offset 0; the move below sets its own
            // positions.
            nbligfic = OUVREFICSTREAM(PathNomfic, lglig, ref fic, 0, 0);
            if (nbligfic > 0)
            {
               if (posligfic > nbligfic)
                  erreur = "Err d'index de suppression";
            }
            else if (nbligfic == 0)
               erreur = "#";
            else erreur = "Erreur Fichier : " + nbligfic.ToString();
            // On any error the stream is closed only if OUVREFICSTREAM left it open, which happens
            // only for a positive count.
            if ((erreur??"").CompareTo("") != 0)
            {
               if (nbligfic > 0)
               {
                  fic.Close();
                  fic = null;
               }
            }
            else if (nbligfic == 1)
            {
               // Deleting the only record removes the file instead of leaving a zero-length one;
               // posligfic can only be 1 here.
               fic.Close();
               fic = null;
               fgeneral.Units.fgeneral.EFFACEFIC(PathNomfic);
            }
            else if (posligfic == nbligfic)
            {
               // The last record is dropped by truncating the file to one record less.
               try
               {
                  fic.SetLength((long) ((nbligfic - 1) * lglig));
               }
               catch (Exception ex)
               {
                  object exobj = (ex is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException) ex).WrappedException : ex;
                  Borland.Delphi.Units.System.ExceptObject = exobj;
                  erreur = "Err trunc en Suppresssion";
                  Borland.Delphi.Units.System.ExceptObject = null;
               }
               fic.Close();
               fic = null;
            }
            else
            {
               // l is the file size in bytes and nbrestefic the number of records after the
               // deleted one; the chunk size follows the same budget rule as insertion.
               l = nbligfic * lglig;
               nbrestefic = nbligfic - posligfic;
               ulong OctMem = fgeneral.Units.fgeneral.OCTLIBRERAM();
               if (OctMem == 0) tailleoct = lglig; else
               {
                  OctMem = OctMem - 10000;
                  if (OctMem > (ulong) (long) (nbrestefic * lglig)) tailleoct = nbrestefic * lglig; else
                  {
                     tailleoct = (int) OctMem;
                     if (tailleoct < lglig) tailleoct = lglig;
                  }
               }
               tabbuff = new byte[tailleoct];
               // Copying starts at the record after the deleted one and moves forward, each read
               // chunk written lglig bytes earlier; e.g. lglig = 10, 4 records, deleting 2 with a
               // 20-byte chunk copies bytes 20..39 onto 10..29.
               pos = posligfic * lglig;
               while ((erreur??"").CompareTo("") == 0 && pos < l)
               {
                  try
                  {
                     fic.Position = pos;
                     ret = fic.Read(tabbuff, 0, tailleoct);
                     if (ret > 0)
                     {
                        // Only the bytes actually read are written and pos advances by them, so a
                        // short last read still ends the loop at l; a zero-byte read stops it with
                        // an error.
                        fic.Position = pos - lglig;
                        fic.Write(tabbuff, 0, ret);
                        pos = pos + ret;
                     }
                     else erreur = "Err de lecture en Suppression";
                  }
                  catch (Exception ex)
                  {
                     object exobj = (ex is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException) ex).WrappedException : ex;
                     Borland.Delphi.Units.System.ExceptObject = exobj;
                     erreur = "Err Lect/Ecrit en Suppression";
                     Borland.Delphi.Units.System.ExceptObject = null;
                  }
               }
               // The now duplicated last record is cut off, e.g. the example file shrinks from 40
               // to 30 bytes.
               if ((erreur??"").CompareTo("") == 0)
               {
                  try
                  {
                     fic.SetLength((long) ((nbligfic - 1) * lglig));
                  }
                  catch (Exception ex)
                  {
                     object exobj = (ex is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException) ex).WrappedException : ex;
                     Borland.Delphi.Units.System.ExceptObject = exobj;
                     erreur = "Err trunc en Suppresssion";
                     Borland.Delphi.Units.System.ExceptObject = null;
                  }
               }
               tabbuff = new byte[0];
               try
               {
                  fic.Close();
               }
               catch (Exception ex)
               {
                  object exobj = (ex is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException) ex).WrappedException : ex;
                  Borland.Delphi.Units.System.ExceptObject = exobj;
                  Borland.Delphi.Units.System.ExceptObject = null;
               }
               fic = null;
            }
         }
         result = erreur;
         return result;
      }

      /// <summary>
      /// Reads record posligfic as a string into Info and returns "" on success or an error text.
      /// Through OUVREFICSTREAM a record past the end reads the last record and a record of 0 or
      /// less reads the first one.
      /// </summary>
      internal static string LIREFICLIGNE(string PathNomfic, int lglig, int posligfic, ref string Info)
      {
         string result = null;
         int Fic = 0;
         FileStream fic = default(FileStream);

         string err = "";
         Info = "";
         // Column 1 positions the stream at the start of the record.
         Fic = OUVREFICSTREAM(PathNomfic, lglig, ref fic, posligfic, 1);
         if (Fic > 0)
         {
            byte[] tablo = new byte[lglig];
            try
            {

               // A single Read must return the full record; a short read is reported with the
               // expected and actual byte counts.
               int Fic2 = fic.Read(tablo, 0, lglig);

               if (Fic2 != lglig)
                  err = "Erreur de lecture du Fichier lg=" + lglig.ToString() + " lus=" + Fic2.ToString();
               else Info = Borland.Delphi.Units.System.StringOf(tablo);
            }
            catch (Exception ex)
            {
               object exobj = (ex is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException) ex).WrappedException : ex;
               Borland.Delphi.Units.System.ExceptObject = exobj;
               err = "Erreur de lecture dans le Fichier";
               Borland.Delphi.Units.System.ExceptObject = null;
            }
            tablo = new byte[0];
            fic.Close();
            fic = null;
         }
         else err = "Erreur Fichier : " + Fic.ToString();
         // Info is emptied on every error so a caller never sees a partial record.
         if ((err??"").CompareTo("") != 0)
         {
            Info = "";
         }
         result = err;
         return result;
      }

      /// <summary>
      /// Overwrites part of record posligfic starting at column poscarlig with Info and returns ""
      /// or an error text. When posligfic is 0 or less, OUVREFICSTREAM does not seek, so the write
      /// lands at offset 0 of the file.
      /// </summary>
      internal static string MISEAJOURFICINFO(string PathNomfic, int lglig, int posligfic, int poscarlig, string Info)
      {
         string result = null;
         int Fic = 0;
         FileStream fic = default(FileStream);
         string err = "";
         byte[] tablo = null;
         // The field must fit inside the record: with lglig = 20, column 15 accepts up to 6
         // characters (15 + 6 - 1 = 20) and rejects 7.
         if ((Info??"").CompareTo("") == 0)
            err = "Err longueur Champ";
         else if (poscarlig + (Info!=null?Info.Length:0) - 1 > lglig)
            err = "Err Positionnement du Champ";
         else
         {
            // OUVREFICSTREAM leaves the stream at (posligfic - 1) * lglig + poscarlig - 1, so the
            // write starts at the field.
            Fic = OUVREFICSTREAM(PathNomfic, lglig, ref fic, posligfic, poscarlig);
            if (Fic > 0)
            {
               tablo = fgeneral.Units.fgeneral.STRINGTOBYTESX(Info);
               try
               {
                  fic.Write(tablo, 0, tablo!=null?tablo.Length:0);
               }
               catch (Exception ex)
               {
                  object exobj = (ex is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException) ex).WrappedException : ex;
                  Borland.Delphi.Units.System.ExceptObject = exobj;
                  err = "Erreur d'Ecriture dans le Fichier";
                  Borland.Delphi.Units.System.ExceptObject = null;
               }
               fic.Close();
               fic = null;
            }
            else err = "Erreur Fichier : " + Fic.ToString();
         }
         result = err;
         return result;
      }

      private static class cw
      {
         private static TEnterEscAppui TEnterEscAppui;
         private static TItemSelect TItemSelect;
         private static TListeVide TListeVide;
         private static THeaderClick THeaderClick;
         private static TListeEnter TListeEnter;
         private static TListeLeave TListeLeave;
         private static TSuppAppui TSuppAppui;
         private static TchampStruct1 TchampStruct1;
         private static TCouleursCol1 TCouleursCol1;
         private static TNomenclature1 TNomenclature1;
         private static TchampListview TchampListview;
         private static TBoiteListe TBoiteListe;
      }

      /// <summary>
      /// Removes every occurrence of car from both ends (DevDer 0), the start only (1) or the end
      /// only (2) of Lig; other values return Lig unchanged.
      /// </summary>
      internal static string SUPUNCAR(char car, string Lig, byte DevDer)
      {
         string result = null;
         char[] carsup = new char[1];
         carsup[0] = car;
         switch (DevDer)
         {
            case 0 :
               result = Lig.Trim(carsup);
               break;
            case 1 :
               result = Lig.TrimStart(carsup);
               break;
            case 2 :
               result = Lig.TrimEnd(carsup);
               break;
            default :
               result = Lig;
               break;
         }
         return result;
      }

      /// <summary>
      /// Fits unchamp into exactly lgchamp characters according to the bourrage mode: 2 left-pads
      /// with spaces, 3 right-pads with zeros, 4 left-pads with zeros, 5 normalises an integer, 6
      /// to 9 a decimal with 1 to 4 digits after the point, and any other mode right-pads with
      /// spaces. Text that is still too long is cut on the right.
      /// </summary>
      internal static string BOURRE(int typestruct, string unchamp, int lgchamp, int bourrage)
      {
         string result = null;
         int signe = 0;
         //  0 ==> Pas de Signe
         //  1 ==> +   2 ==> -
         int n = 0;
         int posp = 0;
         int lgp = 0;
         bool typestr = false;
         //  2 ==> Chaine de Caractère
         string Nbrentier = null;
         string NbrDecimal = null;
         bool err = false;
         // A zero length always yields an empty field.
         if (lgchamp == 0)
            result = "";
         else
         {
            // For typestruct 2 every padding step is skipped; such a value is instead terminated
            // with a null char and filled with spaces below.
            if (typestruct == 2)
               typestr = true;
            else typestr = false;
            switch (bourrage)
            {
               case 2 :
                  if (!typestr)
                  {
                     while ((unchamp!=null?unchamp.Length:0) < lgchamp)
                     {
                        unchamp = " " + unchamp;
                     }
                  }
                  break;
               case 3 :
                  if (!typestr)
                  {
                     while ((unchamp!=null?unchamp.Length:0) < lgchamp)
                     {
                        unchamp = unchamp + "0";
                     }
                  }
                  break;
               case 4 :
                  if (!typestr)
                  {
                     while ((unchamp!=null?unchamp.Length:0) < lgchamp)
                     {
                        unchamp = "0" + unchamp;
                     }
                  }
                  break;
               case 5 :
               case 6 :
               case 7 :
               case 8 :
               case 9 :
                  // lgp is the number of decimals that modes 6 to 9 always show.
                  switch (bourrage)
                  {
                     case 6 :
                        lgp = 1;
                        break;
                     case 7 :
                        lgp = 2;
                        break;
                     case 8 :
                        lgp = 3;
                        break;
                     case 9 :
                        lgp = 4;
                        break;
                     default :
                        lgp = 0;
                        break;
                  }
                  posp = 0;
                  signe = 0;
                  Nbrentier = "";
                  NbrDecimal = "";
                  // Spaces around the number are removed before parsing, so " 12 " parses like
                  // "12".
                  unchamp = SUPUNCAR(' ', unchamp, 0);
                  if ((unchamp??"").CompareTo("") != 0)
                  {
                     err = false;
                     // Parsing accepts a sign only as the first char, at most one '.' (none in
                     // mode 5) and digits; anything else sets err, which ends the loop.
                     for (n = 1; n <= (unchamp!=null?unchamp.Length:0) && !err; n++)
                     {
                        switch (unchamp[n - 1])
                        {
                           case '+' :
                              if (n == 1)
                                 signe = 1;
                              else err = true;
                              break;
                           case '-' :
                              if (n == 1)
                                 signe = 2;
                              else err = true;
                              break;
                           case '.' :
                              if (bourrage == 5)
                                 err = true;
                              else if (posp == 0)
                                 posp = n;
                              else err = true;
                              break;
                           default :
                              if (Borland.Delphi.Units.System.Pos(unchamp[n - 1].ToString(), "0123456789") == 0)
                                 err = true;
                              else if (posp == 0)
                                 Nbrentier = Nbrentier + unchamp[n - 1];
                              else NbrDecimal = NbrDecimal + unchamp[n - 1];
                              break;
                        }
                     }
                     // Unparsable input becomes zero with no decimals; a sign read before the bad
                     // char is kept.
                     if (err)
                     {
                        Nbrentier = "0";
                        NbrDecimal = "";
                     }
                     else
                     {
                        // Leading zeros of the integer part and trailing zeros of the decimals are
                        // dropped, e.g. "007.50" becomes "7" and "5".
                        Nbrentier = SUPUNCAR('0', Nbrentier, 1);
                        if ((Nbrentier??"").CompareTo("") == 0)
                           Nbrentier = "0";
                        NbrDecimal = SUPUNCAR('0', NbrDecimal, 2);
                        // A signed zero is always shown with '+', so "-0" and "-0.0" format like
                        // "+0".
                        if ((Nbrentier??"").CompareTo("0") == 0 && (NbrDecimal??"").CompareTo("") == 0)
                        {
                           if (signe != 0)
                              signe = 1;
                        }
                     }
                  }
                  else Nbrentier = "0";
                  // Mode 5 drops any decimals; the other modes pad the decimals to lgp zeros but
                  // do not cut longer ones, which only the final length check can shorten.
                  switch (bourrage)
                  {
                     case 5 :
                        unchamp = Nbrentier;
                        break;
                     default :
                        while ((NbrDecimal!=null?NbrDecimal.Length:0) < lgp)
                        {
                           NbrDecimal = NbrDecimal + "0";
                        }
                        unchamp = Nbrentier + "." + NbrDecimal;
                        break;
                  }
                  // With a sign the zero padding stops one short so the sign fits; e.g. mode 7,
                  // length 8, "-12.5" gives "12.50", then "0012.50", then "-0012.50".
                  if (signe == 0)
                  {
                     if (!typestr)
                     {
                        while ((unchamp!=null?unchamp.Length:0) < lgchamp)
                        {
                           unchamp = "0" + unchamp;
                        }
                     }
                  }
                  else
                  {
                     if (!typestr)
                     {
                        while ((unchamp!=null?unchamp.Length:0) < lgchamp - 1)
                        {
                           unchamp = "0" + unchamp;
                        }
                     }
                     if (signe == 1)
                        unchamp = "+" + unchamp;
                     else if (signe == 2)
                        unchamp = "-" + unchamp;
                  }
                  // A number that still does not fit is replaced by a zero of the same layout
                  // rather than cut, e.g. mode 5 with length 3 turns "12345" into "000".
                  if ((unchamp!=null?unchamp.Length:0) > lgchamp)
                  {
                     // In mode 5 an overflowing signed value becomes '+' followed by zeros,
                     // whatever its original sign.
                     if (bourrage == 5)
                     {
                        if (lgchamp == 1)
                           unchamp = "0";
                        else
                        {
                           if (signe == 0)
                              unchamp = "0".PadLeft(lgchamp, '0');
                           else unchamp = "+" + "0".PadLeft(lgchamp - 1, '0');
                        }
                     }
                     else
                     {
                        // Decimal overflow becomes "0", "0." or "0." plus lgp zeros, which is cut
                        // to the length or left-padded with zeros, with '+' in front when signed.
                        if (lgchamp == 1)
                           unchamp = "0";
                        else if (lgchamp == 2)
                           unchamp = "0.";
                        else
                        {
                           NbrDecimal = "";
                           while ((NbrDecimal!=null?NbrDecimal.Length:0) < lgp)
                           {
                              NbrDecimal = NbrDecimal + "0";
                           }
                           unchamp = "0." + NbrDecimal;
                           if ((unchamp!=null?unchamp.Length:0) > lgchamp)
                           {
                              unchamp = unchamp ?? "";
                              if (lgchamp > unchamp.Length)
                              {
                                 unchamp = unchamp.PadRight(lgchamp);
                              }
                              else
                              {
                                 unchamp = unchamp.Substring(0, lgchamp);
                              }
                           }
                           else if ((unchamp!=null?unchamp.Length:0) < lgchamp)
                           {
                              if (signe == 0)
                              {
                                 while ((unchamp!=null?unchamp.Length:0) < lgchamp)
                                 {
                                    unchamp = "0" + unchamp;
                                 }
                              }
                              else
                              {
                                 while ((unchamp!=null?unchamp.Length:0) < lgchamp - 1)
                                 {
                                    unchamp = "0" + unchamp;
                                 }
                                 unchamp = "+" + unchamp;
                              }
                           }
                        }
                     }
                  }
                  break;
               default :
                  if (!typestr)
                  {
                     while ((unchamp!=null?unchamp.Length:0) < lgchamp)
                     {
                        unchamp = unchamp + " ";
                     }
                  }
                  break;
            }
            // A string-type value shorter than the field gets a null terminator and trailing
            // spaces, e.g. "AB" in 5 chars becomes "AB", '\0' and two spaces.
            if (typestr)
            {
               if ((unchamp!=null?unchamp.Length:0) < lgchamp)
               {
                  unchamp = unchamp + "\0";
                  while ((unchamp!=null?unchamp.Length:0) < lgchamp)
                  {
                     unchamp = unchamp + " ";
                  }
               }
            }
            // Final guard: any value still longer than lgchamp is cut to its first lgchamp chars.
            if ((unchamp!=null?unchamp.Length:0) > lgchamp)
            {
               unchamp = unchamp ?? "";
               if (lgchamp > unchamp.Length)
               {
                  unchamp = unchamp.PadRight(lgchamp);
               }
               else
               {
                  unchamp = unchamp.Substring(0, lgchamp);
               }
            }
            result = unchamp;
         }
         return result;
      }

      /// <summary>
      /// Builds prefixe + value + suffixe in exactly lgchamp chars. The value gets lgchamp minus
      /// both affix lengths; it is used as is when it fits exactly, padded by BOURRE when shorter,
      /// and the whole result is "" when the value is too long or no room is left.
      /// </summary>
      internal static string TRAITECHAMP(int typestruct, string infochamp, string prefixe, string suffixe, int lgchamp, int bourrage)
      {
         string result = null;
         int lg = 0;
         int lgpfx = 0;
         int lgsfx = 0;
         int lp = 0;
         lgpfx = prefixe!=null?prefixe.Length:0;
         lgsfx = suffixe!=null?suffixe.Length:0;
         lp = lgpfx + lgsfx;
         // E.g. lgchamp 10 with "[" and "]" leaves 8, so "12" in mode 4 gives "[00000012]".
         lg = lgchamp - lp;
         if (lg <= 0)
            result = "";
         else if (lg - (infochamp!=null?infochamp.Length:0) == 0)
            result = prefixe + infochamp + suffixe;
         else if (lg - (infochamp!=null?infochamp.Length:0) > 0)
                  result = prefixe + BOURRE(typestruct, infochamp, lg, bourrage) + suffixe;
         else result = "";
         return result;
      }

      /// <summary>
      /// Copies info while expanding markers "#D...#" and "#H...#" through FORMATDATEHEURE with the
      /// text after the letter; "\#" gives a literal '#', other backslashes are kept. Unknown
      /// markers, or ones shorter than 2 chars, are copied back as '#' plus their text without the
      /// closing '#'; e.g. "A\#B" gives "A#B" and "#Z1#" gives "#Z1".
      /// </summary>
      internal static string TRAITESPECIAL(string info)
      {
         string result = null;
         string infaff = null;
         string infinter = null;
         int i = 0;
         bool prise = false;
         bool special = false;
         char c = '\x0000';
         infaff = "";
         prise = false;
         if ((info??"").CompareTo("") != 0)
         {
            infinter = "";
            special = false;
            for (i = 1; i <= info.Length; i++)
            {
               // prise skips the '#' that followed a backslash, since that char was already
               // emitted.
               if (prise)
                  prise = false;
               else
               {
                  c = info[i - 1];
                  switch (c)
                  {
                     // The first '#' opens a marker and the next one closes and expands it, so
                     // "##" gives "#".
                     case '#' :
                        if (special)
                        {
                           if ((infinter??"").Length < 2)
                           {
                              infaff = infaff + "#" + infinter;
                           }
                           else
                           {
                              switch (infinter[0])
                              {
                                 case 'D' :
                                    infaff = infaff + fgeneral.Units.fgeneral.FORMATDATEHEURE('D', infinter.Substring(1, infinter.Length - 1));
                                    break;
                                 case 'H' :
                                    infaff = infaff + fgeneral.Units.fgeneral.FORMATDATEHEURE('H', infinter.Substring(1, infinter.Length - 1));
                                    break;
                                 default :
                                    infaff = infaff + "#" + infinter;
                                    break;
                              }
                           }
                           infinter = "";
                           special = false;
                        }
                        else special = true;
                        break;
                     // A backslash escapes only a following '#'; the escaped '#' goes into the
                     // marker text when inside a marker.
                     case '\\' :
                        if (i < info.Length && info[i + 1 - 1] == '#')
                           prise = true;
                        if (!(prise))
                        {
                           if (special)
                              infinter = infinter + "\\";
                           else infaff = infaff + "\\";
                        }
                        else if (special)
                           infinter = infinter + "#";
                        else infaff = infaff + "#";
                        break;
                     default :
                        if (special)
                           infinter = infinter + c;
                        else infaff = infaff + c;
                        break;
                  }
               }
            }
            // A marker still open at the end of the text is expanded the same way as a closed one.
            if (special)
            {
               if ((infinter??"").Length < 2)
               {
                  infaff = infaff + "#" + infinter;
               }
               else
               {
                  switch (infinter[0])
                  {
                     case 'D' :
                        infaff = infaff + fgeneral.Units.fgeneral.FORMATDATEHEURE('D', infinter.Substring(1, infinter.Length - 1));
                        break;
                     case 'H' :
                        infaff = infaff + fgeneral.Units.fgeneral.FORMATDATEHEURE('H', infinter.Substring(1, infinter.Length - 1));
                        break;
                     default :
                        infaff = infaff + "#" + infinter;
                        break;
                  }
               }
            }
         }
         result = infaff;
         return result;
      }

      /// <summary>
      /// Tests a displayed value against a condition: equal, different, greater, less, or starts
      /// with Valeur. Greater and less compare a number parsed from ValAffiche with Valeurr; any
      /// other condition value returns false.
      /// </summary>
      internal static bool TESTCONDITIONCOULEUR(string ValAffiche, int Condition, 
                          string Valeur, double Valeurr)
      {
         bool result = false;
         int Nentier = 0;
         int code = 0;
         double Valaff = 0;
         result = false;
         //  Condition  =0  Egal
         //  Condition  =1  Différent
         //  Condition  =2  Supérieur
         //  Condition  =3  Inférieur
         //  Condition  =4  Commence par ...
         switch (Condition)
         {
            case 0 :
               // String.CompareTo compares with the current culture rules, and null is treated as
               // "".
               if ((ValAffiche??"").CompareTo(Valeur??"") == 0)
                  result = true;
               break;
            case 1 :
               if ((ValAffiche??"").CompareTo(Valeur??"") != 0)
                  result = true;
               break;
            case 2 :
            case 3 :
               // Pos is 1-based, so the first comma is replaced by '.', e.g. "3,5" becomes "3.5",
               // which is greater than Valeurr 3.
               Nentier = Borland.Delphi.Units.System.Pos(",", ValAffiche);
               if (Nentier > 0)
               {
                  ValAffiche = ValAffiche.Substring(0, Nentier - 1) + "." + ValAffiche.Substring(Nentier);
               }
               code = 0;
               // A value that Val cannot fully parse (code not 0) fails both comparisons instead
               // of counting as zero.
               Valaff = Borland.Delphi.Units.System.Val(ValAffiche, ref code);
               if (code == 0)
               {
                  if (Condition == 2)
                  {
                     if (Valaff > Valeurr)
                        result = true;
                  }
                  else if (Valaff < Valeurr)
                     result = true;
               }
               break;
            case 4 :
               // An empty displayed value never matches; otherwise Valeur must occur at position
               // 1.
               if ((ValAffiche??"").CompareTo("") != 0 && Borland.Delphi.Units.System.Pos(Valeur, ValAffiche) == 1)
                  result = true;
               break;
         }
         return result;
      }

   }
}
