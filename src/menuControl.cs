/*
 * Holds the menu's Slider object, and has no methods.
 */
using UnityEngine;

public class menuControl : MonoBehaviour
{
    public GameObject Slider;
}
