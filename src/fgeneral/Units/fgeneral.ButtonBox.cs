/*
 * Draws small button faces into a PictureBox's bitmap and keeps each button's two-state value in
 * the box's BackColor. BOITEBTNGEN first reads the current state back from BackColor and decides
 * whether anything needs redrawing. When it does, it sizes the box, replaces its bitmap, paints a
 * frame and background shared by a group of button numbers, and then paints the glyph for the
 * exact number. Because the next call reads state back from BackColor, each drawing branch must
 * set BackColor to the value that later comparison expects.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace fgeneral.Units
{
	public sealed partial class fgeneral
	{
		/// <summary>
		/// NoBtn selects the glyph and its group (2–7, 8–9, 10–17, or 1 on its own). Mode 1 or 2
		/// asks for that state to be drawn. Any other Mode only queries the state and draws
		/// nothing. The return value is the requested state, or the current state for a query.
		/// </summary>
		internal static byte BOITEBTNGEN(PictureBox Xpicturebox, int NoBtn, byte Mode, byte Rotation, Font Xfont, Color CouleurActive)
		{
			Color
				lineColor = new Color(),
				highlightColor = new Color();
			Point[] list = null;
			Pen pen = null;
			Graphics graphics = null;
			SolidBrush solidBrush = null;
			byte result;
			// Stays 0 when the box has no image yet or NoBtn is outside 2–17, so a requested Mode
			// 1 or 2 never matches it and always leads to a redraw.
			byte currentState = 0;
			int height;
			int width;
			int offsetX;
			int offsetY;
			char letter;
			// Button 1 has no stored state: it is always drawn and always reports 1, whatever Mode
			// was passed.
			if (NoBtn == 1)
			{
				Mode = 1;
				result = 1;
			}
			else
			{
				if (Xpicturebox.Image != null)
				{
					if (NoBtn >= 2 && NoBtn <= 7)
					{
						// Example: NoBtn 3 with BackColor equal to the ARGB value -3942915 reads
						// as state 1. Any other BackColor reads as 2. Drawing in Mode 1 sets
						// exactly that value, so the state survives between calls.
						currentState = (byte)(Xpicturebox.BackColor == Color.FromArgb(-3942915) ? 1 : 2);
					}
					else if (NoBtn == 8 || NoBtn == 9)
					{
						currentState = (byte)(Xpicturebox.BackColor == Color.FromArgb(-44773) ? 1 : 2);
					}
					else if (NoBtn >= 10 && NoBtn <= 17)
					{
						// For 10–17 the marker is relative: matching the parent's BackColor means
						// state 1. Changing the parent's colour after drawing therefore flips the
						// value read back.
						if (Xpicturebox.BackColor == Xpicturebox.Parent.BackColor)
						{
							currentState = 1;
						}
						else
						{
							currentState = 2;
						}
					}
				}
				// Trace: current state 1, Mode 2 gives result 2 and Mode stays 2, so the button is
				// redrawn. Mode 1 instead gives result 1 and Mode becomes 0, so the method returns
				// early without touching the bitmap.
				if (Mode == 1 || Mode == 2)
				{
					result = Mode;
					if (Mode == currentState)
					{
						Mode = 0;
					}
				}
				else
				{
					// Query path: the stored state is returned (0 if no image exists) and the
					// early return below skips all drawing.
					Mode = 0;
					result = currentState;
				}
				if (Mode == 0)
				{
					return result;
				}
			}
			// Picks the box size in pixels. An unknown NoBtn returns here, after the state logic
			// but before the box is resized or repainted.
			switch (NoBtn)
			{
				case 1:
				case 2:
				case 3:
				case 4:
				case 5:
				case 6:
				case 7:
					height = 20;
					width = 20;
					break;
				case 8:
				case 14:
					height = 17;
					width = 17;
					break;
				case 9:
					height = 20;
					width = 20;
					break;
				case 10:
				case 11:
				case 12:
				case 13:
				case 15:
				case 16:
				case 17:
					height = 22;
					width = 22;
					break;
				default:
					return result;
			}
			Xpicturebox.Height = height;
			Xpicturebox.Width = width;
			// The previous bitmap is disposed before it is replaced, so repeated redraws do not
			// keep old images alive.
			if (Xpicturebox.Image != null)
			{
				Xpicturebox.Image.Dispose();
				Xpicturebox.Image = null;
			}
			Xpicturebox.Image = new Bitmap(width, height);
			graphics = Graphics.FromImage(Xpicturebox.Image);
			pen = new Pen(Color.Black);
			solidBrush = new SolidBrush(Color.Black);

			// Buttons 2–7 get a two-pixel frame and a filled interior. The fill colour also
			// becomes BackColor, which is what the state check above compares against.
			if (NoBtn >= 2 && NoBtn <= 7)
			{
				pen.Color = Color.FromArgb(-5461863);
				graphics.DrawRectangle(pen, 0, 0, width - 1, height - 1);
				pen.Color = Color.White;
				graphics.DrawRectangle(pen, 1, 1, width - 3, height - 3);
				if (Mode == 1)
				{
					Xpicturebox.BackColor = Color.FromArgb(-3942915);
					solidBrush.Color = Color.FromArgb(-3942915);
					graphics.FillRectangle(solidBrush, 2, 2, width - 4, height - 4);
					lineColor = Color.FromArgb(-11705979);
					// In state 1 the highlight strokes use the same colour as the glyph lines, so
					// the glyph looks thicker. In state 2 they use a separate colour and show as
					// an edge.
					highlightColor = lineColor;
				}
				else
				{
					Xpicturebox.BackColor = Color.FromArgb(-1250856);
					solidBrush.Color = Color.FromArgb(-1250856);
					graphics.FillRectangle(solidBrush, 2, 2, width - 4, height - 4);
					lineColor = Color.FromArgb(-5461863);
					highlightColor = Color.FromArgb(-1);
				}
			}
			else if (NoBtn == 8 || NoBtn == 9)
			{
				// Same frame as 2–7, but with a different active fill, which is the value the
				// state check for 8 and 9 compares against.
				pen.Color = Color.FromArgb(-5461863);
				graphics.DrawRectangle(pen, 0, 0, width - 1, height - 1);
				pen.Color = Color.White;
				graphics.DrawRectangle(pen, 1, 1, width - 3, height - 3);
				if (Mode == 1)
				{
					Xpicturebox.BackColor = Color.FromArgb(-44773);
					solidBrush.Color = Color.FromArgb(-44773);
					graphics.FillRectangle(solidBrush, 2, 2, width - 4, height - 4);
					lineColor = Color.FromArgb(-1);
					highlightColor = lineColor;
				}
				else
				{
					Xpicturebox.BackColor = Color.FromArgb(-1250856);
					solidBrush.Color = Color.FromArgb(-1250856);
					graphics.FillRectangle(solidBrush, 2, 2, width - 4, height - 4);
					lineColor = Color.FromArgb(-5461863);
					highlightColor = Color.FromArgb(-1);
				}
			}
			else if (NoBtn >= 10 && NoBtn <= 17)
			{
				// Buttons 10–17 get a raised frame: the outer edge and the inner edge are one
				// pixel apart, and white top and left lines sit over them. Button 14 shares this
				// frame at the smaller 17-pixel size.
				pen.Color = Color.FromArgb(-9343132);
				graphics.DrawRectangle(pen, 0, 0, width - 1, height - 1);
				pen.Color = Color.FromArgb(-5461863);
				graphics.DrawRectangle(pen, 0, 0, width - 2, height - 2);
				pen.Color = Color.White;
				graphics.DrawLine(pen, 0, 0, width - 2, 0);
				graphics.DrawLine(pen, 0, 0, 0, height - 2);
				if (Mode == 1)
				{
					// BackColor here only marks state. The drawn interior is filled with the same
					// colour in both states, so each glyph must show the state itself.
					Xpicturebox.BackColor = Xpicturebox.Parent.BackColor;
				}
				else
				{
					Xpicturebox.BackColor = Color.White;
				}
				solidBrush.Color = Color.FromArgb(-1250856);
				graphics.FillRectangle(solidBrush, 1, 1, width - 3, height - 3);
			}

			// The glyph is drawn over the frame. Coordinates are absolute pixels within the sizes
			// chosen above.
			switch (NoBtn)
			{
				case 1:
					// Button 1 takes the parent's colour and fills its whole bitmap with it, so
					// only the outlined shape with the red interior stands out.
					Xpicturebox.BackColor = Xpicturebox.Parent.BackColor;
					pen.Color = Color.Black;
					solidBrush.Color = Xpicturebox.Parent.BackColor;
					graphics.FillRectangle(solidBrush, 0, 0, width, height);
					graphics.DrawRectangle(pen, 8, 0, 4, 15);
					solidBrush.Color = Color.Red;
					graphics.FillRectangle(solidBrush, 9, 1, 2, 14);
					graphics.DrawLine(pen, 8, 15, 10, 19);
					graphics.DrawLine(pen, 10, 19, 12, 15);
					break;
				case 2:
					Xpicturebox.Text = "BTNUP";
					pen.Color = highlightColor;
					graphics.DrawLine(pen, 6, 12, 9, 9);
					graphics.DrawLine(pen, 9, 9, 12, 12);
					pen.Color = lineColor;
					graphics.DrawLine(pen, 6, 11, 9, 8);
					graphics.DrawLine(pen, 9, 8, 12, 11);
					graphics.DrawLine(pen, 5, 11, 9, 7);
					graphics.DrawLine(pen, 9, 7, 13, 11);
					break;
				case 3:
					Xpicturebox.Text = "BTNDOWN";
					pen.Color = highlightColor;
					graphics.DrawLine(pen, 5, 8, 9, 12);
					graphics.DrawLine(pen, 9, 12, 13, 8);
					pen.Color = lineColor;
					graphics.DrawLine(pen, 6, 8, 9, 11);
					graphics.DrawLine(pen, 9, 11, 12, 8);
					graphics.DrawLine(pen, 6, 7, 9, 10);
					graphics.DrawLine(pen, 9, 10, 12, 7);
					break;
				case 4:
					Xpicturebox.Text = "BTNPAGEUP";
					pen.Color = highlightColor;
					graphics.DrawLine(pen, 6, 9, 9, 6);
					graphics.DrawLine(pen, 9, 6, 12, 9);
					pen.Color = lineColor;
					graphics.DrawLine(pen, 6, 8, 9, 5);
					graphics.DrawLine(pen, 9, 5, 12, 8);
					graphics.DrawLine(pen, 5, 8, 9, 4);
					graphics.DrawLine(pen, 9, 4, 13, 8);
					pen.Color = highlightColor;
					graphics.DrawLine(pen, 6, 14, 9, 11);
					graphics.DrawLine(pen, 9, 11, 12, 14);
					pen.Color = lineColor;
					graphics.DrawLine(pen, 6, 13, 9, 10);
					graphics.DrawLine(pen, 9, 10, 12, 13);
					graphics.DrawLine(pen, 5, 13, 9, 9);
					graphics.DrawLine(pen, 9, 9, 13, 13);
					break;
				case 5:
					Xpicturebox.Text = "BTNPAGEDOWN";
					pen.Color = highlightColor;
					graphics.DrawLine(pen, 5, 5, 9, 9);
					graphics.DrawLine(pen, 9, 9, 13, 5);
					pen.Color = lineColor;
					graphics.DrawLine(pen, 6, 5, 9, 8);
					graphics.DrawLine(pen, 9, 8, 12, 5);
					graphics.DrawLine(pen, 6, 4, 9, 7);
					graphics.DrawLine(pen, 9, 7, 12, 4);
					pen.Color = highlightColor;
					graphics.DrawLine(pen, 5, 10, 9, 14);
					graphics.DrawLine(pen, 9, 14, 13, 10);
					pen.Color = lineColor;
					graphics.DrawLine(pen, 6, 10, 9, 13);
					graphics.DrawLine(pen, 9, 13, 12, 10);
					graphics.DrawLine(pen, 6, 9, 9, 12);
					graphics.DrawLine(pen, 9, 12, 12, 9);
					break;
				case 6:
					Xpicturebox.Text = "BTNDEBUT";
					pen.Color = highlightColor;
					graphics.DrawLine(pen, 6, 13, 9, 10);
					graphics.DrawLine(pen, 9, 10, 12, 13);
					graphics.DrawLine(pen, 5, 7, 13, 7);
					pen.Color = lineColor;
					graphics.DrawLine(pen, 5, 6, 13, 6);
					graphics.DrawLine(pen, 6, 12, 9, 9);
					graphics.DrawLine(pen, 9, 9, 12, 12);
					graphics.DrawLine(pen, 5, 12, 9, 8);
					graphics.DrawLine(pen, 9, 8, 13, 12);
					break;
				case 7:
					Xpicturebox.Text = "BTNFIN";
					pen.Color = highlightColor;
					graphics.DrawLine(pen, 5, 7, 9, 11);
					graphics.DrawLine(pen, 9, 11, 13, 7);
					graphics.DrawLine(pen, 5, 12, 13, 12);
					pen.Color = lineColor;
					graphics.DrawLine(pen, 5, 13, 13, 13);
					graphics.DrawLine(pen, 6, 7, 9, 10);
					graphics.DrawLine(pen, 9, 10, 12, 7);
					graphics.DrawLine(pen, 6, 6, 9, 9);
					graphics.DrawLine(pen, 9, 9, 12, 6);
					break;
				case 8:
				case 9:
					// offsetX moves the cross diagonally to centre it in the larger box. For NoBtn
					// 9 the first stroke runs from (7,8) to (12,13) instead of from (5,6) to
					// (10,11).
					if (NoBtn == 8)
					{
						Xpicturebox.Text = "BTNCROIX";
						offsetX = 0;
					}
					else
					{
						Xpicturebox.Text = "BTNGCROIX";
						offsetX = 2;
					}
					pen.Color = highlightColor;
					graphics.DrawLine(pen, 5 + offsetX, 6 + offsetX, 10 + offsetX, 11 + offsetX);
					graphics.DrawLine(pen, 6 + offsetX, 11 + offsetX, 11 + offsetX, 6 + offsetX);
					pen.Color = lineColor;
					graphics.DrawLine(pen, 5 + offsetX, 5 + offsetX, 11 + offsetX, 11 + offsetX);
					graphics.DrawLine(pen, 6 + offsetX, 5 + offsetX, 11 + offsetX, 10 + offsetX);
					graphics.DrawLine(pen, 5 + offsetX, 11 + offsetX, 11 + offsetX, 5 + offsetX);
					graphics.DrawLine(pen, 5 + offsetX, 10 + offsetX, 10 + offsetX, 5 + offsetX);
					break;
				case 10:
					// Button 10 draws two four-point polygons that share the edge between (5,10)
					// and (9,14). Only the second polygon changes colour with Mode, and the
					// single-pixel fills at the end repaint two of its corners in the background
					// colour.
					list = new Point[]
					{
						new Point(5, 10),
						new Point(14, 1),
						new Point(18, 5),
						new Point(9, 14)
					};
					solidBrush.Color = Color.White;
					graphics.FillPolygon(solidBrush, list);
					list = new Point[]
					{
						new Point(1, 14),
						new Point(5, 10),
						new Point(9, 14),
						new Point(5, 18)
					};
					if (Mode == 1)
					{
						solidBrush.Color = Color.Red;
					}
					else
					{
						solidBrush.Color = Color.FromArgb(-9343132);
					}
					graphics.FillPolygon(solidBrush, list);
					if (Mode == 1)
					{
						pen.Color = Color.Red;
					}
					else
					{
						pen.Color = Color.FromArgb(-9343132);
					}
					graphics.DrawLine(pen, 5, 18, 9, 14);
					pen.Color = Color.FromArgb(-9343132);
					graphics.DrawLine(pen, 5, 10, 14, 1);
					graphics.DrawLine(pen, 14, 1, 18, 5);
					graphics.DrawLine(pen, 18, 5, 9, 14);
					graphics.DrawLine(pen, 10, 5, 14, 9);
					pen.Color = Color.Black;
					graphics.DrawLine(pen, 9, 14, 5, 10);
					graphics.DrawLine(pen, 7, 17, 18, 6);
					pen.Color = Color.White;
					graphics.DrawLine(pen, 7, 18, 18, 7);
					solidBrush.Color = Color.FromArgb(-1250856);
					graphics.FillRectangle(solidBrush, 5, 18, 1, 1);
					graphics.FillRectangle(solidBrush, 1, 14, 1, 1);
					break;
				case 11:
				case 13:
					// Buttons 11 and 13 are drawn by the same code. They differ only in the active
					// fill colour, which is applied to both the outer and the centre ellipse.
					if (Mode == 1)
					{
						if (NoBtn == 11)
						{
							solidBrush.Color = Color.Yellow;
						}
						else
						{
							solidBrush.Color = Color.FromArgb(-3942915);
						}
					}
					else
					{
						solidBrush.Color = Color.FromArgb(-1250856);
					}
					graphics.FillEllipse(solidBrush, 2, 2, 16, 16);
					if (Mode == 1)
					{
						pen.Color = Color.White;
						// The white ring one pixel outside the ellipse is drawn only in state 1.
						graphics.DrawEllipse(pen, 1, 1, 18, 18);
					}
					if (Mode == 1)
					{
						pen.Color = Color.Black;
					}
					else
					{
						pen.Color = Color.FromArgb(-5461863);
					}
					graphics.DrawEllipse(pen, 2, 2, 16, 16);
					graphics.DrawLine(pen, 10, 4, 10, 16);
					graphics.DrawLine(pen, 6, 14, 14, 6);
					graphics.DrawLine(pen, 6, 6, 14, 14);
					graphics.DrawLine(pen, 4, 10, 15, 10);
					if (Mode == 1)
					{
						if (NoBtn == 11)
						{
							solidBrush.Color = Color.Yellow;
						}
						else
						{
							solidBrush.Color = Color.FromArgb(-3942915);
						}
					}
					else
					{
						solidBrush.Color = Color.FromArgb(-1250856);
					}
					graphics.FillEllipse(solidBrush, 7, 7, 6, 6);
					break;
				case 12:
					// Button 12 fills a ring and then covers its middle, then blanks a rectangle
					// at the right. The triangle drawn afterwards sits in that blanked gap, offset
					// by (10,2).
					if (Mode == 1)
					{
						solidBrush.Color = Color.Green;
					}
					else
					{
						solidBrush.Color = Color.FromArgb(-1250856);
					}
					graphics.FillEllipse(solidBrush, 3, 3, 14, 14);
					solidBrush.Color = Color.FromArgb(-1250856);
					graphics.FillEllipse(solidBrush, 5, 5, 10, 10);
					pen.Color = Color.FromArgb(-1250856);
					graphics.FillEllipse(solidBrush, 5, 5, 10, 10);
					if (Mode == 1)
					{
						pen.Color = Color.Black;
					}
					else
					{
						pen.Color = Color.FromArgb(-5461863);
					}
					graphics.DrawEllipse(pen, 3, 3, 14, 14);
					if (Mode != 1)
					{
						pen.Color = Color.FromArgb(-5461863);
						graphics.DrawEllipse(pen, 5, 5, 10, 10);
					}
					pen.Color = Color.White;
					graphics.DrawEllipse(pen, 6, 6, 8, 8);
					solidBrush.Color = Color.FromArgb(-1250856);
					graphics.FillRectangle(solidBrush, 10, 8, 10, 5);
					offsetX = 10;
					offsetY = 2;
					list = new Point[]
					{
						new Point(offsetX + 1, offsetY + 8),
						new Point(offsetX + 8, offsetY + 1),
						new Point(offsetX + 8, offsetY + 8)
					};
					if (Mode == 1)
					{
						solidBrush.Color = Color.Green;
					}
					else
					{
						solidBrush.Color = Color.FromArgb(-5461863);
					}
					graphics.FillPolygon(solidBrush, list);
					if (Mode == 1)
					{
						pen.Color = Color.Black;
					}
					else
					{
						pen.Color = Color.FromArgb(-5461863);
					}
					pen.Color = Color.White;
					graphics.DrawLine(pen, offsetX + 8, offsetY + 1, offsetX + 8, offsetY + 8);
					graphics.DrawLine(pen, offsetX + 8, offsetY + 8, offsetX + 1, offsetY + 8);
					break;
				case 14:
				case 15:
					// Button 15 shifts the same two-column mark 3 pixels right and 2 down, to
					// centre it in the 22-pixel box instead of the 17-pixel box used by 14.
					if (Mode == 1)
					{
						pen.Color = Color.Blue;
					}
					else
					{
						pen.Color = Color.FromArgb(-5461863);
					}
					if (NoBtn == 14)
					{
						offsetX = 0;
					}
					else
					{
						offsetX = 3;
					}
					if (NoBtn == 14)
					{
						offsetY = 0;
					}
					else
					{
						offsetY = 2;
					}
					graphics.DrawLine(pen, 7 + offsetX, 3 + offsetY, 7 + offsetX, 4 + offsetY);
					graphics.DrawLine(pen, 8 + offsetX, 3 + offsetY, 8 + offsetX, 4 + offsetY);
					graphics.DrawLine(pen, 7 + offsetX, 6 + offsetY, 7 + offsetX, 12 + offsetY);
					graphics.DrawLine(pen, 8 + offsetX, 6 + offsetY, 8 + offsetX, 12 + offsetY);
					break;
				case 16:
					if (Mode == 1)
					{
						pen.Color = Color.Green;
					}
					else
					{
						pen.Color = Color.FromArgb(-5461863);
					}
					graphics.DrawLine(pen, 9, 4, 9, 16);
					graphics.DrawLine(pen, 10, 4, 10, 16);
					graphics.DrawLine(pen, 11, 4, 11, 16);
					graphics.DrawLine(pen, 4, 9, 16, 9);
					graphics.DrawLine(pen, 4, 10, 16, 10);
					graphics.DrawLine(pen, 4, 11, 16, 11);
					break;
				case 17:
					// The first character of Text is drawn. An empty Text becomes "?" and is
					// written back, so later calls find the same letter.
					if (!string.IsNullOrEmpty(Xpicturebox.Text))
					{
						letter = Xpicturebox.Text[0];
					}
					else
					{
						letter = '?';
						Xpicturebox.Text = letter.ToString();
					}
					if (Mode == 1)
					{
						try
						{
							solidBrush.Color = CouleurActive;
						}
						catch (Exception)
						{
							solidBrush.Color = Color.Blue;
						}
					}
					else
					{
						solidBrush.Color = Color.FromArgb(-5461863);
					}
					if (Xfont != null)
					{
						try
						{
							Font font = CHANGEFONTSTYLE(Xfont, 0f, FontStyle.Bold);
							Size size = TAILLETEXTE(letter.ToString(), font, true);
							// Centres the letter and then moves it up and left by one pixel.
							// Example: height 22 and text height 15 give (22−15)/2 = 3.5, which
							// rounds to 4, so the top is 3.
							int textTop = (int)((long)Math.Round((height - size.Height) / 2d) - 1L);
							int textLeft = (int)((long)Math.Round((width - size.Width) / 2d) - 1L);
							// Keeps the letter at least one pixel inside the frame when the text
							// is as large as the box or larger.
							if (textTop <= 0)
							{
								textTop = 1;
							}
							if (textLeft <= 0)
							{
								textLeft = 1;
							}
							graphics.DrawString(letter.ToString(), font, solidBrush, (float)textLeft, (float)textTop);
							font.Dispose();
						}
						catch (Exception)
						{
						}
					}
					break;
			}
			// The Graphics object, pen and brush are created once per redraw and disposed here.
			// Early returns above happen before they are created.
			if (graphics != null)
			{
				graphics.Dispose();
			}
			if (pen != null)
			{
				pen.Dispose();
			}
			if (solidBrush != null)
			{
				solidBrush.Dispose();
			}
			// Forces an immediate repaint, so the new bitmap is visible before the caller
			// continues.
			Xpicturebox.Update();
			return result;
		}
	}
}
