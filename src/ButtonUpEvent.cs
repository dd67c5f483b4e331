/*
 * Pairs with the press handler: on pointer release, the button named JUMP clears the pending jump
 * and every other button sets horizontal input to zero, so releasing Attack also stops movement.
 * The listener goes on the nearest EventTrigger at or above this object.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ButtonUpEvent : MonoBehaviour
{
    public Platformer2DUserControl uc;
    // Start is called before the first frame update
    void Start()
    {
        uc = FindObjectOfType<Platformer2DUserControl>();

        EventTrigger trigger = GetComponentInParent<EventTrigger>();
        EventTrigger.Entry onPointerUp = new EventTrigger.Entry();
        onPointerUp.eventID = EventTriggerType.PointerUp;
        onPointerUp.callback.AddListener((eventData) => { ClickRelease(); });
        trigger.triggers.Add(onPointerUp);
    }

    // Update is called once per frame
    void Update()
    {
        if (uc == null)
        {
            uc = FindObjectOfType<Platformer2DUserControl>();
        }
    }

    void ClickRelease()
    {
        if (transform.name == "JUMP")
        {
            uc.onjumprelease();
        }
        else
        {
            uc.setx(0);
        }

    }
}
