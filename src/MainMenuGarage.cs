/*
 * Button handlers for the menu. OnGarage and OnLevel swap the two panels, so after either call one
 * panel is active and the other is hidden. OnBattle loads the scene named Battle.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainMenuGarage : MonoBehaviour
{
    #region Параметры
    public Transform garage_gui;
    public Transform level_gui;
    #endregion


    #region Методы
    void Start ()
    {
	}

    void Update ()
    {

    }

    public void OnGarage()
    {
        garage_gui.gameObject.SetActive(true);
        level_gui.gameObject.SetActive(false);
    }
    public void OnLevel()
    {
        garage_gui.gameObject.SetActive(false);
        level_gui.gameObject.SetActive(true);
    }
    public void OnBattle()
    {
        SceneManager.LoadScene("Battle");
    }
    #endregion
}
