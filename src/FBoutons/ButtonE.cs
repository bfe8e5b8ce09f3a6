/*
 * Draws a push button with an optional vertical gradient, a bevelled frame (one style when BTpPda
 * is set, another when it is not), a dotted focus frame, a centred caption and an optional number
 * at the left. Mouse and focus handlers only change the pressed and focus flags and call
 * Invalidate, so all drawing happens in OnPaint. OnPaint reads those flags and the static BTpPda
 * switch to pick the frame. OnResize keeps an off-screen bitmap the size of the control; OnPaint
 * draws into it and copies it to the screen, or draws straight onto the screen when no bitmap can
 * be made. Setters store a value, ignore repeats and repaint only once a parent is set.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Delphi.Units;

namespace FBoutons
{
	[TUnitName("FBoutons")]
	public class ButtonE : Control
	{
		/// <summary>
		/// Set by mouse down or GotFocus and cleared by LostFocus; it chooses between the focused
		/// and unfocused frames.
		/// </summary>
		private bool VG_Ffocus;
		/// <summary>
		/// True between mouse down and mouse up; selects the pressed frame and shifts the caption
		/// one pixel right and down.
		/// </summary>
		private bool VG_Fappuyer;
		private int VG_Fnumero;
		private bool VG_Fnumerovisible;
		/// <summary>
		/// Font for which VG_FPresentationMeasureString was last measured; any other Font forces a
		/// new measurement.
		/// </summary>
		private Font VG_FFontinit;
		/// <summary>
		/// Extra width that MeasureString adds to each result, subtracted from every text width; -1
		/// means not yet measured.
		/// </summary>
		private int VG_FPresentationMeasureString;
		private Color VG_FNumeroColor;
		private bool VG_FGradient;
		/// <summary>
		/// Off-screen image the size of the control; null when it could not be created, in which
		/// case OnPaint draws directly on screen.
		/// </summary>
		private Bitmap VG_FDoubleBuffer;
		/// <summary>
		/// Colour used for the face fill and as the gradient's end colour, kept apart from the
		/// inherited BackColor and set through FondColor.
		/// </summary>
		private Color VG_FBackColor;

		/// <summary>
		/// The flag is set before Focus is called, so the OnGotFocus that Focus raises finds the
		/// control already focused and skips a second Invalidate.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			VG_Fappuyer = true;
			if (!VG_Ffocus)
			{
				VG_Ffocus = true;
				Focus();
			}
			Invalidate();
			base.OnMouseDown(e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			VG_Fappuyer = false;
			Invalidate();
			base.OnMouseUp(e);
		}

		/// <summary>
		/// Rebuilds the buffer at the new size after disposing the old one. A zero width or height
		/// keeps the previous bitmap. A creation failure leaves the field null, so OnPaint retries
		/// or draws directly.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			try
			{
				if ((Width > 0) && (Height > 0))
				{
					if (VG_FDoubleBuffer != null)
					{
						VG_FDoubleBuffer.Dispose();
					}
					VG_FDoubleBuffer = new Bitmap(Width, Height);
				}
			}
			catch (Exception E1)
			{
				// Objects thrown that are not Exceptions arrive wrapped and are unwrapped here;
				// the caught object sits in fx only while the handler runs and is cleared at its
				// end.
				object TObject1 = ((E1 is RuntimeWrappedException) ? ((RuntimeWrappedException)E1).WrappedException : E1);
				Borland.Delphi.Units.System.fx = TObject1;
				VG_FDoubleBuffer = null;
				Borland.Delphi.Units.System.fx = null;
			}
			base.OnResize(e);
			Invalidate();
		}

		/// <summary>
		/// Paints in a fixed order, each step drawing over the ones before: face fill or gradient,
		/// frame for the current focus, pressed and BTpPda state, focus rectangle, caption, number,
		/// then the copy to the screen.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			int H;
			Pen MonPen;
			Graphics PointG;
			bool DblBufferisok;
			float X;
			float Y;
			SizeF titresize;
			SizeF MesSourceTextHiddingStr;
			Graphics IG;

 			Color Ecartdeblendegradient;
			Ecartdeblendegradient = Color.White;

			int A;
			int ROuge;
			int VioletS;
			int Bleu;

			Color nomcouleur;
			Color Couleurfin;
			Color Couleurdebut;
			double facteur;
			double facteur2;
			double facteur3;

			Couleurdebut = VG_FBackColor;
			Couleurfin = VG_FBackColor;
			// W holds the height and L the width for the rest of this method, so L - 1 is the
			// rightmost column and W - 1 the bottom row.
			int W = Height;
			int L = Width;
			// A control with no area has nothing to draw, and no bitmap can be made for it.
			if ((L <= 0) | (W <= 0))
			{
				base.OnPaint(e);
				return;
			}
			// Retries the buffer when OnResize failed or never ran with a positive size.
			if (VG_FDoubleBuffer == null)
			{
				try
				{
					VG_FDoubleBuffer = new Bitmap(L, W);
				}
				catch (Exception E1)
				{
					object TObject1 = ((E1 is RuntimeWrappedException) ? ((RuntimeWrappedException)E1).WrappedException : E1);
					Borland.Delphi.Units.System.fx = TObject1;
					VG_FDoubleBuffer = null;
					Borland.Delphi.Units.System.fx = null;
				}
			}
			
	  

			PointG = e.Graphics;
			// IG is the surface for every later drawing call; DblBufferisok records whether IG
			// belongs to the bitmap, which must then be copied to the screen and disposed at the
			// end.
			if (VG_FDoubleBuffer != null)
			{
				try
				{
					IG = Graphics.FromImage(VG_FDoubleBuffer);
					DblBufferisok = true;
				}
				catch (Exception E1)
				{
					object TObject1 = ((E1 is RuntimeWrappedException) ? ((RuntimeWrappedException)E1).WrappedException : E1);
					Borland.Delphi.Units.System.fx = TObject1;
					IG = PointG;
					DblBufferisok = false;
					Borland.Delphi.Units.System.fx = null;
				}
			}
			else
			{
				IG = PointG;
				DblBufferisok = false;
			}
			if (!object.Equals(VG_FFontinit,Font))
			{
				VG_FPresentationMeasureString = -1;
			}
			if (VG_FPresentationMeasureString < 0)
			{
				VG_FFontinit = Font;
				// MeasureString adds the same extra width to each call, so twice the width of "A"
				// minus the width of "AA" leaves that amount. For example, widths of 12 and 20
				// give fz of 4. A negative result is raised to 0.
				titresize = e.Graphics.MeasureString("A", Font);
				MesSourceTextHiddingStr = e.Graphics.MeasureString("AA", Font);
				VG_FPresentationMeasureString = (int)Borland.Delphi.Units.System.fz((2.0 * titresize.Width) - MesSourceTextHiddingStr.Width);
				if (VG_FPresentationMeasureString < 0)
				{
					VG_FPresentationMeasureString = 0;
				}
			}
			MonPen = new Pen(Color.Black);
			if (!VG_FGradient)
			{
				IG.FillRectangle(new SolidBrush(Couleurfin), 0, 0, (L - 1), (W - 1));
			}
			else
			{
				// Each factor is the number of rows per unit of change between white and
				// VG_FBackColor, and it is negative when that channel is below 255. An equal
				// channel would divide by zero, so its factor is W instead.
				if (Couleurdebut.R == Ecartdeblendegradient.R)
				{
					facteur = W;
				}
				else
				{
					facteur = checked((double)W / ((double)Couleurdebut.R - (double)Ecartdeblendegradient.R));
				}
				if (Couleurdebut.G == Ecartdeblendegradient.G)
				{
					facteur2 = W;
				}
				else
				{
					facteur2 = checked((double)W / ((double)Couleurdebut.G - (double)Ecartdeblendegradient.G));
				}
				if (Couleurdebut.B == Ecartdeblendegradient.B)
				{
					facteur3 = W;
				}
				else
				{
					facteur3 = checked((double)W / ((double)Couleurdebut.B - (double)Ecartdeblendegradient.B));
				}
				if (facteur == 0.00000)
				{
					facteur = 1.00000;
				}
				if (facteur2 == 0.00000)
				{
					facteur2 = 1.00000;
				}
				if (facteur3 == 0.00000)
				{
					facteur3 = 1.00000;
				}
				// Rows are filled from the bottom up. Each channel is 255 plus fz of H divided by
				// that channel's factor, limited to 0..255. With W = 20 and a red of 235, the
				// factor is 20 / (235 - 255) = -1, so row 19 adds fz(-19) to 255.
				for (H = W - 1; H >= 0; H = H - 1)
				{
					ROuge = (int) Math.Max(Math.Min((int) Ecartdeblendegradient.R + Borland.Delphi.Units.System.fz((double)H / facteur), 255), 0);
					VioletS = (int) Math.Max(Math.Min((int) Ecartdeblendegradient.G + Borland.Delphi.Units.System.fz((double)H / facteur2), 255), 0);
					Bleu = (int) Math.Max(Math.Min((int) Ecartdeblendegradient.B + Borland.Delphi.Units.System.fz((double)H / facteur3), 255), 0);
					nomcouleur = Color.FromArgb((int) ROuge, (int) VioletS, (int) Bleu);
					MonPen.Color = nomcouleur;
					IG.DrawLine(MonPen, 0, (int) H, (int) (L - 1), (int) H);
				}
			}
			if (VG_Ffocus)
			{
				// Pressed and focused gives a sunken look. With BTpPda, dark lines run along the
				// top and left and light lines along the right and bottom. Without it, a black
				// outer rectangle encloses a ControlDarkDark inner one.
				if (VG_Fappuyer == true)
				{
					if (FBoutons.Units.FBoutons.BTpPda)
					{
						MonPen.Color = System.Drawing.SystemColors.ControlDarkDark;
						// A, ROuge, VioletS and Bleu are reused as 1-based x1, y1, x2, y2, and
						// each DrawLine subtracts 1. Here A = 1, ROuge = 1, VioletS = L - 1, Bleu
						// = 1 draws the top row from (0,0) to (L-2,0).
						A = 1;
						ROuge = 1;
						VioletS = checked(L - 1);
						Bleu = 1;
						IG.DrawLine(MonPen, (int) (A - 1), (int) (ROuge - 1), (int) (VioletS - 1), (int) (Bleu - 1));
						A = 1;
						ROuge = 1;
						VioletS = 1;
						Bleu = checked(W - 1);
						IG.DrawLine(MonPen, (int) (A - 1), (int) (ROuge - 1), (int) (VioletS - 1), (int) (Bleu - 1));
						MonPen.Color = System.Drawing.SystemColors.ControlDark;
						A = 2;
						ROuge = 2;
						VioletS = checked(L - 2);
						Bleu = 2;
						IG.DrawLine(MonPen, (int) (A - 1), (int) (ROuge - 1), (int) (VioletS - 1), (int) (Bleu - 1));
						A = 2;
						ROuge = 2;
						VioletS = 2;
						Bleu = checked(W - 2);
						IG.DrawLine(MonPen, (int) (A - 1), (int) (ROuge - 1), (int) (VioletS - 1), (int) (Bleu - 1));
						MonPen.Color = System.Drawing.SystemColors.ControlLightLight;
						// A = L, ROuge = 1, VioletS = L, Bleu = W draws the rightmost column from
						// (L-1,0) to (L-1,W-1); the next line draws the bottom row.
						A = checked(L);
						ROuge = 1;
						VioletS = checked(L);
						Bleu = checked(W);
						IG.DrawLine(MonPen, (int) (A - 1), (int) (ROuge - 1), (int) (VioletS - 1), (int) (Bleu - 1));
						A = 1;
						ROuge = checked(W);
						VioletS = checked(L);
						Bleu = checked(W);
						IG.DrawLine(MonPen, (int) (A - 1), (int) (ROuge - 1), (int) (VioletS - 1), (int) (Bleu - 1));
						MonPen.Color = System.Drawing.SystemColors.ControlLight;
						A = checked(L - 1);
						ROuge = 2;
						VioletS = checked(L - 1);
						Bleu = checked(W - 2);
						IG.DrawLine(MonPen, (int) (A - 1), (int) (ROuge - 1), (int) (VioletS - 1), (int) (Bleu - 1));
						A = 2;
						ROuge = checked(W - 1);
						VioletS = checked(L - 1);
						Bleu = checked(W - 1);
						IG.DrawLine(MonPen, (int) (A - 1), (int) (ROuge - 1), (int) (VioletS - 1), (int) (Bleu - 1));
					}
					else
					{
						MonPen.Color = System.Drawing.Color.Black;
						IG.DrawRectangle(MonPen, 0, 0, checked(L - 1), checked(W - 1));
						MonPen.Color = System.Drawing.SystemColors.ControlDarkDark;
						IG.DrawRectangle(MonPen, 1, 1, checked(L - 3), checked(W - 3));
					}
				}
				else
				{
					// Focused but not pressed gives a raised look: light inner lines on the top
					// and left, dark or black lines on the right and bottom. Without BTpPda, a
					// black outer rectangle surrounds the whole frame.
					if (FBoutons.Units.FBoutons.BTpPda)
					{
						MonPen.Color = System.Drawing.SystemColors.ControlDark;
						IG.DrawRectangle(MonPen, 0, 0, checked(L - 2), checked(W - 2));
						MonPen.Color = System.Drawing.Color.Black;
						A = checked(L);
						ROuge = 1;
						VioletS = checked(L);
						Bleu = checked(W);
						IG.DrawLine(MonPen, (int) (A - 1), (int) (ROuge - 1), (int) (VioletS - 1), (int) (Bleu - 1));
						A = 1;
						ROuge = checked(W);
						VioletS = checked(L);
						Bleu = checked(W);
						IG.DrawLine(MonPen, (int) (A - 1), (int) (ROuge - 1), (int) (VioletS - 1), (int) (Bleu - 1));
						MonPen.Color = System.Drawing.SystemColors.ControlLight;
						A = 2;
						ROuge = 2;
						VioletS = checked(L - 2);
						Bleu = 2;
						IG.DrawLine(MonPen, (int) (A - 1), (int) (ROuge - 1), (int) (VioletS - 1), (int) (Bleu - 1));
						A = 2;
						ROuge = 2;
						VioletS = 2;
						Bleu = checked(W - 2);
						IG.DrawLine(MonPen, (int) (A - 1), (int) (ROuge - 1), (int) (VioletS - 1), (int) (Bleu - 1));
					}
					else
					{
						MonPen.Color = System.Drawing.Color.Black;
						IG.DrawRectangle(MonPen, 0, 0, checked(L - 1), checked(W - 1));
						MonPen.Color = System.Drawing.SystemColors.ControlLightLight;
						A = 2;
						ROuge = 2;
						VioletS = checked(L - 2);
						Bleu = 2;
						IG.DrawLine(MonPen, (int) (A - 1), (int) (ROuge - 1), (int) (VioletS - 1), (int) (Bleu - 1));
						A = 2;
						ROuge = 2;
						VioletS = 2;
						Bleu = checked(W - 2);
						IG.DrawLine(MonPen, (int) (A - 1), (int) (ROuge - 1), (int) (VioletS - 1), (int) (Bleu - 1));
						MonPen.Color = System.Drawing.SystemColors.ControlDarkDark;
						A = checked(L - 1);
						ROuge = 2;
						VioletS = checked(L - 1);
						Bleu = checked(W - 2);
						IG.DrawLine(MonPen, (int) (A - 1), (int) (ROuge - 1), (int) (VioletS - 1), (int) (Bleu - 1));
						A = 2;
						ROuge = checked(W - 1);
						VioletS = checked(L - 1);
						Bleu = checked(W - 1);
						IG.DrawLine(MonPen, (int) (A - 1), (int) (ROuge - 1), (int) (VioletS - 1), (int) (Bleu - 1));
					}
				}
				// Every focused state ends with a black rectangle inset three pixels.
				MonPen.Color = System.Drawing.Color.Black;
				IG.DrawRectangle(MonPen, 3, 3, checked(L - 7), checked(W - 7));
				// Without a gradient, every second pixel along that rectangle's four sides is
				// repainted in the face colour, which turns the solid line into a dotted one; with
				// a gradient the line stays solid.
				if (!VG_FGradient)
				{
					MonPen.Color = Couleurfin;
					bool FTypePen = true;
					int RetxCenteredStr;
					checked
					{
						H = 3;
						// FTypePen flips before each test, so starting from true the first pass is
						// skipped. Strokes land at x = 4, 6, 8 and so on, each two pixels tall and
						// ending on the rectangle's top edge.
						for (RetxCenteredStr = 4; RetxCenteredStr <= (L - 4); RetxCenteredStr = RetxCenteredStr + 1)
						{
							FTypePen = !FTypePen;
							if (FTypePen)
							{
								IG.DrawLine(MonPen, RetxCenteredStr - 1, (int) H - 1, RetxCenteredStr - 1, (int) H);
							}
						}
						FTypePen = true;
						H = checked(W - 4);
						for (RetxCenteredStr = 4; RetxCenteredStr <= (L - 4); RetxCenteredStr = RetxCenteredStr + 1)
						{
							FTypePen = !FTypePen;
							if (FTypePen)
							{
								IG.DrawLine(MonPen, RetxCenteredStr - 1, (int) H - 1, RetxCenteredStr - 1, (int) H);
							}
						}
						FTypePen = true;
						RetxCenteredStr = checked(L - 4);
						for (H = 4; H <= checked(W - 4); H = H + 1)
						{
							FTypePen = !FTypePen;
							if (FTypePen)
							{
								IG.DrawLine(MonPen, RetxCenteredStr - 1, (int) H - 1, RetxCenteredStr, (int) H - 1);
							}
						}
						FTypePen = true;
						RetxCenteredStr = 4;
						for (H = 4; H <= checked(W - 4); H = H + 1)
						{
							FTypePen = !FTypePen;
							if (FTypePen)
							{
								IG.DrawLine(MonPen, RetxCenteredStr - 1, (int) H - 1, RetxCenteredStr, (int) H - 1);
							}
						}
					}
				}
			}
			else
			{
				// Unfocused gives a raised bevel. Without BTpPda there are two light lines on the
				// top and left and two dark ones on the right and bottom, with no black border.
				if (FBoutons.Units.FBoutons.BTpPda)
				{
					MonPen.Color = System.Drawing.SystemColors.ControlDark;
					checked
					{
						IG.DrawRectangle(MonPen, 0, 0, (int) (L - 2), (int) (W - 2));
						MonPen.Color = System.Drawing.Color.Black;
						A = (int) L;
						ROuge = 1;
						VioletS = (int) L;
						Bleu = (int) W;
						IG.DrawLine(MonPen, (int) (A - 1), (int) (ROuge - 1), (int) (VioletS - 1), (int) (Bleu - 1));
						A = 1;
						ROuge = (int) W;
						VioletS = (int) L;
						Bleu = (int) W;
						IG.DrawLine(MonPen, (int) (A - 1), (int) (ROuge - 1), (int) (VioletS - 1), (int) (Bleu - 1));
						MonPen.Color = System.Drawing.SystemColors.ControlLight;
						A = 2;
						ROuge = 2;
						VioletS = (int) (L - 2);
						Bleu = 2;
						IG.DrawLine(MonPen, (int) (A - 1), (int) (ROuge - 1), (int) (VioletS - 1), (int) (Bleu - 1));
						A = 2;
						ROuge = 2;
						VioletS = 2;
						Bleu = (int) (W - 2);
						IG.DrawLine(MonPen, (int) (A - 1), (int) (ROuge - 1), (int) (VioletS - 1), (int) (Bleu - 1));
					}
				}
				else
				{
					checked
					{
						MonPen.Color = System.Drawing.SystemColors.ControlLightLight;
						A = 1;
						ROuge = 1;
						VioletS = (int) (L - 1);
						Bleu = 1;
						IG.DrawLine(MonPen, (int) (A - 1), (int) (ROuge - 1), (int) (VioletS - 1), (int) (Bleu - 1));
						A = 1;
						ROuge = 1;
						VioletS = 1;
						Bleu = (int) (W - 1);
						IG.DrawLine(MonPen, (int) (A - 1), (int) (ROuge - 1), (int) (VioletS - 1), (int) (Bleu - 1));
						MonPen.Color = System.Drawing.SystemColors.ControlLight;
						A = 2;
						ROuge = 2;
						VioletS = (int) (L - 2);
						Bleu = 2;
						IG.DrawLine(MonPen, (int) (A - 1), (int) (ROuge - 1), (int) (VioletS - 1), (int) (Bleu - 1));
						A = 2;
						ROuge = 2;
						VioletS = 2;
						Bleu = (int) (W - 3);
						IG.DrawLine(MonPen, (int) (A - 1), (int) (ROuge - 1), (int) (VioletS - 1), (int) (Bleu - 1));
						MonPen.Color = System.Drawing.SystemColors.ControlDarkDark;
						A = (int) L;
						ROuge = 1;
						VioletS = (int) L;
						Bleu = (int) W;
						IG.DrawLine(MonPen, (int) (A - 1), (int) (ROuge - 1), (int) (VioletS - 1), (int) (Bleu - 1));
						A = 1;
						ROuge = (int) W;
						VioletS = (int) L;
						Bleu = (int) W;
						IG.DrawLine(MonPen, (int) (A - 1), (int) (ROuge - 1), (int) (VioletS - 1), (int) (Bleu - 1));
						MonPen.Color = System.Drawing.SystemColors.ControlDark;
						A = (int) (L - 1);
						ROuge = 2;
						VioletS = (int) (L - 1);
						Bleu = (int) (W - 2);
						IG.DrawLine(MonPen, (int) (A - 1), (int) (ROuge - 1), (int) (VioletS - 1), (int) (Bleu - 1));
						A = 2;
						ROuge = (int) (W - 1);
						VioletS = (int) (L - 1);
						Bleu = (int) (W - 1);
						IG.DrawLine(MonPen, (int) (A - 1), (int) (ROuge - 1), (int) (VioletS - 1), (int) (Bleu - 1));
					}
				}
			}
			string TexteContenu;
			TexteContenu = Text;
			bool FinLargeurTexte;
			FinLargeurTexte = false;
			// Text widths here have the measured extra removed. While the control is less than 10
			// pixels wider than the text, the text is replaced by hd(text, 1, length - 1), until
			// ha finds it equal to the empty string. With Width 80, text measuring 75 loops again
			// (5 < 10), while text measuring 70 stops.
			do
			{
				titresize = e.Graphics.MeasureString(TexteContenu, Font);
				titresize.Width = (float)(checked((double)titresize.Width - (double)VG_FPresentationMeasureString));
				if (((double)Width - (double)titresize.Width) < 10.0)
				{
					if (Borland.Delphi.Units.System.ha(TexteContenu, "") == 0)
					{
						FinLargeurTexte = true;
					}
					else
					{
						TexteContenu = Borland.Delphi.Units.System.hd(TexteContenu, 1, checked(((TexteContenu == null) ? 0 : TexteContenu.Length) - 1));
					}
				}
				else
				{
					FinLargeurTexte = true;
				}
			} while (!(FinLargeurTexte == true));
			// titresize now belongs to the final text. The caption is centred one pixel up and
			// left: with Width 80 and text width 70, X = (80 - 70) / 2 - 1 = 4. When the text is
			// at least as tall as the control, Y is 0.
			X = checked((float)((((double)Width - (double)titresize.Width) / 2.00000) - 1.00000));
			if (checked((double)titresize.Height < (double)Height))
			{
				Y = checked((float)((((double)Height - (double)titresize.Height) / 2.00000) - 1.00000));
			}
			else
			{
				Y = 0.00000f;
			}
			if (VG_Fappuyer == true)
			{
				IG.DrawString(TexteContenu, Font, new SolidBrush(ForeColor), checked((float)(((double)X + 1.00000))), checked((float)(((double)Y + 1.00000))));
			}
			else
			{
				IG.DrawString(TexteContenu, Font, new SolidBrush(ForeColor), (float)X, (float)Y);
			}
			// The number is drawn at x = 6 only if it ends before the caption starts. With X = 30,
			// a 15-pixel number is drawn because 6 + 15 < 30, but a 24-pixel one is not.
			if (VG_Fnumerovisible == true)
			{
				titresize = e.Graphics.MeasureString(VG_Fnumero.ToString(), Font);
				titresize.Width = (float)(checked((double)titresize.Width - (double)VG_FPresentationMeasureString));
				if ((6.00000 + (double)titresize.Width) < (double)X)
				{
					IG.DrawString(VG_Fnumero.ToString(), Font, new SolidBrush(VG_FNumeroColor), 6.00000f, (float)Y);
				}
			}
			// Copies the finished bitmap to the screen and disposes only the Graphics made from
			// it; the event's own Graphics is never disposed here.
			if (DblBufferisok == true)
			{
				PointG.DrawImage(VG_FDoubleBuffer, 0, 0);
				IG.Dispose();
			}
			base.OnPaint(e);
		}

		protected override void OnLostFocus(EventArgs e)
		{
			VG_Ffocus = false;
			Invalidate();
			base.OnLostFocus(e);
		}

		protected override void OnGotFocus(EventArgs e)
		{
			if (!VG_Ffocus)
			{
				VG_Ffocus = true;
				Invalidate();
			}
			base.OnGotFocus(e);
		}

		/// <summary>
		/// Each setter below changes state and repaints only on a real change, and skips Invalidate
		/// while the control has no Parent.
		/// </summary>
		protected void SetNumeroVisible(bool value)
		{
			bool TmpVar0 = VG_Fnumerovisible;
			if (TmpVar0 != value)
			{
				VG_Fnumerovisible = value;
				if (Parent != null)
				{
					Invalidate();
				}
			}
		}

		protected void SetNumero(int value)
		{
			int TmpVar0 = VG_Fnumero;
			if (TmpVar0 != value)
			{
				VG_Fnumero = value;
				if (Parent != null)
				{
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Color.Empty is ignored, so the number colour always keeps a real value.
		/// </summary>
		protected void Setnumerocolor(Color value)
		{
			if (!Object.Equals(value,Color.Empty))
			{
				Color TmpVar0 = VG_FNumeroColor;
				if (TmpVar0 != value)
				{
					VG_FNumeroColor = value;
					if (Parent != null)
					{
						Invalidate();
					}
				}
			}
		}

		protected void SetGradient(bool value)
		{
			bool TmpVar0 = VG_FGradient;
			if (TmpVar0 != value)
			{
				VG_FGradient = value;
				if (Parent != null)
				{
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Ignoring Color.Empty keeps the face fill and the gradient's end colour at a real colour.
		/// </summary>
		protected void SetBackColor(Color value)
		{
			if (!Object.Equals(value,Color.Empty))
			{
				Color TmpVar0 = VG_FBackColor;
				if (TmpVar0 != value)
				{
					VG_FBackColor = value;
					if (Parent != null)
					{
						Invalidate();
					}
				}
			}
		}

		/// <summary>
		/// Without BTpPda, the Font is copied from a temporary Button, which is then disposed. The
		/// face starts as SystemColors.Control, the number starts hidden at 0, and the number
		/// colour ends as black after both assignments.
		/// </summary>
		public ButtonE()
		{
			if (!FBoutons.Units.FBoutons.BTpPda)
			{
				Button MonBoutonbidon;
				MonBoutonbidon = new Button();
				Font = MonBoutonbidon.Font;
				MonBoutonbidon.Dispose();
			}
			VG_FFontinit = Font;
			VG_FPresentationMeasureString = -1;
			VG_Ffocus = false;
			VG_Fappuyer = false;
			BackColor = System.Drawing.SystemColors.Control;
			VG_FBackColor = BackColor;
			VG_Fnumero = 0;
			VG_Fnumerovisible = false;
			VG_FNumeroColor = ForeColor;
			VG_FGradient = false;
			VG_FDoubleBuffer = null;
			VG_FNumeroColor = Color.Black;
		}

		/// <summary>
		/// These properties are hidden from the designer grid by Browsable(false), and their writes
		/// go through the setters above.
		/// </summary>
		[Browsable(false)]
		public bool NumeroVisible
		{
			get
			{
				bool result;
				result = VG_Fnumerovisible;
				return result;
			}
			set
			{
				SetNumeroVisible(value);
			}
		}

		[Browsable(false)]
		public int Numero
		{
			get
			{
				int result;
				result = VG_Fnumero;
				return result;
			}
			set
			{
				SetNumero(value);
			}
		}

		[Browsable(false)]
		public Color NumeroColor
		{
			get
			{
				Color result;
				result = VG_FNumeroColor;
				return result;
			}
			set
			{
				Setnumerocolor(value);
			}
		}

		[Browsable(false)]
		public bool Gradient
		{
			get
			{
				bool result;
				result = VG_FGradient;
				return result;
			}
			set
			{
				SetGradient(value);
			}
		}

		[Browsable(false)]
		public Color FondColor
		{
			get
			{
				Color result;
				result = VG_FBackColor;
				return result;
			}
			set
			{
				SetBackColor(value);
			}
		}

		/// <summary>
		/// Records ButtonE's type handle and returns a new ButtonE from the parameterless
		/// constructor on each CreateInstance call.
		/// </summary>
		[CLSCompliant(false), ComVisible(false)]
		public class ButtonE_ClassFactory : TypeFactory
		{
			public static ButtonE_ClassFactory Instance = new ButtonE_ClassFactory();
			public ButtonE_ClassFactory()
			{
			   FInstanceTypeHandle = typeof( ButtonE ).TypeHandle;
			}
			public virtual object CreateInstance()
			{
			   object Result = new ButtonE();
			   return Result;
			}
		}

		[StructLayout(LayoutKind.Auto)]
		internal struct tabint
		{
			public int cpos;
			public int cleft;
			public int ctop;
		}
	}
}
