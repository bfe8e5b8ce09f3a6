/*
 * Loads extracts of fixed-length records from a file into a string array, and sorts a fixed-length
 * record file in memory by a key field, writing the reordered records to a target file. The two
 * record methods report outcomes as numeric codes rather than exceptions. The loader returns a
 * count, or a code of zero or below, and empties the array on failure. The sorter returns a byte
 * where 0 means success. It reads the whole file into one byte buffer, reorders records by
 * swapping them in place, and only then rewrites the output; iv resets the shared stop flags and
 * sets B_tpPDA, which the sort reads during long runs.
 */
using System;
using System.Windows.Forms;
using System.IO;
using Microsoft.WindowsCE.Forms;
using Borland.Delphi;


namespace FBase.Units
{
    public sealed partial class FBase
    {
         /// <summary>
         /// Returns the number of extracts loaded into Tabmem and sets NbTrouve to the record count
         /// from BF_VERIFFICSIMPLE. Any result of 0 or below (-1, -3, -4, -5, or 0 for an empty
         /// file or nothing read) leaves Tabmem empty and NbTrouve at 0. A Maxmem of 0 or less
         /// means no cap on how many records are loaded.
         /// </summary>
         public static int BF_LITENREGPREMEXTRAITMEM(string pathnomficorig, int	lgenregorig, int Maxmem,
	ref string[] Tabmem, int PoscarExtrait, int	NbCarExtrait, ref int NbTrouve,
	bool NumEcrit)
    {
	     int	B_error;
	     int	Retour;
         int    lgtabmem;
         int Trouve_Eof=0;
         byte   B_lecture;
         int    NbLus = 0, PosLue = 0;

        if (Maxmem < 0) Maxmem = 0;

        try
        {
            // Tabmem is replaced by a zero-length array before any check, so no earlier contents
            // survive the call; an allocation failure here returns -5 at once.
            String[] tb_mem_copie = Tabmem;
            Tabmem = new String[0];
            if (tb_mem_copie != null)
                Array.Copy(tb_mem_copie, Tabmem, Math.Min(tb_mem_copie.Length, 0));
        }
        catch (Exception E)   //Erreur sur dimension Tabmem
        {
            Retour = -5;
            return Retour;
        }
    
	// Edition 6 : controles sur les parametres
    B_error    = 1;
	NbTrouve   = 0;
	Retour     = 0;
	// A missing start defaults to the first byte and a missing length to the rest of the record,
	// e.g. lgenregorig 20 with PoscarExtrait 5 gives NbCarExtrait 16. An extract that still ends
	// past the record, such as 5 + 20 - 1 = 24 > 20, is rejected with -4.
	if (PoscarExtrait<=0)   PoscarExtrait=1;
	if (NbCarExtrait<=0)    NbCarExtrait = lgenregorig - PoscarExtrait +1;
	    
    if (NbCarExtrait<=0)    B_error = -4;
	else if (PoscarExtrait + NbCarExtrait -1 > lgenregorig)  B_error = -4;


    if (B_error == 1)
    {
	    // The file is only examined when the parameters passed; a negative result maps to -3 and
	    // zero records to 0, both ending with an empty array.
	    Trouve_Eof = BF_VERIFFICSIMPLE (pathnomficorig , lgenregorig); 
	    if (Trouve_Eof<0)	        B_error = -3;   //Erreur 
        else if (Trouve_Eof==0)     B_error = 0;   //Fic vide
    }
	else   Trouve_Eof=0;
		

    if (B_error==1) { 
		// NbTrouve keeps the full record count even when Maxmem caps the load, so with 500 records
		// and Maxmem 100 it reports 500 while at most 100 are requested.
		lgtabmem = Trouve_Eof;
		NbTrouve = lgtabmem;

		if ((Maxmem!=0) && (lgtabmem > Maxmem))
            lgtabmem = Maxmem;

        B_lecture = BF_LITENREGMEMGEN(pathnomficorig, lgenregorig, 1, lgtabmem,
		    		PoscarExtrait, NbCarExtrait, ref Tabmem, true, NumEcrit, ref NbLus, ref PosLue);

		// On success the result is the actual length of Tabmem after the read, not lgtabmem, and a
		// zero-length array is treated like an empty file.
		if (B_lecture==0) { //ok trouve
            lgtabmem = (Tabmem!=null ? Tabmem.Length : 0);
            Retour = lgtabmem;

            if (lgtabmem == 0) 
                B_error = 0;
		
		}//B_lecture=0
		else if (B_lecture==1)    B_error = -3;
        else if (B_lecture==2)    B_error = -1;
        else if (B_lecture==3)    B_error = 0;
        else if (B_lecture==5)    B_error = -5;  //erreur tabmem
		else					B_error = -4;


	}//B_error==1

	  //Edition 6 :renvoi tabmem vide si erreur <= 0
      if (B_error<=0) {
			// Every non-positive outcome, including parameter errors that never touched the file,
			// ends here with Retour equal to the code, NbTrouve 0 and an empty array; an
			// allocation failure here is ignored because the code is already set.
			NbTrouve = 0;
			Retour = B_error;
		try
         {
            String[] tb_mem_copie = Tabmem;
            Tabmem = new String[0];
            if (tb_mem_copie != null)
                Array.Copy(tb_mem_copie, Tabmem, Math.Min(tb_mem_copie.Length, 0));
         }
         catch (Exception E)
         {
		 }
       }
         
      return Retour;

    }



  
   /// <summary>
   /// Sorts the records of pathnomficlit into ascending order of the lginfo-byte key starting at
   /// 1-based byte poscardeb, upper-casing keys first when majuscules is true, and writes them to
   /// pathnomfictri, or over the source when that is empty. Returns 0 on success, 7 bad parameters,
   /// 1 open failure or empty file, 2 size not a whole number of records, 5 too little free RAM, 9
   /// or 6 allocation or read failure, 3 key extraction failure, 4 swap failure, 255 stop
   /// requested, 8 write failure. labelinfo may be null.
   /// </summary>
   public static byte BF_TRIBULLESFIC(string pathnomficlit, string pathnomfictri,
    int lgenreg, bool majuscules, int poscardeb, int lginfo, Label labelinfo)
    {
       
	int	TailleFin;
	int	NbEnreg;
	ulong	id;
	ulong	idpremier;
    int	ipremier;

	int intervalecom=1000;
	byte	B_error;
	byte	memtable;
	byte	codeinter;
    bool B_trièchgt;
    bool trischgt;
	AnsiString[]	Tabvir = null;
	byte[]	Mem = null;
    
    byte[]	Mem1 = null;
	AnsiString	B_memp = default(AnsiString);
	AnsiString	B_memUP = default(AnsiString);
	AnsiString	jj = default(AnsiString), jj1 = default(AnsiString);
    AnsiChar    C1, C2;
    string	NbEnregs;
    ulong taille_fic;
    ulong dimm, dimm1, memlibre;
    int daernb;
    FileStream st_entree;
    FileStream st_sortie;

    B_Stopdemande = false;
    B_BloqueStopDemande = false;

	if (string.IsNullOrEmpty(pathnomfictri))
  	      pathnomfictri = pathnomficlit;

    // Example of the key bounds: with lgenreg 50, poscardeb 41 and lginfo 10 the key ends at byte
    // 50 and is accepted; lginfo 11 would end at 51 and returns 7.
    if ((string.IsNullOrEmpty(pathnomficlit)) || (lgenreg<=0) || (poscardeb<=0) || 
        (poscardeb>lgenreg) || (lginfo<=0) || (poscardeb + lginfo -1 > lgenreg) )
        return (byte)(7);

	B_error = 0;
    st_entree = null;
     try{
         st_entree = new FileStream(pathnomficlit, FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite);
     }
     catch{
         st_entree = null;
         B_error = 1; // erreur ouverture
     }


    // The early return is needed because st_entree is null after a failed open and is used just
    // below.
    if (B_error != 0) return(byte)(B_error);

    taille_fic = (ulong)st_entree.Length;
    if (taille_fic == 0)
        B_error = 1;
    else
    {
        // Example: a 5000-byte file with 50-byte records gives 100 records; 5010 bytes also gives
        // 100, but 100 * 50 differs from 5010, so the result is 2.
        TailleFin = (int)((double)taille_fic / lgenreg);
        if (TailleFin * lgenreg != (long)taille_fic)
            B_error = 2;
        else
        {
            //après les controles
            if (TailleFin > 1)
            {
                // dimm covers the file buffer and one swap record; dimm1 adds one key plus one
                // byte per record for the key cache. For 100 records of 50 bytes with a 10-byte
                // key, dimm is 5000 + 50 + 10000 = 15050 and dimm1 is 15050 + 100 * 11 = 16150.
                dimm = taille_fic + (ulong)lgenreg + 10000;
                dimm1 = taille_fic + (ulong)lgenreg + (ulong)(TailleFin * (lginfo + 1)) + 10000;

                //on ajoute 10000 pour compenser les erreurs sur memfreeram lors de windows ce windows ce
                //on part du principe que la taille libre ram alablocmem est toujours plus grande que la reel
                //il n'y a pas d'arret sur erreur dimm 1
                memlibre = B_OCTLIBRERAM();
                if (memlibre < dimm)
                    B_error = 5;
                else
                {
                    // The key cache (memtable 1) is used only when free RAM exceeds dimm1; between
                    // dimm and dimm1 the sort runs without it and re-reads keys from Mem.
                    if (memlibre > dimm1)
                    {
                        memtable = 1;
                        try { Tabvir = new AnsiString[TailleFin]; }
                        catch { B_error = 9; }
                    }
                    else
                        memtable = 0;

                    if (B_error == 0)
                    {
                        try
                        {
                            Mem = new byte[taille_fic];
                            // The whole file is held in Mem and sorted there; the input stream is
                            // not read again.
                            st_entree.Read(Mem, 0, (int)taille_fic);
                        }
                        catch { B_error = 6; }
                    }

                    if (B_error == 0)
                    {
                        NbEnregs = TailleFin.ToString();
                        if (labelinfo!=null)
                        {
                            if (memtable == 1)
                                labelinfo.Text = "Tri Opt en cours sur " + NbEnregs + " enregistrements";
                            else
                                labelinfo.Text = "Tri en cours sur " + NbEnregs + " enregistrements";
                            labelinfo.Update();
                        }

                        Mem1 = new byte[lgenreg];

                        // codeinter selects how a candidate key is obtained. With 0, on the first
                        // outer pass, each key is extracted and stored in Tabvir; with 1, on later
                        // passes, it is read back from Tabvir; with 2, when there is no cache,
                        // only the key's first byte is read from Mem. trischgt starts false only
                        // in cache mode, so the already-sorted shortcut can only happen there.
                        NbEnreg = 0;
                        if (memtable == 1)
                        {
                            codeinter = 0;     //stockage tab au premier passage
                            trischgt = false;
                        }
                        else
                        {
                            codeinter = 2;
                            trischgt = true;
                        }
                        C1 = (AnsiChar)0;
                        C2 = (AnsiChar)0;
                        daernb = Environment.TickCount+intervalecom;

                        // Exchange sort: each later record is compared with the key jj held at
                        // position NbEnreg, and any smaller one is swapped into that position, so
                        // after the pass it holds the smallest remaining key. For n records this
                        // is n-1 outer passes and up to n(n-1)/2 comparisons.
                        while ((B_error == 0) && (NbEnreg<TailleFin-1))
                        { 
                            // The switch from storing to reading the cache happens at the top of
                            // the second pass, once the first pass has filled every Tabvir slot.
                            if ((NbEnreg==1) && (codeinter==0)) codeinter=1;
                            NbEnreg = NbEnreg + 1;
                            // Roughly every intervalecom milliseconds progress is shown and the
                            // idle timer is reset when B_tpPDA is set. DoEvents then lets the UI
                            // raise B_Stopdemande, which ends the sort with 255.
                            if (Environment.TickCount>daernb)  
                            {
                                daernb = Environment.TickCount+intervalecom;  
                                if(labelinfo!=null)
                                {
                                    labelinfo.Text="Tri "+NbEnreg.ToString()+ "/" +NbEnregs;
                                    labelinfo.Update();
                                }
                                if (B_tpPDA ==true)
                                    SystemIdleTimerReset();
                                Application.DoEvents();
                                if (B_Stopdemande == true) B_error = 255;
                            }
                            // id is the 0-based byte offset of record NbEnreg, e.g. record 3 of
                            // 50-byte records starts at 100.
                            id =(ulong)(long)((NbEnreg-1)*lgenreg);
                            if (codeinter==1)
                            {
                                jj = Tabvir[NbEnreg-1];
                                C1 =(AnsiChar)jj.Data[0];
                            }
                            else
                            { //stocke
                                try 
                                {
                                    // The pivot key is always taken in full, even without a cache,
                                    // because the full value decides ties on the first byte; C1
                                    // keeps that first byte for the quick comparison.
                                    if (majuscules==true)
                                    {
                                        B_memUP.Data = Borland.Delphi.Units.System.AnsiStrData((byte[])Borland.Delphi.Units.System.CopyDynArray(
                                            Mem, typeof(byte).TypeHandle, (int)((long)id + poscardeb - 1), lginfo));
                                        jj = B_UPCASEANSISTR(B_memUP);
                                    }
                                    else 
                                        jj.Data = Borland.Delphi.Units.System.AnsiStrData((byte[])Borland.Delphi.Units.System.CopyDynArray(
                                            Mem, typeof(byte).TypeHandle, (int)((long)id + poscardeb - 1), lginfo));

                                    C1 =(AnsiChar)jj.Data[0];
                                    if (codeinter==0)
                                    {
                                        Tabvir[NbEnreg-1] = jj;
                                        B_memp = jj;
                                    }
                                }
                                catch 
                                {
                                    B_error = 3;
                                }
                            }
 
                            ipremier = NbEnreg;

                            while ((B_error == 0) && (ipremier<TailleFin)) 
                            {
                                ipremier = ipremier + 1;
                                idpremier = (ulong)(long)((ipremier-1)*lgenreg);

                                // Case 0 extracts and caches the full candidate key, and case 1
                                // reuses the cached key. The default reads just the first byte, so
                                // in no-cache mode most comparisons build no key.
                                switch (codeinter)
                                { 
                                    case 0:
                                        jj1.Data = Borland.Delphi.Units.System.AnsiStrData((byte[])Borland.Delphi.Units.System.CopyDynArray(
                                            Mem, typeof(byte).TypeHandle, (int)((long)idpremier + poscardeb - 1), lginfo));
                                        if (majuscules==true) 
                                            jj1 = B_UPCASEANSISTR(jj1);
                                        C2 =(AnsiChar)jj1.Data[0];
                                        Tabvir[ipremier-1] = jj1;
                                        break;
                                    case 1:
                                        jj1 = Tabvir[ipremier-1];
                                        C2 =(AnsiChar)jj1.Data[0];
                                        break;
                                    default:
                                        try 
                                        {
                                            if (majuscules==true)
                                                C2=B_UPCASEANSICHAR((AnsiChar)Mem[(int)((long)idpremier + poscardeb - 1)]);
                                            else
                                                C2=(AnsiChar)Mem[(int)((long)idpremier + poscardeb - 1)];
                                        }
                                        catch
                                        {
                                            B_error = 3;
                                        }
                                        break;
                                } 

                                if (B_error == 0)
                                {
                                    // Only a candidate whose first byte is less than or equal to
                                    // the pivot's can move. On equal first bytes the full keys
                                    // decide, and a swap happens only when the candidate is
                                    // strictly smaller, so equal keys are never exchanged.
                                    if (((byte)C2 <=(byte) C1)) { //permuttation pour ascii faible

                                        // Without a cache the candidate's full key is only built
                                        // now, as it is needed for a tie and becomes the pivot
                                        // after a swap.
                                        if (codeinter == 2) {
                                            jj1.Data = Borland.Delphi.Units.System.AnsiStrData((byte[])Borland.Delphi.Units.System.CopyDynArray(
                                                Mem, typeof(byte).TypeHandle, (int)((long)idpremier + poscardeb - 1), lginfo));
                                            if (majuscules==true)
                                                jj1 = B_UPCASEANSISTR(jj1);
                                        }

                                        if (((byte)C2 == (byte) C1)) { //2eme comparaison sur la zone entiere
                                            // During the first cache pass each record is also
                                            // compared with the one before it; any descending pair
                                            // sets trischgt, so a file already in order keeps it
                                            // false.
                                            if ((codeinter == 0) && (trischgt == false))
                                            {
                                                if (Borland.Delphi.Units.System.CompareAnsiData(jj1.Data, Tabvir[ipremier-2].Data) < 0)
                                                    trischgt = true;
                                                B_memp = jj1;
                                            }

                                            if (Borland.Delphi.Units.System.CompareAnsiData(jj1.Data, jj.Data) < 0)
                                                B_trièchgt = true;
                                            else
                                                B_trièchgt = false;
                                        }
                                        else
                                            B_trièchgt = true;

                                        if (B_trièchgt == true) {
                                            trischgt=true;
                                            // The pivot record goes to Mem1, the candidate record
                                            // moves into the pivot slot, then Mem1 is copied into
                                            // the candidate slot; offsets are whole records, so
                                            // the full record moves, not just the key.
                                            System.Buffer.BlockCopy(Mem, (int)id, Mem1, 0, lgenreg);

                                            try 
                                            { 
                                                System.Buffer.BlockCopy(Mem, (int)idpremier, Mem, (int)id, lgenreg);
                                            }
                                            catch
                                            {
                                                B_error = 4;
                                            }

                                            if (B_error == 0)
                                            {
                                                try 
                                                { 
                                                    System.Buffer.BlockCopy(Mem1, 0, Mem, (int)idpremier, lgenreg);
                                                }
                                                catch
                                                {
                                                    B_error = 4;
                                                }
                                            }

                                            //permutation enreg comme semichockmais nb cars stockvir tri pas besoin de reload tabvir
                                            if (codeinter != 2) {
                                                Tabvir[NbEnreg-1] = jj1;
                                                Tabvir[ipremier - 1] = jj;
                                            }

                                            // The swapped-in record becomes the pivot, so the rest
                                            // of this pass compares against the new, smaller key.
                                            jj = jj1;  //plus facile pour recup actuel piv++
                                            C1=(AnsiChar)jj1.Data[0];
                                        }

                                    }
                                    else if ((codeinter == 0) && (trischgt == false) && (ipremier>2) &&
                                        (Borland.Delphi.Units.System.CompareAnsiData(jj1.Data, Tabvir[ipremier-2].Data) < 0))
                                        trischgt=true;
                                }
                                if  (B_Stopdemande == true) B_error = 255;
                            }

                            // If the first pass found neither a swap nor a descending pair, 100
                            // ends the outer loop early and is turned back into 0 below.
                            if ((B_error == 0) && (trischgt==false))
                                B_error = 100;
                        }

                        if (B_error == 100)
                            B_error = 0;

                        if (labelinfo!=null)
                        {
                            if (B_error == 0)
                                labelinfo.Text = "Tri terminé sur " + NbEnregs;
                            else
                                labelinfo.Text = "";
                            labelinfo.Update();
                        }
                    }

                    Mem1 = new byte[0];
                    Tabvir = new AnsiString[0];
                }
            }
            else
            {
                // A single record needs no sorting; it is read as is so that the output file is
                // still written.
                try
                {
                    Mem = new byte[lgenreg];
                    st_entree.Read(Mem, 0, lgenreg);
                }
                catch { B_error = 6; }
            }

            // The input is closed before the output is opened, which matters when both paths name
            // the same file, since FileMode.Create truncates it.
            try { st_entree.Close(); }
            catch { }

            if (B_error == 0)
            {
                //restock enregs
                B_Stopdemande = false;
                // B_Stopdemande is cleared and B_BloqueStopDemande is held true only for the
                // duration of the write.
                B_BloqueStopDemande = true;

                try{
                    st_sortie = new FileStream(pathnomfictri, FileMode.Create);
                }
                catch{
                    st_sortie = null;
                    B_error =8;
                }

                if (st_sortie != null)
                {
                    try
                    {
                        st_sortie.Write(Mem,0,(int)taille_fic);
                    }
                    catch{  B_error=8; }
                    try{ st_sortie.Close();} catch{ B_error=8; }
                }

                B_BloqueStopDemande = false;
            }

            Mem = new byte[0];
        }
    }

    // Reached on every path after a successful open, including an empty or misaligned file;
    // closing a FileStream a second time has no effect.
    try { st_entree.Close(); }
    catch { }

    return(B_error);
    }

 
    /// <summary>
    /// Resets the stop flags used by BF_TRIBULLESFIC and calls B_INITTABUPCHAR. It then sets
    /// B_tpPDA when \Windows\Coredll.dll exists, which makes the sort reset the system idle timer
    /// during long runs.
    /// </summary>
    public static void  iv()
    {
	
     //Edition 6 : annulation zone stopsaisie
    B_Stopdemande = false;
    B_BloqueStopDemande = false;

 
    B_INITTABUPCHAR();

    // Detecter Win CE et active flag avec laisse seule. 
    if ((System.IO.File.Exists(@"\Windows\Coredll.dll") == true))
        B_tpPDA = true;
   else
        B_tpPDA = false;


}
}
}
