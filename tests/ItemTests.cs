using UnityEngine;
using Xunit;

/// <summary>Items on the road, pickups, weapons, bought uses and invincibility.</summary>
public class ItemTests : GameTest
{
	static GameObject Item(string name) { return ItemManager.self.Items[int.Parse(name.Substring(5)) - 1]; }

	static Transform Moto { get { return Player.player_car.transform.FindChild("Moto_1"); } }

	[Fact]
	public void ItemsAndCoinsArePlacedAheadOnTheRoadAndPassedOnesGo()
	{
		Race();
		GameObject item = Item("Item_01");
		Assert.True(item.active);
		Assert.InRange(item.transform.position.z - Bike.z, 390, 400);
		Assert.Equal(61.3f, item.transform.position.y, 2);
		Assert.True(ItemManager.self.citie.active);
		Assert.False(ItemManager.self.X2.active);
		Transform coin = ItemManager.self.coins2.transform.FindChild("Coin_3");
		Assert.Equal(61.3f, coin.position.y, 2);

		Frames(460);
		Assert.True(ItemManager.self.X2.active);
		Assert.True(ItemManager.self.X2.transform.position.z > Bike.z + 400);

		Player.player_car.transform.position = Bike + new Vector3(0, 0, 500);
		Frames(1);
		Assert.False(item.active);
		float z1 = ItemManager.self.coins1.transform.position.z, z2 = ItemManager.self.coins2.transform.position.z;
		Assert.Equal(200f, System.Math.Abs(z1 - z2), 1);
		Assert.True(ItemManager.self.coins1.transform.FindChild("Coin_0").gameObject.active);
	}

	[Fact]
	public void OnlyUnlockedWeaponsArePlaced()
	{
		Race();
		var placed = new System.Collections.Generic.HashSet<string>();
		for (int unlocked = 0; unlocked < 3; unlocked++)
		{
			A_GameMessage.Item_1_IsUnLocked = unlocked > 0;
			A_GameMessage.Item_2_IsUnLocked = unlocked > 1;
			placed.Clear();
			for (int i = 0; i < 40; i++)
			{
				foreach (GameObject g in ItemManager.self.Items) g.SetActive(false);
				ItemManager.self.UpdateItem();
				foreach (GameObject g in ItemManager.self.Items) if (g.active) placed.Add(g.name);
			}
			Assert.Equal(new[] { new[] { "Item_01" }, new[] { "Item_01", "Item_04" }, new[] { "Item_01", "Item_03", "Item_04" } }[unlocked],
				new System.Collections.Generic.SortedSet<string>(placed));
		}
	}

	[Fact]
	public void PickupsArmWeaponsAndCoinsCountTwiceWithX2()
	{
		Race();
		for (int k = 1; k <= 5; k++)
		{
			Touch(Item("Item_0" + k));
			Frames(1);
			Assert.Equal(k, Player.armKind);
			Assert.Equal(Player.self.Attack_Times[k - 1], Player.self.surplusTimes);
			Assert.False(Item("Item_0" + k).active);
		}
		Assert.True(Moto.FindChild("DJ").gameObject.active);
		Assert.False(Moto.FindChild("GZ").gameObject.active);
		Assert.NotNull(GameObject.Find("xingxing(Clone)"));

		Transform coins = ItemManager.self.coins1.transform;
		Touch(coins.FindChild("Coin_0").gameObject);
		Frames(1);
		Assert.Equal(2, Player.coin);
		Assert.True(SoundsManager.self.coin.isPlaying);

		Touch(ItemManager.self.X2);
		Frames(1);
		Touch(coins.FindChild("Coin_1").gameObject);
		Frames(1);
		Assert.Equal(6, Player.coin);
		Touch(coins.FindChild("Coin_5").gameObject);
		Frames(1);
		Assert.Equal(10, Player.coin);
		Assert.True(coins.FindChild("Coin_0").gameObject.active);
		Assert.True(coins.position.z > Bike.z + 100);
	}

	[Fact]
	public void MagnetAndX2LastTheirTimePlusTheirUpgrade()
	{
		Saved("Msg_10=2 Msg_12=2");
		Race();
		Touch(ItemManager.self.citie);
		Touch(ItemManager.self.X2);
		Frames(1);
		Assert.True(Player_PP.Item_citie);
		Assert.True(Player.self.X2_bool);

		Transform coin = ItemManager.self.coins1.transform.FindChild("Coin_0");
		coin.position = Bike + new Vector3(5, 0, 40);
		Frames(2);
		Assert.Equal(4, Player.coin);

		Frames(9 * 30);
		Assert.True(Player_PP.Item_citie);
		Assert.True(Player.self.X2_bool);
		Frames(2 * 30);
		Assert.False(Player_PP.Item_citie);
		Assert.True(Player.self.X2_bool);
		Frames(30);
		Assert.False(Player.self.X2_bool);
	}

	[Fact]
	public void AWeaponLocksOnARiderAheadAndKillsItInRange()
	{
		Race();
		Touch(Item("Item_01"));
		Frames(1);
		Assert.Equal(3, Player.self.surplusTimes);
		Assert.True(Moto.FindChild("GZ").gameObject.active);

		GameObject rider = Vehicle("AI_1", 2, 90);
		Frames(1);
		Assert.True(PlayerAniManager.self.Aim);
		Assert.True(PlayerAniManager.self.aim_Img.renderer.enabled);
		Assert.Equal(rider.transform, PlayerAniManager.self.aim_Img.transform.parent);
		Assert.True(rider.GetComponent<AiController>().isLife);

		Frames(110);
		Assert.False(rider.GetComponent<AiController>().isLife);
		Assert.Equal(5, Player.des);
		Assert.Equal(7, Player.wudi_energy);
		Assert.Equal(2, Player.self.surplusTimes);
		Assert.True(SoundsManager.self.daji.isPlaying);
		Assert.Equal(90f, rider.transform.localEulerAngles.x, 1);
		Assert.True(Moto.animation.IsPlaying("GZ"));
		Assert.True(rider.transform.position.z > Bike.z);
		Assert.False(PlayerAniManager.self.Aim);

		rider.transform.position = Bike - new Vector3(0, 0, 60);
		Frames(1);
		Assert.False(PlayerAniManager.self.Aim);
		Player.self.surplusTimes = 1;
		Player.wudi_energy = 7 * A_GameMessage.self.Energy_wudi;
		Vehicle("AI_2", -2, 30);
		Frames(1);
		Assert.True(Moto.animation.IsPlaying("GZA"));
		GameObject second = Vehicle("AI_1", 2, 30);
		Frames(5);
		Assert.True(second.GetComponent<AiController>().isLife);
		Frames(15);
		Assert.Equal(0, Player.self.surplusTimes);
		Assert.False(Player.hasArms);
		Assert.False(Moto.FindChild("GZ").gameObject.active);
		Assert.True(Moto.animation.IsPlaying("normal"));
		Assert.Equal(21, Player.wudi_energy);

		Vehicle("AI_3", 0, 30);
		Frames(5);
		Assert.Equal(10, Player.des);
	}

	[Fact]
	public void BoughtUsesArmDuringTheRaceAndFullEnergyMakesTheBikeInvincible()
	{
		Saved("Items_Times_1=1 Items_Times_2=1 Msg_11=1");
		Race();
		Click("GameMainUI", "OnDJClick");
		Assert.Equal(5, Player.armKind);
		Assert.Equal(2, Player.self.surplusTimes);
		Assert.True(Moto.FindChild("DJ").gameObject.active);
		Assert.Contains("Items_Times_1=0", SavedFile());
		Click("GameMainUI", "OnDJClick");
		Assert.Equal(0, A_GameMessage.Items_Times[0]);
		Click("GameMainUI", "OnHJPClick");
		Assert.Equal(2, Player.armKind);
		Assert.Contains("Items_Times_2=0", SavedFile());

		Player.wudi_energy = 14;
		Click("GameMainUI", "OnWDClick");
		Assert.False(Player.self.Invincible);
		Player.wudi_energy = 21;
		Click("GameMainUI", "OnWDClick");
		Assert.True(Player.self.Invincible);
		Assert.True(Player.self.Invincible_obj.active);
		Assert.Equal(0, Player.wudi_energy);

		GameObject car = Vehicle("AI_11", Bike.x, 3);
		Frames(1);
		Assert.True(car.GetComponent<Ai_CarController>().fly);
		Assert.Equal(3, Player.Life);
		Assert.Equal(5, Player.des);

		Frames(5 * 30 + 15);
		Assert.True(Player.self.Invincible);
		Frames(20);
		Assert.False(Player.self.Invincible);
		Assert.False(Player.self.Invincible_obj.active);
	}
}
