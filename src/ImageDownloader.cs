/*
 * A MonoBehaviour with empty Start and Update hooks, so it adds no behavior.
 */
using UnityEngine;

public class ImageDownloader : MonoBehaviour {

    private void Start()
    {
    }

    private void Update()
    {
    }
}
