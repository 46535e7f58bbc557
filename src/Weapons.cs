/*
 * Keeps the equipped weapon and the muzzle to fire from. Awake registers each weapon type, equips
 * ninjinGun and shows its horizontal form. Equip hides the old weapon and activates the new one
 * with both forms hidden. equippedMuzzle therefore stays null until EnableHorizontal or
 * EnableVertical picks a form.
 */
using System.Collections.Generic;
using UnityEngine;

public class Weapons : MonoBehaviour
{
    public Weapon ninjinGun;

    private Dictionary<WeaponType, Weapon> weapons;
    private Weapon equippedWeapon;

    public Transform equippedMuzzle
    {
        get; private set;
    }

    private void
    Awake()
    {
        weapons = new Dictionary<WeaponType, Weapon>();

        // None maps to null: Equip(None) leaves nothing equipped.
        weapons.Add(WeaponType.None, null);
        weapons.Add(WeaponType.NinjinGun, ninjinGun);

        Equip(WeaponType.NinjinGun);
        EnableHorizontal();
    }

    //武器を選択して装着する
    public void
    Equip(WeaponType newWeapon)
    {
        RemoveWeapon();

        // Types not added in Awake throw KeyNotFoundException; only None and NinjinGun are
        // present.
        equippedWeapon = weapons[newWeapon];

        EquipWeapon();
    }

    //現在の武器を装着解除する
    private void
    RemoveWeapon()
    {
        //装備している武器がなければなにもしない
        if(equippedWeapon == null)return;

        equippedWeapon.horizontal.SetActive(false);
        equippedWeapon.vertical.SetActive(false);

        // The root is hidden after its forms, and the muzzle is cleared so no muzzle of a removed
        // weapon stays set.
        equippedWeapon.gameObject.SetActive(false);
        equippedMuzzle = null;
    }

    //武器を装備する
    private void
    EquipWeapon()
    {
        if(equippedWeapon == null)return;

        equippedWeapon.horizontal.SetActive(false);
        equippedWeapon.vertical.SetActive(false);
        equippedWeapon.gameObject.SetActive(true);
    }

    public void
    EnableHorizontal()
    {
        // Needs a weapon equipped: after Equip(None), equippedWeapon is null here.
        equippedWeapon.horizontal.SetActive(true);
        equippedWeapon.vertical.SetActive(false);
        equippedMuzzle = equippedWeapon.horizontalMuzzle;
    }

    public void
    EnableVertical()
    {
        equippedWeapon.horizontal.SetActive(false);
        equippedWeapon.vertical.SetActive(true);
        equippedMuzzle = equippedWeapon.verticalMuzzle;
    }
}
