// Stand-in for GUI Animator for NGUI: a panel is moved in (activated if needed, and shown) or moved out
// (hidden, left active). A panel starts hidden. Nothing is animated.
using UnityEngine;

public class GUIAnimSystemNGUI
{
    public enum eGUIMove { Self, SelfAndChildren, Position }
}

public class GUIAnimNGUI : MonoBehaviour
{
    public bool shown;

    public void MoveIn()
    {
        if (!gameObject.activeSelf) gameObject.SetActive(true);
        shown = true;
    }

    public void MoveIn(GUIAnimSystemNGUI.eGUIMove move) { MoveIn(); }

    public void MoveOut() { shown = false; }

    public void MoveOut(GUIAnimSystemNGUI.eGUIMove move) { MoveOut(); }
}

public class GAngui : GUIAnimNGUI { }
