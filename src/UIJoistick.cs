/*
 * Turns a touch held on an on-screen circle into two axis values between -1 and 1. When both are
 * zero, it falls back to the keyboard Vertical and Horizontal axes. A finger is captured when it
 * lands within the radius of the centre recorded at Start, then followed by fingerId until it
 * lifts, even outside the circle. Each frame the offset is divided by the radius, capped at length
 * 1, given a 0.2 dead zone per axis, scaled by 1.5 and clipped to ±1.
 */
using UnityEngine;

public class UIJoistick : MonoBehaviour {

    /// <summary>
    /// int.MinValue means no finger is tracked.
    /// </summary>
    private int cur_finger_id = int.MinValue;
    private Vector3 joystic_pos;
    private float radius;
    private float vertical_vol = 0;
    private float horizont_vol = 0;

    // Use this for initialization
    void Start () {
        joystic_pos = transform.GetComponent<RectTransform>().position;
        radius = transform.GetComponent<RectTransform>().rect.width / 2;
        print(radius);
    }

    public float GetVAxis()
    {
        return vertical_vol;
    }

    public float GetHAxis()
    {
        return horizont_vol;
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 localFingerPos = Vector3.zero;

        bool find_finger = cur_finger_id != int.MinValue;

        if ((find_finger == false)&&(Input.touchCount>0))
        {
            foreach (Touch Finger in Input.touches)
            {
                localFingerPos = new Vector3(Finger.position.x, Finger.position.y, 0);

                // If several touches fall inside the circle, the last one in the touch list is
                // kept.
                if ((localFingerPos - joystic_pos).magnitude < radius)
                {
                    find_finger = true;
                    cur_finger_id = Finger.fingerId;
                }
            }
        }


        if (find_finger)
        {
            find_finger = false;
            if (Input.touchCount > 0)
            {
                foreach (Touch Finger in Input.touches)
                {
                    if (Finger.fingerId == cur_finger_id)
                    {
                        find_finger = true;
                        localFingerPos = new Vector3(Finger.position.x, Finger.position.y, 0);
                        localFingerPos = (localFingerPos - joystic_pos) / radius;
                        if (localFingerPos.magnitude > 1)
                            localFingerPos.Normalize();

                        vertical_vol = localFingerPos.y;
                        horizont_vol = localFingerPos.x;

                        if ((vertical_vol < 0.2f)&&(vertical_vol> -0.2f))
                            vertical_vol=0;
                        if ((horizont_vol < 0.2f) && (horizont_vol > -0.2f))
                            horizont_vol=0;

                        // For example, 0.5 becomes 0.75, while 0.8 becomes 1.2 and is clipped to
                        // 1, so full output is reached at about two thirds of the radius.
                        vertical_vol *= 1.5f;
                        horizont_vol *= 1.5f;

                        if (vertical_vol > 1) vertical_vol = 1;
                        if (horizont_vol > 1) horizont_vol = 1;
                        if (vertical_vol < -1) vertical_vol = -1;
                        if (horizont_vol < -1) horizont_vol = -1;


                    }
                }
            }

            // The tracked finger has lifted, so tracking is released and the next frame searches
            // for a new touch.
            if (!find_finger)
            {
                cur_finger_id = int.MinValue;
            }

        }


        if (cur_finger_id == int.MinValue)
        {
            vertical_vol = 0;
            horizont_vol = 0;
        }

        // Keyboard axes take over whenever both values are zero, including inside the dead zone
        // while a finger is held.
        if ((vertical_vol==0)&&(horizont_vol == 0))
        {
            vertical_vol = Input.GetAxis("Vertical");
            horizont_vol = Input.GetAxis("Horizontal");
        }



    }




}
