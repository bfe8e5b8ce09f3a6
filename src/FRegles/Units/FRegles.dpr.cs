/*
 * Checks barcode scans against a configured rule that splits each scan into zones. REGLECABAFFECTE
 * reads the rule and its zones from properties into the shared static header VG_FRegleCab and the
 * zone table VG_FTabRegleCabZone, then sets the status to 1. REGLECABTRAITE cuts a scan into zones
 * by fixed lengths, descriptors or a separator, validates them through REGLECABCONTROLE, builds
 * and checks the memorised string, and records the outcome and status in the header.
 * REGLECABTRAITEBEEP and REGLECABAFFECTETRAITE wrap this for callers, and REGLECABLITZONE and
 * REGLECABLITOK read back the last accepted scan. All state is static, so a load must come before
 * each treatment, and a later load replaces the earlier rule.
 */
namespace FRegles.Units
{
    using fgeneral.Units;
    using FDecodeurGen.Units;
    using static fgeneral.Units.fgeneral;
    using static FDecodeurGen.Units.FDecodeurGen;

    public sealed partial class FRegles
    {
        /// <summary>
        /// Header of the loaded rule: its settings, its status (0 idle, 1 loaded, 2 scan accepted,
        /// 3 error) and the results of the last scan.
        /// </summary>
        internal static TRegleCab VG_FRegleCab;
        /// <summary>
        /// Zones of the loaded rule, in the order of their Prop_RegleDef number, with both their
        /// settings and their per-scan results.
        /// </summary>
        internal static TRegleCabZone[] VG_FTabRegleCabZone;
        /// <summary>
        /// When true, a treatment error is also shown in a message box by REGLECABTRAITEBEEP.
        /// </summary>
        internal static bool VG_FRegleCabMsgErr;
        /// <summary>
        /// When false, REGLECABTRAITEBEEP lets every scan through untouched.
        /// </summary>
        internal static bool VG_FRegleControle;

        public static void REGLECABTRAITEMSGERR(bool actif)
        {
            VG_FRegleCabMsgErr = actif;
        }

        /// <summary>
        /// Empties the zone table and clears the status and results, but leaves rule settings such
        /// as the name, separators and IdZones as they are. REGLECABAFFECTE calls it first, so the
        /// zone table is rebuilt from nothing.
        /// </summary>
        public static void REGLECABRAZ()
        {
            VG_FTabRegleCabZone = new TRegleCabZone[0];
            VG_FRegleCab.RegleStatut = 0;
            VG_FRegleCab.RegleOk = false;
            VG_FRegleCab.RegleVersionPrec = 0;
            VG_FRegleCab.RegleParametresPrec = "";
            VG_FRegleCab.RegleRetZoneMemorisation = "";
            VG_FRegleCab.RegleRetZones = "";
            VG_FRegleCab.RegleRetCabLu = "";
            VG_FRegleCab.RegleRetZonePrimaire = "";
            VG_FRegleCab.RegleRetMsgErr = "";
        }

        /// <summary>
        /// Returns the index of the first of the first NbZones zones whose descriptor equals XDesc
        /// exactly, or -1 when none matches or NbZones is 0 or less. REGLECABTRAITE calls it after
        /// each added character, so a descriptor is found as soon as the prefix equals it; with
        /// descriptors "01" and "10", "0" finds nothing and "01" returns 0.
        /// </summary>
        internal static int REGLECABRECHDESC(int NbZones, string XDesc)
        {
            int RET, i, LastTour, TampReal;
            RET = -1;
            LastTour = NbZones - 1;
            i = 0;
            if (i <= LastTour)
            {
                TampReal = LastTour + 1;
                do
                {
                    if (CompareStr(VG_FTabRegleCabZone[i].Descripteur, XDesc) == 0)
                    {
                        RET = i;
                        break;
                    }

                    i++;
                } while (i != TampReal);
            }

            return RET;
        }

        /// <summary>
        /// Validates the first NbZones zones in table order and stops at the first failing one,
        /// returning "" when all pass or else a message naming that zone and the rule. A zone that
        /// was never seen and is not required is skipped. A seen zone is checked for its exact
        /// length, cut to its net value, then checked for its length bounds and its allowed
        /// characters.
        /// </summary>
        internal static string REGLECABCONTROLE(int NbZones)
        {
            bool b;
            string RET;
            int i, LastTour, TampReal, t, r, l, c, n1, n2, n;
            string Ch, s, ListecarAutorise;
            int ExtPosDeb, ExtNbcar;
            bool ExtActif;
            RET = "";
            b = true;
            i = 0;
            LastTour = NbZones - 1;
            if (i <= LastTour)
            {
                TampReal = LastTour + 1;
                do
                {
                    t = VG_FTabRegleCabZone[i].RetTraite;
                    // RetTraite counts how often the scan delivered the zone; only descriptor mode
                    // can raise it above 1.
                    if (t > 1)
                    {
                        RET = "Double Traitement";
                    }
                    else if ((t == 0) && (VG_FTabRegleCabZone[i].Requise == b))
                    {
                        RET = "Info Requise";
                    }
                    else if (t == 1)
                    {
                        Ch = VG_FTabRegleCabZone[i].RetZoneBrute;
                        n = ((Ch != null) ? Ch.Length : 0);
                        c = VG_FTabRegleCabZone[i].NbreCar;
                        n1 = VG_FTabRegleCabZone[i].NbCarMin;
                        n2 = VG_FTabRegleCabZone[i].NbCarMax;
                        ListecarAutorise = VG_FTabRegleCabZone[i].ListecarAutorise;
                        ExtPosDeb = VG_FTabRegleCabZone[i].ExtPosDeb;
                        ExtNbcar = VG_FTabRegleCabZone[i].ExtNbcar;
                        ExtActif = VG_FTabRegleCabZone[i].ExtActif;
                        // NbreCar 0 means variable length, so only a positive value imposes an
                        // exact count; NbreCar 8 with a 7-character zone gives "7 : Nbre car non
                        // atteint (8 attendus )".
                        if ((c > 0) && (c != n))
                        {
                            RET = (n.ToString() + " : Nbre car non atteint (") + c.ToString() + " attendus )";
                        }

                        if (CompareStr(RET, "") == 0)
                        {
                            if (ExtActif == b)
                            {
                                s = "";
                                // Extraction positions are 1-based: ExtPosDeb 3 with ExtNbcar 4 on
                                // 10 characters ends at 3+4-1=6 and takes characters 3 to 6. With
                                // ExtNbcar 0 it takes the rest, 10-3+1=8 characters.
                                if (ExtPosDeb > n)
                                {
                                    RET = ("Position de début d'Extraction " + ExtPosDeb.ToString()) + " > au Nbre Car de la zone : " + n.ToString();
                                }
                                else if (ExtNbcar > 0)
                                {
                                    if ((ExtPosDeb + ExtNbcar) - 1 > n)
                                    {
                                        RET = "Dépassement de la capacité d'Extraction";
                                    }
                                    else
                                    {
                                        s = MID(Ch, ExtPosDeb, ExtNbcar);
                                    }
                                }
                                else
                                {
                                    s = MID(Ch, ExtPosDeb, (n - ExtPosDeb) + 1);
                                }
                            }
                            else
                            {
                                s = Ch;
                            }

                            l = ((s != null) ? s.Length : 0);
                            // The net value is stored even when extraction failed, in which case s
                            // is still "".
                            VG_FTabRegleCabZone[i].RetZoneNette = s;
                            // The bounds apply to the net value, so after an extraction they limit
                            // the extracted length, not the raw zone.
                            if ((CompareStr(RET, "") == 0) && (n1 > 0) && (l < n1))
                            {
                                RET = (l.ToString() + " < au Nbre Car Min : ") + n1.ToString();
                            }

                            if ((CompareStr(RET, "") == 0) && (n2 > 0) && (l > n2))
                            {
                                RET = (l.ToString() + " > au Nbre Car Max : ") + n2.ToString();
                            }

                            if (((CompareStr(RET, "") == 0) && (CompareStr(ListecarAutorise, "") != 0)) && (l > 0))
                            {
                                // Characters are tested one by one with TESTUNCAR against the
                                // allowed list. A true result marks the character as refused and
                                // ends the loop, and firstTour is true only for the first
                                // character.
                                r = 0;
                                bool firstCopie = b;
                                bool firstTour = b;
                                while ((firstCopie == true) && (r < l))
                                {
                                    r++;
                                    if (TESTUNCAR(s[r - 1], firstTour, "", ListecarAutorise, 0) == b)
                                    {
                                        firstCopie = false;
                                    }

                                    firstTour = false;
                                }

                                if (!firstCopie)
                                {
                                    RET = "Car refusé";
                                }
                            }
                        }
                    }

                    // RET is never reset between zones, so the loop must stop at the first
                    // message; the zone and rule names are added here, once.
                    if (CompareStr(RET, "") != 0)
                    {
                        RET = ((("Traitement Cab / " + RET) + " : Zone ") + VG_FTabRegleCabZone[i].NomZone) + " pour la Règle " + VG_FRegleCab.NomRegle;
                        break;
                    }

                    i++;
                } while (i != TampReal);
            }

            return RET;
        }

        /// <summary>
        /// Checks the memorised string against the rule's own length bounds and allowed characters,
        /// in the same order as the zone checks. With no list and both bounds 0 there is nothing to
        /// check, so "" is returned at once. MemorNbCarMax 12 with a 14-character string gives "14
        /// &gt; au Nbre Car Max : 12", wrapped with the rule name.
        /// </summary>
        internal static string REGLECABCONTROLEMEMORISATION(string NomRegle, string ZoneMemorisation, string MemorListecarAutorise, int MemorNbCarMin, int MemorNbCarMax)
        {
            bool b;
            string RET;
            int r, l;
            bool firstCopie, firstTour;
            string Ch;
            b = true;
            if (((CompareStr(MemorListecarAutorise, "") == 0) && (MemorNbCarMin == 0)) && (MemorNbCarMax == 0))
            {
                return "";
            }

            RET = "";
            Ch = ZoneMemorisation;
            l = ((Ch != null) ? Ch.Length : 0);
            if ((MemorNbCarMin > 0) && (l < MemorNbCarMin))
            {
                RET = (l.ToString() + " < au Nbre Car Min : ") + MemorNbCarMin.ToString();
            }

            if (((CompareStr(RET, "") == 0) && (MemorNbCarMax > 0)) && (l > MemorNbCarMax))
            {
                RET = (l.ToString() + " > au Nbre Car Max : ") + MemorNbCarMax.ToString();
            }

            if (((CompareStr(RET, "") == 0) && (CompareStr(MemorListecarAutorise, "") != 0)) && (l > 0))
            {
                r = 0;
                firstCopie = b;
                firstTour = b;
                while ((firstCopie == b) && (r < l))
                {
                    r++;
                    if (TESTUNCAR(ZoneMemorisation[r - 1], firstTour, "", MemorListecarAutorise, 0) == b)
                    {
                        firstCopie = false;
                    }

                    firstTour = false;
                }

                if (!firstCopie)
                {
                    RET = "Car refusé";
                }
            }

            if (CompareStr(RET, "") != 0)
            {
                RET = ("Traitement Cab / " + RET) + " : Zone Mémorisation pour la Règle " + NomRegle;
            }

            return RET;
        }

        /// <summary>
        /// Rebuilds the memorised string from the zones marked AMemoriser that the scan filled, in
        /// table order, from their raw content (extraction is for primary and secondary fields
        /// only). With SepMemorActif they are joined by SepMemor. Otherwise each keeps its native
        /// identification: fixed lengths are joined as they are, a descriptor goes back in front
        /// of its zone (a variable-length zone is then closed by the GS character, DCDASCII29LIT,
        /// before the next one), and separated zones are joined by SepZones.
        /// </summary>
        internal static string REGLECABMEMORISATION(int NbZones, int IdZones, char SepZones, char SepMemor, bool SepMemorActif)
        {
            string RET, Sep, Ch;
            int i;
            RET = "";
            Sep = "";
            for (i = 0; i < NbZones; i++)
            {
                if (VG_FTabRegleCabZone[i].AMemoriser && (VG_FTabRegleCabZone[i].RetTraite > 0))
                {
                    Ch = VG_FTabRegleCabZone[i].RetZoneBrute;
                    // Sep starts empty and is set after each zone is added, so a separator only
                    // ever goes between two zones.
                    RET = RET + Sep;
                    if (SepMemorActif)
                    {
                        RET = RET + Ch;
                        Sep = CharToStr(SepMemor);
                    }
                    else
                    {
                        switch (IdZones)
                        {
                            case 1:
                                RET = RET + VG_FTabRegleCabZone[i].Descripteur + Ch;
                                Sep = (VG_FTabRegleCabZone[i].NbreCar == 0) ? CharToStr(DCDASCII29LIT()) : "";
                                break;
                            case 2:
                                RET = RET + Ch;
                                Sep = CharToStr(SepZones);
                                break;
                            // Fixed-length zones (IdZones 0) are joined with nothing between them,
                            // since their lengths alone delimit them.
                            default:
                                RET = RET + Ch;
                                break;
                        }
                    }
                }
            }

            return RET;
        }

        /// <summary>
        /// Cuts CabLu into the loaded zones and validates it. It returns 0 when the rule does not
        /// apply or an optional primary zone is absent (status 0), 1 when the scan is accepted
        /// (status 2) and 2 on error (status 3, message in RegleRetMsgErr). It only runs when the
        /// status is 1 or 3, the rule is active, there is at least one zone and the scan is not
        /// empty, so after an accepted scan a new REGLECABAFFECTE is needed.
        /// </summary>
        internal static byte REGLECABTRAITE(string CabLu, char TypeCab)
        {
            bool b;
            byte RET;
            int r, NroChampEnCours, l, n, TourFin, e;
            char SepCorrect;
            string SortieCab, ZoneEnCours, CabParam;
            int NroZoneEnCours, DecalZoneEnCours, NbCarZone;
            char CarLit;
            string RetMsgErr, Ret;
            bool RetOk;
            b = true;
            RET = 0;
            VG_FRegleCab.RegleRetZones = "";
            VG_FRegleCab.RegleRetZoneMemorisation = "";
            VG_FRegleCab.RegleRetZonePrimaire = "";
            VG_FRegleCab.RegleRetMsgErr = "";
            VG_FRegleCab.RegleRetCabLu = CabLu;
            l = ((VG_FTabRegleCabZone != null) ? VG_FTabRegleCabZone.Length : 0);
            if (((VG_FRegleCab.RegleStatut != 1) && (VG_FRegleCab.RegleStatut != 3)) || !(((VG_FRegleCab.RegleOk == b) && (l > 0)) && (CompareStr(CabLu, "") != 0)))
            {
                VG_FRegleCab.RegleStatut = 0;
                return RET;
            }

            RetOk = false;
            RetMsgErr = "";
            SepCorrect = DCDASCII29LIT();
            e = VG_FRegleCab.IdZones;
            // An empty ListeCab accepts every barcode type; otherwise TypeCab must be one of its
            // characters.
            if ((CompareStr(VG_FRegleCab.ListeCab, "") != 0) && (Borland.Delphi.Units.System.Pos(CharToStr(TypeCab), VG_FRegleCab.ListeCab) == 0))
            {
                RetMsgErr = "Traitement Cab / Type de Code Exclus pour la Règle " + VG_FRegleCab.NomRegle;
            }

            if (CompareStr(RetMsgErr, "") == 0)
            {
                r = 0;
                TourFin = l - 1;
                if (r <= TourFin)
                {
                    TourFin = TourFin + 1;
                    do
                    {
                        // Per-scan results are reset before cutting, because descriptor mode adds
                        // to RetTraite and REGLECABCONTROLE takes 0 to mean the zone was not seen.
                        VG_FTabRegleCabZone[r].RetTraite = 0;
                        VG_FTabRegleCabZone[r].RetGS = false;
                        VG_FTabRegleCabZone[r].RetErr = false;
                        VG_FTabRegleCabZone[r].RetZoneBrute = "";
                        VG_FTabRegleCabZone[r].RetZoneNette = "";
                        VG_FTabRegleCabZone[r].RetOrdre = 0;
                        r++;
                    } while (r != TourFin);
                }

                NroChampEnCours = 0;
                switch (e)
                {
                    // Fixed lengths: zones of 3, 5 and 0 characters on a 12-character scan get
                    // characters 1-3, 4-8 and 9-12. A zone of length 0 takes the rest and ends the
                    // cut, so any zones after it stay unseen. A scan shorter than the fixed zones
                    // before it is an error.
                    case 0:
                        SortieCab = "";
                        DecalZoneEnCours = 1;
                        n = (CabLu != null) ? CabLu.Length : 0;
                        TourFin = l - 1;
                        r = 0;
                        if (TourFin >= r)
                        {
                            TourFin = TourFin + 1;
                            do
                            {
                                NbCarZone = VG_FTabRegleCabZone[r].NbreCar;
                                if (NbCarZone == 0)
                                {
                                    NroChampEnCours = NroChampEnCours + 1;
                                    if (DecalZoneEnCours <= n)
                                    {
                                        NbCarZone = (n - DecalZoneEnCours) + 1;
                                        SortieCab = MID(CabLu, DecalZoneEnCours, NbCarZone);
                                    }
                                    else
                                    {
                                        SortieCab = "";
                                    }

                                    // One field is counted per zone, so NroChampEnCours - 1 equals
                                    // r here.
                                    VG_FTabRegleCabZone[NroChampEnCours - 1].RetOrdre = NroChampEnCours;
                                    VG_FTabRegleCabZone[NroChampEnCours - 1].RetZoneBrute = SortieCab;
                                    VG_FTabRegleCabZone[NroChampEnCours - 1].RetTraite = 1;
                                    break;
                                }

                                if (((DecalZoneEnCours + NbCarZone) - 1) > n)
                                {
                                    RetMsgErr = "Traitement Cab / Code à barres trop court pour la Règle " + VG_FRegleCab.NomRegle;
                                    break;
                                }

                                NroChampEnCours = NroChampEnCours + 1;

                                VG_FTabRegleCabZone[NroChampEnCours - 1].RetOrdre = NroChampEnCours;
                                VG_FTabRegleCabZone[NroChampEnCours - 1].RetZoneBrute = MID(CabLu, DecalZoneEnCours, NbCarZone);
                                VG_FTabRegleCabZone[NroChampEnCours - 1].RetTraite = 1;

                                DecalZoneEnCours = DecalZoneEnCours + NbCarZone;
                                r = r + 1;
                            } while (r != TourFin);
                        }

                        break;
                    case 1:
                        // Descriptors: the appended '\0' flushes the last open zone at the end of
                        // the scan. Characters outside a zone build up in CabParam until they
                        // equal a descriptor. Zone characters then build up until the zone's fixed
                        // length is reached or, for a variable zone, until GS or the end.
                        CabLu = CabLu + "\0";
                        NroZoneEnCours = -1;
                        CabParam = "";
                        ZoneEnCours = "";
                        // In this mode DecalZoneEnCours holds the expected length of the open
                        // zone, 0 for variable length.
                        DecalZoneEnCours = 0;
                        TourFin = (CabLu != null) ? CabLu.Length : 0;
                        r = 1;
                        if (TourFin >= r)
                        {
                            TourFin = TourFin + 1;
                            do
                            {
                                CarLit = CabLu[r - 1];
                                if (CarLit == '\0')
                                {
                                    if ((NroZoneEnCours > -1) && (CompareStr(ZoneEnCours, "") != 0))
                                    {
                                        VG_FTabRegleCabZone[NroZoneEnCours].RetTraite = VG_FTabRegleCabZone[NroZoneEnCours].RetTraite + 1;
                                        VG_FTabRegleCabZone[NroZoneEnCours].RetZoneBrute = ZoneEnCours;
                                    }
                                }
                                else if (CarLit == SepCorrect)
                                {
                                    // GS closes the open zone and sets RetGS; a GS with no open
                                    // zone only resets the state.
                                    if ((NroZoneEnCours > -1) && (CompareStr(ZoneEnCours, "") != 0))
                                    {
                                        VG_FTabRegleCabZone[NroZoneEnCours].RetTraite = VG_FTabRegleCabZone[NroZoneEnCours].RetTraite + 1;
                                        VG_FTabRegleCabZone[NroZoneEnCours].RetZoneBrute = ZoneEnCours;
                                        VG_FTabRegleCabZone[NroZoneEnCours].RetGS = true;
                                    }

                                    NroZoneEnCours = -1;
                                    ZoneEnCours = "";
                                }
                                else if (NroZoneEnCours == -1)
                                {
                                    CabParam = CabParam + CharToStr(CarLit);
                                    NroZoneEnCours = REGLECABRECHDESC(l, CabParam);
                                    if (NroZoneEnCours > -1)
                                    {
                                        NroChampEnCours = NroChampEnCours + 1;

                                        VG_FTabRegleCabZone[NroZoneEnCours].RetOrdre = NroChampEnCours;
                                        DecalZoneEnCours = VG_FTabRegleCabZone[NroZoneEnCours].NbreCar;
                                        ZoneEnCours = "";
                                        CabParam = "";
                                    }
                                }
                                else
                                {
                                    ZoneEnCours = ZoneEnCours + CharToStr(CarLit);
                                    if (DecalZoneEnCours > 0)
                                    {
                                        // With descriptor "10" and NbreCar 4, "10ABCD" closes the
                                        // zone after D, and the next characters are read as a new
                                        // descriptor.
                                        if (DecalZoneEnCours == (ZoneEnCours != null ? ZoneEnCours.Length : 0))
                                        {
                                            VG_FTabRegleCabZone[NroZoneEnCours].RetTraite = VG_FTabRegleCabZone[NroZoneEnCours].RetTraite + 1;
                                            VG_FTabRegleCabZone[NroZoneEnCours].RetZoneBrute = ZoneEnCours;
                                            NroZoneEnCours = -1;
                                            ZoneEnCours = "";
                                        }
                                    }
                                }

                                r++;
                            } while (r != TourFin);
                        }

                        break;
                    case 2:
                        // Separated fields: each SepZones or the appended '\0' closes a field and
                        // gives it to the next zone in table order. Fields beyond the number of
                        // zones are not stored, and zones beyond the number of fields stay unseen;
                        // "A;B" with three zones fills only the first two.
                        CabLu = CabLu + "\0";
                        SortieCab = "";
                        TourFin = (CabLu != null) ? CabLu.Length : 0;
                        r = 1;
                        if (TourFin >= r)
                        {
                            TourFin = TourFin + 1;
                            do
                            {
                                CarLit = CabLu[r - 1];
                                if ((CarLit == '\0') || (CarLit == VG_FRegleCab.SepZones))
                                {
                                    NroChampEnCours = NroChampEnCours + 1;
                                    if (NroChampEnCours <= l)
                                    {
                                        VG_FTabRegleCabZone[NroChampEnCours - 1].RetOrdre = NroChampEnCours;
                                        VG_FTabRegleCabZone[NroChampEnCours - 1].RetZoneBrute = SortieCab;
                                        VG_FTabRegleCabZone[NroChampEnCours - 1].RetTraite = 1;

                                        SortieCab = "";
                                    }
                                }
                                else
                                {
                                    SortieCab = SortieCab + CharToStr(CarLit);
                                }

                                r++;
                            } while (r != TourFin);
                        }

                        break;
                }

                if (CompareStr(RetMsgErr, "") == 0)
                {
                    // The primary zone decides the path: absent and optional, the scan passes
                    // through unchanged; absent and required, it is an error; present, all checks
                    // run.
                    if (VG_FTabRegleCabZone[VG_FRegleCab.RegleNoZonePrimaire].RetTraite == 0)
                    {
                        if (VG_FTabRegleCabZone[VG_FRegleCab.RegleNoZonePrimaire].Requise == b)
                        {
                            RetMsgErr = "Traitement Cab / Zone Primaire non trouvée pour la Règle " + VG_FRegleCab.NomRegle;
                        }
                        else
                        {
                            RetOk = b;
                        }
                    }
                    else
                    {
                        RetMsgErr = REGLECABCONTROLE(l);
                        if (CompareStr(RetMsgErr, "") == 0)
                        {
                            // Without ModeMemor the whole raw scan is the memorised string; with
                            // it, the string is rebuilt from the zones marked AMemoriser.
                            if (!VG_FRegleCab.ModeMemor)
                            {
                                Ret = VG_FRegleCab.RegleRetCabLu;
                            }
                            else
                            {
                                Ret = REGLECABMEMORISATION(l, e, VG_FRegleCab.SepZones, VG_FRegleCab.SepMemor, VG_FRegleCab.SepMemorActif);
                            }

                            RetMsgErr = REGLECABCONTROLEMEMORISATION(VG_FRegleCab.NomRegle, Ret, VG_FRegleCab.MemorListecarAutorise, VG_FRegleCab.MemorNbCarMin, VG_FRegleCab.MemorNbCarMax);
                            if (CompareStr(RetMsgErr, "") == 0)
                            {
                                // The memorised string is only kept when it passes its own check.
                                VG_FRegleCab.RegleRetZoneMemorisation = Ret;
                            }
                        }
                    }
                }
            }

            if (CompareStr(RetMsgErr, "") == 0)
            {
                if (RetOk == b)
                {
                    RET = 0;
                    VG_FRegleCab.RegleStatut = 0;
                }
                else
                {
                    RET = 1;
                    VG_FRegleCab.RegleStatut = 2;
                    VG_FRegleCab.RegleRetZonePrimaire = VG_FTabRegleCabZone[VG_FRegleCab.RegleNoZonePrimaire].RetZoneNette;
                    r = 0;
                    TourFin = l - 1;
                    if (TourFin >= r)
                    {
                        TourFin = TourFin + 1;
                        do
                        {
                            // RegleRetZones holds the net value of every zone in table order, each
                            // followed by '\0', with "" for unseen zones.
                            VG_FRegleCab.RegleRetZones = (VG_FRegleCab.RegleRetZones + VG_FTabRegleCabZone[r].RetZoneNette) + "\0";
                            r = r + 1;
                        } while (r != TourFin);
                    }
                }

                return RET;
            }

            RET = 2;
            VG_FRegleCab.RegleStatut = 3;
            VG_FRegleCab.RegleRetMsgErr = RetMsgErr;
            return RET;
        }

        /// <summary>
        /// Runs REGLECABTRAITE when control is on and turns its result into the string the caller
        /// should use: the primary net value when the scan is accepted, "" after an error beep (and
        /// a message box if VG_FRegleCabMsgErr is set), and the raw scan otherwise. With control
        /// off, the status goes back to 0 and the scan passes through.
        /// </summary>
        public static string REGLECABTRAITEBEEP(string CabLu, char TypeCab)
        {
            bool b;
            string RET;
            int p;
            b = true;
            if (VG_FRegleControle == b)
            {
                p = REGLECABTRAITE(CabLu, TypeCab);
                switch (p)
                {
                    case 1:
                        RET = VG_FRegleCab.RegleRetZonePrimaire;
                        break;
                    case 2:
                        BEEPERR3();
                        if (VG_FRegleCabMsgErr == b)
                        {
                            System.Windows.Forms.MessageBox.Show(VG_FRegleCab.RegleRetMsgErr);
                        }

                        RET = "";
                        break;
                    default:
                        RET = CabLu;
                        break;
                }
            }
            else
            {
                VG_FRegleCab.RegleStatut = 0;
                RET = CabLu;
            }

            return RET;
        }

        /// <summary>
        /// Turns control on, loads the rule for the zone given in Parametres while accepting every
        /// barcode type, then treats CabLu with TypeCab '\0'. It returns the load error or the
        /// empty-scan message; otherwise it returns "" and ChampPrimaire gets what
        /// REGLECABTRAITEBEEP returned. A treatment error therefore shows only as an empty
        /// ChampPrimaire and in RegleRetMsgErr.
        /// </summary>
        public static string REGLECABAFFECTETRAITE(byte Version, string Parametres, string CabLu, ref string ChampPrimaire)
        {
            string r, RET;
            VG_FRegleControle = true;
            ChampPrimaire = "";
            r = REGLECABAFFECTE(Version, Parametres, "");
            if (CompareStr(r, "") == 0)
            {
                if (CompareStr(CabLu, "") == 0)
                {
                    r = "Traitement Cab / Cab vide ?!";
                }
                else
                {
                    ChampPrimaire = REGLECABTRAITEBEEP(CabLu, '\0');
                }
            }

            RET = r;
            return RET;
        }

        /// <summary>
        /// Status 0 and control off: scans pass through until REGLECABACTIVE turns control back on.
        /// </summary>
        public static void REGLECABSUSPEND()
        {
            VG_FRegleCab.RegleStatut = 0;
            VG_FRegleControle = false;
        }

        public static void REGLECABACTIVE()
        {
            VG_FRegleControle = true;
        }

        /// <summary>
        /// True only while the last scan is accepted (status 2).
        /// </summary>
        public static bool REGLECABLITOK()
        {
            if (VG_FRegleCab.RegleStatut == 2)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Loads the rule of the primary zone whose number (1 to 9, the value of
        /// Prop_Champ..._RegleZone) is given in Parametres: the rule Prop_Regle&lt;n&gt; that the zone
        /// Prop_RegleDef&lt;k&gt; is assigned to, and every zone assigned to that rule, in zone order.
        /// The rule is then active for the next scan (RegleStatut 1); a rule set to inactive lets
        /// the scan through unchanged. ListeCab lists the barcode types accepted ("" for all).
        /// Returns "" or the error message.
        /// </summary>
        public static string REGLECABAFFECTE(byte Version, string Parametres, string ListeCab)
        {
            int err = 0;
            int NoZone, NoRegle, k, n;
            string p, s;
            REGLECABRAZ();
            NoRegle = 0;
            // Parametres must be a whole number from 1 to 9 and Version must be 1; otherwise
            // NoRegle stays 0 and the message below is returned.
            NoZone = Borland.Delphi.Units.System.ValLong(Parametres, ref err);
            if ((Version == 1) && (err == 0) && (NoZone >= 1) && (NoZone <= 9))
            {
                NoRegle = Borland.Delphi.Units.System.ValLong(Fproprietes.Units.Fproprietes.OBJET_LITVALEURINDEXINTERNEPROPRIETE("Prop_RegleDef" + NoZone.ToString() + "_NomRegle", ref err), ref err);
            }

            if (NoRegle <= 0)
            {
                return "Traitement Cab / Zone " + Parametres + " non affectée à une Règle";
            }

            p = "Prop_Regle" + NoRegle.ToString();
            VG_FRegleCab.NomRegle = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING(p + "_NomRegle", ref err);
            // Identification values 1, 2 and 3 become IdZones 0, 1 and 2, the cutting modes of
            // REGLECABTRAITE.
            VG_FRegleCab.IdZones = (byte)(Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEINTEGER(p + "_Identification", ref err) - 1);
            // The zone separator is one character, 'p' and 'v' standing for ';' and ','.
            s = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING(p + "_SepZones", ref err);
            VG_FRegleCab.SepZones = (CompareStr(s, "") == 0) ? '\0' : (s[0] == 'p') ? ';' : (s[0] == 'v') ? ',' : s[0];
            // Only ModeMemor value 2 selects the memorised string rebuilt from the zones.
            VG_FRegleCab.ModeMemor = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEINTEGER(p + "_ModeMemor", ref err) == 2;
            // An empty memorisation separator keeps the zones' native identification.
            s = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING(p + "_SepMemor", ref err);
            VG_FRegleCab.SepMemorActif = CompareStr(s, "") != 0;
            VG_FRegleCab.SepMemor = VG_FRegleCab.SepMemorActif ? s[0] : '\0';
            VG_FRegleCab.ListeCab = ListeCab;
            n = 0;
            // All nine zone definitions are read, and those whose rule number matches are appended
            // in order of k. The zone NoZone matched the same number, so it is among them and
            // RegleNoZonePrimaire is its index in the table.
            for (k = 1; k <= 9; k++)
            {
                p = "Prop_RegleDef" + k.ToString();
                if (Borland.Delphi.Units.System.ValLong(Fproprietes.Units.Fproprietes.OBJET_LITVALEURINDEXINTERNEPROPRIETE(p + "_NomRegle", ref err), ref err) == NoRegle)
                {
                    System.Array.Resize(ref VG_FTabRegleCabZone, n + 1);
                    VG_FTabRegleCabZone[n].NomZone = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING(p + "_NomZone", ref err);
                    VG_FTabRegleCabZone[n].Descripteur = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING(p + "_Descripteur", ref err);
                    VG_FTabRegleCabZone[n].NbreCar = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEINTEGER(p + "_NbreCar", ref err);
                    VG_FTabRegleCabZone[n].Requise = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEBOOLEAN(p + "_Requise", ref err);
                    VG_FTabRegleCabZone[n].AMemoriser = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEBOOLEAN(p + "_AMemoriser", ref err);
                    VG_FTabRegleCabZone[n].ExtPosDeb = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEINTEGER(p + "_ExtPosDeb", ref err);
                    VG_FTabRegleCabZone[n].ExtNbcar = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEINTEGER(p + "_ExtNbcar", ref err);
                    // An extraction position of 0 means no extraction.
                    VG_FTabRegleCabZone[n].ExtActif = VG_FTabRegleCabZone[n].ExtPosDeb > 0;
                    if (k == NoZone)
                    {
                        VG_FRegleCab.RegleNoZonePrimaire = n;
                    }

                    n++;
                }
            }

            // With Actif false, REGLECABTRAITE returns 0 and the scan passes through unchanged.
            VG_FRegleCab.RegleOk = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEBOOLEAN("Prop_Regle" + NoRegle.ToString() + "_Actif", ref err);
            VG_FRegleCab.RegleVersionPrec = Version;
            VG_FRegleCab.RegleParametresPrec = Parametres;
            VG_FRegleCab.RegleStatut = 1;
            return "";
        }

        /// <summary>
        /// Gives a field its part of the last accepted scan. With ZoneMemor, NomZoneOuRegle names
        /// the rule and Valeur is its memorised string; otherwise it names a zone of the rule and
        /// Valeur is that zone's net value, InformArrivee telling whether the scan held the zone.
        /// Returns false when the rule or zone is not among those loaded.
        /// </summary>
        public static bool REGLECABLITZONE(bool ZoneMemor, string NomZoneOuRegle, ref string Valeur, ref bool InformArrivee)
        {
            int i, l;
            Valeur = "";
            InformArrivee = false;
            if (ZoneMemor)
            {
                if (CompareStr(VG_FRegleCab.NomRegle, NomZoneOuRegle) != 0)
                {
                    return false;
                }

                Valeur = VG_FRegleCab.RegleRetZoneMemorisation;
                InformArrivee = true;
                return true;
            }

            l = (VG_FTabRegleCabZone != null) ? VG_FTabRegleCabZone.Length : 0;
            for (i = 0; i < l; i++)
            {
                if (CompareStr(VG_FTabRegleCabZone[i].NomZone, NomZoneOuRegle) == 0)
                {
                    Valeur = VG_FTabRegleCabZone[i].RetZoneNette;
                    // InformArrivee is true only when the scan delivered the zone exactly once.
                    InformArrivee = VG_FTabRegleCabZone[i].RetTraite == 1;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Default state: no rule loaded, error messages off, control on.
        /// </summary>
        public static void Initialize()
        {
            VG_FRegleCab.RegleStatut = 0;
            VG_FRegleCab.RegleOk = false;
            VG_FRegleCab.RegleVersionPrec = 0;
            VG_FRegleCab.RegleParametresPrec = "";
            VG_FRegleCabMsgErr = false;
            VG_FRegleControle = true;
        }

        /// <summary>
        /// Callers take a result of 0 to mean the two strings are equal.
        /// </summary>
        private static int CompareStr(string S1, string S2)
        {
            return Borland.Delphi.Units.System.ha(S1, S2);
        }

        /// <summary>
        /// Callers pass a 1-based start position and a character count.
        /// </summary>
        private static string MID(string S, int Index, int Count)
        {
            return Borland.Delphi.Units.System.hd(S, Index, Count);
        }

        private static string CharToStr(char C)
        {
            return Borland.Delphi.Units.System.hj(C);
        }

        /// <summary>
        /// Runs the class constructors of the three units used here before Initialize, so their
        /// static state is set up first.
        /// </summary>
        static FRegles()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::fgeneral.Units.fgeneral).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::FDecodeurGen.Units.FDecodeurGen).TypeHandle);
            Initialize();
        }
    }
}
