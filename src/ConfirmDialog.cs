using UnityEngine;
using UnityEngine.UI;

public class ConfirmDialog : MonoBehaviour
{
    [SerializeField]
    Text confirmMessageText;

    /// <summary>
    /// Reads and writes the serialized Text directly, so confirmMessageText must be assigned.
    /// </summary>
    public string ConfirmMessage
    {
        get
        {
            return confirmMessageText.text;
        }
        set
        {
            confirmMessageText.text = value;
        }
    }

    /// <summary>
    /// Only activates the dialog. Nothing in this class deactivates it.
    /// </summary>
    public void Show()
    {
        gameObject.SetActive(true);
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
