using UnityEngine;

/// <summary>
/// <para>This class will listen to device token request from ios.</para>
/// </summary>
public class DeviceTokenListner : MonoBehaviour
{

    /// <summary>
    /// <para>Create a instance of DeviceTokenListner class and it will</para>
    /// instantiate the class based on a GameObject.
    /// </summary>
    public static void Create()
	{
		// Create DeviceTokenListner GameObject
		GameObject obj = new GameObject ("DeviceTokenListner");
		// Insert DeviceTokenListner class 
		obj.AddComponent<DeviceTokenListner> ();
	}

	/// <summary>
	/// <para>This will called one time when the object is created.</para>
	/// </summary>
	private void Awake()
	{
		// Will persist once geting created and wil not destrouy on scene load.
		DontDestroyOnLoad(gameObject);
	}
}
