using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using ModelViewer;

namespace TreeViewer
{
    /// <summary>
    /// Told by the TreeViewer whenever its models or its selection change.
    /// </summary>
    public interface IObserver
    {
        void UpdateObserver();
    }

    /// <summary>
    /// Shows the viewer's models as a tree, each with its bones (as their hierarchy), meshes and
    /// animations, and tells its observers what is selected.
    /// </summary>
    public class TreeViewer : UserControl
    {
        private TreeView treeView;
        private List<IObserver> observers = new List<IObserver>();
        private List<ViewerModel> models = new List<ViewerModel>();
        private ViewerModel selectedModel = null;
        private Bone selectedBone = null;
        private Mesh selectedMesh = null;
        private ClipPlayer selectedClipPlayer = null;

        public TreeViewer()
        {
            treeView = new TreeView();
            treeView.Dock = DockStyle.Fill;
            treeView.HideSelection = false;
            treeView.AfterSelect += delegate { UpdateSelection(); };
            Controls.Add(treeView);
        }

        /// <summary>
        /// The view's models, in the order they were added.
        /// </summary>
        [Browsable(false)]
        public List<ViewerModel> Models
        {
            get { return models; }
            set { models = value; }
        }

        /// <summary>
        /// The model that owns the selected node, whatever part of it is selected.
        /// </summary>
        [Browsable(false)]
        public ViewerModel SelectedModel
        {
            get { return selectedModel; }
        }

        [Browsable(false)]
        public Bone SelectedBone
        {
            get { return selectedBone; }
        }

        [Browsable(false)]
        public Mesh SelectedMesh
        {
            get { return selectedMesh; }
        }

        [Browsable(false)]
        public ClipPlayer SelectedClipPlayer
        {
            get { return selectedClipPlayer; }
        }

        public void AddObserver(IObserver observer)
        {
            observers.Add(observer);
        }

        /// <summary>
        /// Rebuilds the tree from Models after models were added or removed, and selects the
        /// given model (or nothing).
        /// </summary>
        public void UpdateTree(ViewerModel select)
        {
            treeView.Nodes.Clear();
            foreach (ViewerModel model in models)
            {
                TreeNode node = treeView.Nodes.Add(model.Name);
                node.Tag = model;

                TreeNode bonesNode = node.Nodes.Add("Bones");
                foreach (Bone bone in model.Bones)
                {
                    if (bone.Parent == null)
                        AddBone(bonesNode, bone);
                }

                TreeNode meshesNode = node.Nodes.Add("Meshes");
                foreach (Mesh mesh in model.Meshes)
                    meshesNode.Nodes.Add(mesh.Name).Tag = mesh;

                TreeNode animationsNode = node.Nodes.Add("Animations");
                foreach (ClipPlayer player in model.ClipPlayers)
                    animationsNode.Nodes.Add(player.Name).Tag = player;

                if (model == select)
                    treeView.SelectedNode = node;
            }
            UpdateSelection();
        }

        private void AddBone(TreeNode parent, Bone bone)
        {
            TreeNode node = parent.Nodes.Add(bone.Name);
            node.Tag = bone;
            foreach (Bone child in bone.Children)
                AddBone(node, child);
        }

        private void UpdateSelection()
        {
            TreeNode node = treeView.SelectedNode;
            object selected = node == null ? null : node.Tag;
            while (node != null && node.Parent != null)
                node = node.Parent;

            selectedModel = node == null ? null : (ViewerModel)node.Tag;
            selectedBone = selected as Bone;
            selectedMesh = selected as Mesh;
            selectedClipPlayer = selected as ClipPlayer;

            foreach (IObserver observer in observers)
                observer.UpdateObserver();
        }
    }
}
