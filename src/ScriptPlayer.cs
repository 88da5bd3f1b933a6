/*
 * Controls a player that shuttles vertically between two lanes at a fixed speed, collecting
 * alternating coins and dying when it touches an enemy. Init resets it paused at the bottom, and
 * Resume starts it moving. Swap reverses it on demand while it is alive and unpaused. Update
 * reverses it at the top and bottom limits, bouncing that lane and, if that end's coin is shown,
 * raising OnCoinCollected and moving the coin to the other end. A trigger hit stops both bodies,
 * plays a cloud effect, and after 0.7 seconds raises OnDie and deactivates the object.
 */
using UnityEngine;
using System.Collections;

public class ScriptPlayer : MonoBehaviour
{
	private const float SPEED = 800;
	private const float TOPPOS = 574.0f;
	private const float BOTTOMPOS = -627.0f;

	[SerializeField] public AudioClip dieSound;
	[SerializeField] private ScriptLane topLane;
	[SerializeField] private ScriptLane bottomLane;
	[SerializeField] private ScriptCoin topCoin;
	[SerializeField] private ScriptCoin bottomCoin;
	[SerializeField] private SpriteRenderer playerSprite;
	[SerializeField] private ParticleSystem clouds_small;
	[SerializeField] private ParticleSystem clouds_big;

	[SerializeField] private Sprite[] player_front;
	[SerializeField] private Sprite[] player_back;

	public enum CharacterType { Character1, Character2, Character3, Character4, Character5 };
	private CharacterType type;

	public enum DirectionType { Up, Down };
	private DirectionType direction;
	public DirectionType Direction
	{
		get { return direction; }
		private set
		{
			direction = value;
			// The sprite index is the character enum value. So type must be set before this setter
			// runs, and both sprite arrays need one entry per CharacterType.
			switch( direction )
			{
				case DirectionType.Down:
					playerSprite.sprite = player_front[( int )type];
					GetComponent<Rigidbody2D>().velocity = Vector2.down * SPEED;
					break;
				case DirectionType.Up:
					playerSprite.sprite = player_back[( int )type];
					GetComponent<Rigidbody2D>().velocity = Vector2.up * SPEED;
					break;
			}
		}
	}

	public bool isAlive { get; private set; }

	private bool isPaused;

	public delegate void OnCoinCollectedEventHandler( ScriptPlayer sender );
	public event OnCoinCollectedEventHandler OnCoinCollected;

	public delegate void OnDieEventHandler( ScriptPlayer sender );
	public event OnDieEventHandler OnDie;

	public void Init( CharacterType type )
	{
		clouds_small.Stop();
		clouds_big.Stop();

		this.type = type;
		gameObject.SetActive( true );

		topCoin.gameObject.SetActive( true );
		bottomCoin.gameObject.SetActive( false );
		transform.localPosition = new Vector3( transform.localPosition.x, BOTTOMPOS, transform.localPosition.z );
		Direction = DirectionType.Up;
		// Setting Direction above already gave the body upward velocity. It is zeroed here and
		// isPaused is set, so nothing moves or swaps until Resume.
		GetComponent<Rigidbody2D>().velocity = Vector2.zero;
		isPaused = true;
		isAlive = true;
	}

	private void Start()
	{
	}

	private void Update()
	{
		switch( Direction )
		{
			case DirectionType.Up:
				// The limit is checked once per frame, so the player overshoots it slightly before
				// turning: about 13 units at 800 per second and 60 frames per second.
				if ( transform.localPosition.y > TOPPOS )
				{
					// Only one coin is active at a time, starting with the top one, so a coin
					// counts only when the player reaches the end where it is shown.
					if ( topCoin.gameObject.activeSelf )
					{
						if ( OnCoinCollected != null )
						{
							OnCoinCollected( this );
						}
						topCoin.Hide();
						bottomCoin.Show();
					}
					topLane.Bounce();
					Direction = DirectionType.Down;
				}
				break;

			case DirectionType.Down:
				if ( transform.localPosition.y < BOTTOMPOS )
				{
					if ( bottomCoin.gameObject.activeSelf )
					{
						if ( OnCoinCollected != null )
						{
							OnCoinCollected( this );
						}
						topCoin.Show();
						bottomCoin.Hide();
					}
					bottomLane.Bounce();
					Direction = DirectionType.Up;
				}
				break;
		}
	}

	public void Swap()
	{
		if ( isAlive && !isPaused )
		{
			ScriptAudio.PlaySound( directionChangedSound );
			switch( Direction )
			{
				case DirectionType.Up:
					Direction = DirectionType.Down;
					break;
				case DirectionType.Down:
					Direction = DirectionType.Up;
					break;
			}
		}
	}

	private void OnDisable()
	{
		isPaused = true;
	}

	private void OnTriggerEnter2D( Collider2D other )
	{
		// isAlive is cleared at once, so later overlaps during the 0.7-second wait are ignored.
		// The other object on layer 9 must carry a Rigidbody2D and a ScriptEnemy.
		if ( isAlive && other.gameObject.layer == 9 )
		{
			ScriptAudio.PlaySound( dieSound );
			isAlive = false;
			GetComponent<Rigidbody2D>().velocity = Vector2.zero;
			other.GetComponent<Rigidbody2D>().velocity = Vector2.zero;

			clouds_small.transform.localPosition = ( other.transform.position - transform.position ) / 2.0f;
			clouds_big.transform.localPosition = ( other.transform.position - transform.position ) / 2.0f;

			if ( other.GetComponent<ScriptEnemy>().Size == ScriptEnemy.SizeType.Small )
			{
				clouds_small.Play();
			}
			else
			{
				clouds_big.Play();
			}
			StartCoroutine( Wait() );
		}
	}

	private IEnumerator Wait()
	{
		yield return new WaitForSeconds( 0.7f );
		if ( OnDie != null )
		{
			OnDie( this );
		}
		gameObject.SetActive( false );
	}

	public void Resume()
	{
		isPaused = false;
		switch( Direction )
		{
			case DirectionType.Down: GetComponent<Rigidbody2D>().velocity = Vector2.down * SPEED; break;
			case DirectionType.Up: GetComponent<Rigidbody2D>().velocity = Vector2.up * SPEED; break;
		}
	}

	[SerializeField] public AudioClip directionChangedSound;
}
