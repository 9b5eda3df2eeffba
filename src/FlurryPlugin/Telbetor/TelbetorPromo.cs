/*
 * Builds a Java promotion object by its class name through the Android bridge and calls its
 * loadPromo method, which works only on Android.
 */
using UnityEngine;

using Prime31;

using UnityEngine.SceneManagement;

public class TelbetorPromo : MonoBehaviour
{

	private static AndroidJavaClass deployGate;

	public static void RequestTelbetorPromo()
	{
		AndroidJavaObject telbetorPromo = new AndroidJavaObject("com.telbetor.drillup.promotion.TelbetorPromo");
		telbetorPromo.Call("loadPromo");
	}
}
