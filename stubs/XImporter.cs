// Stand-in for the XImporter and ModelProcessor of the XNA Framework 4.0 content pipeline, which
// can't be had here. It reads a DirectX .x text file straight into a Model: frames become bones,
// meshes are triangulated into one vertex buffer (position, normal, texture coordinate: 32 bytes)
// and one 16-bit index buffer with a part and a BasicEffect per material, and animation sets go into
// Model.Tag as a dictionary of AnimationContent by name.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using Microsoft.Xna.Framework.Content.Pipeline.Graphics;
using Microsoft.Xna.Framework.Graphics;

namespace Microsoft.Xna.Framework.Content.Pipeline
{
    public class XImporter
    {
        /// <summary>A data object of the file: its values (numbers and strings) in order and the
        /// objects inside it. A reference { Name } is a child of type "Reference".</summary>
        class XObject
        {
            public string Type, Name = "";
            public List<string> Values = new List<string>();
            public List<XObject> Children = new List<XObject>();
            int next;

            public XObject Child(string type) { return Children.Find(c => c.Type == type); }

            public string Next()
            {
                if (next >= Values.Count)
                    throw new InvalidContentException(Type + " '" + Name + "' ends before all its data.");
                return Values[next++];
            }

            public float Float()
            {
                string value = Next();
                float result;
                if (!float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out result))
                    throw new InvalidContentException("'" + value + "' in " + Type + " '" + Name + "' is not a number.");
                return result;
            }

            public int Int() { return (int)Float(); }

            public Vector3 Vector() { return new Vector3(Float(), Float(), Float()); }

            public Matrix Matrix()
            {
                return new Matrix(Float(), Float(), Float(), Float(), Float(), Float(), Float(), Float(),
                    Float(), Float(), Float(), Float(), Float(), Float(), Float(), Float());
            }

            public string String()
            {
                string value = Next();
                if (!value.StartsWith("\""))
                    throw new InvalidContentException("'" + value + "' in " + Type + " '" + Name + "' is not a string.");
                return value.Trim('"');
            }
        }

        const float DefaultTicksPerSecond = 4800;

        string directory;
        Action<string> warning;
        Model model = new Model();
        Dictionary<string, XObject> materials = new Dictionary<string, XObject>();
        Dictionary<XObject, BasicEffect> effects = new Dictionary<XObject, BasicEffect>();

        /// <summary>Reads the file; a file that can't be read throws InvalidContentException, and a
        /// missing texture is reported to <paramref name="warning"/>.</summary>
        public Model Import(string fileName, Action<string> warning)
        {
            this.directory = Path.GetDirectoryName(fileName);
            this.warning = warning;

            string text = File.ReadAllText(fileName);
            if (text.Length < 16 || !text.StartsWith("xof ") || text.Substring(8, 4) != "txt ")
                throw new InvalidContentException("not a DirectX .x file in text format.");
            List<string> tokens = Tokenize(text);
            int position = 0;
            XObject file = new XObject();
            Parse(tokens, ref position, file);

            foreach (XObject o in file.Children)
                if (o.Type == "Material")
                    materials[o.Name] = o;

            List<XObject> frames = file.Children.FindAll(o => o.Type == "Frame");
            if (frames.Count == 1 && file.Child("Mesh") == null)
                ReadFrame(frames[0], null);
            else
            {
                // Several top-level frames or meshes share a root bone named after the file.
                ModelBone root = AddBone(Path.GetFileNameWithoutExtension(fileName), Matrix.Identity, null);
                foreach (XObject o in file.Children)
                {
                    if (o.Type == "Frame") ReadFrame(o, root);
                    if (o.Type == "Mesh") ReadMesh(o, root);
                }
            }
            model.Root = model.Bones[0];

            XObject ticks = file.Child("AnimTicksPerSecond");
            float ticksPerSecond = ticks == null ? DefaultTicksPerSecond : ticks.Float();
            Dictionary<string, AnimationContent> animations = new Dictionary<string, AnimationContent>();
            foreach (XObject set in file.Children.FindAll(o => o.Type == "AnimationSet"))
            {
                AnimationContent animation = ReadAnimationSet(set, ticksPerSecond);
                if (animation.Name == "")
                    animation.Name = "Animation" + (animations.Count + 1);
                animations[animation.Name] = animation;
            }
            model.Tag = animations;
            return model;
        }

        static List<string> Tokenize(string text)
        {
            List<string> tokens = new List<string>();
            int i = 16;
            while (i < text.Length)
            {
                char c = text[i];
                if (char.IsWhiteSpace(c) || c == ',' || c == ';')
                    i++;
                else if (c == '#' || (c == '/' && i + 1 < text.Length && text[i + 1] == '/'))
                {
                    while (i < text.Length && text[i] != '\n') i++;
                }
                else if (c == '{' || c == '}')
                {
                    tokens.Add(c.ToString());
                    i++;
                }
                else if (c == '"')
                {
                    int end = text.IndexOf('"', i + 1);
                    if (end < 0)
                        throw new InvalidContentException("a string is not closed.");
                    tokens.Add(text.Substring(i, end + 1 - i));
                    i = end + 1;
                }
                else
                {
                    int start = i;
                    while (i < text.Length && !char.IsWhiteSpace(text[i]) && ",;{}\"".IndexOf(text[i]) < 0) i++;
                    tokens.Add(text.Substring(start, i - start));
                }
            }
            return tokens;
        }

        static bool IsIdentifier(List<string> tokens, int index)
        {
            return index < tokens.Count && (char.IsLetter(tokens[index][0]) || tokens[index][0] == '_');
        }

        /// <summary>Reads the inside of <paramref name="parent"/> up to its closing brace.</summary>
        static void Parse(List<string> tokens, ref int position, XObject parent)
        {
            while (position < tokens.Count)
            {
                string token = tokens[position++];
                if (token == "}")
                {
                    if (parent.Type == null)
                        throw new InvalidContentException("a '}' closes no object.");
                    return;
                }
                if (token == "{")
                {
                    XObject reference = new XObject { Type = "Reference" };
                    Parse(tokens, ref position, reference);
                    reference.Name = reference.Values.Count > 0 ? reference.Values[0] : "";
                    parent.Children.Add(reference);
                }
                else if (IsIdentifier(tokens, position - 1) && position < tokens.Count &&
                    (tokens[position] == "{" || (IsIdentifier(tokens, position) && position + 1 < tokens.Count && tokens[position + 1] == "{")))
                {
                    XObject child = new XObject { Type = token };
                    if (tokens[position] != "{")
                        child.Name = tokens[position++];
                    position++;
                    Parse(tokens, ref position, child);
                    if (token != "template")
                        parent.Children.Add(child);
                }
                else if (parent.Type == null)
                    throw new InvalidContentException("'" + token + "' stands outside any object.");
                else if (!token.StartsWith("<"))
                    parent.Values.Add(token);
            }
            if (parent.Type != null)
                throw new InvalidContentException("the file ends inside " + parent.Type + " '" + parent.Name + "'.");
        }

        ModelBone AddBone(string name, Matrix transform, ModelBone parent)
        {
            ModelBone bone = new ModelBone { Index = model.Bones.Count, Name = name, Transform = transform, Parent = parent };
            if (parent != null)
                parent.Children.Add(bone);
            model.Bones.Add(bone);
            return bone;
        }

        void ReadFrame(XObject frame, ModelBone parent)
        {
            XObject transform = frame.Child("FrameTransformMatrix");
            ModelBone bone = AddBone(frame.Name, transform == null ? Matrix.Identity : transform.Matrix(), parent);
            foreach (XObject child in frame.Children)
            {
                if (child.Type == "Frame") ReadFrame(child, bone);
                if (child.Type == "Mesh") ReadMesh(child, bone);
            }
        }

        /// <summary>Reads <paramref name="count"/> faces, each a count of corners and their indices.</summary>
        static int[][] ReadFaces(XObject o, int count, int vertexCount)
        {
            int[][] faces = new int[count][];
            for (int f = 0; f < count; f++)
            {
                faces[f] = new int[o.Int()];
                if (faces[f].Length < 3)
                    throw new InvalidContentException("face " + f + " of " + o.Type + " '" + o.Name + "' has fewer than 3 corners.");
                for (int k = 0; k < faces[f].Length; k++)
                {
                    faces[f][k] = o.Int();
                    if (faces[f][k] < 0 || faces[f][k] >= vertexCount)
                        throw new InvalidContentException("face " + f + " of " + o.Type + " '" + o.Name + "' uses index " + faces[f][k] + " of " + vertexCount + ".");
                }
            }
            return faces;
        }

        /// <summary>
        /// Skin weights and vertex colours in the mesh are never read here, whereas XNA's importer
        /// keeps skin weights as bone-weight vertex channels.
        /// </summary>
        void ReadMesh(XObject mesh, ModelBone bone)
        {
            Vector3[] positions = new Vector3[mesh.Int()];
            for (int i = 0; i < positions.Length; i++)
                positions[i] = mesh.Vector();
            int[][] faces = ReadFaces(mesh, mesh.Int(), positions.Length);

            Vector3[] normals = new Vector3[0];
            int[][] normalFaces = null;
            XObject normalsObject = mesh.Child("MeshNormals");
            if (normalsObject != null)
            {
                normals = new Vector3[normalsObject.Int()];
                for (int i = 0; i < normals.Length; i++)
                    normals[i] = normalsObject.Vector();
                normalFaces = ReadFaces(normalsObject, normalsObject.Int(), normals.Length);
                if (normalFaces.Length != faces.Length)
                    throw new InvalidContentException("MeshNormals of mesh '" + mesh.Name + "' has other faces than the mesh.");
            }

            float[] uv = new float[positions.Length * 2];
            XObject uvObject = mesh.Child("MeshTextureCoords");
            if (uvObject != null)
            {
                if (uvObject.Int() != positions.Length)
                    throw new InvalidContentException("MeshTextureCoords of mesh '" + mesh.Name + "' has another count than the vertices.");
                for (int i = 0; i < uv.Length; i++)
                    uv[i] = uvObject.Float();
            }

            // Each face's material, and the material objects in order, inline or referenced.
            int[] faceMaterials = new int[faces.Length];
            List<XObject> meshMaterials = new List<XObject>();
            XObject list = mesh.Child("MeshMaterialList");
            if (list == null)
                meshMaterials.Add(new XObject { Type = "Material", Values = { "1", "1", "1", "1", "16", "1", "1", "1", "0", "0", "0" } });
            else
            {
                list.Int();
                int[] indices = new int[list.Int()];
                for (int i = 0; i < indices.Length; i++)
                    indices[i] = list.Int();
                for (int f = 0; f < faces.Length && indices.Length > 0; f++)
                    faceMaterials[f] = indices[Math.Min(f, indices.Length - 1)];
                foreach (XObject m in list.Children)
                {
                    if (m.Type == "Material")
                        meshMaterials.Add(m);
                    else if (m.Type == "Reference")
                    {
                        if (!materials.ContainsKey(m.Name))
                            throw new InvalidContentException("mesh '" + mesh.Name + "' refers to the unknown material '" + m.Name + "'.");
                        meshMaterials.Add(materials[m.Name]);
                    }
                }
            }

            foreach (int m in faceMaterials)
                if (m < 0 || m >= meshMaterials.Count)
                    throw new InvalidContentException("mesh '" + mesh.Name + "' uses material " + m + " of " + meshMaterials.Count + ".");

            // A vertex for each distinct pair of position and normal; triangles as fans.
            List<float> vertices = new List<float>();
            Dictionary<long, int> vertexOf = new Dictionary<long, int>();
            List<ushort> indexList = new List<ushort>();
            ModelMesh modelMesh = new ModelMesh { Name = mesh.Name != "" ? mesh.Name : bone.Name, ParentBone = bone };
            for (int m = 0; m < meshMaterials.Count; m++)
            {
                ModelMeshPart part = new ModelMeshPart { StartIndex = indexList.Count, Effect = GetEffect(meshMaterials[m]) };
                for (int f = 0; f < faces.Length; f++)
                {
                    if (faceMaterials[f] != m)
                        continue;
                    for (int k = 1; k + 1 < faces[f].Length; k++)
                    {
                        foreach (int corner in new int[] { 0, k, k + 1 })
                        {
                            int p = faces[f][corner];
                            int n = normalFaces == null ? -1 : normalFaces[f][corner];
                            long key = (long)p << 32 | (uint)(n + 1);
                            int index;
                            if (!vertexOf.TryGetValue(key, out index))
                            {
                                index = vertexOf[key] = vertexOf.Count;
                                Vector3 normal = n < 0 ? Vector3.Zero : normals[n];
                                vertices.AddRange(new float[] { positions[p].X, positions[p].Y, positions[p].Z,
                                    normal.X, normal.Y, normal.Z, uv[p * 2], uv[p * 2 + 1] });
                            }
                            if (index > ushort.MaxValue)
                                throw new InvalidContentException("mesh '" + mesh.Name + "' has more vertices than 16-bit indices reach.");
                            indexList.Add((ushort)index);
                        }
                    }
                }
                part.PrimitiveCount = (indexList.Count - part.StartIndex) / 3;
                modelMesh.MeshParts.Add(part);
                if (!modelMesh.Effects.Contains(part.Effect))
                    modelMesh.Effects.Add(part.Effect);
            }

            VertexDeclaration declaration = new VertexDeclaration(32,
                new VertexElement(0, VertexElementFormat.Vector3, VertexElementUsage.Position, 0),
                new VertexElement(12, VertexElementFormat.Vector3, VertexElementUsage.Normal, 0),
                new VertexElement(24, VertexElementFormat.Vector2, VertexElementUsage.TextureCoordinate, 0));
            // Both buffers get a null device, which XNA's VertexBuffer and IndexBuffer
            // constructors reject with ArgumentNullException.
            VertexBuffer vertexBuffer = new VertexBuffer(null, declaration, vertexOf.Count, BufferUsage.None);
            vertexBuffer.SetData(vertices.ToArray());
            IndexBuffer indexBuffer = new IndexBuffer(null, IndexElementSize.SixteenBits, indexList.Count, BufferUsage.None);
            indexBuffer.SetData(indexList.ToArray());
            foreach (ModelMeshPart part in modelMesh.MeshParts)
            {
                part.VertexBuffer = vertexBuffer;
                part.IndexBuffer = indexBuffer;
                part.NumVertices = vertexOf.Count;
            }
            modelMesh.BoundingSphere = BoundingSphere.CreateFromPoints(positions);
            model.Meshes.Add(modelMesh);
        }

        /// <summary>One effect per material object, shared by every part that uses it.</summary>
        BasicEffect GetEffect(XObject material)
        {
            BasicEffect effect;
            if (effects.TryGetValue(material, out effect))
                return effect;
            // The effect is made with a null device; XNA's BasicEffect constructor throws on a
            // null device.
            effect = new BasicEffect(null) { Name = material.Name };
            effect.DiffuseColor = material.Vector();
            effect.Alpha = material.Float();
            effect.SpecularPower = material.Float();
            effect.SpecularColor = material.Vector();
            effect.EmissiveColor = material.Vector();
            XObject texture = material.Child("TextureFilename");
            if (texture != null)
            {
                string path = Path.Combine(directory, texture.String().Replace('\\', '/'));
                if (File.Exists(path))
                {
                    effect.Texture = LoadTexture(path);
                    effect.TextureEnabled = true;
                }
                else
                    warning("the texture file '" + path + "' was not found.");
            }
            return effects[material] = effect;
        }

        static Texture2D LoadTexture(string path)
        {
            using (Bitmap bitmap = new Bitmap(path))
            {
                Texture2D texture = new Texture2D(null, bitmap.Width, bitmap.Height) { Name = Path.GetFileName(path) };
                Color[] data = new Color[bitmap.Width * bitmap.Height];
                for (int i = 0; i < data.Length; i++)
                {
                    System.Drawing.Color c = bitmap.GetPixel(i % bitmap.Width, i / bitmap.Width);
                    data[i] = new Color(c.R, c.G, c.B, c.A);
                }
                texture.SetData(data);
                return texture;
            }
        }

        /// <summary>Each Animation of the set becomes the channel of the bone that it names: a
        /// keyframe at every time that any of its keys has, composed as scale, rotation, translation
        /// from the keys in force then (or from the bone's own transform where a kind has no keys).</summary>
        AnimationContent ReadAnimationSet(XObject set, float ticksPerSecond)
        {
            AnimationContent animation = new AnimationContent { Name = set.Name };
            foreach (XObject a in set.Children.FindAll(o => o.Type == "Animation"))
            {
                XObject reference = a.Child("Reference");
                ModelBone bone = reference == null ? null : model.Bones.Find(b => b.Name == reference.Name);
                if (bone == null)
                    throw new InvalidContentException("an animation of set '" + set.Name + "' names no frame of the file.");

                // Keys by kind: 0 rotation (w, x, y, z), 1 scale, 2 position, 4 matrix.
                SortedList<int, float[]>[] keys = new SortedList<int, float[]>[5];
                SortedSet<int> times = new SortedSet<int>();
                foreach (XObject key in a.Children.FindAll(o => o.Type == "AnimationKey"))
                {
                    int kind = key.Int();
                    if (kind < 0 || kind > 4 || kind == 3)
                        throw new InvalidContentException("animation key type " + kind + " is unknown.");
                    keys[kind] = keys[kind] ?? new SortedList<int, float[]>();
                    for (int count = key.Int(); count > 0; count--)
                    {
                        int time = key.Int();
                        float[] values = new float[key.Int()];
                        for (int i = 0; i < values.Length; i++)
                            values[i] = key.Float();
                        keys[kind][time] = values;
                        times.Add(time);
                    }
                }

                AnimationChannel channel = new AnimationChannel();
                Matrix rest = bone.Transform;
                rest.M41 = rest.M42 = rest.M43 = 0;
                foreach (int time in times)
                {
                    Matrix transform;
                    if (keys[4] != null)
                    {
                        float[] m = KeyAt(keys[4], time);
                        transform = new Matrix(m[0], m[1], m[2], m[3], m[4], m[5], m[6], m[7],
                            m[8], m[9], m[10], m[11], m[12], m[13], m[14], m[15]);
                    }
                    else
                    {
                        float[] r = KeyAt(keys[0], time), s = KeyAt(keys[1], time), p = KeyAt(keys[2], time);
                        transform = r == null && s == null ? rest :
                            (s == null ? Matrix.Identity : Matrix.CreateScale(new Vector3(s[0], s[1], s[2]))) *
                            (r == null ? Matrix.Identity : Matrix.CreateFromQuaternion(new Quaternion(r[1], r[2], r[3], r[0])));
                        transform *= Matrix.CreateTranslation(p == null ? bone.Transform.Translation : new Vector3(p[0], p[1], p[2]));
                    }
                    TimeSpan at = TimeSpan.FromTicks((long)(time / ticksPerSecond * TimeSpan.TicksPerSecond));
                    channel.Add(new AnimationKeyframe(at, transform));
                    if (at > animation.Duration)
                        animation.Duration = at;
                }
                animation.Channels[bone.Name] = channel;
            }
            return animation;
        }

        /// <summary>The key in force at <paramref name="time"/>: the latest at or before it, else the first.</summary>
        static float[] KeyAt(SortedList<int, float[]> keys, int time)
        {
            if (keys == null)
                return null;
            float[] result = keys.Values[0];
            foreach (KeyValuePair<int, float[]> key in keys)
                if (key.Key <= time)
                    result = key.Value;
            return result;
        }
    }
}
