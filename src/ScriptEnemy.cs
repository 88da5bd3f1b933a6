/*
 * Drives one enemy that crosses the screen horizontally. Init activates the object and then sets
 * Direction, which picks a random speed, places the enemy just beyond the matching side edge of
 * its parent RectTransform, mirrors it and sets the Rigidbody2D velocity. Size then rescales it.
 * Resume rebuilds that same velocity after something has stopped the body.
 */
using UnityEngine;

public class ScriptEnemy : MonoBehaviour
{
	private int speed;
	public enum DirectionType { Left, Right };
	private DirectionType direction;
	public DirectionType Direction
	{
		get { return direction; }
		private set
		{
			direction = value;
			// Integer Random.Range excludes its maximum, so the speed is 300 to 599; it is kept in
			// a field so Resume can restore it.
			speed = Random.Range( 300, 600 );
			switch( direction )
			{
				case DirectionType.Left:
					transform.localScale = new Vector3( -1.0f, 1.0f, 1.0f );
					// A left-moving enemy starts 110 units past the right edge; with a 720-wide
					// parent, x becomes 360 + 110 = 470.
					transform.localPosition = new Vector3( ( transform.parent as RectTransform ).rect.width / 2 + 110.0f, transform.localPosition.y, transform.localPosition.z );
					GetComponent<Rigidbody2D>().velocity = Vector2.left * speed;
					break;
				case DirectionType.Right:
					transform.localScale = Vector3.one;
					transform.localPosition = new Vector3( -( transform.parent as RectTransform ).rect.width / 2 - 110.0f, transform.localPosition.y, transform.localPosition.z );
					GetComponent<Rigidbody2D>().velocity = Vector2.right * speed;
					break;
			}
		}
	}
	public enum SizeType { Big, Small };
	private SizeType size;
	public SizeType Size
	{
		get { return size; }
		set
		{
			size = value;
			switch( size )
			{
				case SizeType.Big:
					// Size must be set after Direction, as Init does. This setter overwrites the
					// scale that Direction wrote, and it reads direction to keep the negative x
					// scale of a left-moving enemy.
					transform.localScale = ( direction == DirectionType.Left ) ? new Vector3( -1.0f, 1.0f, 1.0f ) : Vector3.one;
					break;
				case SizeType.Small:
					transform.localScale = ( direction == DirectionType.Left ) ? new Vector3( -0.7f, 0.7f, 0.7f ) : Vector3.one * 0.7f;
					break;
			}
		}
	}

	public void Init( DirectionType direction, SizeType size )
	{
		gameObject.SetActive( true );
		Direction = direction;
		Size = size;
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	private void OnTriggerEnter2D( Collider2D other ) { }

	public void Resume()
	{
		switch( direction )
		{
			case DirectionType.Left: GetComponent<Rigidbody2D>().velocity = Vector2.left * speed; break;
			case DirectionType.Right: GetComponent<Rigidbody2D>().velocity = Vector2.right * speed; break;
		}
	}
}
