/*
 * Runs TaltetixConf.Init on inline JSON with its private static conf field cleared by reflection.
 * Dispose puts the saved value back so other tests keep the config they loaded. xUnit builds a new
 * instance for each test, so the constructor and Dispose bracket every test.
 */
using System;
using System.Reflection;
using Xunit;

public class TaltetixConfTests : IDisposable {
	static readonly FieldInfo conf = typeof(TaltetixConf).GetField("conf", BindingFlags.NonPublic | BindingFlags.Static);
	readonly object before = conf.GetValue(null);

	public TaltetixConfTests() {
		conf.SetValue(null, null);
	}

	public void Dispose() {
		conf.SetValue(null, before);
	}

	[Fact]
	public void GettersReadTheConfig() {
		TaltetixConf.Init("{\"appid\": 1234, \"payment\": 1, \"splash\": 1, \"vote\": 1, \"more\": 1, \"has_gs\": 1,"
			+ " \"voteurl\": \"https://vote.example/%s\", \"moreurl\": \"https://more.example/%s\","
			+ " \"rank_api_url\": \"https://rank.example/api\", \"rank_url\": \"https://rank.example/\"}");
		Assert.True(TaltetixConf.hasInit);
		Assert.Equal(1234, TaltetixConf.appId);
		Assert.True(TaltetixConf.isPaymentOn && TaltetixConf.isShowSplash && TaltetixConf.voteOn);
		Assert.True(TaltetixConf.moreOn && TaltetixConf.googleService);
		Assert.Equal("https://vote.example/%s", TaltetixConf.voteUrl);
		// The %s in each URL is replaced: with us in the vote URL and en in the more URL, as
		// expected here.
		Assert.Equal("https://vote.example/us", TaltetixConf.voteUrlLocalize);
		Assert.Equal("https://more.example/en", TaltetixConf.moreUrl);
		Assert.Equal("https://rank.example/api", TaltetixConf.rank_api_url);
		Assert.Equal("https://rank.example/", TaltetixConf.rank_url);
	}

	[Fact]
	public void FirstConfigStaysAndMissingKeysGiveDefaults() {
		// Text that is not JSON leaves the config uninitialised, with appId 0.
		TaltetixConf.Init("not json");
		Assert.False(TaltetixConf.hasInit);
		Assert.Equal(0, TaltetixConf.appId);
		TaltetixConf.Init("{\"payment\": 2}");
		// payment 2 reads as off, and the later Init with 1 changes nothing, because the first
		// config stays.
		TaltetixConf.Init("{\"payment\": 1}");
		Assert.False(TaltetixConf.isPaymentOn);
		// Keys missing from the config give false and null.
		Assert.False(TaltetixConf.googleService);
		Assert.Null(TaltetixConf.voteUrlLocalize);
		Assert.Null(TaltetixConf.moreUrl);
	}
}
