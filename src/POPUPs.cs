using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A message spawned from the "POPUPs" prefab, answered with Yes or No, or with OK. It closes
/// once answered.
/// </summary>
public class POPUPs : MonoBehaviour
{
	public Text message;
	public Button yes, no, ok;

	System.Action<bool> onYesNo;
	System.Action onOK;

	public static void ShowYesNoMessage(string text, System.Action<bool> callback)
	{
		Open (text, true).onYesNo = callback;
	}

	public static void ShowOKMessage(string text, System.Action callback)
	{
		Open (text, false).onOK = callback;
	}

	static POPUPs Open(string text, bool isYesNo)
	{
		POPUPs popup = Instantiate (Resources.Load<GameObject> ("POPUPs")).GetComponent<POPUPs> ();
		popup.message.text = text;
		popup.yes.gameObject.SetActive (isYesNo);
		popup.no.gameObject.SetActive (isYesNo);
		popup.ok.gameObject.SetActive (!isYesNo);
		return popup;
	}

	void Start()
	{
		yes.onClick.AddListener (() => { OnYesNo (true); });
		no.onClick.AddListener (() => { OnYesNo (false); });
		ok.onClick.AddListener (() => { OnOK (); });
	}

	void OnYesNo(bool result)
	{
		onYesNo (result);
		Destroy (gameObject);
	}

	void OnOK()
	{
		if (onOK != null) {
			onOK ();
		}
		Destroy (gameObject);
	}
}
