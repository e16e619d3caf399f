/*
 * Asset holding the ordered weapon list, with lookups by reference and by best stat. IndexOf
 * returns a weapon's position, or -1 when it is absent. Each Best property scans once from the
 * first weapon and replaces the current best only on a strictly better value, so ties go to the
 * earliest weapon. An empty array yields null.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "WeaponsInfo", menuName = "Weapons/WeaponsInfo", order = 2)]

public class WeaponsInfo : ScriptableObject
{
    public Weapon[] weapons;

    /// <summary>
    /// Returns the first matching position, so a weapon listed twice reports its earlier index.
    /// </summary>
    public int IndexOf(Weapon weapon)
    {
        for (int i = 0; i < weapons.Length; i++)
        {
            if (weapons[i] == weapon)
            {
                return i;
            }
        }

        return -1;
    }

    public Weapon BestDamageWeapon
    {
        get
        {
            if (weapons.Length == 0)
            {
                return null;
            }

            // Ties keep the earlier weapon: damages 10, 30, 30 give the weapon at index 1.
            Weapon best = weapons[0];

            for (int i = 1; i < weapons.Length; i++)
            {
                if (weapons[i].damage > best.damage)
                {
                    best = weapons[i];
                }
            }

            return best;
        }
    }

    public Weapon BestAmmoWeapon
    {
        get
        {
            if (weapons.Length == 0)
            {
                return null;
            }

            Weapon best = weapons[0];

            for (int i = 1; i < weapons.Length; i++)
            {
                if (weapons[i].ammo > best.ammo)
                {
                    best = weapons[i];
                }
            }

            return best;
        }
    }

    public Weapon BestMagazineWeapon
    {
        get
        {
            if (weapons.Length == 0)
            {
                return null;
            }

            Weapon best = weapons[0];

            for (int i = 1; i < weapons.Length; i++)
            {
                if (weapons[i].magazineSize > best.magazineSize)
                {
                    best = weapons[i];
                }
            }

            return best;
        }
    }

    public Weapon BestAccuracyWeapon
    {
        get
        {
            if (weapons.Length == 0)
            {
                return null;
            }

            Weapon best = weapons[0];

            for (int i = 1; i < weapons.Length; i++)
            {
                // Unlike the other properties, the smaller value wins here, so 0.5 beats 1.2.
                if (weapons[i].inaccuracy < best.inaccuracy)
                {
                    best = weapons[i];
                }
            }

            return best;
        }
    }
}
