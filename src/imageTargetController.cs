using UnityEngine;

public class imageTargetController : MonoBehaviour
{

    public GameObject guidePanel, imageTarget;
    
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        showGuide();
    }

    public void showGuide()
    {
        
        // activeInHierarchy is also false when a parent is inactive, so the guide shows in that
        // case too.
        if (!imageTarget.activeInHierarchy )
        {
            guidePanel.SetActive(true);
        }
        else
        {
            guidePanel.SetActive(false);
        }

    }
}
