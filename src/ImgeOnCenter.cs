/*
 * Pins this UI element to the centre of the screen every frame, so it stays centred after a
 * resolution change.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImgeOnCenter : MonoBehaviour
{
    private RectTransform rt;
    #region Методы
    void Start()
    {
        rt = GetComponent<RectTransform>();
    }

    void Update()
    {
        rt.position = new Vector3(Screen.width / 2, Screen.height / 2,0) ;
    }
    #endregion
}
