/*
 * Static helpers for object hierarchies: setting one layer on a whole subtree and spawning a child
 * object that carries one component.
 */
using UnityEngine;

public class GameObjectUtility {

	//------------------------------------------------------------
	public static void SetLayerRecursively( Transform transform, int layer ) {
		transform.gameObject.layer = layer;
		int max = transform.childCount;
		for ( int i = 0; i < max; i++ ) {
			Transform child = transform.GetChild(i);
			SetLayerRecursively( child, layer );
		}
	}

	//------------------------------------------------------------
	public static Type CreateWithComponent<Type>( GameObject parent ) where Type : MonoBehaviour {

		// The new object is named after the component type's full name, including any namespace.
		GameObject gameObject = new GameObject( typeof(Type).ToString() );
		gameObject.transform.parent = parent.transform;

		Type component = gameObject.AddComponent(typeof(Type)) as Type;

		return component;
	}

}
