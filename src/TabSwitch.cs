using UnityEngine;
using UnityEngine.UI;

//ACTIVATE OR DEACTIVATE A SERIES OF TABS
public class TabSwitch : MonoBehaviour 
{
	public Text label;
	public string[] labelContent;
	public GameObject[] tabs;

	int activeTab;

	// Use this for initialization
	void Start () 
	{
		for(int i = 1; i < tabs.Length; i++)
		{
			tabs[i].SetActive(false);
		}
		tabs[0].SetActive(true);

		activeTab = 0;
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	//CALLED BY BUTTON CLICK EVENT
	public void SwitchTab()
	{
		//DISABLE THE ACTIVE TAB
		tabs[activeTab].SetActive(false);

		//SWITCH TO NEXT TAB
		activeTab++;
		if(activeTab >= tabs.Length)
			activeTab = 0;

		//ENABLE THE NEW TAB
		tabs[activeTab].SetActive(true);

		//CHANGE LABEL TEXT
		label.text = labelContent[activeTab];
		label.GetComponent<ChangeUIObjectLanguage>().ChangeLanguage();
	}
}
