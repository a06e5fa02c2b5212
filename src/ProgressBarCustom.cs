/*
 * Drives a loading bar. On each frame, Update advances currentPercent at speed percent per second,
 * optionally stopping or looping at specifiedValue, and mirrors the value into the bar's Image
 * fill and a percentage Text. Once the value reaches 100, it swaps the loading panel for the name
 * panel and shows the menu slider. It also asks FoodController to download all food models, then
 * opens either the how-to panel or the food panel and mini menu, depending on a saved PlayerPrefs
 * key.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProgressBarCustom : MonoBehaviour
{
    public GameObject namedisplayPanel;
    public GameObject loadingPanel;
    public GameObject portraitCanvas;
    public GameObject mainCanvas;
    public GameObject howTo;
    public GameObject foodPanel;
    public GameObject miniMenu;

    [Header("OBJECTS")]
    public Transform loadingBar;
    public Transform textPercent;

    [Header("VARIABLES (IN-GAME)")]
    public bool isOn;
    public bool restart;

    [SerializeField][Range(0, 100)]
    float currentPercent;

    [Range(0, 100)]
    public int speed;

    [Header("SPECIFIED PERCENT")]
    public bool enableSpecified;  
    public bool enableLoop;

    [Range(0, 100)]
    public float specifiedValue;

    public FoodController fc;
    public menuControl menu;

    // Start is called before the first frame update
    void Start()
    {
        menu = menu.GetComponent<menuControl>();
    }

    // Update is called once per frame
    void Update()
    {


            if (currentPercent <= 100 && isOn == true && enableSpecified == false)
            {
                // Scaled by frame time, so at speed 20 going from 0 to 100 takes about five
                // seconds at any frame rate.
                currentPercent += speed * Time.deltaTime;

            }
            if (currentPercent <= 100 && isOn == true && enableSpecified == true)
            {
                if (currentPercent <= specifiedValue)
                {
                    currentPercent += speed * Time.deltaTime;
                }

                // With looping on, the value drops to 0 as soon as it reaches specifiedValue, so
                // the completion check below never sees 100.
                if (enableLoop == true && currentPercent >= specifiedValue)
                {
                    currentPercent = 0;
                }
            }

            // Because && binds tighter than ||, an exact 100 completes even when restart is true.
            // This block runs on each frame where the condition holds.
            if (currentPercent == 100 || currentPercent >= 100 && restart == false)
            {
                Debug.Log(currentPercent);
                namedisplayPanel.SetActive(true);

            loadingPanel.SetActive(false);

            //activates slider 
            menu.Slider.SetActive(true);

            //downloads food models
            fc = fc.GetComponent<FoodController>();
             fc.DownloadFoodModels("all");



            // A missing howTo key opens the how-to panel; otherwise the user goes straight to the
            // food panel and mini menu.
            if (!PlayerPrefs.HasKey("howTo"))
            {
                howTo.SetActive(true);
            }
            else
            {
                foodPanel.SetActive(true);
                miniMenu.SetActive(true);
            }



            }


            // fillAmount takes 0 to 1, so a value of 45.7 becomes 0.457.
            loadingBar.GetComponent<Image>().fillAmount = currentPercent / 100;
            // The int cast truncates, so 45.7 shows as "45%".
            textPercent.GetComponent<Text>().text = ((int)currentPercent).ToString("F0") + "%";

    }
}
