using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

/// <summary>
/// Feeds the joystick axes and the camera direction into the player's TankController and wires up
/// the fire button.
/// </summary>
public class TankUserController : MonoBehaviour
{
    #region Параметры
    private TankController tc;                  // указатель на контроллер гусеничного тракториста
    #endregion

    #region Методы
    // Функция Start() для вызова методов на первом кадре Update()
    void Start ()
    {
        tc = GetComponent<TankController>();                        // запись контроллера гусеничного тракториста

       GameObject.Find("FireBtn").GetComponent<Button>().onClick.AddListener(() => { Shoot(); });
    }

    // Функция обновление получаемых команд с джойстиков для расчета перемещения
    void Update()
    {
        if (tc.enabled==false)
            return;
        tc.SetAxisH(CrossPlatformInputManager.GetAxis("Horizontal"));        // указание по горизонтале для контроллера гусеничного тракториста 
        tc.SetAxisV(CrossPlatformInputManager.GetAxis("Vertical"));          // указание по вертикале для контроллера гусеничного тракториста
        // The aim point is 10000 units along the camera's view, so the turret and gun follow
        // wherever the camera looks.
        tc.SetTarget( Camera.main.transform.position+ Camera.main.transform.forward*10000);  // Установка вектора в основном коменате камеры вперед в контроллер гусеничного тракториста

        // The mouse fires only in the Windows editor, for desktop testing.
        if (Input.GetMouseButtonDown(0) && Application.platform == RuntimePlatform.WindowsEditor)        // Проверка нажатия левой клавиши мыши при запуске в редакторе под Windows
        {                                                                                                // Если кнопка нажата
            tc.Shoot();                                                                                 // указывается выстрел
        }

    }

    private void Shoot()
    {
            tc.Shoot();
    }
    #endregion
}
