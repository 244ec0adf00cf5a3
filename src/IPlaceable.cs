/*
 * Declares the placement state an object exposes, with methods to reset it and switch it on or
 * off.
 */
using Microsoft.Xna.Framework;

namespace ModelViewer
{
    public interface IPlaceable
    {
        Vector3 Rotation { set; get; }
        Vector3 Translation { set; get; }
        Vector3 Scale { set; get; }
        bool Enabled { set; get; }

        void ResetAll();
        void SetEnabled(bool enable);
    }
}
