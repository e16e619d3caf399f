// Stand-in for the FPS engine's components that the game's scripts drive (player, walker, input,
// weapons, enemy AI). They hold the state the scripts read and write; no movement, shooting or AI.
using System;
using System.Collections;
using UnityEngine;

public class FPSPlayer : MonoBehaviour
{
    public float HitPoints = 100f;
    public FPSRigidBodyWalker FPSWalkerComponent;
    public InputControl InputComponent;
    public PlayerWeapons PlayerWeaponsComponent;
}

public class FPSRigidBodyWalker : MonoBehaviour
{
    public bool sprintActive;
}

public class InputControl : MonoBehaviour
{
    public bool sprintHold;
}

public class PlayerWeapons : MonoBehaviour
{
    public GameObject[] weaponOrder;

    /// <summary>Shows weaponOrder[index] and hides the rest; the two flags change nothing here.</summary>
    public IEnumerator SelectWeapon(int index, bool flagA, bool flagB)
    {
        for (int i = 0; i < weaponOrder.Length; i++)
            weaponOrder[i].SetActive(i == index);
        yield break;
    }
}

/// <summary>BulletsLeft and Ammo also publish to GameController, which the HUD reads.</summary>
public class WeaponBehavior : MonoBehaviour
{
    public int weaponNumber;
    public int bulletsPerClip;
    public int bulletsToReload;
    public int damage;
    public float shotSpread;

    int bulletsLeft;
    int ammo;

    public int BulletsLeft
    {
        get { return bulletsLeft; }
        set { bulletsLeft = GameController.bulletsLeft = value; }
    }

    public int Ammo
    {
        get { return ammo; }
        set { ammo = GameController.ammoLeft = value; }
    }
}

/// <summary>Die raises Died once and hides the enemy.</summary>
public class AI : MonoBehaviour
{
    public event EventHandler Died;

    bool dead;

    public void Die()
    {
        if (dead)
            return;
        dead = true;
        Died?.Invoke(this, EventArgs.Empty);
        gameObject.SetActive(false);
    }
}
