using UnityEngine;

public class PlatformerCharacter2D : MonoBehaviour
{
    public float maxspeed = 5f;
    public float jumpspeed = 10f;
    public Animator m_Anim;
    private Rigidbody2D rig;

    private void Awake()
    {
        rig = GetComponent<Rigidbody2D>();
    }

    public void Move(float move, bool jump)
    {
        m_Anim.SetFloat("Speed", System.Math.Abs(move));
        // The sign of the x scale is the facing, which PlayerRocket reads to fly left or right.
        if (move != 0 && move > 0 != transform.localScale.x > 0)
        {
            Vector3 scale = transform.localScale;
            scale.x *= -1;
            transform.localScale = scale;
        }
        float vy = rig.velocity.y;
        // Grounded is a vertical velocity of zero, as a landed body has.
        if (jump && vy == 0)
        {
            vy = jumpspeed;
        }
        rig.velocity = new Vector2(move * maxspeed, vy);
    }
}
