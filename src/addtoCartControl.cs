using Proyecto26;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class addtoCartControl : MonoBehaviour
{


    public GameObject addBtn;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Only reveals addBtn; nothing in this class hides it again.
    /// </summary>
    public void showAddtocartbtn()
    {
        addBtn.SetActive(true);
    }

    public void AddtoCart()
    {
    }

    }
