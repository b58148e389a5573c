/*
 * Sends device messages straight to the NibiruListener object and checks how it parses them into
 * typed static events. Combo keys come as "player:name", keys as "player:key" and sticks as
 * "player:x:y". Handlers are removed in finally blocks, since the static events outlive each test.
 */
using System;
using System.Globalization;
using UnityEngine;
using Xunit;

public class NibiruListenerTests {
	/// <summary>
	/// The message goes to the listener's own object, which Instance creates if needed.
	/// </summary>
	static void Send(string method, string data) {
		NibiruListener.Instance.gameObject.SendMessage(method, data);
	}

	[Fact]
	public void DeviceMessagesBecomeEvents() {
		string seen = "";
		Action<int, string> comb = (p, name) => seen += p + name + ";";
		Action<int, int> key = (p, k) => seen += p + "k" + k + ";";
		Action<int, float, float> stick = (p, x, y) =>
			seen += p + "s" + x.ToString(CultureInfo.InvariantCulture) + "," + y.ToString(CultureInfo.InvariantCulture) + ";";
		NibiruListener.OnCombKeyEventStartEvent += comb;
		NibiruListener.OnCombKeyEventOverEvent += comb;
		NibiruListener.OnControllerKeyDownEvent += key;
		NibiruListener.OnControllerKeyUpEvent += key;
		NibiruListener.OnLeftStickChangedEvent += stick;
		NibiruListener.OnRightStickChangedEvent += stick;
		// The device writes a point before the decimals, whatever the culture here uses.
		CultureInfo culture = CultureInfo.CurrentCulture;
		// de-DE writes decimals with a comma, so "0.5" only parses as one half if the listener
		// ignores the current culture.
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		try {
			Send("onCombKeyEventStart", "1:combo");
			Send("onCombKeyEventOver", "2:combo");
			Send("onControllerKeyDown", "0:99");
			Send("onControllerKeyUp", "3:97");
			Send("onLeftStickChanged", "1:0.5:-1");
			Send("onRightStickChanged", "2:0:0.25");
		} finally {
			CultureInfo.CurrentCulture = culture;
			NibiruListener.OnCombKeyEventStartEvent -= comb;
			NibiruListener.OnCombKeyEventOverEvent -= comb;
			NibiruListener.OnControllerKeyDownEvent -= key;
			NibiruListener.OnControllerKeyUpEvent -= key;
			NibiruListener.OnLeftStickChangedEvent -= stick;
			NibiruListener.OnRightStickChangedEvent -= stick;
		}
		Assert.Equal("1combo;2combo;0k99;3k97;1s0.5,-1;2s0,0.25;", seen);
	}

	[Fact]
	public void BadDataIsIgnoredOrFailsOnlyForSubscribers() {
		int calls = 0;
		Action<int, int> key = (p, k) => calls++;
		// With no subscriber, malformed and null data print nothing at all.
		Assert.Equal("", Host.Output(() => {
			Send("onControllerKeyDown", "not a key");
			Send("onControllerKeyDown", null);
		}));
		NibiruListener.OnControllerKeyDownEvent += key;
		string printed;
		try {
			// With a subscriber, null, a value without a colon and a non-number each print an
			// exception and never reach the handler.
			printed = Host.Output(() => {
				Send("onControllerKeyDown", null);
				Send("onControllerKeyDown", "0");
				Send("onControllerKeyDown", "x:1");
			});
		} finally {
			NibiruListener.OnControllerKeyDownEvent -= key;
		}
		Assert.Equal(0, calls);
		// "0" has no second part, which gives IndexOutOfRangeException. "x:1" has a non-numeric
		// player, which gives FormatException.
		Assert.Contains("Exception: IndexOutOfRangeException", printed);
		Assert.Contains("Exception: FormatException", printed);
	}

	[Fact]
	public void OneListenerIsKeptAndMadeAgainOnceDestroyed() {
		NibiruListener first = NibiruListener.Instance;
		Assert.Same(first, NibiruListener.Instance);
		UnityEngine.Object.Destroy(first.gameObject);
		// Once the object is destroyed, Instance makes a new listener on an object named
		// NibiruListener.
		Assert.NotSame(first, NibiruListener.Instance);
		Assert.Equal("NibiruListener", NibiruListener.Instance.name);
	}
}
