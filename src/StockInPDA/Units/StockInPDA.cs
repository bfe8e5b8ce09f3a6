/*
 * Program entry point. It starts the main form only when no other instance holds a named mutex.
 * Before Main, a static constructor forces a fixed list of unit classes to run their static
 * constructors in a set order. The single-instance test creates a mutex named after the executing
 * assembly through Coredll.dll and treats an already-exists result as another instance. After the
 * form's message loop ends, KEYASYNCARRETE is called before the process returns.
 */
using System;
using Borland.Delphi;

namespace StockInPDA.Units
{
    public sealed class StockInPDA
    {
        /// <summary>
        /// SetLastError = true is what lets Marshal.GetLastWin32Error read the error code that
        /// CreateMutexW leaves behind.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("Coredll.dll", EntryPoint = "CreateMutexW", SetLastError = true)]
        [System.STAThread]
        public static extern IntPtr CreateMutexW(IntPtr lpMutexAttributes, bool InitialOwner, string MutexName);

        /// <summary>
        /// Returns true only when \Windows\Coredll.dll exists, CreateMutexW returns a non-zero
        /// handle and the last Win32 error is 183. A missing library, a zero handle or any
        /// exception gives false, which lets the program start.
        /// </summary>
        public static bool MUTEXPRESENT()
        {
            bool vrai = true;
            bool present = false;
            if (System.IO.File.Exists("\\Windows\\Coredll.dll") == vrai)
            {
                try
                {
                    // The mutex name is the executing assembly's simple name, so every running
                    // copy of this assembly uses the same mutex. The handle is neither stored nor
                    // closed, so the mutex stays until the process ends.
                    if (CreateMutexW(System.IntPtr.Zero, true, System.Reflection.Assembly.GetExecutingAssembly().GetName().Name) !=System.IntPtr.Zero)
                    {
                        // 183 is the Win32 ERROR_ALREADY_EXISTS code. CreateMutexW still returns a
                        // handle in that case, so the error code, not the handle, is what shows
                        // that another instance created the mutex first.
                        if (System.Runtime.InteropServices.Marshal.GetLastWin32Error() == 183)
                        {
                            present = true;
                        }
                        else
                        {
                            present = false;
                        }
                    }
                    else
                    {
                        present = false;
                    }
                }
                catch (System.Exception ex)
                {
                    // Exceptions are swallowed after a brief assignment to System.fx, and present
                    // stays false.
                    object exObjet = ex is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException)ex).WrappedException : ex;
                    Borland.Delphi.Units.System.fx = exObjet;
                    present = false;
                    Borland.Delphi.Units.System.fx = null;
                }
            }
            bool resultat = present;
            return resultat;
        }

        /// <summary>
        /// Point d'entrée du programme.
        /// </summary>
        [System.STAThread]
        public static void Main()
        {
            // Main only delegates to production; the static constructor below has already run by
            // the time Main executes.
            production();
        }

        public static void production()
        {
            // Application.Run blocks until Formprin closes, and KEYASYNCARRETE runs only after
            // that. Neither runs when another instance was detected.
            if (!MUTEXPRESENT())
            {
                System.Windows.Forms.Application.Run((System.Windows.Forms.Form)new FPrin.Formprin());
                FClavierAsync.Units.FClavierAsync.KEYASYNCARRETE();
            }
        }

        /// <summary>
        /// Forces each listed unit's static constructor to run now, in this order, before Main
        /// executes. RunClassConstructor does nothing for a type whose constructor has already run,
        /// so this order decides initialization only for units not touched earlier.
        /// </summary>
        static StockInPDA()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(FPrin.Units.FPrin).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Fproprietes.Units.Fproprietes).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(FBaseDeRegistreMini.Units.FBaseDeRegistreMini).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(FboitesDiverses.Units.FboitesDiverses).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(FboitesSaisiesCabQte.Units.FboitesSaisiesCabQte).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(fChoixLangue.Units.fChoixLangue).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(fdateheure.Units.fdateheure).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(FDecodeurGen.Units.FDecodeurGen).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(fgeneral.Units.fgeneral).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(FpollExecute.Units.FpollExecute).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(FpollParametres.Units.FpollParametres).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(FpollPrincipal.Units.FpollPrincipal).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(FPollTransmission.Units.FPollTransmission).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(FBoutons.Units.FBoutons).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(FBase.Units.FBase).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(FboitesListe.Units.FboitesListe).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(FfichierAffiche.Units.FfichierAffiche).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(FDeclar.Units.FDeclar).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Flicence.Units.Flicence).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(FHotKey.Units.FHotKey).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(FboitesAutres.Units.FboitesAutres).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(FMateriel.Units.FMateriel).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(FRegles.Units.FRegles).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(FBoitesListeCab.Units.FBoitesListeCab).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(FListeChoix.Units.FListeChoix).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(FTouches.Units.FTouches).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(FExcel.Units.FExcel).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(FboitesSaisiesCabSig.Units.FboitesSaisiesCabSig).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(FClavierAsync.Units.FClavierAsync).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(FCouleurs.Units.FCouleurs).TypeHandle);
        }
    }
}
