/*
 * Small builders for making scene objects and prefabs from code. Each helper builds on the one
 * before it. Obj creates and parents an object, Quad adds a MeshRenderer with a fresh material,
 * Text puts a TextMesh on a quad, Button adds a BoxCollider and the component, and Act and MenuAct
 * fill in a button's control and method name. Prefab and PrefabQuad pass the new object through
 * Engine.MakeAsset.
 */
using UnityEngine;

public static class Layout
{
	public static GameObject Obj(string name, Transform parent)
	{
		GameObject go = new GameObject(name);
		// A null parent leaves the object at scene root. Passing false keeps the local transform
		// values relative to the new parent instead of keeping world position.
		if (parent != null)
			go.transform.SetParent(parent, false);
		return go;
	}

	public static T Add<T>(string name, Transform parent) where T : Component
	{
		return Obj(name, parent).AddComponent<T>();
	}

	public static GameObject Text(string name, Transform parent, string text = "")
	{
		// Every text object is also a quad, so it carries a MeshRenderer with its own material.
		GameObject go = Quad(name, parent);
		go.AddComponent<TextMesh>().text = text;
		return go;
	}

	public static GameObject Quad(string name, Transform parent)
	{
		GameObject go = Obj(name, parent);
		// Each quad gets a new Material instance, so no two quads share one.
		go.AddComponent<MeshRenderer>().material = new Material();
		return go;
	}

	public static T Button<T>(string name, Transform parent) where T : Component
	{
		GameObject go = Quad(name, parent);
		// The BoxCollider is added before the requested component, so that component can already
		// find it.
		go.AddComponent<BoxCollider>();
		return go.AddComponent<T>();
	}

	public static GameObject Prefab(string name)
	{
		return Engine.MakeAsset(new GameObject(name));
	}

	public static Transform PrefabQuad(string name)
	{
		return Engine.MakeAsset(Quad(name, null)).transform;
	}

	public static TextMesh Label(string name, Transform parent, string text = "")
	{
		return Text(name, parent, text).GetComponent<TextMesh>();
	}

	/// <summary>
	/// Returns the same object so calls can be nested, as in Layout.Hidden(Layout.Text(...)).
	/// </summary>
	public static GameObject Hidden(GameObject go)
	{
		go.SetActive(false);
		return go;
	}

	public static GameObject Act(string name, Transform parent, MonoBehaviour control, string method)
	{
		Button button = Button<Button>(name, parent);
		// The handler is stored as a method-name string together with its target component.
		button.control = control;
		button.methodToCall = method;
		return button.gameObject;
	}

	public static GameObject MenuAct(string name, Transform parent, UIControl ui, string method)
	{
		MenuButton button = Button<MenuButton>(name, parent);
		button.control = ui;
		button.methodToCall = method;
		return button.gameObject;
	}

	public static Material Mat(string name)
	{
		// The material gets only a name. No shader or texture is set here.
		Material mat = new Material();
		mat.name = name;
		return mat;
	}
}
