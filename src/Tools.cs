/*
 * Finds shortest routes between named Node children of a graph with Dijkstra's method. It runs as
 * a coroutine that spreads the search over frames, yielding each time about iterationLimit steps
 * have been counted. Distances start at the value of infinity. The search walks both the previous
 * and next links of each node, and each step costs the rounded distance plus 1, or plus infinity
 * for a busy neighbour. When the search ends, the route is read back through the previous map and
 * added to the caller's list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;

public class Tools : MonoBehaviour {

	/// <summary>
	/// Set by each Awake, so the last Tools object to wake is the one that is shared.
	/// </summary>
	public static Tools instance;

	private static readonly int infinity = 1000;

	private int iterationLimit;

	void Awake () {
		instance = this;
	}
	// Use this for initialization
	void Start () {
		iterationLimit = 5;
	}

	public IEnumerator Dijkstra(string origin, string destination, List<string> path,Transform graph) //time consuming
	{
		Dictionary<string,int> distances = new Dictionary<string, int>();
		Dictionary<string,string> previous = new Dictionary<string, string>();
		List<Node> nodeSet = new List<Node>();
		
		int iterations = 0;
		// Node names are dictionary keys, so two nodes with the same name make Add throw.
		foreach(Node node in graph.GetComponentsInChildren<Node>())
		{
			distances.Add(node.name,infinity);
			previous.Add(node.name,string.Empty);
			nodeSet.Add(node);
		}
		
		distances[origin]=0;
		while(nodeSet.Count>0) {
			iterations++;
			Node u = getWSmallestDistance(nodeSet,distances);
			 // Stops early when every remaining node is still at the starting distance, which
			 // means it cannot be reached.
			 if(distances[u.name] == infinity) {
			    break;
			 }
			nodeSet.Remove(u);
			Node[] neighbours = new Node[u.previous.Length+u.next.Length];
			neighbours = u.previous.Concat(u.next).ToArray();
			foreach(Node neighbor in neighbours) {
				iterations ++;
				int alt = distances[u.name] + getNeighborWeight(neighbor,u);
				// Every node starts at 1000 and a busy neighbour costs at least 1000, so a busy
				// node never gets a shorter distance and routes go around it.
				if(alt < distances[neighbor.name]) {
					distances[neighbor.name]=alt;
					previous[neighbor.name] = u.name;
				}
				if (iterations >= iterationLimit){
					yield return 0;
					iterations = 0;}
			}
			if (iterations >= iterationLimit){
				yield return 0;
				iterations = 0;}
		}

			List<string> tPath = new List<string>();
			// The walk ends at the origin, whose previous entry is an empty string and not a key.
			// The list runs from destination to origin.
			while(previous.ContainsKey(destination)) {
				tPath.Add(destination);
				destination = previous[destination];
			}
			
			tPath.Distinct();

			// A route needs at least two names. An unreached destination gives only itself, so the
			// caller's list stays empty and the coroutine waits 0.3 to 0.8 seconds instead.
			if (tPath.Count > 1)
				foreach(string sNode in tPath)
					path.Add(sNode);
			else
				yield return new WaitForSeconds(UnityEngine.Random.Range(0.3f,0.8f));
		
	}

	private int getNeighborWeight(Node neighbor, Node fromNode)
	{
		int busy = 1;
		if(neighbor.busy) busy = infinity;
		int distance = Mathf.RoundToInt(Vector3.Distance(neighbor.transform.position,fromNode.transform.position));
			
		return busy + distance;
	}

	/// <summary>
	/// Finds the lowest distance still in nodeSet, then takes the last distance key in dictionary
	/// order with that value that is also in nodeSet, and returns its node.
	/// </summary>
	private Node getWSmallestDistance(List<Node> nodeSet, Dictionary<string,int> distances)
	   {
	      int nearestDistance = -1;
	      bool isFirst = true;
	      string key = string.Empty;
	      Node smallest = null;
	      foreach(Node node in nodeSet) {
	         if (isFirst) {
	            nearestDistance = distances[node.name];
	            isFirst = false;
	         }else{
	            if(nearestDistance > distances[node.name]) {
	               nearestDistance = distances[node.name];
	            }
	         }
	      }
	      List<string> tempKeys = new List<string>(distances.Keys);
	      foreach(string tempKey in tempKeys) {
	         if (distances[tempKey] == nearestDistance) {
	            if(existInNodeSet(tempKey,nodeSet)) {
	               key = tempKey;
	            }
	         }
	      }
	      foreach(Node node in nodeSet) {
	         if (node.name == key) {
	            smallest = node;
	            break;
	         }
	      }
	      
	      return smallest;
	   }

	private bool existInNodeSet(string key,List<Node> nodeSet) {
		bool isExist = false;
		foreach(Node node in nodeSet) {
			if(key == node.name) {
				isExist = true;
				break;}
		}
		
		return isExist;
	}

}
