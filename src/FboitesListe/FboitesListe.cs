/*
 * Declares four mutable structs made only of public fields. None has behaviour of its own, and
 * each one carries an int NoCol field.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace FboitesListe
{
    /// <summary>
    /// Auto layout lets the runtime arrange these fields in any order, so this struct has no fixed
    /// memory layout for native interop.
    /// </summary>
    [StructLayout(LayoutKind.Auto)]
    public struct TchampListview
    {
        public int NoCol;
        public int Largcol;
        public int debourrage;
        public string Libelle;
        public int poschamp;
        public int LgChamp;
        public byte Alignement;
        public int NoChampFic;
    }

    [StructLayout(LayoutKind.Auto)]
    public struct TCouleursCol1
    {
        public int NoCol;
        /// <summary>
        /// Color is a System.Drawing value type. An unset field holds Color.Empty.
        /// </summary>
        public Color Couleur;
        public int Condition;
        public string Valeur;
        /// <summary>
        /// Valeurr is a double, kept next to the string Valeur.
        /// </summary>
        public double Valeurr;
    }

    [StructLayout(LayoutKind.Auto)]
    public struct TNomenclature1
    {
        public int NoCol;
        public string ValeurAfficheDefaut;
        public string ValeurFic;
        public string ValeurAffiche;
    }

    [StructLayout(LayoutKind.Auto)]
    public struct TchampStruct1
    {
        public int LgChamp;
        public int poschamp;
        public string Defaut;
        public int bourrage;
        public string prefixe;
        public string suffixe;
        public int NoCol;
        public int LargCol;
        public int debourrage;
        public string libelle;
        public byte Alignement;
    }
}
