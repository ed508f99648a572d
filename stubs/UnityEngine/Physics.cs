// Stand-in for UnityEngine's Physics, LayerMask and RigidbodyConstraints (engine not available here): a plain step on world-space boxes (AABB).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

        const float fSkin = 0.01f; // Unity's default contact offset
        const float fFriction = 0.6f; // Unity's default friction
        // touching collider pairs (earlier-made first) and whether the pair is a trigger one
        static Dictionary<(Collider, Collider), bool> dictTouch = new Dictionary<(Collider, Collider), bool>();

        // one fixed step: bodies fall and stop on non-trigger colliders, then enter and exit messages
        internal static void Step(float dt)
        {
            List<Collider> listCol = new List<Collider>();
            foreach (Collider c in Object.FindObjectsOfType(typeof(Collider))) if (c.enabled) listCol.Add(c);
            int n = listCol.Count;
            Rigidbody[] arrRb = new Rigidbody[n];
            for (int i = 0; i < n; i++) arrRb[i] = Body(listCol[i]);
            foreach (Rigidbody rb in Object.FindObjectsOfType(typeof(Rigidbody))) if (!rb.isKinematic) Move(rb, listCol, arrRb, dt);
            Bounds[] arrB = new Bounds[n];
            for (int i = 0; i < n; i++) arrB[i] = listCol[i].bounds;
            Dictionary<(Collider, Collider), bool> dictNow = new Dictionary<(Collider, Collider), bool>();
            for (int i = 0; i < n; i++)
                for (int j = i + 1; j < n; j++)
                {
                    Collider a = listCol[i], b = listCol[j];
                    Rigidbody ra = arrRb[i], rb = arrRb[j];
                    if (ra != null && ra == rb) continue; // parts of one body
                    bool bTrigger = a.isTrigger || b.isTrigger;
                    // a trigger needs a body or a CharacterController on one side, a collision a non-kinematic body
                    bool bA = bTrigger ? ra || a is CharacterController : ra && !ra.isKinematic;
                    bool bB = bTrigger ? rb || b is CharacterController : rb && !rb.isKinematic;
                    if ((bA || bB) && Overlap(arrB[i], arrB[j], fSkin)) dictNow[(a, b)] = bTrigger;
                }
            // a disabled, inactive or destroyed collider leaves without an exit, as in Unity
            HashSet<Collider> setLive = new HashSet<Collider>(listCol);
            foreach (KeyValuePair<(Collider, Collider), bool> kv in dictTouch)
                if (!dictNow.ContainsKey(kv.Key) && setLive.Contains(kv.Key.Item1) && setLive.Contains(kv.Key.Item2)) Send(kv.Key, kv.Value, "Exit");
            foreach (KeyValuePair<(Collider, Collider), bool> kv in dictNow)
                if (!dictTouch.ContainsKey(kv.Key)) Send(kv.Key, kv.Value, "Enter");
            dictTouch = dictNow;
        }

        // gravity and velocity; a collider whose centre is above (below) a non-trigger collider stops on its top (bottom)
        static void Move(Rigidbody rb, List<Collider> listCol, Rigidbody[] arrRb, float dt)
        {
            Vector3 v = rb.velocity;
            if (rb.useGravity) v += gravity * dt;
            if ((rb.constraints & RigidbodyConstraints.FreezePositionX) != 0) v.x = 0;
            if ((rb.constraints & RigidbodyConstraints.FreezePositionY) != 0) v.y = 0;
            if ((rb.constraints & RigidbodyConstraints.FreezePositionZ) != 0) v.z = 0;
            Vector3 d = v * dt;
            bool bGround = false;
            for (int i = 0; i < listCol.Count; i++)
            {
                if (listCol[i].isTrigger || arrRb[i] != rb) continue;
                Bounds b = listCol[i].bounds, moved = b;
                moved.center += d;
                float fBottom = b.center.y - b.extents.y, fTop = b.center.y + b.extents.y;
                for (int k = 0; k < listCol.Count; k++)
                {
                    if (listCol[k].isTrigger || arrRb[k] == rb) continue;
                    Bounds ob = listCol[k].bounds;
                    if (!Overlap(moved, ob, 0f, true)) continue;
                    float fOTop = ob.center.y + ob.extents.y, fOBottom = ob.center.y - ob.extents.y;
                    if (b.center.y >= fOTop && fBottom + d.y < fOTop) { d.y = fOTop - fBottom; v.y = Mathf.Max(v.y, 0f); bGround = true; }
                    else if (b.center.y <= fOBottom && fTop + d.y > fOBottom) { d.y = fOBottom - fTop; v.y = Mathf.Min(v.y, 0f); }
                }
            }
            // standing on a collider, sliding slows down with Unity's default friction (0.6)
            Vector3 vFlat = new Vector3(v.x, 0f, v.z);
            float fSpeed = vFlat.magnitude, fSlow = fFriction * Mathf.Abs(gravity.y) * dt;
            if (bGround && fSpeed > 0f) { vFlat *= Mathf.Max(fSpeed - fSlow, 0f) / fSpeed; v.x = vFlat.x; v.z = vFlat.z; }
            rb.velocity = v;
            rb.transform.position += d;
        }

        // the Rigidbody on the collider's object or a parent (compound collider)
        static Rigidbody Body(Collider c)
        {
            for (Transform t = c.transform; t != null; t = t.parent)
            {
                Rigidbody rb = t.GetComponent<Rigidbody>();
                if (rb) return rb;
            }
            return null;
        }

        static bool Overlap(Bounds a, Bounds b, float skin, bool flatOnly = false)
        {
            Vector3 d = a.center - b.center, e = a.extents + b.extents;
            return Mathf.Abs(d.x) < e.x + skin && Mathf.Abs(d.z) < e.z + skin && (flatOnly || Mathf.Abs(d.y) < e.y + skin);
        }

        // triggers reach both colliders' objects and their bodies' objects; collisions the bodies' objects (or the collider's without body)
        static void Send((Collider, Collider) pair, bool bTrigger, string when)
        {
            Tell(pair.Item1, pair.Item2, bTrigger, when);
            Tell(pair.Item2, pair.Item1, bTrigger, when);
        }
        static void Tell(Collider c, Collider other, bool bTrigger, string when)
        {
            Rigidbody rb = Body(c);
            GameObject go = rb ? rb.gameObject : c.gameObject;
            if (!bTrigger) { go.Message("OnCollision" + when, new Collision { collider = other }, true); return; }
            c.gameObject.Message("OnTrigger" + when, other, true);
            if (go != c.gameObject) go.Message("OnTrigger" + when, other, true);
        }
    }

    public struct LayerMask
    {
        // the project's own layers
        static readonly string[] arrLayerName = { "Item", "Road", "Sky", "Effect", "Player" };

        public static int NameToLayer(string layerName) { return Array.IndexOf(arrLayerName, layerName); }
    }

    [Flags]
    public enum RigidbodyConstraints
    {
        FreezePositionX = 1, FreezePositionY = 2, FreezePositionZ = 4,
        FreezeRotationX = 8, FreezeRotationY = 16, FreezeRotationZ = 32,
        FreezeRotation = FreezeRotationX | FreezeRotationY | FreezeRotationZ
    }
}
