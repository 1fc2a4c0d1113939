/*
 * Each frame copies the static garage balance into this object's Text component, prefixed with a
 * dollar sign.
 */
using UnityEngine;
using UnityEngine.UI;

public class Balance : MonoBehaviour
{
    private Text balanceTxt;
    #region Методы
    void Start()
    {
        balanceTxt = GetComponent<Text>();
    }

    void Update()
    {
        balanceTxt.text = "$"+GarageScript.balance;
    }
    #endregion
}
