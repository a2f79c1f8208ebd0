/*
 * A MonoBehaviour whose Start and Update bodies are empty.
 */
using UnityEngine;
using QuadaTix.Framework;

public class CanvasiOSX : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
        
    }
}
