using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using GooglePlayGames;

/// <summary>
/// Sharing Button component extends from Button class.
/// This class checks for the condition when user presses on sharing button such as show native Dialog to share the game to other apps like Messenger.
/// </summary>
public class SharingButton : Button {

	/// <summary>
	/// Overrides the PointerUp of Button. This is to handle logic when user taps on this SharingButton.
	/// </summary>
	/// <param name="ped">Ped.</param>
	public override void OnPointerUp (PointerEventData ped)
	{
		base.OnPointerUp (ped);
		//Create a screen shot
		string fn = System.DateTime.Now.ToString("yyyy-MM-dd-HHmmss")+".png";
		// A bare file name puts the screenshot under Application.persistentDataPath on mobile,
		// which the Uri below points to. Names are unique only to the second.
		Application.CaptureScreenshot(fn);
		//Additional code to support the showing of Intent on Android platform.
		AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
		AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
		intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
		AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
		// The Uri must match the folder and file name used for the capture.
		AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse","file://"+Application.persistentDataPath+"/"+fn); 
		intentObject.Call<AndroidJavaObject>("putExtra",intentClass.GetStatic<string>("EXTRA_STREAM"),uriObject);
		intentObject.Call<AndroidJavaObject>("setType","image/png");
		AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		// These Java calls work only in an Android build.
		currentActivity.Call("startActivity",intentObject);
	}
}
