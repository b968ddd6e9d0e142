// Stand-in for UnityEngine (outside code, not available here): the player's finger and keys, fed to Input frame by frame.
using System.Linq;

namespace UnityEngine.StandIn
{
    public static partial class Runtime
    {
        /// <summary>A finger (and mouse button 0) down at a screen point on the next frame, up on the frame after.</summary>
        public static void TapScreen(Vector3 screenPos)
        {
            Input.Plan(() => Input.Press(screenPos), () => Input.Release(screenPos));
        }

        /// <summary>Taps where the object (its collider's centre if it has one) shows on the screen, through the
        /// camera that renders it; returns that screen point.</summary>
        public static Vector3 Tap(GameObject go)
        {
            var col = go.GetComponents<Collider>().FirstOrDefault(c => c.enabled);
            var p = col != null ? col.bounds.center : go.transform.position;
            var s = CameraFor(go).WorldToScreenPoint(p);
            s.z = 0f;
            TapScreen(s);
            return s;
        }

        /// <summary>Press at from, move in five frames to to (Mouse X/Y axes and a moved touch), release at to.</summary>
        public static void Drag(Vector2 from, Vector2 to)
        {
            const int steps = 5;
            var frames = new System.Action[steps + 2];
            frames[0] = () => Input.Press(from);
            for (int i = 1; i <= steps; i++)
            {
                var p = from + (to - from) * ((float)i / steps);
                frames[i] = () => Input.Move(p);
            }
            frames[steps + 1] = () => Input.Release(to);
            Input.Plan(frames);
        }

        /// <summary>A key down on the next frame, up on the frame after (a frame with no input planned).</summary>
        public static void Key(KeyCode key)
        {
            Input.Plan(() => Input.KeyPress(key), () => { });
        }

        /// <summary>The camera that renders the object: of the cameras whose culling mask takes its layer, the one
        /// sharing the deepest ancestor with it (the NGUI root's camera for a widget); Camera.main on a tie or none.</summary>
        public static Camera CameraFor(GameObject go)
        {
            var main = Camera.main;
            Camera best = main;
            int bestDepth = Shared(main.transform, go.transform);
            foreach (var cam in Camera.allCameras)
            {
                if ((cam.cullingMask & (1 << go.layer)) == 0) continue;
                int d = Shared(cam.transform, go.transform);
                if (d > bestDepth) { best = cam; bestDepth = d; }
            }
            return best;
        }

        /// <summary>Depth of the deepest common ancestor (0 = same root), or -1.</summary>
        static int Shared(Transform a, Transform b)
        {
            for (var t = a; t != null; t = t.parent)
                if (b.IsChildOf(t)) { int d = 0; for (var u = t.parent; u != null; u = u.parent) d++; return d; }
            return -1;
        }
    }
}
