/*
 * Holds two panel references set by the scene, and has no methods.
 */
using UnityEngine;

public class dropdownController : MonoBehaviour
{
    public GameObject mainCanvas;
    public GameObject nameViewPanel;
}
