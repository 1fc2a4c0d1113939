using UnityEngine;

/// <summary>
/// Spawns EnemyCount.count random tank prefabs for one team, set 20 units apart along world x.
/// </summary>
public class TankResp : MonoBehaviour
{
    #region Параметры
    public Transform[] tank_prefs;      // префабы
    private int count;                  // количество создаваемых объектов
    public int cmd;                     // группа
    #endregion

    #region Методы
    void Start ()
    {
        // Установка повторяемости создания текущих префабов для созданных объектов
        for (int i = 0, count = EnemyCount.count; i<count; i++)
        {
            // The team is set after Instantiate, so TankController.Awake has already run with the
            // prefab's cmd and the red tint follows the prefab's cmd.
            Transform go = Instantiate(tank_prefs[Random.Range(0, tank_prefs.Length)], transform.position + Vector3.right*i*20, new Quaternion()) as Transform;
            go.GetComponent<TankController>().cmd = cmd;
        }

	}

    //Функция обновления кадров
    void Update ()
    {

	}

    #endregion
}
