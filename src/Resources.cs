/*
 * Builds each image once, when the class is first used, as a solid light-grey bitmap. Jog is 15 by
 * 17 pixels and all the others are 20 by 20. Every caller gets the same instance.
 */
using System.Drawing;

namespace ModelViewer
{
    /// <summary>
    /// The viewer's images. The art is missing: each is a blank placeholder of its control's size.
    /// </summary>
    public static class Resources
    {
        public static Bitmap jog { get; } = Blank(15, 17);
        public static Bitmap play { get; } = Blank(20, 20);
        public static Bitmap pause { get; } = Blank(20, 20);
        public static Bitmap pointer { get; } = Blank(20, 20);
        public static Bitmap rewind { get; } = Blank(20, 20);
        public static Bitmap rewindp { get; } = Blank(20, 20);
        public static Bitmap end { get; } = Blank(20, 20);
        public static Bitmap endp { get; } = Blank(20, 20);
        public static Bitmap looping { get; } = Blank(20, 20);
        public static Bitmap loopingp { get; } = Blank(20, 20);

        private static Bitmap Blank(int width, int height)
        {
            Bitmap bitmap = new Bitmap(width, height);
            // The Graphics is disposed before the bitmap is returned, so the fill is finished and
            // no drawing surface stays open on it.
            using (Graphics graphics = Graphics.FromImage(bitmap))
                graphics.Clear(Color.LightGray);
            return bitmap;
        }
    }
}
