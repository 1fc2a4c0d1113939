using UnityEngine;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    /// <summary>
    /// Acts as a virtual gamepad hub. A static inst, set in Awake, gives access to the child touch
    /// pad and joystick and to four delegate callbacks: A down, A up, B and X. On-screen buttons
    /// can call the public On methods, and Update maps Fire1, Fire2 and Fire3 onto the same events.
    /// On Windows and OS X platforms, the left mouse button also drives A and any scroll movement
    /// triggers X.
    /// </summary>
    public class DZVirtGamePad : MonoBehaviour
    {
        public static DZVirtGamePad inst;

        private UITouchPad touchpad;
        private UIJoistick joystick;
        public delegate void BtnEvent();

        public BtnEvent aBtnDown;
        public BtnEvent aBtnUp;
        public BtnEvent bBtnClick;
        public BtnEvent xBtnClick;

        void Awake()
        {
            // If several instances awaken, the last one to run Awake becomes inst.
            inst = this;

            touchpad = transform.GetComponentInChildren<UITouchPad>();
            joystick = transform.GetComponentInChildren<UIJoistick>();
        }

        public static bool IsWinPlatform()
        {
            if ((Application.platform == RuntimePlatform.WindowsEditor) || (Application.platform == RuntimePlatform.WindowsPlayer) ||
                (Application.platform == RuntimePlatform.WindowsWebPlayer) || (Application.platform == RuntimePlatform.OSXDashboardPlayer) ||
                (Application.platform == RuntimePlatform.OSXEditor) || (Application.platform == RuntimePlatform.OSXPlayer) ||
                (Application.platform == RuntimePlatform.OSXWebPlayer))
                return true;

            return false;
        }

        public UIJoistick GetJStick()
        {
            return joystick;
        }

        public UITouchPad GetTPad()
        {
            return touchpad;
        }

        public void OnABtnDown()
        {
            // Each On method does nothing while no handler is assigned to its delegate.
            if (aBtnDown != null)
                aBtnDown();
        }

        public void OnABtnUp()
        {
            if (aBtnUp != null)
                aBtnUp();
        }

        public void OnBBtnClick()
        {
            if (bBtnClick != null)
                bBtnClick();
        }

        public void OnXBtnClick()
        {
            if (xBtnClick != null)
                xBtnClick();
        }

        void Update()
        {
            if (Input.GetButtonDown("Fire1"))
            {
                OnABtnDown();
            }
            if (Input.GetButtonUp("Fire1"))
            {
                OnABtnUp();
            }

            if (Input.GetButtonDown("Fire2"))
            {
                OnBBtnClick();
            }
            if (Input.GetButtonDown("Fire3"))
            {
                OnXBtnClick();
            }

            if (IsWinPlatform())
            {
                // The mouse is skipped when Fire1 also changed this frame, so a mouse button bound
                // to Fire1 raises A only once.
                if (Input.GetMouseButtonDown(0) && !Input.GetButtonDown("Fire1"))
                {
                    OnABtnDown();
                }
                if (Input.GetMouseButtonUp(0) && !Input.GetButtonUp("Fire1"))
                {
                    OnABtnUp();
                }

                // X fires on every frame the wheel moves, so one scroll gesture can raise it
                // several times.
                if (Mathf.Abs(Input.mouseScrollDelta.y)>0)
                {
                    OnXBtnClick();
                }
            }
        }
    }
}
