// Stand-in for Unity's WWW download. Nothing leaves the machine: a download completes on the
// next frame, and its texture is a blank placeholder (downloaded pictures are art).
namespace UnityEngine
{
    public class WWW
    {
        readonly int startFrame = Time.frameCount;
        Texture2D picture;

        public WWW(string url) { this.url = url; }

        public string url { get; private set; }
        public bool isDone { get { return Time.frameCount > startFrame; } }
        public string error { get { return isDone ? null : "downloading"; } }

        public Texture2D texture
        {
            get
            {
                if (picture == null) picture = new Texture2D(2, 2) { name = url };
                return picture;
            }
        }
    }
}
