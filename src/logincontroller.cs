/*
 * Serializable plain data class for a login exchange, all of its fields strings.
 */
using UnityEngine;
using UnityEngine.Networking;


[System.Serializable]
public class loginController
{   
    public string email;
    public string token;
    public string status;
    public string message;
   
}
