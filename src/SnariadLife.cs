/*
 * Drives a fired projectile. On spawn it plays a one-second start effect, moves forward at 200
 * units per second and is set to disappear after 5 seconds. On its first collision or trigger
 * contact it leaves a 10-second end effect, removes itself and calls Damage(10) on a
 * TankController on the hit collider, unless that tank shares its cmd or its root is the shooter.
 * GunController sets cmd and parentID right after Instantiate, before Start runs.
 */
using UnityEngine;

public class SnariadLife : MonoBehaviour
{
    #region Параметры
    public Transform exploStart;        // начало взрыва
    public Transform exploFinal;        // конец  взрыва
    public int cmd;                     // группа владельца
    public int parentID;                // Id владельца
    #endregion


    #region Методы
    void Start ()
    {
        Destroy(((Transform)Instantiate(exploStart, transform.position, transform.rotation)).gameObject, 1.0f);      // загрузка начала взрыва
        GetComponent<Rigidbody>().velocity = transform.forward* 200;                                                // добавления в  snariad импульса в направлении от пушки
        Destroy(gameObject, 5);                                                                                     // удаление snariad
	}

    void OnCollisionEnter(Collision c)
    {
        Destroy(((Transform)Instantiate(exploFinal, transform.position, transform.rotation)).gameObject, 10.0f);    // загрузка конца взрыва
        // Destroy takes effect at the end of the frame, so the damage check below still runs.
        Destroy(gameObject);                                                                                        // удаление snariad
        // Only a collider whose own GameObject carries TankController is damaged; hitting a child
        // collider of a tank does nothing.
        if ((c.collider.GetComponent<TankController>()) && (c.collider.GetComponent<TankController>().cmd != cmd) && (c.collider.transform.root.GetInstanceID() != parentID))
        {
            c.collider.GetComponent<TankController>().Damage(10);
        }
    }

    void OnTriggerEnter(Collider c)
    {
        Destroy(((Transform)Instantiate(exploFinal, transform.position, transform.rotation)).gameObject, 10.0f);    // загрузка конца взрыва
        Destroy(gameObject);                                                                                        // удаление snariad
        if ((c.GetComponent<TankController>()) && (c.GetComponent<TankController>().cmd != cmd) && (c.transform.root.GetInstanceID() != parentID))
        {
            c.GetComponent<TankController>().Damage(10);
        }
    }
    #endregion
}
