/*
 * Reads the settings that order the common screens of menu 0 (the entry screens 1 and 2 and the
 * intermediate screen T). It checks those settings and turns them into a first and last screen or
 * a visiting order. It also keeps the per-menu record counters in FDeclar.VG_GTabInfoMenu (slots 1
 * to 5): COMPTEURAFFECTERAZTOUS sets them to -1, COMPTEURAFFECTE fills them from the internal
 * file, and COMPTEURAFFECTETEST and COMPTEURINCREMENTE only reload a counter that is still -1.
 * Several methods build the same kind of search key from a menu's index list and query that menu's
 * internal file through FBase's dichotomic searches. A time-stamp helper and a string-to-real
 * helper complete the file.
 */
using System;
using System.Windows.Forms;

using FDeclar.Units;

using FBase.Units;

using Fproprietes.Units;

using fgeneral.Units;

namespace FPrin.Units
{
public sealed partial class FPrin
{
internal static string LITPREMDERNSEQUENCEMENU0(ref string PremSeq0, ref string DernSeq0)
{
/*
Affecte  PremSeq0  et  DernSeq0
Retour la msg erreur   '' si pas d'erreur
*/
string litprop000="",litprop001="",litprop002="",litprop003="",litprop004="",litprop005="",litprop006="";
// Reads the seven Enter/Esc properties of menu 0. PremSeq0 receives the first screen and DernSeq0
// the screen whose Enter leads to 'P'. On success it returns "" and on any problem it returns a
// message and sets both outputs to "?". leffectsel is passed to every read but never inspected
// here.
int leffectsel;
int pnumi,errnumi,escnumi;
string msg="";
errnumi=0;
pnumi=0;
escnumi=0;
leffectsel=0;
// Each check runs only if all earlier ones passed, so errnumi keeps only the code of the first
// failing property: 1, 2, 4, 8, 16, 32 or 64.
if(errnumi==0)
{
	litprop000=Fproprietes.Units.Fproprietes.OBJET_LITVALEURINDEXINTERNEPROPRIETE("Prop_SequenceMenu0_Debut",ref leffectsel);
	// Pos searches the property value inside the allowed letters, so any substring such as "P",
	// "12" or "T" is accepted; a value like "X" gives 0 and sets the error.
	if (Borland.Delphi.Units.System.Pos(litprop000,"P12T"/*4*/)==0)	errnumi=1;
}
if(errnumi==0)
{
	litprop001=Fproprietes.Units.Fproprietes.OBJET_LITVALEURINDEXINTERNEPROPRIETE("Prop_SequenceMenu0Champ1_Enter",ref leffectsel);
	if (Borland.Delphi.Units.System.Pos(litprop001,"P2T"/*3*/)==0)	errnumi=2;
}
if(errnumi==0)
{
	litprop002=Fproprietes.Units.Fproprietes.OBJET_LITVALEURINDEXINTERNEPROPRIETE("Prop_SequenceMenu0Champ2_Enter",ref leffectsel);
	if (Borland.Delphi.Units.System.Pos(litprop002,"P1T"/*3*/)==0)	errnumi=4;
}
if(errnumi==0)
{
	litprop003=Fproprietes.Units.Fproprietes.OBJET_LITVALEURINDEXINTERNEPROPRIETE("Prop_SequenceMenu0Inter_Enter",ref leffectsel);
	if (Borland.Delphi.Units.System.Pos(litprop003,"P12"/*3*/)==0)	errnumi=8;
}
if(errnumi==0)
{
	litprop004=Fproprietes.Units.Fproprietes.OBJET_LITVALEURINDEXINTERNEPROPRIETE("Prop_SequenceMenu0Champ1_Esc",ref leffectsel);
	if (Borland.Delphi.Units.System.Pos(litprop004,"Q2T"/*3*/)==0)	errnumi=16;
}
if(errnumi==0)
{
	litprop005=Fproprietes.Units.Fproprietes.OBJET_LITVALEURINDEXINTERNEPROPRIETE("Prop_SequenceMenu0Champ2_Esc",ref leffectsel);
	if (Borland.Delphi.Units.System.Pos(litprop005,"Q1T"/*3*/)==0)	errnumi=32;
}
if(errnumi==0)
{
	litprop006=Fproprietes.Units.Fproprietes.OBJET_LITVALEURINDEXINTERNEPROPRIETE("Prop_SequenceMenu0Inter_Esc",ref leffectsel);
	if (Borland.Delphi.Units.System.Pos(litprop006,"Q12"/*3*/)==0)	errnumi=64;
}
if(errnumi==0)
{
	PremSeq0="?";/*PremSeq0="?" Au cas ou le retour se ferait avec des premeieres valeurs différentes */
	DernSeq0="?";
	// Only the first character of the start property decides the first screen. For example, "12"
	// gives PremSeq0 "1".
	PremSeq0=Borland.Delphi.Units.System.CopyString(litprop000,1,1);
	// Follows the Enter links from the start screen until a screen points to 'P'. Trace: start
	// '1', Champ1 Enter '2', Champ2 Enter 'P' gives DernSeq0 "2". A link that comes back to an
	// already visited screen sets pnumi to 4 for Champ2, 8 for the intermediate screen or 2 for
	// Champ1.
	switch(PremSeq0[0])
	{
		// A start of 'P' gives DernSeq0 "Q". The Esc switch below has no 'Q' case, so no Esc check
		// is made.
		case 'P': DernSeq0="Q";
			break;
		case '1':
			switch(litprop001[0])
			{
				case 'P': DernSeq0="1";break;
				case '2':
					// Champ1 sends to Champ2 and Champ2 sends back to Champ1, which would cycle,
					// so Champ2's Enter is flagged with code 4.
					if (litprop002[0]=='1')pnumi=4;/*Incoherence Enter saisie1=saisie2*/
					else if (litprop002[0]=='T')
					{
						if (litprop003[0]=='P') DernSeq0="T";
						else pnumi=8;
					}
					else DernSeq0="2";
					break;
				case 'T':
					if (litprop003[0]=='1')pnumi=8;/*Incoherence Enter saisie1=intermediaire*/
					else if (litprop003[0]=='2')
					{
						if (litprop002[0]=='P') DernSeq0="2";
						else pnumi=4;
					}
					else DernSeq0="T";
					break;
			}
			break;
		case '2':
			switch(litprop002[0])
			{
				case 'P': DernSeq0="2";break;
				case '1':
					if (litprop001[0]=='2')pnumi=2;/*Incoherence Enter saisie2=saisie1*/
					else if (litprop001[0]=='T')
					{
						if (litprop003[0]=='P') DernSeq0="T";
						else pnumi=8;
					}
					else DernSeq0="1";
					break;
				case 'T':
					if (litprop003[0]=='2')pnumi=8;/*Incoherence Enter saisie2=intermediaire*/
					else if (litprop003[0]=='1')
					{
						if (litprop001[0]=='P') DernSeq0="1";
						else pnumi=2;
					}
					else DernSeq0="T";
					break;
			}
			break;
		case 'T':
			switch(litprop003[0])
			{
				case '1':
					if (litprop001[0]=='T')pnumi=2;/*Incoherence Enter intermediaire=saisie1*/
					else if (litprop001[0]=='2')
					{
						if (litprop002[0]=='P') DernSeq0="2";
						else pnumi=4;
					}
					else DernSeq0="1";
					break;
				case '2':
					if (litprop002[0]=='T')pnumi=4;/*Incoherence Enter intermediaire=saisie12*/
					else if (litprop002[0]=='1')
					{
						if (litprop001[0]=='P') DernSeq0="1";
						else pnumi=2;
					}
					else DernSeq0="2";
					break;
				case 'P': DernSeq0="T";break;
			}
			break;
	}
	// The Esc check runs only when the Enter chain is coherent, so pnumi and escnumi are never
	// both set. It walks back from DernSeq0 through the Esc properties, and a 'Q' on the next
	// property ends the walk without error.
	if(pnumi==0)
	{
		/*vérifie concordance des Esc */
		switch(DernSeq0[0])
		{
		case '1':
		switch(litprop004[0])
			{
			// Trace: DernSeq0 '1', Champ1 Esc '2', Champ2 Esc '1' means Esc bounces between the
			// two entry screens, so escnumi becomes 32 (Champ2's Esc).
			case '2':
				if (litprop005[0]=='1')escnumi=32;
				else if (litprop005[0]=='T' && litprop006[0]!='Q')escnumi=64;
				break;
			case 'T':
				if (litprop006[0]=='1')escnumi=64;
				else if (litprop006[0]=='2' && litprop005[0]!='Q')escnumi=32;
				break;
			}
			break;
		case '2':
		switch(litprop005[0])
			{
			case '1':
				if (litprop004[0]=='2')escnumi=16;
				else if (litprop004[0]=='T' && litprop006[0]!='Q')escnumi=64;
				break;
			case 'T':
				if (litprop006[0]=='2')escnumi=64;
				else if (litprop006[0]=='1' && litprop004[0]!='Q')escnumi=16;
				break;
			}
			break;
		case 'T':
			switch(litprop006[0])
			{
			case '1':
				if (litprop004[0]=='T')escnumi=16;
				else if (litprop004[0]=='2' && litprop005[0]!='Q')escnumi=32;
				break;
			case '2':
				if (litprop005[0]=='T')escnumi=32;
				else if (litprop005[0]=='1' && litprop004[0]!='Q')escnumi=16;
				break;
			}
			break;
		}
	}
	if(escnumi!=0)DernSeq0="?";/*DernSeq0='?' si probleme */
}
// Message priority: an unreadable or invalid property (errnumi) wins. Otherwise the Enter or Esc
// message is built, whose codes 2/16 and 4/32 name the Champ1 or Champ2 label and 8/64 the
// intermediate menu.
if(errnumi!=0 || pnumi!=0 || escnumi!=0)
{
/*Evite Boucle Infinie*/
	if(errnumi>0)
	{
		msg="Erreur sur affectation Ini : "+Convert.ToString(errnumi);
	}
	else
	{
		if(pnumi>0)
		{
			msg="Incohérence d'allocation sur Enter ";
			switch (pnumi)
			{
			case 2: msg=msg+"de "+TRANSCODEOPTION("Prop_Champ1Menu0_Libelle");break;
			case 4: msg=msg+"de "+TRANSCODEOPTION("Prop_Champ2Menu0_Libelle");break;
			case 8: msg=msg+"du MENU INTERMEDIAIRE";break;
			}
		}
		if(escnumi>0)
		{
			msg="Incohérence d'allocation sur Esc ";
			switch (escnumi)
			{
				case 16: msg=msg+"de "+TRANSCODEOPTION("Prop_Champ1Menu0_Libelle");break;
				case 32: msg=msg+"de "+TRANSCODEOPTION("Prop_Champ2Menu0_Libelle");break;
				case 64: msg=msg+"du MENU INTERMEDIAIRE";break;
			}
		}
	}
	// Every failure ends here, so the caller always gets the common header and both outputs forced
	// to "?" together.
	msg="SEQUENCEMENT DES ECRANS COMMUNS"+"\n\n"+msg+"\n"+"Risque de boucle infinie ou Absence d'accès aux saisies";
	PremSeq0="?";
	DernSeq0="?";
}
else msg="";
return msg;
}
//————————————————————————————————————————————————————————————————————————————————————————————————
internal static string LITSEQUENCEMENU0()
{
// Builds the visiting order of menu 0's screens as a string of letters ending with 'P', for
// example "12TP" for screen 1, screen 2, intermediate, then P. Unlike LITPREMDERNSEQUENCEMENU0,
// all four Enter checks always run and ErrNumi adds their bits, so an invalid start and an invalid
// intermediate give 1+8=9.
var Result=default(string);
/*
retour "P" si pb
menu entré de 0 à bas  sortie de bas à 0
*/
string litprop000,litprop001,litprop002,litprop003;
int leffectsel,ErrNumi,DernNumi;
string litsequence;
ErrNumi=0;
DernNumi=0;
litsequence="";
leffectsel=0;
litprop000=Fproprietes.Units.Fproprietes.OBJET_LITVALEURINDEXINTERNEPROPRIETE("Prop_SequenceMenu0_Debut",ref  leffectsel);
if (Borland.Delphi.Units.System.Pos(litprop000,"P12T"/*4*/)==0)ErrNumi++;
litprop001=Fproprietes.Units.Fproprietes.OBJET_LITVALEURINDEXINTERNEPROPRIETE("Prop_SequenceMenu0Champ1_Enter",ref leffectsel);
if (Borland.Delphi.Units.System.Pos(litprop001,"P2T"/*3*/)==0)ErrNumi+=2;
litprop002=Fproprietes.Units.Fproprietes.OBJET_LITVALEURINDEXINTERNEPROPRIETE("Prop_SequenceMenu0Champ2_Enter",ref leffectsel);
if (Borland.Delphi.Units.System.Pos(litprop002,"P1T"/*3*/)==0)ErrNumi+=4;
litprop003=Fproprietes.Units.Fproprietes.OBJET_LITVALEURINDEXINTERNEPROPRIETE("Prop_SequenceMenu0Inter_Enter",ref leffectsel);
if (Borland.Delphi.Units.System.Pos(litprop003,"P12"/*3*/)==0)ErrNumi+=8;
if(ErrNumi==0)
{
	// Trace: start '1', Champ1 Enter 'T', Inter Enter '2', Champ2 Enter 'P' gives "1T2P". Any loop
	// sets DernNumi and the sequence is later emptied.
	switch (litprop000[0])
	{
		case 'P':
			litsequence="P";
			break;
		case '1' :
			switch(litprop001[0])
			{
				case 'P':
					litsequence="1P"; /*saisie 1,validation...*/
					break;
				case '2':
					if (litprop002[0]=='1')DernNumi=4;/*Incoherence Enter saisie1=saisie2*/
					else if (litprop002[0]=='T')
					{
						if (litprop003[0]=='P') litsequence="12TP";/*saisie 1,saisie2,Inter,validation...*/
						else DernNumi=8;
					}
					else litsequence="12P";/*saisie 1,saisie2,validation...*/
					break;
				case 'T':/*saisie 1 puis 2 ou 1 puis Intermediaire puis validation */
					if (litprop003[0]=='1')DernNumi=8;/*Incoherence Enter saisie1=intermediaire*/
					else if (litprop003[0]=='2')
					{
						if (litprop002[0]=='P') litsequence="1T2P";/*saisie 1,Inter,saisie2 ...*/
						else DernNumi=4;
					}
					else litsequence="1TP";/*saisie 1,Inter,validation...*/
					break;
			}/*switch(litprop001[0])*/
			break;
		case '2' :
			switch(litprop002[0])
			{
				case 'P':
					litsequence="2P";
					break;
				case '1':
					if (litprop001[0]=='2')DernNumi=2;/*Incoherence Enter saisie2=saisie1*/
					else if (litprop001[0]=='T')
					{
						if (litprop003[0]=='P') litsequence="21TP";/*saisie 2,saisie1,Inter,validation...*/
						else DernNumi=8;
					}
					else litsequence="21P";/*saisie 2,saisie1,validation...*/
					break;
				case 'T':
					if (litprop003[0]=='2')DernNumi=8;/*Incoherence Enter saisie2=intermediaire*/
					else if (litprop003[0]=='1')
					{
						if (litprop001[0]=='P') litsequence="2T1P";/*saisie 2,Inter,saisie1 ...*/
						else DernNumi=2;
					}
					else litsequence="2TP";/*saisie 2,Inter,validation...*/
					break;
			}/*switch(litprop002[0])*/
			break;
		case 'T' :/* intermediaire */
			switch(litprop003[0])
			{
				case '1':
					if (litprop001[0]=='T')DernNumi=2;/*Incoherence Enter saisie1=intermediaire*/
					else if (litprop001[0]=='2')
					{
						if (litprop002[0]=='P') litsequence="T12P";/*Inter,saisie1,saisie2,valid */
						else DernNumi=4;
					}
					else litsequence="T1P";/*Inter,saisie1,valid */
					break;
				case '2':
					if (litprop002[0]=='T')DernNumi=4;/*Incoherence Enter intermediaire=saisie12*/
					else if (litprop002[0]=='1')
					{
						if (litprop001[0]=='P') litsequence="T21P";/*Inter,saisie2,saisie1 ...*/
						else DernNumi=2;
					}
					else litsequence="T2P";
					break;
				case 'P':
					litsequence="TP";/*Inter,valid */
					break;
			} /*switch(litprop003[0])*/
			break;
	}/*(litprop000[0])*/
}/*if(ErrNumi==0)*/
/*vide pour empecher le menu 0 de fonctionner et passer en SEQUENCE AUTOMATIQUE*/
if(ErrNumi!=0 || DernNumi!=0)litsequence="";
// The empty sequence is replaced by "P". So "P" is returned both for a direct 'P' start and for
// any error or incoherence, and callers cannot tell them apart.
if(Borland.Delphi.Units.System.ComparisonString(litsequence,"")==0)litsequence="P";
Result=litsequence;
return Result;
}
//————————————————————————————————————————————————————————————————————————————————————————————————
internal static bool PROPRECH(string FinNomPropCompMajus,string NomPropMajus)
{
/* retour
    true si NomPropMajus se termine par FinNomPropCompMajus
*/
int pnumi;
// True when the position Pos finds for the first argument inside the second, plus its length minus
// 1, equals the second argument's length. Example: "_ENTER" in "PROP_X_ENTER" is found at 7, and
// 7+6-1=12, which equals the length 12.
bool Result=false;
pnumi=Borland.Delphi.Units.System.Pos(FinNomPropCompMajus,NomPropMajus);
if(pnumi>0)
{
	if (pnumi+(FinNomPropCompMajus!=null? FinNomPropCompMajus.Length: 0)-1==(NomPropMajus!=null? NomPropMajus.Length: 0))Result=true;
}
return Result;
}
//————————————————————————————————————————————————————————————————————————————————————————————————
internal static string COMPTEURPARTIEL(int MenuNumi)
{
// Returns the common index list of a menu only for menus 1 to 5 whose internal index is active and
// whose CompteurAff is 2. Otherwise it returns "", which COMPTEURAFFECTE reads as a reason to
// count the whole file.
var Result=default(string);
bool ActifO;
Result="";
ActifO=true;
if(MenuNumi>0 && MenuNumi<=5 && 
FDeclar.Units.FDeclar.VG_GTabInfoMenu[MenuNumi].IndexInterneActif==ActifO &&
FDeclar.Units.FDeclar.VG_GTabInfoMenu[MenuNumi].CompteurAff==2/*géré en gestion*/)
{
	Result=FDeclar.Units.FDeclar.VG_GTabInfoMenu[MenuNumi].ListeIndexInterneCommunsSiPrems;
}
return Result;
}
//------------------------------------------------------------------
internal static void COMPTEURAFFECTERAZTOUS()
{
/* coté appelant qui ne connait pas forcement tous les menus*/
int i1=1;
// Marks all five counters with -1, the value COMPTEURAFFECTETEST treats as "not yet loaded", so
// each counter is recomputed on its next use.
do
{
	FDeclar.Units.FDeclar.VG_GTabInfoMenu[i1].NbEnregAff=-1;
	i1++;
}
while (i1!=6);
}
//------------------------------------------------------------------
internal static void COMPTEURAFFECTE(int menuNumi)
{
/* lecture du fichier temporaire pour renvoyer le nb d'enregistrements
  Si retour pas de fichier(vide) set Nb enregZero dans compteur
  */
char chnum;
// Computes the record count for menus 1 to 5 and stores it in NbEnregAff. It counts only the
// records matching the common index key when one can be built, and otherwise the whole internal
// file.
int nbligvide;
int pnumi,paffectenregAff,longclef,PosenregParcours=0;
string liste,nomficcrypt,clef;
string ch;
bool pb;
pb=true;
if(menuNumi>0 && menuNumi<=5)
{
	liste=COMPTEURPARTIEL(menuNumi);
	nbligvide=0;
	// Builds the key from the leading run of 'V'/'W' letters in the list. The first other letter
	// ends the key, so a list starting with any other letter gives an empty key and the whole-file
	// count.
	if(Borland.Delphi.Units.System.ComparisonString(liste,"")!=0)
	{
		clef="";
		int pdeb=1;
		int pfin=(liste!=null? liste.Length: 0);
		pnumi=pdeb;
		if(pfin>=pnumi)
		{
			pfin++;
			do
			{
				chnum=liste[pnumi-1];
				if(chnum!='V' && chnum!='W')break;
				if(chnum=='V')
				{
					ch=XL_VALEURSIDEFINI('0','1');/*mise à 1 de l'indexcommun*/
				}
				else
				{
					ch=XL_VALEURSIDEFINI('0','2');/*mise à 2 de l'indexcommun sauf sequenc direct§ en saisie 1 et en saisie2 on ne peut récupérer indexcommun1(il ne peut y avoir de record en saisie 2 si un record existe en saisie 1*/
				}
				// A "\0" from XL_VALEURSIDEFINI is handled like an empty value. Either one becomes
				// the default format instead of aborting the key.
				if(Borland.Delphi.Units.System.ComparisonString(ch,"\0")==0)
				{
					ch="";
				}
				if(Borland.Delphi.Units.System.ComparisonString(ch,"")==0)
				{
					ch=FDeclar.Units.FDeclar.VG_GFormatDefaut0;/*si key non définie on set un format csv*/
				}
				else
				{
					ch=FDeclar.Units.FDeclar.FORMATDAT(ch, 60);
				}
				clef=clef+ch;
				pnumi++;
			}
			while(pnumi!=pfin);
		}
		if(Borland.Delphi.Units.System.ComparisonString(clef,"")!=0)
		{
			// Once a key exists, the whole-file fallback is skipped even if the search fails, and
			// the count then stays 0.
			pb=false;
			nomficcrypt=FDeclar.Units.FDeclar.VG_GTabInfoMenu[menuNumi].PathNomficInterne;
			byte pdir=1;
			longclef=0;
			paffectenregAff=0;
			if(FBase.Units.FBase.BF_RECHENREGDICHOT(nomficcrypt,435,clef,16,0,pdir,ref longclef,ref paffectenregAff,ref  PosenregParcours,ref  liste)==1)
			{
				// The search returns the first and last matching positions, and the count is
				// inclusive. For example, positions 8 and 12 give (12-8)+1=5 records.
				nbligvide=(paffectenregAff-longclef)+1;
			}
		}
	}
	if(pb==true)
	{
		char menuchar=menuNumi.ToString()[0];
		// For menus 1 to 5, menuNumi.ToString()[0] is the digit '1' to '5' that
		// FICHIERINTERNENBENREG expects.
		nbligvide=FICHIERINTERNENBENREG(menuchar);
	}
	// A negative count is stored as 0, so NbEnregAff is -1 only after a reset.
	if(nbligvide<0)
	{
		nbligvide=0;
	}
	FDeclar.Units.FDeclar.VG_GTabInfoMenu[menuNumi].NbEnregAff=nbligvide;
}
}
//------------------------------------------------------------------
internal static void COMPTEURAFFECTETEST(int menuNumi)
{
// Loads the counter only while it is still -1. Repeated calls do not reread the file.
if(menuNumi>0 && menuNumi<=5 && FDeclar.Units.FDeclar.VG_GTabInfoMenu[menuNumi].NbEnregAff==-1)COMPTEURAFFECTE(menuNumi);
}
//------------------------------------------------------------------
internal static void COMPTEURINCREMENTE(int MenuNumi)
{
if(MenuNumi>0 && MenuNumi<=5)
{
	// Loading first matters: after a reset, the first increment stores the file count plus 1
	// instead of -1+1=0.
	COMPTEURAFFECTETEST(MenuNumi);
	FDeclar.Units.FDeclar.VG_GTabInfoMenu[MenuNumi].NbEnregAff++;
}
}
//------------------------------------------------------------------
internal static byte RECHINDEXCOMMUNSPOSDEBFINENREG(int menuNumi,ref  int PosenregExt,ref int NbenregExt)
{
/*---retour Posenreg, posdebenreg dans fichier
  ---0=rien pas ok
  ---1=efface
  ---2= slt sif en debit trouvé */
bool ActifO;
char chnum;
string liste,nomficcrypt;
byte RECHINDEXCOMMUNSPOSDEBFINENREGResult=default(byte);
byte pdir;
string ch;
int pnumi,LongclefTemp=0,paffectenregAff=0,DebenregTemp=0;
string clef,nomficExt,erreur="";
bool Testi;
// Both outputs are zeroed first, so every early exit leaves them at 0. The result is 0, 1 or 2 as
// described in the header comment.
RECHINDEXCOMMUNSPOSDEBFINENREGResult=0;
PosenregExt=0;
NbenregExt=0;
ActifO=true;
if(menuNumi>0 && menuNumi<=5 && FDeclar.Units.FDeclar.VG_GTabInfoMenu[menuNumi].IndexInterneActif==ActifO)
{
	liste=FDeclar.Units.FDeclar.VG_GTabInfoMenu[menuNumi].ListeIndexInterneCommunsSiPrems;
	if(Borland.Delphi.Units.System.ComparisonString(liste,"")!=0)
	{
		// CompteurAff 2 selects the extraction branch, which can return 1 or 2. Any other value
		// selects the position search, whose result stays 0 even when a record is found, so that
		// caller must look at PosenregExt instead.
		if(FDeclar.Units.FDeclar.VG_GTabInfoMenu[menuNumi].CompteurAff==2/*géré en gestion*/)Testi=true;
		else Testi=false;
		clef="";
		int pdeb=1;
		int pfin=(liste!=null? liste.Length: 0);
		pnumi=pdeb;
		if(pfin>=pnumi)
		{
			pfin++;
			do
			{
				chnum=liste[pnumi-1];
				// Same key building as in COMPTEURAFFECTE: the leading 'V'/'W' letters become
				// formatted common index values, and the first other letter stops the loop.
				if(chnum!='V' && chnum!='W')break;
				if(chnum=='V')
				{
					ch=XL_VALEURSIDEFINI('0','1');/*mise à 1 de l'indexcommun si recup du prem prem*/
				}
				else
				{
					ch=XL_VALEURSIDEFINI('0','2');/*mise à 2 de l'indexcommun sauf sequenc direct§ en saisie 1 et en saisie2 on ne peut récupérer indexcommun1(il ne peut y avoir de record en saisie 2 si un record existe en saisie 1*/
				}
				if(Borland.Delphi.Units.System.ComparisonString(ch,"\0")==0)
				{
					ch="";
				}
				if(Borland.Delphi.Units.System.ComparisonString(ch,"")==0)
				{
					ch=FDeclar.Units.FDeclar.VG_GFormatDefaut0;/*si key non définie on set un format csv*/
				}
				else
				{
					ch=FDeclar.Units.FDeclar.FORMATDAT(ch, 60);
				}
				clef=clef+ch;
				pnumi++;
			}
			while(pnumi!=pfin);
		}
		if(Borland.Delphi.Units.System.ComparisonString(clef,"")!=0)
		{
			nomficcrypt=FDeclar.Units.FDeclar.VG_GTabInfoMenu[menuNumi].PathNomficInterne;
			if(Testi==true)
			{
				nomficExt=FDeclar.Units.FDeclar.VG_GRepDat+"\\"+FDeclar.Units.FDeclar.VG_GNomficVis;
				// Matching records are extracted to the file VG_GRepDat\VG_GNomficVis. A positive
				// return is the number extracted and becomes NbenregExt, and DebenregTemp is the
				// start position.
				pnumi=FBase.Units.FBase.BF_RECHDICHOTENREGPOSEXTRAITGEN(nomficcrypt,435,16,0,clef,false,nomficExt,false,false,0,0,"","",0,0,ref DebenregTemp);
				if(pnumi>0)
				{
					RECHINDEXCOMMUNSPOSDEBFINENREGResult=2;
					PosenregExt=DebenregTemp; /*pour pouvoir continuer à parcourir sans effet de bord*/
					NbenregExt=pnumi;
				}
				else RECHINDEXCOMMUNSPOSDEBFINENREGResult=1;
			}
			else
			{
				// pdir 3 asks the dichotomic search for a start position. Only on a return of 1 is
				// that position copied to PosenregExt.
				pdir=3;
				DebenregTemp=0;
				if(FBase.Units.FBase.BF_RECHENREGDICHOT(nomficcrypt,435,clef,16,0,pdir,ref  DebenregTemp,ref LongclefTemp,ref paffectenregAff,ref erreur)==1)
				{
					PosenregExt=DebenregTemp; /*pour pouvoir continuer à parcourir sans effet de bord*/
				}
			}
		}
	}
}
return RECHINDEXCOMMUNSPOSDEBFINENREGResult;
}
//------------------------------------------------------------------
internal static string DATEHEUREUNIQUE()
{
var Result=default(string);
string chform,chincrement;
// Returns the current date-time text followed by one digit. The digit restarts at 1 whenever the
// time text changes from the stored VG_GDateheure, and otherwise goes up by one.
chform=fgeneral.Units.fgeneral.FORMATDATEHEURE('X',"SAMJhms");/*date, heures minutes secondes*/
if(Borland.Delphi.Units.System.ComparisonString(FDeclar.Units.FDeclar.VG_GDateheure,chform)==0)
{
	/*memehms incremente lincrement*/
	FDeclar.Units.FDeclar.VG_GDateheureincrement=(byte)(FDeclar.Units.FDeclar.VG_GDateheureincrement+1);
	// The digit stays between 1 and 9. Within the same time text the ninth call ends in 9 and the
	// tenth ends in 1 again.
	if(FDeclar.Units.FDeclar.VG_GDateheureincrement>9)FDeclar.Units.FDeclar.VG_GDateheureincrement=1;
	chincrement=Convert.ToString(FDeclar.Units.FDeclar.VG_GDateheureincrement);
}
else
{
	/*ini a 1*/
	FDeclar.Units.FDeclar.VG_GDateheure=chform;
	FDeclar.Units.FDeclar.VG_GDateheureincrement=1;
	chincrement="1";
}
Result=chform+chincrement;
return Result;
}
//--------------
internal static string FICINTERNE_LITVALEURCHAMP(int MenuNumi,char MenuNum,char ChampNum,ref string LigClef,ref int Posenreg,ref string ListeIndex)
{
var Result=default(string);
/* lit cle et champ */
int pnumi,lchClef,lchamp,iChampbr,paffectenregAff,PosenregParcours;
string NomficC;
char charnum,chtype;
string ch="";
string chform;
string chclef;
// Outputs are cleared first. "\0" is the not-found result, which callers can tell apart from an
// empty field value.
Posenreg=0;
LigClef="";
ListeIndex="";
Result="\0";
if(MenuNumi>0 && MenuNumi<=5)
{
	ListeIndex=FDeclar.Units.FDeclar.VG_GTabInfoMenu[MenuNumi].ListeIndexInterne;
	if(Borland.Delphi.Units.System.ComparisonString(ListeIndex,"")!=0)
	{
		chform=FDeclar.Units.FDeclar.VG_GTabInfoMenu[MenuNumi].ListeEcrit;
		if(Borland.Delphi.Units.System.ComparisonString(chform,"")!=0)
		{
			// Each field is 60 characters wide and the first field starts at 1-based position 16.
			// Example: a field that is third in ListeEcrit starts at 16+60+60=136.
			lchamp=60;
			iChampbr=16;
			bool trouve=false;
			int pdebchamp=1;
			int pfinchamp=(chform!=null? chform.Length: 0);
			pnumi=pdebchamp;
			if(pfinchamp>=pnumi)
			{
				pfinchamp++;
				do
				{
					charnum=chform[pnumi-1];
					if(charnum.ToString()==ChampNum.ToString())
					{
						trouve=true;
						break;
					}
					// Both branches add 60, so every character before ChampNum advances the offset
					// by one field, whatever its letter.
					switch(Convert.ToChar(charnum.ToString().ToUpper()))
					{
					case 'V':
					case 'W':
						iChampbr=iChampbr+60;
						break; /*en fait c'est du format a priori on ne passe pas */
					default:iChampbr=iChampbr+60;break;
					}
					pnumi++;
				}
				while(pnumi!=pfinchamp);
			}
			if(trouve==true)
			{
				NomficC=FDeclar.Units.FDeclar.VG_GTabInfoMenu[MenuNumi].PathNomficInterne;
				if(Borland.Delphi.Units.System.ComparisonString(ListeIndex,"")!=0)
				{
					chclef="";
					int pdebindex=1;
					int pfinindex=(ListeIndex!=null? ListeIndex.Length: 0);
					pnumi=pdebindex;
					if(pfinindex>=pnumi)
					{
						pfinindex++;
						do
						{
							charnum=ListeIndex[pnumi-1];
							// The key is built over the whole index list. 'V'/'W' read common
							// index values (type '0'), digits read this menu's values, and any
							// other letter yields "\0", which discards the key.
							chtype=MenuNum;
							switch(charnum)
							{
							case 'V':
								{
									chtype='0';
									ch=XL_VALEURSIDEFINI(chtype,'1');
								}; 
								break; /*mise à 1 de l'indexcommun*/
							case 'W':
								{
									chtype='0';
									ch=XL_VALEURSIDEFINI(chtype,'2');
								}; 
								break; /*mise à 2 de l'indexcommun sauf sequenc direct§ en saisie 1 et en saisie2 on ne peut récupérer indexcommun1(il ne peut y avoir de record en saisie 2 si un record existe en saisie 1*/
							case '1': ch=XL_VALEURSIDEFINI(MenuNum,'1');break;
							case '2': ch=XL_VALEURSIDEFINI(MenuNum,'2');break;
							case '3': ch=XL_VALEURSIDEFINI(MenuNum,'3');break;
							case '4': ch=XL_VALEURSIDEFINI(MenuNum,'4');break;
							case '5': ch=XL_VALEURSIDEFINI(MenuNum,'5');break;
							default:
								{
									chtype='?';
									ch="\0";
								}; 
								break;
							}
							// An unset value ("\0") empties the key and leaves the loop, so no
							// search is made. LigClef still returns the part built so far.
							if(Borland.Delphi.Units.System.ComparisonString(ch,"\0")==0)
							{
								chclef="";
								break;
							}
							// Empty values are replaced by a default format: VG_GFormatDefaut0 for
							// common index parts and VG_GFormatDefautN for menu fields. Other
							// values are formatted to 60 characters, so every key part has a fixed
							// layout.
							if(chtype=='0')/*indexc pas formaté*/
							{
								if(Borland.Delphi.Units.System.ComparisonString(ch,"")==0)
								{
									ch=FDeclar.Units.FDeclar.VG_GFormatDefaut0;/*si key non définie on set un format csv*/
								}
								else
								{
									ch=FDeclar.Units.FDeclar.FORMATDAT(ch, 60);
								}
							}
							else
							{
								if(Borland.Delphi.Units.System.ComparisonString(ch,"")==0)
								{
									ch=FDeclar.Units.FDeclar.VG_GFormatDefautN;/*si key non définie on set un format csv*/
								}
								else
								{
									ch=FDeclar.Units.FDeclar.FORMATDAT(ch, 60);
								}
							}
							LigClef=LigClef+ch;
							chclef=LigClef;
							pnumi++;
						}
						while(pnumi!=pfinindex);
					}
					if(Borland.Delphi.Units.System.ComparisonString(chclef,"")!=0)
					{
						lchClef=1;
						paffectenregAff=0;
						PosenregParcours=0;
						// With an exact key (pdir 0), a return of 1 puts the record text in ch.
						// lchClef becomes the record position returned in Posenreg.
						if(FBase.Units.FBase.BF_RECHENREGDICHOT(NomficC,435,chclef,16,0,0,ref lchClef,ref paffectenregAff,ref  PosenregParcours,ref  ch)==1)
						{
							Posenreg=lchClef;
							// Copies the 60-character field at the offset computed above from the
							// record and removes its formatting.
							Result=FDeclar.Units.FDeclar.DEFORMATDAT(Borland.Delphi.Units.System.CopyString(ch,iChampbr,lchamp));
						}
					}
				}
			}
		}
	}
}
return Result;
}
//------------------------------------------------------------------
internal static bool FICINTERNE_VALCHAMPINDEXEXISTE(string valchamp,int MenuNumi,char MenuNum,char ChampNum)
{
var Result=default(bool);
/* lit cle et champ */
int chposchamp,pnumi,lchClef,PosenregParcours=0;
string NomficC;
char charnum,chtype;
string ch="";
string chform;
string chclef;
// Tells whether a record exists whose index matches the menu's current values up to ChampNum, with
// valchamp put in ChampNum's place.
Result=false;
if(MenuNumi>0 && MenuNumi<=5)
{
	chform=FDeclar.Units.FDeclar.VG_GTabInfoMenu[MenuNumi].ListeIndexInterne;
	if(Borland.Delphi.Units.System.ComparisonString(chform,"")!=0)
	{
		// Pos gives the 1-based place of ChampNum in the index list. If it is absent the result
		// stays false, and that place is also where key building stops.
		chposchamp=Borland.Delphi.Units.System.Pos(Convert.ToString(ChampNum),chform);
		if(chposchamp!=0)
		{
			NomficC=FDeclar.Units.FDeclar.VG_GTabInfoMenu[MenuNumi].PathNomficInterne;
			if(Borland.Delphi.Units.System.ComparisonString(chform,"")!=0)
			{
				chclef="";
				int pdeb=1;
				int pfin=(chform!=null? chform.Length: 0);
				pnumi=pdeb;
				if(pfin>=pnumi)
				{
					pfin++;
					do
					{
						charnum=chform[pnumi-1];
						chtype=MenuNum;
						switch(charnum)
						{
						case 'V':
							{
								chtype='0';
								ch=XL_VALEURSIDEFINI(chtype,'1');
							}; 
							break; /*mise à 1 de l'indexcommun*/
						case 'W':
							{
								chtype='0';
								ch=XL_VALEURSIDEFINI(chtype,'2');
							}; 
							break; /*mise à 2 de l'indexcommun sauf sequenc direct§ en saisie 1 et en saisie2 on ne peut récupérer indexcommun1(il ne peut y avoir de record en saisie 2 si un record existe en saisie1*/
						case '1':
						case '2':
						case '3':
						case '4':
						case '5':
							// Only the position of ChampNum takes the candidate value. Earlier
							// fields use the values already set, so the key is a prefix such as
							// common index + field 1 + formatted valchamp.
							if(pnumi==chposchamp)ch=valchamp;
							else
							{
								if(charnum=='1')ch=XL_VALEURSIDEFINI(MenuNum,'1');
								else if(charnum=='2')ch=XL_VALEURSIDEFINI(MenuNum,'2');
									else if(charnum=='3')ch=XL_VALEURSIDEFINI(MenuNum,'3');
									else if(charnum=='4')ch=XL_VALEURSIDEFINI(MenuNum,'4');
									else if(charnum=='5')ch=XL_VALEURSIDEFINI(MenuNum,'5');
							}; 
							break;
						default:
							{
								chtype='?';
								ch="\0";
							}; 
							break;
						}
						if(Borland.Delphi.Units.System.ComparisonString(ch,"\0")==0)
						{
							chclef="";
							break;
						}
						if(chtype=='0')/*indexc pas formaté*/
						{
							if(Borland.Delphi.Units.System.ComparisonString(ch,"")==0)
							{
								ch=FDeclar.Units.FDeclar.VG_GFormatDefaut0;/*si key non définie on set un format csv*/
							}
							else
							{
								ch=FDeclar.Units.FDeclar.FORMATDAT(ch, 60);
							}
						}
						else
						{
							if(Borland.Delphi.Units.System.ComparisonString(ch,"")==0)
							{
								ch=FDeclar.Units.FDeclar.VG_GFormatDefautN;/*si key non définie on set un format csv*/
							}
							else
							{
								ch=FDeclar.Units.FDeclar.FORMATDAT(ch, 60);
							}
						}
						chclef=chclef+ch;
						// Leaving at ChampNum's position keeps the key to that prefix, so the
						// search matches any record beginning with it.
						if(pnumi==chposchamp)break;
						pnumi++;
					}
					while(pnumi!=pfin);
				}
				if(Borland.Delphi.Units.System.ComparisonString(chclef,"")!=0)
				{
					lchClef=1;
					// chposchamp is reused as an output slot of the search and is not read
					// afterwards. Only a return of 1 counts as found.
					if(FBase.Units.FBase.BF_RECHENREGDICHOT(NomficC,435,chclef,16,0,0,ref lchClef,ref chposchamp,ref  PosenregParcours,ref ch)==1)
					{
						Result=true;
					}
				}
			}
		}
	}
}
return Result;
}
//---------------------------------------
	internal static double CONVSTRINGTOREAL(string valeurs)
	{
	var Result=default(double);
	int pnumi;
	double d;
	int ErrNumi = default;
	// An empty string and an unparsable string both return -1, so -1 cannot be told apart from a
	// real value of -1.
	if(Borland.Delphi.Units.System.ComparisonString(valeurs,"")==0)
	{
		Result=-1;
	}
	else
	{
		// The first occurrence of the system decimal separator is replaced with '.' before
		// parsing. Example: with ',' as separator, "3,5" becomes "3.5" and gives 3.5.
		// SubstituteChar takes a 0-based index, hence pnumi-1.
		pnumi=Borland.Delphi.Units.System.Pos(Convert.ToString(fgeneral.Units.fgeneral.CARSEPDECIMAL()),valeurs);
		if (pnumi>0)
		{
			Borland.Delphi.Units.System.SubstituteChar(ref valeurs,pnumi-1,('.'));
		}
		d=Borland.Delphi.Units.System.ConvertToExtended(valeurs,ref ErrNumi);
		if(ErrNumi!=0)d=-1;
		Result=d;
	}
	return Result;
}
}
}
