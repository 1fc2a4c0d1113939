using UnityEngine;

/// <summary>
/// AI: acts every 2 seconds, each instance starting 0-3 s late so enemies do not all act in the
/// same frame.
/// </summary>
public class TankAIController : MonoBehaviour
{
    #region Параметры
    private Transform targetAtk;                // Атакующая цель
    private TankController tc;                  // Ссылка на сам танк
    private GunController gc;                   // Ссылка на пушку танка
    #endregion

    #region Методы
    void Start ()
    {
        tc = GetComponent<TankController>();
        gc = GetComponentInChildren<GunController>();
        targetAtk = null;
        InvokeRepeating("Work",  Random.value*3 , 2);
        // The enemy prefabs reuse the player tank setup, so the built-in camera is removed to keep
        // Camera.main on the player.
        if (GetComponentInChildren<Camera>())                                                                   // Проверка наличия внутри танка камеры
            Destroy(GetComponentInChildren<Camera>().transform.gameObject);                                     // Удаление камеры
        
	}

    // Функция - характеристика работы танка  (вызывается раз в 2 секунды)
    private void Work()
    {
        if (tc.enabled == false)                                                // Проверка если танк "уничтожен", осуществляется выход из функции
            return;
        //ищем ближайшего атакующего врага.
        if (targetAtk == null)                                                  // Проверка наличия цели на данном шаге цикла
        {
            foreach (TankController tc2 in FindObjectsOfType<TankController>()) // В теле цикла производится поиск ближайшего вражеского танка
            {
                // Candidates are living tanks other than itself on another team; a negative team
                // number treats every tank as an enemy.
                if (  (transform.GetInstanceID() != tc2.transform.GetInstanceID())  && (tc2.enabled == true) && ((tc.cmd != tc2.cmd) || (tc.cmd<0)))
                {
                    if (targetAtk == null)
                        targetAtk = tc2.transform;
                    else
                    if (Vector3.Distance(targetAtk.position, transform.position) > Vector3.Distance(tc2.transform.position, transform.position))
                        targetAtk = tc2.transform;
                }
            }
        }
        else
        {
            if (targetAtk.GetComponent<TankController>().enabled == false)           // Если цель уничтожена, ссылка на неё сбрасывается
            {
                targetAtk = null;
                return;
            }

            Vector3 tpos = targetAtk.position;                                      // Позиция цели
            tc.SetTarget(tpos);                                                     // Отправление позиции цели контроллеру движения
            // Steering aims at a point 10 units to the tank's right of the target, so the tank
            // circles instead of driving head-on.
            Vector3 localPos = transform.InverseTransformPoint(targetAtk.position + transform.right * 10);
            if (localPos.x > 0)                                                     // Выставление по направлению движения и метод движения на цель контроллеру движения
                tc.SetAxisH(1);
            else
                tc.SetAxisH(-1);
            if (gc.patron != null)                                                  // Проверка наличия снаряда
            {

                float dist = Vector3.Distance(gc.transform.position, tpos);         // Расстояние от пушки до цели

                // If something blocks the line more than 20 units short of the target, the AI
                // keeps driving forward rather than wasting the shell.
                if (dist > 20 && Physics.Raycast(gc.transform.position, gc.transform.forward, dist - 20))
                {                                  // Если на линии выстрела перед целью есть преграда - танк продолжает движение вперед
                    tc.SetAxisV(1);
                    return;
                }
                tc.SetAxisV(0);
                Vector3 localPosGun = gc.transform.InverseTransformPoint(tpos);                 // вычисление локального вектора от пушки до цели 
                // The gun fires when the target lies close enough to its forward axis; the
                // required alignment grows with distance and stops at 0.9 (e.g. at 150 units about
                // 0.5).
                if (localPosGun.normalized.z > Mathf.Clamp((localPosGun.magnitude/300.0f),0.0f,0.9f))    // Если пушка наведена на цель достаточно точно - выстрел
                    tc.Shoot();
            }
            else
                tc.SetAxisV(1);
        }
    }
    #endregion

}
