namespace FboitesDiverses
{
	/// <summary>
	/// Panel types passed to FormBoitesDiverses.AFFICHEFORM (its VG_FPanneauChoix): 1 and 3
	/// message, 2 password, 4 text input, 5 notice, 6 file and 9 text viewer, 7, 8 and 12 button,
	/// radio and checkbox menus, 10 list pick, 13 orderable list, 11 and 14 yes/no/cancel.
	/// </summary>
	internal static class TypeForm
	{
		internal const byte EcranMilieuAvecTroncHorizDebutEtFinal = 1;
		internal const byte EcranCadreMilieuMotsDePasse = 2;
		internal const byte EcranTroncHorizFinal = 3;
		internal const byte EcranMilieuSaisie = 4;
		internal const byte EcranMilieuSaisieCentre = 5;
		internal const byte EcranInfoFichier = 6;
		internal const byte EcranMilieuBoutons = 7;
		internal const byte EcranMilieuRadioBoutons = 8;
		internal const byte EcranInfoTexte = 9;
		internal const byte EcranMilieuLstDixChoix = 10;
		internal const byte EcranMilieuAvecTroncHorizDebutEtFinalTroisBtn = 11;
		internal const byte EcranMilieuCheckBox = 12;
		internal const byte EcranMilieuLstOrdre = 13;
		internal const byte EcranMilieuQuatreBoutons = 14;
	}
}
