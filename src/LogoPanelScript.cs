/*
 * Shows the continue button from OnAnimEnd, fades the panel out on continue, and EnableMainPanel
 * swaps this panel for the main one.
 */
using UnityEngine;

public class LogoPanelScript : MonoBehaviour {

	public GameObject ContinueButton;

	public void Enable()
	{
		gameObject.SetActive(true);
	}


	public void OnAnimEnd()
	{
		ContinueButton.SetActive(true);
	}

	public void EnableMainPanel()
	{
		gameObject.SetActive(false);
		UIManager.Instance.EnableMainPanel();

	}

	public void OnContinue()
	{
		ContinueButton.SetActive(false);
		// Requires an Animator on this same GameObject.
		GetComponent<Animator>().SetTrigger("Fade");
	}

}
