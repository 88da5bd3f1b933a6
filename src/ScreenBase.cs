/*
 * Base class for full-screen menus. Unity's Awake, Start and Update are forwarded to virtual
 * hooks, Escape triggers back navigation, and Show/Hide switch screens behind a brief white fade.
 * SwapScreen and OnBackPressed activate the target before calling Show, because a subclass OnShow
 * may start coroutines, which need an active object. Show then plays the screen's music and fades
 * the overlay.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class ScreenBase : MonoBehaviour
{
    [SerializeField]
    protected bool startScreen;
    [SerializeField]
    protected Image dimm;

    [SerializeField]
    protected ScreenBase backScreen;//back button

    [SerializeField]
    protected AudioClip backSound;

    [SerializeField]
    protected AudioClip music;

    // Use this for initialization
    void Awake()
    {
        OnAwake();
    }

    protected virtual void OnAwake()
    {

    }

    void Start()
    {
        OnStart();
    }

    protected virtual void OnStart()
    {

    }

    // Update is called once per frame
    void Update()
    {

        HandleKeys();
        HandleMouse();
    }

    protected virtual void HandleKeys()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            OnBackPressed();
        }
    }

    public virtual void OnBackPressed()
    {
        // A screen with no back target treats Escape as leaving the app.
        if (backScreen == null)
        {
            Application.Quit();
        }
        else
        {
            PlayClick();

            backScreen.gameObject.SetActive(true);
            backScreen.Show();

            Hide();
        }
    }

    public void PlayClick()
    {
        ScriptAudio.PlaySound(backSound);
    }

    protected virtual void HandleMouse()
    {

    }

    public void Show()
    {
        OnShow();
        ScriptAudio.PlayMusic(music);
        gameObject.SetActive(true);

        StartCoroutine(AnimShow());
    }

    protected virtual void OnShow()
    {

    }

    private IEnumerator AnimShow()
    {
        dimm.gameObject.SetActive(true);

        Color startColor = Color.white;
        Color finalColor = new Color(startColor.r, startColor.g, startColor.b, 0f);

        // The overlay starts opaque white and turns transparent over about 0.25 seconds, since t
        // grows by 4 × deltaTime. It is then hidden so it stops covering the screen.
        for (float t = 0f; t <= 1f; t += 4f * Time.deltaTime)
        {
            dimm.color = Color.Lerp(startColor, finalColor, t);
            
            yield return null;
        }

        dimm.color = finalColor;
        dimm.gameObject.SetActive(false);
    }

    public void Hide()
    {
        // The active check makes OnHide run once per hide, even if Hide is called on a screen that
        // is already hidden.
        if (gameObject.activeSelf)
        {
            gameObject.SetActive(false);
            OnHide();
        }
    }

    protected virtual void OnHide()
    {

    }

    public void SwapScreen(ScreenBase nextScreen)
    {
        Hide();

        nextScreen.gameObject.SetActive(true);
        nextScreen.Show();
    }

    public void SetBackScreen(ScreenBase backScreen)
    {
        this.backScreen = backScreen;
    }

}
