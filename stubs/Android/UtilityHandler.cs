// Stand-in for the maker's Java plug-in com.outsource.alerthandler.UtilityHandler, which is not here:
// a working replacement written from XmlParser's calls. FetchXmlAndParse fetches the address by the
// same route as WWW, puts each element that holds text into the tag and value lists in document
// order (shared by every instance), then calls the callback's completed(); a failed fetch or parse
// calls failedToLoad().
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

namespace com.outsource.alerthandler
{
	public class UtilityHandler
	{
		private static readonly List<string> mTags = new List<string>();
		private static readonly List<string> mValues = new List<string>();

		/// <summary>Binds the plug-in to the activity; this replacement needs nothing from it.</summary>
		public static void SetInstance(android.app.Activity activity)
		{
		}

		public void FetchXmlAndParse(string url, android.app.Activity activity, AndroidJavaProxy callback, bool flag)
		{
			mTags.Clear();
			mValues.Clear();
			try {
				WWW www = new WWW(url);
				if (www.error != null) {
					throw new Exception(www.error);
				}
				XmlDocument document = new XmlDocument();
				document.LoadXml(www.text);
				foreach (XmlElement element in document.GetElementsByTagName("*")) {
					if (element.HasChildNodes && element.FirstChild is XmlText && element.ChildNodes.Count == 1) {
						mTags.Add(element.Name);
						mValues.Add(element.InnerText.Trim());
					}
				}
			} catch (Exception) {
				mTags.Clear();
				mValues.Clear();
				callback.Invoke("failedToLoad", new object[0]);
				return;
			}
			callback.Invoke("completed", new object[0]);
		}

		public string[] getTagArray()
		{
			return mTags.ToArray();
		}

		public string[] getValueArray()
		{
			return mValues.ToArray();
		}
	}
}
