/*
 * Keeps player health in static fields so any script can call PlayerHit without holding a
 * reference. Start copies the inspector's animator and health bar into the statics and resets
 * health to 100. Each hit lowers health and redraws the bar; at zero or below, it marks the player
 * dead, tells the GUI the level failed and triggers the death animation.
 */
using UnityEngine;
using UnityEngine.UI;
public class PlayerHealthManager : MonoBehaviour
{
    public static float PlayerHealth = 100;
    private static bool isdead = false;
    public static Animator p_anim;
    public Animator player_anim;

    private static GUIHANDLER gui;

    public static Image healthbarimg;
    public Image healthbar;

    // Start is called before the first frame update
    void Start()
    {
        isdead = false;
        p_anim = player_anim;
        gui = FindObjectOfType<GUIHANDLER>();
        PlayerHealth = 100;
        healthbarimg = healthbar;
    }

    // Update is called once per frame
    void Update()
    {
        if (healthbarimg == null)
        {
            healthbarimg = healthbar;
        }
    }

    public static void PlayerHit(float damage)
    {
        // Hits after death are ignored, so the failure call and the death trigger fire only once.
        if (isdead)
        {
            return;
        }
        Debug.Log("Player Hitted");
        PlayerHealth -= damage;
        updatebarvalue();
        if (PlayerHealth <= 0)
        {
            isdead = true;
            gui.LevelFailed();
            p_anim.SetTrigger("dead");
            Debug.Log("Game Over");
        }
    }

    public static void updatebarvalue()
    {
        // Example: 35 health gives a fill of 0.35; Unity clamps fillAmount to the range 0 to 1, so
        // negative health shows an empty bar.
        healthbarimg.fillAmount = PlayerHealth/100;
    }
}
