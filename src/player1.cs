/*
 * Empty component: Start, Update and Main do nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class Player1 : MonoBehaviour
{
    public void Start()
    {
    }

    public void Update()
    {
    }

    public void Main()
    {
    }
}
