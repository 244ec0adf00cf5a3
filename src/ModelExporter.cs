/*
 * Writes the viewer's model to an XML file whose "model" root holds bones, effects, vertex
 * buffers, index buffers and meshes, and saves each distinct BasicEffect texture as a PNG beside
 * it. Export runs the writers in a fixed order. The effect, vertex and index writers record each
 * distinct object's position in the written list, and the mesh writer refers to those objects by
 * that number, so meshes must come last. Mesh names may carry s(...), t(...) and e(...) tags.
 * These are stripped from written names, and the s and t values become extra effect attributes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Xml;
using System.Windows.Forms;
using System.IO;
using System.Text.RegularExpressions;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ModelViewer
{
	//======================================================================
	public class ModelExporter
	{
		private ViewerModel viewerModel = null;
		private Model model = null;
		private string fileName = "";
		private string filePath = "";
		private string fileTextureBase = "";
		private int textureIndex = 1;
		/// <summary>
		/// Maps each texture already saved to its file name, so a texture shared by several effects
		/// is written only once.
		/// </summary>
		Dictionary<Texture2D, string> textures = new Dictionary<Texture2D, string>();
		/// <summary>
		/// Tag values of the mesh whose name ReadTags read last; WriteEffects writes them onto that
		/// mesh's effects.
		/// </summary>
		Vector3 specularOther = Vector3.Zero;
		Vector3 transmission = Vector3.Zero;

		/// <summary>
		/// Matches s(a, b, c) or t(a, b, c) with three numbers, or e(a) with one. Each number is at
		/// most one digit, a point and digits, so "0.5", ".25" and "1.0" match but "1" and "10.5"
		/// do not.
		/// </summary>
		string pattern = @"([st]\([0-9]?\.[0-9]+, *[0-9]?\.[0-9]+, *[0-9]?\.[0-9]+ *\)|e\([0-9]?\.[0-9]+\))";

		/// <summary>
		/// Filled by the writers of the same kind, keyed by object instance, with the object's
		/// position in the written list. WriteMeshParts reads them, and the indexer throws for a
		/// key not yet recorded.
		/// </summary>
		Dictionary<Effect, int> effectToIndex = new Dictionary<Effect, int>();
		Dictionary<VertexBuffer, int> verticesToIndex = new Dictionary<VertexBuffer, int>();
		Dictionary<IndexBuffer, int> indicesToIndex = new Dictionary<IndexBuffer, int>();

		//......................................................................
		public ModelExporter(ViewerModel viewerModel)
		{
			this.viewerModel = viewerModel;
			this.model = viewerModel.Model;
		}

		//......................................................................
		public bool Export(string fileName)
		{
			this.fileName = fileName;
			// Textures go into the export's own folder.
			filePath = Path.GetDirectoryName(fileName) + @"\";
			// Texture files are named after the export, e.g. exporting "ship.xml" gives
			// "ship-1.png", "ship-2.png".
			fileTextureBase = Path.GetFileNameWithoutExtension(fileName) + "-";
			// Reset on each export so numbering restarts at 1 and no texture name from an earlier
			// export is reused.
			textureIndex = 1;
			textures.Clear();

			FileStream fs = null;
			try
			{
				fs = new FileStream(fileName, FileMode.Create);
				XmlTextWriter xml = new XmlTextWriter(fs, Encoding.UTF8);

				//The subset parser expects this indentation style, and we
				//must supply our own encoding type info because we've already
				//written out the xml header (xml def)

				xml.Formatting = Formatting.Indented;
				xml.WriteProcessingInstruction("xml", "version='1.0' encoding='UTF-8'");

				xml.WriteStartElement("model");
				xml.WriteAttributeString("version", "2.0");

				// WriteMeshes must stay after the three writers before it, since it looks up the
				// indices they record.
				WriteBones(xml);
				WriteEffects(xml);
				WriteVertices(xml);
				WriteIndices(xml);
				WriteMeshes(xml);

				xml.WriteEndElement();						//end model

				// Closing the XmlTextWriter flushes it and also closes fs.
				xml.Close();
			}
			catch (Exception e)
			{
				//Might have got here because we couldn't write to the file, e.g.
				//could be open in visual studio, could be checked into source control

				MessageBox.Show(e.ToString(), "Error writing export file.", MessageBoxButtons.OK,
					MessageBoxIcon.Error);
				if (fs != null)
					fs.Close();
				return false;
			}

			return true;
		}

		//......................................................................
		private void WriteBones(XmlWriter xml)
		{
			xml.WriteStartElement("bones");
			if (model.Root != null)
				xml.WriteAttributeString("root-bone", model.Root.Index.ToString());

			foreach (ModelBone bone in model.Bones)
			{
				xml.WriteStartElement("bone");

				xml.WriteAttributeString("index", bone.Index.ToString());
				xml.WriteAttributeString("name", CleanName(bone.Name));
				// The root bone has no parent, so it gets no parent attribute.
				if (bone.Parent != null)
					xml.WriteAttributeString("parent", bone.Parent.Index.ToString());

				WriteAttributeMatrix(xml, "transform", bone.Transform);
				xml.WriteEndElement();
			}

			xml.WriteEndElement();
		}

		//......................................................................
		private void WriteMeshes(XmlWriter xml)
		{
			xml.WriteStartElement("meshes");

			foreach (ModelMesh mesh in model.Meshes)
			{
				// Only the mesh list skips this name; its effects and buffers are still written by
				// the other writers.
				if (mesh.Name == "Camera.Position")
					continue;

				xml.WriteStartElement("mesh");

				// Tagged names are cleaned; untagged names go out exactly as they are, surrounding
				// spaces included.
				if (Regex.Matches(mesh.Name, pattern).Count > 0)
				{
					xml.WriteAttributeString("name", CleanName(mesh.Name));
				}
				else
				{
					xml.WriteAttributeString("name", mesh.Name);
				}

				xml.WriteAttributeString("bone", mesh.ParentBone.Index.ToString());

				// The numbers go out as centre X, Y, Z followed by the radius.
				string bs = String.Format(CultureInfo.InvariantCulture, "{0} {1} {2} {3}", mesh.BoundingSphere.Center.X,
					mesh.BoundingSphere.Center.Y, mesh.BoundingSphere.Center.Z, mesh.BoundingSphere.Radius);
				xml.WriteAttributeString("bounding-sphere", bs);

				WriteMeshParts(xml, mesh);

				xml.WriteEndElement();						//end mesh
			}

			xml.WriteEndElement();
		}

		//......................................................................
		/// <summary>
		/// Reads the s(...) and t(...) tags of a mesh's name into specularOther and transmission,
		/// which the effects of that mesh are written with.
		/// </summary>
		private void ReadTags(string name)
		{
			// With no tag in the name, both vectors are zeroed. With tags, only those found update
			// their vector, so an absent s or t keeps the value from the previous mesh read.
			MatchCollection matches = Regex.Matches(name, pattern);
			if (matches.Count > 0)
			{
				foreach (Match match in matches)
				{
					// A number counts only when followed by a comma, ')' or space, e.g. "s(0.5,
					// .25, 1.0)" yields 0.5, .25 and 1.0. An e(...) tag yields one number and is
					// passed over.
					MatchCollection numberMatches = Regex.Matches(match.Value, @"([0-9]?\.[0-9]+)[,\) ]");
					if (numberMatches.Count >= 3)
					{
						// The tag's first character chooses the target vector.
						switch (match.Value[0])
						{
							case 's':
								specularOther.X = float.Parse(numberMatches[0].Groups[1].Value, CultureInfo.InvariantCulture);
								specularOther.Y = float.Parse(numberMatches[1].Groups[1].Value, CultureInfo.InvariantCulture);
								specularOther.Z = float.Parse(numberMatches[2].Groups[1].Value, CultureInfo.InvariantCulture);
								break;
							case 't':
								transmission.X = float.Parse(numberMatches[0].Groups[1].Value, CultureInfo.InvariantCulture);
								transmission.Y = float.Parse(numberMatches[1].Groups[1].Value, CultureInfo.InvariantCulture);
								transmission.Z = float.Parse(numberMatches[2].Groups[1].Value, CultureInfo.InvariantCulture);
								break;
						}
					}
				}
			}
			else
			{
				specularOther = Vector3.Zero;
				transmission = Vector3.Zero;
			}
		}

		private string CleanName(string name)
		{
			// E.g. "Hull s(0.5, 0.5, 0.5) " becomes "Hull".
			name = Regex.Replace(name, pattern, "");
			return name.Trim();
		}

		//......................................................................
		private void WriteEffects(XmlWriter xml)
		{
			effectToIndex.Clear();

			xml.WriteStartElement("effects");

			// Counts distinct effects in first-seen order, matching each one's position in the
			// effects element.
			int index = 0;
			foreach (ModelMesh mesh in model.Meshes)
			{
				// Read before the mesh's effects are written so they take this mesh's tags.
				ReadTags(mesh.Name);
				foreach (Effect effect in mesh.Effects)
				{
					if (effectToIndex.ContainsKey(effect))
						continue;
					effectToIndex[effect] = index;

					xml.WriteStartElement("effect");
					xml.WriteAttributeString("name", viewerModel.GetEffectName(effect));

					// Effects of other types are written with their name only.
					if (effect is BasicEffect)
					{
						BasicEffect basicEffect = effect as BasicEffect;
						float specularPower = basicEffect.SpecularPower;

						xml.WriteAttributeString("alpha", basicEffect.Alpha.ToString(CultureInfo.InvariantCulture));
						WriteAttributeVector(xml, "diffuse", basicEffect.DiffuseColor);
						WriteAttributeVector(xml, "emissive", basicEffect.EmissiveColor);
						WriteAttributeVector(xml, "specular", basicEffect.SpecularColor);
						xml.WriteAttributeString("shininess", specularPower.ToString(CultureInfo.InvariantCulture));

						// The tags of this mesh's name; an effect shared by several meshes takes
						// those of the first.
						if (specularOther.LengthSquared() > 0)
						{
							WriteAttributeVector(xml, "specularOther", specularOther);
						}

						if (transmission.LengthSquared() > 0)
						{
							WriteAttributeVector(xml, "transmission", transmission);
						}

						if (basicEffect.Texture != null)
						{
							Texture2D texture = basicEffect.Texture;
							string textureName = "";
							if (texture != null)
							{
								if (!textures.ContainsKey(texture))
								{
									// The counter advances only for new textures, so the numbers
									// stay consecutive.
									textureName = fileTextureBase + textureIndex.ToString() +".png";
									textureIndex++;
									textures[texture] = textureName;

									// File.Create replaces any existing file of that name.
									using (Stream textureOut = File.Create(filePath + textureName))
									{
										texture.SaveAsPng(textureOut, texture.Width, texture.Height);
									}
								}
								else
								{
									textureName = textures[texture];
								}

								xml.WriteAttributeString("texture", textureName);
							}
						}
					}

					xml.WriteEndElement();						//end effect
					++index;
				}
			}

			xml.WriteEndElement();							//end effects
		}

		//......................................................................
		private void WriteVertices(XmlWriter xml)
		{
			verticesToIndex.Clear();

			xml.WriteStartElement("vertexbuffers");

			int index = 0;

			foreach (ModelMesh mesh in model.Meshes)
			{
				foreach (ModelMeshPart part in mesh.MeshParts)
				{
					VertexBuffer buffer = part.VertexBuffer;
					if (verticesToIndex.ContainsKey(part.VertexBuffer))
						continue;
					verticesToIndex[buffer] = index;

					xml.WriteStartElement("vertices");

					// Every vertex element is read as 4-byte floats. E.g. position, normal and
					// texture coordinate give a stride of 32, so there are 8 floats per vertex,
					// with the normal at float 3 and the texture coordinate at float 6.
					VertexDeclaration decl = buffer.VertexDeclaration;
					int stride = decl.VertexStride;
					int elemCnt = stride / 4;
					int vertexCnt = buffer.VertexCount;

					xml.WriteAttributeString("cnt", vertexCnt.ToString());

					int normalOffset = -1;
					int texOffset = -1;

					VertexElement[] elems = decl.GetVertexElements();
					// If several elements share a usage, the last one's offset is kept; -1 means
					// none, and that attribute is left out.
					foreach (VertexElement elem in elems)
					{
						if (elem.VertexElementUsage == VertexElementUsage.Normal)
						{
							normalOffset = elem.Offset / 4;
						}
						if (elem.VertexElementUsage == VertexElementUsage.TextureCoordinate)
						{
							texOffset = elem.Offset / 4;
						}
					}

					// The whole buffer is read in one call, and vertex i starts at float i *
					// elemCnt.
					float[] data = new float[vertexCnt * elemCnt];
					buffer.GetData<float>(data);
					for (int i = 0; i < vertexCnt; ++i)
					{
						int offset = i * elemCnt;

						xml.WriteStartElement("v");
						// The first three floats of each vertex are written as its position.
						xml.WriteAttributeString("v", String.Format(CultureInfo.InvariantCulture, "{0} {1} {2}", data[offset], data[offset + 1], data[offset + 2]));

						if (normalOffset >= 0)
						{
							int normOffset = offset + normalOffset;
							xml.WriteAttributeString("n", String.Format(CultureInfo.InvariantCulture, "{0} {1} {2}", data[normOffset], data[normOffset + 1], data[normOffset + 2]));
						}

						if (texOffset >= 0)
						{
							int texCoordOffset = offset + texOffset;
							xml.WriteAttributeString("t", String.Format(CultureInfo.InvariantCulture, "{0} {1}", data[texCoordOffset], data[texCoordOffset + 1]));
						}

						xml.WriteEndElement();				//end v
					}

					xml.WriteEndElement();						//end vertices
					++index;
				}
			}

			xml.WriteEndElement();							//end vertex buffers
		}

		//......................................................................
		private void WriteIndices(XmlWriter xml)
		{
			indicesToIndex.Clear();

			xml.WriteStartElement("indexbuffers");

			int index = 0;
			foreach (ModelMesh mesh in model.Meshes)
			{
				foreach (ModelMeshPart part in mesh.MeshParts)
				{
					IndexBuffer buffer = part.IndexBuffer;
					if (indicesToIndex.ContainsKey(part.IndexBuffer))
						continue;
					indicesToIndex[buffer] = index;

					xml.WriteStartElement("indices");

					// 16-bit indices are unsigned, so they reach 65535.
					int elemSize = (buffer.IndexElementSize == IndexElementSize.SixteenBits) ? 2 : 4;
					int indexCnt = buffer.IndexCount;

					xml.WriteAttributeString("cnt", indexCnt.ToString());

					// Indices are joined by spaces with one trailing, e.g. "0 1 2 ".
					var sb = new StringBuilder();
					if (elemSize == 2)
					{
						ushort[] rawData = new ushort[indexCnt];
						buffer.GetData<ushort>(rawData);
						for (int ii = 0; ii < indexCnt; ++ii)
						{
							sb.Append(rawData[ii].ToString());
							sb.Append(" ");
						}
					}
					else
					{
						int[] rawData = new int[indexCnt];
						buffer.GetData<int>(rawData);
						for (int ii = 0; ii < indexCnt; ++ii)
						{
							sb.Append(rawData[ii].ToString());
							sb.Append(" ");
						}
					}
					xml.WriteAttributeString("i", sb.ToString());

					xml.WriteEndElement();						//end indices
					++index;
				}
			}

			xml.WriteEndElement();							//end index buffers
		}

		//......................................................................
		private void WriteMeshParts(XmlWriter xml, ModelMesh mesh)
		{
			xml.WriteStartElement("parts");

			foreach (ModelMeshPart part in mesh.MeshParts)
			{
				xml.WriteStartElement("part");

				//By setting this attribute, we can support more than 64k vertices per vertex buffer
				xml.WriteAttributeString("base-vertex", part.VertexOffset.ToString());

				xml.WriteAttributeString("num-vertices", part.NumVertices.ToString());
				xml.WriteAttributeString("num-triangles", part.PrimitiveCount.ToString());
				xml.WriteAttributeString("start-index", part.StartIndex.ToString());
				// Parts refer to buffers and effects by the numbers recorded earlier, not by
				// content.
				xml.WriteAttributeString("vertices", verticesToIndex[part.VertexBuffer].ToString());
				xml.WriteAttributeString("indices", indicesToIndex[part.IndexBuffer].ToString());
				xml.WriteAttributeString("effect", effectToIndex[part.Effect].ToString());

				xml.WriteEndElement();						//end parts
			}

			xml.WriteEndElement();
		}

		//......................................................................
		private void WriteAttributeMatrix(XmlWriter xml, string name, Matrix matrix)
		{
			// Written column by column: M11, M21, M31, M41 first. A translation held in M41 to M43
			// therefore appears as the 4th, 8th and 12th numbers.
			string matrixData = String.Format(CultureInfo.InvariantCulture,
				"{0} {1} {2} {3} {4} {5} {6} {7} {8} {9} {10} {11} {12} {13} {14} {15}",
				matrix.M11, matrix.M21, matrix.M31, matrix.M41,
				matrix.M12, matrix.M22, matrix.M32, matrix.M42,
				matrix.M13, matrix.M23, matrix.M33, matrix.M43,
				matrix.M14, matrix.M24, matrix.M34, matrix.M44);

			xml.WriteAttributeString(name, matrixData);
		}

		private void WriteAttributeVector(XmlWriter xml, string name, Vector3 vector)
		{
			// E.g. (0.5, 1, 0) is written as "0.5 1 0".
			xml.WriteAttributeString(name, String.Format(CultureInfo.InvariantCulture, "{0} {1} {2}", vector.X, vector.Y, vector.Z));
		}
	}
}
