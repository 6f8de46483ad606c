// Stand-in for Prime31's Android plugins (Etcetera, Facebook and Twitter): the device's dialogs and
// the sign-in services are not rebuilt. Each call prints what the device would show. The sign-in
// services grant what is asked and answer through the managers' events; the host plays the native
// side through the managers' methods (a pressed alert button, a failed login). The device keeps
// its sign-ins in files under persistentDataPath.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class EtceteraAndroid
{
	public static void showAlert(string title, string message, string positiveButton)
	{
		Debug.Log("[Device] alert \"" + title + "\": " + message + " [" + positiveButton + "]");
	}
	
	public static void showAlert(string title, string message, string positiveButton, string negativeButton)
	{
		Debug.Log("[Device] alert \"" + title + "\": " + message + " [" + positiveButton + "] [" + negativeButton + "]");
	}
	
	public static void showProgressDialog(string title, string message)
	{
		Debug.Log("[Device] progress dialog: " + title + " " + message);
	}
	
	public static void hideProgressDialog()
	{
		Debug.Log("[Device] progress dialog hidden");
	}
	
	/// <summary>
	/// Copies the image into the gallery folder under persistentDataPath.
	/// </summary>
	public static void saveImageToGallery(string pathToPhoto, string title)
	{
		string gallery = Path.Combine(Application.persistentDataPath, "Gallery");
		Directory.CreateDirectory(gallery);
		File.Copy(pathToPhoto, Path.Combine(gallery, title), true);
		Debug.Log("[Device] saved to the gallery: " + Path.Combine(gallery, title));
	}
	
	/// <summary>
	/// Only the subject and attachment are printed; the address, text and HTML flag are ignored,
	/// where the device would open a composer filled with them.
	/// </summary>
	public static void showEmailComposer(string toAddress, string subject, string text, bool isHTML, string attachmentFilePath)
	{
		Debug.Log("[Device] email composer \"" + subject + "\" with " + (File.Exists(attachmentFilePath) ? attachmentFilePath : "no attachment"));
	}
}

public static class EtceteraAndroidManager
{
	public static event Action<string> alertButtonClickedEvent;
	
	public static event Action alertCancelledEvent;
	
	public static void alertButtonClicked(string positiveButton)
	{
		alertButtonClickedEvent?.Invoke(positiveButton);
	}
	
	public static void alertCancelled()
	{
		alertCancelledEvent?.Invoke();
	}
}

public enum FacebookSessionDefaultAudience { Friends }

public static class FacebookAndroid
{
	static string SessionFile { get { return Path.Combine(Application.persistentDataPath, "facebook-session.txt"); } }
	
	public static void init(bool printDebugLog)
	{
		Debug.Log("[Facebook] init");
	}
	
	public static bool isSessionValid()
	{
		return File.Exists(SessionFile);
	}
	
	public static List<string> getSessionPermissions()
	{
		return isSessionValid() ? new List<string>(File.ReadAllLines(SessionFile)) : new List<string>();
	}
	
	/// <summary>
	/// The session-opened event fires before this call returns, not after a login dialog closes.
	/// </summary>
	public static void loginWithReadPermissions(string[] permissions)
	{
		Grant(permissions);
		FacebookManager.sessionOpened();
	}
	
	public static void reauthorizeWithPublishPermissions(string[] permissions, FacebookSessionDefaultAudience defaultAudience)
	{
		Grant(permissions);
		FacebookManager.reauthorizationSucceeded();
	}
	
	static void Grant(string[] permissions)
	{
		Debug.Log("[Facebook] granted " + string.Join(", ", permissions));
		File.AppendAllLines(SessionFile, permissions);
	}
}

public static class FacebookManager
{
	public static event Action sessionOpenedEvent;
	
	public static event Action<string> loginFailedEvent;
	
	public static event Action reauthorizationSucceededEvent;
	
	public static event Action<object> graphRequestCompletedEvent;
	
	public static void sessionOpened()
	{
		sessionOpenedEvent?.Invoke();
	}
	
	public static void loginFailed(string error)
	{
		loginFailedEvent?.Invoke(error);
	}
	
	public static void reauthorizationSucceeded()
	{
		reauthorizationSucceededEvent?.Invoke();
	}
	
	public static void graphRequestCompleted(object result)
	{
		graphRequestCompletedEvent?.Invoke(result);
	}
}

public class Facebook
{
	public static Facebook instance = new Facebook();
	
	/// <summary>
	/// Nothing is sent: the handler runs at once with a null error, while the real call posts to
	/// Facebook and answers later.
	/// </summary>
	public void postImage(byte[] image, string message, Action<string, object> completionHandler)
	{
		Debug.Log("[Facebook] posted a photo of " + image.Length + " bytes: " + message);
		completionHandler(null, image.Length + " bytes posted");
	}
}

namespace Prime31
{
	public static class Utils
	{
		public static void logObject(object obj)
		{
			Debug.Log(obj);
		}
	}
}

public static class TwitterAndroid
{
	static string SessionFile { get { return Path.Combine(Application.persistentDataPath, "twitter-session.txt"); } }
	
	/// <summary>
	/// The consumer key and secret are ignored here; the real plugin uses them to set up its
	/// Twitter client.
	/// </summary>
	public static void init(string consumerKey, string consumerSecret)
	{
		Debug.Log("[Twitter] init");
	}
	
	public static bool isLoggedIn()
	{
		return File.Exists(SessionFile);
	}
	
	public static void showLoginDialog()
	{
		Debug.Log("[Twitter] login dialog");
		File.WriteAllText(SessionFile, Environment.UserName);
		TwitterAndroidManager.loginDidSucceed(Environment.UserName);
	}
	
	public static void postUpdateWithImage(string update, byte[] image)
	{
		Debug.Log("[Twitter] posted a photo of " + image.Length + " bytes: " + update);
		TwitterAndroidManager.requestSucceeded(image.Length + " bytes posted");
	}
}

public static class TwitterAndroidManager
{
	public static event Action<string> loginDidSucceedEvent;
	
	public static event Action<string> loginDidFailEvent;
	
	public static event Action<object> requestSucceededEvent;
	
	public static event Action<string> requestFailedEvent;
	
	public static void loginDidSucceed(string username)
	{
		loginDidSucceedEvent?.Invoke(username);
	}
	
	public static void loginDidFail(string error)
	{
		loginDidFailEvent?.Invoke(error);
	}
	
	public static void requestSucceeded(object response)
	{
		requestSucceededEvent?.Invoke(response);
	}
	
	public static void requestFailed(string error)
	{
		requestFailedEvent?.Invoke(error);
	}
}
