/*
 * Checks that a new Prefs component registers as Prefs.Instance, starts with first-run defaults
 * and stores weapon ownership and cash, with cash readable back from PlayerPrefs.
 */
using UnityEngine;
using Xunit;

public class PrefsTests
{
    public PrefsTests()
    {
        // Resets every static field, Prefs.Instance included, so each test sees first-launch
        // state.
        Session.NewRun();
    }

    [Fact]
    public void DefaultsOwnershipAndStoredValues()
    {
        Prefs prefs = new GameObject("Prefs").AddComponent<Prefs>();
        // Set before any read, so AimSensitivity reports this default.
        prefs.defaultSensi = 2.5f;

        Assert.Same(prefs, Prefs.Instance);
        Assert.Equal(0, prefs.CurrentCash);
        Assert.Equal(0, prefs.SelectedWeapon);
        Assert.Equal(2.5f, prefs.AimSensitivity);
        Assert.True(prefs.IsFirstGame);
        Assert.False(prefs.IsRateDone);
        Assert.False(prefs.IsNoAdsPurchased);
        Assert.True(prefs.HasWeapon(0));
        Assert.False(prefs.HasWeapon(1));
        Assert.False(prefs.HasWeapon(2));

        prefs.SetHasWeaponStatus(0, false);
        prefs.SetHasWeaponStatus(2, true);
        prefs.CurrentCash = 150;
        prefs.IsFirstGame = false;

        Assert.False(prefs.HasWeapon(0));
        Assert.True(prefs.HasWeapon(2));
        // The cash setter writes through to PlayerPrefs under the key Cash.
        Assert.Equal(150, PlayerPrefs.GetInt("Cash"));
        Assert.False(prefs.IsFirstGame);
    }
}
