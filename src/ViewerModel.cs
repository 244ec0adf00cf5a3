using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content.Pipeline.Graphics;
using Microsoft.Xna.Framework.Graphics;

namespace ModelViewer
{
    /// <summary>
    /// A loaded model as the viewer shows it: its bones, meshes and animations, and its own
    /// placement in the scene.
    /// </summary>
    public class ViewerModel : Placeable
    {
        private string name;
        private Model model;
        private List<Bone> bones = new List<Bone>();
        private List<Mesh> meshes = new List<Mesh>();
        private List<ClipPlayer> clipPlayers = new List<ClipPlayer>();
        private Dictionary<Effect, string> effectNames = new Dictionary<Effect, string>();
        private bool drawBones = false;

        public ViewerModel(string name, Model model)
        {
            this.name = name;
            this.model = model;

            // Model.Bones lists each parent before its children.
            foreach (ModelBone bone in model.Bones)
                bones.Add(new Bone(this, bone, bone.Parent == null ? null : bones[bone.Parent.Index]));

            List<string> usedNames = new List<string>();
            foreach (ModelMesh modelMesh in model.Meshes)
            {
                Mesh mesh = new Mesh();
                mesh.Name = modelMesh.Name;
                mesh.ModelMesh = modelMesh;
                meshes.Add(mesh);
                foreach (Effect effect in modelMesh.Effects)
                    usedNames.Add(effect.Name);
            }

            // Effects without a name of their own get one that no other effect of the model has.
            foreach (ModelMesh modelMesh in model.Meshes)
            {
                foreach (Effect effect in modelMesh.Effects)
                {
                    if (!string.IsNullOrEmpty(effect.Name) || effectNames.ContainsKey(effect))
                        continue;
                    int number = effectNames.Count + 1;
                    while (usedNames.Contains("Effect" + number))
                        number++;
                    effectNames[effect] = "Effect" + number;
                    usedNames.Add(effectNames[effect]);
                }
            }

            IDictionary<string, AnimationContent> animations = model.Tag as IDictionary<string, AnimationContent>;
            if (animations != null)
            {
                foreach (AnimationContent animation in animations.Values)
                    clipPlayers.Add(new ClipPlayer(animation, this));
            }
        }

        public string Name
        {
            get { return name; }
        }

        public Model Model
        {
            get { return model; }
        }

        public List<Bone> Bones
        {
            get { return bones; }
        }

        public List<Mesh> Meshes
        {
            get { return meshes; }
        }

        public List<ClipPlayer> ClipPlayers
        {
            get { return clipPlayers; }
        }

        public bool DrawBones
        {
            get { return drawBones; }
            set { drawBones = value; }
        }

        /// <summary>
        /// The effect's own name, or where it has none, one unique within the model.
        /// </summary>
        public string GetEffectName(Effect effect)
        {
            return string.IsNullOrEmpty(effect.Name) ? effectNames[effect] : effect.Name;
        }

        /// <summary>
        /// Puts the model and each of its bones back to identity, enabled.
        /// </summary>
        public override void ResetAll()
        {
            foreach (IPlaceable placeable in new List<IPlaceable>(bones) { this })
            {
                placeable.Rotation = Vector3.Zero;
                placeable.Translation = Vector3.Zero;
                placeable.Scale = Vector3.One;
                placeable.Enabled = true;
            }
        }

        public override void SetEnabled(bool enable)
        {
            Enabled = enable;
        }

        /// <summary>
        /// Each bone's absolute transform: its local one, then its parent's, then the model's own
        /// scale, rotation and translation.
        /// </summary>
        public Matrix[] GetAbsoluteTransforms()
        {
            Matrix world = Adjustment;
            Matrix[] transforms = new Matrix[bones.Count];
            for (int i = 0; i < bones.Count; i++)
            {
                Bone parent = bones[i].Parent;
                transforms[i] = bones[i].LocalTransform * (parent == null ? world : transforms[parent.ModelBone.Index]);
            }
            return transforms;
        }

        /// <summary>
        /// Points the camera at the centre of the meshes, from a distance that shows all of them.
        /// </summary>
        public void SetInitialCamera(Camera camera)
        {
            if (meshes.Count == 0)
                return;

            Matrix[] transforms = GetAbsoluteTransforms();
            BoundingSphere sphere = new BoundingSphere();
            for (int i = 0; i < meshes.Count; i++)
            {
                ModelMesh mesh = meshes[i].ModelMesh;
                BoundingSphere meshSphere = mesh.BoundingSphere.Transform(transforms[mesh.ParentBone.Index]);
                sphere = i == 0 ? meshSphere : BoundingSphere.CreateMerged(sphere, meshSphere);
            }

            float distance = Math.Max(sphere.Radius, 0.001f) / (float)Math.Sin(Camera.FieldOfView / 2);
            camera.Target = sphere.Center;
            camera.Eye = sphere.Center + new Vector3(0, 0, distance);
        }

        /// <summary>
        /// Draws each enabled mesh of an enabled bone, and the bones as lines when DrawBones is on.
        /// </summary>
        public void Draw(GraphicsDevice device, Camera camera, LineDraw lineDraw)
        {
            if (!Enabled)
                return;

            Matrix[] transforms = GetAbsoluteTransforms();
            foreach (Mesh mesh in meshes)
            {
                int bone = mesh.ModelMesh.ParentBone.Index;
                if (!mesh.Enabled || !bones[bone].Enabled)
                    continue;

                foreach (BasicEffect effect in mesh.ModelMesh.Effects)
                {
                    effect.EnableDefaultLighting();
                    effect.World = transforms[bone];
                    effect.View = camera.View;
                    effect.Projection = camera.Projection;
                }
                mesh.ModelMesh.Draw();
            }

            if (drawBones)
            {
                foreach (Bone bone in bones)
                {
                    if (bone.Parent != null)
                        lineDraw.AddLine(transforms[bone.Parent.ModelBone.Index].Translation,
                            transforms[bone.ModelBone.Index].Translation, new Color(0xFF, 0xFF, 0));
                }
            }
        }
    }
}
