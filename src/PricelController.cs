/*
 * Moves a UI crosshair to the spot the gun points at and blinks it while the gun is unloaded. The
 * gun is taken from the assigned tank or, when none is set, from the first GunController found in
 * the scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class PricelController : MonoBehaviour
{
    #region Параметры
    public Transform tank;

    private Transform gun;
    private GunController gc;
    #endregion

    #region Методы
    void Awake()
    {
        if (tank == null)
        {
            gc = FindObjectOfType<GunController>();
        }
        else
        {
            gc = tank.GetComponentInChildren<GunController>();
        }
        gun = gc.transform;
    }

    void Update()
    {
        if (gun != null)
        {
            RaycastHit hitInfo;
            // Defaults to a point 1000 units ahead along the barrel; a ray hit within that range
            // replaces it with the hit point.
            Vector3 prj = gun.position + gun.forward * 1000;
            if (Physics.Raycast(gun.position, gun.forward, out hitInfo, 1000))
            {
                prj= hitInfo.point;
            }

            Vector3 screenPos = Camera.main.WorldToScreenPoint(prj);
            // Zeroing z keeps the crosshair on the canvas plane whatever the world depth of the
            // aim point.
            screenPos.z = 0;
            transform.position = screenPos;
        }

        // мигание если нет снаряда
        if (gc != null)
        {
            if (gc.patron == null)
            {
                // Starts the 0.2-second blink timer only once; reloading cancels it and forces the
                // image visible again.
                if (!IsInvoking("Miganie"))
                {
                    InvokeRepeating("Miganie", 0, 0.2f);
                }
            }
            else
            {
                GetComponent<Image>().enabled = true;
                CancelInvoke("Miganie");
            }
        }

    }

    private void Miganie()
    {
        GetComponent<Image>().enabled = !GetComponent<Image>().enabled;
    }

    #endregion
}
