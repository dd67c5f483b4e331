/*
 * Manages the selected weapon, fires it and counts down the time until the game returns to the
 * single shot. Update decreases machineguntimer for any weapon other than the single shot and
 * shows it on the timer bar out of 30. When it reaches zero, Update calls switchweapon(0). Update
 * also maps LeftControl, firedown and fireup onto isfiring. Projectile weapons go through
 * ThrowWeapon, which allows one shot per firingspeed seconds through canthrow and an Invoke of
 * delay. The flamethrower is animated and the laser shown only while isfiring holds.
 */
using UnityEngine;
using UnityEngine.UI;
public class WeaponsThrower : MonoBehaviour
{
    /// <summary>
    /// These values double as integers in switchweapon, where they index animationsprites and
    /// playeranimators, so their order must match both arrays.
    /// </summary>
    public enum WeaponType
    {
        singleshot,machinegun,flamethrower,laser,rocket
    }
    public GameObject[] animationsprites;
    public Animator[] playeranimators;
    public Animator FlameThrowerAnimator;
    public GameObject laserweapon;
    public GameObject timerbarobj;
    public GameObject machinegunimage;
    public GameObject laserimg;
    public GameObject flamethrowerimg;
    public GameObject rocetlauncherimg;
    public Image timerbar;

    /// <summary>
    /// Static, and measured in seconds because Update subtracts Time.deltaTime.
    /// </summary>
    public static float machineguntimer = 0;
    public WeaponType currentweapontype;
    public GameObject SingleShotbullet;
    public GameObject machinegunbullet;
    public GameObject flamethrower;
    public bool isfiring;
    public Animator muzzel_anim;
    public Animator player_anim;
    public Transform throwingpoint;
    public static GameObject currentweapon;
    public GameObject playerbullet;
    public GameObject playerrocket;

    /// <summary>
    /// Cleared by ThrowWeapon and set back by delay after firingspeed seconds.
    /// </summary>
    private bool canthrow = true;

    public float firingspeed = 3;
    // Start is called before the first frame update
    void Start()
    {
        currentweapon = playerbullet;
        machineguntimer = 0;
        // Index 0 matches singleshot; playeranimators must have at least one element.
        player_anim = playeranimators[0];
    }

    // Update is called once per frame
    void Update()
    {
        if (currentweapontype != WeaponType.singleshot)
        {
            machineguntimer -= Time.deltaTime;
            // Example: 15 seconds left gives a fill of 0.5.
            timerbar.fillAmount = machineguntimer / 30;
            if (machineguntimer <=0)
            {
                machineguntimer = 0;
                switchweapon((int)WeaponType.singleshot);
            }
        }
        if (Input.GetKeyDown(KeyCode.LeftControl))
        {
            isfiring = true;
        }
        if (Input.GetKeyUp(KeyCode.LeftControl))
        {
            isfiring = false;
        }

        if (isfiring)
        {
            if(currentweapontype == WeaponType.singleshot || currentweapontype == WeaponType.machinegun||currentweapontype == WeaponType.rocket)
            {
                ThrowWeapon();
                // Single shot and rocket fire once per press by clearing isfiring; the machine gun
                // keeps calling ThrowWeapon every frame, and canthrow limits the rate.
                if (currentweapontype == WeaponType.singleshot||currentweapontype ==WeaponType.rocket)
                {
                    isfiring = false;
                }
            }
            if(currentweapontype == WeaponType.flamethrower)
            {
                FlameThrowerAnimator.SetBool("fire", true);
            }
            if(currentweapontype == WeaponType.laser)
            {
                laserweapon.SetActive(true);
            }
        }
        else
        {
            if (currentweapontype == WeaponType.flamethrower)
            {
                FlameThrowerAnimator.SetBool("fire", false);
            }
            if (currentweapontype == WeaponType.laser)
            {
                laserweapon.SetActive(false);
            }
        }
    }

    public void ThrowWeapon()
    {
        if (canthrow)
        {
            canthrow = false;
            // Invoke finds the method by name, so renaming delay leaves canthrow false for good.
            Invoke("delay", firingspeed);
            // The projectile spawns at throwingpoint with no rotation.
            Instantiate(currentweapon, throwingpoint.position, Quaternion.identity);
            player_anim.SetTrigger("fireanim");
            muzzel_anim.SetTrigger("fire");
        }
    }

    void delay()
    {
        canthrow = true;
    }

    public void firedown()
    {
        isfiring = true;
    }

    public void fireup()
    {
        isfiring = false;
    }

    /// <summary>
    /// type must be 0 to 4 because it indexes both arrays. Types 2 and 3 leave currentweapon and
    /// firingspeed as they were.
    /// </summary>
    public void switchweapon(int type)
    {
        // The animator and the visible sprite both follow the index, and the character's m_Anim is
        // set to the same animator.
        player_anim = playeranimators[type];
        GetComponent<PlatformerCharacter2D>().m_Anim = player_anim;
        disableallanim();
        animationsprites[type].SetActive(true);
        // Turns off every weapon icon, the laser and flame firing before the chosen one is turned
        // on below.
        disableall();
        if (type == (int)WeaponType.singleshot)
        {
            firingspeed = 0.1f;
            currentweapon = playerbullet;
            timerbarobj.SetActive(false);
            FlameThrowerAnimator.SetBool("fire", false);
        }
        else
        {
            timerbarobj.SetActive(true);
            disableall();
            if (type == (int)WeaponType.machinegun)
            {
                firingspeed = 0.1f;
                currentweapon = machinegunbullet;
                machinegunimage.SetActive(true);
            }
            if (type == (int)WeaponType.flamethrower)
            {
                flamethrowerimg.SetActive(true);
            }
            if (type == (int)WeaponType.laser)
            {
                laserimg.SetActive(true);
            }
            if (type == (int)WeaponType.rocket)
            {
                // Rockets wait 0.5 seconds between shots, against 0.1 for both kinds of bullet.
                firingspeed = 0.5f;
                currentweapon = playerrocket;
                rocetlauncherimg.SetActive(true);
            }
        }
        currentweapontype = (WeaponType)type;
    }


    void disableall()
    {
        machinegunimage.SetActive(false);
        laserimg.SetActive(false);
        rocetlauncherimg.SetActive(false);
        flamethrowerimg.SetActive(false);
        laserweapon.SetActive(false);
        FlameThrowerAnimator.SetBool("fire", false);
    }

    void disableallanim()
    {
        // Every sprite is hidden, so only the one that switchweapon turns on afterwards stays
        // visible.
        foreach(GameObject p in animationsprites)
        {
            p.SetActive(false);
        }
    }
}
