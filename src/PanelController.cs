/*
 * Builds and filters a list of item buttons in a UI panel. DDbtnInstance spawns prefab copies
 * under the scene object named Items. The searching method shows only those Buttons whose
 * description text contains the input field's text.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class PanelController : MonoBehaviour
{

    public GameObject buttonPrefab;

    public GameObject intopanel;
    public GameObject selectionpanel;
    /// <summary>
    /// Filled in the Inspector; DDbtnInstance does not add its spawned copies here, so searching
    /// only filters buttons assigned to this list.
    /// </summary>
    public List<GameObject> Buttons;
    public InputField inputfield;
    


    // Start is called before the first frame update
    void Start()
    {
        


    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void DDbtnInstance()
    {

        Debug.Log("kiddooooo");
       
       for (int i = 0; i < 5; i++)
        {
            var btn = Instantiate(buttonPrefab);
            Debug.Log(btn);
 
         // Looked up by name on every pass; if no active object is named Items, Find returns null
         // and the parent assignment throws.
         var panel = GameObject.Find("Items");
            btn.transform.parent = panel.transform;
            Debug.Log(panel);
            Debug.Log("finded");


        }


        

    }
    //searching for an item in search panel
    public void searching()
    {
        // The field is re-found on each call, replacing any InputField reference set in the
        // Inspector.
        var inputs = GameObject.Find("InputField");
        Debug.Log(inputs);
        inputfield = inputs.GetComponent<InputField>();
        Debug.Log(inputfield.text);
        string title = inputfield.text;
        Debug.Log(inputfield.text);



        if (title==null)
        {
            foreach (GameObject item in Buttons)
            {
                Debug.Log("hey");
                
            }
        }

        else
        {
            // Every button is hidden first, so the second loop only has to reactivate the matches.
            for (int i = 0; i < Buttons.Count; i++)
            {

                Buttons[i].SetActive(false);


            }

            for (int i = 0; i < Buttons.Count; i++)
            {
                // Each button must have a Text component on its second child (index 1), which
                // holds the description.
                Transform objDescp = Buttons[i].transform.GetChild(1);
                Debug.Log(objDescp);
                string objdescpText = objDescp.GetComponent<Text>().text;
                Debug.Log(objdescpText);


                // Case-sensitive ordinal match; an empty search text matches every description, so
                // all buttons reappear.
                if (objdescpText.Contains(title))
                {

                    Debug.Log("heyyyyooo");
                    Debug.Log(Buttons[i]);
                    Buttons[i].SetActive(true);
                 }


            }
                
         }
    }
    
}
