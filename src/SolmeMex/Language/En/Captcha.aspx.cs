/*
 * Builds a GIF captcha image and stores its expected answer in session. Page_Load draws a few
 * random lines and a rectangle on a 130x80 white bitmap, then fills the canvas with a hatch
 * pattern in a random light color. It then picks a number with a cryptographic generator, writes
 * it as hex text in black, and saves the lowercase form under "CaptchaVerify". The bitmap is
 * written straight to the response stream as GIF.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Drawing;
using System.IO;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Security.Cryptography;

namespace NorsaLor.Language.En
{
	public class Captcha : System.Web.UI.Page
	{
		protected HtmlForm form1;

		protected void Page_Load(object sender, EventArgs e)
		{
			Bitmap objBMP =  new System.Drawing.Bitmap(130, 80);
			Graphics objGraphics =  System.Drawing.Graphics.FromImage(objBMP);
			objGraphics.Clear(Color.White);
			Random objRandom = new Random();
			// Coordinates come from System.Random, so line and rectangle positions change on every
			// request; some ranges reach past the 130x80 bitmap and are clipped.
			objGraphics.DrawLine(Pens.Black, objRandom.Next(0, 50), objRandom.Next(10, 30), objRandom.Next(0, 200), objRandom.Next(0, 50));
			objGraphics.DrawRectangle(Pens.Blue, objRandom.Next(0, 20), objRandom.Next(0, 20), objRandom.Next(50, 80), objRandom.Next(0, 20));
			objGraphics.DrawLine(Pens.Blue, objRandom.Next(0, 20), objRandom.Next(10, 50), objRandom.Next(100, 200), objRandom.Next(0, 80));
			// For Hatch Brush START
			Brush objBrush = null;
			HatchStyle[] arrHatchStyle = new HatchStyle[] { HatchStyle.BackwardDiagonal, HatchStyle.Cross, 
						HatchStyle.DashedDownwardDiagonal, HatchStyle.DashedHorizontal, HatchStyle.DashedUpwardDiagonal, 
						HatchStyle.DashedVertical, HatchStyle.DiagonalBrick, HatchStyle.DiagonalCross, 
						HatchStyle.Divot, HatchStyle.DottedDiamond, HatchStyle.DottedGrid, HatchStyle.ForwardDiagonal,
						HatchStyle.Horizontal, HatchStyle.HorizontalBrick, HatchStyle.LargeCheckerBoard, HatchStyle.LargeConfetti, 
						HatchStyle.Cross, HatchStyle.LightDownwardDiagonal, HatchStyle.LightHorizontal};
			RectangleF Rect = new RectangleF(0, 0, 300, 300);
			// The index is drawn from 0 to 15, so only the first 16 of the 19 styles can be
			// chosen. Each color channel is at least 100, which keeps the pattern light behind the
			// black text.
			objBrush = new HatchBrush(arrHatchStyle[objRandom.Next((arrHatchStyle.Length) - 3)], Color.FromArgb(objRandom.Next(100, 255), objRandom.Next(100, 255), objRandom.Next(100, 255)), Color.White);
			objGraphics.FillRectangle(objBrush, Rect);
			// For Hatch Brush END
			byte[] randomBytes = new byte[4];
			using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
			{
				rng.GetBytes(randomBytes);
			}
			// The remainder is 0 to 8999998, so the number runs from 1000000 to 9999998. For
			// example, random bytes giving 0 yield 1000000.
			int captchaNumber = 1000000 + (int)(BitConverter.ToUInt32(randomBytes, 0) % 8999999u);
			// Upper-case hex, so 1000000 becomes "F4240" and 9999998 becomes "98967E", giving five
			// or six characters.
			string TextValue = string.Format("{0:X}", captchaNumber);
			// The lowercase copy, for example "f4240", is what the session keeps; the image shows
			// the upper-case text.
			Session.Add("CaptchaVerify", TextValue.ToLower());
			Font objFont =  new System.Drawing.Font("Courier New", 15, FontStyle.Bold);
			objGraphics.DrawString(TextValue, objFont, Brushes.Black, 20, 20);
			objBMP.Save(Response.OutputStream, ImageFormat.Gif);
		}
	}
}
