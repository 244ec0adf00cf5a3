using System.Collections.Generic;
using Microsoft.Xna.Framework.Content.Pipeline.Graphics;

namespace ModelViewer
{
    /// <summary>
    /// Plays one animation of a model file on a ViewerModel: setting Position poses the model.
    /// </summary>
    public class ClipPlayer
    {
        private AnimationContent animation;
        private ViewerModel model;
        private float position = 0;

        public ClipPlayer(AnimationContent animation, ViewerModel model)
        {
            this.animation = animation;
            this.model = model;
        }

        public string Name
        {
            get { return animation.Name; }
        }

        /// <summary>
        /// The model animated; a new one is posed at the current position.
        /// </summary>
        public ViewerModel Model
        {
            get { return model; }
            set
            {
                model = value;
                Pose();
            }
        }

        /// <summary>
        /// The clip's length in seconds.
        /// </summary>
        public float Duration
        {
            get { return (float)animation.Duration.TotalSeconds; }
        }

        /// <summary>
        /// The time in seconds at which the model is posed.
        /// </summary>
        public float Position
        {
            get { return position; }
            set
            {
                position = value;
                Pose();
            }
        }

        /// <summary>
        /// Gives each bone of the model that a channel names the channel's keyframe in force at
        /// Position: the latest at or before it, or the first before the first. Other bones keep
        /// their pose.
        /// </summary>
        private void Pose()
        {
            foreach (KeyValuePair<string, AnimationChannel> channel in animation.Channels)
            {
                Bone bone = model.Bones.Find(b => b.Name == channel.Key);
                if (bone == null || channel.Value.Count == 0)
                    continue;

                AnimationKeyframe current = channel.Value[0];
                foreach (AnimationKeyframe keyframe in channel.Value)
                {
                    if ((float)keyframe.Time.TotalSeconds <= position)
                        current = keyframe;
                }
                bone.Pose = current.Transform;
            }
        }
    }
}
