/*
 * Stand-in for the gamepad SDK's Java class com.h.a.z.u.nibiru.NibiruHelper4Unity: no device. It
 * remembers each setting, keeps the cursor and the last stick positions it was given, and reports
 * a pad at rest. MoveStick is the host's way to move a stick, sent on as the pad does.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.CompilerServices;
using com.unity3d.player;

namespace com.h.a.z.u.nibiru {
	public static class NibiruHelper4Unity {
		static readonly Dictionary<string, object> settings = new Dictionary<string, object>();
		static readonly Dictionary<int, float> axes = new Dictionary<int, float>();
		static bool cursorShown;
		static int originX, originY, offsetX, offsetY;

		static void Keep(object value, [CallerMemberName] string setting = null) {
			settings[setting] = value;
		}

		public static void onCreate(object activity) { }
		public static void registerContinuesKey(int key) { Keep(key); }
		public static void setContinuesKeyIntervalTime(int time) { Keep(time); }
		public static void setCombKeyIntervalTime(int time) { Keep(time); }
		public static void setAutoKeyUpKeys(int[] keys) { Keep(keys); }
		public static void registerCombKey(string keyName, int key1, int key2) { Keep(new[] { key1, key2 }, keyName); }
		public static void registerCombKey(string keyName, int key1, int key2, int key3) { Keep(new[] { key1, key2, key3 }, keyName); }
		public static void setSupportStickHatMode(bool flag) { Keep(flag); }
		public static void setAutoCursorDelayTime(long time) { Keep(time); }
		public static void setCursorSize(int w, int h) { Keep(new[] { w, h }); }
		public static void setAutoCursorMode(bool yes) { Keep(yes); }
		public static void setHideCursorKey(int keycode) { Keep(keycode); }
		public static void setEnableCursorDisplayAtPrePos(bool isEnable) { Keep(isEnable); }
		public static void setSensitivity(int stepPixel, int intervalTime) { Keep(new[] { stepPixel, intervalTime }); }
		public static void setMouseStick(int mode) { Keep(mode); }
		public static void setHostController(bool yes) { Keep(yes); }
		public static void setStickSimService(bool yes) { Keep(yes); }
		public static void setContinuesKeyService(bool yes) { Keep(yes); }
		public static void setAutoKeyUpMode(bool yes) { Keep(yes); }

		public static void showCursor(bool show) {
			cursorShown = show;
		}

		public static bool isCursorShow() {
			return cursorShown;
		}

		public static void setCursorPosOffset(int x, int y) {
			offsetX = x;
			offsetY = y;
		}

		public static void setCursorOriginPosition(int x, int y) {
			originX = x;
			originY = y;
		}

		public static void resetCursorOriginPosition() {
			originX = originY = offsetX = offsetY = 0;
		}

		public static int getMouseX() {
			return originX + offsetX;
		}

		public static int getMouseY() {
			return originY + offsetY;
		}

		/// <summary>
		/// Axes 0 and 1 are the left stick, 2 and 3 the right one, per player.
		/// </summary>
		public static float getStickAxis(int player, int axis) {
			float value;
			axes.TryGetValue(player * 4 + axis, out value);
			return value;
		}

		public static double getAccAxis(int player, int axis) {
			return 0;
		}

		public static double getGyroAxis(int player, int axis) {
			return 0;
		}

		public static void MoveStick(bool left, int player, float x, float y) {
			int axis = player * 4 + (left ? 0 : 2);
			axes[axis] = x;
			axes[axis + 1] = y;
			UnityPlayer.UnitySendMessage("NibiruListener", left ? "onLeftStickChanged" : "onRightStickChanged",
				string.Format(CultureInfo.InvariantCulture, "{0}:{1}:{2}", player, x, y));
		}
	}
}
