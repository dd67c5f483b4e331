/*
 * Launches a projectile along the Player-tagged object's facing and destroys it after two seconds.
 * On hitting an Enemy-tagged object it spawns blood at the first contact point and applies rocket
 * damage through the enemy's health manager. Objects named exactly "PlayerRocket(Clone)" also
 * attach a hanging-enemy copy under the hanging position.
 */
using UnityEngine;

public class PlayerRocket : MonoBehaviour
{
   public LayerMask layer;
    public GameObject hangingposition;
 public   GameObject[] hangingenemy;
   public GameObject blood;
   public Transform player;
    Rigidbody2D rig;
   public float throwingspeed=1f,damagedelt=10f;
     public  bool isright = true;
    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").transform;
        rig = GetComponent<Rigidbody2D>();
        // A positive x scale means facing right; zero or negative counts as left.
        isright = player.localScale.x > 0;
        if (isright)
        {
            throwingspeed = throwingspeed;
        }
        else
        {
            transform.GetChild(0).localScale = new Vector2(transform.GetChild(0).localScale.x * -1, transform.GetChild(0).localScale.y);
            // Negating sends the launch left, e.g. 1 becomes -1.
            throwingspeed = throwingspeed * -1;
        }

        // The integer overload of Random.Range excludes its maximum, so the vertical speed is a
        // whole number from -5 to 4.
        rig.velocity = new Vector2(throwingspeed, Random.Range(-5, 5));
        Destroy(gameObject, 2f);
    }

    private void OnCollisionEnter2D(Collision2D coll)
    {
        if(coll.transform.tag == "Enemy")
        {
            Instantiate(blood, coll.contacts[0].point, Quaternion.identity);
             coll.gameObject.GetComponent<EnemyHealthManager>().WeaponHit(damagedelt,true,(int)WeaponsThrower.WeaponType.rocket);



            if (transform.name == "PlayerRocket(Clone)")
            {
                GameObject obj = null;
                // Enemies whose name contains "1" get the first hanging prefab; all others get the
                // second.
                if (coll.gameObject.name.Contains("1"))
                {
                    obj = Instantiate(hangingenemy[0]);
                }
                else
                {
                    obj = Instantiate(hangingenemy[1]);
                }
                obj.transform.parent = hangingposition.transform;
                // Resetting local scale and position places the copy exactly at the hanging
                // position.
                obj.transform.localScale = Vector2.one;
                obj.transform.localPosition = Vector2.zero;


                hangingposition.transform.localScale = Vector2.one;
            }

         


        }
    }
}
