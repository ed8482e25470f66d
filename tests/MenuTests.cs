/*
 * Checks the main menu from a fresh install. It covers the privacy prompt, which comes before the
 * play box, the exit confirmation on the back key, the move to the level selection, and the
 * background music that carries on across scene loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests {

	[Fact]
	public void PrivacyPromptComesFirstAndAnAcceptedOneStaysHidden () {
		// While the privacy prompt is up, Escape on the first screen leaves the exit box hidden.
		Play.Start ("key Escape");
		Assert.True (Play.Active ("privacyBox"));
		Assert.False (Play.Active ("playBox"));
		Assert.False (Play.Active ("exitBox"));
		Assert.Contains ("[url] http://studio.example/privacy-policy.html", Play.Do ("tap visiSite"));
		Play.Do ("tap acceptBtn");
		// Accepting stores 2 under privacy, so a later return to the menu no longer shows the
		// prompt.
		Assert.Equal (2, PlayerPrefs.GetInt (gameConstants.privacy));
		Assert.True (Play.Active ("playBox"));
		Play.Do ("tap playFunc\nwait 1\ntap goBack\nwait 1");
		Assert.False (Play.Active ("privacyBox"));
		Play.Do ("tap PrivacyPolicy");
		Assert.True (Play.Active ("privacyBox"));
		Assert.False (Play.Active ("playBox"));
	}

	[Fact]
	public void DeclinedPromptComesBackOnTheNextMenu () {
		Play.Start ("tap declineBtn");
		Assert.True (Play.Active ("playBox"));
		Assert.False (Play.Active ("privacyBox"));
		// Declining hides the prompt only for now: it is back when the menu loads again.
		Play.Do ("tap playFunc\nwait 1\ntap goBack\nwait 1");
		Assert.True (Play.Active ("privacyBox"));
	}

	[Fact]
	public void PlayLoadsTheLevelSelection () {
		Play.Start ("tap acceptBtn\ntap playFunc\nwait 1");
		Assert.Equal (1, SceneManager.GetActiveScene ().buildIndex);
	}

	[Fact]
	public void BackKeyAsksBeforeQuitting () {
		Play.Start ("tap acceptBtn\nkey Escape");
		Assert.True (Play.Active ("exitBox"));
		Assert.False (Play.Active ("playBox"));
		Play.Do ("tap noFunc");
		Assert.False (Play.Active ("exitBox"));
		Assert.True (Play.Active ("playBox"));
		// Confirming the exit prints a quit line and sets Engine.quit.
		Assert.Contains ("[quit]", Play.Do ("key Escape\ntap Yesfunc"));
		Assert.True (Engine.quit);
	}

	[Fact]
	public void MusicOutlivesSceneLoadsAndEachScreenSetsItsClip () {
		Play.Start ("tap acceptBtn");
		var music = GameObject.Find ("bgSound").GetComponent<AudioSource> ();
		Assert.Equal ("menuMusic", music.clip.name);
		Assert.True (music.isPlaying);
		Play.Do ("tap playFunc\nwait 1");
		Assert.Equal ("levelMusic", music.clip.name);
		Play.Do ("tap goBack\nwait 1");
		// After the round trip exactly one bgSound object exists. It is the same AudioSource as
		// before, with its clip switched back.
		Assert.Single (Engine.objects, g => g.name == "bgSound");
		Assert.Same (music, GameObject.Find ("bgSound").GetComponent<AudioSource> ());
		Assert.Equal ("menuMusic", music.clip.name);
	}

	[Fact]
	public void LevelSelectionOffersThePromptAgain () {
		Play.Start ("tap declineBtn\ntap playFunc\nwait 1\ntap PrivacyPolicy");
		Assert.True (Play.Active ("privacyBox"));
		// Opening the policy site from the level selection closes the prompt. Declining there
		// keeps privacy at 0, and accepting stores 2.
		Assert.Contains ("[url] http://studio.example/privacy-policy.html", Play.Do ("tap visiSite"));
		Assert.False (Play.Active ("privacyBox"));
		Play.Do ("tap PrivacyPolicy\ntap declineBtn");
		Assert.False (Play.Active ("privacyBox"));
		Assert.Equal (0, PlayerPrefs.GetInt (gameConstants.privacy));
		Play.Do ("tap PrivacyPolicy\ntap acceptBtn");
		Assert.False (Play.Active ("privacyBox"));
		Assert.Equal (2, PlayerPrefs.GetInt (gameConstants.privacy));
	}
}
