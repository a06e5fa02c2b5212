// Stand-ins for the asset-store UI plug-ins the scenes use: CustomDropdown, UIAccordionElement, and MNP's
// native preloader (it only logs).
using UnityEngine;
using UnityEngine.UI;

public class CustomDropdown : MonoBehaviour
{
    public Text selectedText;
    public bool customPlaceholder;
    public bool isOn;

    /// <summary>Opens the dropdown, or shuts it when open.</summary>
    public void Animate() => isOn = !isOn;
}

public class UIAccordionElement : Toggle { }

public static class MNP
{
    public static void ShowPreloader(string title, string message) => Debug.Log("Preloader: " + title + " " + message);
    public static void HidePreloader() => Debug.Log("Preloader hidden");
}
