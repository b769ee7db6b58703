// Stand-in for the Unity engine's 2D physics, written from what the scripts in src/ call (not Unity's
// own code): box triggers that send the scripts their trigger messages; nothing falls or collides.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    // A box, 1 x 1 scaled by its transform's localScale, around the transform's position.
    public class Collider2D : Component
    {
    }

    public struct LayerMask
    {
        private static readonly string[] layers = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null, "Wood" };

        public static int NameToLayer(string layerName)
        {
            return System.Array.IndexOf(layers, layerName);
        }
    }

    internal static class Physics2D
    {
        private static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        // Each overlapping pair in which one object has a Rigidbody2D: Enter when they start to
        // overlap, Stay while they do, Exit when they part, sent to both sides.
        internal static void Step()
        {
            Collider2D[] colliders = Object.FindObjectsOfType<Collider2D>();
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Length; i++)
            {
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    if (Overlap(colliders[i], colliders[j]) && (colliders[i].GetComponent<Rigidbody2D>() != null || colliders[j].GetComponent<Rigidbody2D>() != null))
                    {
                        now.Add((colliders[i], colliders[j]));
                    }
                }
            }
            foreach ((Collider2D a, Collider2D b) in touching.Where(pair => !now.Contains(pair)))
            {
                Send(a, b, "OnTriggerExit2D");
            }
            foreach ((Collider2D a, Collider2D b) in now)
            {
                Send(a, b, touching.Contains((a, b)) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
            }
            touching = now;
        }

        internal static void Clear()
        {
            touching.Clear();
        }

        private static bool Overlap(Collider2D a, Collider2D b)
        {
            Transform s = a.transform, t = b.transform;
            return Mathf.Abs(s.position.x - t.position.x) * 2 < s.localScale.x + t.localScale.x
                && Mathf.Abs(s.position.y - t.position.y) * 2 < s.localScale.y + t.localScale.y;
        }

        private static void Send(Collider2D a, Collider2D b, string message)
        {
            Engine.Send(a.gameObject, message, b);
            Engine.Send(b.gameObject, message, a);
        }
    }
}
