using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WeaponTests
{
    /// <summary>
    /// Indices into PlayerWeapons.
    /// </summary>
    const int Sword = 1, Pistol = 2, Vacuum = 3, Blaster = 4, Shuriken = 5, Grenades = 6;

    // Taps the weapon's inventory button, as the player does, and waits out the switch.
    static PlayerWeaponObject Select(int weapon)
    {
        PlayerWeaponObject w = Play.PS.PlayerWeapons[weapon];
        Button b = w.W_MRT_InventoryButton.GetComponent<Button>();
        // Fails when the weapon is hidden from the inventory or its button is disabled.
        Assert.True(b.gameObject.activeInHierarchy && b.interactable);
        b.onClick.Invoke();
        Play.Run(1.2f);
        return w;
    }

    static int Loaded(string holder)
    {
        // Each active child of the holder is one loaded round shown in the UI.
        return Play.Obj(holder).transform.Cast<Transform>().Count(t => t.gameObject.activeSelf);
    }

    static void Face(Vector3 place, float yaw = 0)
    {
        // Yaw is set before the move, so anything the move triggers sees the new facing; yaw 0
        // faces +z.
        Play.Obj("Player").transform.rotation = Quaternion.Euler(0, yaw, 0);
        Play.MoveTo("Player", place);
    }

    [Fact]
    public void InventoryListsAvailableWeaponsSlidesAndSwitchesTheWeapon()
    {
        Play.Level();
        Play.Run(1);
        // The melee/ranged list has five buttons and the throwable list three.
        Assert.Equal(5, Play.GM.uicontroller.PWBM.WS_MR_IC.ItemButtons.Count);
        Assert.Equal(3, Play.GM.uicontroller.PWBM.WS_T_IC.ItemButtons.Count);
        Assert.True(Play.Shown("HH_Attack") && Play.Shown("HH_SpecialAttack"));
        Play.Press("OpenMeleeRanged");
        Play.Run(0.3f);
        // When open, the panel sits at offsetMin (-350, 0); choosing a weapon moves it to (0, 50).
        Assert.Equal(new Vector2(-350, 0), Play.GM.uicontroller.PWBM.WS_MeleeRanged.offsetMin);
        Select(Sword);
        Assert.Equal(Sword, Play.PS.CurrentEquippedWeapon);
        Assert.True(Play.Shown("Sword") && Play.Shown("MW_Buttons"));
        Assert.False(Play.Shown("Fists") || Play.Shown("HH_Attack"));
        Assert.Equal(new Vector2(0, 50), Play.GM.uicontroller.PWBM.WS_MeleeRanged.offsetMin);
        Play.PS.PlayerWeapons[Pistol].SetWeaponAvailability(false);
        Play.Run(0.8f);
        Assert.False(Play.PS.PlayerWeapons[Pistol].W_MRT_InventoryButton.gameObject.activeSelf);
        Play.Press("OpenThrowable");
        // While the throwable panel opens, the melee/ranged open button is disabled.
        Assert.False(Play.Get<Button>("OpenMeleeRanged").interactable);
        Play.Run(0.3f);
        Play.Press("OpenMeleeRanged");
        Play.Run(1);
        Assert.Equal(new Vector2(-350, 0), Play.GM.uicontroller.PWBM.WS_MeleeRanged.offsetMin);
    }

    [Fact]
    public void RangedWeaponShootsTheNearestEnemyInSightAndReloads()
    {
        Play.Level();
        PlayerWeaponObject pistol = Select(Pistol);
        Assert.True(Play.Shown("RW_Buttons") && Play.Shown("RW_Reload"));
        // The pistol starts with 6 in the clip and 50 in reserve, shown as "(50)".
        Assert.Equal(6, Loaded("RW_AmmoSlots"));
        Assert.Equal("(50)", Play.Text("RW_AmmoCount"));
        Play.Press("RW_Use");
        // Use picks the nearest enemy in sight as the target. The W_ShootProjectile animation
        // event then fires the shot.
        Assert.Equal(Play.Obj("Enemy_Brawler"), Play.PS.currentFireTarget);
        Play.Send("Player", "W_ShootProjectile");
        Play.Run(1);
        // One pistol hit takes 25 of 100 health, and the clip count is saved per weapon.
        Assert.Equal(75, Play.Health("Enemy_Brawler"));
        Assert.Equal(5, Loaded("RW_AmmoSlots"));
        Assert.Equal(5, PlayerPrefs.GetInt("CurrentAmmo_Pistol"));
        // Fire is released before reloading, and Use stays disabled until the reload ends.
        Play.GM.W_UseRangedWeapon(false);
        Play.Press("RW_Reload");
        Assert.False(Play.Get<Button>("RW_Use").interactable);
        Play.Run(1.1f);
        Assert.Equal(6, pistol.RW_CurrentAmmo);
        // One round moves from the reserve: clip 5 + 1 = 6, reserve 50 - 1 = 49; adding 10 gives
        // 59.
        Assert.Equal("(49)", Play.Text("RW_AmmoCount"));
        Assert.Equal(6, Loaded("RW_AmmoSlots"));
        Assert.True(Play.Get<Button>("RW_Use").interactable);
        pistol.AmmoIncrement(Pistol, 10);
        Assert.Equal("(59)", Play.Text("RW_AmmoCount"));
    }

    [Fact]
    public void ReloadWithAShortReserveLoadsWhatIsLeftAndAnEmptyClipReloads()
    {
        Play.Level(1, () =>
        {
            PlayerPrefs.SetInt("TotalAmmo_Pistol", 3);
            PlayerPrefs.SetInt("CurrentAmmo_Pistol", 0);
        });
        PlayerWeaponObject pistol = Select(Pistol);
        Assert.Equal(0, Loaded("RW_AmmoSlots"));
        // Shooting with an empty clip reloads instead: 3 rounds move in, leaving a reserve of 0.
        pistol.ShootProjectile();
        Play.Run(1.1f);
        Assert.Equal(3, pistol.RW_CurrentAmmo);
        Assert.Equal(0, pistol.RW_TotalAmmo);
        Assert.Equal(3, Loaded("RW_AmmoSlots"));
        Play.Run(0.5f);
        Play.GM.W_ReloadWeapon();
        Play.Run(1.1f);
        // With an empty reserve, reload changes nothing. After adding 2, the clip becomes 3 + 2 =
        // 5.
        Assert.Equal(3, pistol.RW_CurrentAmmo);
        Assert.Equal(0, PlayerPrefs.GetInt("TotalAmmo_Pistol"));
        pistol.AmmoIncrement(Pistol, 2);
        Play.GM.W_ReloadWeapon();
        Play.Run(1.1f);
        Assert.Equal(5, pistol.RW_CurrentAmmo);
        Assert.Equal(0, pistol.RW_TotalAmmo);
    }

    [Fact]
    public void SpecialWeaponDrainsWhileHeldPullsInItsTargetsAndRefills()
    {
        Play.Level();
        PlayerWeaponObject vacuum = Select(Vacuum);
        Assert.False(Play.Shown("RW_Reload"));
        // Equipping this weapon dims the main light.
        Assert.True(Play.GM.MainDirectionalLight.intensity < 1, "the weapon dims the light");
        Face(new Vector3(0, 0, 4));
        Play.Press("RW_Use");
        Play.Run(0.6f);
        // From 10, 0.6 s of holding leaves 7 or 8. Only the enemy in front is hurt.
        Assert.InRange(vacuum.RW_CurrentAmmo, 7, 8);
        Assert.True(Play.Health("Enemy_Brawler") < 100);
        Assert.Equal(100, Play.Health("Enemy_Swordsman"));
        Play.Run(2);
        Assert.True(Play.Enemy("Enemy_Brawler").isDead);
        // The dead target is parented to the player, hidden 1.6 s later, and counted as one kill.
        Assert.Equal(Play.Obj("Player").transform, Play.Obj("Enemy_Brawler").transform.parent);
        Play.Run(1.6f);
        Assert.False(Play.Shown("Enemy_Brawler"));
        Assert.Equal(1, Play.GM.enemiesDefeated);
        Play.Run(5.5f);
        // 5.5 s later, ammo and slots are back at the full 10.
        Assert.Equal(10, vacuum.RW_CurrentAmmo);
        Assert.Equal(10, Loaded("RW_AmmoSlots"));
        Play.Press("RW_Use");
        Play.Press("Pause");
        // Runs on another thread with a 5 s limit, so a hang while paused fails instead of
        // blocking the run.
        Assert.True(System.Threading.Tasks.Task.Run(() => Play.GM.W_UseRangedWeapon(false)).Wait(5000), "released while paused");
    }

    [Fact]
    public void ExplosionWeaponBlowsUpWhatItKills()
    {
        Play.Level();
        Select(Blaster);
        Face(new Vector3(0, 0, 4));
        Play.GM.W_UseRangedWeapon(true);
        Play.Run(2.5f);
        EnemyAI_Alternate brawler = Play.Enemy("Enemy_Brawler");
        Assert.True(brawler.isDead);
        // The kill spawns the explosion effect on the enemy and enlarges its hips; the body is
        // hidden 0.7 s later.
        Assert.NotNull(brawler.transform.Find("ExplosionFx(Clone)"));
        Assert.True(brawler.ModelRigHips.localScale.x > 1);
        Play.Run(0.7f);
        Assert.False(Play.Shown("Enemy_Brawler"));
    }

    [Fact]
    public void ThrowableWeaponThrowsABladeAtTheNearestEnemy()
    {
        Play.Level();
        Select(Shuriken);
        Assert.True(Play.Shown("TW_Buttons"));
        Assert.Equal(5, Loaded("TW_AmmoSlots"));
        Play.Press("TW_Use");
        Play.Run(1);
        // 5 blades minus one throw leaves 4, and the hit takes 50 health.
        Assert.Equal(4, Play.PS.PlayerWeapons[Shuriken].TW_CurrentAmmo);
        Assert.Equal(4, Loaded("TW_AmmoSlots"));
        Assert.Equal(50, Play.Health("Enemy_Brawler"));
        // After the throw the player leaves the attack state and returns to "Free Movement".
        Assert.False(Play.PS.isAttacking);
        Assert.True(Play.Get<Animator>("Player").GetCurrentAnimatorStateInfo(0).IsName("Free Movement"));
    }

    [Fact]
    public void ExplosivesHurtTheEnemiesNearThemButSmokeHurtsNone()
    {
        Play.Level();
        Select(Grenades);
        Play.Press("TW_Use");
        Play.Run(2.5f);
        // The blast takes 60 from the nearby brawler and nothing from the gunner.
        Assert.Equal(40, Play.Health("Enemy_Brawler"));
        Assert.Equal(100, Play.Health("Enemy_Gunner"));

        // The next throw uses the changed prefab.
        Play.PS.PlayerWeapons[Grenades].ThrowablePrefab.GetComponent<GenericExplosion>().itemType = GenericExplosion.ItemType.SmokeBomb;
        Play.Press("TW_Use");
        Play.Run(2.5f);
        Assert.Equal(40, Play.Health("Enemy_Brawler"));
        // Two throws leave 1, so there were 3 grenades.
        Assert.Equal(1, Play.PS.PlayerWeapons[Grenades].TW_CurrentAmmo);
    }

    [Fact]
    public void MeleeSwingHurtsTheEnemyItTouchesAndCutsDownATree()
    {
        Play.Level();
        PlayerWeaponObject sword = Select(Sword);
        Play.Press("MW_Use");
        Play.Send("Player", "W_MeleeWeaponSwing_SFx");
        Assert.True(sword.W_AudioSource.isPlaying);
        // The animation event enables hitting, and moving into the enemy then deals 40.
        Play.Send("Player", "SetMeleeHittingTrue");
        Face(new Vector3(0, 0, 9));
        Assert.Equal(60, Play.Health("Enemy_Brawler"));

        // Each pass steps back and swings into the tree again. Two hits untag it, pay out to 550$,
        // and remove it after 5.1 s.
        for (int i = 0; i < 2; i++)
        {
            Face(new Vector3(20, 0, -35));
            Play.Send("Player", "SetMeleeHittingTrue");
            Face(new Vector3(20, 0, -31));
        }
        Assert.Equal("Untagged", Play.Obj("Tree").tag);
        Assert.Equal("550$", Play.Text("Cash"));
        Play.Run(5.1f);
        Assert.False(Play.Shown("Tree"));
    }

    [Fact]
    public void OlderWeaponListSwitchesShowsAmmoAndShootsTheEnemyInFront()
    {
        Play.Level();
        // The older system equips the revolver with 6 rounds and shows its sprite.
        Play.Press("SwitchRanged");
        Assert.True(Play.Shown("Revolver"));
        Assert.Equal("6", Play.Text("GunAmmo"));
        Assert.Equal(Play.PS.RangedWeaponMeshes[0].weaponSprite, Play.Get<Image>("Detail1").sprite);
        Play.GM.Player_Firing(true);
        Play.Run(0.1f);
        Play.Send("Player", "WeaponFire");
        Assert.Equal(50, Play.Health("Enemy_Brawler"));
        Assert.Equal("5", Play.Text("GunAmmo"));
        Play.GM.Player_Firing(false);

        Play.PS.ThrowWeaponPrefabs[0].isAvailable = true;
        Play.Press("SwitchThrowable");
        Assert.True(Play.Shown("ThrowingStars"));
        // With the brawler at 50 after the shot, this throw kills it; ThrowCount then reads 5.
        Play.Send("ThrowingStars", "ThrowBladeAttack", 10f);
        Play.Run(1);
        Assert.True(Play.Enemy("Enemy_Brawler").isDead);
        Assert.Equal("5", Play.Text("ThrowCount"));

        // SwitchMelee does nothing while the knife is unavailable.
        Play.Press("SwitchMelee");
        Assert.False(Play.Shown("Knife"));
        Play.PS.MeleeWeaponMeshes[0].isAvailable = true;
        Play.Press("SwitchMelee");
        Assert.True(Play.Shown("Knife") && !Play.Shown("Revolver"));
    }

    [Fact]
    public void SpecialAttackKnocksOutFromBehindAndCountersFromTheFront()
    {
        Play.Level();
        Face(new Vector3(0, 0, 10.8f));
        Assert.True(Play.Get<Button>("HH_SpecialAttack").interactable);
        Play.Press("HH_SpecialAttack");
        Assert.True(Play.Get<Animator>("Enemy_Brawler").GetCurrentAnimatorStateInfo(0).IsName("GetKnockOutAnim1"));
        // A knockout removes the enemy's AI control and locks stick input for about 5 s; a counter
        // locks it for about 3 s.
        Assert.Null(Play.Obj("Enemy_Brawler").GetComponent<UnityStandardAssets.Characters.ThirdPerson.AICharacterControl>());
        Assert.False(Play.Player.receiveLeftStickInput);
        Play.Send("Enemy_Brawler", "CallGetHitFromAnimator");
        Assert.Equal(Play.Obj("Enemy_Brawler"), Play.PS.saz.currentTarget);
        // A hit landing during the knockout must not throw.
        Assert.DoesNotContain(EngineHost.Log, l => l.StartsWith("Exception"));
        Play.Run(5.1f);
        Assert.True(Play.Player.receiveLeftStickInput);
        Assert.Null(Play.PS.saz.currentTarget);

        Play.Level();
        Face(new Vector3(0, 0, 9.2f));
        Play.Press("HH_SpecialAttack");
        Assert.True(Play.Get<Animator>("Enemy_Brawler").GetCurrentAnimatorStateInfo(0).IsName("GetCounterKnockOutAnim1"));
        Assert.False(Play.Player.receiveLeftStickInput);
        Play.Run(3.1f);
        Assert.True(Play.Player.receiveLeftStickInput);
    }

    [Fact]
    public void SpecialAttackAngleWindowWrapsAround()
    {
        Play.Level();
        Vector3 gunner = Play.Obj("Enemy_Gunner").transform.position;
        // The player stands 0.8 behind the gunner along yaw 10, with the gunner at yaw 350. That
        // is 20 degrees apart across 0, not 340, so it still counts as behind.
        Face(gunner - Quaternion.Euler(0, 10, 0) * Vector3.forward * 0.8f);
        Play.Obj("Enemy_Gunner").transform.rotation = Quaternion.Euler(0, 350, 0);
        Play.Press("HH_SpecialAttack");
        Assert.True(Play.Get<Animator>("Enemy_Gunner").GetCurrentAnimatorStateInfo(0).IsName("GetKnockOutAnim1"));
    }
}
