namespace FDecodeurGen
{
	using Borland.Delphi;

#region Forward Types Declaration


#endregion

#region Constant Type Declarations


#endregion

#region Interface Type Declarations


#endregion

#region Interface Implementations


#endregion

#region NotDocumented 1
	#if !NoImplementation


#region Forward Classes Declaration
	internal class HONEYWELL_DCDOBJET: System.IDisposable 
	{
		#region Method Pointers Class

		[System.CLSCompliant(false)]
		[System.Runtime.InteropServices.ComVisible(false)]
		public class Meta: Borland.Delphi.c 
		{
			public Meta() : base() 
			{
				this.FInstanceTypeHandle = typeof(HONEYWELL_DCDOBJET).TypeHandle;
			}
			//-- methods ---------------
			public static HONEYWELL_DCDOBJET.Meta Instance;

			static Meta () {
				Instance = new HONEYWELL_DCDOBJET.Meta();

				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(HONEYWELL_DCDOBJET).TypeHandle);
			}

			public virtual object __n44d8890f883820620ec58307(System.IntPtr Devicehdle){
				object __result = default(object);
				__result = new HONEYWELL_DCDOBJET(Devicehdle);
				return __result;
			}

			public virtual object __n44d8890f883820620ec58307(){
				object __result = default(object);
				__result = new HONEYWELL_DCDOBJET();
				return __result;
			}
		}

		#endregion

		#region Delphi Class Variable support 

		static HONEYWELL_DCDOBJET()
		{ 
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(FDecodeurGen.Units.FDecodeurGen).TypeHandle);
		} 
		#endregion

#endregion
#region Fields

		internal bool Disposed;
		internal System.IntPtr DcdHdle;	// Handle donnee par Handle := HONEYWELL_decConnect
		internal DCDmessageWin Dcdmsgwin;
		internal bool DcdLastHotKeyEtatUp;	// vrai ssi la dernier etat dela touche etait relache
		internal int DcdTimeoutCpt;
		//------ scanner reglages
		internal int DcdScanTete;
		internal int DcdSndBeep;		// 1:sonner beep a chaque bonne lecture
		internal bool DcdHotKeyActive;
		internal int DcdHotKeyId1;		// handle de la hotkey 1
		internal int DcdScankey1;		// hotkey 1
		internal int DcdHotKeyId2;
		internal int DcdScankey2;		// hotkey 2
		internal int DcdHotKeyId3;
		internal int DcdScankey3;		// hotkey 3
		internal int DcdHotKeyId4;
		internal int DcdScankey4;		// hotkey 4
		public string DcdCabLu;	// dernier dcd lu
		public char DcdCodeID;	// Code ID honeywell

		#endregion

#region Constructors
		public HONEYWELL_DCDOBJET(System.IntPtr Devicehdle) 
		{
			Disposed = false;
			DcdHdle = Devicehdle;	// contenu du niveau 0 (class driver)
			DcdCodeID = 'ÿ';
			DcdCabLu = "";
			DcdLastHotKeyEtatUp = true;
			DcdHotKeyActive = false;
			DcdSndBeep = 1;
			DcdHotKeyId1 = 0;
			DcdHotKeyId2 = 0;
			DcdHotKeyId3 = 0;
			DcdHotKeyId4 = 0;
			DcdScankey1 = 0;
			DcdScankey2 = 0;
			DcdScankey3 = 0;
			DcdScankey4 = 0;
			try 
			{
				if (FDecodeurGen.Units.FDecodeurGen.HONEYWELL_decGetEngineID(ref DcdScanTete) != 0) 
				{
					DcdScanTete = 0;
				}
			}
			catch(System.Exception)
			{
				DcdScanTete = 0;
			}

			if (DcdScanTete < 0) 
			{
				DcdScanTete = 0;
			}

			try 
			{
				Dcdmsgwin = new DCDmessageWin();
			}
			catch(System.Exception){}

			if (FDecodeurGen.Units.FDecodeurGen.Xtimer != null) 
			{
				try 
				{
					FDecodeurGen.Units.FDecodeurGen.Xtimer.Enabled = false;
				}
				catch(System.Exception){}
				try 
				{
					Borland.Delphi.TObjectHelper.Free(FDecodeurGen.Units.FDecodeurGen.Xtimer);
					FDecodeurGen.Units.FDecodeurGen.Xtimer = null;
				}
				catch(System.Exception){}
			}

			if (FDecodeurGen.Units.FDecodeurGen.Xtimer == null) 
			{
				try 
				{
					FDecodeurGen.Units.FDecodeurGen.Xtimer = new System.Windows.Forms.Timer();
					FDecodeurGen.Units.FDecodeurGen.Xtimer.Interval = 1000;
					FDecodeurGen.Units.FDecodeurGen.Xtimer.Enabled = false;
					FDecodeurGen.Units.FDecodeurGen.Xtimer.Tick += new System.EventHandler(FDecodeurGen.Units.FDecodeurGen.DCDTIMERTICK);
				}
				catch(System.Exception){}
			}
		}

		public HONEYWELL_DCDOBJET() 
		{
		}

		#endregion

#region Methods

		public void Dispose() 
		{
			if (!Disposed) 
			{
				Disposed = true;
				HONEYWELL_STOPSCAN();
			}
		}
		//********************************************
		// externe
		//********************************************
		public void HONEYWELL_DCDLANCE(int ScanKey) 
		{
			short r;

			if ((DcdHdle != System.IntPtr.Zero)) 
			{
				try 
				{
					r = FDecodeurGen.Units.FDecodeurGen.Win32_GetAsyncKeyState(ScanKey);
				}
				catch(System.Exception)
				{
					r = 1;
				}

				if (r < 0) 
				{
					if ((DcdLastHotKeyEtatUp == true)) 
					{
						DcdLastHotKeyEtatUp = false;

						bool TEST;
						try 
						{
							TEST = FDecodeurGen.Units.FDecodeurGen.HONEYWELL_decScanInProgress();
						}
						catch(System.Exception)
						{
							TEST = true;
						}

						if ((TEST == false)) 
						{
							if (FDecodeurGen.Units.FDecodeurGen.Xtimer != null) 
							{
								try 
								{
									FDecodeurGen.Units.FDecodeurGen.Xtimer.Enabled = false;
								}
								catch(System.Exception){}
							}

							try 
							{
								FDecodeurGen.Units.FDecodeurGen.HONEYWELL_ScanLEDTurnOn(0, 1);
								FDecodeurGen.Units.FDecodeurGen.HONEYWELL_ScanLEDTurnOn(2, 0);
							}
							catch(System.Exception){}
							//------
							DcdTimeoutCpt = 5600;	// ms timeout max (ms)
							try 
							{
								FDecodeurGen.Units.FDecodeurGen.HONEYWELL_decAimerOn(true);
								FDecodeurGen.Units.FDecodeurGen.HONEYWELL_decAsyncDecode(700, Dcdmsgwin.Hwnd);
							}
							catch(System.Exception){}
						}
					}
				}
				else if ((r == 0) && (!DcdLastHotKeyEtatUp)) 
				{
					// touche relache apres appui
					DcdLastHotKeyEtatUp = true;
					DcdTimeoutCpt = 0;

					try 
					{
						FDecodeurGen.Units.FDecodeurGen.HONEYWELL_decAimerOn(false);
						FDecodeurGen.Units.FDecodeurGen.HONEYWELL_decCancelAsyncDecode();		// annuler la commande
					}
					catch(System.Exception){}

					try 
					{
						FDecodeurGen.Units.FDecodeurGen.HONEYWELL_ScanLEDTurnOn(0, 0);
					}
					catch(System.Exception){}
				}
			}
		}
		//********************************************
		// attends reponse async du scanner
		//********************************************
		public void HONEYWELL_DCDATTEND() 
		{
			bool TEST = true;
			int HONAPIres;
			int ResLength;
			int i;
			byte[] ResBuffer = null;
			byte DcdIdResult = 0;
			byte SymbologyID = 0;
			byte SymbologyFlag = 0;
			string CODE = "";

			if ((DcdHdle != System.IntPtr.Zero)) 
			{
				ResBuffer = new byte[4000];
				ResLength = 0;

				try 
				{
					HONAPIres = FDecodeurGen.Units.FDecodeurGen.HONEYWELL_decGetAsyncDecodeResult(ResBuffer, ref DcdIdResult, ref SymbologyID, ref SymbologyFlag, ref ResLength);
					// 0=lu,
					// 5=pas encore lu,
					// 6=erreur completion check
				}
				catch(System.Exception)
				{
					HONAPIres = 100;
				}
				DcdLastHotKeyEtatUp = true;

				if ((HONAPIres == 0) && (ResLength <= 0)) 
				{
					HONAPIres = 5;
				}

				if (HONAPIres == 0) 
				{
					//------ lu
					try 
					{
						FDecodeurGen.Units.FDecodeurGen.HONEYWELL_ScanLEDTurnOn(0, 0);
						FDecodeurGen.Units.FDecodeurGen.HONEYWELL_ScanLEDTurnOn(2, 1);	// green
					}
					catch(System.Exception){}
					//------
					DcdCabLu = "";
					CODE = "";
					DcdCodeID = (char) 254;

					switch (DcdIdResult) 
					{
						case (byte) 'z': 
							DcdCodeID = (char) 20;
							break;
						case (byte) 'a': 
							DcdCodeID = (char) 2;
							break;
						case (byte) 'h': 
							DcdCodeID = (char) 12;
							break;
						case (byte) 'j': 
							DcdCodeID = (char) 3;
							break;
						case (byte) 'b': 
							DcdCodeID = (char) 1;
							break;
						case (byte) 'l': 
							DcdCodeID = (char) 13;
							break;
						case (byte) 'i': 
							DcdCodeID = (char) 6;
							break;
						case (byte) 'c': 
							DcdCodeID = (char) 7;
							break;
						case (byte) 'w': 
							DcdCodeID = (char) 21;
							break;
						case (byte) 'I': 
							DcdCodeID = (char) 18;
							break;
						case (byte) 'd': 
							DcdCodeID = (char) 10;
							break;
						case (byte) 'D': 
							DcdCodeID = (char) 11;
							break;
						case (byte) 'e': 
							DcdCodeID = (char) 5;
							break;
						case (byte) 'm': 
							DcdCodeID = (char) 4;
							break;
						case (byte) 'x': 
							DcdCodeID = (char) 22;
							break;
						case (byte) 'g': 
							DcdCodeID = (char) 14;
							break;
						case (byte) 'O': 
							DcdCodeID = (char) 200;
							break;
						case (byte) 'r': 
						case (byte) 'R': 
							DcdCodeID = (char) 16;
							break;
						case (byte) 'n': 
							DcdCodeID = (char) 14;
							break;
						case (byte) 's': 
							DcdCodeID = (char) 23;
							break;
						case (byte) 'y': 
							DcdCodeID = (char) 19;
							break;
						case (byte) 'f': 
							if (SymbologyID == (byte) 'S') 
							{
								DcdCodeID = (char) 4;
							}
							else 
							{
								DcdCodeID = (char) 17;
							}

							break;
						case (byte) 'E': 
							if (SymbologyID == (byte) 'E') 
							{
								DcdCodeID = (char) 8;
							}
							else 
							{
								DcdCodeID = (char) 9;
							}

							break;
					}

					if (DcdCodeID != (char) 254) 
					{
						i = 0;

						while (i < ResLength) 
						{
							if (ResBuffer[i] == 0) 
							{
								break;
							}

							if ((ResBuffer[i] > 31) && (ResBuffer[i] < 128)) 
							{
								CODE = CODE + ((char) ResBuffer[i]).ToString();
							}
							else if (ResBuffer[i] == 29) 
							{
								CODE = CODE + Units.FDecodeurGen.XAscii29.ToString();
							}

							i++;
						}
					}

					DcdCabLu = CODE;
					if (CODE != "") 
					{
						if (!Units.FDecodeurGen.Xenvoikeydown) 
						{
							if (Units.FDecodeurGen.XenvoiClav == TEST) 
							{
								DcdCabLu = "";
								FDecodeurGen.Units.FDecodeurGen.DCD_ENVOILIGNE(CODE);
							}
							FDecodeurGen.Units.FDecodeurGen.DCD_ENVOIENTER();
						}
						else 
						{
							FDecodeurGen.Units.FDecodeurGen.DCD_ENVOIKEYDOWN();
						}
						//--------------------------
						if (DcdSndBeep == 1) 
						{
							FDecodeurGen.Units.FDecodeurGen.Win32_PlaySoundW("\\Windows\\beep.wav", System.IntPtr.Zero, 131075);
						}
					}

					if (FDecodeurGen.Units.FDecodeurGen.Xtimer != null) 
					{
						try 
						{
							if (!FDecodeurGen.Units.FDecodeurGen.Xtimer.Enabled) 
							{
								FDecodeurGen.Units.FDecodeurGen.Xtimer.Enabled = true;
							}
						}
						catch(System.Exception){}
					}
				}
				else if (HONAPIres == 5) 
				{
					// pas encore lu
					if (DcdTimeoutCpt > 0) 
					{
						// temps timeout non atteint
						DcdTimeoutCpt -= 700;

						// si touche encore appuyee : poursuivre le scan
						if (FDecodeurGen.Units.FDecodeurGen.DCDKEYAPPUYEE(DcdScankey1, DcdScankey2, DcdScankey3, DcdScankey4) == true) 
						{
							HONAPIres = -1;

							DcdLastHotKeyEtatUp = false;

							//******** relancer
							try 
							{
								FDecodeurGen.Units.FDecodeurGen.HONEYWELL_decAimerOn(true);
								FDecodeurGen.Units.FDecodeurGen.HONEYWELL_decAsyncDecode(700, Dcdmsgwin.Hwnd);
							}
							catch(System.Exception){}
						}
					}

					if (HONAPIres != -1) 
					{
						try 
						{
							FDecodeurGen.Units.FDecodeurGen.HONEYWELL_ScanLEDTurnOn(0, 0);
						}
						catch(System.Exception){}
					}
				}
			}
		}

		public void HONEYWELL_STOPSCAN() 
		{
			try 
			{
				FDecodeurGen.Units.FDecodeurGen.HONEYWELL_decDisconnect();
			}
			catch(System.Exception){}

			if ((DcdHdle != System.IntPtr.Zero)) 
			{
				if (DcdHotKeyId1 > 0) 
				{
					try 
					{
						FDecodeurGen.Units.FDecodeurGen.HONEYWELL_UnregisterKeyboardHook(Dcdmsgwin.Hwnd, DcdHotKeyId1);
					}
					catch(System.Exception){}
				}

				if (DcdHotKeyId2 > 0) 
				{
					try 
					{
						FDecodeurGen.Units.FDecodeurGen.HONEYWELL_UnregisterKeyboardHook(Dcdmsgwin.Hwnd, DcdHotKeyId2);
					}
					catch(System.Exception){}
				}

				if (DcdHotKeyId3 > 0) 
				{
					try 
					{
						FDecodeurGen.Units.FDecodeurGen.HONEYWELL_UnregisterKeyboardHook(Dcdmsgwin.Hwnd, DcdHotKeyId3);
					}
					catch(System.Exception){}
				}

				if (DcdHotKeyId4 > 0) 
				{
					try 
					{
						FDecodeurGen.Units.FDecodeurGen.HONEYWELL_UnregisterKeyboardHook(Dcdmsgwin.Hwnd, DcdHotKeyId4);
					}
					catch(System.Exception){}
				}

				try 
				{
					Borland.Delphi.TObjectHelper.Free(Dcdmsgwin);
					Dcdmsgwin = null;
				}
				catch(System.Exception){}

				if (FDecodeurGen.Units.FDecodeurGen.Xtimer != null) 
				{
					try 
					{
						FDecodeurGen.Units.FDecodeurGen.Xtimer.Enabled = false;
					}
					catch(System.Exception){}
					try 
					{
						Borland.Delphi.TObjectHelper.Free(FDecodeurGen.Units.FDecodeurGen.Xtimer);
					}
					catch(System.Exception){}
				}
			}
		}

		public void Free() 
		{
			Borland.Delphi.TObjectHelper.Free(this);
		}

		[return: Borland.Delphi.TAliasType(typeof(Borland.Delphi.c))]
		public Borland.Delphi.c ClassType() 
		{
			return Borland.Delphi.TObjectHelper.ClassType(this);
		}

		[Borland.Delphi.TMethod(4u)]
		public static string ClassName(HONEYWELL_DCDOBJET.Meta Self) 
		{
			return Borland.Delphi.TObjectHelper.ClassName(Self);
		}

		[Borland.Delphi.TMethod(4u)]
		public static bool ClassNameIs(HONEYWELL_DCDOBJET.Meta Self, [System.Runtime.InteropServices.In] string Name) 
		{
			return Borland.Delphi.TObjectHelper.ClassNameIs(Self, Name);
		}

		[Borland.Delphi.TMethod(4u)]
		[return: Borland.Delphi.TAliasType(typeof(Borland.Delphi.c))]
		public static Borland.Delphi.c ClassParent(HONEYWELL_DCDOBJET.Meta Self) 
		{
			return Borland.Delphi.TObjectHelper.ClassParent(Self);
		}

		[Borland.Delphi.TMethod(4u)]
		public static System.Type ClassInfo(HONEYWELL_DCDOBJET.Meta Self) 
		{
			return Borland.Delphi.TObjectHelper.ClassInfo(Self);
		}

		[Borland.Delphi.TMethod(4u)]
		public static bool InheritsFrom(HONEYWELL_DCDOBJET.Meta Self, Borland.Delphi.c AClass) 
		{
			return Borland.Delphi.TObjectHelper.InheritsFrom(Self, AClass);
		}

		[Borland.Delphi.TMethod(4u)]
		public static System.Reflection.MemberInfo MethodAddress(HONEYWELL_DCDOBJET.Meta Self, [System.Runtime.InteropServices.In] string AName) 
		{
			return Borland.Delphi.TObjectHelper.MethodAddress(Self, AName);
		}

		[Borland.Delphi.TMethod(4u)]
		public static string MethodName(HONEYWELL_DCDOBJET.Meta Self, System.Reflection.MemberInfo ACode) 
		{
			return Borland.Delphi.TObjectHelper.MethodName(Self, ACode);
		}

		public object FieldAddress([System.Runtime.InteropServices.In] string AName) 
		{
			return Borland.Delphi.TObjectHelper.FieldAddress(this, AName);
		}

		public void Dispatch(ref object Message) 
		{
			Borland.Delphi.TObjectHelper.Dispatch(this, ref Message);
		}

#endregion
	}
	#endif
#endregion


}
