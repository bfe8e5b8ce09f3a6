/*
 * Declares two mutable value types holding only public fields, with no methods or checks;
 * assignment copies every field.
 */
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace FListeChoix
{
   // Structures records repris depuis Pascal.
   [StructLayout(LayoutKind.Auto)]
   public struct TLigCol
   {
      /// <summary>
      /// In a default TLigCol, all string fields are null, all ints zero and both bools false.
      /// </summary>
      public string ColficNom;
      public int Colficpos;
      public int Colficlg;
      public int ColficDebourre;
      public int ColficModif;
      public int ColficBourre;
      public bool ColficMajus;
      public bool ColficVideAutor;
      public string ColficListeCarAutorise;
      public string ColficContenu;
      public string ColficNomficListe;
      public string ColficSuffixeListe;
   }

   /// <summary>
   /// Auto layout lets the runtime order TFicCol's fields in memory as it chooses, so declaration
   /// order is not a fixed binary layout.
   /// </summary>
   [StructLayout(LayoutKind.Auto)]
   public struct TFicCol
   {
      public string ColPathNomfic;
      public int ColLgenregFic;
      public int ColPosRech;
      public int ColLgRech;
      public string ColInfoRechDeb;
      public int ColTypeRech;
      public int ColModeRech;
      public int ColPosExt;
      public int ColLgExt;
      public int ColDebourreExt;
      public int ColBourreRech;
      public string ColSuffixe;
      public bool ColDoublonInterdit;
      public string ColVerifSuffixe;
   }
}
