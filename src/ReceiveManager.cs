/*
 * Queues callbacks on a singleton kept alive across scene loads and runs them from FixedUpdate, at
 * most one per fixed step, so N queued callbacks take N steps.
 */
using System.Collections.Generic;
using UnityEngine;

public class ReceiveManager : cSingleton<ReceiveManager>{
	private Queue<VoidDelegate> receiveQueue = new Queue<VoidDelegate>();

	public delegate void VoidDelegate();

	private void Awake(){
		DontDestroyOnLoad (gameObject);
	}

	private void FixedUpdate(){
		if (receiveQueue.Count > 0)
			receiveQueue.Dequeue ().Invoke ();
	}

	public void SetReceiveAction(VoidDelegate receive){
		receiveQueue.Enqueue (receive);
	}


	public int GetQueueCount(){
		return receiveQueue.Count;
	}
}
