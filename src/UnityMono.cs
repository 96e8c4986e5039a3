/*
 * Empty MonoBehaviour that AudioClipPlayer adds to its root object to host coroutines.
 */
using UnityEngine;

public class UnityMono : MonoBehaviour
{
    void Start()
    {
    }
    void Update()
    {
    }
}
