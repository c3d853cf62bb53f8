/*
 * A Grabbable variant that moves every frame and occasionally flips the sign of its rotation. Once
 * grabbed and below the stage's lower bound, it destroys its GameObject.
 */
using System;
using UnityEngine;

[Serializable]
public class SpecialGrabbable : Grabbable
{
    public new void Update()
    {
        this.move();

        // The roll succeeds roughly once per thousand frames.
        if (UnityEngine.Random.value < 0.001f)
        {
            this.rotation *= -1;
        }

        if (this.grabbed)
        {
            if (this.transform.position.y < -1.0f * this.gm.stageDimensions.y)
            {
                UnityEngine.Object.Destroy(this.gameObject);
            }
        }
    }
}
