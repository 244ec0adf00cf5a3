// Stand-in for the model classes of the XNA Framework 4.0 (Microsoft.Xna.Framework.Graphics), which
// can't be had here. The content pipeline stand-in fills them; serialisable, so that a built .xnb
// file is simply a serialised Model.
using System;
using System.Collections.Generic;

namespace Microsoft.Xna.Framework.Graphics
{
    [Serializable]
    public class Model
    {
        public ModelBone Root { get; internal set; }
        public List<ModelBone> Bones { get; } = new List<ModelBone>();
        public List<ModelMesh> Meshes { get; } = new List<ModelMesh>();
        public object Tag { get; set; }
    }

    [Serializable]
    public class ModelBone
    {
        public int Index { get; internal set; }
        public string Name { get; internal set; }
        public ModelBone Parent { get; internal set; }
        public List<ModelBone> Children { get; } = new List<ModelBone>();
        public Matrix Transform { get; set; }
    }

    [Serializable]
    public class ModelMesh
    {
        public string Name { get; internal set; }
        public ModelBone ParentBone { get; internal set; }
        public BoundingSphere BoundingSphere { get; set; }
        public List<Effect> Effects { get; } = new List<Effect>();
        public List<ModelMeshPart> MeshParts { get; } = new List<ModelMeshPart>();

        /// <summary>The stand-in draws nothing: each part's effect already holds what it was given.</summary>
        public void Draw() { }
    }

    [Serializable]
    public class ModelMeshPart
    {
        public VertexBuffer VertexBuffer { get; internal set; }
        public IndexBuffer IndexBuffer { get; internal set; }
        public int VertexOffset { get; internal set; }
        public int NumVertices { get; internal set; }
        public int PrimitiveCount { get; internal set; }
        public int StartIndex { get; internal set; }
        public Effect Effect { get; set; }
    }
}
