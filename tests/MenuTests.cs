/*
 * Drives the menu scene through host lines, calling a page's method as Class.Method and moving
 * time on with wait, then checks the objects the returned status line lists, animator triggers,
 * listener volume and PlayerPrefs. Each test begins with Start, which resets every static, so no
 * case sees another's state.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Play;

public class MenuTests
{
	[Fact]
	public void Settings_OpenMuteUnmuteCloseAndBringTheMenuUp ()
	{
		Start ("menu");
		var status = Do ("wait 0.1", "Settingspage.Settingsup", "wait 0.1");
		Assert.Contains ("Settingspage,Soundoff", status);
		Assert.Equal ("Setin", Settingspage.Obj.Setanim.trigger);
		// Muting swaps the listed button from Soundoff to Soundon and drops the listener volume to
		// 0; unmuting below undoes both.
		Assert.Contains ("Settingspage,Soundon,", Do ("Settingspage.Soundofffunc", "wait 0.1"));
		Assert.Equal (0, AudioListener.volume);
		Assert.Contains ("Settingspage,Soundoff,", Do ("Settingspage.Soundonfunc", "wait 0.1"));
		Assert.Equal (1, AudioListener.volume);
		// The page is still listed 0.9 s after SettingsDown and gone 0.2 s later, so it is hidden
		// between 0.9 and 1.1 s.
		status = Do ("Settingspage.SettingsDown", "wait 0.9");
		Assert.Contains ("Fade,Settingspage", status);
		Assert.Equal ("Setout", Settingspage.Obj.Setanim.trigger);
		Assert.DoesNotContain ("Settingspage", Do ("wait 0.2"));
		// The menu is turned off by hand so that only ShowMenunow can bring it back into the list.
		Menupage.Obj.Menuobj.SetActive (false);
		Assert.Contains ("Menu,", Do ("Settingspage.Settingsup", "Settingspage.ShowMenunow", "wait 0.6"));
	}

	[Fact]
	public void Store_OpensAndClosesAndShowsTheUpgradePage ()
	{
		Start ("menu");
		Assert.Contains ("Storepage", Do ("wait 0.1", "Storepage.Storeup", "wait 0.1"));
		Assert.DoesNotContain ("Storepage", Do ("Storepage.StoreDown", "wait 1.1"));
		// Both pages are listed at 0.6 s and the store is gone by 1.1 s while the upgrade page is
		// still up.
		var status = Do ("Storepage.Storeup", "Storepage.Showupgradenow", "wait 0.6");
		Assert.Contains ("Storepage,Upgradepage", status);
		Assert.DoesNotContain ("Storepage", Do ("wait 0.5"));
	}

	[Fact]
	public void Profile_ShownUntilANameOfFourLettersIsStoredWithThePicture ()
	{
		Start ("menu");
		Assert.Contains ("Profilepage", Do ("wait 0.1"));
		// A three-letter name brings up Validationtext and stores no name.
		var status = Do ("type abc", "Profilepage.Continuebuttonclicked", "wait 0.1");
		Assert.Contains ("Profilepage,Validationtext", status);
		Assert.False (PlayerPrefs.HasKey (Upgradepage.Username));
		Assert.DoesNotContain ("Profilepage", Do ("type abcd", "Profilepage.Continuebuttonclicked", "Profilepage.Selecteduserpic 2", "wait 0.1"));
		Assert.Equal ("abcd", PlayerPrefs.GetString (Upgradepage.Username));
		Assert.Equal (2, PlayerPrefs.GetInt (Upgradepage.Selecteduserpicindex));
		// PlayerPrefs lives in memory and survives the reload, so the stored name keeps the
		// profile page from showing.
		SceneManager.LoadScene ("Menu");
		Assert.DoesNotContain ("Profilepage", Do ("wait 0.1"));
	}

	[Fact]
	public void Disableit_HidesItsObjectTimedelayAfterEachShowing ()
	{
		Start ("menu");
		// Fade is listed 1.9 s after showing and gone by 2.1 s; the second round shows the hiding
		// happens after each showing, not only the first.
		Assert.Contains ("Fade", Do ("wait 0.1", "Menupage.Showfadeobj", "wait 1.9"));
		Assert.DoesNotContain ("Fade", Do ("wait 0.2"));
		Assert.Contains ("Fade", Do ("Menupage.Showfadeobj", "wait 1.9"));
		Assert.DoesNotContain ("Fade", Do ("wait 0.2"));
	}
}
