/*
 * A collectible coin: Hide plays the collect sound and deactivates the coin only while it is still
 * active, so a second Hide stays silent.
 */
using UnityEngine;

public class ScriptCoin : MonoBehaviour
{
    [SerializeField]
    public AudioClip collectSound;

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        if (this.gameObject.activeSelf)
        {
            ScriptAudio.PlaySound(collectSound);

            gameObject.SetActive(false);
        }
    }
}
