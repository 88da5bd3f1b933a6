/*
 * Runs a pool of enemy objects that are children of this rectangle, spawning one at a random
 * interval while unpaused and recycling those that drift off the sides. Awake collects the pool
 * and stacks it in evenly spaced lanes. Init pauses and clears the pool, Resume activates and
 * unpauses it, and Stop deactivates it, which pauses it again through OnDisable. An enemy counts
 * as free whenever its GameObject is inactive.
 */
using UnityEngine;
using UnityEngine.UI;


public class EnemyController : MonoBehaviour
{
    private ScriptEnemy[] enemies;

    [SerializeField]
    public AudioClip[] spawnSound;
    [SerializeField]
    public AudioClip[] spawnSmallSound;

    private float timeToNextEnemy;

    private bool isPaused;

    private int spawnSoundCounter;
    // Use this for initialization
    void Awake()
    {
        isPaused = true;

        // Without includeInactive, only enemies active at Awake join the pool, and the array stays
        // fixed from here on.
        enemies = GetComponentsInChildren<ScriptEnemy>();

        float height = (transform as RectTransform).rect.height;
        float step = height / enemies.Length;
        float y = -height / 2;

        for (int i = 0; i < enemies.Length; ++i)
        {
            // Lanes start at the bottom edge and climb by height / count; a height of 1000 with 4
            // enemies gives y = -500, -250, 0 and 250.
            enemies[i].transform.localPosition = new Vector3(0, y + i * step, enemies[i].transform.localPosition.z);
        }
    }
	
    // Update is called once per frame
    void Update()
    {
        if (isPaused) { return; }

        timeToNextEnemy -= Time.deltaTime;
        if (timeToNextEnemy <= 0f)
        {
            // The next spawn comes 0.5 to 2 seconds later, whether or not a free enemy is found.
            timeToNextEnemy = UnityEngine.Random.Range(0.5f, 2f);

            ScriptEnemy enemy = GetFreeEnemy();
            if (enemy != null)
            {
                //direction
                ScriptEnemy.DirectionType direction = (ScriptEnemy.DirectionType)(UnityEngine.Random.Range(0, 100) < 50 ? 0 : 1);
                //size
                ScriptEnemy.SizeType size = (ScriptEnemy.SizeType)(UnityEngine.Random.Range(0, 100) < 50 ? 0 : 1);

                enemy.Init(direction, size);

								// The chance of a sound is counter × 25 percent against a draw of
								// 0 to 99, so right after a sound it is 0, then 25, 50, 75 and
								// 100: each sound is followed by one to four silent spawns.
								if (UnityEngine.Random.Range(0, 100) < (spawnSoundCounter * 25))
								{
									spawnSoundCounter = 0;

									if (size == ScriptEnemy.SizeType.Small)
									{
										ScriptAudio.PlaySound(spawnSmallSound[UnityEngine.Random.Range(0, spawnSmallSound.Length)]);

									}
									else
									{
										ScriptAudio.PlaySound(spawnSound[UnityEngine.Random.Range(0, spawnSound.Length)]);
									}
								}
								else
								{
									spawnSoundCounter++;
								}

            }
            else
            {
                Debug.LogError("nie je volny nepriatel");
            }
        }

        foreach (ScriptEnemy enemy in enemies)
        {
            // Enemies more than 500 units past either side are deactivated, which returns them to
            // the free pool.
            if ((enemy.transform.localPosition.x > ((transform as RectTransform).rect.width / 2f + 500))
                || (enemy.transform.localPosition.x < -((transform as RectTransform).rect.width / 2f + 500)))
            {
                enemy.gameObject.SetActive(false);
            }
        }
    }

    public void Init()
    {
        isPaused = true;
        // A zero timer makes the first enemy spawn on the first unpaused frame.
        timeToNextEnemy = 0f;

        foreach (ScriptEnemy enemy in enemies)
        {
            enemy.gameObject.SetActive(false);
        }
    }

    public void Stop()
    {
        gameObject.SetActive(false);
    }

    void OnDisable()
    {
        isPaused = true;
    }

    private ScriptEnemy GetFreeEnemy()
    {
        int startIndex = UnityEngine.Random.Range(0, enemies.Length);
        for (int i = 0; i < enemies.Length; ++i)
        {
            int idx = (startIndex + i) % enemies.Length;
            if (!enemies[idx].gameObject.activeSelf)
            {
                return enemies[idx];
            }
        }

        return null;
    }

    public void Resume()
    {
        gameObject.SetActive(true);

        isPaused = false;

        foreach (ScriptEnemy enemy in enemies)
        {
            enemy.Resume();
        }
    }
}
