/*
 * Provides a borderless form that stays hidden after construction, and a nested TClass reference
 * bound to FormInvisible's type handle that can create new instances.
 */
using System;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Delphi;

namespace fgeneral
{
#region Class FormInvisible
	internal class FormInvisible : Form
	{
		#region Class fgeneralClassRef
		[ComVisible(false),CLSCompliant(false)]
		public class fgeneralClassRef : TClass
		{
			public static FormInvisible.fgeneralClassRef ClassRefInstance;

			public fgeneralClassRef()
			{
				FInstanceTypeHandle = typeof(FormInvisible).TypeHandle;
			}

			/// <summary>
			/// Builds the shared ClassRefInstance first, then forces FormInvisible's static
			/// constructor to run, which in turn initializes fgeneral.Units.fgeneral.
			/// </summary>
			static fgeneralClassRef()
			{
				ClassRefInstance = new FormInvisible.fgeneralClassRef();
				RuntimeHelpers.RunClassConstructor(typeof(FormInvisible).TypeHandle);
			}

			/// <summary>
			/// Returns the new form typed as object; being virtual, a derived class reference can
			/// return another type.
			/// </summary>
			public virtual object InstanceCreate()
			{	object Result;
				Result = new FormInvisible();
				return Result;
			}
		}
		#endregion

		protected override void Dispose(bool Disposing)
		{
			base.Dispose(Disposing);
		}

		public FormInvisible() : base()
		{
			FormBorderStyle = FormBorderStyle.None;
			Visible = false;
		}
		#region Class Initialize/Finalize
		// Initialization for class "FormInvisible"
		static FormInvisible()
		{	RuntimeHelpers.RunClassConstructor(typeof(fgeneral.Units.fgeneral).TypeHandle);
		}
		#endregion
	}
#endregion
}
