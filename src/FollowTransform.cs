/*
 * Each frame copies the target's world position onto this object and, when faceForward is set, its
 * forward direction too.
 */
using System;
using UnityEngine;
[Serializable]
public class FollowTransform : MonoBehaviour
{
    public Transform targetTransform;
    public bool faceForward;
    private Transform thisTransform;
    public FollowTransform()
    {
    }

    public virtual void Start()
    {
        // Cached once in Start so Update reuses it each frame.
        thisTransform = transform;
    }

    public virtual void Update()
    {
        thisTransform.position = targetTransform.position;
        if (faceForward)
            thisTransform.forward = targetTransform.forward;
    }

    public virtual void Main()
    {
    }
}
