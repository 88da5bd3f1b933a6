using UnityEngine;
using System.Collections;

public class TrailRendererHelper : MonoBehaviour
{
	protected TrailRenderer mTrail;
	protected float mTime;

	private void Awake()
	{
		// the TrailRenderer class does not automatically
		// reset its timer when turned on, this does.
		mTrail = gameObject.GetComponent<TrailRenderer>();
		// Without a TrailRenderer the component does nothing.
		if ( null == mTrail )
			return;

		mTime = mTrail.time;
	}

	private void OnEnable()
	{
		if ( null == mTrail )
			return;

		StartCoroutine( ResetTrails() );
	}

	/// <summary>
	/// A time of 0 drops old trail points, so a re-enabled object draws no streak from its last
	/// position. The real time returns after the frame.
	/// </summary>
	private IEnumerator ResetTrails()
	{
		mTrail.time = 0.0f;
		yield return new WaitForEndOfFrame();
		mTrail.time = mTime;
	}
}
