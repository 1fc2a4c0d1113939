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
            // The team is set on the prefab before Instantiate, so TankController.Awake tints by it.
            Transform pref = tank_prefs[Random.Range(0, tank_prefs.Length)];
            pref.GetComponent<TankController>().cmd = cmd;
            Transform go = Instantiate(pref, transform.position + Vector3.right*i*20, new Quaternion()) as Transform;
            go.GetComponent<TankController>().cmd = cmd;
        }

	}

    //Функция обновления кадров
    void Update ()
    {

	}

    #endregion
}
