/*
 * On scene start, asks the SoundManager on the same GameObject to play one named background track.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class sound_menu : MonoBehaviour
{
    public void Start()
    {
        ((SoundManager)this.GetComponent(typeof(SoundManager))).playSound("BGM01 Showtime Part 2");
    }

    public void Update()
    {
    }

    public void Main()
    {
    }
}
