/*
 * Checks single pieces of a running level 0: coin rows, the mace, blood drops, moving platforms,
 * the multi item, the object pool and the two sound objects. Collisions and triggers are faked
 * with SendMessage, passing a Collision2D or a Collider2D added to a named scene object, and time
 * passes through Engine.RunFrame and Engine.Wait.
 */
using UnityEngine;
using Xunit;

public class LevelObjectTests : GameTest
{
	/// <summary>
	/// Gives the world x of every object named Coin(Clone) whose parent is the row, inactive ones
	/// included, in Engine.objects order.
	/// </summary>
	static float[] CoinsOf(HorizontalCoinGenerator row)
	{
		return Engine.objects.FindAll(o => o.name == "Coin(Clone)" && o.transform.parent == row.transform).ConvertAll(o => o.transform.position.x).ToArray();
	}

	[Fact]
	public void CoinRowPlacesItsCoinsRightOrLeftAndRaisesTheTarget()
	{
		SceneManger scene = Playing();
		HorizontalCoinGenerator row = Find<HorizontalCoinGenerator>();
		// Level 0's row puts five coins 1.5 apart, starting at x 2.
		Assert.Equal(new[] { 2f, 3.5f, 5f, 6.5f, 8f }, CoinsOf(row));
		HorizontalCoinGenerator leftRow = new GameObject("LeftRow").AddComponent<HorizontalCoinGenerator>();
		leftRow.coinObject = row.coinObject;
		leftRow.coinNumber = 3;
		leftRow.distance = 2;
		leftRow.isLeft = true;
		// A row at the origin with isLeft lays its coins leftward from its own x, each one
		// distance further: 0, -2, -4.
		Engine.RunFrame();
		Assert.Equal(new[] { 0f, -2f, -4f }, CoinsOf(leftRow));
		// 18 is level 0's target of 15 plus the new row's 3 coins.
		Assert.Equal(18, scene.CurrentLevelCoinNumber);
	}

	[Fact]
	public void MaceHitCostsHealthAndThrowsBlood()
	{
		SceneManger scene = Playing();
		// One mace hit takes health from 1 to 0.7, and the slider follows it.
		Find<MaceOnChainController>().gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(scene.player, new Vector2(11, 1)));
		Assert.Equal(0.7f, scene.player.GetComponent<PlayerHealthController>().health, 3);
		Assert.Equal(0.7f, scene.playerHealthSlider.value, 3);
		Assert.InRange(Count("HurtBlood(Clone)"), 1, 3);
		Assert.Equal(Player.PlayerStates.hit, scene.player.GetComponent<Player>().currentState);
	}

	[Fact]
	public void BloodFliesUpFacingItsFlightAndLeavesFadingGroundBlood()
	{
		Playing();
		GameObject drop = Object.Instantiate(Find<MaceOnChainController>().hurtBlood, new Vector3(1, 1, 0), Quaternion.identity);
		Engine.RunFrame();
		Vector2 velocity = drop.GetComponent<Rigidbody2D>().velocity;
		Assert.InRange(velocity.y, 10, 15);
		Assert.InRange(velocity.x, -4, 3);
		// Exact equality holds because the stub's Quaternion gives back the z angle just as it was
		// set.
		Assert.Equal(Mathf.Atan2(velocity.y, velocity.x) * Mathf.Rad2Deg, drop.transform.eulerAngles.z);
		// Touching the Ground collider switches the drop off and spawns ground blood.
		drop.SendMessage("OnTriggerEnter2D", Obj("Ground").AddComponent<Collider2D>());
		Assert.False(drop.activeSelf);
		GameObject blood = Engine.objects.Find(o => o.name == "GroundBlood(Clone)");
		Engine.RunFrame();
		Assert.Equal(0.75f, blood.GetComponent<SpriteRenderer>().color.a);
		Engine.Wait(0.6f);
		Assert.Equal(0f, blood.GetComponent<SpriteRenderer>().color.a);
		Engine.Wait(0.3f);
		// The stub's Object == reports destroyed objects as null, so this proves both were
		// destroyed.
		Assert.True(blood == null && drop == null);
	}

	[Fact]
	public void MovingPlatformGoesBackAndForthCarryingThePlayer()
	{
		SceneManger scene = Playing();
		RightAndLeftMovementController platform = Find<RightAndLeftMovementController>();
		platform.transform.position = new Vector3(20, 0, 0);
		platform.isRight = true;
		// The player's offset from the platform is (0, 1, -1), so their x values match while it is
		// parented.
		scene.player.transform.position = new Vector3(20, 1, -1);
		platform.gameObject.SendMessage("OnCollisionStay2D", new Collision2D(scene.player, Vector2.zero));
		Assert.Same(platform.transform, scene.player.transform.parent);
		Engine.RunFrame();
		Assert.Equal(20.3f, platform.transform.position.x, 3);
		// One frame moves the platform 0.3, and the carried player follows because the stub
		// computes a child's position as parent position plus local offset.
		Assert.Equal(20.3f, scene.player.transform.position.x, 3);
		Engine.Wait(0.25f);
		Assert.False(platform.isRight);
		float x = scene.player.transform.position.x;
		Assert.Equal(platform.transform.position.x, x);
		Assert.InRange(x, 20, 22.9f);
		// The stub's parent setter keeps the world position, so the player stays at x while the
		// platform moves 0.3 left on the next frame.
		platform.gameObject.SendMessage("OnCollisionExit2D", new Collision2D(scene.player, Vector2.zero));
		Assert.Null(scene.player.transform.parent);
		Engine.RunFrame();
		Assert.Equal(x, scene.player.transform.position.x);
		Assert.Equal(x - 0.3f, platform.transform.position.x, 3);
		// While paused, the platform holds still.
		scene.ClickOnPauseBtn();
		Engine.Wait(0.1f);
		Assert.Equal(x - 0.3f, platform.transform.position.x, 3);
	}

	[Fact]
	public void MultiItemShowsAtTheRightColliderAndHidesAtTheLeft()
	{
		Playing();
		GameObject item = Find<MultiItemController>().gameObject;
		Assert.False(Shown("MultiItemChild"));
		item.SendMessage("OnTriggerEnter2D", Obj("RightCollider").AddComponent<Collider2D>());
		Assert.True(Shown("MultiItemChild"));
		item.SendMessage("OnTriggerEnter2D", Obj("LeftCollider").AddComponent<Collider2D>());
		Assert.False(Shown("MultiItemChild"));
	}

	[Fact]
	public void PoolReusesItsObjectsInTurnAndGivesNothingForAnUnknownTag()
	{
		Playing();
		ObjectPooler pooler = ObjectPooler.singletonObjectPooler;
		GameObject first = pooler.SpawnObject("GunSound", new Vector3(1, 2, 0), Quaternion.identity);
		Assert.True(first.activeSelf);
		Assert.Equal(new Vector3(1, 2, 0), first.transform.position);
		// With the second spawn different and the fourth equal to the first, the pool hands out
		// three objects in turn.
		Assert.NotSame(first, pooler.SpawnObject("GunSound", Vector3.zero, Quaternion.identity));
		pooler.SpawnObject("GunSound", Vector3.zero, Quaternion.identity);
		Assert.Same(first, pooler.SpawnObject("GunSound", Vector3.zero, Quaternion.identity));
		Assert.Null(pooler.SpawnObject("Bullet", Vector3.zero, Quaternion.identity));
	}

	[Fact]
	public void GunSoundPlaysTheSelectedWeaponAndSwitchesOffAfterItsClip()
	{
		PlayerPrefs.SetString("weapenSelected", "3");
		PlayerPrefs.SetFloat("soundFxVolume", 0.4f);
		Playing();
		GameObject sound = ObjectPooler.singletonObjectPooler.SpawnObject("GunSound", Vector3.zero, Quaternion.identity);
		AudioSource source = sound.GetComponent<AudioSource>();
		Assert.Equal("BigGunFire", source.clip.name);
		Assert.Equal(0.4f, source.volume);
		Assert.True(source.isPlaying);
		Engine.Wait(0.7f);
		// The pooled sound is switched off, not destroyed, once its clip ends.
		Assert.False(sound.activeSelf);
	}

	[Fact]
	public void GeneralSoundMutesWhenSoundIsOffAndGoesAfterItsClip()
	{
		// Sound off mutes the star sound, yet it is still destroyed after its clip: alive at 0.4
		// seconds, gone by 0.6.
		PlayerPrefs.SetInt("soundPref", 0);
		Playing();
		GameObject sound = Object.Instantiate(Find<GameWinController>().starSoundObject);
		Assert.False(sound.GetComponent<AudioSource>().isPlaying);
		Engine.Wait(0.4f);
		Assert.True(sound != null);
		Engine.Wait(0.2f);
		Assert.True(sound == null);
	}
}
