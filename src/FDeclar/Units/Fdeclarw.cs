using System;
using FBase.Units;
using Borland.Delphi;
using Borland.Delphi.Units;

namespace FDeclar.Units
{
    public sealed partial class FDeclar
    {
        /// <summary>
        /// Holds one private field of each record type used by FDeclar: menu input fields, menu
        /// info, lookup-file definitions, fixed column rules (at most 5), the menu date table, menu
        /// signatures and themes.
        /// </summary>
        private class cv
        {
            // Type Champ De Saisie des Menus
            private TChampSaisie TChampSaisie;

            // Type d'infos sur Form Principal
            private TInfoMenu TInfoMenu;

            // Type des Infos du Type ImportLib
            private TinfoImportLib TinfoImportLib;

            // Type des informations de gestion des colonnes fixes des champs de Saisie ou de la visualisation
            // Max 5 cols
            private TRegleCabChamp TRegleCabChamp;
            /// <summary>
            /// Column rules come in groups of five, matching the five-entry rule tables of FDeclar.
            /// </summary>
            private TRegleCabChamp[] TTabRegleCabChamp;

            private TRegleCabInfos TRegleCabInfos;
            private TRegleCabInfos[] TTabRegleCabInfosMenu;

            // Tableau des Date de dernière action au Menu0 pour tracibilité
            private string[] TTabDateMem;

            // Type des Infos pour gérer à quel menu correspondent infos du TTabInfoMenu
            private TInfoMenuSig TInfoMenuSig;

            // Pour les thèmes
            private TTheme TTheme;
        }

    }
}
