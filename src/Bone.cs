using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ModelViewer
{
    /// <summary>
    /// A bone of a ViewerModel. Its adjustment (scale, rotation, translation) applies on top of its
    /// current pose, in its own space, so the bones below it follow.
    /// </summary>
    public class Bone : Placeable
    {
        private ViewerModel model;
        private ModelBone modelBone;
        private Bone parent;
        private List<Bone> children = new List<Bone>();
        private Matrix pose;

        public Bone(ViewerModel model, ModelBone modelBone, Bone parent)
        {
            this.model = model;
            this.modelBone = modelBone;
            this.parent = parent;
            this.pose = modelBone.Transform;
            if (parent != null)
                parent.children.Add(this);
        }

        public string Name
        {
            get { return modelBone.Name; }
        }

        public ModelBone ModelBone
        {
            get { return modelBone; }
        }

        public Bone Parent
        {
            get { return parent; }
        }

        public List<Bone> Children
        {
            get { return children; }
        }

        /// <summary>
        /// The bone's local transform before its adjustment: the file's, or the one an animation set.
        /// </summary>
        public Matrix Pose
        {
            get { return pose; }
            set { pose = value; }
        }

        /// <summary>
        /// The adjustment followed by the pose.
        /// </summary>
        public Matrix LocalTransform
        {
            get
            {
                return Adjustment * pose;
            }
        }

        /// <summary>
        /// Resets the whole model that the bone belongs to.
        /// </summary>
        public override void ResetAll()
        {
            model.ResetAll();
        }

        /// <summary>
        /// Enables or disables this bone and every bone below it.
        /// </summary>
        public override void SetEnabled(bool enable)
        {
            Enabled = enable;
            foreach (Bone child in children)
                child.SetEnabled(enable);
        }
    }
}
