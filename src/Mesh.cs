/*
 * Holds a boolean flag, a name string and an XNA ModelMesh as plain settable properties; a new
 * instance starts enabled, unnamed and without a mesh.
 */
using System.Windows.Forms;
using Microsoft.Xna.Framework.Graphics;

namespace ModelViewer {
	public class Mesh {
		public bool Enabled {
			get { return enabled; }
			set { enabled = value; }
		}

		public string Name {
			get { return name; }
			set { name = value; }
		}

		public ModelMesh ModelMesh {
			get { return modelMesh; }
			set { modelMesh = value; }
		}

		private bool enabled = true;
		private string name = "";
		private ModelMesh modelMesh = null;
	}
}
