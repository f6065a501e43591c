// Coins, purchases, ads and analytics.
using UnityEngine;
using Xunit;

/// <summary>
/// Checks how coins are earned and spent and how purchases, ads and analytics reach their plugins,
/// driving the shop and menus through host commands and reading the balance from MGPaymentSystem.
/// Store purchases fail unless GoogleIAB is set to pay, and ads depend on a cached Tapjoy video and
/// on the access key. The plugin lines in the output captured by Play show which calls were made.
/// </summary>
public class ShopTests : Play
{
	void OpenShop () { StartHost (); Do ("click ShopButton"); }

	[Fact]
	public void FreeRewardsGiveCoinsOnce ()
	{
		OpenShop ();
		// Each free reward pays once: two FB clicks and one Twitter click total 2000, the label
		// follows the balance, and the done state still shows after Menu reloads.
		Assert.Equal ("0", Text ("Coins"));
		string log = Do ("click Shop/FreeFB", "click Shop/FreeFB", "click Shop/FreeTwitter");
		Assert.Equal (2000, Coins);
		Assert.Equal ("2000", Text ("Coins"));
		Assert.Contains ("OpenURL: https://twitter.com/SampleStudio", log);
		Assert.True (Active ("Shop/FreeFB/Done"));
		Assert.False (Active ("Shop/FreeTwitter/Button"));
		Do ("load Menu", "click ShopButton");
		Assert.True (Active ("Shop/FreeFB/Done"));
	}

	[Fact]
	public void FreeVideoOnlyWhileAnAdIsCachedAndPaysOnce ()
	{
		OpenShop ();
		Assert.False (Active ("Shop/FreeVideo/Button"));
		// The video button appears only when the shop reopens after an ad is cached; it pays 500,
		// and MoreGames pays nothing.
		MGTapjoyManager.getInstance ()._isCached = true;
		Do ("click Shop/Close", "click ShopButton");
		Assert.True (Active ("Shop/FreeVideo/Button"));
		Do ("click Shop/FreeVideo");
		Assert.Equal (500, Coins);
		Do ("call MoreGames OnClick");
		Assert.Equal (500, Coins);
	}

	[Fact]
	public void BuyingWithCoins ()
	{
		StartHost ();
		MGPaymentSystem.getInstance ().addCoins (2000);
		// The second truck takes 1000 of the 2000 coins and can be played at once.
		Do ("call CarSelection ShowNext", "call CarSelection Buy");
		Assert.Equal (1000, Coins);
		Assert.True (Active ("CarSelection/Play"));
		Assert.True (Load<SingleTruck> ("Trucks/Vehicle_2").unlocked);

		// Upgrades cost the step's price times LinearSum of the truck's number (3 for truck 2).
		Do ("click CarSelection/UpgradeList/UpgradeButton");
		Assert.Equal ("150", Text ("Upgrades/Engine/Buy/Price"));
		// Two engine steps take 450 coins, 1000 → 550: 150 for the first and 300 for the second.
		// Each buy plays a sound, two steps show active and the slider reads 175.
		string log = Do ("call Upgrades/Engine Buy", "call Upgrades/Engine Buy", "wait 1");
		Assert.Equal (2, Load<SingleTruck> ("Trucks/Vehicle_2").engineLevel);
		Assert.Equal (550, Coins);
		Assert.Equal ("upgrade_active", Get<UI2DSprite> ("Upgrades/Engine/Step2").sprite2D.name);
		Assert.Equal ("upgrade_inactive", Get<UI2DSprite> ("Upgrades/Engine/Step3").sprite2D.name);
		Assert.Equal (2, GameObject.Find ("SoundManager").GetComponents<AudioSource> () [1].playCount);
		Assert.Equal ("175", Text ("Upgrades/Engine/Slider/Value"));

		// The rain card costs 500 (550 → 50); the card bought is the current truck's, so Rain_1
		// stays locked.
		Do ("click CarSelection/Play", "call ModeSelection/ModeScroll/Rain BuyClicked");
		Assert.Equal (50, Coins);
		Assert.True (Active ("ModeSelection/ModeScroll/Rain/Play"));
		Assert.False (Load<SingleMode> ("Modes/Rain_1").unlocked);
	}

	[Fact]
	public void UpgradesEndWithDone ()
	{
		StartHost ();
		MGPaymentSystem.getInstance ().addCoins (10000);
		Do ("click CarSelection/UpgradeList/UpgradeButton");
		// Four protection steps on the first truck cost 500 in all, and after the last one Done
		// replaces Buy.
		for (int i = 0; i < 4; i++) Do ("call Upgrades/Protection Buy");
		Assert.Equal (10000 - 500, Coins);
		Assert.True (Active ("Upgrades/Protection/Done"));
		Assert.False (Active ("Upgrades/Protection/Buy"));
	}

	[Fact]
	public void TooFewCoinsTakeNothing ()
	{
		StartHost ();
		MGPaymentSystem.getInstance ().addCoins (999);
		// 999 is one short of the 1000 price, so the buy takes nothing and the truck stays locked.
		Do ("call CarSelection ShowNext", "call CarSelection Buy");
		Assert.Equal (999, Coins);
		Assert.False (Active ("CarSelection/Play"));
		Assert.False (Load<SingleTruck> ("Trucks/Vehicle_2").unlocked);
	}

	[Fact]
	public void ConsumableItemsStayBuyable ()
	{
		StartHost ();
		var step = Load<Inapp> ("Inapps/Upgrade_1");
		MGPaymentSystem.getInstance ().addCoins (100);
		// The coins are taken, but a consumable step is not marked owned and so stays buyable.
		MGPaymentSystem.getInstance ().buyItem (step, null, 2f);
		Assert.Equal (0, Coins);
		Assert.False (step.unlocked);
	}

	[Fact]
	public void StorePurchasesAreUnpaidUnlessTheStorePays ()
	{
		OpenShop ();
		// Until the store pays, both buys log a failure and change nothing. A paid coin pack adds
		// 5000 and is consumed, leaving no key; RemoveAds is kept as the access key and its button
		// goes.
		string log = Do ("click Shop/Pack1", "click Shop/RemoveAds");
		Assert.Contains ("Purchase failed", log);
		Assert.Equal (0, Coins);
		Assert.True (Active ("Shop/RemoveAds"));

		GoogleIAB.SetPaying (true);
		log = Do ("click Shop/Pack1");
		Assert.Equal (5000, Coins);
		Assert.Contains ("GoogleIAB: consume coins_5000", log);
		Assert.False (PlayerPrefs.HasKey ("coins_5000"));
		Do ("click Shop/RemoveAds");
		Assert.False (Active ("Shop/RemoveAds"));
		Assert.True (PlayerPrefs.HasKey ("access"));
	}

	[Fact]
	public void AdsGoToTheCachedNetworkUnlessAccessIsOwned ()
	{
		MGTapjoyManager.getInstance ()._isCached = true;
		int shown = 0;
		// The counter counts each shown ad: the menu ad at start plus MoreGames and mode selection
		// make 3, and once access is owned no more are shown.
		MGAdsManager.OnAdDisplayed += () => shown++;
		StartHost ();
		string log = Do ("call MoreGames OnClick", "click CarSelection/Play", "call ModeSelection/ModeScroll/Day PlayClicked");
		Assert.Contains ("Ad menu on Tapjoy", output.ToString ());
		Assert.Contains ("Ad moregames on Tapjoy", log);
		Assert.Contains ("Ad selectmode on Tapjoy", log);
		Assert.Equal (3, shown);

		PlayerPrefs.SetInt ("access", 1);
		log = Do ("call MoreGames OnClick", "click LevelSelection/LevelList/Grid/1", "wait 0.1");
		Assert.DoesNotContain ("Ad ", log);
		Assert.Equal (3, shown);
	}

	[Fact]
	public void OfferWallGrantsTheBalanceOnce ()
	{
		// The offer wall moves the 300 balance into coins and zeroes it, so a second visit adds
		// nothing.
		TapjoyPlugin.SetBalance (300);
		OpenShop ();
		string log = Do ("click Shop/OfferWall");
		Assert.Contains ("C#: HandleViewClosed", log);
		Assert.Equal (300, Coins);
		Assert.Equal (0, TapjoyPlugin.Balance);
		Do ("click Shop/OfferWall");
		Assert.Equal (300, Coins);
	}

	[Fact]
	public void AnalyticsStartsWithTheAdsManagerAndLogsScreensAndEvents ()
	{
		StartHost ();
		Assert.True (GameObject.Find ("MGAnalytics").GetComponent<GoogleAnalyticsV3> ().sessionStarted);
		Assert.Contains ("C#: HandleTapjoyConnectSuccess", output.ToString ());
		Assert.Contains ("GoogleAnalytics: screen Menu", output.ToString ());
		// Polls for up to 750 frames, 20 ms apart, until the analytics send fails and logs an
		// error.
		for (int i = 0; i < 750 && !output.ToString ().Contains ("Error: "); i++) { System.Threading.Thread.Sleep (20); Engine.Frame (); }
		Assert.Contains ("Error: ", output.ToString ()); // the INIT event reached no server
	}
}
