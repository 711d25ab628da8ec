using UnityEngine;

/// <summary>
/// The menu's loading screen, hidden until a patrol starts loading.
/// </summary>
public class LoadingScreen : MonoBehaviour
{
	private static LoadingScreen _instance;

	void Awake()
	{
		_instance = this;
	}

	public static void show()
	{
		_instance.gameObject.GetComponent<Renderer>().enabled = true;
	}
}
