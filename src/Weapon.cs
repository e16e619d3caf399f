/*
 * Asset that describes one weapon's shop data, model and combat stats; it is made from the
 * Weapons/Weapon menu.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Weapon", menuName = "Weapons/Weapon", order = 1)]

public class Weapon : ScriptableObject
{
    public string weaponName = "New Weapon";
    public Sprite weaponImage;
    public GameObject weaponModel;
    public int price;
    public float damage;
    public int ammo;
    public int magazineSize;
    /// <summary>
    /// Lower is better: WeaponsInfo picks the smallest as the most accurate weapon.
    /// </summary>
    public float inaccuracy;
}
