/*
 * Subtracts each weapon hit from the enemy's health and, the first time health reaches zero or
 * below, sets the animator's dead trigger and destroys the enemy.
 */
using UnityEngine;

public class EnemyHealthManager : MonoBehaviour
{
    public float health = 100;
    private bool isdead = false;

    public void WeaponHit(float damage, bool flag, int weapontype)
    {
        // After death, further hits are ignored, so the enemy dies once.
        if (isdead)
        {
            return;
        }
        health -= damage;
        if (health <= 0)
        {
            isdead = true;
            Animator anim = GetComponent<Animator>();
            if (anim != null)
            {
                anim.SetTrigger("dead");
            }
            Destroy(gameObject);
        }
    }
}
