using System;
using UnityEngine;

public static class Extensions
{
    /// <summary>Deactivates and activates the object again, to refresh it.</summary>
    public static void OffOn(this GameObject gameObject)
    {
        gameObject.SetActive(false);
        gameObject.SetActive(true);
    }

    /// <summary>Destroys every child.</summary>
    public static void Clear(this Transform transform)
    {
        foreach (Transform child in transform)
        {
            UnityEngine.Object.Destroy(child.gameObject);
        }
    }

    /// <summary>Sets the colour of an "#RRGGBB" code.</summary>
    public static void customColor(this Material material, string code)
    {
        int rgb = Convert.ToInt32(code.TrimStart('#'), 16);
        material.color = new Color((rgb >> 16 & 255) / 255f, (rgb >> 8 & 255) / 255f, (rgb & 255) / 255f);
    }
}
