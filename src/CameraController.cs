/*
 * Orbits the camera around its parent each frame: it yaws about the parent's up axis and pitches
 * about its own right axis, using the touch pad's axis values as degrees per frame.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
    #region Параметры
    private UITouchPad touchPad;                    // Сенсоры input
    #endregion

    #region Методы
    // Возвращает указатель input сенсоров
    void Start ()
    {
        touchPad = FindObjectOfType<UITouchPad>();
	}

    void Update ()
    {
        transform.RotateAround(transform.parent.position, transform.parent.up, touchPad.GetHAxis());
        transform.RotateAround(transform.parent.position, transform.right, -touchPad.GetVAxis());
    }
    #endregion
}
