/*
 * Tilts a gun barrel up and down toward a target point and fires projectiles. Each physics step it
 * turns by a fixed angle about its local right axis toward the target, then clamps the pitch
 * against the angles saved in Awake. Shoot spawns one projectile and sets patron to null, and it
 * stays null until another script assigns it again, so patron also serves as the loaded flag.
 */
using UnityEngine;

public class GunController : MonoBehaviour
{
    #region Параметры
    public Transform patron;                    // снаряд

    private Vector3 target;                     // целевая точка
    private Vector3 def_ang;                    // сохраненное значение исходного поворота пушки
    private float speed = 10;                   // текущая скорость
    private float def_speed = 10;               // скорость поворота
    private float max_limit = 30;               // предел наклона вверх
    private float min_limit = -15;              // предел наклона вниз
    #endregion

    #region Методы
    void Awake ()
    {
        def_ang = transform.localEulerAngles;
	}

    // Функция назначения целевой точки
    public void SetTarget (Vector3 v)
    {
        target = v;
    }

    // Функция для совершения выстрел
    public void Shoot()
    {
        if (patron != null)
        {

            // Spawns 10 units ahead along the barrel and stamps the owner's team and root instance
            // id, so SnariadLife can ignore hits on the same team or on the shooter.
            Transform go = Instantiate(patron, transform.position + transform.forward * 10, transform.rotation) as Transform;
            go.GetComponent<SnariadLife>().cmd = transform.root.GetComponent<TankController>().cmd;
            go.GetComponent<SnariadLife>().parentID = transform.root.GetInstanceID();
        }
        patron = null;
    }

    // Функция поворота пушки в необходимом направлении
    void FixedUpdate ()
    {
        Vector3 VecT = transform.InverseTransformPoint(target);
         // When the target's normalized local y is within 0.03 of zero, the step drops to a fifth
         // (2 instead of 10 degrees per second), so the barrel settles in smaller steps near
         // alignment.
         if (Mathf.Abs(VecT.normalized.y) < 0.03)
        {
            speed = def_speed/5;
        }
        else
            speed = def_speed;

        
        if (VecT.y < 0)
        {
            transform.rotation *= Quaternion.AngleAxis(speed * Time.fixedDeltaTime, Vector3.right);
        }
        else
        {
            transform.rotation *= Quaternion.AngleAxis(-speed * Time.fixedDeltaTime, Vector3.right);
        }


       

        // Расчёт ограничений по вертикали
       if(Mathf.Abs(transform.localEulerAngles.y)>160)
        {
            // In this branch the pitch offset from the saved angle is compared with the upward
            // limit of 30; past it, the rotation snaps to the saved angles tilted by that limit.
            if (((-transform.localEulerAngles.x) + def_ang.x) > max_limit)
            {
                transform.localEulerAngles = def_ang - Vector3.right * max_limit;
            }
        }
       else
        {
            // Otherwise the same offset is checked against 15, the negated downward limit, and
            // snaps back in the same way.
            if (((-transform.localEulerAngles.x) + def_ang.x) > -min_limit)
            {
                transform.localEulerAngles = def_ang - Vector3.right * min_limit;
            }

        }

    }

    #endregion
}
