/*
 * Opens the inspector-set URL in the platform's handler when OpenURL runs.
 */
using UnityEngine;

public class OpenLinkScript : MonoBehaviour
{

    public string URL;

    public void OpenURL()
    {
        Application.OpenURL(URL);
    }
}
