/*
 * Blends child RectTransforms between stored layouts. Each Snapshot holds values keyed by a path
 * below this object and by a field: sizeDelta, localPosition or localScale. Lerp picks two frames
 * by index and interpolates every value the two share, writing the result straight to the
 * transform found at its path.
 */
using System.Collections.Generic;
using UnityEngine;

public class RectTransformTweens : MonoBehaviour
{
    

    [SerializeField]
    public Snapshot defaultFrame;
    [SerializeField]
    public List<Snapshot> frames;

    public bool showDebugInfo = true;

    public RectTransform recttransform
    {
        get
        {
            return transform as RectTransform;
        }
    }

    public int FrameCount
    {
        get
        {
            return frames == null ? 0 : frames.Count;
        }
    }

    /// <summary>
    /// Pairs each entry of the from frame with the to-frame entry for the same path and field;
    /// entries present in only one frame are not touched. Unity's Lerp clamps t to 0..1, so at t
    /// 0.5 a sizeDelta going from (100,0) to (200,0) becomes (150,0).
    /// </summary>
    public void Lerp(int FromFrame, int ToFrame, float t)
    {

        if (frames == null || frames.Count <= FromFrame || frames.Count <= ToFrame)
        {
            Debug.LogWarningFormat("RectTransformTweens cannot Lerp from frame {0} to {1}", FromFrame, ToFrame);
            return;
        }
        Snapshot FF = frames[FromFrame];
        Snapshot TF = frames[ToFrame];
        foreach (var sv in FF.values)
        {
            foreach (var s2 in TF.values)
            {
                if (sv.path == s2.path && sv.field == s2.field)
                {
                    // Each path must name a RectTransform below this object for the assignments to
                    // succeed.
                    RectTransform rt = transform.Find(sv.path) as RectTransform;
                    switch (sv.field)
                    {
                        case SnapshotField.sizeDelta: rt.sizeDelta = Vector2.Lerp(sv.v2, s2.v2, t); break;
                        // The tween's own RectTransform keeps its localPosition, so only its
                        // children move, while its size and scale still change.
                        case SnapshotField.localPosition: if (rt != this.recttransform) rt.localPosition = Vector3.Lerp(sv.v3, s2.v3, t); break;
                        case SnapshotField.localScale: rt.localScale = Vector3.Lerp(sv.v3, s2.v3, t); break;
                    }
                }
            }
        }

    }



    [System.Serializable]
    public class Snapshot
    {
        public SnapshotValue[] values;
    }

    /// <summary>
    /// v2 is read for sizeDelta, and v3 for localPosition and localScale.
    /// </summary>
    [System.Serializable]
    public class SnapshotValue
    {
        public Vector2 v2;
        public Vector3 v3;
        /// <summary>
        /// Path relative to the RectTransformTweens
        /// </summary>
        public string path;
        public SnapshotField field;
    }

    public enum SnapshotField
    {
        sizeDelta,
        localPosition,
        localScale
    }
}
