/*
 * Stand-in for the Android side's Java class com.unity3d.player.UnityPlayer: the activity, and the
 * messages that Java sends to a named GameObject, delivered at once.
 */
using System;
using UnityEngine;

namespace com.unity3d.player {
	public static class UnityPlayer {
		public static object currentActivity = "activity";

		public static void UnitySendMessage(string objectName, string method, string data) {
			GameObject go = GameObject.Find(objectName);
			if(go == null) {
				Console.WriteLine("SendMessage: object " + objectName + " not found");
			} else {
				go.SendMessage(method, data);
			}
		}
	}
}
