/*
 * Creates bare GameObjects and adds the one or two components each kind of placeholder needs. Obj
 * is the root every other builder calls, so each object it makes takes its parent's layer at
 * creation and is placed in the parent's local space.
 */
using UnityEngine;

/// <summary>Builds placeholder scene objects: blank quads, text meshes and box colliders.</summary>
public static class Make
{
	public static GameObject Obj(string name, Transform parent, Vector3 position)
	{
		var g = new GameObject(name);
		// With no parent the object stays a scene root on the default layer, and its local
		// position is then its world position.
		if (parent != null) {
			g.transform.parent = parent;
			g.layer = parent.gameObject.layer;
		}
		g.transform.localPosition = position;
		return g;
	}

	public static GameObject Obj(string name, Transform parent)
	{
		return Obj(name, parent, Vector3.zero);
	}

	/// <summary>A blank placeholder quad: a renderer with its own material.</summary>
	public static GameObject Quad(string name, Transform parent, Vector3 position)
	{
		var g = Obj(name, parent, position);
		g.AddComponent<MeshFilter>();
		g.AddComponent<MeshRenderer>().sharedMaterial = new Material();
		return g;
	}

	public static TextMesh Text(string name, Transform parent, Vector3 position, string text)
	{
		var g = Obj(name, parent, position);
		g.AddComponent<MeshRenderer>();
		var mesh = g.AddComponent<TextMesh>();
		mesh.text = text;
		return mesh;
	}

	public static BoxCollider Box(GameObject g, Vector3 size)
	{
		var box = g.AddComponent<BoxCollider>();
		box.size = size;
		return box;
	}

	public static AudioClip Clip(string name)
	{
		return new AudioClip { name = name };
	}
}
