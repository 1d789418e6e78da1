/*
 * Spreads progress messages over a fixed set of toast slots and queues the rest. Display uses the
 * first idle slot, and each slot reports back through ReturnDisplay after sliding out, which hands
 * it the oldest queued message.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public delegate void OnMedalProgressDisplayFinished(int _id);

public class MedalProgressDisplayController : MonoBehaviour {

	public int numDisplays;
	public float displayOffset;

	public float delay;

	public MedalProgressDisplay[] displays;

	private Queue<ProgressDisplayData> queue;

	// Use this for initialization
	void Start () {
		queue = new Queue<ProgressDisplayData>();
		for(int i = 0; i < displays.Length; i++)
		{
			// Ids equal array indices so ReturnDisplay can index displays directly.
			displays[i].id = i;
		}
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void Display(string _title, string _description)
	{
		bool found = false;
		for(int i = 0; i < displays.Length; i++)
		{
			if(!displays[i].isDisplaying)
			{
				// The start delay grows with slot index: with delay 0.5, slot 2 waits 1 second.
				displays[i].Show(_title, _description, i * delay, ReturnDisplay);
				found = true;
				break;
			}
		}

		if(!found)
		{
			ProgressDisplayData data = new ProgressDisplayData();
			data.title = _title;
			data.descript = _description;
			queue.Enqueue(data);
		}	
	}

	public struct ProgressDisplayData
	{
		public string title;
		public string descript;
	}

	public void ReturnDisplay(int _id)
	{
		if(queue.Count > 0)
		{
			ProgressDisplayData data = queue.Dequeue();
			// Queued messages start with no delay.
			displays[_id].Show(data.title, data.descript, 0, ReturnDisplay);
		}
	}
}
