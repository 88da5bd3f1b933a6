/*
 * Describes one selectable character: it counts as locked while its ice image is shown, its name
 * is its GameObject name, and its price is always 10.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScriptCharacter : MonoBehaviour
{
    [SerializeField]
    UnityEngine.UI.Image ice;

    [SerializeField]
    public AudioClip characterSound;

    public bool Locked
    {
        get
        {
            // Lock state lives only in the ice image's active flag; nothing here saves it.
            return ice.gameObject.activeSelf;
        }
        set
        {
            ice.gameObject.SetActive(value);
        }
    }

    public string Name
    {
        get
        {
            return this.gameObject.name;
        }
    }

    public int Price
    {      
        get
        {
            return 10;
        }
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
