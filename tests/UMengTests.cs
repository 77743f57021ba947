using System.Collections.Generic;
using Xunit;

public class UMengTests
{
	/// <summary>
	/// The prefix that the stub's CallStatic logs for this class; each call then shows as
	/// method(arguments).
	/// </summary>
	const string native = "native com.ivysdk.umeng.UMengHelper.";
	/// <summary>
	/// The stub names a static field object after its class and field, and prints that name.
	/// </summary>
	const string activity = "com.unity3d.player.UnityPlayer.currentActivity";

	[Fact]
	public void EventWithAMapAndAValueReachesTheNativeClassWithEveryPair()
	{
		var map = new Dictionary<string, string> { { "level", "3" }, { "item", "sword" } };
		var output = Capture.Console(() => UMengHelper.Instance.onEvent("buy", map, 7));
		Assert.Contains(native + "onEvent(" + activity + ", \"buy\", {level=3, item=sword}, 7)", output);
	}

	[Fact]
	public void PageCallsPassNoActivityAndLabelEventsPassIt()
	{
		Assert.Contains(native + "onPageStart(\"Main\")", Capture.Console(() => UMengHelper.Instance.onPageStart("Main")));
		Assert.Contains(native + "onEvent(" + activity + ", \"buy\", \"gold\")", Capture.Console(() => UMengHelper.Instance.onEvent("buy", "gold")));
	}
}
