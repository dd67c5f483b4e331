/*
 * Holds the input set by the on-screen buttons and passes it to the character on each physics
 * step: the horizontal direction and a one-shot jump flag.
 */
using UnityEngine;

[RequireComponent(typeof(PlatformerCharacter2D))]
public class Platformer2DUserControl : MonoBehaviour
{
	private PlatformerCharacter2D m_Character;
	public bool m_Jump;

	private int touchstate = 0;
	private int touchstate1 = 0;
	private float initialy;
	private float finaly;
	private float deltay;
	public Vector2 movevector= new Vector2(0, 0);

	private void Awake()
	{
		m_Character = GetComponent<PlatformerCharacter2D>();
	}


	private void Update()
	{
	}

	private void FixedUpdate()
	{
		// Pass all parameters to the character control script.
		m_Character.Move(movevector.x, m_Jump);
		// Clearing the flag here lets one press reach Move once, even if the press lands between
		// two physics steps.
		m_Jump = false;
	}

	
	public void setx(float val)
    {
		movevector.x = val;
    }

	public void onrelease()
    {
		movevector.x = 0;
    }

	public void onjumppress()
    {
		m_Jump = true;
    }

	public void onjumprelease()
	{
		m_Jump = false;
	}
	
}
