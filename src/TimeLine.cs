/*
 * A WinForms control that draws a seconds ruler for one clip player chosen from a tree viewer, and
 * lets the user play, pause, loop, rewind, jump to the end or drag a pointer to set that player's
 * Position. Assigning TreeViewer registers the control as an observer, so every UpdateObserver
 * call re-picks currentPlayer and duration; with no player the control disables itself and stops
 * playback. Play starts a stopwatch and a 30 ms timer, and each tick advances Position by the real
 * elapsed time. Painting reads Position afresh each time, so every change to it is followed by
 * Invalidate.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Diagnostics;
using System.Windows.Forms;

namespace ModelViewer {
	// This class displays a playable timeline for an animation. It displays the
	// animation's duration, and lets the user set the current position.
	public class TimeLine : UserControl, TreeViewer.IObserver {
		public TimeLine() {
			InitializeComponent();
			UpdateTimeline();
		}

		[Browsable(false)]
		public TreeViewer.TreeViewer TreeViewer {
			get { return treeViewer; }
			// Registering first and then updating lets the control show the current selection at
			// once and follow later selection changes; a null viewer only triggers the early
			// return in UpdateTimeline.
			set {
				treeViewer = value;
				if (treeViewer != null)
					treeViewer.AddObserver(this);
				UpdateTimeline();
			}
		}

		// Duration of the timeline in seconds.
		[Browsable(true)]
		public float Duration {
			get { return duration; }
			set { duration = value; }
		}

		// Called by the Observer system when something changes.
		public void UpdateObserver() {
			UpdateTimeline();
		}

		// Enable/Disable the timeline depending on the selected clip player.
		void UpdateTimeline() {
			if (treeViewer == null)
				return;

			// Check if only a single clip player is selected
			currentPlayer = null;
			// A directly selected clip player wins; otherwise a selected model supplies its first
			// clip player; with neither, currentPlayer stays null and the control is disabled
			// below.
			if (treeViewer.SelectedClipPlayer != null) {
				currentPlayer = treeViewer.SelectedClipPlayer;
				duration = currentPlayer.Duration;
			} else if (treeViewer.SelectedModel != null) {
				ViewerModel model = treeViewer.SelectedModel;
				if (model.ClipPlayers.Count > 0) {
					currentPlayer = model.ClipPlayers[0];
				}
			}
			
			if (currentPlayer != null) {
				this.Enabled = true;
				// Duration is always replaced by the player's value here, so a value assigned
				// through the Duration property lasts only until the next update.
				duration = currentPlayer.Duration;
			} else {
				this.Enabled = false;
				timer.Stop();
				stopWatch.Stop();
				playing = false;
			}

			// hide UI
			labelRewind.Visible = this.Enabled;
			labelEnd.Visible = this.Enabled;
			labelLooping.Visible = this.Enabled;
			labelPlay.Visible = this.Enabled;
			labelPlay.Image = playing ? Resources.pause : Resources.play;
			Invalidate();
		}

		void OnResize(object sender, System.EventArgs e) {
			Invalidate();
		}

		// Convert between scene and timeline coordinates
		int SecToX(float sec) {
			// Example with duration 10 and Width 1000: the usable width is 980, so 5 s maps to 10
			// + 490 = 500. A zero duration puts every time at the left margin.
			float fraction = duration > 0 ? sec / duration : 0;
			return marginLR + (int)(fraction * (Width - 2 * marginLR));
		}
		float XtoSec(int x) {
			// Inverse of SecToX; x left of the margin gives negative seconds, so callers clamp the
			// result.
			return ((x - marginLR) / (float)(Width - 2 * marginLR)) * duration;
		}

		// Draw the timeline
		void OnPaint(object sender, PaintEventArgs e) {
			Graphics graphics = e.Graphics;
			Font myFont = new Font("Arial", 8);

			int baseline = Height - marginB;
			Color color = Enabled ? timelineColor : timelineDisabledColor;
			Pen pen = new Pen(color);
			Brush brush = new SolidBrush(color);

			// Draw main line
			graphics.DrawLine(pen, 10, baseline, Width - 10, baseline);

			// Choose between tick marks depending on the zoom level
			int numTicks = 1;
			// Options run from densest to sparsest, and the first giving at least minTickSpacing
			// pixels is used. With duration 10 and width 1000, 30 gives 980/300 = 3 px (too tight)
			// and 15 gives 6 px, so each second gets 15 subdivisions. If none fits, numTicks stays
			// 1 and no short ticks are drawn.
			foreach (int ticks in TickOptions) {
				int spacing = (int)((1f/ticks / duration) * (Width - (marginLR * 2)));
				if (spacing >= minTickSpacing) {
					numTicks = ticks;
					break;
				}
			}

			// Last tick in table
			int x = SecToX(duration);
			string sec = duration.ToString("F2");
			SizeF size = graphics.MeasureString(sec, myFont);
			graphics.DrawLine(pen, x, baseline, x, baseline - longTickLen);
			graphics.DrawString(sec, myFont, brush, new PointF(x - size.Width + 1, 
				baseline - secondsAboveLine - size.Height));
			// Left edge of the end label; whole-second labels reaching past it are skipped so they
			// never overlap it.
			float last = x - size.Width;

			// Ticks with labels
			for (int second = 0; second <= duration; ++second) {
				x = SecToX(second);
				graphics.DrawLine(pen, x, baseline, x, baseline - longTickLen);
				string txt = second.ToString();
				size = graphics.MeasureString(txt, myFont);
				if (x + size.Width / 2 < last)
					graphics.DrawString(txt, myFont, brush, new PointF(x - size.Width / 2,
						baseline - secondsAboveLine - size.Height));

				// Short ticks
				for (int i = 1; i < numTicks; ++i) {
					float offset = (float)i / numTicks;
					// Keeps subdivisions of the last partial second from running past the end of
					// the timeline.
					if (second + offset > duration)
						break;
					x = SecToX(second + offset);
					graphics.DrawLine(pen, x, baseline, x, baseline - shortTickLen);
				}
			}

			// Draw the pointer
			if (Enabled && currentPlayer != null) {
				Image img = Resources.pointer;
				x = SecToX(currentPlayer.Position);
				// The pointer image sits just above the short ticks, the same box OnMouseDown
				// tests for hits.
				graphics.DrawImage(img, new Point(x - img.Width / 2, baseline - shortTickLen- img.Height));
				string str = currentPlayer.Position.ToString("F2");
				graphics.DrawString(str, myFont, brush, new PointF(curTimeX, 0));
			}
			// Font, pen and brush are created on every paint, so they are released here.
			myFont.Dispose();
			pen.Dispose();
			brush.Dispose();
		}

		// Play control ----------------------------------------------
		void PlayClicked(object sender, System.EventArgs e) {
			if (!playing)
				Play();
			else
				Pause();
		}

		void Play() {
			if (playing) return;
			playing = true;
			labelPlay.Image = Resources.pause;
			stopWatch.Start();
			// The stopwatch is never reset, so its reading keeps growing across pauses; taking it
			// here makes the first tick measure only time since this Play.
			lastTime = stopWatch.ElapsedMilliseconds;
			timer.Start();
		}

		void Pause() {
			if (!playing) return;
			playing = false;
			labelPlay.Image = Resources.play;
			timer.Stop();
			stopWatch.Stop();
		}

		// The Tick function does the actual playing of the animation. It increments the current time by
		// the amount of time that has passed since the last 'tick'.
		void OnTimerTick(object sender, System.EventArgs e) {
			// Calculate time passed in seconds
			long time = stopWatch.ElapsedMilliseconds;
			// Uses the measured time rather than the timer interval, so a late tick (say 45 ms
			// instead of 30) still advances by 0.045 s.
			float delta = (time - lastTime) * 0.001f;
			lastTime = time;
			// Increment time by fraction of a second every tick
			float timeNext = currentPlayer.Position + delta;
			// If we exceed duration we stop playback
			if (timeNext >= currentPlayer.Duration) {
				// Without looping the position clamps at Duration and playback pauses; with
				// looping the overshoot wraps, e.g. duration 2, position 1.98 plus 0.05 gives
				// 0.03.
				if (!looping) {
					currentPlayer.Position = currentPlayer.Duration;
					Pause();
				} else {
					currentPlayer.Position = timeNext - currentPlayer.Duration;
				}
			} else {
				currentPlayer.Position = timeNext;
			}
			Invalidate();
		}

		void OnMouseDown(object sender, System.Windows.Forms.MouseEventArgs e) {
			// Determine if the mouse is clicked on the pointer (if there is one)
			if (!Enabled)
				return;
			// The hit box is the pointer image's rectangle, centred on the current time and
			// bottomed shortTickLen above the baseline.
			int w = Resources.pointer.Width;
			int h = Resources.pointer.Height;
			int y = this.Height - marginB - shortTickLen;
			int x = SecToX(currentPlayer.Position);
			if (e.X >= x - w / 2 && e.X <= x + w / 2 && e.Y >= y - h && e.Y <= y) {
				draggingPointer = true;
			}
		}

		void OnMouseMove(object sender, System.Windows.Forms.MouseEventArgs e) {
			// A drag lasts only while the left button is held; any move without it ends the drag.
			if (Enabled && e.Button == MouseButtons.Left) {
				// User is dragging the pointer to a different time
				if (draggingPointer) {
					// Clamped to 0..duration so the pointer cannot leave the ruler.
					float time = XtoSec(e.X);
					if (time < 0)
						time = 0;
					if (time > duration)
						time = duration;
					currentPlayer.Position = time;
					Invalidate();
				}
			} else {
				draggingPointer = false;
			}
		}

		void RewindMouseDown(object sender, MouseEventArgs e) {
			if (!Enabled)
				return;
			// The pressed image stays until the mouse is released or leaves the label.
			labelRewind.Image = Resources.rewindp;
			currentPlayer.Position = 0;
			Invalidate();
		}

		void RewindMouseUp(object sender, MouseEventArgs e) {
			labelRewind.Image = Resources.rewind;
		}

		void RewindMouseLeave(object sender, System.EventArgs e) {
			labelRewind.Image = Resources.rewind;
		}

		void EndMouseDown(object sender, MouseEventArgs e) {
			if (!Enabled)
				return;
			labelEnd.Image = Resources.endp;
			currentPlayer.Position = currentPlayer.Duration;
			Invalidate();
		}

		void EndMouseLeave(object sender, System.EventArgs e) {
			labelEnd.Image = Resources.end;
		}

		void EndMouseUp(object sender, MouseEventArgs e) {
			labelEnd.Image = Resources.end;
		}

		void LoopingMouseClick(object sender, System.EventArgs e) {
			// Only changes how OnTimerTick treats reaching the end; the current position is left
			// as is.
			looping = !looping;
			labelLooping.Image = looping ? Resources.loopingp : Resources.looping;
		}

		// User interface: disposing & designer
		protected override void Dispose(bool disposing) {
			// The timer was created inside components, so it is disposed here as well.
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.labelPlay = new System.Windows.Forms.Label();
			this.labelRewind = new System.Windows.Forms.Label();
			this.labelEnd = new System.Windows.Forms.Label();
			this.timer = new System.Windows.Forms.Timer(this.components);
			this.labelLooping = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// timer
			// 
			this.timer.Interval = 30;
			this.timer.Tick += new System.EventHandler(this.OnTimerTick);
			// 
			// labelLooping
			// 
			this.labelLooping.Image = Resources.looping;
			this.labelLooping.Location = new System.Drawing.Point(80, 0);
			this.labelLooping.Name = "labelLooping";
			this.labelLooping.Size = new System.Drawing.Size(20, 20);
			this.labelLooping.TabIndex = 1;
			this.labelLooping.Click += new System.EventHandler(this.LoopingMouseClick);
			// 
			// labelEnd
			// 
			this.labelEnd.Image = Resources.end;
			this.labelEnd.Location = new System.Drawing.Point(50, 0);
			this.labelEnd.Name = "labelEnd";
			this.labelEnd.Size = new System.Drawing.Size(20, 20);
			this.labelEnd.TabIndex = 0;
			this.labelEnd.MouseDown += new System.Windows.Forms.MouseEventHandler(this.EndMouseDown);
			this.labelEnd.MouseLeave += new System.EventHandler(this.EndMouseLeave);
			this.labelEnd.MouseUp += new System.Windows.Forms.MouseEventHandler(this.EndMouseUp);
			// 
			// labelRewind
			// 
			this.labelRewind.Image = Resources.rewind;
			this.labelRewind.Location = new System.Drawing.Point(10, 0);
			this.labelRewind.Name = "labelRewind";
			this.labelRewind.Size = new System.Drawing.Size(20, 20);
			this.labelRewind.TabIndex = 0;
			this.labelRewind.MouseDown += new System.Windows.Forms.MouseEventHandler(this.RewindMouseDown);
			this.labelRewind.MouseLeave += new System.EventHandler(this.RewindMouseLeave);
			this.labelRewind.MouseUp += new System.Windows.Forms.MouseEventHandler(this.RewindMouseUp);
			// 
			// labelPlay
			// 
			this.labelPlay.Image = Resources.play;
			this.labelPlay.Location = new System.Drawing.Point(30, 0);
			this.labelPlay.Name = "labelPlay";
			this.labelPlay.Size = new System.Drawing.Size(20, 20);
			this.labelPlay.TabIndex = 0;
			this.labelPlay.Click += new System.EventHandler(this.PlayClicked);
			// 
			// TimeLine
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
			this.Controls.Add(this.labelLooping);
			this.Controls.Add(this.labelEnd);
			this.Controls.Add(this.labelRewind);
			this.Controls.Add(this.labelPlay);
			this.DoubleBuffered = true;
			this.Name = "TimeLine";
			this.Size = new System.Drawing.Size(1000, 64);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPaint);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDown);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnMouseMove);
			this.Resize += new System.EventHandler(this.OnResize);
			this.ResumeLayout(false);

		}

		private System.ComponentModel.IContainer components = null;

		private System.Windows.Forms.Label labelPlay;
		private System.Windows.Forms.Label labelRewind;
		private System.Windows.Forms.Label labelEnd;
		private System.Windows.Forms.Timer timer;
		private System.Windows.Forms.Label labelLooping;

		// User interface --------------------------------------------
		System.Drawing.Color timelineColor = Color.White;
		/// <summary>
		/// Subdivisions per second to try, densest first.
		/// </summary>
		readonly int[]	TickOptions = new int[] { 30, 15, 10, 5, 2, 1 };
		const int marginLR = 10;
		const int marginB = 10;
		/// <summary>
		/// Fixed x where the current time text is drawn at the top edge.
		/// </summary>
		const int curTimeX = 110;
		const int secondsAboveLine = 17;
		const int longTickLen = 15;
		const int shortTickLen = 5;
		const int minTickSpacing = 4;
		const int pointerOffset = 5;
		bool draggingPointer = false;
		System.Drawing.Color timelineDisabledColor = Color.FromArgb(150, 150, 150);

		// Playback logic --------------------------------------------
		Stopwatch stopWatch = new Stopwatch();	// used for playback
		TreeViewer.TreeViewer treeViewer;					// currently selected tree
		float duration = 10.0f;					// time in seconds
		ClipPlayer currentPlayer = null;		// what we're working with
		bool playing = false;					// we are playing
		/// <summary>
		/// Stopwatch reading at the previous tick, used to compute each tick's delta.
		/// </summary>
		long lastTime = 0;						// last tick in the timer
		bool looping = false;					// we are looping the playback
	}
}
