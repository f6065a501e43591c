/*
 * On click, shows the end panel and hides the lost panel.
 */
using UnityEngine;

public class ShowEndPanel : MonoBehaviour
{
	public GameObject endPanel;
	public GameObject lostPanel;
	
	private void OnClick() {
		NGUITools.SetActive(endPanel,true);
		NGUITools.SetActive(lostPanel,false);
	}
}
