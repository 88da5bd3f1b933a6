/*
 * Shows the end-of-round result as a staged animation. The panel scales in, the score counts up
 * from zero, and a nonzero score adds a shake with particles and a sound; then the play and back
 * buttons slide into place. ScreenGame sets Score, and Best for the ordinary dialog, before
 * calling Show. Hide deactivates the buttons, so the next Show slides them in again.
 */
using System;
using System.Collections;
using SmartLocalization;
using UnityEngine;
using UnityEngine.UI;

public class FinalDialog : MonoBehaviour
{
    public int Score
    {
        get;
        set;
    }

    [SerializeField]
    Text scoreText;

    [SerializeField]
    public Button buttonPlay;
    [SerializeField]
    public Button buttonBack;

    [SerializeField]
    ParticleSystem finalParticle;

    [SerializeField]
    AudioClip snowball;

    [SerializeField]
    Text bestText;

    public int Best
    {
        set
        {
            // Write-only: setting it rewrites the label as the localized best text, a colon and
            // the number.
            bestText.text = LanguageManager.Instance.GetTextValue("best") + ": " + value.ToString();
        }
    }

    private Vector3 startPosition;

    // Use this for initialization
    void Start()
    {
        startPosition = this.transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnEnable()
    {
        
    }

    public void Show()
    {

        if (finalParticle != null)
        {
            finalParticle.Stop();
        }
        scoreText.text = "0";
        // Starting at zero scale keeps the panel invisible on the frame it becomes active, before
        // the coroutine grows it.
        transform.localScale = Vector3.zero;
        gameObject.SetActive(true);

        StartCoroutine(AnimShow());
    }

    private IEnumerator AnimShow()
    {
        // Advancing t by 4 × deltaTime makes each stage last about 0.25 seconds; the value set
        // after the loop snaps the last frame to the exact end state.
        for (float t = 0f; t < 1f; t += Time.deltaTime * 4f)
        {
            transform.localScale = myTween.easeOutBack(Vector3.zero, Vector3.one, t);

            yield return null;
        }
        transform.localScale = Vector3.one;

        if (Score > 0)
        {
            //positive result
            for (float t = 0f; t < 1f; t += Time.deltaTime * 4f)
            {
                // The cast truncates, so the counter can stop short of the score; the assignment
                // after the loop shows the exact value.
                scoreText.text = ((int)Mathf.Lerp(0f, Score, t)).ToString();

                yield return null;
            }
            scoreText.text = Score.ToString();

            // Shake, particles and sound all need a particle system assigned; without one the
            // score only counts up.
            if (finalParticle != null)
            {
                StartCoroutine(AnimShake(20, 0.5f));

                finalParticle.Play();
                ScriptAudio.PlaySound(snowball);
            }
        }

        yield return new WaitForSeconds(0.2f);
        StartCoroutine(AnimShowButtons());
    }

    private IEnumerator AnimShake(float intensity, float duration)
    {
        yield return new WaitForSeconds(0.1f);

        for (float t = 0f; t < 1f; t += Time.deltaTime / duration)
        {
            // Jitter shrinks linearly to zero around the position saved in Start: with intensity
            // 20 and duration 0.5, about 0.25 seconds in each axis may move up to 10 units.
            float magnitude = intensity * (1f - t);

            transform.position = startPosition + Vector3.right * UnityEngine.Random.Range(-magnitude, magnitude) +
                Vector3.up * UnityEngine.Random.Range(-magnitude, magnitude);

            yield return null;
        }

        transform.position = startPosition;
    }

    private IEnumerator AnimShowButtons()
    {
        // Both buttons rise 400 units from below; the back button also moves 400 units left, from
        // 750 to 350.
        Vector3 buttonPlayStartPos = new Vector3(0f, -1140f, 0f);
        Vector3 buttonPlayFinalPos = new Vector3(0f, -740f, 0f);

        Vector3 buttonBackStartPos = new Vector3(750f, -1140f, 0f);
        Vector3 buttonBackFinalPos = new Vector3(350f, -740f, 0f);

        buttonPlay.transform.localPosition = buttonPlayStartPos;
        buttonBack.transform.localPosition = buttonBackStartPos;

        buttonPlay.gameObject.SetActive(true);
        buttonBack.gameObject.SetActive(true);
        for (float t = 0f; t < 1f; t += Time.deltaTime * 4f)
        {
            buttonPlay.transform.localPosition = myTween.easeOutBack(buttonPlayStartPos, buttonPlayFinalPos, t);
            buttonBack.transform.localPosition = myTween.easeOutBack(buttonBackStartPos, buttonBackFinalPos, t);

            yield return null;
        }

        buttonPlay.transform.localPosition = buttonPlayFinalPos;
        buttonBack.transform.localPosition = buttonBackFinalPos;
    }

    public void Hide()
    {
        buttonBack.gameObject.SetActive(false);
        buttonPlay.gameObject.SetActive(false);

        this.gameObject.SetActive(false);
    }
}
