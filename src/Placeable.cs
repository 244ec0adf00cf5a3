using Microsoft.Xna.Framework;

namespace ModelViewer
{
    /// <summary>
    /// What the Adjust panel sets on a model or a bone: rotation (Euler angles, radians),
    /// translation, scale and whether it is shown.
    /// </summary>
    public abstract class Placeable : IPlaceable
    {
        private Vector3 rotation = Vector3.Zero;
        private Vector3 translation = Vector3.Zero;
        private Vector3 scale = Vector3.One;
        private bool enabled = true;

        public Vector3 Rotation
        {
            get { return rotation; }
            set { rotation = value; }
        }

        public Vector3 Translation
        {
            get { return translation; }
            set { translation = value; }
        }

        public Vector3 Scale
        {
            get { return scale; }
            set { scale = value; }
        }

        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; }
        }

        /// <summary>
        /// Scale, then rotation, then translation.
        /// </summary>
        public Matrix Adjustment
        {
            get
            {
                return Matrix.CreateScale(scale) * Matrix.CreateFromYawPitchRoll(rotation.Y, rotation.X, rotation.Z) *
                    Matrix.CreateTranslation(translation);
            }
        }

        public abstract void ResetAll();

        public abstract void SetEnabled(bool enable);
    }
}
