/*
 * Skipping hides the guide panel and shows the scan panel.
 */
using UnityEngine;

public class QrGuide : MonoBehaviour
{
    [SerializeField]private GameObject GuidePanel;
    [SerializeField]private GameObject ScanPanel;

    public void skip()
    {
        GuidePanel.SetActive(false);
        ScanPanel.SetActive(true);
    }

}
