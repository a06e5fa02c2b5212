/*
 * Fills two dropdown lists from data set in the Inspector: a button for each City at startup, and
 * after a city click, a button for each Restaurant whose city_id matches. City buttons pass their
 * id to showHotels and animate the city dropdown, while matching restaurant buttons animate the
 * hotel dropdown and open the category panel. showHotels destroys the children of item and clears
 * Checkbutton1 before rebuilding.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
public class json : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {     
     showcityDD();
    }

    public GameObject cityDD;
    public GameObject buttonPrefab;
    public GameObject buttonPrefab1;
    public GameObject hotelDD;
    public GameObject items1;
    public GameObject items2;
    public GameObject categoryPanel;
    public GameObject namedisplayPanel;
    public Transform item;
   
    /// <summary>
    /// Grows by one button per city each time showcityDD runs.
    /// </summary>
    public List<GameObject> Checkbutton;
    /// <summary>
    /// Restaurant buttons from the latest showHotels call; cleared at its start.
    /// </summary>
    public List<GameObject> Checkbutton1;
    public  List<City> city;
   
    public List<Restaurant> restaurant;
  
  

    [Serializable]
    public class City
    {
        public string id;
        public string name;
    }

    [Serializable]
    public class Restaurant
    {
        public string id;
        public string name;
        /// <summary>
        /// Matched against City.id by plain string equality.
        /// </summary>
        public string city_id;
    }

    public void showcityDD()//Show city
    {
        for (int i = 0; i < city.Count; i++)
        {
            // Copied into a per-iteration local so each button's lambda passes its own city id.
            string ID = city[i].id;
            GameObject button = Instantiate(buttonPrefab);
            button.transform.parent = items1.transform;
            // The label is expected to be the prefab's second child, holding a Text component.
            Transform buttonName = button.transform.GetChild(1);
            Debug.Log(buttonName);
            buttonName.GetComponent<Text>().text = city[i].name;

            buttonName.GetComponent<Text>().fontSize = 45;
            Button b = button.GetComponent<Button>();
           CustomDropdown cus = cityDD.GetComponent<CustomDropdown>();
            // One click both lists that city's restaurants and plays the dropdown animation.
            b.onClick.AddListener(() => showHotels(ID));
            b.onClick.AddListener(() => cus.Animate());
            Debug.Log(ID);
            Checkbutton.Add(button);
            
        }
    }

    public void showHotels(string cityId)
    {
        
        // Destroy takes effect at the end of the frame, so destroying children here does not
        // disturb the iteration.
        foreach (Transform child in item)
        {
            if (child)
            {
                Destroy(child.gameObject);
            }
        }

        Checkbutton1.Clear();

        for (int i=0;i<restaurant.Count;i++)
        {
            // Only this branch activates hotelDD and wires click listeners.
            if (cityId == restaurant[i].city_id)
            {
              
                Debug.Log(".<<<<matched>>>>.");
                hotelDD.SetActive(true);
                Debug.Log(restaurant[i].city_id);
                GameObject button = Instantiate(buttonPrefab1);
                button.transform.parent = items2.transform;
                Transform buttonName = button.transform.GetChild(1);
                Debug.Log(buttonName);
                buttonName.GetComponent<Text>().text = restaurant[i].name;
             
                Checkbutton1.Add(button);
                CustomDropdown cus = hotelDD.GetComponent<CustomDropdown>();


                Button b = button.GetComponent<Button>();
                b.onClick.AddListener(() => cus.Animate());
                b.onClick.AddListener(() => showCategory());
            }
            else if (cityId == "1")
            {
                
                Debug.Log("invalid");
                // With city id "1", each restaurant outside that city gets a label-only button
                // with no listener, so restaurants in cities "1" and "2" yield one clickable and
                // one inert button.
                GameObject button = Instantiate(buttonPrefab1);
                button.transform.parent = items2.transform;
                Transform buttonName = button.transform.GetChild(1);
                Debug.Log(buttonName);
                buttonName.GetComponent<Text>().text = restaurant[i].name;

                Checkbutton1.Add(button);


            }

          

        }

    }

    /// <summary>
    /// Switches from the name display to the category panel.
    /// </summary>
    public void showCategory()
    {
        categoryPanel.SetActive(true);
        namedisplayPanel.SetActive(false);
    }
}
