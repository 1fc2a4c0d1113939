/*
 * Shows EnemyCount's static antBonuce in this Text every frame, prefixed with a dollar sign.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowAntiBonuce : MonoBehaviour
{
    #region Методы
    void Start()
    {

    }

    void Update()
    {
        GetComponent<Text>().text = "$"+EnemyCount.antBonuce;
    }
    #endregion
}
