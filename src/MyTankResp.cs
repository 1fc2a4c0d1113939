/*
 * On Awake, spawns the prefab at the garage's static selected index, so this array must follow the
 * garage's tank order.
 */
using UnityEngine;
using UnityEngine.UI;
public class MyTankResp : MonoBehaviour
{
    #region Параметры
    public Transform[] prefs;
    #endregion

    #region Методы
    void Awake ()
    {
        Instantiate(prefs[GarageScript.index]);
	}

    void Update ()
    {

    }
    #endregion
}
