/*
 * Plays a shared click sound when the attached button is pressed, unless sound is muted. The sound
 * object is created on first use and kept across scene loads through the static soundobj.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClickSound : MonoBehaviour
{

    public static GameObject soundobj;
    void Start()
    {
        if (GetComponent<Button>() != null)
            GetComponent<Button>().onClick.AddListener(() => { OnClickButton(); });
    }
    void OnClickButton()
    {
        if (!StaticValues.isSoundMute)
        {
            if (soundobj == null)
            {
                soundobj = Instantiate(Resources.Load<GameObject>("Click"));
                DontDestroyOnLoad(soundobj);
            }

            if (soundobj.GetComponent<AudioSource>().clip != null)
                soundobj.GetComponent<AudioSource>().Play();
        }


    }


}
