/*
 * Refreshes the store panel, the achievement rows and the score display from saved values and
 * tuning numbers. UpdateStore checks every price against one read of the saved "Currency" balance
 * and sets each button, cost colour and icon alpha to match. TickAchievements builds a target for
 * each row from that row's saved level, compares it with a progress value, and enables claiming
 * when the target is met; it starts FlashAchievementButton to draw attention. UpdateScore moves
 * the practice bar, triggers cash drops at fixed fractions of the practice, and starts the next
 * session when progress runs out.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public partial class Game : MonoBehaviour
{
	public virtual void UpdateStore()
	{
		// Read once so that every affordability check below compares against the same balance.
		int currency = Saver.GetInt("Currency");
		if (!Menu.CachedVideo())
		{
			StoreVideoRow.SetActive(false);
		}
		else if (StoreVideoCash)
		{
			// The video row shows either a scaled cash payout or a rounded diamond amount,
			// depending on StoreVideoCash.
			StoreVideoRowName.text = "+" + (StoreCashPayout() * Menus.Tune("TuneVideoCashScalar")).ToString();
		}
		else
		{
			StoreVideoRowName.text = "+" + Mathf.Round(Menus.Tune("TuneVideoDiamonds")).ToString();
		}
		for (int i = 0; i < StoreIAPTitles.Length; i++)
		{
			int amount = (int)Mathf.Ceil(Menus.Tune("TuneIAPAmount" + i.ToString()));
			if (SaleTimeRemaining > 0)
			{
				// During a sale each pack gains 5% of its size, rounded, so 100 becomes 105.
				amount = (int)(amount + Mathf.Round(amount * 0.05f));
			}
			StoreIAPTitles[i].text = "+" + amount.ToString();
		}
		StoreCashCost.text = Mathf.Round(Menus.Tune("TuneStoreCashDiamondsRequired")).ToString();
		if (currency >= Mathf.Round(Menus.Tune("TuneStoreCashDiamondsRequired")))
		{
			StoreCashButton.interactable = true;
			StoreCashCost.color = SufficientCostColorDiamonds;
			SetGraphicAlpha(StoreCashValue, 1f);
		}
		else
		{
			StoreCashButton.interactable = false;
			StoreCashCost.color = InsufficientCostColor;
			SetGraphicAlpha(StoreCashValue, 0.5f);
		}
		StoreDoublerCost.text = Mathf.Round(Menus.Tune("TuneStoreDoublerDiamondsRequired")).ToString();
		// An owned doubler hides its button, but its cost colour and alpha are still set to the
		// full look.
		if (Saver.GetBoolean("Doubler"))
		{
			StoreDoublerButton.gameObject.SetActive(false);
			StoreDoublerCost.color = SufficientCostColorDiamonds;
			SetGraphicAlpha(StoreDoublerValue, 1f);
		}
		else
		{
			StoreDoublerButton.gameObject.SetActive(true);
			if (currency >= Mathf.Round(Menus.Tune("TuneStoreDoublerDiamondsRequired")))
			{
				StoreDoublerButton.interactable = true;
				StoreDoublerCost.color = SufficientCostColorDiamonds;
				SetGraphicAlpha(StoreDoublerValue, 1f);
			}
			else
			{
				StoreDoublerButton.interactable = false;
				StoreDoublerCost.color = InsufficientCostColor;
				SetGraphicAlpha(StoreDoublerValue, 0.5f);
			}
		}
		StoreRefreshCost.text = StoreRefreshCostDiamonds().ToString();
		// A zero from SkillCooldownActive also makes the refresh cost zero, so the button is
		// disabled whatever the balance is.
		if (SkillCooldownActive() == 0)
		{
			StoreRefreshButton.interactable = false;
			StoreRefreshCost.color = SufficientCostColorDiamonds;
			SetGraphicAlpha(StoreRefreshValue, 0.5f);
		}
		else if (currency >= StoreRefreshCostDiamonds())
		{
			StoreRefreshButton.interactable = true;
			StoreRefreshCost.color = SufficientCostColorDiamonds;
			SetGraphicAlpha(StoreRefreshValue, 1f);
		}
		else
		{
			StoreRefreshButton.interactable = false;
			StoreRefreshCost.color = InsufficientCostColor;
			SetGraphicAlpha(StoreRefreshValue, 0.5f);
		}
		// IAP price labels are filled only once the store reports ready; until then they keep
		// their previous text.
		if (Menus.UnibillIsReady)
		{
			for (int i = 0; i < StoreIAPCosts.Length; i++)
			{
				StoreIAPCosts[i].text = Menu.PurchasableItemCost("diamonds" + i.ToString());
			}
		}
	}
	public virtual float StoreRefreshCostDiamonds()
	{
		// The cost grows linearly with SkillCooldownActive, so a value of 2 with a fixed price of
		// 10 costs 20.
		return SkillCooldownActive() * Mathf.Round(Menus.Tune("TuneStoreRefreshDiamondsRequiredFixed"));
	}
	public virtual void TickAchievements()
	{
		// Each index picks its own target formula and progress source; an index above 8 keeps the
		// default target and progress.
		for (int i = 0; i < AchievementsSuffixes.Length; i++)
		{
			Super target = default(Super);
			int level = Saver.GetInt("Achievement" + i.ToString());
			Super progress = default(Super);
			if (i == 0)
			{
				// Both base and exponent grow with the level: at level 0 the target is 500 ×
				// growth × tune, raised to the power 1.
				target = Super.Pow(500 * Menus.Tune("TuneCostGrowth") * (level + 1), level + 1) * Menus.Tune("TuneAchievement0");
				progress = Saver.GetSuper("TotalCash");
			}
			else if (i == 1)
			{
				target = new Super(Mathf.Pow(5 * (level + 1), Menus.Tune("TuneAchievement1")));
				progress = new Super(Saver.GetInt("totalWins"));
			}
			else if (i == 2)
			{
				target = new Super(Mathf.Pow(1 * (level + 1), Menus.Tune("TuneAchievement2")));
				progress = new Super(Saver.GetInt("TotalChampionships"));
			}
			else if (i == 3)
			{
				target = Super.Pow(500 * Menus.Tune("TuneEffectGrowth"), level + 1) * Menus.Tune("TuneAchievement3");
				progress = YourPointsThisTick;
			}
			else if (i == 4)
			{
				target = Super.Pow(300 * Menus.Tune("TuneEffectGrowth"), level + 1) * Menus.Tune("TuneAchievement4");
				progress = civData["kicker"].efficiency();
			}
			else if (i == 5)
			{
				target = new Super(Mathf.Pow(1000 * (level + 1), Menus.Tune("TuneAchievement5")));
				progress = new Super(Saver.GetInt("Taps"));
			}
			else if (i == 6)
			{
				target = new Super(Mathf.Pow(10 * (level + 1), Menus.Tune("TuneAchievement6")));
				// Starting at -1 makes the total one less than the summed owned counts across
				// offense and defense.
				int totalOwned = -1;
				foreach (CivObj civObj in offenseData)
				{
					totalOwned += civObj.owned;
				}
				foreach (CivObj civObj in defenseData)
				{
					totalOwned += civObj.owned;
				}
				progress = new Super(totalOwned);
			}
			else if (i == 7)
			{
				// At level 0 with a positive exponent the power term is 0, so the first target is
				// 1.
				target = new Super(1 + Mathf.Pow(level * 5, Menus.Tune("TuneAchievement7")));
				progress = new Super(Saver.GetInt("TotalVideos"));
			}
			else if (i == 8)
			{
				target = new Super(10 + Mathf.Pow(level * 5, Menus.Tune("TuneAchievement8")));
				progress = new Super(Saver.GetInt("TotalPlays"));
			}
			target = Super.Even(target);
			RowData rowData = Rows["AchievementsRow" + i.ToString()];
			rowData.Name.text = AchievementsSuffixes[i].Replace("_XXX_", Super.SuperString(target)).ToUpper();
			// Progress is clamped so the counter never reads above its target.
			rowData.Description.text = Super.Clamp(progress, 0f, target).ToString() + "/" + Super.SuperString(target);
			rowData.PurchaseValueText.text = "+" + (level + 1).ToString();
			for (int j = 0; j < rowData.Stars.Length; j++)
			{
				if (j < level)
				{
					rowData.Stars[j].sprite = AchievementsStarFilled;
				}
				else
				{
					rowData.Stars[j].sprite = AchievementsStarUnfilled;
				}
			}
			// The row stays claimable until its level reaches the star count; after that it shows
			// 100% and its button is hidden.
			if (Saver.GetInt("Achievement" + i.ToString()) < rowData.Stars.Length)
			{
				if (progress >= target)
				{
					// A new flash coroutine starts on every tick in which the target is met.
					StartCoroutine_Auto(FlashAchievementButton(rowData.PurchaseButton));
					rowData.PurchaseButton.interactable = true;
					SetGraphicAlpha(rowData.ReqAmounts[0], 1f);
					SetGraphicAlpha(rowData.PurchaseValueText, 1f);
					SetGraphicAlpha(rowData.PurchaseValueIcon, 1f);
					// The badges are raised once per crossing, because the flag is cleared again
					// whenever progress falls below the target.
					if (!AchievementsSeen[i])
					{
						AchievementsSeen[i] = true;
						NotificationAchievements.SetActive(true);
						NotificationProfile.SetActive(true);
					}
				}
				else
				{
					rowData.PurchaseButton.interactable = false;
					SetGraphicAlpha(rowData.PurchaseButton.image, 1f);
					SetGraphicAlpha(rowData.ReqAmounts[0], 0.5f);
					AchievementsSeen[i] = false;
					SetGraphicAlpha(rowData.PurchaseValueText, 0.5f);
					SetGraphicAlpha(rowData.PurchaseValueIcon, 0.5f);
				}
			}
			else
			{
				rowData.PurchaseButton.gameObject.SetActive(false);
				rowData.Name.text = "100%";
				rowData.Description.text = string.Empty;
			}
		}
	}
	public virtual IEnumerator FlashAchievementButton(Button TheButton)
	{
		// This runs up to 10 alternating alpha steps, 0.2 s apart; a step taken while the button
		// is not interactable skips the wait.
		for (int step = 0; step < 10; step++)
		{
			if (TheButton.interactable)
			{
				SetGraphicAlpha(TheButton.image, step % 2 == 0 ? 0.5f : 1f);
				yield return new WaitForSeconds(0.2f);
			}
		}
	}
	public virtual Super StoreCashPayout()
	{
		// The payout grows geometrically with TotalPractice.
		return Super.Pow(Menus.Tune("TuneCostGrowth"), TotalPractice() + 1) * Menus.Tune("TuneStoreCashPayoutScalar");
	}
	public virtual void UpdateScore()
	{
		ScoreCash.text = Saver.GetSuper("Cash").ToString();
		if (InGame)
		{
			ScoreMatchYou.text = ScoreYou.ToString();
			ScoreMatchOpp.text = ScoreOpp.ToString();
			return;
		}
		Super length = PracticeLength();
		if (!StartingGame)
		{
			ScorePracticeProgress.text = ProgressRemaining.ToString();
			// The fill shows the completed fraction: a length of 100 with 25 remaining gives 0.75.
			ScorePracticeFill.fillAmount = Super.ToFloat((length - ProgressRemaining) * 1f / length);
		}
		else
		{
			ScorePracticeProgress.text = "0";
			ScorePracticeFill.fillAmount = 1f;
		}
		// Drops fire at evenly spaced fractions. With 4 drops per level, the first comes once the
		// remaining fraction falls below 1 and the next below 0.75. The saved counter raises the
		// threshold after each drop, so each drop happens once.
		if (ProgressRemaining / length < 1f / CashDropsPerLevel * (CashDropsPerLevel - Saver.GetInt("CashDrops")) && TotalPractice() > 1)
		{
			StartCoroutine_Auto(DropCash(PickupsIndex));
			Saver.SetInt("CashDrops", Saver.GetInt("CashDrops") + 1);
		}
		// The transition flag keeps repeated calls from starting overlapping sessions.
		if (ProgressRemaining <= 0f && !SessionTransitioning)
		{
			StartCoroutine_Auto(NewSession(true));
		}
	}
	private static void SetGraphicAlpha(Graphic graphic, float alpha)
	{
		// Color is a struct, so the copy is changed and then assigned back.
		Color color = graphic.color;
		color.a = alpha;
		graphic.color = color;
	}
}
