/*
 * Gives SocialManager the caption posted with the poster: the text typed on the active template.
 */
using UnityEngine;

public class PropagandaMessageManager : MonoBehaviour 
{
	public string GetActiveMessage()
	{
		PropagandaManager _propManager = FindObjectOfType<PropagandaManager>();
		return _propManager.templates[_propManager.GetActiveTemplate()].label.text;
	}
}
