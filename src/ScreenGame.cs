/*
 * Runs one round. Reset zeroes the score and prepares the player and the enemy pool; Show plays a
 * 3-2-1 countdown and then resumes both. The player's events drive scoring and the end of the
 * round: each coin adds to both the round score and the saved coin total. On death the enemies
 * stop, and one of two result dialogs appears depending on whether the saved best score was
 * beaten.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ScreenGame : ScreenBase
{
    public int Score
    {
        get
        {
            return score;
        }
        private set
        {
            score = value;
            ScoreText.text = value.ToString();
        }
    }

    [SerializeField]
    ScriptPlayer player;

    [SerializeField]
    EnemyController enemies;

    [SerializeField]
    FinalDialog finalDialog;

    [SerializeField]
    FinalDialog finalDialogBest;

    [SerializeField]
    GameObject dialogdimm;

    [SerializeField]
    Text ScoreText;
    [SerializeField]
    Text timerText;

    [SerializeField]
    ScriptRotor rotor;

    [SerializeField]
    public AudioClip startSound;
    [SerializeField]
    public AudioClip resultSound;

    private int score;

    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            // Pausing the app is handled like pressing back, which leaves the round only while the
            // player is alive.
            OnBackPressed();
        }
    }

    public override void OnBackPressed()
    {
        // Once the player has died, back does nothing, so the result dialog stays up.
        if (player.isAlive)
        {
            base.OnBackPressed();
        }
    }

    protected override void OnAwake()
    {
        base.OnAwake();

        player.OnCoinCollected += delegate(ScriptPlayer sender)
        {
            Score++;
            ScreenControler.PlayerCoins++;
        };

        player.OnDie += delegate(ScriptPlayer sender)
        {
            dialogdimm.SetActive(true);

            enemies.Stop();

            // The comparison is strict: a score equal to the saved best, say 12 against 12, goes
            // to the ordinary dialog, which then shows 12 as the best.
            if (PlayerPrefs.GetInt("BestScore", 0) < Score)
            {
                PlayerPrefs.SetInt("BestScore", this.Score);
                
                finalDialogBest.Score = Score;
                finalDialogBest.Show();
            }
            else
            {
                finalDialog.Score = Score;
                finalDialog.Best = PlayerPrefs.GetInt("BestScore", 0);
                finalDialog.Show();
            }
        };
    }

    protected override void OnShow()
    {
        StartCoroutine(AnimShow());
    }

    private IEnumerator AnimShow()
    {
        timerText.gameObject.SetActive(true);

        Color startColor = new Color(1f, 0.6235f, 0.0274f, 1f);
        timerText.color = startColor;
        timerText.transform.localScale = Vector3.one * 2f;
        timerText.text = "3";
        yield return new WaitForSeconds(.2f);
        // Each digit holds for 0.2 seconds, then fades while growing for about 0.5 seconds, so the
        // countdown lasts roughly 2.1 seconds before play starts.
        yield return StartCoroutine(AnimTimerNum());

        timerText.color = startColor;
        timerText.transform.localScale = Vector3.one * 2f;
        timerText.text = "2";
        yield return new WaitForSeconds(.2f);
        yield return StartCoroutine(AnimTimerNum());

        timerText.color = startColor;
        timerText.transform.localScale = Vector3.one * 2f;
        timerText.text = "1";
        yield return new WaitForSeconds(.2f);
        yield return StartCoroutine(AnimTimerNum());

        timerText.gameObject.SetActive(false);

        enemies.Resume();
        player.Resume();
    }

    private IEnumerator AnimTimerNum()
    {
        Color startColor = timerText.color;
        Color finalColor = new Color(startColor.r, startColor.g, startColor.b, 0f);

        for (float t = 0f; t < 1f; t += Time.deltaTime * 2f)
        {
            timerText.color = Color.Lerp(startColor, finalColor, t);

            timerText.transform.localScale = Vector3.one * Mathf.Lerp(2f, 3f, t);

            yield return null;
        }

    }

    public void Reset()
    {
        ScriptAudio.PlaySound(startSound);

        Score = 0;

        finalDialog.Hide();
        finalDialogBest.Hide();
        
        dialogdimm.SetActive(false);

        // enemies.Init leaves the pool paused; play starts only when the countdown calls Resume.
        player.Init(rotor.Selected);

        enemies.Init();
    }

}
