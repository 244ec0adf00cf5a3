/*
 * Edits the rotation, translation and scale of the bone or model selected in a TreeViewer through
 * nine spinners, and can briefly swing any one value back and forth so its effect shows in the
 * view. UpdateUI copies the selection's transform into the spinners, and OnValueChanged reads all
 * spinners back into one transform for the item shown at the last UpdateUI. The shared updating
 * flag stops each of them from triggering the other. A click on a jog picture starts a Jog, which
 * the timer advances through OnTimer; the jog moves its spinner, the spinner's change event writes
 * the transform, and the timer turns itself off once no jog is running. Selection changes arrive
 * through UpdateObserver, which ends running jogs before refreshing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using Forms=System.Windows.Forms;
using Microsoft.Xna.Framework;

namespace ModelViewer {
    public partial class AdjustControls : UserControl, TreeViewer.IObserver {
        /// <summary>
        /// Swings one spinner's value along a sine wave around the value it had at Start, then sets
        /// it back. Each change fires the spinner's ValueChanged handler, so the swing reaches the
        /// edited item.
        /// </summary>
        private class Jog {
            /// <summary>
            /// Length of one jog in seconds; with JogRate 2.0 this gives two full sine cycles.
            /// </summary>
            public const double JogDuration = 1.0;
            /// <summary>
            /// Sine cycles per second.
            /// </summary>
            public const double JogRate = 2.0;
            /// <summary>
            /// Peak offset of the swing: a fraction of the start value when scaling is set,
            /// otherwise in the spinner's own units.
            /// </summary>
            public double JogRange = 0.0;

            /// <summary>
            /// Centre of the swing and the value restored at the end.
            /// </summary>
            private float wasValue;
            NumericUpDown _numUD;
            private bool scaling = false;
            /// <summary>
            /// Seconds since Start, summed from the deltas passed to Update.
            /// </summary>
            private double time = 0;
            private Boolean active = false;

            public Jog(NumericUpDown numUD, double range, bool scaling) {
                NumUD = numUD;
                JogRange = range;
                this.scaling = scaling;
            }

            public NumericUpDown NumUD {
                get => _numUD;
                set => _numUD = value;
            }

            public bool Active {
                get { return active; }
            }

            /// <summary>
            /// Takes the spinner's current value as the baseline, so calling this mid-swing would
            /// centre the next swing on an offset value.
            /// </summary>
            public void Start() {
                time = 0.0;
                active = true;
                wasValue = (float)NumUD.Value;
            }

            /// <summary>
            /// Advances by delta seconds and returns true once the jog has ended. Example:
            /// translation at 5 with range 10; at 0.125 s the sine of 2π·0.125·2 is 1, so the
            /// spinner shows 15. For a scale of 1.5 with range 0.20, the peak offset is 0.3 and the
            /// value swings between 1.2 and 1.8.
            /// </summary>
            public bool Update(double delta) {
                time += delta;
                double range = JogRange;
                if (scaling) range = wasValue * JogRange;
                NumUD.Value = (decimal)(wasValue + (Math.Sin(2.0 * Math.PI * time * JogRate) * range));
                // Any delta that reaches the duration ends the jog, which is how UpdateObserver
                // finishes every jog in one call.
                if (time >= JogDuration) {
                    NumUD.Value = (decimal)wasValue; // make sure the value returns precisely to where it was
                    active = false;
                    return true;
                }
                else {
                    return false;
                }
            }
        }
        /// <summary>
        /// Peak offsets per row: degrees for rotation, spinner units for translation, and a
        /// fraction of the current value for scale.
        /// </summary>
        public const double JogRotateRange = 15.0;
        public const double JogTranRange = 10.0;
        public const double JogScaleRange = 0.20;

        private TreeViewer.TreeViewer treeViewer = null;

        System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
        /// <summary>
        /// Measures the real time between ticks, since tick intervals are not exact.
        /// </summary>
        Stopwatch stopwatch = new Stopwatch();
        /// <summary>
        /// Stopwatch milliseconds at the previous tick, or at the moment the timer was last
        /// enabled.
        /// </summary>
        long lastTime = 0;
        /// <summary>
        /// Set while UpdateUI or OnValueChanged runs; each returns at once when it finds the flag
        /// set, so values set by code are not written back and refreshes do not nest.
        /// </summary>
        bool updating = false;
        /// <summary>
        /// Running jogs; a jog appears at most once because OnJogClicked refuses active ones.
        /// </summary>
        LinkedList<Jog> activeJogs = new LinkedList<Jog>();
        // The item whose transform the spinners show and write to.
        IPlaceable shownPlaceable = null;

        public AdjustControls() {
            InitializeComponent();

            UpdateUI();

            timer.Tick += new EventHandler(OnTimer);
            timer.Enabled = false;
            timer.Interval = 33;
            // Start enables the timer; with no jog queued, the first tick only turns it off again
            // in MaybeStopTimer.
            timer.Start();
            stopwatch.Start();

            // Hooks every spinner to OnValueChanged and ties a Jog to each picture; scale jogs use
            // a range relative to the value.
            Configure(rotX, jogRX, JogRotateRange, false);
            Configure(rotY, jogRY, JogRotateRange, false);
            Configure(rotZ, jogRZ, JogRotateRange, false);
            Configure(tranX, jogTX, JogTranRange, false);
            Configure(tranY, jogTY, JogTranRange, false);
            Configure(tranZ, jogTZ, JogTranRange, false);
            Configure(scaleX, jogSX, JogScaleRange, true);
            Configure(scaleY, jogSY, JogScaleRange, true);
            Configure(scaleZ, jogSZ, JogScaleRange, true);
        }

        [Browsable(false)]
        public TreeViewer.TreeViewer TreeViewer {
            get { return treeViewer; }
            set { 
                treeViewer = value;
                // Registering makes selection changes call UpdateObserver.
                if(treeViewer != null) treeViewer.AddObserver(this);
                UpdateUI();
            }
        }

        public void UpdateObserver() {
            // Running jogs end first, so each baseline goes back to the item it was swinging
            // and not into the newly selected one.
            foreach (Jog jog in activeJogs) jog.Update(Jog.JogDuration);
            activeJogs.Clear();
            UpdateUI();
        }

        void StartTimer() {
            // lastTime is reset only when the timer turns on, so the first delta after an idle
            // spell does not count the idle time.
            if (!timer.Enabled) {
                timer.Enabled = true;
                lastTime = stopwatch.ElapsedMilliseconds;
            }
        }

        void MaybeStopTimer() {
            if (activeJogs.Count == 0)
                timer.Enabled = false;
        }

        /// <summary>
        /// Copies the selected item's transform into the spinners and enables only the controls
        /// that apply. Rotation is shown in degrees, and in uniform mode Y and Z both show X.
        /// </summary>
        void UpdateUI() {
            if (updating) return;

            updating = true;

            IPlaceable placeable = Placeable;
            shownPlaceable = placeable;
            // A selected mesh takes precedence and leaves only checkEnable usable. Placeable is
            // non-null only when treeViewer is set, so SelectedMesh can be read safely here.
            bool isPlaceable = placeable != null && treeViewer.SelectedMesh == null;
            bool isMesh = treeViewer != null && treeViewer.SelectedMesh != null;

            rotX.Enabled = isPlaceable;
            jogRX.Enabled = isPlaceable;
            jogRX.Visible = isPlaceable;
            rotY.Enabled = isPlaceable;
            jogRY.Enabled = isPlaceable;
            jogRY.Visible = isPlaceable;
            rotZ.Enabled = isPlaceable;
            jogRZ.Enabled = isPlaceable;
            jogRZ.Visible = isPlaceable;
            checkDrawBones.Enabled = isPlaceable;

            
            tranX.Enabled = isPlaceable;
            jogTX.Enabled = isPlaceable;
            jogTX.Visible = isPlaceable;
            tranY.Enabled = isPlaceable;
            jogTY.Enabled = isPlaceable;
            jogTY.Visible = isPlaceable;
            tranZ.Enabled = isPlaceable;
            jogTZ.Enabled = isPlaceable;
            jogTZ.Visible = isPlaceable;
            scaleX.Enabled = isPlaceable;
            jogSX.Enabled = isPlaceable;
            jogSX.Visible = isPlaceable;
            // In uniform mode Y and Z follow X, so their spinners and jogs stay off even for a
            // placeable.
            if(uniformCheck.Checked) {
                scaleY.Enabled = false;
                jogSY.Enabled = false;
                jogSY.Visible = false;
                scaleZ.Enabled = false;
                jogSZ.Enabled = false;
                jogSZ.Visible = false;
            }
            else {
                scaleY.Enabled = isPlaceable;
                jogSY.Enabled = isPlaceable;
                jogSY.Visible = isPlaceable;
                scaleZ.Enabled = isPlaceable;
                jogSZ.Enabled = isPlaceable;
                jogSZ.Visible = isPlaceable;
            }
            uniformCheck.Enabled = isPlaceable;

            checkEnable.Enabled = isPlaceable || isMesh;

            buttonReset.Enabled = isPlaceable;
            buttonResetAll.Enabled = isPlaceable;

            // Setting Value and Checked here fires the change handlers. OnValueChanged returns on
            // the flag, and the check handlers write the same value back while their UpdateUI call
            // returns at the flag.
            if (isPlaceable) {
                rotX.Value = (decimal)MathHelper.ToDegrees(placeable.Rotation.X);
                rotY.Value = (decimal)MathHelper.ToDegrees(placeable.Rotation.Y);
                rotZ.Value = (decimal)MathHelper.ToDegrees(placeable.Rotation.Z);
                tranX.Value = (decimal)placeable.Translation.X;
                tranY.Value = (decimal)placeable.Translation.Y;
                tranZ.Value = (decimal)placeable.Translation.Z;
                scaleX.Value = (decimal)placeable.Scale.X;
                checkDrawBones.Checked = treeViewer.SelectedModel.DrawBones;
                
                if(uniformCheck.Checked) {
                    scaleY.Value = (decimal)placeable.Scale.X;
                    scaleZ.Value = (decimal)placeable.Scale.X;
                }
                else {
                    scaleY.Value = (decimal)placeable.Scale.Y;
                    scaleZ.Value = (decimal)placeable.Scale.Z;
                }

                checkEnable.Checked = placeable.Enabled;
            }
            else if (isMesh) {// hack for mesh visibility controls
                checkEnable.Checked = treeViewer.SelectedMesh.Enabled;
            }

            updating = false;
        }

        /// <summary>
        /// A selected bone wins over the selected model; the result is null with no tree viewer or
        /// nothing placeable selected.
        /// </summary>
        private IPlaceable Placeable {
            get {
                if (treeViewer == null) return null;
                if (treeViewer.SelectedBone != null) return treeViewer.SelectedBone;
                else if (treeViewer.SelectedModel != null) return treeViewer.SelectedModel;
                else return null;
            }
        }

        private void Configure(NumericUpDown numUD, PictureBox picUD, double range, bool scaling) {
            numUD.ValueChanged += new EventHandler(OnValueChanged);
            // A null picture leaves the spinner editable without a jog.
            if(picUD != null) {
                picUD.Click += new EventHandler(OnJogClicked);
                picUD.Tag = new Jog(numUD, range, scaling);
            }
        }

        /// <summary>
        /// Rebuilds the whole transform from all nine spinners, not just the one that changed,
        /// converting degrees to radians (90 in rotX becomes π/2). It writes to shownPlaceable
        /// rather than the current Placeable.
        /// </summary>
        private void OnValueChanged(object sender, EventArgs e) {
            if (updating) return;

            updating = true;

            Vector3 translation = Vector3.Zero;
            Vector3 rotation = Vector3.Zero;
            Vector3 scale = new Vector3(1.0f);
            rotation.X = MathHelper.ToRadians((float)rotX.Value);
            rotation.Y = MathHelper.ToRadians((float)rotY.Value);
            rotation.Z = MathHelper.ToRadians((float)rotZ.Value);
            translation.X = (float)tranX.Value;
            translation.Y = (float)tranY.Value;
            translation.Z = (float)tranZ.Value;
            scale.X = (float)scaleX.Value;

            if(uniformCheck.Checked) {
                scale.Y = scale.X;
                scale.Z = scale.X;
                // Keeps the Y and Z spinners showing X; the flag stops these sets from re-entering
                // this handler.
                scaleY.Value = (decimal)scale.X;
                scaleZ.Value = (decimal)scale.X;
            }
            else {
                scale.Y = (float)scaleY.Value; 
                scale.Z = (float)scaleZ.Value;
            }

            if (shownPlaceable != null) {
                shownPlaceable.Translation = translation;
                shownPlaceable.Rotation = rotation;
                shownPlaceable.Scale = scale;
            }

            updating = false;
        }

        private void OnJogClicked(object sender, EventArgs e) {
            PictureBox pictureBox = sender as PictureBox;
            if (pictureBox == null) return;
            Jog jog = pictureBox.Tag as Jog;
            if (jog == null) return;
            // A running jog is not restarted, because Start would take its swung value as the new
            // baseline.
            if (jog.Active) return;
            jog.Start();
            activeJogs.AddLast(jog);
            StartTimer();
        }

        private void OnTimer(object sender, EventArgs args) {
            // compute delta time
            long currentTime = stopwatch.ElapsedMilliseconds;
            // Milliseconds to seconds: a 33 ms gap gives 0.033.
            double delta = ((currentTime - lastTime) * 0.001);
            lastTime = currentTime;

            // update the jogs
            LinkedListNode<Jog> current = activeJogs.First;
            while(current != null) {
                // cache next because current may get removed from the list
                LinkedListNode<Jog> next = current.Next;
                // Jogs that report completion are dropped, and MaybeStopTimer stops the timer once
                // the list is empty.
                if (current.Value.Update(delta)) {
                    activeJogs.Remove(current);
                }
                current = next;
            }
            MaybeStopTimer();
        }

        /// <summary>
        /// Returns the selected item to zero rotation and translation, unit scale and enabled.
        /// UpdateUI then refreshes the spinners under the flag, so the reset is not written a
        /// second time.
        /// </summary>
        private void buttonReset_Click(object sender, EventArgs e) {
            if (Placeable != null) {
                IPlaceable p = Placeable;
                p.Rotation = Vector3.Zero;
                p.Translation = Vector3.Zero;
                p.Scale = Vector3.One;
                p.Enabled = true;
                UpdateUI();
            }
        }

        private void buttonResetAll_Click(object sender, EventArgs e) {
            if (Placeable != null) {
                IPlaceable p = Placeable;
                // ResetAll decides what is restored; this handler only refreshes the display
                // afterwards.
                p.ResetAll();
                UpdateUI();
            }
        }

        private void OnCheckChanged(object sender, EventArgs e) {
            // Turning uniform on copies X into Y and Z. Where these differ, the sets happen
            // outside the flag, so OnValueChanged writes the now uniform scale to the item before
            // UpdateUI disables the Y and Z controls.
            if (uniformCheck.Checked){
                scaleY.Value = scaleX.Value;
                scaleZ.Value = scaleX.Value;
            }

            UpdateUI();
        }

        private void OnEnableChanged(object sender, EventArgs e) {
            // HACK for mesh visibility controls
            if(treeViewer != null && treeViewer.SelectedMesh != null) {
                treeViewer.SelectedMesh.Enabled = checkEnable.Checked;
                UpdateUI();
            }
            else if (Placeable != null) {
                Placeable.SetEnabled(checkEnable.Checked);
                UpdateUI();
            }
        }

        private void OnDrawBonesChanged(object sender, EventArgs e) {
            // Draw Bones is stored on the selected model rather than on Placeable; UpdateUI reads
            // it back from the same place.
            if(treeViewer.SelectedModel != null) {
                treeViewer.SelectedModel.DrawBones = checkDrawBones.Checked;
                UpdateUI();
            }
        }
    }
}
