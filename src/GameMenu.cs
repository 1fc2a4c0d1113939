using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// End of the battle: adds the bonus for a win or takes the penalty for a loss, once, saves the
/// balance and shows the win or the lose panel, whose button brings back the menu.
/// </summary>
public class GameMenu : MonoBehaviour
{
    #region Параметры
    public static GameMenu Instance;                // меню текущего боя
    public Transform win_gui;                       // панель победы
    public Transform lose_gui;                      // панель поражения
    private bool is_end;                            // бой окончен
    #endregion

    #region Методы
    void Awake()
    {
        Instance = this;
    }

    public void OnEnd(bool win)
    {
        if (is_end)
            return;
        is_end = true;

        if (win)
            GarageScript.balance += EnemyCount.bonuce;
        else
            GarageScript.balance -= EnemyCount.antBonuce;
        PlayerPrefs.SetInt("balanse", GarageScript.balance);

        win_gui.gameObject.SetActive(win);
        lose_gui.gameObject.SetActive(!win);
    }

    public void OnMenu()
    {
        SceneManager.LoadScene("Menu");
    }
    #endregion
}
