/*
 * Shows the stored mode, music and sound settings on paired on and off indicator objects when the
 * panel opens. It writes the player's choices back to StaticValues.
 */
using UnityEngine;

public class CubeCrushSettings : MonoBehaviour
{

    public bool isSoundMute, isMusicMute;
    public GameObject musicOn, musicOff, soundOn, soundOff, normalModeOn, normalModeOff, hardModeOn, hardModeOff;



    bool shouldShowVideo;



    void Start()
    {




    }

    void OnEnable()
    {
        normalModeOff.SetActive(StaticValues.isNonStopMode);
        normalModeOn.SetActive(!StaticValues.isNonStopMode);
        hardModeOn.SetActive(StaticValues.isNonStopMode);
        hardModeOff.SetActive(!StaticValues.isNonStopMode);
        isMusicMute = StaticValues.isMusicMute;
        musicOn.SetActive(!isMusicMute);
        musicOff.SetActive(isMusicMute);
        isSoundMute = StaticValues.isSoundMute;
        soundOn.SetActive(!isSoundMute);
        soundOff.SetActive(isSoundMute);
    }

    /// <summary>
    /// Normal mode is the opposite of non-stop mode: passing true shows normalModeOn and
    /// hardModeOff and clears isNonStopMode.
    /// </summary>
    public void OnGameModeSelection(bool isNormal)
    {
        normalModeOff.SetActive(!isNormal);
        normalModeOn.SetActive(isNormal);
        hardModeOn.SetActive(!isNormal);
        hardModeOff.SetActive(isNormal);
        StaticValues.isNonStopMode = !isNormal;
    }

    /// <summary>
    /// Only the stored flag changes here; the local fields and indicators catch up on the next
    /// OnEnable.
    /// </summary>
    public void OnMusicSettingChange(bool doMute)
    {
        StaticValues.isMusicMute = doMute;
    }

    public void OnSoundSettingChange(bool doMute)
    {
        StaticValues.isSoundMute = doMute;
    }
}
