/*
 * Static easing helpers that map a progress value, normally 0 to 1, onto a value between start and
 * end, or onto a pulse around zero. ScriptLane uses the float easePulse for its bounce.
 */
using UnityEngine;

public static class myTween
{
	public static Vector3 easeSpring( Vector3 start, Vector3 end, float value )
	{
		value = Mathf.Clamp01( value );
		// At 0 the result is 0, and at 1 it is (sin(1.9π)·0 + 1)·1 = 1, so start and end are met
		// exactly. In between, 0.5 gives about 1.05, overshooting end.
		value = ( Mathf.Sin( value * Mathf.PI * ( 0.4f + 1.5f * value * value * value ) ) * Mathf.Pow( 1.0f - value, 2.0f ) + value ) * ( 1.0f + ( 1.0f - value ) );
		return start + ( end - start ) * value;
	}

	public static float easeSpring( float start, float end, float value )
	{
		value = Mathf.Clamp01( value );
		value = ( Mathf.Sin( value * Mathf.PI * ( 0.4f + 1.5f * value * value * value ) ) * Mathf.Pow( 1.0f - value, 2.0f ) + value ) * ( 1.0f + ( 1.0f - value ) );
		return start + ( end - start ) * value;
	}

	public static Vector3 easeOutQuad( Vector3 start, Vector3 end, float value )
	{
		end -= start;
		// end now holds the change, so value 0.5 gives −change·0.5·(−1.5), which is 0.75 of the
		// way.
		return -end * value * ( value - 2 ) + start;
	}

	public static Vector3 easePulse( Vector3 start, float magnitude, float value )
	{
		return start + magnitude * start * Mathf.Sin( 4.0f * value * Mathf.PI ) * ( 1.0f - value );
	}

	public static float easePulse( float magnitude, float value )
	{
		// Two full sine cycles over 0 to 1, shrinking linearly to zero at 1; for example, value
		// 0.125 gives magnitude·0.875.
		return magnitude * Mathf.Sin( 4.0f * value * Mathf.PI ) * ( 1.0f - value );
	}

	public static Vector3 easeInBack( Vector3 start, Vector3 end, float value )
	{
		// s sets how far the curve dips: at value 0.5 the factor is 0.25·(2.70158·0.5 − 1.70158) ≈
		// −0.088, slightly behind start.
		float s = 1.70158f;
		end -= start;
		return end * value * value * ( ( s + 1 ) * value - s ) + start;
	}

	public static float easeInBack( float start, float end, float value )
	{
		float s = 1.70158f;
		end -= start;
		return end * value * value * ( ( s + 1 ) * value - s ) + start;
	}

	public static Vector3 easeOutBack( Vector3 start, Vector3 end, float value )
	{
		float s = 1.70158f;
		end -= start;
		value--;
		return end * ( value * value * ( ( s + 1 ) * value + s ) + 1 ) + start;
	}

	public static float easeOutBack( float start, float end, float value )
	{
		float s = 1.70158f;
		end -= start;
		// After value-- the progress runs from −1 to 0, so value 1 gives 0 + 1 and lands exactly
		// on end.
		value--;
		return end * ( value * value * ( ( s + 1 ) * value + s ) + 1 ) + start;
	}

	public static Vector3 easeOutBounce( Vector3 start, Vector3 end, float value )
	{
		value /= 1.0f;
		end -= start;
		// Four parabolic arcs split at 1/2.75, 2/2.75 and 2.5/2.75. Each later arc's low point
		// sits closer to end, at 0.75, 0.9375 and 0.984375 of the change.
		if ( value < ( 1 / 2.75f ) )
		{
			return end * ( 7.5625f * value * value ) + start;
		}
		else if ( value < ( 2 / 2.75f ) )
		{
			value -= ( 1.5f / 2.75f );
			return end * ( 7.5625f * value * value + .75f ) + start;
		}
		else if ( value < ( 2.5 / 2.75 ) )
		{
			value -= ( 2.25f / 2.75f );
			return end * ( 7.5625f * value * value + .9375f ) + start;
		}
		else
		{
			value -= ( 2.625f / 2.75f );
			return end * ( 7.5625f * value * value + .984375f ) + start;
		}
	}

	public static Vector3 easeInSine( Vector3 start, Vector3 end, float value )
	{
		end -= start;
		return -end * Mathf.Cos( value * ( Mathf.PI / 2 ) ) + end + start;
	}

	public static Vector3 easeOutSine( Vector3 start, Vector3 end, float value )
	{
		end -= start;
		return end * Mathf.Sin( value * ( Mathf.PI / 2 ) ) + start;
	}
}
