/*
 * Turns the object around Z by spaced degrees each time more than speed seconds of real time pass,
 * starting again from zero on every enable.
 */
using System;
using UnityEngine;
[Serializable]
public class SpinPleaseWait : MonoBehaviour
{
    public float rot;
    public float spaced;
    public float speed;
    public float lastTime;
    public SpinPleaseWait()
    {
        spaced = 10;
        speed = 1;
    }

    public virtual void OnEnable()
    {
        // Real time is used, so the spin keeps going while Time.timeScale is zero.
        lastTime = Time.realtimeSinceStartup;
        rot = 0;
        {
            float _3 = rot;
            Vector3 _2 = transform.eulerAngles;
            _2.z = _3;
            transform.eulerAngles = _2;
        }
    }

    public virtual void Update()
    {
        if (!(Time.realtimeSinceStartup - lastTime <= speed))
        {
            // The timer restarts from now, so a long frame yields one step, not several.
            lastTime = Time.realtimeSinceStartup;
            rot = rot + spaced;
            // Keeps rot under 360; with the default 10-degree step, 350 wraps to 0.
            rot %= 360;
            {
                float _3 = rot;
                Vector3 _2 = transform.eulerAngles;
                _2.z = _3;
                transform.eulerAngles = _2;
            }
        }
    }

    public virtual void Main()
    {
    }
}
