// Stand-in for the graphics device, effects and resources of the XNA Framework 4.0
// (Microsoft.Xna.Framework.Graphics), which can't be had here. A renderer stand-in: it keeps the
// state it is given (the viewport, the effects' matrices, the buffers' data) and draws nothing.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace Microsoft.Xna.Framework.Graphics
{
    public enum GraphicsProfile { Reach }
    public enum PrimitiveType { LineList }
    public enum BufferUsage { None }
    public enum IndexElementSize { SixteenBits }
    public enum VertexElementFormat { Vector2, Vector3 }
    public enum VertexElementUsage { Position, Normal, TextureCoordinate }

    public interface IGraphicsDeviceService
    {
        GraphicsDevice GraphicsDevice { get; }
        event EventHandler<EventArgs> DeviceCreated;
        event EventHandler<EventArgs> DeviceDisposing;
        event EventHandler<EventArgs> DeviceReset;
        event EventHandler<EventArgs> DeviceResetting;
    }

    public class GraphicsAdapter
    {
        public static GraphicsAdapter DefaultAdapter { get; } = new GraphicsAdapter();
    }

    public class PresentationParameters
    {
        public IntPtr DeviceWindowHandle { get; set; }
        public int BackBufferWidth { get; set; }
        public int BackBufferHeight { get; set; }
    }

    public struct Viewport
    {
        public int X, Y, Width, Height;

        public Viewport(int x, int y, int width, int height) { X = x; Y = y; Width = width; Height = height; }
    }

    public class GraphicsDevice
    {
        public GraphicsDevice(GraphicsAdapter adapter, GraphicsProfile graphicsProfile, PresentationParameters presentationParameters)
        {
            Viewport = new Viewport(0, 0, presentationParameters.BackBufferWidth, presentationParameters.BackBufferHeight);
        }

        public Viewport Viewport { get; set; }

        // Nothing reaches a screen: clearing, drawing and presenting leave no trace.
        public void Clear(Color color) { }
        public void Present() { }
        public void DrawUserPrimitives<T>(PrimitiveType primitiveType, T[] vertexData, int vertexOffset, int primitiveCount) where T : struct { }
    }

    [Serializable]
    public abstract class GraphicsResource
    {
        public string Name { get; set; }
    }

    [Serializable]
    public class EffectPass
    {
        /// <summary>
        /// Applies nothing in this stub; in XNA, Apply sets the pass's shaders and effect
        /// parameters on the device before a draw.
        /// </summary>
        public void Apply() { }
    }

    [Serializable]
    public class EffectPassCollection : List<EffectPass> { }

    [Serializable]
    public class EffectTechnique
    {
        public EffectPassCollection Passes { get; } = new EffectPassCollection { new EffectPass() };
    }

    [Serializable]
    public class Effect : GraphicsResource
    {
        public EffectTechnique CurrentTechnique { get; } = new EffectTechnique();
    }

    [Serializable]
    public class BasicEffect : Effect
    {
        /// <summary>
        /// The device is ignored, so null is accepted, as the importer passes it; XNA's BasicEffect
        /// throws ArgumentNullException for a null device.
        /// </summary>
        public BasicEffect(GraphicsDevice device) { }

        public Matrix World { get; set; } = Matrix.Identity;
        public Matrix View { get; set; } = Matrix.Identity;
        public Matrix Projection { get; set; } = Matrix.Identity;
        public Vector3 DiffuseColor { get; set; } = Vector3.One;
        public Vector3 EmissiveColor { get; set; }
        public Vector3 SpecularColor { get; set; } = Vector3.One;
        public float SpecularPower { get; set; } = 16;
        public float Alpha { get; set; } = 1;
        public Texture2D Texture { get; set; }
        public bool TextureEnabled { get; set; }
        public bool VertexColorEnabled { get; set; }
        public bool LightingEnabled { get; set; }

        /// <summary>
        /// Only turns lighting on in this stub; XNA's EnableDefaultLighting also sets up three
        /// directional lights and an ambient colour.
        /// </summary>
        public void EnableDefaultLighting() { LightingEnabled = true; }
    }

    [Serializable]
    public class Texture2D : GraphicsResource
    {
        Color[] data;

        public Texture2D(GraphicsDevice device, int width, int height)
        {
            Width = width;
            Height = height;
            data = new Color[width * height];
        }

        public int Width { get; private set; }
        public int Height { get; private set; }

        public void SetData(Color[] data) { Array.Copy(data, this.data, this.data.Length); }

        public void SaveAsPng(Stream stream, int width, int height)
        {
            using (Bitmap bitmap = new Bitmap(Width, Height))
            {
                for (int i = 0; i < data.Length; i++)
                    bitmap.SetPixel(i % Width, i / Width, System.Drawing.Color.FromArgb(data[i].A, data[i].R, data[i].G, data[i].B));
                using (Bitmap sized = new Bitmap(bitmap, width, height))
                    sized.Save(stream, ImageFormat.Png);
            }
        }
    }

    /// <summary>The data of a vertex or index buffer, kept as bytes.</summary>
    [Serializable]
    public abstract class BufferResource : GraphicsResource
    {
        byte[] bytes = new byte[0];

        /// <summary>
        /// Stores any array whole, with no check against the buffer's declared count; XNA throws
        /// when the data is larger than the buffer.
        /// </summary>
        public void SetData<T>(T[] data) where T : struct
        {
            bytes = new byte[Buffer.ByteLength(data)];
            Buffer.BlockCopy(data, 0, bytes, 0, bytes.Length);
        }

        public void GetData<T>(T[] data) where T : struct
        {
            Buffer.BlockCopy(bytes, 0, data, 0, Math.Min(bytes.Length, Buffer.ByteLength(data)));
        }
    }

    [Serializable]
    public class VertexBuffer : BufferResource
    {
        public VertexBuffer(GraphicsDevice device, VertexDeclaration vertexDeclaration, int vertexCount, BufferUsage usage)
        {
            VertexDeclaration = vertexDeclaration;
            VertexCount = vertexCount;
        }

        public VertexDeclaration VertexDeclaration { get; private set; }
        public int VertexCount { get; private set; }
    }

    [Serializable]
    public class IndexBuffer : BufferResource
    {
        public IndexBuffer(GraphicsDevice device, IndexElementSize indexElementSize, int indexCount, BufferUsage usage)
        {
            IndexElementSize = indexElementSize;
            IndexCount = indexCount;
        }

        public IndexElementSize IndexElementSize { get; private set; }
        public int IndexCount { get; private set; }
    }

    [Serializable]
    public class VertexDeclaration
    {
        VertexElement[] elements;

        public VertexDeclaration(int vertexStride, params VertexElement[] elements)
        {
            VertexStride = vertexStride;
            this.elements = elements;
        }

        public int VertexStride { get; private set; }

        public VertexElement[] GetVertexElements() { return (VertexElement[])elements.Clone(); }
    }

    [Serializable]
    public struct VertexElement
    {
        /// <summary>
        /// The format and usage index are dropped here; XNA's VertexElement keeps both as
        /// properties.
        /// </summary>
        public VertexElement(int offset, VertexElementFormat elementFormat, VertexElementUsage elementUsage, int usageIndex)
        {
            Offset = offset;
            VertexElementUsage = elementUsage;
        }

        public int Offset { get; private set; }
        public VertexElementUsage VertexElementUsage { get; private set; }
    }

    public struct VertexPositionColor
    {
        public Vector3 Position;
        public Color Color;

        public VertexPositionColor(Vector3 position, Color color) { Position = position; Color = color; }
    }
}
