using UnityEngine;

/// <summary>
/// Dust is emitted only while the tank is alive and has some drive or turn input.
/// </summary>
public class DustController : MonoBehaviour
{
    #region Параметры
    private TankController tc;              // объект контроллера для танка 
    private ParticleSystem ps;              // партиклы 
    #endregion

    #region Методы
    void Awake()
    {
        tc = transform.parent.GetComponent<TankController>();       // получение указателя на контроллер для танка
        ps = GetComponent<ParticleSystem>();                        // получения указателя на систему партиклов
    }

    // Каждый кадр включает эмиссию партиклов, если танк движется, иначе выключает
    void Update ()
    {
        // A destroyed tank has its controller disabled, so its dust is switched off even if input
        // values remain.
        if (tc.enabled)
        {
            if ( (tc.GetAxisH() != 0) || (tc.GetAxisV() !=0))
            {
                ps.enableEmission = true;
            }
            else
                ps.enableEmission = false;
        }
        else
            ps.enableEmission = false;

        
    }
    #endregion
}
