using UnityEngine;

/// <summary>
/// Touch area that turns the camera: follows the finger that first touched inside its rectangle
/// until it lifts and gives that finger's movement since the last frame, in degrees; with no
/// finger, the mouse axes.
/// </summary>
public class UITouchPad : MonoBehaviour
{
    #region Параметры
    public float sensitivity = 0.2f;                // градусов на пиксель
    private int cur_finger_id = int.MinValue;       // отслеживаемый палец
    private Vector2 last_pos;                       // позиция пальца в прошлом кадре
    private float vertical_vol = 0;                 // смещение по вертикали
    private float horizont_vol = 0;                 // смещение по горизонтали
    #endregion

    #region Методы
    public float GetVAxis()
    {
        return vertical_vol;
    }

    public float GetHAxis()
    {
        return horizont_vol;
    }

    void Update()
    {
        RectTransform rt = GetComponent<RectTransform>();
        bool find_finger = false;
        foreach (Touch Finger in Input.touches)
        {
            if ((cur_finger_id == int.MinValue) && (Mathf.Abs(Finger.position.x - rt.position.x) < rt.rect.width / 2) && (Mathf.Abs(Finger.position.y - rt.position.y) < rt.rect.height / 2))
            {
                cur_finger_id = Finger.fingerId;
                last_pos = Finger.position;
            }
            if (Finger.fingerId == cur_finger_id)
            {
                find_finger = true;
                horizont_vol = (Finger.position.x - last_pos.x) * sensitivity;
                vertical_vol = (Finger.position.y - last_pos.y) * sensitivity;
                last_pos = Finger.position;
            }
        }

        // Без пальца на панели камеру поворачивает мышь
        if (!find_finger)
        {
            cur_finger_id = int.MinValue;
            horizont_vol = Input.GetAxis("Mouse X");
            vertical_vol = Input.GetAxis("Mouse Y");
        }
    }
    #endregion
}
