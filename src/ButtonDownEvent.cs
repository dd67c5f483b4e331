/*
 * Turns a pointer press on an on-screen button into a player action chosen by the GameObject's
 * name. Right and Left set horizontal input, JUMP requests a jump, and Attack fires the current
 * weapon. Start registers the listener on an EventTrigger, and Update looks up the controller and
 * thrower again whenever either reference is null.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ButtonDownEvent : MonoBehaviour
{
    public WeaponsThrower WT;
    public Platformer2DUserControl uc;
    // Start is called before the first frame update
    void Start()
    {
        uc = FindObjectOfType<Platformer2DUserControl>();
        WT = FindObjectOfType<WeaponsThrower>();

        // GetComponentInParent also checks this object itself; if no EventTrigger is found, the
        // triggers call throws.
        EventTrigger trigger = GetComponentInParent<EventTrigger>();
        EventTrigger.Entry onPointerDown = new EventTrigger.Entry();
        onPointerDown.eventID = EventTriggerType.PointerDown;
        onPointerDown.callback.AddListener((eventData) => { Clicked(); });
        trigger.triggers.Add(onPointerDown);
    }

    // Update is called once per frame
    void Update()
    {
        if (uc == null)
        {
            uc = FindObjectOfType<Platformer2DUserControl>();
        }
        if (WT == null)
        {
            WT = FindObjectOfType<WeaponsThrower>();
        }
    }

    void Clicked()
    {
        Debug.Log("asdasdasd");
        if (transform.name == "Right")
        {
            uc.setx(1);
        }
        if (transform.name == "Left")
        {
            uc.setx(-1);
        }
        if (transform.name == "JUMP")
        {
            uc.onjumppress();
        }
        if (transform.name == "Attack")
        {
            WT.ThrowWeapon();
        }

    }
}
