using UnityEngine;

/// <summary>
/// Turret: turns about its local up axis toward the target and passes the same target on to the
/// gun.
/// </summary>
public class BashniaController : MonoBehaviour
{
    #region Параметры
    private float curAngle;                       // текущий угол
    private float targetAngle;                    // необходимый угол
    private Vector3 target;                       //целевая точка в кот. должна смотреть башня
    private float speed = 10;                     // текущая скорость вращения башни
    public float def_speed = 10.0f;             // скорость вращения башни
    private float hAxis;                          //полуенный вектор с сенсора для  игрока
    private GunController gc;                     //пушка
    #endregion

    #region Методы
    void Awake ()
    {
        gc = GetComponentInChildren<GunController>();
	}

    public void SetTarget (Vector3 v)
    {
        target = v;
        gc.SetTarget(v);
    }

    // Функция определения полученного с сенсоров смещения по горизонтали
    public void SetAxisH(float v)
    {
        hAxis = v;
    }


    void FixedUpdate ()
    {
        Vector3 VecT = transform.InverseTransformPoint(target);
        // Within a small sideways offset the turn speed drops to a fifth, which reduces
        // overshooting and jitter around the aim point.
        if (Mathf.Abs(VecT.normalized.x) < 0.03)
        {
            speed = def_speed/5;
        }
        else
            speed = def_speed;


        // There is no dead zone, so the turret always turns one way or the other and swings
        // slightly around the target.
        if (VecT.x > 0)
        {
            transform.rotation *= Quaternion.AngleAxis(speed * Time.fixedDeltaTime, Vector3.up);
        }
        else
        {
            transform.rotation *= Quaternion.AngleAxis(-speed * Time.fixedDeltaTime, Vector3.up);
        }
    }
    #endregion
}
