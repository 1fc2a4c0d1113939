/*
 * Holds the static enemy count, kept between 1 and 8, and derives two payouts from it: bonuce is
 * 200 per enemy and antBonuce is half of that.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemyCount : MonoBehaviour
{
    public static int count = 3;
    public static int bonuce  =100;
    public static int antBonuce = 100;

    #region Методы
    void Start ()
    {
        bonuce = count * 200;
        antBonuce = bonuce / 2;
    }

    void Update ()
    {
        GetComponent<Text>().text = "" + count; 
    }
    public void Up()
    {
        count++;
        if (count > 8)
            count = 8;

        // Recomputes both payouts after the change; for example, count 4 gives bonuce 800 and
        // antBonuce 400.
        Start();
    }
    public void Down()
    {
        count--;
        if (count<1)
            count = 1;
        Start();
    }
    #endregion
}
