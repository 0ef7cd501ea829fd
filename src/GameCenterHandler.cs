/*
 * Starts authenticating the local user with the platform's social service on Start, and only logs
 * whether sign-in succeeded.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class GameCenterHandler : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        Social.localUser.Authenticate(ProcessAuthentication);
    }

    void ProcessAuthentication(bool success) {
        if(success) {
            Debug.Log("Authenticated");
    
        }
        else {
            Debug.Log("Failed to authenticate");
        }
    }

}
