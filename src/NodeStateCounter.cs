/*
 * Each physics step counts the busy nodes in the assigned array into a static value and records
 * the peak in Stats.
 */
using UnityEngine;

public class NodeStateCounter : MonoBehaviour {
	public static int busy;
	public Node[] nodes;

	void Start () {
		busy = 0;
	}
	
	void FixedUpdate () {
		busy = GetBusyCount();
		if (busy > Stats.maxAircraftLanded) {
			Stats.maxAircraftLanded = busy;
		}
	}

	public int GetBusyCount() {
		int count = 0;
		for (int i = 0; i < nodes.Length; i++) {
			if (nodes[i].busy) {
				count++;
			}
		}
		return count;
	}
}
