/*
 * Shows a settings panel on a fixed 1280x720 layout. The player moves a cursor over three rows,
 * changes volume and ball count with left and right, and resizes a screen border with the right
 * thumbstick. The constructor picks the mode from flag, and LoadContent reads the current values
 * from the screen manager and lays out the box. HandleInput changes the values and writes volume
 * and ball count back to the manager at once. Update records which rectangle the mouse is over,
 * and Draw renders the panel and border and writes the border edges back to the manager every
 * frame. Accepted or Cancelled is raised before the screen exits.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
#endregion

namespace fenlafen {
	/// <summary>
	/// A message box screen, used to adjust the audio, ball and
	/// screen border settings.
	/// </summary>
	internal class MessageBox1: GameScreen {
		#region Events
		/// <summary>
		/// Event raised when the user selects ok.
		/// </summary>
		public event EventHandler<PlayerIndexEventArgs> Accepted;

		/// <summary>
		/// Event raised when the user cancels the message box.
		/// </summary>
		public event EventHandler<PlayerIndexEventArgs> Cancelled;
		#endregion
		public event EventHandler<PlayerIndexEventArgs> downloadCancel;
		public event EventHandler<PlayerIndexEventArgs> Response1;
		public event EventHandler<PlayerIndexEventArgs> Response2;
		public event EventHandler<PlayerIndexEventArgs> Response3;
		public event EventHandler<PlayerIndexEventArgs> Response4;
		public event EventHandler<PlayerIndexEventArgs> Response5;
		public event EventHandler<PlayerIndexEventArgs> Response6;
		public event EventHandler<PlayerIndexEventArgs> Response7;
		int totaldots;
		/// <summary>
		/// Name of the rectangle under the mouse. Update resets it to "none" and recomputes it;
		/// HandleInput compares it to "YES" and "NO" on a fresh left click.
		/// </summary>
		string whichButton = "none";
		Rectangle goldRod;
		Rectangle goldButton;
		/// <summary>
		/// Mouse hit boxes. Draw rebuilds yesRect and noRect each frame, while okRect and arrRect
		/// keep zero size, which queryButton's strict comparisons can never match.
		/// </summary>
		Rectangle yesRect = new Rectangle(0, 0, 0, 0);
		Rectangle noRect = new Rectangle(0, 0, 0, 0);
		Rectangle okRect = new Rectangle(0, 0, 0, 0);
		Rectangle arrRect = new Rectangle(0, 0, 0, 0);
		Rectangle meter = new Rectangle(164, 289, 362, 48);
		Rectangle meterColor = new Rectangle(164, 346, 362, 48);
		Rectangle pointer1 = new Rectangle(1095, 32, 20, 30);
		Rectangle pointer2 = new Rectangle(1071, 32, 20, 30);
		Rectangle arrows = new Rectangle(541, 289, 39, 84);
		private String message;
		private string messone;
		private string ipaddress;
		private string myname;
		private bool includeYesNo;
		private bool includeMeter;
		private int flag;
		private SpriteFont squarefont;
		private SpriteBatch spriteBatch;
		private SpriteFont font;
		ScreenManager sc;
		Vector2 viewportSize;
		Vector2 textSize;
		Vector2 textPosition;
		int hPad;
		int vPad;
		float mywidth;
		float myhite;
		float left;
		float top;
		float right;
		float bottom;
		float middle;
		float midhite;
		/// <summary>
		/// Three source frames of the cursor dot on menuBlob, which Draw cycles every 10 frames.
		/// </summary>
		Rectangle[] dot1 = new Rectangle[] {
			new Rectangle(23, 22, 28, 28),
			new Rectangle(23, 62, 28, 28),
			new Rectangle(23, 97, 28, 28)
		};
		Rectangle menuSlate;
		Rectangle cornerR;
		Rectangle borderR;
		bool lastwasdot=true;
		int textgap=10;
		bool includeBG=true;
		Vector2 mm=Vector2.Zero;
		Rectangle backgroundRectangle;
		Rectangle topRect, botRect, leftRect, rightRect;
		Rectangle cornA, cornB, cornC, cornD;
		/// <summary>
		/// val2 is the volume step from 1 to 10 and val3 the ball count from 1 to 5; both are
		/// loaded from and written back to the screen manager.
		/// </summary>
		int val1, val2, val3,max;
		/// <summary>
		/// Fraction of the screen width and height inside the border, kept between 0.6 and 1.0 by
		/// HandleInput.
		/// </summary>
		float percX=100, percY=100;
		float currentNum;
		/// <summary>
		/// Counts Update calls and drives the corner pulse and the dot animation.
		/// </summary>
		int myframe;
		/// <summary>
		/// Number of rows the cursor can reach; it is set only in mode 1.
		/// </summary>
		int selects;
		GamePadState gamestate, prevstate;
		KeyboardState prevKeys;
		KeyboardState keyState;
		MouseState prevMouse;
		MouseState mouseState;
		#region Initialization

		/// <summary>
		/// Mode 1 replaces the passed text with the three setting rows plus a trailing blank line,
		/// which LoadContent measures to size the box. Mode 2 keeps the passed text and hides the
		/// save and cancel prompts. Zero transition times make the screen appear and leave at once.
		/// </summary>
		public MessageBox1(String messagex, int flag) {
			this.flag = flag;
			message = messagex;
			if( flag == 1 ) { // INPUT
				message  = "video      rightstick\n";
				message += "audio     01\n";
				message += "balls     05\n";
				includeYesNo = true;
				includeBG = true;
				textgap = 10;
				message += "\n";
				selects=3;
			}
			if( flag == 2 ) { // INPUT
				includeYesNo = false;
				includeBG = true;
				textgap = 10;
			}
			IsPopup = false;
			TransitionOnTime = TimeSpan.FromSeconds(0.0);
			TransitionOffTime = TimeSpan.FromSeconds(0.0);
		}
		#endregion
		#region Handle Input
		/// <summary>
		/// Responds to user input, accepting or cancelling the message box.
		/// </summary>
		public override void HandleInput(InputState input) {
			PlayerIndex playerIndex;
			// Without a controlling player the gamepad states are never read, so the thumbstick
			// stays at zero and the border does not move.
			if( ControllingPlayer.HasValue ) {
				int thisone = (int)ControllingPlayer.Value;
				gamestate = input.CurrentGamePadStates[thisone];
				prevstate = input.LastGamePadStates[thisone];
			}

			// Previous and current keyboard and mouse states are kept, so a click counts only on
			// the frame the left button goes from released to pressed.
			prevKeys = keyState;
			keyState = Keyboard.GetState();
			prevMouse = mouseState;
			mouseState = Mouse.GetState();
			if( flag == 1 ) { // INPUT
				// Save is a menu select, or a fresh click while whichButton is "YES". whichButton
				// comes from Update testing the rectangles placed by the previous Draw, so the
				// mouse test uses last frame's layout. If the select query fails, playerIndex
				// still holds the value from its out parameter.
				if( input.IsMenuSelect(ControllingPlayer, out playerIndex) || mouseState.LeftButton == ButtonState.Pressed && prevMouse.LeftButton == ButtonState.Released && whichButton == "YES" ) {
					// Raise the accepted event, then exit the message box.
					if( Accepted != null )
						Accepted(this, new PlayerIndexEventArgs(playerIndex));
					ExitScreen();
				} else if( input.IsMenuCancel(ControllingPlayer, out playerIndex) || mouseState.LeftButton == ButtonState.Pressed && prevMouse.LeftButton == ButtonState.Released && whichButton == "NO" ) {
					// Raise the cancelled event, then exit the message box.
					if( Cancelled != null )
						Cancelled(this, new PlayerIndexEventArgs(playerIndex));
					ExitScreen();
				}
				// Moving the cursor plays the click at the current volume sc.ev. The clamp after
				// both tests keeps sc.myindex in 1..selects, so pressing up on row 1 leaves it on
				// row 1.
				if( input.IsMenuUp(ControllingPlayer, out playerIndex) ) {
					sc.myindex--;
					sc.click.Play(sc.ev, 0, 0);
				}
				if( input.IsMenuDown(ControllingPlayer, out playerIndex) ) {
					sc.myindex++;
					sc.click.Play(sc.ev, 0, 0);
				}
				sc.myindex = (int)MathHelper.Clamp(sc.myindex, 1, selects);
				// Left and right change only the row the cursor is on: row 2 is volume and row 3
				// is ball count.
				if( input.IsMenuRight(ControllingPlayer, out playerIndex) ) {
					if( sc.myindex == 2 ) {
						val2++;
						val2 = (int)MathHelper.Clamp(val2, 1, 10);
						// Volume grows with the square of the step, e.g. val2 = 5 gives 25/100 =
						// 0.25 and val2 = 10 gives 1.0. The select sound then plays at the new
						// volume as feedback.
						sc.ev = (val2 * val2) / 100.0f;
						sc.select.Play(sc.ev, 0, 0);
					}
					if( sc.myindex == 3 ) {
						val3++;
						val3 = (int)MathHelper.Clamp(val3, 1, 5);
						sc.df = val3;
						sc.select.Play(sc.ev, 0, 0);
					}
				}
				if( input.IsMenuLeft(ControllingPlayer, out playerIndex) ) {
					if( sc.myindex == 2 ) {
						val2--;
						val2 = (int)MathHelper.Clamp(val2, 1, 10);
						sc.ev = (val2 * val2) / 100.0f;
						sc.select.Play(sc.ev, 0, 0);
					}
					if( sc.myindex == 3 ) {
						val3--;
						val3 = (int)MathHelper.Clamp(val3, 1, 5);
						sc.df = val3;
						sc.select.Play(sc.ev, 0, 0);
					}
				}
				// The right stick moves the border on every call, whatever row is selected. Full
				// deflection changes a fraction by 1/60 per call, so going from 1.0 to 0.6 takes
				// 24 calls. Pushing right lowers percX and narrows the border; pushing up raises
				// percY and makes it taller.
				percX -= gamestate.ThumbSticks.Right.X / 60.0f;
				percY += gamestate.ThumbSticks.Right.Y / 60.0f;
				percX = MathHelper.Clamp(percX, 0.6f, 1.0f);
				percY = MathHelper.Clamp(percY, 0.6f, 1.0f);
			}
		}
		#endregion
		#region Update and Draw
		public override void LoadContent() { 
			sc = ScreenManager;
			// The cursor starts on row 1 each time the panel loads.
			sc.myindex = 1;
			sc.myindex = (int)MathHelper.Clamp(sc.myindex, 1, selects);

			font = sc.terminal;
			squarefont = sc.squarefont;
			if( flag == 1 ) { // INPUT
				val1 = 1;
				// Inverts ev = val2²/100: ev 0.25 gives sqrt 0.5, times 10 = 5. The small addition
				// makes up for float rounding (ev 0.01 gives 0.99999), then the cast truncates.
				val2 = (int)(Math.Sqrt(sc.ev) * 10.0f + 0.01f);
				val3 = sc.df;
			}
			// Inverts what Draw writes in every mode. sc.siders = 640 - percX*640 + 5, so siders 69
			// gives percX = 1 - 64/640 = 0.9; sc.topper works the same way over 360.
			percX = 1.0f - ((sc.siders - 5) / 640f);
			percY = 1.0f - ((sc.topper - 5) / 360f);
			menuSlate = new Rectangle(114, 12, 480, 244);
			cornerR = new Rectangle(139, 433, 88, 88);
			borderR = new Rectangle(9, 457, 100, 64);
			spriteBatch = ScreenManager.SpriteBatch;
			char[] delimiterChars = { '\r', '\n' };
			// ct counts split pieces, not visible lines: mode 1's text ends in two line breaks, so
			// it splits into five pieces, three of them non-empty.
			string[] pieces = message.Split(delimiterChars);
			int ct = pieces.Length;
			// The layout assumes a fixed 1280x720 screen rather than the real viewport.
			viewportSize = new Vector2(1280, 720);
			textSize = font.MeasureString(message);
			textPosition = (viewportSize / 2) - (textSize / 2);
			// Each piece adds textgap of height, so the text is raised by half of that total to
			// stay centered.
			textPosition.Y -= ct * textgap / 2;
			hPad = 80;
			vPad = 30;
			mywidth = (int)(textSize.X) + (hPad * 2);
			myhite = (int)(textSize.Y) + (vPad * 2) + (ct * textgap);
			left = (int)textPosition.X - hPad;
			top = (int)textPosition.Y - vPad;
			// The top taken from the text is overwritten so the box is centered vertically. For
			// example, a text height of 100 with five pieces gives a height of 100 + 60 + 50 = 210
			// and a top of 360 - 105 = 255.
			top = (viewportSize.Y / 2) - (myhite / 2);
			right = (left + mywidth);
			bottom = (top + myhite);
			middle = viewportSize.X / 2;
			midhite = viewportSize.Y / 2;
			int t = 30;
			backgroundRectangle = new Rectangle((int)left, (int)top, (int)mywidth, (int)myhite);
			topRect = new Rectangle((int)middle, (int)top, (int)mywidth, t);
			botRect = new Rectangle((int)middle, (int)bottom, (int)mywidth, t);
			leftRect = new Rectangle((int)left, (int)midhite, (int)myhite, t);
			rightRect = new Rectangle((int)right, (int)midhite, (int)myhite, t);
			int v = 60;
			// Corner sprites of 60 pixels square are placed at the box corners; Draw rotates them.
			cornA = new Rectangle((int)left, (int)top, v, v);
			cornB = new Rectangle((int)right, (int)top, v, v);
			cornC = new Rectangle((int)left, (int)bottom, v, v);
			cornD = new Rectangle((int)right, (int)bottom, v, v);
		}
		public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen) { 
			myframe++;
			mm.X = mouseState.X;
			mm.Y = mouseState.Y;
			// whichButton is reset before testing so it reads "none" when the mouse is over
			// nothing; where rectangles overlap, the later test wins. mm holds the mouse position
			// read by the last HandleInput.
			whichButton = "none";
			queryButton(yesRect, "YES");
			queryButton(okRect, "OKAY");
			queryButton(noRect, "NO");
			queryButton(arrRect, "ARROW");
			base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
		}
		/// <summary>
		/// Draws the message box.
		/// </summary>
		public override void Draw(GameTime gameTime) { 
			sc.FadeBackBufferToBlack(TransitionAlpha);
			Color col = new Color(255, 255, 255, (int)TransitionAlpha);
			Color blacker = new Color(30, 30, 30, (int)TransitionAlpha);
			spriteBatch.Begin();
			if( includeBG ) {
				spriteBatch.Draw(ScreenManager.menuBlob, backgroundRectangle, menuSlate, col);
				float jig = 0.4f;
				// The corner origin is 20% of the sprite for 33 of every 70 frames and 40%
				// otherwise, which makes the corners pulse.
				if( myframe % 70 < 33 )
					jig = 0.2f;
				// Each corner is the same sprite rotated by about 0, π/2, -π/2 and π around that
				// origin.
				spriteBatch.Draw(ScreenManager.menuBlob, cornA, cornerR, col, 0, new Vector2(cornerR.Width * jig, cornerR.Height * jig), SpriteEffects.None, 0);
				spriteBatch.Draw(ScreenManager.menuBlob, cornB, cornerR, col, 1.57f, new Vector2(cornerR.Width * jig, cornerR.Height * jig), SpriteEffects.None, 0);
				spriteBatch.Draw(ScreenManager.menuBlob, cornC, cornerR, col, -1.57f, new Vector2(cornerR.Width * jig, cornerR.Height * jig), SpriteEffects.None, 0);
				spriteBatch.Draw(ScreenManager.menuBlob, cornD, cornerR, col, 3.14f, new Vector2(cornerR.Width * jig, cornerR.Height * jig), SpriteEffects.None, 0);
			}
			// Mode 1's rows are redrawn with blank space in place of the numbers, which are drawn
			// separately at x = 700. This overwrites the message measured in LoadContent.
			if( flag == 1 ) { // INPUT
				message  = "video   rightstick\n";
				message += "audio                    \n";
				message += "balls                   \n";
			}
			float[] indies = new float[8];
			char[] delimiterChars = { '\r', '\n' };
			string[] ss = message.Split(delimiterChars);
			for( int k = 0; k < ss.Length; k++ ) {
				float hh = viewportSize.X / 2 - font.MeasureString(ss[k]).X / 2;
				// Row spacing divides the height measured in LoadContent by this split's count,
				// four pieces here, and adds textgap.
				float yy = (10) + (textPosition.Y) + (textSize.Y / (ss.Length) + textgap) * k;
				// Two dark copies offset down and right form a shadow before the white text is
				// drawn.
				spriteBatch.DrawString(font, ss[k], new Vector2(hh + 3, yy + 1), blacker);
				spriteBatch.DrawString(font, ss[k], new Vector2(hh + 1, yy + 2), blacker);
				spriteBatch.DrawString(font, ss[k], new Vector2(hh + 0, yy + 0), col);
				// indies is 1-based, so sc.myindex, from 1 to 3, picks the row's y directly.
				indies[k + 1] = yy;
			}
			// The numbers are centered on fixed points so they sit beside the audio and balls
			// rows.
			spriteBatch.DrawString(font, val2.ToString(), new Vector2(700, 348 - 8), Color.White, 0, font.MeasureString(val2.ToString()) / 2, 1, SpriteEffects.None, 0);
			spriteBatch.DrawString(font, val3.ToString(), new Vector2(700, 348 + 28), Color.White, 0, font.MeasureString(val3.ToString()) / 2, 1, SpriteEffects.None, 0);
			if( includeYesNo ) {
				string yeser = "A";
				string noer = "B";
				string words = " save          cancel";
				// pen ends up 10 pixels right of the centered prompt's left edge, and above the
				// box bottom by vPad, 8 and half the width of the B glyph.
				Vector2 pen = new Vector2(textPosition.X + textSize.X / 2 - 15, bottom - vPad);
				pen.X = 10 + (viewportSize.X / 2) - font.MeasureString(words).X / 2;
				pen.Y -= 8 + squarefont.MeasureString(noer).X / 2;
				// The save hit box is 100 by 30 at the A glyph; the cancel box sits 14.2 space
				// widths to the right, at the B glyph.
				yesRect = new Rectangle((int)(pen.X - 1), (int)(pen.Y), 100, 30);
				float ff = 0.8f;
				spriteBatch.DrawString(squarefont, yeser, pen, col, 0, Vector2.Zero, ff, SpriteEffects.None, 0);
				pen.X = 10 + (viewportSize.X / 2) - font.MeasureString(words).X / 2 + font.MeasureString(" ").X * 14.2f;
				noRect = new Rectangle((int)pen.X - 1, (int)pen.Y, 100, 30);
				spriteBatch.DrawString(squarefont, noer, pen, col, 0, Vector2.Zero, ff, SpriteEffects.None, 0);
				pen.X = 10 + (viewportSize.X / 2);

				// The prompt words are drawn centered on the screen at scale 0.8, moved back down
				// by the same half glyph width.
				pen.Y += squarefont.MeasureString(noer).X / 2;
				spriteBatch.DrawString(font, words, pen, col, 0, new Vector2(font.MeasureString(words).X / 2, font.MeasureString(words).Y / 2), ff, SpriteEffects.None, 0);
			}
			// q steps through the three dot frames every 10 updates. The dots bracket the selected
			// row, with the right one mirrored.
			int q = (myframe / 10) % 3;
			spriteBatch.Draw(sc.menuBlob, new Vector2(left + 30, indies[sc.myindex]), dot1[q], Color.White, 0, Vector2.Zero, 1.0f, SpriteEffects.None, 0);
			spriteBatch.Draw(sc.menuBlob, new Vector2(right - 35 - dot1[q].Width, indies[sc.myindex]), dot1[q], Color.White, 0, Vector2.Zero, 1.0f, SpriteEffects.FlipHorizontally, 0);
			spriteBatch.End();

			// The border is four bars, each a small menuBlob strip stretched by a matrix with
			// point sampling. The sides are 5 texels tall scaled by percY*144, giving 720*percY
			// pixels centered vertically. With percX at 0.9, xx = 64 and sc.siders becomes 69.
			float xx = 640.0f - (percX * 640.0f);
			Matrix m2 = Matrix.CreateScale(1.0f, percY * 144, 1) * Matrix.CreateTranslation(xx, 360.0f - (percY * 360.0f), 0);
			sc.siders = xx + 5;
			spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.PointClamp, null, null, null, m2);
			spriteBatch.Draw(sc.menuBlob, new Vector2(0, 0), new Rectangle(0, 0, 12, 5), Color.White);
			spriteBatch.End();
			// The right bar mirrors the left at 1275 - xx and is drawn 6 pixels left of its
			// origin.
			m2 = Matrix.CreateScale(1.0f, percY * 144, 1) * Matrix.CreateTranslation(1275.0f - xx, 360.0f - (percY * 360.0f), 0);
			spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.PointClamp, null, null, null, m2);
			spriteBatch.Draw(sc.menuBlob, new Vector2(-6, 0), new Rectangle(0, 0, 12, 5), Color.White);
			spriteBatch.End();

			float yy2 = 360f - (percY * 360.0f);
			// The top and bottom strips are 5 texels wide scaled by percX*256, giving 1280*percX
			// pixels that start at the same x as the left bar.
			m2 = Matrix.CreateScale(percX * 256, 1.0f, 1) * Matrix.CreateTranslation(640.0f - (percX * 640.0f), yy2, 0);
			spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.PointClamp, null, null, null, m2);
			spriteBatch.Draw(sc.menuBlob, new Vector2(0, 0), new Rectangle(0, 0, 5, 12), Color.White);
			spriteBatch.End();
			// The edges are written back every frame, so the manager holds the border currently
			// shown. percY 1 gives topper 5 and bottomer 715; percY 0.6 gives 149 and 571.
			sc.bottomer = 715f - yy2;
			sc.topper = yy2 + 5;
			m2 = Matrix.CreateScale(percX * 256, 1.0f, 1) * Matrix.CreateTranslation(640.0f - (percX * 640.0f), 715 - yy2, 0);
			spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.PointClamp, null, null, null, m2);
			spriteBatch.Draw(sc.menuBlob, new Vector2(0, -6), new Rectangle(0, 0, 5, 12), Color.White);
			spriteBatch.End();
		}
		/// <summary>
		/// Sets whichButton to word when mm is strictly inside rr, so edge pixels miss. It never
		/// clears whichButton, so Update resets it first.
		/// </summary>
		public void queryButton(Rectangle rr, string word) { 
			bool overAny = ((mm.Y > rr.Y) && (mm.Y < rr.Y + rr.Height) && (mm.X > rr.X) && (mm.X < rr.X + rr.Width));
			if( overAny ) {
				whichButton = word;
			}
		}
		#endregion
	}
}
