/*
 * Bridges to a native Android helper that fetches XML from a URL, parses it, and returns tag and
 * value strings. GetInstance creates the singleton and registers the current activity with the
 * helper, and startParsing then starts the native fetch with a proxy callback. On completion the
 * proxy pulls both string arrays into ArrayLists and raises mParsingEvent; on failure it raises
 * mParsingFailed.
 */
using UnityEngine;
using System.Collections;


public class XmlParser : MonoBehaviour
{ 
	
	/// <summary>
	/// GetInstance sets this and startParsing reads it, so GetInstance has to run first.
	/// </summary>
	public static AndroidJavaClass jc;
	private static AndroidJavaObject jo;
	public static XmlParser mInstance=null;
		
	public delegate void XmlParsingComplete (ArrayList aTagArray , ArrayList aElementArray);
	public event XmlParsingComplete mParsingEvent; 
	
	public delegate void XmlParsingFailed ();
	public event XmlParsingFailed mParsingFailed;
	
	ArrayList GetTagArray () {
		ArrayList output = new ArrayList();
		// This local jc shadows the static field, so only the local handle is disposed below.
		AndroidJavaClass jc=new AndroidJavaClass("com.outsource.alerthandler.UtilityHandler");	
		AndroidJavaObject javaObj= new AndroidJavaObject("com.outsource.alerthandler.UtilityHandler"); 
		AndroidJavaObject javaArray = javaObj.Call<AndroidJavaObject>("getTagArray");
		// The raw JNI handle (64 bits on some devices) is used as a zero test for a missing
		// array; it is not the element count. A null array counts as missing.
		long arrayLength = javaArray == null ? 0 : javaArray.GetRawObject().ToInt64();
		if (arrayLength != 0){
			string[] sarray = AndroidJNIHelper.ConvertFromJNIArray<string[]>(javaArray.GetRawObject());
			// Copies the strings into an ArrayList; the list comes back empty when the native side
			// returns no array.
			foreach(string myString in sarray){
				output.Add(myString);
			}
		}
		if (javaArray != null){
			javaArray.Dispose();
		}
		javaObj.Dispose();
		jc.Dispose();
		return output;
	}
	 
	/// <summary>
	/// Same steps as GetTagArray, but reads getValueArray.
	/// </summary>
	ArrayList GetValueArray () {
		ArrayList output = new ArrayList();
		AndroidJavaClass jc=new AndroidJavaClass("com.outsource.alerthandler.UtilityHandler");	
		AndroidJavaObject javaObj= new AndroidJavaObject("com.outsource.alerthandler.UtilityHandler");
		AndroidJavaObject javaArray = javaObj.Call<AndroidJavaObject>("getValueArray");
		long arrayLength = javaArray == null ? 0 : javaArray.GetRawObject().ToInt64();
		if (arrayLength != 0){
			string[] sarray = AndroidJNIHelper.ConvertFromJNIArray<string[]>(javaArray.GetRawObject());
			foreach(string myString in sarray){
				output.Add(myString);
			}
		}
		if (javaArray != null){
			javaArray.Dispose();
		}
		javaObj.Dispose();
		jc.Dispose();
		return output;
	}
	
	public static XmlParser GetInstance ()
	{
		// Created lazily once; the activity is registered with the native helper only on this
		// first call.
		if (object.Equals(mInstance,null)) {
			mInstance = new XmlParser ();

			jc=new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			jo= jc.GetStatic<AndroidJavaObject>("currentActivity");	
			AndroidJavaObject javaObj= new AndroidJavaObject("com.outsource.alerthandler.UtilityHandler"); 
			javaObj.CallStatic("SetInstance", jo);
		}
		return mInstance;
	}
	
	public void startParsing (string aUrl)
	{
		AndroidJavaObject javaObj= new AndroidJavaObject("com.outsource.alerthandler.UtilityHandler"); 
		// The activity is fetched again on each call, which refreshes the static jo.
		jo= jc.GetStatic<AndroidJavaObject>("currentActivity");	
		// Results come back through XmlParsingCallback on the native side; the final false is
		// passed straight to FetchXmlAndParse.
		javaObj.Call("FetchXmlAndParse", aUrl, jo,new XmlParsingCallback (),false);
		javaObj.Dispose();
	}
	
	 /// <summary>
	 /// Proxy for the Java interface; the method names must match that interface's methods for the
	 /// native side to reach them.
	 /// </summary>
	 class XmlParsingCallback : AndroidJavaProxy {
		public XmlParsingCallback () : base("com.outsource.alerthandler.IXmlParsingCompleted") {}
		
		public void completed () {
			// Each array is read through a fresh native helper object, and both lists arrive
			// together in one event.
			XmlParser.GetInstance ().mParsingEvent (XmlParser.GetInstance ().GetTagArray () , XmlParser.GetInstance ().GetValueArray ());
		}		
		
		
		public void failedToLoad () {
			XmlParser.GetInstance ().mParsingFailed ();
		}
		
	}
}
