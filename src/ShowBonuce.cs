/*
 * Shows EnemyCount's static bonuce in this Text every frame, prefixed with a dollar sign.
 */
using UnityEngine;
using UnityEngine.UI;
public class ShowBonuce : MonoBehaviour
{
    #region Методы
    void Start()
    {
    }

    void Update()
    {
        GetComponent<Text>().text = "$" + EnemyCount.bonuce;
    }
    #endregion
}
