/*
 * Animates a four-point LineRenderer lane as a brief decaying wave and plays a sound when Bounce
 * is called. The bulge points up on a Top lane and down on a Bottom lane, and the line is flat
 * when enabled and after each bounce.
 */
using UnityEngine;
using System.Collections;

public class ScriptLane : MonoBehaviour
{
	public enum Side { Top, Bottom };
	[SerializeField] private Side side;

	private const int vertexCount = 4;
	private readonly float[] lineOffsetX = new float[] { -110, -15, 15, 110 };

	[SerializeField] public AudioClip bounceSound;

	private void Awake()
	{
		GetComponent<LineRenderer>().SetVertexCount( vertexCount );
	}

	private void OnEnable()
	{
		SetLineAmplitude( 0.0f );
	}

	public void Bounce()
	{
		StopAllCoroutines();
		StartCoroutine( AnimBounce() );
		ScriptAudio.PlaySound( bounceSound );
	}

	private const float speed = 4.0f;
	private const float amplitude = 24.0f;

	private IEnumerator AnimBounce()
	{
		float t = 0.0f;
		while ( t < 1.0f )
		{
			// t rises by 4·deltaTime per frame, so a bounce lasts about 0.25 seconds.
			float amplitude = myTween.easePulse( ScriptLane.amplitude, t );
			SetLineAmplitude( amplitude );
			yield return null;
			t += speed * Time.deltaTime;
		}
		SetLineAmplitude( 0.0f );
	}

	private void SetLineAmplitude( float amplitude )
	{
		// The x offsets span 220 units, and each vertex gets y = amplitude·sin(π·offset/220). The
		// ends stay at 0, and x = −15 (offset 95) gets about 0.98·amplitude.
		float width = ( lineOffsetX[vertexCount - 1] - lineOffsetX[0] );
		for( int i = 0; i < lineOffsetX.Length; i++ )
		{
			float offset = ( lineOffsetX[i] - lineOffsetX[0] );
			float t = Mathf.PI * offset / width;
			float y = amplitude * Mathf.Sin( t );
			if ( side == Side.Bottom )
			{
				y = -y;
			}
			GetComponent<LineRenderer>().SetPosition( i, new Vector3( lineOffsetX[i], y, -1.0f ) );
		}
	}
}
