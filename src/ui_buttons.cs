/*
 * Button handlers that load scenes by build index: 0 to go back, 1 for credits and 2 to play.
 */
using System;
using UnityEngine;

[Serializable]
public class ui_buttons : MonoBehaviour
{
    public void GoBack()
    {
        Application.LoadLevel(0);
    }

    public void Play()
    {
        Application.LoadLevel(2);
    }

    public void Credits()
    {
        Application.LoadLevel(1);
    }

    public void Main()
    {
    }
}
