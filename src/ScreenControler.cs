/*
 * Sets the starting screen at Awake by activating firstScreen and deactivating every other
 * ScreenBase found among the children, and shows the saved coin total each frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScreenControler : MonoBehaviour
{
    [SerializeField]
    ScreenBase firstScreen;

    [SerializeField]
    Text totalCoinsText;

    public static int PlayerCoins
    {
        get
        {
            // Coins persist in PlayerPrefs under coins, defaulting to 0; ScreenGame adds one per
            // collected coin.
            return PlayerPrefs.GetInt("coins", 0);
        }
        set
        {
            PlayerPrefs.SetInt("coins", value);
        }
    }

	// Use this for initialization
	void Awake()
    {
        firstScreen.gameObject.SetActive(true);

        ScreenBase[] screens = GetComponentsInChildren<ScreenBase>();
        foreach(ScreenBase screen in screens)
        {

            if (screen != firstScreen)
            {
                screen.gameObject.SetActive(false);
            }

            
        }
	}
	
	void Start ()
	{
        
    }

    void Update()
    {
        totalCoinsText.text = PlayerCoins.ToString();
    }
}
