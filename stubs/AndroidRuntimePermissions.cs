// Stand-in for the Android runtime permissions plugin: there is no Android device here, so the
// request is only logged.
using UnityEngine;

public static class AndroidRuntimePermissions
{
	public static void RequestPermission(string permission) => Debug.Log("permission asked: " + permission);
}
