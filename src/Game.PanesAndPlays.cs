using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class Game : MonoBehaviour
{
	// Coroutines that exist as generator classes, started through these methods.
	public virtual IEnumerator NewSession(bool Progress)
	{
		return new AdvanceSessionGenerator(Progress, this).GetEnumerator();
	}

	public virtual IEnumerator SpawnBall(bool YourBall)
	{
		return new SpawnBallGenerator(YourBall, this).GetEnumerator();
	}

	public virtual IEnumerator DropCash(int Index)
	{
		return new SpawnPickupGenerator(Index, this).GetEnumerator();
	}

	public virtual IEnumerator PlaySkill(int Index)
	{
		return new PlaySkillGenerator(Index, this).GetEnumerator();
	}

	public virtual IEnumerator Tick()
	{
		return new PlayerTickGenerator(this).GetEnumerator();
	}

	/// <summary>
	/// Shows one pane's menu and hides the others; "None" hides them all.
	/// </summary>
	public virtual void PaneSelect(string Name)
	{
		OffenseMenu.SetActive(Name == "Offense");
		DefenseMenu.SetActive(Name == "Defense");
		SkillsMenu.SetActive(Name == "Skills");
		CrewMenu.SetActive(Name == "Crew");
		StoreMenu.SetActive(Name == "Store");
		StadiumMenu.SetActive(Name == "Stadium");
		ProfileMenu.SetActive(Name == "Profile");
		ActivePane = Name;
		if (Name == "None")
			return;
		DismissActive = false;
		if (Name == "Defense")
			NotificationDefense.SetActive(false);
		else if (Name == "Skills")
			NotificationSkills.SetActive(false);
		else if (Name == "Store")
			NotificationStore.SetActive(false);
		else if (Name == "Stadium")
			NotificationStadium.SetActive(false);
		else if (Name == "Profile")
			NotificationProfile.SetActive(false);
		else if (Name == "Crew")
			StartCoroutine_Auto(CheckCrew());
		UpdatePanes();
	}

	/// <summary>
	/// Applies the saved mute flags to the music and sound sources and shows them in the profile.
	/// </summary>
	public virtual void ToggleMute()
	{
		bool muteMusic = Saver.GetBoolean("MuteMusic");
		bool muteSound = Saver.GetBoolean("MuteSound");
		foreach (GameObject source in MusicSources)
			((AudioSource)source.GetComponent(typeof(AudioSource))).mute = muteMusic;
		foreach (GameObject source in SoundSources)
			((AudioSource)source.GetComponent(typeof(AudioSource))).mute = muteSound;
		ProfileMuteMusic.SetActive(muteMusic);
		ProfileMuteSound.SetActive(muteSound);
	}

	public virtual void TheTest()
	{
	}

	/// <summary>
	/// One side's points per second: each offense player's output less the defenders that cover
	/// him, which only play once an opponent is found or a match is on. Where a defender
	/// overpowers his man, half of the spillover counts against the team. Your side gets the
	/// stadium bonus, 2i+1 percent for each owned upgrade i.
	/// </summary>
	public virtual Super CalculateOffense(bool Yours)
	{
		Super total = default(Super);
		foreach (CivObj player in Yours ? offenseData : offenseDataOpp)
		{
			Super net = player.efficiency();
			// Kickers score by kicks, and a position without output has nobody to defend.
			if (player.id == "kicker" || player.id == "ekicker" || net == 0f)
				continue;
			if (OpponentFound || InGame)
				net += player.negativeEfficiency();
			total += net < 0f ? net * 0.5f : net;
		}
		if (Yours)
		{
			float bonus = 0f;
			for (int i = 0; i < NumberOfStadiumUpgrades; i++)
				if (Saver.GetBoolean("StadiumStadiumRow" + i.ToString()))
					bonus += (i * 2 + 1) * 0.01f;
			total *= 1f + bonus;
		}
		return Super.Clamp(total, 0f, float.PositiveInfinity);
	}

	/// <summary>
	/// Your defense's total: each defender's output counts once for every position he covers.
	/// </summary>
	public virtual Super CalculateDefense()
	{
		Super total = default(Super);
		foreach (CivObj player in defenseData)
			total += player.efficiency() * player.offensiveCovers.Length;
		return total;
	}

	/// <summary>
	/// The points that one practice day takes: the scalar grown by TuneCostGrowth for every day
	/// practised, times a curve that rises over the week's six training days from
	/// TunePracticeCurveStart through TunePracticeCurveMiddle to TunePracticeCurveEnd.
	/// </summary>
	public virtual Super PracticeLength()
	{
		float t = Mathf.Clamp((Saver.GetInt("SeasonPractice") - 1) / 5f, 0f, 1f);
		float curve;
		if (t < 0.5f)
			curve = Mathf.Lerp(Menus.Tune("TunePracticeCurveStart"), Menus.Tune("TunePracticeCurveMiddle"), t * 2f);
		else
			curve = Mathf.Lerp(Menus.Tune("TunePracticeCurveMiddle"), Menus.Tune("TunePracticeCurveEnd"), (t - 0.5f) * 2f);
		return Super.Round(Super.Pow(Menus.Tune("TuneCostGrowth"), TotalPractice()) * Menus.Tune("TunePracticeScalar") * curve);
	}

	/// <summary>
	/// The opponent's strength per week, read off TuneOpponentCurve's pairs of week and factor,
	/// interpolated at the current week and held at the ends.
	/// </summary>
	public virtual float OpponentSkew()
	{
		string[] parts = Menus.TuneText("TuneOpponentCurve").Split(',');
		float week = TotalWeek();
		float previousWeek = float.Parse(parts[0]);
		float previousFactor = float.Parse(parts[1]);
		if (week <= previousWeek)
			return previousFactor;
		for (int i = 2; i + 1 < parts.Length; i += 2)
		{
			float pairWeek = float.Parse(parts[i]);
			float pairFactor = float.Parse(parts[i + 1]);
			if (week <= pairWeek)
				return Mathf.Lerp(previousFactor, pairFactor, (week - previousWeek) / (pairWeek - previousWeek));
			previousWeek = pairWeek;
			previousFactor = pairFactor;
		}
		return previousFactor;
	}

	public virtual Super StadiumCost(int Index)
	{
		return Super.Pow(Menus.Tune("TuneStadiumCostGrowth"), Index) * Menus.Tune("TuneStadiumCostScalar");
	}

	/// <summary>
	/// A ball's price in diamonds, rising with the square of its place: 0 for the standard ball.
	/// </summary>
	public virtual int BallCost(int Index)
	{
		return (int)Mathf.Round(Menus.Tune("BallCostGrowthScalar") * Index * Index * 10f);
	}

	/// <summary>
	/// A position's row in the Offense or Defense pane. An unsigned position offers "Sign", which
	/// opens the player screen.
	/// </summary>
	public virtual void UpdatePurchaseRow(CivObj Obj)
	{
		RowData row = Rows[Obj.id];
		row.Level.text = Obj.owned.ToString();
		row.Description.text = Obj.effectText();
		Color valueColor = row.PurchaseValueText.color;
		if (!Obj.signed)
		{
			row.PurchaseValueText.text = Loc.L("Sign").ToUpper();
			row.Requirements.SetActive(false);
			row.PurchaseButton.interactable = true;
			valueColor.a = 1f;
			row.PurchaseValueText.color = valueColor;
			return;
		}
		Super cost = Obj.cost();
		row.PurchaseValueText.text = Loc.L("Upgrade").ToUpper();
		row.Requirements.SetActive(true);
		row.ReqAmounts[0].text = Super.SuperString(cost);
		bool affordable = Saver.GetSuper("Cash") >= cost;
		row.PurchaseButton.interactable = affordable;
		valueColor.a = affordable ? 1f : 0.5f;
		row.PurchaseValueText.color = valueColor;
		row.ReqAmounts[0].color = affordable ? SufficientCostColorCash : InsufficientCostColor;
	}

	// PLAYS
	/// <summary>
	/// A play's button: an unlocked play that is not cooling down runs.
	/// </summary>
	public virtual void UseSkillButtonReceiver(int Index)
	{
		if (SkillUnlocked(Index) && !SkillCooling(Index))
			StartCoroutine_Auto(PlaySkill(Index));
	}

	public virtual void SetSkillUseDate(int Index, string Date)
	{
		Saver.Set("SkillDate" + Index.ToString(), Date);
		SkillDates[Index] = Saver.GetDate("SkillDate" + Index.ToString());
	}

	/// <summary>
	/// How many plays are cooling down.
	/// </summary>
	public virtual int SkillCooldownActive()
	{
		int count = 0;
		for (int i = 0; i < SkillSprites.Length; i++)
			if (SkillCooling(i))
				count++;
		return count;
	}

	bool SkillUnlocked(int Index)
	{
		return civData[SkillReqs[Index].id].owned >= SkillReqs[Index].Amount;
	}

	/// <summary>
	/// Seconds since the play was last run, on the server's clock.
	/// </summary>
	double SkillSecondsSinceUse(int Index)
	{
		if (SkillDates[Index] == default(DateTime))
			SkillDates[Index] = Saver.GetDate("SkillDate" + Index.ToString());
		return Menu.ServerTime().Subtract(SkillDates[Index]).TotalSeconds;
	}

	bool SkillCooling(int Index)
	{
		// A use date in the future (a clock set back) counts as cooling.
		return SkillSecondsSinceUse(Index) < SkillCooldowns[Index];
	}

	/// <summary>
	/// Per play: active while within its duration; the row's timer, cooldown fill and texts; its
	/// button usable when unlocked and not cooling.
	/// </summary>
	public virtual void CheckSkills()
	{
		for (int i = 0; i < SkillSprites.Length; i++)
		{
			double since = SkillSecondsSinceUse(i);
			SkillActive[i] = since >= 0 && since < SkillDurations[i];
			bool cooling = since < SkillCooldowns[i];
			bool unlocked = SkillUnlocked(i);
			SkillRowTimers[i].text = SkillActive[i] ? SecondsToUnit((int)Math.Ceiling(SkillDurations[i] - since), false) : string.Empty;
			SkillRowTimeCanvases[i].alpha = SkillActive[i] ? 1f : 0f;
			SkillRowFills[i].fillAmount = cooling ? (float)(1 - since / SkillCooldowns[i]) : 0f;
			SkillRowDurations[i].text = SecondsToUnit(SkillDurations[i], true);
			SkillRowCooldowns[i].text = SecondsToUnit(cooling ? (int)Math.Ceiling(SkillCooldowns[i] - since) : SkillCooldowns[i], !cooling);
			SkillRowRequirements[i].gameObject.SetActive(!unlocked);
			SkillRows[i].interactable = unlocked && !cooling;
		}
	}

	/// <summary>
	/// Flashes the play's outline while the play is active.
	/// </summary>
	public virtual IEnumerator FlashSkill(int Index)
	{
		while (SkillActive[Index])
		{
			SetGraphicAlpha(SkillOutlines[Index], 0.3f);
			yield return new WaitForSeconds(0.25f);
			SetGraphicAlpha(SkillOutlines[Index], 1f);
			yield return new WaitForSeconds(0.25f);
		}
	}

	/// <summary>
	/// Halves a doubled duration back once the doubled play has run.
	/// </summary>
	public virtual IEnumerator FixDurationAfterDelay(int Index)
	{
		yield return new WaitForSeconds(SkillDurations[Index]);
		SkillDurations[Index] = SkillDurations[Index] / 2;
		CheckSkills();
	}

	/// <summary>
	/// Shows "+amount" on the next label of the pluses pool at a screen position, in a colour,
	/// and floats it up and out.
	/// </summary>
	public virtual void PlusThing(Super Amount, Vector2 ScreenPosition, bool IsCash, Color PlusColor)
	{
		int index = PlusesIndex;
		PlusesIndex = (PlusesIndex + 1) % Pluses.Length;
		Pluses[index].text = "+" + Amount.ToString();
		PlusGradients[index].GradientColor(PlusColor);
		PlusRects[index].position = new Vector3(ScreenPosition.x, ScreenPosition.y, 0f);
		Pluses[index].gameObject.SetActive(true);
		StartCoroutine_Auto(FloatPlus(index));
	}

	IEnumerator FloatPlus(int Index)
	{
		Vector3 start = PlusRects[Index].position;
		for (float t = 0f; t < 1f; t += Time.deltaTime)
		{
			PlusRects[Index].position = start + new Vector3(0f, t * 80f * Menus.MainCanvas.scaleFactor, 0f);
			SetGraphicAlpha(Pluses[Index], 1f - t);
			yield return null;
		}
		Pluses[Index].gameObject.SetActive(false);
	}

	/// <summary>
	/// After the pro pack is bought from the stadium pane's golden ball: back to the stadium pane
	/// with that ball owned.
	/// </summary>
	public virtual void ReturnStadiumProPack()
	{
		GoldBallOnStadiumMenu = false;
		Saver.Set("BallOwned" + (BallTextures.Length - 1).ToString(), true);
		Saver.Save();
		PaneSelect("Stadium");
	}

	/// <summary>
	/// Forgets the scheduled challenge.
	/// </summary>
	public virtual void ResetAsyncRaid()
	{
		Saver.Set("NextRaidData", string.Empty);
		Saver.Set("NextRaidTime", string.Empty);
		Saver.Save();
	}

	public virtual void ClearRaidNotification()
	{
		UnityEngine.iOS.NotificationServices.CancelAllLocalNotifications();
	}
}
