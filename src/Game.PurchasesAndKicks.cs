/*
 * Runs the game's economy and its kick loop, with its state kept in civData and in values read and
 * written through Saver. Purchases of players, stats, stadium upgrades and balls take cash through
 * AddCash or diamonds through AddCurrency, store flags and counters, then refresh the panes and
 * flash particles on the row that was bought. A kick launches a ball with random physics, credits
 * points to the player, the opponent or training progress, and starts coroutines that track that
 * ball and spawn the next one. Tutorial popups show once each, and the flashing coroutines run
 * until they are stopped by name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class Game : MonoBehaviour
{
	public virtual int payFor(Req[] costObj, int qty)
	{
		// Caps qty at what canAfford reports, then subtracts Amount × qty from each required
		// resource. For example, with a cost of 10 wood and 3 affordable, asking for 5 takes 30
		// wood and returns 3.
		qty = Math.Min(qty, canAfford(costObj));
		if (costObj != null)
		{
			for (int i = 0; i < costObj.Length; i++)
			{
				civData[costObj[i].id].owned = civData[costObj[i].id].owned - costObj[i].Amount * qty;
			}
		}
		return qty;
	}

	public virtual int payFor(Req[] costObj)
	{
		return payFor(costObj, 1);
	}

	public virtual int payFor(Req[] costObj, bool qty)
	{
		return payFor(costObj, -1);
	}

	public virtual int canPurchase(CivObj purchaseObj, int qty)
	{
		// The result is the room left under the object's limit. For example, with a limit of 10
		// and 7 owned, any request above 3 becomes 3.
		qty = Math.Min(qty, purchaseObj.limit() - purchaseObj.owned);
		return qty;
	}

	public virtual int canPurchase(CivObj purchaseObj)
	{
		return canPurchase(purchaseObj, 999999999);
	}

	public virtual int canPurchase(CivObj purchaseObj, bool qty)
	{
		return canPurchase(purchaseObj, -1);
	}

	public virtual void doPurchase(CivObj Obj)
	{
		doPurchase(Obj, 1);
	}

	public virtual void doPurchase(CivObj purchaseObj, int Quantity)
	{
		doPurchase(purchaseObj, Quantity, false);
	}

	public virtual void doPurchase(CivObj purchaseObj, int Quantity, bool ConfirmedSkip)
	{
		// Quantity is capped here, but the signed branch below always adds exactly one to owned
		// and charges cost() once, whatever Quantity is.
		Quantity = canPurchase(purchaseObj, Quantity);
		// Objects not yet signed are not bought here. They open the player view through ShowPlayer
		// instead.
		if (civData[purchaseObj.id].signed)
		{
			UpgradeSound.pitch = UnityEngine.Random.Range(0.9f, 1.2f);
			UpgradeSound.Play();
			AddCash(-purchaseObj.cost());
			civData[purchaseObj.id].owned = civData[purchaseObj.id].owned + 1;
			FinishPurchase(purchaseObj, Quantity);
			UpdatePanes();
			FlashParticles((RectTransform)Rows[purchaseObj.id].Image.GetComponent(typeof(RectTransform)), UpgradeParticles);
			// Checked after the increment, so the tutorial step fires on the purchase that brings
			// the kicker to 2 owned.
			if (purchaseObj.id == "kicker" && purchaseObj.owned == 2)
			{
				Tutorial(3);
			}
		}
		else
		{
			ShowPlayer(purchaseObj);
		}
	}

	public virtual void FlashParticles(RectTransform TheRect, ParticleSystem WhichOnes)
	{
		// The particle system goes through a field because StartCoroutine called by name passes
		// only one argument. Stopping by the same name first leaves only one flash running.
		FlashingParticles = WhichOnes;
		StopCoroutine("FlashParticlesExecute");
		StartCoroutine("FlashParticlesExecute", TheRect);
	}

	public virtual IEnumerator FlashParticlesExecute(RectTransform TheRect)
	{
		ParticleSystem PartToUse = FlashingParticles;
		PartToUse.Stop();
		PartToUse.gameObject.SetActive(true);
		Vector3[] TempArray = new Vector3[4];
		TheRect.GetWorldCorners(TempArray);
		// The mean of the four world corners is the rect's centre. For example, corners (0,0),
		// (0,2), (4,2) and (4,0) place the particles at (2,1).
		PartToUse.transform.position = (TempArray[0] + TempArray[1] + TempArray[2] + TempArray[3]) / 4f;
		PartToUse.Play();
		// Keeps the particles playing until the row is hidden or the popup or versus menu opens.
		while (TheRect.gameObject.activeInHierarchy && !Menus.PopupMenu.activeSelf && !VersusMenu.activeSelf)
		{
			yield return null;
		}
		PartToUse.Stop();
		PartToUse.gameObject.SetActive(false);
	}

	public virtual int FinishPurchase(CivObj purchaseObj, int Quantity)
	{
		return Quantity;
	}

	public virtual void PurchaseStat(int Quantity, string RowID)
	{
		UpgradeSound.Play();
		// The cost uses the upgrade count and the stat value from before this purchase, so it is
		// read before both are increased. RowID is the stat's index in VisiblePlayer.stats.
		AddCash(-StatUpgradeCost(Saver.GetInt("TotalStatUpgrades"), VisiblePlayer.stats[int.Parse(RowID)].Value));
		Saver.SetInt("TotalStatUpgrades", Saver.GetInt("TotalStatUpgrades") + 1);
		VisiblePlayer.stats[int.Parse(RowID)].Value = VisiblePlayer.stats[int.Parse(RowID)].Value + 1;
		FlashParticles((RectTransform)Rows["PlayerRow" + RowID].Image.GetComponent(typeof(RectTransform)), UpgradeParticles);
		ShowPlayer(VisiblePlayer);
	}

	public virtual void PurchaseStadium(string RowID)
	{
		UpgradeSound.Play();
		// RowID has the form "StadiumRow3", which gives index 3. Indexes below
		// NumberOfStadiumUpgrades are stadium upgrades and the rest are balls.
		int index = int.Parse(RowID.Replace("StadiumRow", string.Empty));
		if (index < NumberOfStadiumUpgrades)
		{
			// The stored key is "Stadium" followed by the full RowID, for example
			// "StadiumStadiumRow3". This is why the loop below checks keys with the doubled
			// prefix.
			Saver.Set("Stadium" + RowID, true);
			AddCash(-StadiumCost(index));
			bool allOwned = true;
			for (int i = 0; i < NumberOfStadiumUpgrades; i++)
			{
				if (!Saver.GetBoolean("StadiumStadiumRow" + i.ToString()))
				{
					allOwned = false;
					break;
				}
			}
			if (allOwned)
			{
				Menu.Achievement("maxStadium", 100f);
			}
		}
		else
		{
			// The ball's index, e.g. with 5 stadium upgrades, row 7 is ball 2.
			int ball = index - NumberOfStadiumUpgrades;
			// Ball 0 and balls already owned cost nothing. Any ball row still equips its ball.
			if (!Saver.GetBoolean("BallOwned" + ball.ToString()) && ball != 0)
			{
				Saver.Set("BallOwned" + ball.ToString(), true);
				AddCurrency(-BallCost(ball));
			}
			EquipBall(ball);
		}
		UpdatePanes();
	}

	public virtual void EquipBall(int Index)
	{
		// Index must be valid for BallTextures, or the texture lookup throws.
		Saver.SetInt("BallEquipped", Index);
		print(Index);
		BallMat.mainTexture = BallTextures[Index];
	}

	public virtual void PurchaseAchievement(int Quantity, string RowID)
	{
		UpgradeSound.Play();
		// The reward grows with each claim of the same achievement: the first claim gives 1
		// diamond and the second gives 2. The counter is increased afterwards and saved at once.
		AddCurrency(Saver.GetInt("Achievement" + RowID) + 1);
		Saver.SetInt("Achievement" + RowID, Saver.GetInt("Achievement" + RowID) + 1);
		Saver.Save();
		TickAchievements();
	}

	public virtual void PopupGetMoreGold(bool Which)
	{
	}

	public virtual void AddCurrency(int Amount)
	{
		// The total is held at zero or above before it is stored. For example, 30 held plus −50
		// stores 0, not −20.
		int currency = (int)Mathf.Clamp(Saver.GetInt("Currency") + Amount, 0f, float.PositiveInfinity);
		Saver.Set("Currency", currency);
		// Only positive amounts under 100 are added to the "totalDiamonds" score.
		if (Amount > 0 && Amount < 100)
		{
			Menus.Score("totalDiamonds", Amount);
		}
		// A grant equal to the rounded-up TuneIAPAmount4 value also equips the last ball texture.
		if (Amount == Mathf.Ceil(Menus.Tune("TuneIAPAmount4")))
		{
			EquipBall(BallTextures.Length - 1);
		}
		ScoreDiamonds.text = ToUnit(currency);
		Saver.Save();
	}

	public virtual void AddCash(Super AmountToAdd)
	{
		// Cash is held at zero or above in the same way. Unlike AddCurrency, this method does not
		// call Saver.Save.
		Super cash = Super.Clamp(Saver.GetSuper("Cash") + AmountToAdd, 0f, float.PositiveInfinity);
		Saver.Set("Cash", cash);
		ScoreCash.text = Saver.GetSuper("Cash").ToString();
	}

	public virtual void AddWeekly(int Amount)
	{
		// Medals use the same clamp-at-zero pattern and update their own label.
		int weekly = (int)Mathf.Clamp(Saver.GetInt("WeeklyRewards") + Amount, 0f, float.PositiveInfinity);
		Saver.Set("WeeklyRewards", weekly);
		ScoreMedals.text = ToUnit(weekly);
	}

	public virtual void AddCareer(int Amount)
	{
		int career = (int)Mathf.Clamp(Saver.GetInt("CareerRewards") + Amount, 0f, float.PositiveInfinity);
		Saver.Set("CareerRewards", career);
		ScoreTrophies.text = ToUnit(career);
	}

	public virtual void CompletePurchase(string ProductId)
	{
		int amount = default(int);
		// Each product id maps to a tuned diamond amount, rounded up. Any other id leaves amount
		// at 0, though the sale bonus and AddCurrency still run.
		if (ProductId == "diamonds0")
		{
			amount = (int)Mathf.Ceil(Menus.Tune("TuneIAPAmount0"));
		}
		else if (ProductId == "diamonds1")
		{
			amount = (int)Mathf.Ceil(Menus.Tune("TuneIAPAmount1"));
		}
		else if (ProductId == "diamonds2")
		{
			amount = (int)Mathf.Ceil(Menus.Tune("TuneIAPAmount2"));
		}
		else if (ProductId == "diamonds3")
		{
			amount = (int)Mathf.Ceil(Menus.Tune("TuneIAPAmount3"));
		}
		else if (ProductId == "diamonds4")
		{
			amount = (int)Mathf.Ceil(Menus.Tune("TuneIAPAmount4"));
			// The fifth pack also sets the ProPack flag.
			Saver.Set("ProPack", true);
			if (GoldBallOnStadiumMenu)
			{
				ReturnStadiumProPack();
			}
		}
		// An active sale is used up by this purchase and adds 5%, rounded. For example, 200
		// diamonds becomes 210.
		if (SaleTimeRemaining > 0)
		{
			SaleTimeRemaining = 0;
			amount += (int)Mathf.Round(amount * 0.05f);
		}
		AddCurrency(amount);
	}

	public virtual void RatedApp()
	{
		AddCurrency((int)Mathf.Round(Menus.Tune("TuneStoreActionPayout")));
	}

	public virtual void GeneratePlayer(CivObj purchaseObj)
	{
		purchaseObj.nameFirst = GenerateNameFirst(purchaseObj);
		purchaseObj.nameLast = GenerateNameLast(purchaseObj);
		purchaseObj.age = GenerateAge(purchaseObj);
		purchaseObj.weight = GenerateWeight(purchaseObj);
		purchaseObj.height = GenerateHeight(purchaseObj);
		for (int i = 0; i < purchaseObj.stats.Length; i++)
		{
			// Random.Range with ints leaves out the maximum, so stats fall in 50–69 and
			// GenerateAge returns 20–24.
			purchaseObj.stats[i].Value = UnityEngine.Random.Range(50, 70);
		}
	}

	public virtual string GenerateNameFirst(CivObj purchaseObj)
	{
		return Names.FirstNamesMale[UnityEngine.Random.Range(0, Names.FirstNamesMale.Length)];
	}

	public virtual string GenerateNameLast(CivObj purchaseObj)
	{
		return Names.LastNames[UnityEngine.Random.Range(0, Names.LastNames.Length)];
	}

	public virtual int GenerateAge(CivObj purchaseObj)
	{
		return UnityEngine.Random.Range(20, 25);
	}

	public virtual int GenerateWeight(CivObj purchaseObj)
	{
		// weightRange and heightRange are read as [min, max). The maximum itself is never
		// produced.
		return UnityEngine.Random.Range(purchaseObj.weightRange[0], purchaseObj.weightRange[1]);
	}

	public virtual int GenerateHeight(CivObj purchaseObj)
	{
		return UnityEngine.Random.Range(purchaseObj.heightRange[0], purchaseObj.heightRange[1]);
	}

	public virtual void LoginSubmitted()
	{
		if (!ProfileNameEntry)
		{
			Menu.FirstAd();
		}
		// Splits on single spaces. One word becomes the last name. With more words, the first is
		// the first name and the rest are joined with single spaces, so "Ann Lee Smith" gives
		// first name "Ann" and last name "Lee Smith".
		string[] words = System.Text.RegularExpressions.Regex.Split(Menus.PlayerName, " ");
		civData["kicker"].nameFirst = string.Empty;
		civData["kicker"].nameLast = string.Empty;
		if (words.Length == 1)
		{
			civData["kicker"].nameLast = words[0];
		}
		else if (words.Length > 1)
		{
			civData["kicker"].nameFirst = words[0];
			for (int i = 1; i < words.Length; i++)
			{
				// A space is added only when nameLast already has text, so empty pieces from
				// doubled spaces add no extra spaces.
				if (civData["kicker"].nameLast != string.Empty)
				{
					civData["kicker"].nameLast = civData["kicker"].nameLast + " ";
				}
				civData["kicker"].nameLast = civData["kicker"].nameLast + words[i];
			}
		}
		Tutorial(0);
	}

	public virtual void Tutorial(int Index)
	{
		// Each step shows once, and only when the language is English. An index already seen, or a
		// non-English language, returns before the seen flag is written.
		if (Saver.GetBoolean("SeenTutorial" + Index.ToString()) || Settings.Language != "English")
		{
			return;
		}
		if (Index == 0)
		{
			Menu.Popup("Welcome, rookie! Today is your first day of Training. Tap the ball to kick.", 2f);
		}
		else if (Index == 1)
		{
			Menu.Popup("Kicking earns you points and cash. Keep earning cash until you can afford to level up your kicker.", 2f);
		}
		else if (Index == 2)
		{
			Menu.Popup("You earn a big payout after each successful day of Training. Use this cash to level up your kicker.", 2f);
			StartCoroutine("FlashButton", Rows["kicker"].PurchaseButton);
		}
		else
		{
			if (Index == 3)
			{
				Menu.Popup("Position players generate points and cash automatically. Earn more cash so you can draft a quarterback.", 2f);
				// StopCoroutine with a name stops every FlashButton run on this behaviour, which
				// may leave the old button faded. Its alpha is reset to 1 before the next button
				// starts flashing.
				StopCoroutine("FlashButton");
				Color imageColor = Rows["kicker"].PurchaseButton.image.color;
				imageColor.a = 1f;
				Rows["kicker"].PurchaseButton.image.color = imageColor;
				StartCoroutine("FlashButton", Rows["quarterback"].PurchaseButton);
			}
			else if (Index == 4)
			{
				Menu.Popup("View and upgrade a player's stats by tapping on their position box.", 2f);
				StopCoroutine("FlashButton");
				Color imageColor = Rows["quarterback"].PurchaseButton.image.color;
				imageColor.a = 1f;
				Rows["quarterback"].PurchaseButton.image.color = imageColor;
				StartCoroutine("FlashButton", Rows["quarterback"].RowButton);
				PlayerStatsTutorialPrompt = true;
			}
			else if (Index == 5)
			{
				Menu.Popup("Continue earning points and upgrading players until you have finished this week's training. Sunday is game day!", 2f);
				StopCoroutine("FlashButton");
				Color imageColor = Rows["quarterback"].RowButton.image.color;
				imageColor.a = 1f;
				Rows["quarterback"].RowButton.image.color = imageColor;
				StartCoroutine("FlashButton", PlayerBack);
			}
			else if (Index == 6)
			{
				Menu.Popup("Today is game day! You will be matched with another player. Outscore your opponent to continue on to Week 2!", 2f);
			}
			else if (Index == 7)
			{
				Menu.Popup("You were defeated! Continue training to earn more cash and level up your players. When you are ready, tap 'REMATCH' for another chance at victory.", 2f);
			}
			else if (Index == 8)
			{
				Menu.Popup("You are victorious! It is now Week 2, and your opponents are only getting tougher from here. Keep competing and you just might earn a spot in the playoffs!", 2f);
			}
			else if (Index == 9)
			{
				Menu.Popup("Defense wins championships. You can now draft defensive players to limit your opponents' offense.", 2f);
				StartCoroutine("FlashButton", MainButtonDefense);
			}
			else if (Index == 10)
			{
				Menu.Popup("If you want to be an elite squad, you'll need a strong Playbook. You can now run plays to improve your offense and defense!", 2f);
				StartCoroutine("FlashButton", MainButtonSkills);
			}
			else if (Index == 11)
			{
				Menu.Popup("Over time you can purchase new balls and upgrades for your stadium.", 2f);
				StartCoroutine("FlashButton", MainButtonStadium);
			}
			else if (Index == 12)
			{
				Menu.Popup("Sometimes you will have the option to earn bonus items by watching a video!", 2f);
			}
			else if (Index == 13)
			{
				Menu.Popup("You aren't earning medals because you are not part of a team. Form a team now to earn more cash and compete for weekly prizes!", 2f);
				StartCoroutine("FlashButton", MainButtonCrew);
			}
			else if (Index == 14)
			{
				Menu.Popup("Visit the Shop any time to earn special bonuses!", 2f);
				StartCoroutine("FlashButton", MainButtonStore);
			}
			else if (Index == 15)
			{
				Menu.Popup("Diamond packs are on sale! Visit the store to get extra diamonds in each pack!", 2f);
			}
			else if (Index == 16)
			{
				Menu.Popup("A superstar is available! Your offense/defense gains an extra " + Mathf.Round(Menus.Tune("TuneSuperstarBonus")).ToString() + "% PPS for every superstar on the squad.", 2f);
			}
			else if (Index == 17)
			{
				Menu.Popup("Tap 'SIGN NEW' to view new players available to join your squad in the future. Some players are Superstars who can boost your entire offense or defense.", 2f);
			}
			else if (Index == 18)
			{
				Menu.Popup("Some of your players have retired from the league. You will need to sign new prospects to replace them.", 2f);
			}
			else if (Index == 19)
			{
				Menu.Popup("Congratulations! You are the champions! Enjoy your offseason and get ready for even more intense competition in 2016.", 2f);
			}
			else if (Index == 20)
			{
				Menu.Popup("Occasionally you will have a chance to watch a training video to earn tons of cash and diamonds!", 2f);
			}
			else if (Index == 21)
			{
				Menu.Popup("To maximize performance you must have a balanced team. Draft players, build your defense, and upgrade under-leveled teammates.", 2f);
			}
			else if (Index == 22)
			{
				Menu.Popup("If a player is being defended, you will see a red number next to their PPS. A strong defense can completely shut down an opponent's offense.", 2f);
			}
			else if (Index == 23)
			{
				Menu.Popup("For more tips, visit the Profile menu and tap the HELP button!", 2f);
			}
			else if (Index == 24)
			{
				Menu.Popup("Stat upgrades boost PPS by percentage. As a result, stat boosts will have a much larger impact on PPS as your players level up.", 2f);
			}
			else if (Index == 25)
			{
				Menu.Popup("If a defender overpowers an offensive player, 50% of any spillover counts against the team's overall PPS.", 2f);
			}
			else if (Index == 26)
			{
				Menu.Popup("Your defense is underleveled compared to your offense. Be sure to train up your defense as well to maximize your chance at victory!", 2f);
			}
		}
		// Reached for every index that was not skipped, including indexes with no popup. The flag
		// is saved at once, so the step does not show again after a restart.
		Saver.Set("SeenTutorial" + Index.ToString(), true);
		Saver.Save();
	}

	/// <summary>
	/// Switches alpha between 0.3 and 1 every 0.15 s until it is stopped by name.
	/// </summary>
	public virtual IEnumerator FlashButton(Button TheButton)
	{
		while (true)
		{
			Color fadedColor = TheButton.image.color;
			fadedColor.a = 0.3f;
			TheButton.image.color = fadedColor;
			yield return new WaitForSeconds(0.15f);
			Color shownColor = TheButton.image.color;
			shownColor.a = 1f;
			TheButton.image.color = shownColor;
			yield return new WaitForSeconds(0.15f);
		}
	}

	public virtual void KickBall(bool YourBall)
	{
		GameObject ball;
		if (YourBall)
		{
			Tutorial(1);
			ball = Balls[BallIndex].gameObject;
			BallsKicked[BallIndex] = true;
			// With the reset to 0 and the increment below, this check runs on every sixth kick. &&
			// binds tighter than ||, so practice day 7 always drops cash, and day 6 drops cash
			// only when SeenThisGame is set.
			if (KicksSinceCash >= 6)
			{
				if (Saver.GetBoolean("SeenThisGame") && Saver.GetInt("SeasonPractice") == 6 || Saver.GetInt("SeasonPractice") == 7)
				{
					StartCoroutine_Auto(DropCash(PickupsIndex));
				}
				KicksSinceCash = 0;
			}
			KicksSinceCash++;
			KickSource.pitch = UnityEngine.Random.Range(0.9f, 1.2f);
			KickSource.Play();
		}
		else
		{
			ball = BallsOpp[BallIndexOpp].gameObject;
			BallsKickedOpp[BallIndexOpp] = true;
			OppBallOnTee = false;
		}
		Vector3 position = ball.transform.position;
		// The ball is lined up with Ball's height and shrunk to 0.1 scale before physics is turned
		// on.
		position.y = Ball.position.y;
		ball.transform.position = position;
		ball.transform.localScale = Vector3.one * 0.1f;
		AddKickPoints(YourBall);
		ball.rigidbody.isKinematic = false;
		ball.collider.enabled = true;
		Vector2 kick = default(Vector2);
		// Sideways force falls in ±28.75, which is ±2.3 × 0.5 × 25, so the sideways speed after
		// /20 is within ±1.44.
		kick.x = kick.x + UnityEngine.Random.Range(-2.3f, 2.3f) * 0.5f * 25f;
		ball.rigidbody.useGravity = true;
		float power = UnityEngine.Random.Range(0.4f, 1.5f);
		// Power in [0.4, 1.5) gives a kick.y of 580–800.
		kick.y = 500 + power * 200;
		// Example: with power = 1, kick.y is 700, which gives a forward speed of 700*0.49/20 =
		// 17.15 and an upward speed of 700*0.28/20 = 9.8.
		ball.rigidbody.velocity = new Vector3(kick.x, kick.y / 2 * 0.7f * 0.8f, kick.y * 0.7f * 0.7f) / 20f;
		// Backspin scales with forward force: kick.y 700 gives an x spin of −50. Sideways spin
		// follows kick.x / 8.
		ball.rigidbody.angularVelocity = new Vector3(-kick.y / 14, kick.x / 8);
		StartCoroutine_Auto(TrackBall(ball.transform, YourBall));
		StartCoroutine_Auto(SpawnBall(YourBall));
	}

	public virtual void AddKickPoints(bool YourBall)
	{
		Super points = default(Super);
		if (YourBall)
		{
			// Only the player's own kick computes points. The opponent's kick adds ekicker
			// efficiency directly to ScoreOpp below.
			points = civData["kicker"].efficiency();
			if (SkillActive[2])
			{
				// Adds the skill amount as a percentage. For example, a SkillAmounts[2] of 25
				// multiplies points by 1.25.
				points *= 1 + SkillAmounts[2] * 0.01f;
			}
			KickPointsThisTick += points;
			TotalKickPoints += points;
		}
		if (InGame)
		{
			if (YourBall)
			{
				ScoreYou += points;
			}
			else
			{
				ScoreOpp += civData["ekicker"].efficiency();
			}
		}
		else if (!Saver.GetBoolean("SeenThisGame"))
		{
			// Outside a match, and before SeenThisGame is set, each kick reduces ProgressRemaining
			// by the base kicker efficiency without the skill bonus, never going below 0.
			ProgressRemaining = Super.Clamp(ProgressRemaining - civData["kicker"].efficiency(), 0f, float.PositiveInfinity);
		}
		// The floating points label appears only for the player's kicks, and not while the rematch
		// score shows or a session is changing.
		if (YourBall && !ScoreRematch.gameObject.activeSelf && !SessionTransitioning)
		{
			Vector3 screenPoint = camera.WorldToScreenPoint(Ball.position + new Vector3(0f, 0.2f, 0f));
			PlusThing(points, new Vector2(screenPoint.x, screenPoint.y), false, new Color(0.33f, 0.59f, 1f));
		}
		UpdatePanes();
	}

	public virtual float ExtraPlayerMultiplier()
	{
		// Example: 5 offense entries and 3 defense entries give offense 4 and roster 7. At week 0
		// the result is 1 + 1 = 2, and at week 7 the offense term reaches 4.
		float offense = offenseData.Count - 1;
		float defense = defenseData.Count;
		float roster = offense + defense;
		// The bonus grows with weeks played as a share of the total roster; defense counts only
		// after DefenseAllowedWeek. Lerp clamps t at 1, so it stops at offense + defense.
		return Mathf.Lerp(1f, offense, TotalWeek() / roster) + Mathf.Lerp(1f, defense, Mathf.Clamp(TotalWeek() - DefenseAllowedWeek, 0f, float.PositiveInfinity) / roster);
	}

	public virtual IEnumerator CountPickup(int Index)
	{
		// Bonuses stack in turn. For example, a base of 100 with a 10% skill gives 110, the
		// doubler makes it 220, and a 5% crew bonus makes it 231, before the 0.8–1.2 random factor
		// and rounding.
		Super AmountToAdd = PickupValues[Index];
		if (SkillActive[1])
		{
			AmountToAdd *= 1 + SkillAmounts[1] * 0.01f;
		}
		if (Saver.GetBoolean("Doubler"))
		{
			AmountToAdd *= 2f;
		}
		AmountToAdd *= 1 + CrewBonusPercentage * 0.01f;
		Super FinalAddAmount = Super.Round(AmountToAdd * UnityEngine.Random.Range(0.8f, 1.2f));
		Saver.Add("TotalCash", FinalAddAmount);
		AddCash(FinalAddAmount);
		PickupsLive[Index] = false;
		Transform TheCash = Pickups[Index].transform;
		Vector3 NewPos = camera.WorldToScreenPoint(TheCash.position);
		PlusThing(FinalAddAmount, new Vector2(NewPos.x, NewPos.y), true, new Color(0.69f, 1f, 0.28f));
		Vector3 Starting = TheCash.localScale;
		Vector3 StartingPoint = TheCash.position;
		float TimeCounter = default(float);
		while (TimeCounter < 1f)
		{
			// The target is worked out again each frame from a screen point 120 scaled units from
			// the left and 40 from the top. TimeCounter grows at 4× real time, so the move takes
			// about 0.25 s.
			TheCash.position = Vector3.Lerp(StartingPoint, camera.ScreenToWorldPoint(new Vector3(120 * Menus.MainCanvas.scaleFactor, Screen.height - 40 * Menus.MainCanvas.scaleFactor, 0.5f)), TimeCounter);
			TheCash.localScale = Vector3.Lerp(Starting, Starting * 0.2f, TimeCounter);
			yield return null;
			TimeCounter += Time.deltaTime * 4f;
		}
		TheCash.gameObject.SetActive(false);
	}

	public virtual IEnumerator TrackBall(Transform Obj, bool YourBall)
	{
		float Counter = 0f;
		bool ReplaceMesh = false;
		bool ShownParts = false;
		ParticleSystem PartSystem;
		if (YourBall)
		{
			PartSystem = ParticlesYou;
		}
		else
		{
			PartSystem = ParticlesOpp;
		}
		// Tracking stops when the ball drops below y = −1 or after 3.5 s, whichever comes first.
		while (!(Obj.position.y <= -1) && Counter < 3.5f)
		{
			Counter += Time.deltaTime;
			// The trail particles fire once, when the ball first passes z = 47.
			if (!ShownParts && !(Obj.position.z <= 47))
			{
				ShownParts = true;
				PartSystem.Stop();
				PartSystem.transform.position = Obj.position;
				PartSystem.Play();
			}
			if (!(Counter <= 0.5f) && !ReplaceMesh)
			{
				// After 0.5 s of flight the mesh is swapped once for BallLODMesh.
				ReplaceMesh = true;
				((MeshFilter)Obj.gameObject.GetComponent(typeof(MeshFilter))).mesh = BallLODMesh;
			}
			yield return null;
		}
		Obj.gameObject.SetActive(false);
	}

	public virtual IEnumerator FlashDot(int Index)
	{
		while (true)
		{
			// Switches the dot on and off every 0.2 s until stopped.
			ScoreDots[Index].gameObject.SetActive(!ScoreDots[Index].gameObject.activeSelf);
			yield return new WaitForSeconds(0.2f);
		}
	}

	public virtual int TotalPractice()
	{
		// SeasonWeek counts from 1 and SeasonYear from 0, with 7 practice days a week. For
		// example, with WeeksInYear = 10, year 1, week 3 and day 2 give 2 + 14 + 70 = 86.
		return Saver.GetInt("SeasonPractice") + (Saver.GetInt("SeasonWeek") - 1) * 7 + Saver.GetInt("SeasonYear") * WeeksInYear * 7;
	}

	public virtual int TotalWeek()
	{
		// Returns 0 for week 1 of year 0.
		return Saver.GetInt("SeasonWeek") - 1 + Saver.GetInt("SeasonYear") * WeeksInYear;
	}

	public virtual int GenerateOpponent(bool IsRaid)
	{
		int weeksBack = default(int);
		if (IsRaid)
		{
			weeksBack = 1;
		}
		// A raid looks one week back. The week is held at 1 or more before OpponentSkew scales it
		// and the cast truncates it, so a raid in week 0 still uses 1.
		return (int)(Mathf.Clamp(TotalWeek() + 1 - weeksBack, 1f, float.PositiveInfinity) * OpponentSkew());
	}

	public virtual void StartNewSession(bool Progress)
	{
		StartCoroutine_Auto(NewSession(Progress));
	}

	public virtual IEnumerator ExecutePointsOpp()
	{
		while (true)
		{
			// Starts a new opponent points animation each second and never ends on its own.
			StartCoroutine_Auto(SmoothPoints(false, CalculateOffense(false)));
			yield return new WaitForSeconds(1f);
		}
	}

	public virtual void FinishedRewardedVideo(bool DidComplete)
	{
		// On the game-over screen, a completed video adds diamonds and doubles the medal payout. A
		// skipped video still pays the normal medals and trophies. CrewAdvance runs only when one
		// of them is positive.
		if (GameOverMenu.activeSelf)
		{
			if (DidComplete)
			{
				AddCurrency((int)Mathf.Round(Menus.Tune("TuneVideoDiamonds")));
				if (GameOverPayoutMedalsValue > 0 || GameOverPayoutTrophiesValue > 0)
				{
					StartCoroutine_Auto(CrewAdvance(GameOverPayoutMedalsValue * 2, GameOverPayoutTrophiesValue));
				}
			}
			else if (GameOverPayoutMedalsValue > 0 || GameOverPayoutTrophiesValue > 0)
			{
				StartCoroutine_Auto(CrewAdvance(GameOverPayoutMedalsValue, GameOverPayoutTrophiesValue));
			}
		}
		else if (DidComplete)
		{
			// Away from game over, only completed videos pay, either scaled cash or diamonds
			// depending on StoreVideoCash.
			if (StoreVideoCash)
			{
				AddCash(StoreCashPayout() * Menus.Tune("TuneVideoCashScalar"));
			}
			else
			{
				AddCurrency((int)Mathf.Round(Menus.Tune("TuneVideoDiamonds")));
			}
		}
	}

	public virtual Super StatUpgradeCost(int TotalStatUpgrades, int Level)
	{
		// Cost grows by the combined tuned factor for each stat upgrade ever bought, and is scaled
		// by 1% per level away from 40. A level of 50 costs 1.1×, and levels below 40 cost less.
		return Super.Pow(Menus.Tune("TuneCostGrowth") * Menus.Tune("TuneStatUpgradeScalar"), TotalStatUpgrades) * (1 + (Level - 40) * 0.01f);
	}

	public virtual string ConvertWeight(int Weight)
	{
		return ConvertWeight(Weight, true);
	}

	public virtual string ConvertWeight(int Weight, bool ShowUnits)
	{
		string text;
		if (Settings.Language == "English")
		{
			text = Weight.ToString();
			if (ShowUnits)
			{
				text = text + (" " + Loc.L("Lbs").ToUpper());
			}
		}
		else
		{
			// Non-English languages show kilograms using a factor of 0.45. For example, 200
			// becomes 90.
			text = Mathf.Round(Weight * 0.45f).ToString();
			if (ShowUnits)
			{
				text = text + (" " + Loc.L("Kg").ToUpper());
			}
		}
		return text;
	}

	public virtual string ConvertHeight(int Inches)
	{
		int centimeters = default(int);
		string height;
		if (Settings.Language == "English")
		{
			// English shows feet and inches. For example, 74 inches shows as 6'2".
			height = Mathf.Floor(Inches * 1f / 12).ToString() + "'" + (Inches % 12).ToString() + "\"";
		}
		else
		{
			// 74 inches is 187.96 cm, rounded to 188. Russian, German and Japanese show
			// centimetres, and the other languages show meters with two decimals, such as "1.88".
			centimeters = (int)Mathf.Round(Inches * 2.54f);
			if (Settings.Language == "Russian" || Settings.Language == "German" || Settings.Language == "Japanese")
			{
				height = Mathf.Round(centimeters).ToString() + Loc.L("Centimeters");
			}
			else
			{
				string meters = (centimeters * 0.01f).ToString("F2") + Loc.L("Meters");
				if (Settings.Language == "French" || Settings.Language == "Spanish")
				{
					// French and Spanish use a comma as the decimal mark, so "1.88" becomes
					// "1,88".
					meters = meters.Replace(".", ",");
				}
				height = meters;
			}
		}
		return height;
	}
}
