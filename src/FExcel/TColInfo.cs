namespace FExcel
{
	/// <summary>
	/// How a label or a data cell is shown: the template InfosAff, and for each of its 1-based
	/// characters the 1-based position of the data character put there (0 keeps the template's).
	/// </summary>
	internal struct TInfosAffP1
	{
		public byte[] InfosPos;
		public string InfosAff;

		/// <summary>
		/// Copying the struct copies only the array reference: a copy calls this to get its own.
		/// </summary>
		public void du()
		{
			if (InfosPos != null)
				InfosPos = (byte[])InfosPos.Clone();
		}
	}

	/// <summary>
	/// Layout of one exported column: its width, its top and bottom labels and its data cells.
	/// </summary>
	internal struct TColInfo
	{
		public bool ColAffecte;
		public byte LargCol;
		public string LibHaut;
		public TAlgt LibHautAg;
		public TFmt LibHautFmt;
		public TInfosAffP1 LibHautAffP1;
		public string LibBas;
		public TAlgt LibBasAg;
		public TFmt LibBasFmt;
		public TInfosAffP1 LibBasAffP1;
		public TAlgt LibDatasAg;
		public TFmt LibDatasFmt;
		public TInfosAffP1 LibDatasAffP1;

		public void __Initialize__()
		{
			LibHautAffP1.InfosPos = new byte[255];
			LibBasAffP1.InfosPos = new byte[255];
			LibDatasAffP1.InfosPos = new byte[255];
		}
	}

	/// <summary>
	/// Layout of the whole sheet: blank rows above, between and below, and whether any column has
	/// a top or a bottom label.
	/// </summary>
	internal struct TGenInfo
	{
		public byte NbLignesVidesHaut;
		public byte NbLignesVidesHautInter;
		public byte NbLignesVidesBas;
		public bool LigneHautExiste;
		public bool LigneBasExiste;
	}
}
