/*
 * Each fact starts with Play.Level, then drives the scene through Play's helpers: it moves
 * objects, presses UI buttons, sends messages and advances time with Run, and asserts on
 * components, UI visibility and counters read through Play.PS, Play.Player and Play.GM. Steps
 * whose effects come from coroutines or animation, such as swimming, entering a vehicle or a body
 * vanishing, get a Run of the needed length before the checks. One fact calls Play.Level a second
 * time midway so its second half starts from a new level.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;
using Xunit;

public class WorldTests
{
    [Fact]
    public void CrateIsPickedUpCarriedAndDropped()
    {
        Play.Level();
        // A second crate is spawned at (30, 0, -20); the clone is moved onto the original crate's
        // spot and back out before the press, and ActionButton must still be shown after that.
        Object.Instantiate(Play.Obj("D_Crate"), new Vector3(30, 0, -20), Quaternion.identity);
        Play.MoveTo("Player", "D_Crate");
        Play.MoveTo("D_Crate(Clone)", "D_Crate");
        Play.MoveTo("D_Crate(Clone)", new Vector3(30, 0, -20));
        Assert.True(Play.Shown("ActionButton"));
        // The first press parents the original crate to the player and sets walk-only dynamic
        // action; the second press unparents it, ends the action and leaves its Rigidbody
        // non-kinematic so it falls.
        Play.Press("ActionButton");
        Assert.Equal(Play.Obj("Player").transform, Play.Obj("D_Crate").transform.parent);
        Assert.True(Play.PS.inDynamicAction && Play.Player.isWalkOnly);
        Play.Press("ActionButton");
        Assert.Null(Play.Obj("D_Crate").transform.parent);
        Assert.False(Play.PS.inDynamicAction);
        Assert.False(Play.Get<Rigidbody>("D_Crate").isKinematic);
    }

    [Fact]
    public void WaterSwimsAndTurnsWeaponButtonsOffAndBlockedAreasAreNamed()
    {
        Play.Level();
        Play.MoveTo("Player", "Water");
        // The 0.3 s Run lets the swim state settle before the Animator's Swim float is read: 1 in
        // water, 0 back at the origin, with HH_Attack's interactable flipping the other way.
        Play.Run(0.3f);
        Assert.Equal(1f, Play.Get<Animator>("Player").GetFloat("Swim"));
        Assert.False(Play.Get<Button>("HH_Attack").interactable);
        Play.MoveTo("Player", Vector3.zero);
        Play.Run(0.3f);
        Assert.Equal(0f, Play.Get<Animator>("Player").GetFloat("Swim"));
        Assert.True(Play.Get<Button>("HH_Attack").interactable);

        // Inside the zone, BlockedAreaText is shown and the Text element holds the zone object's
        // name; stepping back to the origin hides it.
        Play.MoveTo("Player", "Restricted Zone");
        Assert.True(Play.Shown("BlockedAreaText"));
        Assert.Equal("Restricted Zone", Play.Text("Text"));
        Play.MoveTo("Player", Vector3.zero);
        Assert.False(Play.Shown("BlockedAreaText"));
    }

    [Fact]
    public void EnemySeesThePlayerAlertsPartnersChasesAndHits()
    {
        Play.Level();
        // Standing at (0, 0, 6) flags the brawler and both partners with no Run in between, and
        // the brawler's AICharacterControl target becomes the player.
        Play.MoveTo("Player", new Vector3(0, 0, 6));
        EnemyAI_Alternate brawler = Play.Enemy("Enemy_Brawler");
        Assert.True(brawler.playerDetected);
        Assert.True(Play.Enemy("Enemy_Swordsman").playerDetected && Play.Enemy("Enemy_Gunner").playerDetected);
        Assert.Equal(Play.Obj("Player").transform, brawler.GetComponent<AICharacterControl>().target);
        // After two seconds the brawler is in fighting stance within 1.5 units of (0, 0, 6), and
        // gunner fire has already pushed health below 100.
        Play.Run(2);
        Assert.True(brawler.inFightingStance);
        Assert.True(Vector3.Distance(brawler.transform.position, new Vector3(0, 0, 6)) < 1.5f);
        Assert.True(Play.Player.currentHealth < 100, "the gunner shoots");
        float health = Play.Player.currentHealth;
        // One SetMeleeHittingTrue message plus 0.1 s takes at least 10 health, and hitting is
        // false again afterwards.
        Play.Send("Enemy_Brawler", "SetMeleeHittingTrue");
        Play.Run(0.1f);
        Assert.True(Play.Player.currentHealth <= health - 10);
        Assert.False(brawler.hitting);

        // On the new level, with alertPartnersAfter set to Killed, CallGetHitFromAnimator alone
        // flags both partners without the player coming near.
        Play.Level();
        Play.Enemy("Enemy_Brawler").alertPartnersAfter = EnemyAI_Alternate.AlertPartnersAfter.Killed;
        Play.Send("Enemy_Brawler", "CallGetHitFromAnimator");
        Assert.True(Play.Enemy("Enemy_Swordsman").playerDetected && Play.Enemy("Enemy_Gunner").playerDetected);
    }

    [Fact]
    public void HitEnemyStaggersBleedsAndItsHealthBarShrinks()
    {
        Play.Level();
        EnemyAI_Alternate swordsman = Play.Enemy("Enemy_Swordsman");
        // Detection is set first so the later check shows a hit keeps it on; 50 damage stops the
        // agent and spawns Blood(Clone).
        swordsman.PlayerDetected();
        swordsman.GetHit(50);
        Assert.Equal(0f, swordsman.GetComponent<NavMeshAgent>().speed);
        Assert.Contains(EngineHost.SceneObjects, g => g && g.name == "Blood(Clone)");
        Assert.True(swordsman.playerDetected);
        Play.Run(0.1f);
        // After 50 damage the bar's x scale reads 0.5; one second later the agent speed is back to
        // 3.
        Assert.Equal(0.5f, Play.Obj("Enemy_Swordsman").transform.Find("HealthBar/Bar").localScale.x);
        Play.Run(1);
        Assert.Equal(3f, swordsman.GetComponent<NavMeshAgent>().speed);
    }

    [Fact]
    public void EnemyDiesOnceCountingOneKillFiringItsEventsAndDropping()
    {
        Play.Level();
        EnemyAI_Alternate brawler = Play.Enemy("Enemy_Brawler");
        brawler.GetHit(100);
        // The second hit lands on an enemy that is already dead and must not count again:
        // enemiesDefeated stays 1 and LockPicks shows "1".
        brawler.GetHit(100);
        Assert.True(brawler.isDead);
        Assert.Equal(1, Play.GM.enemiesDefeated);
        Assert.Equal("1", Play.Text("LockPicks"));
        Assert.Contains(EngineHost.SceneObjects, g => g && g.name == "AmmoDrop(Clone)");
        Assert.Equal("Untagged", brawler.tag);
        // Beyond AmmoDrop and the Untagged tag, 5.1 s lets the body be hidden.
        Play.Run(5.1f);
        Assert.False(Play.Shown("Enemy_Brawler"));
    }

    [Fact]
    public void DropsComeOnlyOnTheirKillCount()
    {
        Play.Level();
        // Killing the gunner first and the brawler second spawns no AmmoDrop, unlike the single
        // brawler kill above, so the drop hinges on the running kill count and not on which enemy
        // falls.
        Play.Enemy("Enemy_Gunner").GetHit(100);
        Play.Enemy("Enemy_Brawler").GetHit(100);
        Assert.DoesNotContain(EngineHost.SceneObjects, g => g && g.name == "AmmoDrop(Clone)");
    }

    [Fact]
    public void ACrateDroppedOnAnEnemyKillsIt()
    {
        Play.Level();
        // Moving the crate onto the gunner is enough to kill it, with no Run step.
        Play.MoveTo("D_Crate", "Enemy_Gunner");
        Assert.True(Play.Enemy("Enemy_Gunner").isDead);
    }

    [Fact]
    public void DetectionResetsAndNpcModesSwitch()
    {
        Play.Level();
        Play.MoveTo("Player", new Vector3(-4, 0, 7));
        EnemyAI_Alternate gunner = Play.Enemy("Enemy_Gunner");
        Assert.True(gunner.playerDetected);
        // Starting ResetDetection clears detection and hides EnemyVision at once; 7.1 s later the
        // vision is active again.
        gunner.StartCoroutine("ResetDetection");
        Assert.False(gunner.playerDetected || Play.Shown("Enemy_Gunner/EnemyVision") || gunner.EnemyVision.activeSelf);
        Play.Run(7.1f);
        Assert.True(gunner.EnemyVision.activeSelf);

        EnemyAI_Alternate civilian = Play.Enemy("Civilian");
        // RunCirclesNavMesh is disabled first so that IdleWatch turning it back on can be seen.
        civilian.GetComponent<RunCirclesNavMesh>().enabled = false;
        civilian.IdleWatch();
        Assert.True(civilian.GetComponent<RunCirclesNavMesh>().enabled);
        civilian.RunToPoint(Play.Obj("Node1").transform);
        Assert.Equal(Play.Obj("Node1").transform, civilian.GetComponent<AICharacterControl>().target);
        // ActivateEnemyMode shows or hides EnemyVision and HealthBarRoot together.
        civilian.ActivateEnemyMode(true);
        Assert.True(civilian.EnemyVision.activeSelf && civilian.HealthBarRoot.activeSelf);
        civilian.ActivateEnemyMode(false);
        Assert.False(civilian.EnemyVision.activeSelf || civilian.HealthBarRoot.activeSelf);
    }

    [Fact]
    public void ViewWakesEnemiesAndPlacesPedestriansAndLeavingPutsThemToSleep()
    {
        Play.Level();
        // On load, three enemies are in sight and the pedestrian is shown heading to Node2; after
        // 3 s it is hidden with its target cleared.
        Assert.Equal(3, Play.PS.enemiesInSight.Count);
        Assert.True(Play.Shown("Pedestrian"));
        Assert.Equal(Play.Obj("Node2"), Play.Get<PedestrianBehaviour>("Pedestrian").currentTargetNode);
        Play.Run(3);
        Assert.False(Play.Shown("Pedestrian"));
        Assert.Null(Play.Get<PedestrianBehaviour>("Pedestrian").currentTargetNode);

        // At (0, 0, -100) the sight list empties and both the brawler script and its NavMeshAgent
        // are disabled; the origin restores them and the count of 3.
        Play.MoveTo("Player", new Vector3(0, 0, -100));
        Assert.Empty(Play.PS.enemiesInSight);
        Assert.False(Play.Enemy("Enemy_Brawler").enabled);
        Assert.False(Play.Get<NavMeshAgent>("Enemy_Brawler").enabled);
        Play.MoveTo("Player", Vector3.zero);
        Assert.True(Play.Enemy("Enemy_Brawler").enabled);
        Assert.Equal(3, Play.PS.enemiesInSight.Count);
    }

    [Fact]
    public void CarLockIsPickedThenTheCarIsDrivenAndLeft()
    {
        Play.Level();
        Play.MoveTo("Player", "CarDoor");
        Assert.True(Play.Shown("LockPick") && Play.Shown("EnterCar"));
        Assert.False(Play.Get<Button>("EnterCar").interactable);
        // With no picks, the press leaves LockPick shown; after AddLockPick(1) the press spends it
        // down to 0 and hides the button.
        Play.Press("LockPick");
        Assert.True(Play.Shown("LockPick"));
        Play.GM.AddLockPick(1);
        Play.Press("LockPick");
        Assert.Equal(0, Play.GM.lockpickCount);
        Assert.False(Play.Shown("LockPick"));
        Play.Press("EnterCar");
        // The 0.8 s Run covers the enter transition before the checks on camera, controls,
        // VehicleController and the minimap target.
        Play.Run(0.8f);
        Assert.False(Play.Shown("Player") || Play.Shown("EnterCar"));
        Assert.True(Play.Shown("CarCamera") && Play.Shown("VehicleControls"));
        Assert.True(Play.Get<EVP.VehicleController>("Car").enabled);
        Assert.Equal(Play.Obj("Car").transform, Play.Get<miniCameraScript>("MinimapCamera").MiniMapTarget);
        // ChangeDrive swaps SteerUI for ButtonUI.
        Play.Press("ChangeDrive");
        Assert.True(Play.Shown("ButtonUI") && !Play.Shown("SteerUI"));

        // An enemy put to sleep out of view is still run over.
        Assert.False(Play.Enemy("Enemy_Brawler").enabled);
        Play.MoveTo("Car", "Enemy_Brawler");
        Assert.True(Play.Enemy("Enemy_Brawler").isDead);
        // The car is parked at CarStop before ExitCar; after 0.8 s control returns to the player
        // and the car is put back under PlayerVehicles.
        Play.MoveTo("Car", "CarStop");
        Play.Press("ExitCar");
        Play.Run(0.8f);
        Assert.True(Play.Shown("Player") && Play.Shown("InGameUI"));
        Assert.False(Play.Shown("CarCamera") || Play.Shown("ExitCar"));
        Assert.False(Play.Get<EVP.VehicleController>("Car").enabled);
        Assert.Equal(Play.Obj("PlayerVehicles").transform, Play.Obj("Car").transform.parent);
    }

    [Fact]
    public void RaftIsBoardedAndLeftWithTheDoorButtons()
    {
        Play.Level();
        // Moving the car to RaftDock shows EnterCar and moving it back to PlayerVehicles hides it.
        Play.MoveTo("Car", "RaftDock");
        Assert.True(Play.Shown("EnterCar"));
        Play.MoveTo("Car", "PlayerVehicles");
        Assert.False(Play.Shown("EnterCar"));
        Play.MoveTo("Player", "RaftDock");
        // Boarding hides the player, parents him under RaftDock, shows RaftPaddles and ExitCar,
        // and enables SmoothFollow on CarCamera; leaving clears the parent and hides both buttons.
        Play.Press("EnterCar");
        Play.Run(0.8f);
        Assert.False(Play.Shown("Player"));
        Assert.Equal(Play.Obj("RaftDock").transform, Play.Obj("Player").transform.parent);
        Assert.True(Play.Shown("RaftPaddles") && Play.Shown("ExitCar"));
        Assert.True(Play.Get<UnityStandardAssets.Utility.SmoothFollow>("CarCamera").enabled);
        Play.Press("ExitCar");
        Play.Run(0.8f);
        Assert.True(Play.Shown("Player"));
        Assert.Null(Play.Obj("Player").transform.parent);
        Assert.False(Play.Shown("RaftPaddles") || Play.Shown("ExitCar"));
    }
}
