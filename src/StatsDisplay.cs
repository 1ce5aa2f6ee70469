/*
 * On every enable, fills the four labels from GMM, passing false for the normal-mode labels and
 * true for the non-stop labels, so reopening the panel shows current values.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatsDisplay : MonoBehaviour {
	public Text normalmodeLastScore;
	public Text nonstopmodelastScore;
    public Text normalmodeBestScore;
    public Text nonstopmodeBestScore;
	private void OnEnable()
    {
        normalmodeBestScore.text = GMM.GetBest(false).ToString();
        nonstopmodeBestScore.text = GMM.GetBest(true).ToString();
        normalmodeLastScore.text = GMM.GetLastScore(false).ToString();
        nonstopmodelastScore.text = GMM.GetLastScore(true).ToString();
	}
}
