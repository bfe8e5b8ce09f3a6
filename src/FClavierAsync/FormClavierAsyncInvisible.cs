/*
 * Provides a borderless, hidden 160x90 form whose disposal calls KEYASYNCARRETE on the
 * FClavierAsync unit before releasing its components. The nested cc keeps one static instance in
 * fv. Its static constructor creates fv and forces the form's static constructor, which in turn
 * runs the FClavierAsync unit's static constructor, so unit setup comes before any form use. cc's
 * method returns a new form on each call.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using FClavierAsync.Units;
using fgeneral;


namespace FClavierAsync
{
	/// <summary>
	/// Description résumée de FormClavierAsyncInvisible.
	/// </summary>
	[global::Borland.Delphi.TUnitName("FClavierAsync")]
	public class FormClavierAsyncInvisible : System.Windows.Forms.Form
	{
		[global::System.Runtime.InteropServices.ComVisible(false)]
		[global::System.CLSCompliant(false)]
		public class cc : global::Borland.Delphi.c
		{
			public static global::FClavierAsync.FormClavierAsyncInvisible.cc fv;
			
			public cc()
			{
				FInstanceTypeHandle = typeof(global::FClavierAsync.FormClavierAsyncInvisible).TypeHandle;
			}
			
			static cc()
			{
				fv = new FClavierAsync.FormClavierAsyncInvisible.cc();
				// Because of this chain, touching cc alone is enough to run the unit's
				// initialization.
				global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(FClavierAsync.FormClavierAsyncInvisible).TypeHandle);
			}
			
			public virtual object __n44d8890f883820620ec58307()
			{
				object result_ = new global::FClavierAsync.FormClavierAsyncInvisible();
				return result_;
			}
		}
		
		private System.ComponentModel.Container Components;

		private void InitializeComponent()
		{
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
			this.ClientSize = new System.Drawing.Size(160, 90);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "FormClavierAsyncInvisible";
			this.Visible = false;
		}

		protected override void Dispose( bool Disposing )
		{
			// This runs before the Disposing check, so it also happens when Disposing is false.
			FClavierAsync.Units.FClavierAsync.KEYASYNCARRETE();
			if (Disposing)
			{
				if (Components != null)
				{
					Components.Dispose();
				}
			}
			base.Dispose(Disposing);
		}
		public FormClavierAsyncInvisible()
		{
			//
			// requis pour la prise en charge du Concepteur Windows Form
			//
			InitializeComponent();
		}

		static FormClavierAsyncInvisible()
		{
			global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(FClavierAsync.Units.FClavierAsync).TypeHandle);
		}
	}
}
