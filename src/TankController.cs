using UnityEngine;

/// <summary>
/// Drives a tank over the terrain, reloads the gun and handles destruction and the end of the
/// match.
/// </summary>
public class TankController : MonoBehaviour
{
    #region Параметры
    public Transform patron;                        // снаряд
    public int cmd;                                 // группа

    private float reload_time = 10;                 // время перезарядки
    private float reload_time_cur;                  // Текущее время перезарядки

    // геометрические параметры
    private float angleTank;                        // угол поворота танка
    private float raysLen = 0.4f;                   // длинна лучей
    private float raysOffs = 0.1f;                  // смещение точек лучей
    // управление
    public float speed = 5;                         //  скорость перемещения
    public float speedRot = 10;                     // скорость поворота
    public float speedRotBash = 10;                 // скорость вращения башни

    // составные элементы танка
    private BashniaController bc;                   // Указатель на башню
    private GunController gc;                       // Указатель на пушку
    private Rigidbody rgbdy;                        // Тело 
    private Transform fire_final;                   // Система огня

    private float hAxis;                            // полученный с сенсоров вектор смещения по горизонтали
    private float vAxis;                            // полученный с сенсоров вектор смещения по вертикали
   
    #endregion

    #region Методы 
    void Awake ()
    {
        rgbdy = GetComponent<Rigidbody>();                                      // Записываем в переменную указатель на тело
        // A random starting value staggers the first reloads between tanks.
        reload_time_cur = Random.value * reload_time;                           // случайное начальное время перезарядки
        bc = GetComponentInChildren<BashniaController>();                       // Записываем в переменную указатель на башню
        gc = GetComponentInChildren<GunController>();                           // Записываем в переменную указатель на пушку
        bc.def_speed = speedRotBash;                                            // Записываем в башню значение скоросьи её вращения
        fire_final = GetComponentInChildren<UnityStandardAssets.Effects.ParticleSystemMultiplier>().transform;         // запись указателя на эффект огня
        fire_final.gameObject.SetActive(false);                                 // Установка activeSelf с значение false для эффекта огня
        // Team 1 is tinted red; material creates per-renderer copies, so shared materials stay
        // unchanged.
        if (cmd==1)                                                             // Для группы 1 все меши танка перекрашиваются в красноватый цвет
        {
            MeshRenderer[] meshes = GetComponentsInChildren<MeshRenderer>();
            foreach(MeshRenderer mr in meshes)
            {
                mr.material.color = new Color(1.0f, 0.5f, 0.5f, 1.0f);
            }
        }

    }

    // Функция приказа выстрела в сторону пушки
    public void Shoot()
    {
        gc.Shoot();
    }

    // Функция определения полученного с сенсоров смещения по горизонтали
    public void SetAxisH(float v)
    {
        hAxis = v;
    }

    // Функция определение полученного с сенсоров смещения по вертикали
    public void SetAxisV(float v)
    {
        vAxis = v;
    }

    // Функция отсылки полученного с сенсоров вектора в сторону башни
     public  void SetTarget(Vector3 v)
    {
        bc.SetTarget(v);
    }

    // Функция отсылки значения полученного с сенсоров вектора смещения по горизонтали
    public float GetAxisH()
      {
        return hAxis;
      }

    // Функция отсылки значения полученного с сенсоров вектора смещения по вертикали
    public  float GetAxisV()
     {
        return vAxis;
     }

    // Функция контроллер управления объекта гусеничного тракториста. Функция вычисляет необходимы позиции и повороты для
    // объекта гусеничного тракториста.

    void FixedUpdate ()
    {
        // Работа с перезарядкой
        if (gc.patron == null)                                                              // Проверка наличия снаряда в пушке
        {
            // Reload time only advances while the gun is empty, and a shell is loaded after 10 s.
            reload_time_cur += Time.fixedDeltaTime;                                         // Запись в результат сложения значения "reload_time_cur"[перезарядки] и "fixedDeltaTime"[счетчика тиков "за последнее время"]
            if (reload_time_cur > reload_time)                                              // Проверка неперезарядилось ли. Если перезарядилось, что
            {
                reload_time_cur = 0;                                                        // Зануляется значение "reload_time_cur" [перезарядки]
                gc.patron = patron;                                                         // Заряжаем снаряд в пушку
            }
        }


        //Вычисление высоты! Позиция = точка пересечения луча идущего сверху вниз с поверхностью ландшафта
        RaycastHit hitInfo;                                                                                                 // Создание буфера данных 
        // The ray starts 1 unit above the pivot and goes down up to 10 units on the Terrain layer
        // only; with no ground below, the tank is held still.
        if(Physics.Raycast(transform.position + transform.up, -transform.up, out hitInfo, 10, LayerMask.GetMask("Terrain")))
        {
            transform.position = hitInfo.point;


        //Вычисление вращения по плоскости
            transform.up += (hitInfo.normal - transform.up) * Time.fixedDeltaTime*3;

            // Вращения вокруг вертикальной оси игрока!!!  Начало
            angleTank += speedRot * hAxis * Time.fixedDeltaTime;
            transform.rotation *= Quaternion.AngleAxis(angleTank, Vector3.up);
            // Вращения вокруг вертикальной оси игрока!!! Конец 

            // Перемещение танка вперед/назад !!  Начало. Проверка пересечения ландшафта лучами
            if (Physics.Raycast(transform.position + transform.forward * speed * vAxis * Time.fixedDeltaTime + transform.up, -transform.up, out hitInfo, 10, LayerMask.GetMask("Terrain")))
            { 
                // Перемещение танка вперед/назад если hitInfo.normal.y больше 0.5f // Начало
                if (hitInfo.normal.y > 0.5f)
                {
                    rgbdy.velocity = transform.forward * speed * vAxis;
                }
                // Перемещение танка вперед/назад если hitInfo.normal.y больше 0.5f // Конец
                else
                {
                    rgbdy.velocity = Vector3.zero;
                }
            }
            else
            {
                rgbdy.velocity = Vector3.zero;
            }
            // Перемещение танка вперед/назад !!  Конец

        }
        else
        {
            rgbdy.velocity = Vector3.zero;
        }

        // Проверка нахождения перевернут ли танк. !!! Начало 
        if (transform.up.y<0)
        {
            // A flipped tank is destroyed by the same path as a hit.
            Damage(1000);       // Когда основание танка перевернуто методу Damage передается значение = 1000
        }
        // Проверка нахождения перевернут ли танк - если его основание ниже нуля то уничтожить !!! Конец
    }


    // Функция Damage()  используется для "уничтожения" танка
    public void Damage(float vol)
    {
        GetComponent<TankController>().enabled = false;         // Отключение контроллера танка
        bc.enabled = false;
        gc.enabled = false;
        GetComponent<Rigidbody>().useGravity = true;
        gameObject.layer = 0;                                   // Перевод объекта в слой по умолчанию
        fire_final.gameObject.SetActive(true);                  // Вызов эффекта регулируемого объекта огонь активен
        int count = 0;                                          // Подсчёт оставшихся активных танков группы 1
        foreach (TankController tc in FindObjectsOfType<TankController>())
        {
            if ((tc.enabled == true) && (tc.cmd == 1))
            {                                                   // Если танк активен и принадлежит группе 1 - то
                count++;                                        // В параметре "count" увеличивается количество
            }
        }

        // With no living team-1 tanks left, the player wins, and this is checked before the
        // player-loss check.
        if (count == 0)
        {
            GameMenu.Instance.OnEnd(true);
            return;
        }

        // Only the player's tank carries an enabled TankUserController, so its destruction reports
        // a loss.
        if (GetComponent<TankUserController>().enabled==true)
        {
            GameMenu.Instance.OnEnd(false);
        }
    }
    #endregion
}
