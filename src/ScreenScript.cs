/*
 * Base component whose showPanel and hidePanel slide the GUIAnimNGUI on its own object in or out.
 */
using UnityEngine;

public class ScreenScript : MonoBehaviour
{
    public virtual void showPanel()
    {
        GetComponent<GUIAnimNGUI>().MoveIn();
    }

    public virtual void hidePanel()
    {
        GetComponent<GUIAnimNGUI>().MoveOut();
    }
}
