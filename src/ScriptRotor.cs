/*
 * Runs a character-selection carousel that places five characters on an ellipse, with the selected
 * one at the front and largest. Start loads which characters are unlocked from PlayerPrefs and
 * puts each on its slot. RotateLeft and RotateRight, called directly or from OnDrag, animate all
 * five to neighbouring slots with one coroutine each and change Selected, whose setter refreshes
 * the name, price and Play/Buy buttons. Buy opens a confirmation or not-enough dialog, and
 * BuyComplete spends the coins, unlocks the character and saves the unlock. The rotating flag,
 * shared by the coroutines, blocks a new rotation until the current one ends.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ScriptRotor : MonoBehaviour
{
	[SerializeField] private ScriptCharacter character1;
	[SerializeField] private ScriptCharacter character2;
	[SerializeField] private ScriptCharacter character3;
	[SerializeField] private ScriptCharacter character4;
	[SerializeField] private ScriptCharacter character5;
	[SerializeField] private Text CharacterName;
	[SerializeField] private Text CharacterPrice;
	[SerializeField] private Button buttonPlay;
	[SerializeField] private Button buttonBuy;
	[SerializeField] private ConfirmDialog dialogBuy;
	[SerializeField] private ConfirmDialog dialogNotEnough;
	[SerializeField] private AudioClip swipeSound;
	[SerializeField] private AudioClip unlockSound;

	/// <summary>
	/// Slot angles on the ellipse x = 290·sin, y = 75·cos. angle1 (π) is the front centre at (0,
	/// −75). angle2 and angle5 are the left (−290, 0) and right (290, 0) sides. angle3 and angle4
	/// (∓10°) are the two back slots near (∓50, 74).
	/// </summary>
	private const int RADIUS_X = 290;
	private const int RADIUS_Y = 75;
	private const float angle1 = Mathf.PI;
	private const float angle2 = Mathf.PI * 1.5f;
	private const float angle3 = -10 * Mathf.Deg2Rad;
	private const float angle4 = 10 * Mathf.Deg2Rad;
	private const float angle5 = Mathf.PI * 0.5f;

	private bool rotating = false;
	/// <summary>
	/// Rotation progress grows by speed·deltaTime per frame, so one rotation takes about 0.25
	/// seconds.
	/// </summary>
	private float speed = 4.0f;

	private ScriptPlayer.CharacterType selected;
	public ScriptPlayer.CharacterType Selected
	{
		get
		{
			return selected;
		}
		private set
		{
			// The field is written first because SelectedCharacterPrice reads it. Each case shows
			// Play for an unlocked character, and Buy plus the price for a locked one.
			selected = value;
			switch( selected )
			{
				case ScriptPlayer.CharacterType.Character1:
					CharacterName.text = SmartLocalization.LanguageManager.Instance.GetTextValue( "character_seal" );
					buttonPlay.gameObject.SetActive( !character1.Locked );
					buttonBuy.gameObject.SetActive( character1.Locked );
					CharacterPrice.text = SelectedCharacterPrice.ToString();
					CharacterPrice.gameObject.SetActive( character1.Locked );
					break;
				case ScriptPlayer.CharacterType.Character2:
					CharacterName.text = SmartLocalization.LanguageManager.Instance.GetTextValue( "character_walrus" );
					buttonPlay.gameObject.SetActive( !character2.Locked );
					buttonBuy.gameObject.SetActive( character2.Locked );
					CharacterPrice.text = SelectedCharacterPrice.ToString();
					CharacterPrice.gameObject.SetActive( character2.Locked );
					break;
				case ScriptPlayer.CharacterType.Character3:
					CharacterName.text = SmartLocalization.LanguageManager.Instance.GetTextValue( "character_owl" );
					buttonPlay.gameObject.SetActive( !character3.Locked );
					buttonBuy.gameObject.SetActive( character3.Locked );
					CharacterPrice.text = SelectedCharacterPrice.ToString();
					CharacterPrice.gameObject.SetActive( character3.Locked );
					break;
				case ScriptPlayer.CharacterType.Character4:
					CharacterName.text = SmartLocalization.LanguageManager.Instance.GetTextValue( "character_reindeer" );
					buttonPlay.gameObject.SetActive( !character4.Locked );
					buttonBuy.gameObject.SetActive( character4.Locked );
					CharacterPrice.text = SelectedCharacterPrice.ToString();
					CharacterPrice.gameObject.SetActive( character4.Locked );
					break;
				case ScriptPlayer.CharacterType.Character5:
					CharacterName.text = SmartLocalization.LanguageManager.Instance.GetTextValue( "character_penguin" );
					buttonPlay.gameObject.SetActive( !character5.Locked );
					buttonBuy.gameObject.SetActive( character5.Locked );
					CharacterPrice.text = SelectedCharacterPrice.ToString();
					CharacterPrice.gameObject.SetActive( character5.Locked );
					break;
			}
		}
	}

	public void OnEnable()
	{
		// Re-running the setter refreshes the labels and buttons from the current selection each
		// time the object is enabled.
		Selected = selected;
	}

	public ScriptCharacter SelectedCharacter
	{
		get
		{
			switch( selected )
			{
				case ScriptPlayer.CharacterType.Character1:
					return character1;
				case ScriptPlayer.CharacterType.Character2:
					return character2;
				case ScriptPlayer.CharacterType.Character3:
					return character3;
				case ScriptPlayer.CharacterType.Character4:
					return character4;
				case ScriptPlayer.CharacterType.Character5:
					return character5;
				default: return null;
			}
		}
	}

	public int SelectedCharacterPrice
	{
		get
		{
			switch( selected )
			{
				case ScriptPlayer.CharacterType.Character1:
					return 0;
				case ScriptPlayer.CharacterType.Character2:
					return 150;
				case ScriptPlayer.CharacterType.Character3:
					return 400;
				case ScriptPlayer.CharacterType.Character4:
					return 650;
				case ScriptPlayer.CharacterType.Character5:
					return 1000;
				default: return 0;
			}
		}
	}

	private void Start()
	{
		character1.Locked = false;
		// A character counts as unlocked only when its key holds a non-zero value, and BuyComplete
		// writes 1. Character1 has no key and is always unlocked.
		character2.Locked = ( PlayerPrefs.GetInt( "cahracter2", 0 ) == 0 );
		character3.Locked = ( PlayerPrefs.GetInt( "cahracter3", 0 ) == 0 );
		character4.Locked = ( PlayerPrefs.GetInt( "cahracter4", 0 ) == 0 );
		character5.Locked = ( PlayerPrefs.GetInt( "cahracter5", 0 ) == 0 );

		Selected = ScriptPlayer.CharacterType.Character1;

		// Each character starts on the slot of its own number, so Character1, selected above, sits
		// at the front.
		UpdateCharacter( character1, angle1 );
		UpdateCharacter( character2, angle2 );
		UpdateCharacter( character3, angle3 );
		UpdateCharacter( character4, angle4 );
		UpdateCharacter( character5, angle5 );
	}

	public void RotateLeft()
	{
		if ( !rotating )
		{
			rotating = true;
			ScriptAudio.PlaySound( swipeSound );
			switch( Selected )
			{
				// Turning left moves every character one slot: front to left side, to back-left,
				// to back-right, to right side, to front. The character that was on the right side
				// (Character5 here) becomes selected.
				case ScriptPlayer.CharacterType.Character1:
					StartCoroutine( Rotate( character1, angle1, angle2 ) );
					// angle3 + 2π is the same point as angle3 but keeps the angle rising from
					// 1.5π. This makes the character sweep round the back instead of swinging
					// through the front.
					StartCoroutine( Rotate( character2, angle2, angle3 + 2 * Mathf.PI ) );
					StartCoroutine( Rotate( character3, angle3, angle4 ) );
					StartCoroutine( Rotate( character4, angle4, angle5 ) );
					StartCoroutine( Rotate( character5, angle5, angle1 ) );
					Selected = ScriptPlayer.CharacterType.Character5;
					break;

				// Each later case repeats the same cycle with the slots shifted by one character;
				// here Character2 is at the front and Character1 is on the right side.
				case ScriptPlayer.CharacterType.Character2:
					StartCoroutine( Rotate( character1, angle5, angle1 ) );
					StartCoroutine( Rotate( character2, angle1, angle2 ) );
					StartCoroutine( Rotate( character3, angle2, angle3 + 2 * Mathf.PI ) );
					StartCoroutine( Rotate( character4, angle3, angle4 ) );
					StartCoroutine( Rotate( character5, angle4, angle5 ) );
					Selected = ScriptPlayer.CharacterType.Character1;
					break;

				case ScriptPlayer.CharacterType.Character3:
					StartCoroutine( Rotate( character1, angle4, angle5 ) );
					StartCoroutine( Rotate( character2, angle5, angle1 ) );
					StartCoroutine( Rotate( character3, angle1, angle2 ) );
					StartCoroutine( Rotate( character4, angle2, angle3 + 2 * Mathf.PI ) );
					StartCoroutine( Rotate( character5, angle3, angle4 ) );
					Selected = ScriptPlayer.CharacterType.Character2;
					break;

				case ScriptPlayer.CharacterType.Character4:
					StartCoroutine( Rotate( character1, angle3, angle4 ) );
					StartCoroutine( Rotate( character2, angle4, angle5 ) );
					StartCoroutine( Rotate( character3, angle5, angle1 ) );
					StartCoroutine( Rotate( character4, angle1, angle2 ) );
					StartCoroutine( Rotate( character5, angle2, angle3 + 2 * Mathf.PI ) );
					Selected = ScriptPlayer.CharacterType.Character3;
					break;

				case ScriptPlayer.CharacterType.Character5:
					StartCoroutine( Rotate( character1, angle2, angle3 + 2 * Mathf.PI ) );
					StartCoroutine( Rotate( character2, angle3, angle4 ) );
					StartCoroutine( Rotate( character3, angle4, angle5 ) );
					StartCoroutine( Rotate( character4, angle5, angle1 ) );
					StartCoroutine( Rotate( character5, angle1, angle2 ) );
					Selected = ScriptPlayer.CharacterType.Character4;
					break;
			}
		}
	}

	public void RotateRight()
	{
		if ( !rotating )
		{
			rotating = true;
			ScriptAudio.PlaySound( swipeSound );
			switch( Selected )
			{
				case ScriptPlayer.CharacterType.Character1:
					// Turning right runs the cycle the other way: front to right side, to
					// back-right, to back-left, to left side, to front. The character that was on
					// the left side becomes selected.
					StartCoroutine( Rotate( character1, angle1, angle5 ) );
					StartCoroutine( Rotate( character2, angle2, angle1 ) );
					// −π/2 is the same point as angle2 but keeps the angle falling from −10°, so
					// the move goes round the back. The next rotation restarts from angle2 itself.
					StartCoroutine( Rotate( character3, angle3, -Mathf.PI * 0.5f ) );
					StartCoroutine( Rotate( character4, angle4, angle3 ) );
					StartCoroutine( Rotate( character5, angle5, angle4 ) );
					Selected = ScriptPlayer.CharacterType.Character2;
					break;

				case ScriptPlayer.CharacterType.Character2:
					StartCoroutine( Rotate( character1, angle5, angle4 ) );
					StartCoroutine( Rotate( character2, angle1, angle5 ) );
					StartCoroutine( Rotate( character3, angle2, angle1 ) );
					StartCoroutine( Rotate( character4, angle3, -Mathf.PI * 0.5f ) );
					StartCoroutine( Rotate( character5, angle4, angle3 ) );
					Selected = ScriptPlayer.CharacterType.Character3;
					break;

				case ScriptPlayer.CharacterType.Character3:
					StartCoroutine( Rotate( character1, angle4, angle3 ) );
					StartCoroutine( Rotate( character2, angle5, angle4 ) );
					StartCoroutine( Rotate( character3, angle1, angle5 ) );
					StartCoroutine( Rotate( character4, angle2, angle1 ) );
					StartCoroutine( Rotate( character5, angle3, -Mathf.PI * 0.5f ) );
					Selected = ScriptPlayer.CharacterType.Character4;
					break;

				case ScriptPlayer.CharacterType.Character4:
					StartCoroutine( Rotate( character1, angle3, -Mathf.PI * 0.5f ) );
					StartCoroutine( Rotate( character2, angle4, angle3 ) );
					StartCoroutine( Rotate( character3, angle5, angle4 ) );
					StartCoroutine( Rotate( character4, angle1, angle5 ) );
					StartCoroutine( Rotate( character5, angle2, angle1 ) );
					Selected = ScriptPlayer.CharacterType.Character5;
					break;

				case ScriptPlayer.CharacterType.Character5:
					StartCoroutine( Rotate( character1, angle2, angle1 ) );
					StartCoroutine( Rotate( character2, angle3, -Mathf.PI * 0.5f ) );
					StartCoroutine( Rotate( character3, angle4, angle3 ) );
					StartCoroutine( Rotate( character4, angle5, angle4 ) );
					StartCoroutine( Rotate( character5, angle1, angle5 ) );
					Selected = ScriptPlayer.CharacterType.Character1;
					break;
			}
		}
	}

	/// <summary>
	/// Lerps the angle from start to end over several frames, then snaps exactly to end. t can jump
	/// past 1 on the last step, so the final UpdateCharacter call makes sure the slot is reached.
	/// </summary>
	private IEnumerator Rotate( ScriptCharacter floe, float start, float end )
	{
		float angle = start;
		float t = 0.0f;
		while ( t < 1.0f )
		{
			angle = Mathf.Lerp( start, end, t );
			UpdateCharacter( floe, angle );
			yield return null;
			t += speed * Time.deltaTime;
		}
		UpdateCharacter( floe, end );
		// Each of the five coroutines clears rotating. They start on the same frame and advance by
		// the same steps, so they finish on the same frame.
		rotating = false;

		// play sound for selected character
		if ( !SelectedCharacter.Locked && floe == SelectedCharacter )
		{
			// Selected was already changed when the rotation started, so this is the coroutine of
			// the new front character.
			ScriptAudio.PlaySound( SelectedCharacter.characterSound );
		}
	}

	private void UpdateCharacter( ScriptCharacter floe, float angle )
	{
		floe.transform.localPosition = new Vector3( RADIUS_X * Mathf.Sin( angle ), RADIUS_Y * Mathf.Cos( angle ), 0.0f );
		floe.transform.localScale = Vector3.one * GetScaleByAngle( angle );
	}

	private float GetScaleByAngle( float angle )
	{
		// The wider formula applies only strictly between the side slots, across the front. angle1
		// gives 1.0, the sides give 0.5 and the back slots give about 0.5 + 0.2·cos 190° ≈ 0.30.
		// Angles shifted by ±2π fall to the narrow formula, which gives the same sizes on the back
		// half.
		if ( angle > angle5 && angle < angle2 )
		{
			return 0.5f + 0.5f * Mathf.Cos( angle - angle1 );
		}
		return 0.5f + 0.2f * Mathf.Cos( angle - angle1 );
	}

	public void OnDrag( UnityEngine.EventSystems.BaseEventData eventData )
	{
		// eventData must be a PointerEventData. A drag with no horizontal movement does nothing,
		// and drag events during a rotation are dropped by the rotating check.
		UnityEngine.EventSystems.PointerEventData data = eventData as UnityEngine.EventSystems.PointerEventData;
		if ( data.delta.x > 0 )
		{
			RotateRight();
		}
		else if ( data.delta.x < 0 )
		{
			RotateLeft();
		}
	}

	public void Buy()
	{
		if ( SelectedCharacter.Locked )
		{
			// Only the balance is checked here, and nothing is spent until BuyComplete. The
			// confirm text is the localized "buy_confirm" format filled with the object's name and
			// the price.
			if ( ScreenControler.PlayerCoins >= SelectedCharacterPrice )
			{
				dialogBuy.ConfirmMessage = string.Format( SmartLocalization.LanguageManager.Instance.GetTextValue( "buy_confirm" ),
					SelectedCharacter.name, SelectedCharacterPrice );
				dialogBuy.Show();
			}
			else
			{
				dialogNotEnough.Show();
			}
		}
	}

	public void BuyComplete()
	{
		// The lock and the balance are checked again because they may have changed since Buy
		// opened the dialog. For example, 400 coins spent on Character3 leaves 0.
		if ( SelectedCharacter.Locked )
		{
			if ( ScreenControler.PlayerCoins >= SelectedCharacterPrice )
			{
				ScriptAudio.PlaySound( unlockSound );
				SelectedCharacter.Locked = false;
				buttonPlay.gameObject.SetActive( true );
				buttonBuy.gameObject.SetActive( false );
				ScreenControler.PlayerCoins -= SelectedCharacterPrice;

				// Character1 has no case because it is never locked and so never reaches this
				// point.
				switch( selected )
				{
					case ScriptPlayer.CharacterType.Character2:
						PlayerPrefs.SetInt( "cahracter2", 1 );
						break;
					case ScriptPlayer.CharacterType.Character3:
						PlayerPrefs.SetInt( "cahracter3", 1 );
						break;
					case ScriptPlayer.CharacterType.Character4:
						PlayerPrefs.SetInt( "cahracter4", 1 );
						break;
					case ScriptPlayer.CharacterType.Character5:
						PlayerPrefs.SetInt( "cahracter5", 1 );
						break;
				}
			}
			else
			{
				dialogNotEnough.Show();
			}
		}
	}
}
