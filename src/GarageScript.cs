/*
 * Runs the garage screen. It cycles through tank prefabs, shows one spinning copy of the selected
 * tank, and lets the player buy it with the balance kept in PlayerPrefs. The static index and
 * balance outlive this scene, so other scripts read the chosen tank and the money from here.
 * Ownership is stored as a PlayerPrefs int under "tank_" plus the index, where 0 means not owned.
 */
using UnityEngine;
using UnityEngine.UI;

public class GarageScript : MonoBehaviour
{

    #region Параметры
    public Transform[] tanks;
    private Transform curent_tank;
    public static int index;
    public static int balance;
    private Transform bayBtn;
    private Transform LvlBtn;

    #endregion

    #region Методы
    void Start()
    {
        bayBtn = GameObject.Find("BayTank").transform;
        LvlBtn = GameObject.Find("GarageOk").transform;
        balance = PlayerPrefs.GetInt("balanse");
        // Clamps a saved negative balance so it never reads below -1000.
        if (balance < -1000)
            balance = -1000;
        // Tank 0 is always marked owned, so the first preview never shows a price.
        PlayerPrefs.SetInt("tank_0", 1);
        Choose(0);

    }

    public void Bay()
    {
       // The price is index times 1000, so tank 0 is free and tank 3 costs 3000; already owned
       // tanks are never charged again.
       if(PlayerPrefs.GetInt("tank_" + index )==0 && balance >= ( index * 1000))
        {
            balance -= index * 1000;
            PlayerPrefs.SetInt("balanse", balance);
            PlayerPrefs.SetInt("tank_" + index, 1);
            Choose(index);
        }
    }

    public void Next()
    {
        index++;
        if (index >= tanks.Length)
            index = 0;

        Choose(index); 

    }

    public void Before()
    {
        index--;
        if (index < 0)
            index = tanks.Length - 1;

        Choose(index);
       
    }

    void Choose(int i)
    {
        index = i;
        // Destroying the previous preview keeps only one tank instance under the garage.
        if (curent_tank != null)
            Destroy(curent_tank.gameObject);

        curent_tank = Instantiate(tanks[index], transform.position, transform.rotation ) as Transform;
        curent_tank.SetParent(this.transform);



        // An unowned tank shows its price and the buy button; an owned one hides the price and
        // shows the button that moves on.
        if (PlayerPrefs.GetInt("tank_"+i) ==0)  //если не куплен
        {
            GameObject.Find("TankPrice").GetComponent<Text>().text = "$" + i * 1000;
            bayBtn.gameObject.SetActive(true);
            LvlBtn.gameObject.SetActive(false);
        }
        else
        {
            GameObject.Find("TankPrice").GetComponent<Text>().text = "";
            bayBtn.gameObject.SetActive(false);
            LvlBtn.gameObject.SetActive(true);
        }
    }

    void Update()
    {
        transform.rotation *=Quaternion.AngleAxis( Time.deltaTime*30, Vector3.up);
    }
    #endregion
}
