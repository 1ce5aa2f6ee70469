/*
 * Sets a configured list of objects active or inactive on a button click, each to its own stored
 * state. It can also store a game mode and load the gameplay scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonFuntions : MonoBehaviour
{

    public bool useStartMethod;
    public GObjects[] gobjs;
    
    void Start()
    {
        if(useStartMethod)
        GetComponent<Button>().onClick.AddListener(() => { OnClk(); });
    }
    void OnClk()
    {
        for(int i=0;i<gobjs.Length;i++)
        gobjs[i].SetStatus();
    }

	public void SetGameMode(int mode)
	{
		StaticValues.gameMode = mode;
		Application.LoadLevel ("CubeBlastGamePlay");
	}
}
[System.Serializable]
public struct GObjects
{
    public GameObject g;
    public bool activeStatus;
    public void SetStatus()
    {
        g.SetActive(activeStatus);
    }
}
