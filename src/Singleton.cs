using UnityEngine;

/// <summary>
/// One instance kept across scenes: the scene's own, or a new one when the scene has none.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour {

	static T _instance;

	public static T instance {
		get {
			if (_instance == null) {
				_instance = FindObjectOfType<T>();
				if (_instance == null)
					_instance = new GameObject(typeof(T).Name).AddComponent<T>();
				DontDestroyOnLoad(_instance);
			}
			return _instance;
		}
	}
}
