// Stands in for Unity's coroutine types (Coroutine, YieldInstruction, WaitForSeconds) and for WWW,
// which reaches no network: after one frame it is done with empty bytes and a blank texture.
using System.Collections;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal readonly string methodName;
        internal bool done;
        // What the routine waits for before its next step.
        internal int waitFrame;
        internal double waitUntil;
        internal Coroutine waitChild;
        internal WWW waitWww;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            this.owner = owner;
            this.routine = routine;
            this.methodName = methodName;
        }
    }

    /// <summary>
    /// Waits this much game time (Time.time), at least one frame.
    /// </summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WWW
    {
        readonly int startFrame;
        Texture2D tex;

        public WWW(string url)
        {
            this.url = url;
            startFrame = Engine.FrameCount;
        }

        public string url { get; private set; }

        public bool isDone
        {
            get { return Engine.FrameCount > startFrame; }
        }

        public byte[] bytes
        {
            get { return new byte[0]; }
        }

        public Texture2D texture
        {
            get
            {
                if (tex is null)
                {
                    tex = new Texture2D();
                    tex.name = url;
                }
                return tex;
            }
        }
    }
}
