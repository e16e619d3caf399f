/*
 * Checks the shipped weapon table loaded through Resources and the WeaponsInfo picks for best
 * damage, ammo, magazine and accuracy. It also checks two special cases: when two weapons tie, the
 * earlier array entry wins, and an empty table gives null. xUnit builds a new instance for every
 * test, so the constructor's Session.NewRun runs before each one.
 */
using UnityEngine;
using Xunit;

public class DataTests
{
    public DataTests()
    {
        Session.NewRun();
    }

    [Fact]
    public void ShippedWeaponsLoadOnceAndTheBestPicksChooseRight()
    {
        var info = Resources.Load("Data/Weapons/WeaponsInfo") as WeaponsInfo;

        // Assert.Same shows that the second Load hits the path cache and does not read the file
        // again; the name is the last segment of the path.
        Assert.Same(info, Resources.Load("Data/Weapons/WeaponsInfo"));
        Assert.Equal("WeaponsInfo", info.name);
        Assert.Equal(3, info.weapons.Length);
        Assert.Equal(0, info.weapons[0].price);
        Assert.Equal(1, info.IndexOf(info.weapons[1]));
        Assert.Equal(-1, info.IndexOf(new Weapon()));
        Assert.Same(info.weapons[2], info.BestDamageWeapon);
        Assert.Same(info.weapons[1], info.BestAmmoWeapon);
        Assert.Same(info.weapons[1], info.BestMagazineWeapon);
        Assert.Same(info.weapons[2], info.BestAccuracyWeapon);

        var first = new Weapon { damage = 5, ammo = 5, magazineSize = 5, inaccuracy = 1 };
        // Both weapons have equal stats, so every pick must return the first entry.
        var tied = new WeaponsInfo { weapons = new[] { first, new Weapon { damage = 5, ammo = 5, magazineSize = 5, inaccuracy = 1 } } };
        Assert.Same(first, tied.BestDamageWeapon);
        Assert.Same(first, tied.BestAmmoWeapon);
        Assert.Same(first, tied.BestMagazineWeapon);
        Assert.Same(first, tied.BestAccuracyWeapon);

        var none = new WeaponsInfo { weapons = new Weapon[0] };
        Assert.Null(none.BestDamageWeapon);
        Assert.Null(none.BestAccuracyWeapon);
    }
}
