/*
 * Writes the touch pad's current vertical and horizontal axis values into this object's Text every
 * frame, for checking input.
 */
using UnityEngine;
using UnityEngine.UI;
public class DebugJoyStick : MonoBehaviour {
    private UITouchPad touchPad;


    void Start ()
    {
        touchPad = FindObjectOfType<UITouchPad>();
	}

    // Update is called once per frame
    void Update()
    {
        GetComponent<Text>().text = "V="+touchPad.GetVAxis()+"    H="+ touchPad.GetHAxis();

    }
}
