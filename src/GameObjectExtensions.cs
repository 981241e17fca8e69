using UnityEngine;

public static class GameObjectExtensions {

	/// <summary>
	/// The object's component of type T; a missing one throws, naming the object and the type.
	/// </summary>
	public static T GetExistingComponent<T>(this GameObject go) where T : Component {
		T component = go.GetComponent<T>();
		if (component == null) {
			throw new System.InvalidOperationException("GameObject '" + go.name + "' has no " + typeof(T).Name);
		}
		return component;
	}
}
