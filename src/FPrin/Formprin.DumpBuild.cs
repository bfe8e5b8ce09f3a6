/*
 * Exports the records of a menu's internal data file, whose records are 435 bytes each, to a
 * delimited text file or, in Excel mode, through FExcel.TXlsFile. CONSTRUCTIONFICDAT first checks
 * the data file. It then reads the menu's export settings from the property store, stopping at the
 * first failed read, and turns the configured column order into a string with one code letter per
 * column. From that string it fills a TPositionChamp table with each column's offset, width, mode,
 * padding and key-lookup settings. It can sort a copy of the data file first. It then reads each
 * record, formats every column through the table and writes the lines. The method returns a French
 * message for the first problem it finds; an empty result means no step set one.
 */
using System.IO;
using Borland.Delphi;
using Borland.Delphi.Units;
using bv = FPrin.Formprin.TPositionChamp;

namespace FPrin
{

	public partial class Formprin: System.Windows.Forms.Form
	{
	
		/// <summary>
		/// MenuNum picks both the source data file and every property name read here. Nomficdistant
		/// and NomRepDistant are outputs: they are cleared after the file check and then filled
		/// from the menu's _NomFic and _NomRep properties. When the file check fails they keep the
		/// caller's values.
		/// </summary>
		internal string CONSTRUCTIONFICDAT(char MenuNum, ref string Nomficdistant, ref string NomRepDistant)
		{
			string Result;
			string SXLibelle = null, SYLibelle = null;
			byte[] TabRecConst = null;
			// One entry per output column, filled completely before any record is read, so that
			// the per-record loop only has to follow the table.
			bv[] TabInfoClef;
			string S_LibelleClef = null, S_LibelleBis = null, S_SigDebut = null, S_SigImage = null, S_SigFin = null;
			int I_Err = 0;
			// C_Actif is never reassigned and stays true; every boolean flag in the method is
			// tested by comparing it with this value.
			bool C_Actif = true;
			int Pos, i;
			char CA, CL;
			string res = "";
			string Sep, Sep2, SAStock, S, CA3, SFOrdre;
			int IX_ContAjoutPos;
			FileStream CSTREAM;
			byte A_Err;
			// LXDAT receives the result of the file check. When it is positive it is used as the
			// expected record count, both in the increment width check and in the comparison with
			// the count derived from the file length.
			int LXDAT, IL_TailleFic, IX_TailReclue, IX_Cnt;
			StreamWriter CFICHIER;
			bool C_OkX, C_RempTrait, C_RempMemo, C_Trace, C_TriDateHeure, C_Increment, C_FicExiste;
			string NOMFIC, SH3, NOMREP, NOMFICTRIE, S_FUCAR, ParaC, SAnnexe, S_NbRec;
			string FORMATDATEA, FORMATDATEB, CONSTXA, CONSTXB, S_X, S_ValeurClef, S_NomCourt, S_INCREMENT, S_MCLEF;
			string S_Libelle, S_Mask, S_MaskExcel, SRepFicDat, SConstXLib, LeFormat;
			int IL_Mode, IL_FicExiste, IL_IncIncrement, IX_EXISEXCEL, IL_LgChamps;
			int lpos, IL_ChampLg, IL_Att, IL_Mode_Int, IL_NbDeci, IL_FormatPoint, IL_LgBourrage, IL_Bourrage, IL_Encadre;
			int IL_PosClef, IL_LgClef, IL_SupCar, IL_NumClef, IL_NumClefBis, IL_ClefRechDeb, IL_ClefRechNb;
			char C_ClefRechSep;
			int IL_Pas, IL_CntAff, IL_CntReveil;
			FExcel.TXlsFile XLS_TRT;
			char Sep3, C_FormatExcel;
			byte B_ErrSig;
			int I_VidSigType, I_VidSigMode, I_VidSigCadreImg, I_VidSigBourrageImg, I_VidSigCadreDate;
			string S_VidSigInfos;
			// LI_PosListErr is later passed to EXISTEFICSIGNATURE, LITFICSIGNATURE and
			// ECRIREIMAGESFICDAT.
			int LI_PosListErr = Borland.Delphi.Units.System.ge(Borland.Delphi.Units.System.hj(MenuNum), ref I_Err);
			// The source file sits in VG_GRepDat, and its name is built from fixed text and
			// MenuNum, so each menu has its own data file.
			NOMFIC = FDeclar.Units.FDeclar.VG_GRepDat + "\\" + "StockInPDA" + "_Data" + Borland.Delphi.Units.System.hj(MenuNum) + ".Dat";
			// The check is given 435, the record length used throughout this method. A result of 0
			// means there is nothing to export, and a negative result means the file has a bad
			// structure.
			LXDAT = FBase.Units.FBase.BF_VERIFFICSIMPLE(NOMFIC, 435);
			if (LXDAT == 0)
			{
				res = "Aucun fichier à transmettre";
			}
			else
			{
				if (LXDAT < 0)
				{
					res = "Err de structure du fichier interne";
				}
			}
			// Either message returns at once, before the ref outputs are cleared and before any
			// property is read.
			if (Borland.Delphi.Units.System.ha(res, "") != 0)
			{
				Result = res;
				return Result;
			}
			// C_Trace becomes the default PosRemo of each column. DREP is applied only to columns
			// where both C_Trace and PosRemo are true.
			C_Trace = VINFO();
			// SH3 is the output path. In text mode it is opened with a StreamWriter, and in Excel
			// mode it is passed to File_Open_FormatInfo.
			SH3 = FDeclar.Units.FDeclar.VG_GRepDat + "\\" + FDeclar.Units.FDeclar.VG_GNomFicDat;
			Nomficdistant = "";
			NomRepDistant = "";
			// These defaults stay in force when a property read fails before the setting that
			// would replace them: a semicolon separator and CR LF line ends.
			Sep = ";";
			Sep2 = "\r\n";
			SAStock = "";
			NOMREP = "VW12345";
			S = "";
			ParaC = "";
			// S starts as one '0' per character of the default NOMREP, so "VW12345" gives
			// "0000000".
			for (Pos = 1; Pos <= NOMREP.Length; Pos++)
			{
				S += "0";
			}
			// These are the default date formats for the X column (FORMATDATEA) and the Z column
			// (FORMATDATEB). The same values are restored further down when the properties are
			// empty.
			FORMATDATEA = "SAMJhms";
			FORMATDATEB = "hms";
			CONSTXA = "";
			CONSTXB = "";
			S_NomCourt = "";
			S_INCREMENT = "";
			S_ValeurClef = "";
			IL_IncIncrement = 0;
			C_TriDateHeure = false;
			C_Increment = false;
			C_RempTrait = false;
			NOMFICTRIE = "";
			// S_X is the value written in every Y column. It defaults to a value built from
			// MenuNum and is replaced by _ValeurMenu when that property is not empty.
			S_X = Borland.Delphi.Units.System.hj(MenuNum);
			IL_Mode = 1;
			IL_FicExiste = 0;
			Sep3 = ';';
			// i is the shared error flag of every property read. Each read runs only while i is
			// still 0, so the first failure skips all the later reads and is reported at the end
			// through OBJET_LITDERNERRINFO.
			i = 0;
			IX_EXISEXCEL = 0;
			// With signature type 1 the signature column carries the image text itself, padded to
			// 2100. With type 2 the images are written at the top of the file and the column keeps
			// only the mask. Any type other than 1 is refused in Excel mode.
			I_VidSigType = 1;
			I_VidSigCadreImg = 1;
			I_VidSigBourrageImg = 1;
			I_VidSigCadreDate = 1;
			S_VidSigInfos = "";
			I_VidSigMode = 1;
			if (i == 0)
			{
				Nomficdistant = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING("Prop_FichierVidageMenu" + Borland.Delphi.Units.System.hj(MenuNum) + "_NomFic", ref i);
			}
			if (i == 0)
			{
				NomRepDistant = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING("Prop_FichierVidageMenu" + Borland.Delphi.Units.System.hj(MenuNum) + "_NomRep", ref i);
			}
			if (i == 0)
			{
				CONSTXA = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING("Prop_FichierVidageMenu" + Borland.Delphi.Units.System.hj(MenuNum) + "_ChampConstantA", ref i);
			}
			if (i == 0)
			{
				CONSTXB = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING("Prop_FichierVidageMenu" + Borland.Delphi.Units.System.hj(MenuNum) + "_ChampConstantB", ref i);
			}
			if (i == 0)
			{
				S_NomCourt = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING("Prop_FichierVidageMenu" + Borland.Delphi.Units.System.hj(MenuNum) + "_PrefixeIncrement", ref i);
			}
			if (i == 0)
			{
				S_INCREMENT = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING("Prop_FichierVidageMenu" + Borland.Delphi.Units.System.hj(MenuNum) + "_SuffixeIncrement", ref i);
			}
			if (i == 0)
			{
				SXLibelle = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING("Prop_FichierVidageMenu" + Borland.Delphi.Units.System.hj(MenuNum) + "_LigEntete", ref i);
			}
			if (i == 0)
			{
				SYLibelle = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING("Prop_FichierVidageMenu" + Borland.Delphi.Units.System.hj(MenuNum) + "_LigFin", ref i);
			}
			if (i == 0)
			{
				// Sorting is applied only when this flag and the internal file's _IndexActif are
				// both true.
				C_TriDateHeure = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEBOOLEAN("Prop_FichierVidageMenu" + Borland.Delphi.Units.System.hj(MenuNum) + "_TriDateHeure", ref i);
			}
			if (i == 0)
			{
				// A _Format value of 2 selects Excel output. Any other value produces a delimited
				// text file.
				IL_Mode = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEINTEGER("Prop_FichierVidageMenu" + Borland.Delphi.Units.System.hj(MenuNum) + "_Format", ref i);
			}
			if (i == 0)
			{
				// A _FicExiste value of 1 is refused when combined with the Excel format.
				IL_FicExiste = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEINTEGER("Prop_FichierVidageMenu" + Borland.Delphi.Units.System.hj(MenuNum) + "_FicExiste", ref i);
			}
			if (i == 0)
			{
				S_ValeurClef = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING("Prop_FichierVidageMenu" + Borland.Delphi.Units.System.hj(MenuNum) + "_ChampDate", ref i);
				// The _ChampDate text is passed through FORMATDATEHEURE once, here. After that it
				// is written unchanged in the C column of every record.
				S_ValeurClef = fgeneral.Units.fgeneral.FORMATDATEHEURE('X', S_ValeurClef);
			}
			if (i == 0)
			{
				IL_IncIncrement = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEINTEGER("Prop_FichierVidageMenu" + Borland.Delphi.Units.System.hj(MenuNum) + "_Increment", ref i);
				// A negative increment format is treated as 0. Only formats 2 to 5 are
				// width-checked later.
				if (IL_IncIncrement < 0)
				{
					IL_IncIncrement = 0;
				}
			}
			if (i == 0)
			{
				S_X = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING("Prop_FichierVidageMenu" + Borland.Delphi.Units.System.hj(MenuNum) + "_ValeurMenu", ref i);
				if (Borland.Delphi.Units.System.ha(S_X, "") == 0)
				{
					S_X = Borland.Delphi.Units.System.hj(MenuNum);
				}
			}
			if (i == 0)
			{
				I_VidSigType = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEINTEGER("Prop_FichierVidageMenu" + Borland.Delphi.Units.System.hj(MenuNum) + "_VidSigType", ref i);
			}
			if (i == 0)
			{
				S_VidSigInfos = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING("Prop_FichierVidageMenu" + Borland.Delphi.Units.System.hj(MenuNum) + "_VidSigInfos", ref i);
			}
			if (i == 0)
			{
				I_VidSigCadreImg = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEINTEGER("Prop_FichierVidageMenu" + Borland.Delphi.Units.System.hj(MenuNum) + "_VidSigCadreImg", ref i);
			}
			if (i == 0)
			{
				I_VidSigBourrageImg = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEINTEGER("Prop_FichierVidageMenu" + Borland.Delphi.Units.System.hj(MenuNum) + "_VidSigBourrageImg", ref i);
			}
			if (i == 0)
			{
				I_VidSigCadreDate = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEINTEGER("Prop_FichierVidageMenu" + Borland.Delphi.Units.System.hj(MenuNum) + "_VidSigCadreDate", ref i);
			}
			if (i == 0)
			{
				I_VidSigMode = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEINTEGER("Prop_FichierVidageMenu" + Borland.Delphi.Units.System.hj(MenuNum) + "_VidSigMode", ref i);
			}
			if (i == 0)
			{
				// In Excel mode Sep is taken from Sep3 and _Separateur is not read.
				if (IL_Mode == 2)
				{
					Sep = Borland.Delphi.Units.System.hj(Sep3);
					IX_EXISEXCEL = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEINTEGER("Prop_FichierVidageMenu" + Borland.Delphi.Units.System.hj(MenuNum) + "_ExcelMode", ref i);
					// _ExcelMode is stored one higher than the value File_Open_FormatInfo
					// receives: 1 becomes 0 and 3 becomes 2. A value of 0 or less is kept as read.
					if (IX_EXISEXCEL > 0)
					{
						IX_EXISEXCEL--;
					}
				}
				else
				{
					IX_ContAjoutPos = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEINTEGER("Prop_FichierVidageMenu" + Borland.Delphi.Units.System.hj(MenuNum) + "_Separateur", ref i);
					if (i == 0)
					{
						// 1 means no separator, so the fields run together; 2 means comma, 3
						// semicolon and 4 tab. Any other value falls back to a semicolon.
						switch (IX_ContAjoutPos)
						{
							case 1: 
								Sep = ""; 
								break;
							case 2: 
								Sep = ","; 
								break;
							case 3: 
								Sep = ";"; 
								break;
							case 4: 
								Sep = "\t"; 
								break;
							default: 
								Sep = ";"; 
								break;
						}
					}
				}
			}
			
			// These texts are adjusted with the final Sep, so this step has to come after the
			// separator is chosen. It also runs after a failed read, using whatever values had
			// been set by then.
			SXLibelle = FPrin.Units.FPrin.TEXTEAJUSTE(SXLibelle, Sep);
			SYLibelle = FPrin.Units.FPrin.TEXTEAJUSTE(SYLibelle, Sep);
			S_VidSigInfos = FPrin.Units.FPrin.TEXTEAJUSTE(S_VidSigInfos, Sep);
			CONSTXA = FPrin.Units.FPrin.TEXTEAJUSTE(CONSTXA, Sep);
			CONSTXB = FPrin.Units.FPrin.TEXTEAJUSTE(CONSTXB, Sep);
			
			if (i == 0)
			{
				IX_ContAjoutPos = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEINTEGER("Prop_FichierVidageMenu" + Borland.Delphi.Units.System.hj(MenuNum) + "_FinDeLigne", ref i);
				if (i == 0)
				{
					// 1 means no line end and 3 means LF only. Every other value, including 2,
					// gives CR LF.
					switch (IX_ContAjoutPos)
					{
						case 1: 
							Sep2 = ""; 
							break;
						case 3: 
							Sep2 = "\n"; 
							break;
						default: 
							Sep2 = "\r\n"; 
							break;
					}
				}
			}
			if (i == 0)
			{
				FORMATDATEA = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING("Prop_FichierVidageMenu" + Borland.Delphi.Units.System.hj(MenuNum) + "_FormatDateA", ref i);
				if (i == 0)
				{
					// An empty _FormatDateA or _FormatDateB falls back to its default.
					if (Borland.Delphi.Units.System.ha(FORMATDATEA, "") == 0)
					{
						FORMATDATEA = "SAMJhms";
					}
					FORMATDATEB = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING("Prop_FichierVidageMenu" + Borland.Delphi.Units.System.hj(MenuNum) + "_FormatDateB", ref i);
					if (i == 0 && Borland.Delphi.Units.System.ha(FORMATDATEB, "") == 0)
					{
						FORMATDATEB = "hms";
					}
				}
			}
			if (i == 0)
			{
				// NOMREP lists the internal file's fields, one character each. It comes from the
				// index order when _IndexActif is true, and falls back to "VW12345" when that
				// gives nothing.
				NOMREP = "";
				// C_RempTrait is reused later: sorting requires this index flag as well as
				// _TriDateHeure.
				C_RempTrait = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEBOOLEAN("Prop_FichierInterneMenu" + Borland.Delphi.Units.System.hj(MenuNum) + "_IndexActif", ref i);
				if (i == 0 && C_RempTrait == C_Actif)
				{
					SFOrdre = Fproprietes.Units.Fproprietes.OBJET_LITVALEURLISTEORDRESUPPZERO("Prop_FichierInterneMenu" + Borland.Delphi.Units.System.hj(MenuNum) + "_Index", ref i);
					if (i == 0)
					{
						FDeclar.Units.FDeclar.TRADUITINDEXORDRE(SFOrdre, ref NOMREP);
					}
				}
				if (Borland.Delphi.Units.System.ha(NOMREP, "") == 0)
				{
					NOMREP = "VW12345";
				}
			}
			if (i == 0)
			{
				// S gets one digit per NOMREP character, taken from that field's _ClefLibelle
				// setting. The digit names an import-table slot, or is '0' when the field has no
				// usable key file. RENVINFOCLEF later receives S next to NOMREP.
				S = "";
				for (Pos = 1; Pos <= NOMREP.Length; Pos++)
				{
					// V and W stand for fields 1 and 2 of menu 0. Any other character is a field
					// number within MenuNum.
					switch (NOMREP[Pos - 1])
					{
						case 'V': 
							CA = '0';
							CL = '1';
							break;
						case 'W': 
							CA = '0';
							CL = '2';
							break;
						default: 
							CL = NOMREP[Pos - 1];
							CA = MenuNum;
							break;
					}
					IX_ContAjoutPos = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEINTEGER("Prop_Champ" + Borland.Delphi.Units.System.hj(CL) + "Menu" + Borland.Delphi.Units.System.hj(CA) + "_ClefLibelle", ref i);
					if (i == 0)
					{
						// The stored value is one higher than the slot number: a value of 3
						// becomes 2 and checks the second table entry. Values from 1 to 8 count
						// only if that entry is Actif and its NomficClef file in VG_GRepImport has
						// a positive size. Any other value gives '0'.
						IX_ContAjoutPos--;
						if (IX_ContAjoutPos > 0)
						{
							SAnnexe = IX_ContAjoutPos.ToString();
							C_OkX = false;
							if (IX_ContAjoutPos <= 8)
							{
								C_OkX = FDeclar.Units.FDeclar.VG_GTabInfoImportLib[IX_ContAjoutPos - 1].Actif;
								if (C_OkX == C_Actif && fgeneral.Units.fgeneral.TAILLEFIC(FDeclar.Units.FDeclar.VG_GRepImport + "\\" + FDeclar.Units.FDeclar.VG_GTabInfoImportLib[IX_ContAjoutPos - 1].NomficClef) <= 0)
								{
									C_OkX = false;
								}
							}
							if (!C_OkX)
							{
								SAnnexe = "0";
							}
						}
						else
						{
							SAnnexe = "0";
						}
						// One character is added for each NOMREP character, so S stays aligned
						// position by position with NOMREP.
						S += Borland.Delphi.Units.System.hj(SAnnexe[0]);
					}
					if (i != 0)
					{
						break;
					}
				}
				// Each pass either appends one character or stops on a failed read, so a length
				// mismatch can only follow a failure. S is then reset to all zeros.
				if (S.Length != NOMREP.Length)
				{
					S = "";
					for (Pos = 1; Pos <= NOMREP.Length; Pos++)
					{
						S += "0";
					}
				}
			}
			if (i == 0)
			{
				// ParaC is built exactly like S, but from each field's _ClefBis setting instead of
				// _ClefLibelle.
				ParaC = "";
				for (Pos = 1; Pos <= NOMREP.Length; Pos++)
				{
					switch (NOMREP[Pos - 1])
					{
						case 'V': 
							CA = '0';
							CL = '1';
							break;
						case 'W': 
							CA = '0';
							CL = '2';
							break;
						default: 
							CL = NOMREP[Pos - 1];
							CA = MenuNum;
							break;
					}
					IX_ContAjoutPos = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEINTEGER("Prop_Champ" + Borland.Delphi.Units.System.hj(CL) + "Menu" + Borland.Delphi.Units.System.hj(CA) + "_ClefBis", ref i);
					if (i == 0)
					{
						IX_ContAjoutPos--;
						if (IX_ContAjoutPos > 0)
						{
							SAnnexe = IX_ContAjoutPos.ToString();
							C_OkX = false;
							if (IX_ContAjoutPos <= 8)
							{
								C_OkX = FDeclar.Units.FDeclar.VG_GTabInfoImportLib[IX_ContAjoutPos - 1].Actif;
								if (C_OkX == C_Actif && fgeneral.Units.fgeneral.TAILLEFIC(FDeclar.Units.FDeclar.VG_GRepImport + "\\" + FDeclar.Units.FDeclar.VG_GTabInfoImportLib[IX_ContAjoutPos - 1].NomficClef) <= 0)
								{
									C_OkX = false;
								}
							}
							if (!C_OkX)
							{
								SAnnexe = "0";
							}
						}
						else
						{
							SAnnexe = "0";
						}
						ParaC += Borland.Delphi.Units.System.hj(SAnnexe[0]);
					}
					if (i != 0)
					{
						break;
					}
				}
				if (ParaC.Length != NOMREP.Length)
				{
					ParaC = "";
					for (Pos = 1; Pos <= NOMREP.Length; Pos++)
					{
						ParaC += "0";
					}
				}
			}
			if (i == 0)
			{
				// _OrdreVidage lists column numbers separated by '|'. A trailing '|' is added so
				// that the last number is also handled. Each number from 1 to 30 then appends its
				// code letter to SAStock; for example "1|3|10" gives "XVZ". Numbers outside that
				// range append nothing.
				SFOrdre = Fproprietes.Units.Fproprietes.OBJET_LITVALEURLISTEORDRESUPPZERO("Prop_FichierVidageMenu" + Borland.Delphi.Units.System.hj(MenuNum) + "_OrdreVidage", ref i);
				if (i == 0)
				{
					SAStock = "";
					if (Borland.Delphi.Units.System.ha(SFOrdre, "") != 0)
					{
						if (SFOrdre[SFOrdre.Length - 1] != '|')
						{
							SFOrdre += "|";
						}
						CA3 = "";
						for (IX_ContAjoutPos = 1; IX_ContAjoutPos <= SFOrdre.Length; IX_ContAjoutPos++)
						{
							CA = SFOrdre[IX_ContAjoutPos - 1];
							if (CA == '|')
							{
								if (Borland.Delphi.Units.System.ha(CA3, "1") == 0)
								{
									SAStock += "X";
								}
								else if (Borland.Delphi.Units.System.ha(CA3, "2") == 0)
								{
									SAStock += "Y";
								}
								else if (Borland.Delphi.Units.System.ha(CA3, "3") == 0)
								{
									SAStock += "V";
								}
								else if (Borland.Delphi.Units.System.ha(CA3, "4") == 0)
								{
									SAStock += "W";
								}
								else if (Borland.Delphi.Units.System.ha(CA3, "5") == 0)
								{
									SAStock += "1";
								}
								else if (Borland.Delphi.Units.System.ha(CA3, "6") == 0)
								{
									SAStock += "2";
								}
								else if (Borland.Delphi.Units.System.ha(CA3, "7") == 0)
								{
									SAStock += "3";
								}
								else if (Borland.Delphi.Units.System.ha(CA3, "8") == 0)
								{
									SAStock += "4";
								}
								else if (Borland.Delphi.Units.System.ha(CA3, "9") == 0)
								{
									SAStock += "5";
								}
								else if (Borland.Delphi.Units.System.ha(CA3, "10") == 0)
								{
									SAStock += "Z";
								}
								else if (Borland.Delphi.Units.System.ha(CA3, "11") == 0)
								{
									SAStock += "A";
								}
								else if (Borland.Delphi.Units.System.ha(CA3, "12") == 0)
								{
									SAStock += "B";
								}
								else if (Borland.Delphi.Units.System.ha(CA3, "13") == 0)
								{
									SAStock += "C";
								}
								else if (Borland.Delphi.Units.System.ha(CA3, "14") == 0)
								{
									SAStock += "D";
								}
								else if (Borland.Delphi.Units.System.ha(CA3, "15") == 0)
								{
									SAStock += "E";
								}
								else if (Borland.Delphi.Units.System.ha(CA3, "16") == 0)
								{
									SAStock += "F";
								}
								else if (Borland.Delphi.Units.System.ha(CA3, "17") == 0)
								{
									SAStock += "G";
								}
								else if (Borland.Delphi.Units.System.ha(CA3, "18") == 0)
								{
									SAStock += "H";
								}
								else if (Borland.Delphi.Units.System.ha(CA3, "19") == 0)
								{
									SAStock += "I";
								}
								else if (Borland.Delphi.Units.System.ha(CA3, "20") == 0)
								{
									SAStock += "J";
								}
								else if (Borland.Delphi.Units.System.ha(CA3, "21") == 0)
								{
									SAStock += "K";
								}
								else if (Borland.Delphi.Units.System.ha(CA3, "22") == 0)
								{
									SAStock += "L";
								}
								else if (Borland.Delphi.Units.System.ha(CA3, "23") == 0)
								{
									SAStock += "M";
								}
								else if (Borland.Delphi.Units.System.ha(CA3, "24") == 0)
								{
									SAStock += "N";
								}
								else if (Borland.Delphi.Units.System.ha(CA3, "25") == 0)
								{
									SAStock += "O";
								}
								else if (Borland.Delphi.Units.System.ha(CA3, "26") == 0)
								{
									SAStock += "P";
								}
								else if (Borland.Delphi.Units.System.ha(CA3, "27") == 0)
								{
									SAStock += "Q";
								}
								else if (Borland.Delphi.Units.System.ha(CA3, "28") == 0)
								{
									SAStock += "R";
								}
								else if (Borland.Delphi.Units.System.ha(CA3, "29") == 0)
								{
									SAStock += "S";
								}
								else if (Borland.Delphi.Units.System.ha(CA3, "30") == 0)
								{
									SAStock += "T";
								}
								// CA3 collects the characters between two bars and is emptied
								// after each bar.
								CA3 = "";
							}
							else
							{
								CA3 += Borland.Delphi.Units.System.hj(CA);
							}
						}
					}
				}
			}
			
			// The checks run in this order, so a property failure hides the other problems. None
			// of these branches touches any file.
			if (i != 0)
			{
				Result = "Erreur de propriété\n" + Fproprietes.Units.Fproprietes.OBJET_LITDERNERRINFO();
			}
			else if (Borland.Delphi.Units.System.ha(SAStock, "") == 0)
			{
				Result = "Vous n'avez déclaré aucun champ à transmettre";
			}
			else if (IL_Mode == 2 && IL_FicExiste == 1)
			{
				Result = "Le Vidage en mode Ajout est incompatible avec le Format Excel";
			}
			else if (IL_Mode == 2 && I_VidSigType != 1)
			{
				Result = "Le Vidage des Signatures en haut de fichier est incompatible avec le Format Excel";
			}
			else
			{
				// Prefixing X to NOMREP and '0' to S and ParaC keeps the three strings aligned,
				// with position 1 now holding the X field.
				NOMREP = "X" + NOMREP;
				S = "0" + S;
				ParaC = "0" + ParaC;
				S_FUCAR = "";
				// S_FUCAR is built from each field character with a width of 15 for X and 60 for
				// V, W and 1 to 5; any other character adds nothing. The column offsets below are
				// positions found in this string.
				for (Pos = 1; Pos <= NOMREP.Length; Pos++)
				{
					CA = NOMREP[Pos - 1];
					switch (CA)
					{
						case 'X': 
							lpos = 15;
							break;
						case 'V': 
							lpos = 60;
							break;
						case 'W': 
							lpos = 60;
							break;
						case '1': 
							lpos = 60;
							break;
						case '2': 
							lpos = 60;
							break;
						case '3': 
							lpos = 60;
							break;
						case '4': 
							lpos = 60;
							break;
						case '5': 
							lpos = 60;
							break;
						default: 
							lpos = 0;
							break;
					}
					if (lpos > 0)
					{
						S_FUCAR += FDeclar.Units.FDeclar.FORMATDAT(Borland.Delphi.Units.System.hj(NOMREP[Pos - 1]), lpos);
					}
				}
				// The table gets one entry per code letter in SAStock, in output order.
				IL_LgChamps = SAStock.Length;
				
				TabInfoClef = new bv[IL_LgChamps];
				
				for (Pos = 1; Pos <= IL_LgChamps; Pos++)
				{
					// Every column starts from neutral settings, and only the branch for its code
					// letter changes them, so no setting carries over from the previous column.
					IL_Att = 0;
					lpos = 0;
					IL_ChampLg = 0;
					C_RempMemo = C_Trace;
					IL_NbDeci = 0;
					IL_Mode_Int = 0;
					IL_FormatPoint = 0;
					IL_LgBourrage = 0;
					IL_Bourrage = 0;
					IL_Encadre = 0;
					IL_SupCar = 0;
					IL_PosClef = 0;
					IL_LgClef = 0;
					IL_NumClef = 0;
					IL_NumClefBis = 0;
					IL_ClefRechDeb = 1;
					IL_ClefRechNb = 0;
					C_ClefRechSep = '\0';
					CA = SAStock[Pos - 1];
					// X, Z, V, W and 1 to 5 read bytes from the record. Y, A, B, C and D produce
					// values that do not depend on the record. The letters from E onward resolve a
					// key through a lookup file. The chosen branch sets the mode number that the
					// write loop switches on.
					switch (CA)
					{
						case 'X': 
							// Pos returns a 1-based index, or 0 when the character is not found.
							// PosDeb later subtracts 1, so a field missing from S_FUCAR ends up
							// with an offset of -1.
							lpos = Borland.Delphi.Units.System.Pos(Borland.Delphi.Units.System.hj(CA), S_FUCAR);
							IL_ChampLg = 15;
							IL_Mode_Int = 1;
							C_RempMemo = false;
							break;
						case 'Z': 
							// Z reads the same 15-character X field, but mode 2 formats it with
							// FORMATDATEB instead of FORMATDATEA.
							lpos = Borland.Delphi.Units.System.Pos("X", S_FUCAR);
							IL_ChampLg = 15;
							IL_Mode_Int = 2;
							C_RempMemo = false;
							break;
						case 'V': 
						case 'W': 
							if (CA == 'V')
							{
								CL = '1';
							}
							else
							{
								CL = '2';
							}
							lpos = Borland.Delphi.Units.System.Pos(Borland.Delphi.Units.System.hj(CA), S_FUCAR);
							IL_ChampLg = 60;
							// The field type sets the padding length. Type 1 (text) uses
							// _NbCar_Max. Type 2 (number) uses a width computed from _Val_Max and
							// the decimals. Types 3 and 4 use the longest entry of _Choix. Type 5
							// is a signature.
							IL_Att = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEINTEGER("Prop_Champ" + Borland.Delphi.Units.System.hj(CL) + "Menu0_Type", ref i);
							switch (IL_Att)
							{
								case 1: 
									IL_LgBourrage = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEINTEGER("Prop_Champ" + Borland.Delphi.Units.System.hj(CL) + "Menu0_NbCar_Max", ref i);
									if (IL_LgBourrage <= 0)
									{
										IL_LgBourrage = 0;
									}
									break;
								case 2: 
									IL_NbDeci = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEINTEGER("Prop_Champ" + Borland.Delphi.Units.System.hj(CL) + "Menu0_NbDecimales", ref i);
									// A decimal count outside 0 to 9 becomes 0. The point format
									// is read only when there are decimals, and it defaults to 2
									// when unset.
									if (IL_NbDeci < 0 || IL_NbDeci > 9)
									{
										IL_NbDeci = 0;
									}
									if (IL_NbDeci > 0)
									{
										IL_FormatPoint = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEINTEGER("Prop_Champ" + Borland.Delphi.Units.System.hj(CL) + "Menu0_VidageFormatPoint", ref i);
										if (IL_FormatPoint <= 0)
										{
											IL_FormatPoint = 2;
										}
										// Point format 3 combined with a comma separator records a
										// message in res. That message stops the export once the
										// table is complete, before any file is opened.
										if (IL_FormatPoint == 3 && Borland.Delphi.Units.System.ha(Sep, ",") == 0)
										{
											res = "La conversion des points des valeurs décimales en virgule ne peut être effectuée car vous avez choisi la virgule comme séparateur de champ";
										}
									}
									S_MCLEF = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING("Prop_Champ" + Borland.Delphi.Units.System.hj(CL) + "Menu0_Val_Max", ref i);
									if (Borland.Delphi.Units.System.ha(S_MCLEF, "") == 0)
									{
										S_MCLEF = "0";
									}
									IL_LgBourrage = FPrin.Units.FPrin.CHAMPENTIEROUDECIMAL_LGMAX(S_MCLEF, IL_NbDeci, IL_FormatPoint);
									break;
								case 3: 
								case 4: 
									S_MCLEF = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING("Prop_Champ" + Borland.Delphi.Units.System.hj(CL) + "Menu0_Choix", ref i);
									IL_LgBourrage = FPrin.Units.FPrin.CHAMPCHOIX_LGMAX(S_MCLEF);
									break;
								case 5: 
									// Signatures use mode 18 and have PosRemo false, so DREP does
									// not touch them. With signature type 1 the padding length is
									// fixed at 2100; otherwise _NbCar_Max is used, clamped at 0.
									IL_Mode_Int = 18;
									C_RempMemo = false;
									if (I_VidSigType == 1)
									{
										IL_LgBourrage = 2100;
									}
									else
									{
										IL_LgBourrage = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEINTEGER("Prop_Champ" + Borland.Delphi.Units.System.hj(CL) + "Menu0_NbCar_Max", ref i);
										if (IL_LgBourrage <= 0)
										{
											IL_LgBourrage = 0;
										}
									}
									break;
							}
							
							// The padding type and the frame style both default to 1 when they are
							// unset or not positive.
							IL_Bourrage = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEINTEGER("Prop_Champ" + Borland.Delphi.Units.System.hj(CL) + "Menu0_VidageBourrage", ref i);
							if (IL_Bourrage <= 0)
							{
								IL_Bourrage = 1;
							}
							IL_Encadre = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEINTEGER("Prop_Champ" + Borland.Delphi.Units.System.hj(CL) + "Menu0_VidageCadre", ref i);
							if (IL_Encadre <= 0)
							{
								IL_Encadre = 1;
							}
							break;
						case '1': 
						case '2': 
						case '3': 
						case '4': 
						case '5': 
							// Fields 1 to 5 read the same settings as V and W, but from MenuNum
							// instead of menu 0.
							CL = CA;
							lpos = Borland.Delphi.Units.System.Pos(Borland.Delphi.Units.System.hj(CA), S_FUCAR);
							IL_ChampLg = 60;
							IL_Att = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEINTEGER("Prop_Champ" + Borland.Delphi.Units.System.hj(CL) + "Menu" + Borland.Delphi.Units.System.hj(MenuNum) + "_Type", ref i);
							switch (IL_Att)
							{
								case 1: 
									IL_LgBourrage = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEINTEGER("Prop_Champ" + Borland.Delphi.Units.System.hj(CL) + "Menu" + Borland.Delphi.Units.System.hj(MenuNum) + "_NbCar_Max", ref i);
									if (IL_LgBourrage <= 0)
									{
										IL_LgBourrage = 0;
									}
									break;
								case 2: 
									IL_NbDeci = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEINTEGER("Prop_Champ" + Borland.Delphi.Units.System.hj(CL) + "Menu" + Borland.Delphi.Units.System.hj(MenuNum) + "_NbDecimales", ref i);
									if (IL_NbDeci < 0 || IL_NbDeci > 9)
									{
										IL_NbDeci = 0;
									}
									if (IL_NbDeci > 0)
									{
										IL_FormatPoint = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEINTEGER("Prop_Champ" + Borland.Delphi.Units.System.hj(CL) + "Menu" + Borland.Delphi.Units.System.hj(MenuNum) + "_VidageFormatPoint", ref i);
										if (IL_FormatPoint <= 0)
										{
											IL_FormatPoint = 2;
										}
										if (IL_FormatPoint == 3 && Borland.Delphi.Units.System.ha(Sep, ",") == 0)
										{
											res = "La conversion des points des valeurs décimales en virgule ne peut être effectuée car vous avez choisi la virgule comme séparateur de champ";
										}
									}
									S_MCLEF = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING("Prop_Champ" + Borland.Delphi.Units.System.hj(CL) + "Menu" + Borland.Delphi.Units.System.hj(MenuNum) + "_Val_Max", ref i);
									if (Borland.Delphi.Units.System.ha(S_MCLEF, "") == 0)
									{
										S_MCLEF = "0";
									}
									IL_LgBourrage = FPrin.Units.FPrin.CHAMPENTIEROUDECIMAL_LGMAX(S_MCLEF, IL_NbDeci, IL_FormatPoint);
									break;
								case 3: 
								case 4: 
									S_MCLEF = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING("Prop_Champ" + Borland.Delphi.Units.System.hj(CL) + "Menu" + Borland.Delphi.Units.System.hj(MenuNum) + "_Choix", ref i);
									IL_LgBourrage = FPrin.Units.FPrin.CHAMPCHOIX_LGMAX(S_MCLEF);
									break;
								case 5: 
									IL_Mode_Int = 18;
									C_RempMemo = false;
									if (I_VidSigType == 1)
									{
										IL_LgBourrage = 2100;
									}
									else
									{
										IL_LgBourrage = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEINTEGER("Prop_Champ" + Borland.Delphi.Units.System.hj(CL) + "Menu" + Borland.Delphi.Units.System.hj(MenuNum) + "_NbCar_Max", ref i);
										if (IL_LgBourrage <= 0)
										{
											IL_LgBourrage = 0;
										}
									}
									break;
							}
							
							IL_Bourrage = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEINTEGER("Prop_Champ" + Borland.Delphi.Units.System.hj(CL) + "Menu" + Borland.Delphi.Units.System.hj(MenuNum) + "_VidageBourrage", ref i);
							if (IL_Bourrage <= 0)
							{
								IL_Bourrage = 1;
							}
							IL_Encadre = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEINTEGER("Prop_Champ" + Borland.Delphi.Units.System.hj(CL) + "Menu" + Borland.Delphi.Units.System.hj(MenuNum) + "_VidageCadre", ref i);
							if (IL_Encadre <= 0)
							{
								IL_Encadre = 1;
							}
							break;
						// Y, A, B and C carry no record data. They write S_X, CONSTXA, CONSTXB and
						// S_ValeurClef respectively.
						case 'Y': 
							IL_Mode_Int = 3;
							C_RempMemo = false;
							break;
						case 'A': 
							IL_Mode_Int = 4;
							C_RempMemo = false;
							break;
						case 'B': 
							IL_Mode_Int = 5;
							C_RempMemo = false;
							break;
						case 'C': 
							IL_Mode_Int = 6;
							C_RempMemo = false;
							break;
						case 'D': 
							IL_Mode_Int = 7;
							// D sets C_Increment, which turns on the increment width check below.
							// Each D column writes the running record number between the prefix
							// and the suffix.
							C_Increment = true;
							C_RempMemo = false;
							break;
						case 'E': 
							IL_Mode_Int = 8;
							C_RempMemo = false;
							IL_NumClef = 1;
							FPrin.Units.FPrin.RENVINFOCLEF(MenuNum, true, '1', S_FUCAR, NOMREP, S, ParaC, ref IL_PosClef, ref IL_LgClef, ref IL_LgBourrage, ref IL_Bourrage, ref IL_SupCar, ref IL_Encadre, ref IL_NumClefBis, ref IL_ClefRechDeb, ref IL_ClefRechNb, ref C_ClefRechSep);
							break;
						case 'F': 
							IL_Mode_Int = 9;
							C_RempMemo = false;
							IL_NumClef = 2;
							FPrin.Units.FPrin.RENVINFOCLEF(MenuNum, true, '2', S_FUCAR, NOMREP, S, ParaC, ref IL_PosClef, ref IL_LgClef, ref IL_LgBourrage, ref IL_Bourrage, ref IL_SupCar, ref IL_Encadre, ref IL_NumClefBis, ref IL_ClefRechDeb, ref IL_ClefRechNb, ref C_ClefRechSep);
							break;
						case 'G': 
							IL_Mode_Int = 10;
							C_RempMemo = false;
							IL_NumClef = 3;
							FPrin.Units.FPrin.RENVINFOCLEF(MenuNum, true, '3', S_FUCAR, NOMREP, S, ParaC, ref IL_PosClef, ref IL_LgClef, ref IL_LgBourrage, ref IL_Bourrage, ref IL_SupCar, ref IL_Encadre, ref IL_NumClefBis, ref IL_ClefRechDeb, ref IL_ClefRechNb, ref C_ClefRechSep);
							break;
						case 'H': 
							IL_Mode_Int = 11;
							C_RempMemo = false;
							IL_NumClef = 4;
							FPrin.Units.FPrin.RENVINFOCLEF(MenuNum, true, '4', S_FUCAR, NOMREP, S, ParaC, ref IL_PosClef, ref IL_LgClef, ref IL_LgBourrage, ref IL_Bourrage, ref IL_SupCar, ref IL_Encadre, ref IL_NumClefBis, ref IL_ClefRechDeb, ref IL_ClefRechNb, ref C_ClefRechSep);
							break;
						case 'I': 
							IL_Mode_Int = 12;
							C_RempMemo = false;
							IL_NumClef = 5;
							FPrin.Units.FPrin.RENVINFOCLEF(MenuNum, true, '5', S_FUCAR, NOMREP, S, ParaC, ref IL_PosClef, ref IL_LgClef, ref IL_LgBourrage, ref IL_Bourrage, ref IL_SupCar, ref IL_Encadre, ref IL_NumClefBis, ref IL_ClefRechDeb, ref IL_ClefRechNb, ref C_ClefRechSep);
							break;
						case 'J': 
							IL_Mode_Int = 13;
							C_RempMemo = false;
							IL_NumClef = 1;
							FPrin.Units.FPrin.RENVINFOCLEF(MenuNum, false, '1', S_FUCAR, NOMREP, S, ParaC, ref IL_PosClef, ref IL_LgClef, ref IL_LgBourrage, ref IL_Bourrage, ref IL_SupCar, ref IL_Encadre, ref IL_NumClefBis, ref IL_ClefRechDeb, ref IL_ClefRechNb, ref C_ClefRechSep);
							break;
						case 'K': 
							IL_Mode_Int = 14;
							C_RempMemo = false;
							IL_NumClef = 2;
							FPrin.Units.FPrin.RENVINFOCLEF(MenuNum, false, '2', S_FUCAR, NOMREP, S, ParaC, ref IL_PosClef, ref IL_LgClef, ref IL_LgBourrage, ref IL_Bourrage, ref IL_SupCar, ref IL_Encadre, ref IL_NumClefBis, ref IL_ClefRechDeb, ref IL_ClefRechNb, ref C_ClefRechSep);
							break;
						case 'L': 
							IL_Mode_Int = 15;
							C_RempMemo = false;
							IL_NumClef = 3;
							FPrin.Units.FPrin.RENVINFOCLEF(MenuNum, false, '3', S_FUCAR, NOMREP, S, ParaC, ref IL_PosClef, ref IL_LgClef, ref IL_LgBourrage, ref IL_Bourrage, ref IL_SupCar, ref IL_Encadre, ref IL_NumClefBis, ref IL_ClefRechDeb, ref IL_ClefRechNb, ref C_ClefRechSep);
							break;
						case 'M': 
							IL_Mode_Int = 16;
							C_RempMemo = false;
							IL_NumClef = 4;
							FPrin.Units.FPrin.RENVINFOCLEF(MenuNum, false, '4', S_FUCAR, NOMREP, S, ParaC, ref IL_PosClef, ref IL_LgClef, ref IL_LgBourrage, ref IL_Bourrage, ref IL_SupCar, ref IL_Encadre, ref IL_NumClefBis, ref IL_ClefRechDeb, ref IL_ClefRechNb, ref C_ClefRechSep);
							break;
						case 'N': 
							IL_Mode_Int = 17;
							C_RempMemo = false;
							IL_NumClef = 5;
							FPrin.Units.FPrin.RENVINFOCLEF(MenuNum, false, '5', S_FUCAR, NOMREP, S, ParaC, ref IL_PosClef, ref IL_LgClef, ref IL_LgBourrage, ref IL_Bourrage, ref IL_SupCar, ref IL_Encadre, ref IL_NumClefBis, ref IL_ClefRechDeb, ref IL_ClefRechNb, ref C_ClefRechSep);
							break;
						case 'O': 
							IL_Mode_Int = 19;
							C_RempMemo = false;
							IL_NumClef = 6;
							FPrin.Units.FPrin.RENVINFOCLEF(MenuNum, true, '6', S_FUCAR, NOMREP, S, ParaC, ref IL_PosClef, ref IL_LgClef, ref IL_LgBourrage, ref IL_Bourrage, ref IL_SupCar, ref IL_Encadre, ref IL_NumClefBis, ref IL_ClefRechDeb, ref IL_ClefRechNb, ref C_ClefRechSep);
							break;
						case 'P': 
							IL_Mode_Int = 20;
							C_RempMemo = false;
							IL_NumClef = 7;
							FPrin.Units.FPrin.RENVINFOCLEF(MenuNum, true, '7', S_FUCAR, NOMREP, S, ParaC, ref IL_PosClef, ref IL_LgClef, ref IL_LgBourrage, ref IL_Bourrage, ref IL_SupCar, ref IL_Encadre, ref IL_NumClefBis, ref IL_ClefRechDeb, ref IL_ClefRechNb, ref C_ClefRechSep);
							break;
						case 'Q': 
							IL_Mode_Int = 21;
							C_RempMemo = false;
							IL_NumClef = 8;
							FPrin.Units.FPrin.RENVINFOCLEF(MenuNum, true, '8', S_FUCAR, NOMREP, S, ParaC, ref IL_PosClef, ref IL_LgClef, ref IL_LgBourrage, ref IL_Bourrage, ref IL_SupCar, ref IL_Encadre, ref IL_NumClefBis, ref IL_ClefRechDeb, ref IL_ClefRechNb, ref C_ClefRechSep);
							break;
						case 'R': 
							IL_Mode_Int = 22;
							C_RempMemo = false;
							IL_NumClef = 6;
							FPrin.Units.FPrin.RENVINFOCLEF(MenuNum, false, '6', S_FUCAR, NOMREP, S, ParaC, ref IL_PosClef, ref IL_LgClef, ref IL_LgBourrage, ref IL_Bourrage, ref IL_SupCar, ref IL_Encadre, ref IL_NumClefBis, ref IL_ClefRechDeb, ref IL_ClefRechNb, ref C_ClefRechSep);
							break;
						case 'S': 
							IL_Mode_Int = 23;
							C_RempMemo = false;
							IL_NumClef = 7;
							FPrin.Units.FPrin.RENVINFOCLEF(MenuNum, false, '7', S_FUCAR, NOMREP, S, ParaC, ref IL_PosClef, ref IL_LgClef, ref IL_LgBourrage, ref IL_Bourrage, ref IL_SupCar, ref IL_Encadre, ref IL_NumClefBis, ref IL_ClefRechDeb, ref IL_ClefRechNb, ref C_ClefRechSep);
							break;
						case 'T': 
							IL_Mode_Int = 24;
							C_RempMemo = false;
							IL_NumClef = 8;
							FPrin.Units.FPrin.RENVINFOCLEF(MenuNum, false, '8', S_FUCAR, NOMREP, S, ParaC, ref IL_PosClef, ref IL_LgClef, ref IL_LgBourrage, ref IL_Bourrage, ref IL_SupCar, ref IL_Encadre, ref IL_NumClefBis, ref IL_ClefRechDeb, ref IL_ClefRechNb, ref C_ClefRechSep);
							break;
					}
					// Offsets are stored zero-based: PosDeb and PosClef subtract 1 from the
					// 1-based positions. A key position left at 0 therefore becomes -1, and the
					// write loop then leaves that column empty.
					TabInfoClef[Pos - 1].PosDeb = lpos - 1;
					TabInfoClef[Pos - 1].PosTypeChamp = IL_Att;
					TabInfoClef[Pos - 1].PosLg = IL_ChampLg;
					TabInfoClef[Pos - 1].PosRemo = C_RempMemo;
					TabInfoClef[Pos - 1].PosFormatPoint = IL_FormatPoint;
					TabInfoClef[Pos - 1].PosMode = IL_Mode_Int;
					TabInfoClef[Pos - 1].PosNbDeci = IL_NbDeci;
					TabInfoClef[Pos - 1].PosLgBourrage = IL_LgBourrage;
					TabInfoClef[Pos - 1].PosTypeBourrage = IL_Bourrage;
					TabInfoClef[Pos - 1].Posencadrement = IL_Encadre;
					TabInfoClef[Pos - 1].PosClef = IL_PosClef - 1;
					TabInfoClef[Pos - 1].PosLgClef = IL_LgClef;
					TabInfoClef[Pos - 1].PosSupCar = IL_SupCar;
					TabInfoClef[Pos - 1].PosNumClef = IL_NumClef;
					TabInfoClef[Pos - 1].PosNumClefBis = IL_NumClefBis;
					TabInfoClef[Pos - 1].PosClefRechDeb = IL_ClefRechDeb;
					TabInfoClef[Pos - 1].PosClefRechNb = IL_ClefRechNb;
					TabInfoClef[Pos - 1].PosClefRechSep = C_ClefRechSep;
					// These two fields start empty and are overwritten for each record by the key
					// lookup.
					TabInfoClef[Pos - 1].PosXLibelle = "";
					TabInfoClef[Pos - 1].PosXAnnexe = "";
				}
				// Increment formats 2..5 (3 to 6 digits) reject record counts above 999, 9999,
				// 99999 and 999999 respectively. Other formats are not checked here.
				if (Borland.Delphi.Units.System.ha(res, "") == 0 && C_Increment == C_Actif)
				{
					switch (IL_IncIncrement)
					{
						case 2: 
							if (LXDAT > 999)
							{
								res = "Le format du champ incrément est trop court";
							}
							break;
						case 3: 
							if (LXDAT > 9999)
							{
								res = "Le format du champ incrément est trop court";
							}
							break;
						case 4: 
							if (LXDAT > 99999)
							{
								res = "Le format du champ incrément est trop court";
							}
							break;
						case 5: 
							if (LXDAT > 999999)
							{
								res = "Le format du champ incrément est trop court";
							}
							break;
					}
				}
				if (Borland.Delphi.Units.System.ha(res, "") == 0)
				{
					// Sorting works on a copy named VG_GNomFicTri, so the source file is left
					// unchanged. A copy failure, or any non-empty result from TRIBULLESFIC, stops
					// the export. The copy is deleted at the end.
					if (C_TriDateHeure == C_Actif && C_RempTrait == C_Actif)
					{
						NOMFICTRIE = FDeclar.Units.FDeclar.VG_GRepDat + "\\" + FDeclar.Units.FDeclar.VG_GNomFicTri;
						LabelInfoBas.Text = "Tri...";
						LabelInfoBas.Update();
						if (fgeneral.Units.fgeneral.COPIEFIC(NOMFIC, NOMFICTRIE, false) != 0)
						{
							res = "Tri : Err en copie du fichier";
						}
						else
						{
							res = TRIBULLESFIC(NOMFICTRIE, 435, 1, 15);
						}
						LabelInfoBas.Text = "";
						LabelInfoBas.Update();
					}
					else
					{
						NOMFICTRIE = "";
					}
				}
				
				if (Borland.Delphi.Units.System.ha(res, "") == 0)
				{
					// The signature index is cleared both before and after the export. C_FicExiste
					// decides whether signature images are written at the top of the text file.
					FDeclar.Units.FDeclar.FICINDEXSIGNATURESUPP();
					C_FicExiste = FPrin.Units.FPrin.EXISTEFICSIGNATURE(LI_PosListErr);
					CFICHIER = null;
					A_Err = 0;
					try
					{
						// Reading uses the sorted copy when one was made, and the source file
						// otherwise. Both are opened read-only while still allowing other readers
						// and writers.
						if (Borland.Delphi.Units.System.ha(NOMFICTRIE, "") != 0)
						{
							CSTREAM = new FileStream(NOMFICTRIE, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
						}
						else
						{
							CSTREAM = new FileStream(NOMFIC, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
						}
					}
					catch (System.Exception E)
					{
						Borland.Delphi.Units.System.fx = (E is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException) E).WrappedException : E;
						CSTREAM = null;
						// A failed open leaves CSTREAM null, so all reading is skipped and A_Err 1
						// is reported at the end.
						A_Err = 1;
						Borland.Delphi.Units.System.fx = null;
					}
					if (CSTREAM != null)
					{
						// A_Err codes set here: 2 for an empty file, 3 when the count derived from
						// length divided by 435 is zero, and 5 when that count differs from LXDAT.
						// Any of these skips the reading loop.
						IX_TailReclue = 0;
						IL_TailleFic = (int) CSTREAM.Length;
						if (IL_TailleFic == 0)
						{
							A_Err = 2;
						}
						else
						{
							IX_TailReclue = (int) Borland.Delphi.Units.System.fz(IL_TailleFic / 435d);
							if (IX_TailReclue == 0)
							{
								A_Err = 3;
							}
							else
							{
								if (IX_TailReclue != LXDAT)
								{
									A_Err = 5;
								}
							}
						}
						XLS_TRT = null;
						// The Excel workbook is opened only when the file checks passed. SXLibelle
						// and SYLibelle go to File_Open_FormatInfo instead of being written as
						// lines, and its return value becomes res, so a non-empty value blocks the
						// loop.
						if (A_Err == 0 && IL_Mode == 2)
						{
							C_FormatExcel = '&';
							SRepFicDat = SXLibelle;
							SConstXLib = SYLibelle;
							S_MaskExcel = "";
							// Builds one Excel format per column, joined by ';'. For example, a
							// numeric column with 2 decimals followed by a text column gives
							// "&LTrn2;&LTlt". Numeric columns with more than 3 decimals use
							// "&LTrn0".
							for (Pos = 0; Pos < IL_LgChamps; Pos++)
							{
								if (TabInfoClef[Pos].PosTypeChamp == 2)
								{
									switch (TabInfoClef[Pos].PosNbDeci)
									{
										case 1: 
											LeFormat = "LTrn1"; 
											break;
										case 2: 
											LeFormat = "LTrn2"; 
											break;
										case 3: 
											LeFormat = "LTrn3"; 
											break;
										default: 
											LeFormat = "LTrn0"; 
											break;
									}
								}
								else
								{
									LeFormat = "LTlt";
								}
								if (Borland.Delphi.Units.System.ha(S_MaskExcel, "") != 0)
								{
									S_MaskExcel += Borland.Delphi.Units.System.hj(Sep3);
								}
								S_MaskExcel = S_MaskExcel + Borland.Delphi.Units.System.hj(C_FormatExcel) + LeFormat;
							}
							try
							{
								XLS_TRT = new FExcel.TXlsFile();
								res = XLS_TRT.File_Open_FormatInfo(IX_EXISEXCEL, SH3, S_MaskExcel, SRepFicDat, SConstXLib, Sep3, C_FormatExcel);
							}
							catch (System.Exception E)
							{
								Borland.Delphi.Units.System.fx = (E is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException) E).WrappedException : E;
								XLS_TRT.File_Close();
								XLS_TRT.Free();
								XLS_TRT = null;
								if (Borland.Delphi.Units.System.ha(res, "") == 0)
								{
									res = "Erreur en Création de l'Objet XlsFile";
								}
								Borland.Delphi.Units.System.fx = null;
							}
						}
						if (A_Err == 0 && Borland.Delphi.Units.System.ha(res, "") == 0)
						{
							IX_Cnt = 0;
							S_NbRec = IX_TailReclue.ToString();
							
							TabRecConst = new byte[435];
							
							// The progress step depends on the record count: every record under
							// 100, every 10th under 500, and every 50th otherwise. For example,
							// 1200 records update the label at 50, 100 and so on.
							if (IX_TailReclue < 100)
							{
								IL_Pas = 1;
							}
							else
							{
								if (IX_TailReclue < 500)
								{
									IL_Pas = 10;
								}
								else
								{
									IL_Pas = 50;
								}
							}
							IL_CntAff = 0;
							IL_CntReveil = 0;
							while (A_Err == 0 && IX_Cnt < IX_TailReclue)
							{
								IX_Cnt++;
								IL_CntAff++;
								if (IL_CntAff >= IL_Pas)
								{
									// The signature message can appear on record 1 only when the
									// step is 1, that is, with fewer than 100 records. Otherwise
									// the count is shown, for example "Construction en Cours
									// 50/1200".
									if (IX_Cnt == 1 && I_VidSigType == 2 && C_FicExiste == C_Actif)
									{
										LabelInfoBas.Text = "Construction sur Signatures ...";
									}
									else
									{
										LabelInfoBas.Text = "Construction en Cours " + IX_Cnt.ToString() + "/" + S_NbRec;
									}

									LabelInfoBas.Update();
									IL_CntAff = 0;
								}
								IL_CntReveil++;
								// REVEIL is called once every 100 records, independently of the
								// progress step.
								if (IL_CntReveil >= 100)
								{
									fgeneral.Units.fgeneral.REVEIL();
									IL_CntReveil = 0;
								}
								try
								{
									// SFOrdre is reused here as the text line being built for the
									// current record.
									SFOrdre = "";
									
									// Each pass reads the next 435 bytes into the shared buffer.
									// Every PosDeb and PosClef offset in TabInfoClef refers to
									// this buffer.
									CSTREAM.Read(TabRecConst, 0, 435);
									for (Pos = 0; Pos < IL_LgChamps; Pos++)
									{
										// The mode number chosen while building the table decides
										// how each column value is produced. The default case
										// covers the plain field modes, which are decoded and then
										// adjusted for decimals and point format.
										switch (TabInfoClef[Pos].PosMode)
										{
											case 1: 
												S_Libelle = FDeclar.Units.FDeclar.DEFORMATDAT(Borland.Delphi.Units.System.ho((byte[]) Borland.Delphi.Units.System.gk(TabRecConst, typeof(byte).TypeHandle, TabInfoClef[Pos].PosDeb, TabInfoClef[Pos].PosLg)));
												S_Libelle = FPrin.Units.FPrin.DATEAJUSTE(S_Libelle, FORMATDATEA, Sep);
												break;
											case 2: 
												S_Libelle = FDeclar.Units.FDeclar.DEFORMATDAT(Borland.Delphi.Units.System.ho((byte[]) Borland.Delphi.Units.System.gk(TabRecConst, typeof(byte).TypeHandle, TabInfoClef[Pos].PosDeb, TabInfoClef[Pos].PosLg)));
												S_Libelle = FPrin.Units.FPrin.DATEAJUSTE(S_Libelle, FORMATDATEB, Sep);
												break;
											case 3: 
												S_Libelle = S_X; 
												break;
											case 4: 
												S_Libelle = CONSTXA; 
												break;
											case 5: 
												S_Libelle = CONSTXB; 
												break;
											case 6: 
												S_Libelle = S_ValeurClef; 
												break;
											case 7: 
												// The increment uses IX_Cnt, the 1-based record
												// number. After a sort it therefore follows the
												// sorted order.
												S_Libelle = S_NomCourt + FPrin.Units.FPrin.INCREMENTAJUSTE(IX_Cnt, IL_IncIncrement) + S_INCREMENT;
												break;
											case 8: 
											case 9: 
											case 10: 
											case 11: 
											case 12: 
											case 19: 
											case 20: 
											case 21: 
												S_Libelle = "";
												// Modes 8 to 12 and 19 to 21 write the looked-up
												// label, falling back to S_LibelleBis when the label
												// is empty. The result is also kept in PosXLibelle
												// before RENVSUPCAR removes characters.
												if (TabInfoClef[Pos].PosClef >= 0 && TabInfoClef[Pos].PosLgClef > 0)
												{
													S_Libelle = FDeclar.Units.FDeclar.DEFORMATDAT(Borland.Delphi.Units.System.ho((byte[]) Borland.Delphi.Units.System.gk(TabRecConst, typeof(byte).TypeHandle, TabInfoClef[Pos].PosClef, TabInfoClef[Pos].PosLgClef)));
													FDeclar.Units.FDeclar.RECHFICHIERLIBELLEOUBISSIMPLEBRUT(S_Libelle, TabInfoClef[Pos].PosNumClef, TabInfoClef[Pos].PosNumClefBis, TabInfoClef[Pos].PosClefRechDeb, TabInfoClef[Pos].PosClefRechNb, TabInfoClef[Pos].PosClefRechSep, ref S_LibelleClef, ref TabInfoClef[Pos].PosXAnnexe, ref S_LibelleBis);
													S_Libelle = S_LibelleClef;
													if (Borland.Delphi.Units.System.ha(S_Libelle, "") == 0)
													{
														S_Libelle = S_LibelleBis;
													}
													TabInfoClef[Pos].PosXLibelle = S_Libelle;
													S_Libelle = FPrin.Units.FPrin.RENVSUPCAR(S_Libelle, TabInfoClef[Pos].PosSupCar);
												}
												break;
											case 13: 
											case 14: 
											case 15: 
											case 16: 
											case 17: 
											case 22: 
											case 23: 
											case 24: 
												// Modes 13 to 17 and 22 to 24 write the annex that
												// the lookup returns in PosXAnnexe.
												S_Libelle = "";
												if (TabInfoClef[Pos].PosClef >= 0 && TabInfoClef[Pos].PosLgClef > 0)
												{
													S_Libelle = FDeclar.Units.FDeclar.DEFORMATDAT(Borland.Delphi.Units.System.ho((byte[]) Borland.Delphi.Units.System.gk(TabRecConst, typeof(byte).TypeHandle, TabInfoClef[Pos].PosClef, TabInfoClef[Pos].PosLgClef)));
													FDeclar.Units.FDeclar.RECHFICHIERLIBELLEOUBISSIMPLEBRUT(S_Libelle, TabInfoClef[Pos].PosNumClef, TabInfoClef[Pos].PosNumClefBis, TabInfoClef[Pos].PosClefRechDeb, TabInfoClef[Pos].PosClefRechNb, TabInfoClef[Pos].PosClefRechSep, ref TabInfoClef[Pos].PosXLibelle, ref TabInfoClef[Pos].PosXAnnexe, ref S_LibelleBis);
													S_Libelle = TabInfoClef[Pos].PosXAnnexe;
													S_Libelle = FPrin.Units.FPrin.RENVSUPCAR(S_Libelle, TabInfoClef[Pos].PosSupCar);
												}
												break;
											case 18: 
												S_Libelle = FDeclar.Units.FDeclar.DEFORMATDAT(Borland.Delphi.Units.System.ho((byte[]) Borland.Delphi.Units.System.gk(TabRecConst, typeof(byte).TypeHandle, TabInfoClef[Pos].PosDeb, TabInfoClef[Pos].PosLg)));
												// An empty signature value is left empty. Otherwise
												// LITFICSIGNATURE splits it into start, image and
												// end parts, and the mask is the start followed by
												// the end.
												if (Borland.Delphi.Units.System.ha(S_Libelle, "") != 0)
												{
													B_ErrSig = FPrin.Units.FPrin.LITFICSIGNATURE(LI_PosListErr, S_Libelle, ref S_SigDebut, ref S_SigImage, ref S_SigFin);
													S_Mask = S_SigDebut + S_SigFin;
													// Type 2 keeps only the mask, because the images go
													// at the top of the file. With signature mode 2 the
													// image is appended only when
													// FICINDEXSIGNATUREECRITIMAGE returns true for that
													// mask. With any other mode it is always appended.
													if (I_VidSigType == 2)
													{
														S_Libelle = S_Mask;
													}
													else
													{
														if (I_VidSigMode == 2)
														{
															if (FDeclar.Units.FDeclar.FICINDEXSIGNATUREECRITIMAGE(S_Mask) == C_Actif)
															{
																S_Libelle = S_Mask + S_SigImage;
															}
															else
															{
																S_Libelle = S_Mask;
															}
														}
														else
														{
															S_Libelle = S_Mask + S_SigImage;
														}
													}
												}
												break;
											default: 
												S_Libelle = FDeclar.Units.FDeclar.DEFORMATDAT(Borland.Delphi.Units.System.ho((byte[]) Borland.Delphi.Units.System.gk(TabRecConst, typeof(byte).TypeHandle, TabInfoClef[Pos].PosDeb, TabInfoClef[Pos].PosLg)));
												S_Libelle = FPrin.Units.FPrin.DECIMALAJUSTE(S_Libelle, TabInfoClef[Pos].PosNbDeci, TabInfoClef[Pos].PosFormatPoint);
												break;
										}
										// Every column then passes through DREP when tracing
										// applies, then BOURRAGEAJUSTE, then RENVCADRE, in that
										// order, before it is written.
										if (C_Trace == C_Actif && TabInfoClef[Pos].PosRemo == C_Actif)
										{
											S_Libelle = FPrin.Units.FPrin.DREP(S_Libelle);
										}
										S_Libelle = FPrin.Units.FPrin.BOURRAGEAJUSTE(S_Libelle, TabInfoClef[Pos].PosTypeBourrage, TabInfoClef[Pos].PosLgBourrage);
										S_Libelle = FPrin.Units.FPrin.RENVCADRE(S_Libelle, TabInfoClef[Pos].Posencadrement);
										
										if (IL_Mode == 2)
										{
											// Excel columns are numbered from 1, and only the last
											// column of the record passes true.
											if (Pos == IL_LgChamps - 1)
											{
												XLS_TRT.File_EcritDatas((ushort) (Pos + 1), S_Libelle, true);
											}
											else
											{
												XLS_TRT.File_EcritDatas((ushort) (Pos + 1), S_Libelle, false);
											}
										}
										else
										{
											// Text lines join the columns with Sep, with no
											// separator before the first column.
											if (Pos > 0)
											{
												S_Libelle = Sep + S_Libelle;
											}
											SFOrdre += S_Libelle;
										}
									}
									if (IL_Mode != 2)
									{
										SFOrdre += Sep2;
										// The writer is created on the first record only,
										// overwriting SH3. Before the first data line it receives
										// the header line and, for signature type 2 with an
										// existing signature file, the signature images.
										if (CFICHIER == null)
										{
											try
											{
												CFICHIER = new StreamWriter(SH3, false, System.Text.Encoding.Default);
											}
											catch (System.Exception E)
											{
												Borland.Delphi.Units.System.fx = (E is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException) E).WrappedException : E;
												A_Err = 5;
												Borland.Delphi.Units.System.fx = null;
											}
											if (A_Err == 0 && Borland.Delphi.Units.System.ha(SXLibelle, "") != 0)
											{
												try
												{
													CFICHIER.Write(SXLibelle + Sep2);
												}
												catch (System.Exception E)
												{
													Borland.Delphi.Units.System.fx = (E is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException) E).WrappedException : E;
													A_Err = 6;
													Borland.Delphi.Units.System.fx = null;
												}
											}
											if (A_Err == 0 && I_VidSigType == 2 && C_FicExiste == C_Actif)
											{
												B_ErrSig = FPrin.Units.FPrin.ECRIREIMAGESFICDAT(LI_PosListErr, CFICHIER, I_VidSigCadreImg, I_VidSigBourrageImg, I_VidSigCadreDate, S_VidSigInfos, Sep, Sep2);
												// Any non-zero result from ECRIREIMAGESFICDAT sets
												// A_Err, which ends the loop before the first data
												// line is written.
												if (B_ErrSig != 0)
												{
													if (B_ErrSig == 1)
													{
														A_Err = 6;
													}
													else
													{
														if (A_Err == 2)
														{
															A_Err = 7;
														}
														else
														{
															A_Err = 8;
														}
													}
												}
												// Setting IL_CntAff to IL_Pas forces the progress
												// label to refresh on the next record, replacing the
												// signature message.
												IL_CntAff = IL_Pas;
											}
										}
										if (A_Err == 0)
										{
											try
											{
												CFICHIER.Write(SFOrdre);
											}
											catch (System.Exception E)
											{
												Borland.Delphi.Units.System.fx = (E is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException) E).WrappedException : E;
												A_Err = 6;
												Borland.Delphi.Units.System.fx = null;
											}
										}
									}
								}
								catch (System.Exception E)
								{
									// Any exception while a record is handled sets A_Err 4 and
									// ends the loop.
									Borland.Delphi.Units.System.fx = (E is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException) E).WrappedException : E;
									A_Err = 4;
									Borland.Delphi.Units.System.fx = null;
								}
							}
							
							LabelInfoBas.Text = "";
							LabelInfoBas.Update();
							
							TabRecConst = new byte[0];
							
							if (IL_Mode != 2)
							{
								// The footer line is written only when no error occurred, while
								// the writer is closed whenever it was created.
								if (CFICHIER != null && A_Err == 0 && Borland.Delphi.Units.System.ha(SYLibelle, "") != 0)
								{
									try
									{
										CFICHIER.Write(SYLibelle + Sep2);
									}
									catch (System.Exception E)
									{
										Borland.Delphi.Units.System.fx = (E is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException) E).WrappedException : E;
										A_Err = 6;
										Borland.Delphi.Units.System.fx = null;
									}
								}
								if (CFICHIER != null)
								{
									try
									{
										CFICHIER.Close();
									}
									catch (System.Exception E)
									{
										Borland.Delphi.Units.System.fx = (E is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException) E).WrappedException : E;
										Borland.Delphi.Units.System.fx = null;
									}
								}
							}
							else
							{
								// In Excel mode the workbook is closed and freed here, after the
								// last record.
								XLS_TRT.File_Close();
								XLS_TRT.Free();
								XLS_TRT = null;
							}
						}
						
						try
						{
							// The input stream is closed whether or not the reading loop ran.
							CSTREAM.Close();
						}
						catch (System.Exception E)
						{
							Borland.Delphi.Units.System.fx = (E is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException) E).WrappedException : E;
							Borland.Delphi.Units.System.fx = null;
						}
					}
					
					// A_Err becomes a message only when no earlier message exists. Code 5 gets the
					// sort message, and every other code is reported by its number.
					if (Borland.Delphi.Units.System.ha(res, "") == 0 && A_Err != 0)
					{
						if (A_Err == 5)
						{
							res = "Erreur survenue pendant le tri du fichier";
						}
						else
						{
							res = "Erreur sur Fichier No Erreur=" + A_Err.ToString();
						}
					}
					FDeclar.Units.FDeclar.FICINDEXSIGNATURESUPP();
					// The sorted copy is deleted whether or not the export succeeded.
					if (Borland.Delphi.Units.System.ha(NOMFICTRIE, "") != 0)
					{
						fgeneral.Units.fgeneral.EFFACEFIC(NOMFICTRIE);
					}
				}
				TabInfoClef = null;
				
				Result = res;
			}
			return Result;
		}
	}
}
