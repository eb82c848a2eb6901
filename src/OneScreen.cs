using UnityEngine;

/// <summary>
/// The screens lie side by side in the scene; showing one moves the main camera over it.
/// </summary>
public class OneScreen
{
	public static string screenPlay = "screenPlay";
	public static string screenShopName = "screenShop";
	public static OneScreen os = new OneScreen();

	public string screenName;

	public static void SetCameraAtScreen(string name)
	{
		Vector3 screen = GameObject.Find(name).transform.position;
		Transform camera = Camera.main.transform;
		camera.position = new Vector3(screen.x, screen.y, camera.position.z);
		os.screenName = name;
	}

	public static void ShowShop()
	{
		SetCameraAtScreen(screenShopName);
	}
}
