/*
 * Drives the player detail menu and the main panes. ShowPlayer fills the stats view for a position
 * object and, while that position is unsigned, hands off to ShowSign. ShowSign generates candidate
 * recruits on the object once, then prices them into SignNameCosts and SignNameDiamondCosts.
 * SignNew reads those stored prices, so ShowSign must have run for the same VisiblePlayer before a
 * row is signed. The coroutines smooth the displayed points per second and spread score gains over
 * about a second, and UpdatePanes refreshes whichever pane ActivePane names.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public partial class Game : MonoBehaviour {
	/// <summary>
	/// Stores Obj as VisiblePlayer, which ShowSign, SuperstarPresent and SignNew all read, then
	/// switches the menu to its stats view.
	/// </summary>
	public virtual void ShowPlayer(CivObj Obj){
		VisiblePlayer = Obj;
		PlayerMenu.SetActive(true);
		PlayerStatsParent.SetActive(true);
		PlayerSignParent.SetActive(false);
		PlayerSubHeaderStats.SetActive(true);
		PlayerSubHeaderSign.SetActive(false);

		//All
		PlayerHeaderName.text = Obj.name.ToUpper();
		PlayerLevelValue.text = Obj.owned.ToString();
		PlayerImage.sprite = Rows[Obj.id].Image.sprite;
		PlayerAge.text = Obj.age.ToString();
		PlayerWeight.text = ConvertWeight(Obj.weight);
		PlayerHeight.text = ConvertHeight(Obj.height);
		PlayerNameFirst.text = Obj.nameFirst.ToUpper();
		PlayerNameLast.text = Obj.nameLast.ToUpper();
		PlayerSkillValue.text = Obj.statAverage().ToString("F1");

		if(Obj.id == "kicker")
			PlayerSubHeaderTitle.text = Loc.L("PPS");
		else
			PlayerSubHeaderTitle.text = Loc.L("PTS");

		// The stats tab is made non-interactable and dimmed to alpha 0.2 to mark it as the current
		// tab, and the sign tab is restored to full alpha. The sign tab stays hidden for the
		// kicker and for any position with fewer than 5 owned.
		PlayerButtonsStats.interactable = false;
		Color colorActiveButton = PlayerButtonStatsText.color;
		if(Obj.id == "kicker" || Obj.owned < 5){
			PlayerButtonsSign.gameObject.SetActive(false);
		} else {
			PlayerButtonsSign.gameObject.SetActive(true);
		}
		colorActiveButton.a = 0.2f;
		PlayerButtonStatsText.color = colorActiveButton;

		PlayerButtonsSign.interactable = true;
		Color colorInactiveButton = PlayerButtonsSignText.color;
		colorInactiveButton.a = 1;
		PlayerButtonsSignText.color = colorInactiveButton;

		// At 50 owned the lock overlay is removed and tutorials may fire; below that the stats
		// rows stay covered.
		if(Obj.owned >= 50){
			PlayerLockMenu.SetActive(false);
			if(!Saver.GetBoolean("SeenTutorial24"))
				Tutorial(24);
			Tutorial(17);
		} else {
			PlayerLockMenu.SetActive(true);
		}

		//totals
		Super BasePPS = Obj.baseEfficiency();
		PlayerSubHeaderBasePPS.text = BasePPS.ToString();
		PlayerSubHeaderSkill.text = Obj.statAverage().ToString("F1")+"%";
		PlayerSubHeaderTotal.text = Obj.efficiency().ToString();
	
		//player stats
		for(int i = 0; i < 7; i++){ //For each purchasable row in Player Tab
			RowData Row = Rows["PlayerRow"+i];
			if(i < Obj.stats.Length){ //If Player meets requirement for that row

				Row.Row.SetActive(true);
				//Data
				Row.Image.sprite = civData[Obj.stats[i].id].image;
				Row.Name.text = civData[Obj.stats[i].id].name.ToUpper();
				Row.Level.text = Obj.stats[i].Value.ToString();
				Row.ReqAmounts[0].text = StatUpgradeCost(Saver.GetInt("TotalStatUpgrades"), Obj.stats[i].Value).ToString();
				
				string prefix;
				if(Obj.type == "offense")
					prefix = "+";
				else
					prefix = "-";

				// Each stat's share of one percent of the base, e.g. BasePPS 100 with 4 stats
				// gives 100*0.01/4 = 0.25, shown as "+0.25" for offense and "-0.25" otherwise.
				Super statValue = BasePPS * 0.01f / Obj.stats.Length;
				string suffix;
				if(statValue == 0)
					suffix = statValue.ToString();
				else
					suffix = (BasePPS * 0.01f / Obj.stats.Length).ToString();
				Row.PurchaseValueText.text = prefix+suffix+" "+Obj.suffix;
				
				//Affordability
				if(Saver.GetSuper("Cash") >= StatUpgradeCost(Saver.GetInt("TotalStatUpgrades"), Obj.stats[i].Value)){
					Row.PurchaseButton.interactable = true;
					Color colorActive = Row.PurchaseValueText.color;
					colorActive.a = 1;
					Row.PurchaseValueText.color = colorActive;
					Row.ReqAmounts[0].color = SufficientCostColorCash;
				} else {
					Row.PurchaseButton.interactable = false;
					Color colorInactive = Row.PurchaseValueText.color;
					colorInactive.a = 0.5f;
					Row.PurchaseValueText.color = colorInactive;
					Row.ReqAmounts[0].color = InsufficientCostColor;
				}
			} else { //If Player doesn't meet requirement for this row
				Row.Row.SetActive(false);
			}
		}
		
		// An unsigned position hides the stats chrome and goes straight to the sign view.
		if(!Obj.signed){
			PlayerBackdrop.SetActive(false);
			PlayerSubHeader.SetActive(false);
			PlayerButtons.SetActive(false);
			PlayerSignSpacer.SetActive(false);
			ShowSign(VisiblePlayer);
		} else {
			PlayerBackdrop.SetActive(true);
			PlayerSubHeader.SetActive(true);
			PlayerButtons.SetActive(true);
			PlayerSignSpacer.SetActive(true);
		}

		if(PlayerStatsTutorialPrompt){
			PlayerStatsTutorialPrompt = false;
			Tutorial(5);
		}
	}
	/// <summary>
	/// Mirrors ShowPlayer's tab styling with the roles swapped, so the sign tab appears as the
	/// current one.
	/// </summary>
	public virtual void ShowSign(CivObj Obj){
		PlayerStatsParent.SetActive(false);
		PlayerSignParent.SetActive(true);
		PlayerSubHeaderStats.SetActive(false);
		PlayerSubHeaderSign.SetActive(true);
		PlayerLockMenu.SetActive(false);

		PlayerButtonsStats.interactable = true;
		Color colorInactiveButton = PlayerButtonStatsText.color;
		colorInactiveButton.a = 1;
		PlayerButtonStatsText.color = colorInactiveButton;

		PlayerButtonsSign.interactable = false;
		Color colorActiveButton = PlayerButtonsSignText.color;
		colorActiveButton.a = 0.2f;
		PlayerButtonsSignText.color = colorActiveButton;


		//totals
		PlayerSubHeaderBasePPS.text = Obj.baseEfficiency().ToString();
		PlayerSubHeaderSkill.text = Obj.statAverage().ToString("F1")+"%";
		PlayerSubHeaderTotal.text = Obj.efficiency().ToString();

		// Candidates are created only when the array is null, so the same recruits persist across
		// openings until SignNew clears them.
		if(Obj.signableNameFirsts == null){
			Obj.signableNameFirsts = new string[NumberOfSignRows];
			Obj.signableNameLasts = new string[Obj.signableNameFirsts.Length];
			Obj.signableAges = new int[Obj.signableNameFirsts.Length];
			Obj.signableWeights = new int[Obj.signableNameFirsts.Length];
			Obj.signableHeights = new int[Obj.signableNameFirsts.Length];
			Obj.signableOveralls = new float[Obj.signableNameFirsts.Length];
			// The integer Range excludes its maximum, so the picked index lies between 0 and
			// Length-2.
			Obj.signableSuperstar = Random.Range(0, Obj.signableNameFirsts.Length - 1);
			Obj.signableCostScalars = new float[Obj.signableNameFirsts.Length];
			for(int i = 0; i < Obj.signableNameFirsts.Length; i++){
				Obj.signableNameFirsts[i] = GenerateNameFirst(VisiblePlayer);
				Obj.signableNameLasts[i] = GenerateNameLast(VisiblePlayer);
				Obj.signableAges[i] = GenerateAge(VisiblePlayer);
				Obj.signableWeights[i] = GenerateWeight(VisiblePlayer);
				Obj.signableHeights[i] = GenerateHeight(VisiblePlayer);
				// The integer Range(50, 51) always yields 50, so every candidate for a position
				// with none owned has overall 50. Otherwise overalls run from 50 to 59.
				if(Obj.owned == 0)
					Obj.signableOveralls[i] = Random.Range(50, 51);
				else
					Obj.signableOveralls[i] = Random.Range(50, 60);

				// The superstar slot is overwritten with overall 99 and age 19, but only once at
				// least one of the position is owned.
				if(i == Obj.signableSuperstar && SuperstarPresent()){
					Tutorial(16);
					Obj.signableOveralls[i] = 99;
					Obj.signableAges[i] = 19;
				}
				Obj.signableCostScalars[i] = Random.Range(0.8f,1.2f);
			}
		}

		// Both price arrays are rebuilt on every call with the same indices as the sign rows, and
		// SignNew charges from them.
		SignNameCosts	=	new Super[Obj.signableNameFirsts.Length];
		SignNameDiamondCosts	=	new int[SignNameCosts.Length];

		// OwnedIndex counts owned positions on this side, with defense starting one higher. Three
		// owned offense positions give 3, so the base cost below is 20 * growth^2.
		int OwnedIndex;
		List<CivObj> DataList;
		if(Obj.type == "offense"){
			OwnedIndex = 0;
			DataList = offenseData;
		} else {
			OwnedIndex = 1;
			DataList = defenseData;
		}
		foreach(CivObj TheCiv in DataList){
			if(TheCiv.owned > 0)
				OwnedIndex++;
		}

		for(int i = 0; i < Obj.signableNameFirsts.Length; i++){
			RowData CurrentRow = Rows["SignRow"+i];
			CurrentRow.Name.text = Obj.signableNameFirsts[i].ToString().ToUpper();
			CurrentRow.Description.text = Obj.signableNameLasts[i].ToString().ToUpper();
			CurrentRow.AgeValue.text = Obj.signableAges[i].ToString();
			CurrentRow.WeightValue.text = ConvertWeight(Obj.signableWeights[i], false);
			CurrentRow.HeightValue.text = ConvertHeight(Obj.signableHeights[i]);
			if(Obj.owned == 0)
				CurrentRow.LevelValue.text = "1";
			else
				CurrentRow.LevelValue.text = Obj.owned.ToString();

			// Grades by strict thresholds: 99 gives A, 81 gives B, 56 gives D, and 55 or below
			// gives F.
			if(Obj.signableOveralls[i] > 90)
				CurrentRow.OverallValue.text = "A";
			else if(Obj.signableOveralls[i] > 80)
				CurrentRow.OverallValue.text = "B";
			else if(Obj.signableOveralls[i] > 70)
				CurrentRow.OverallValue.text = "C";
			else if(Obj.signableOveralls[i] > 55)
				CurrentRow.OverallValue.text = "D";
			else
				CurrentRow.OverallValue.text = "F";

			// The superstar row is priced in diamonds from a tuned value and checked against
			// Currency instead of Cash.
			if(SuperstarPresent() && i == Obj.signableSuperstar){
				CurrentRow.ReqImages[0].sprite = RowDiamondIcon;

				SignNameDiamondCosts[i]	=	(int)Mathf.Round(Menus.Tune("TuneSuperstarCost"));
				CurrentRow.ReqAmounts[0].text = SignNameDiamondCosts[i].ToString();

				CurrentRow.RowImage.sprite = RowSuperstarSprite;
				if(Mathf.Round(Menus.Tune("TuneSuperstarCost")) <= Saver.GetInt("Currency")){
					CurrentRow.PurchaseButton.interactable = true;
					Color colorActive = CurrentRow.PurchaseValueText.color;
					colorActive.a = 1;
					CurrentRow.PurchaseValueText.color = colorActive;
					CurrentRow.ReqAmounts[0].color = SufficientCostColorDiamonds;
				} else {
					CurrentRow.PurchaseButton.interactable = false;
					Color colorInactive = CurrentRow.PurchaseValueText.color;
					colorInactive.a = 0.5f;
					CurrentRow.PurchaseValueText.color = colorInactive;
					CurrentRow.ReqAmounts[0].color = InsufficientCostColor;
				}
			} else {
				CurrentRow.ReqImages[0].sprite = RowCashIcon;
				CurrentRow.RowImage.sprite = RowSprite;

				Super newCost = 20 * Super.Pow( Menus.Tune("TuneSignBaseCostGrowth"), (OwnedIndex - 1));
				int StatUpgrades = Saver.GetInt("TotalStatUpgrades");
				// Adds one stat upgrade per overall point above 50 for every stat. The upgrade
				// index grows by 3 per step (+1 from StatUpgrades, +2 from (j-50)*2), so an
				// overall of 53 prices upgrades at offsets 0, 3 and 6.
				for(int j = 50; j < Obj.signableOveralls[i]; j++){
					newCost = newCost + (StatUpgradeCost(StatUpgrades + (j - 50) * 2, j) * Obj.stats.Length); //x2 because overalls are 2 stat points
					StatUpgrades++;
				}
				// Randomised by the candidate's 0.8–1.2 scalar and rounded. The kicker costs six
				// times as much, and the result is then passed through Super.Even.
				newCost = Super.Round(newCost * Obj.signableCostScalars[i]);
				if(Obj.id == "kicker"){
					newCost = newCost * 6;
				}
				newCost = Super.Even(newCost);

				SignNameCosts[i]	=	newCost;
				CurrentRow.ReqAmounts[0].text = Super.SuperString(newCost);

				if(newCost <= Saver.GetSuper("Cash")){
					CurrentRow.PurchaseButton.interactable = true;
					Color colorActive = CurrentRow.PurchaseValueText.color;
					colorActive.a = 1;
					CurrentRow.PurchaseValueText.color = colorActive;
					CurrentRow.ReqAmounts[0].color = SufficientCostColorCash;
				} else {
					CurrentRow.PurchaseButton.interactable = false;
					Color colorInactive = CurrentRow.PurchaseValueText.color;
					colorInactive.a = 0.5f;
					CurrentRow.PurchaseValueText.color = colorInactive;
					CurrentRow.ReqAmounts[0].color = InsufficientCostColor;
				}
			}
		}
	}
	/// <summary>
	/// A position only offers a superstar once at least one of it is owned.
	/// </summary>
	public virtual bool SuperstarPresent(){
		return VisiblePlayer.owned > 0; //Superstar exists for position as long as 1 is owned.
	}
	/// <summary>
	/// RowID is the sign row index as text, and int.Parse throws on anything non-numeric.
	/// </summary>
	public virtual void SignNew(string RowID){
		UpgradeSound.Play();
		int RowIndex = int.Parse(RowID);
		VisiblePlayer.nameFirst = VisiblePlayer.signableNameFirsts[RowIndex];
		VisiblePlayer.nameLast = VisiblePlayer.signableNameLasts[RowIndex];
		VisiblePlayer.age = VisiblePlayer.signableAges[RowIndex];
		VisiblePlayer.weight = VisiblePlayer.signableWeights[RowIndex];
		VisiblePlayer.height = VisiblePlayer.signableHeights[RowIndex];

		// Which currency is charged follows the same superstar test ShowSign used, so the stored
		// price of the matching kind is deducted.
		if(SuperstarPresent() && RowIndex == VisiblePlayer.signableSuperstar){
			AddCurrency( -SignNameDiamondCosts[RowIndex] );
			VisiblePlayer.superstar = true;
		} else {
			AddCash( -SignNameCosts[RowIndex] );
			VisiblePlayer.superstar = false;
		}

		// Each stat is set to a random value from the candidate's overall up to 20 above it,
		// truncated to int. An overall of 55 gives roughly 55 to 75.
		for(int i = 0; i < VisiblePlayer.stats.Length; i++)
			VisiblePlayer.stats[i].Value = (int)Random.Range( VisiblePlayer.signableOveralls[RowIndex], VisiblePlayer.signableOveralls[RowIndex] + 20 );
		// Signing only lifts owned from 0 to 1 and never adds beyond that.
		if(VisiblePlayer.owned == 0)
			VisiblePlayer.owned++;
		// Clearing the candidate names makes the next ShowSign generate a fresh set.
		VisiblePlayer.signableNameFirsts = null;
		VisiblePlayer.signed = true;

		ShowPlayer(VisiblePlayer);
		Tutorial(4);
		// On the first ever signing, the flag is saved and the player menu is closed, going back a
		// panel if menu element 19 is open.
		if(!Saver.GetBoolean("SignedAPlayerBefore")){
			Saver.Set("SignedAPlayerBefore", true);
			if(Menu.Element[19].activeSelf){
				Menu.BackPanel();
			}
			PlayerMenu.SetActive(false);
		}
		SaveGame();
		UpdatePanes();
	}
	/// <summary>
	/// Toggles the second notification object every 5 seconds, forever.
	/// </summary>
	public virtual IEnumerator FlashNotifications(){
		while (true)
		{
			yield return new WaitForSeconds(5.0f);
			if(Menu.Notifications[1].activeSelf){
				Menu.Notifications[1].SetActive(false);
			} else {
				Menu.Notifications[1].SetActive(true);
			}
		}
	}
	/// <summary>
	/// Every half second, smooths the display toward the previous tick's kick points and then rolls
	/// the counters. The shown value therefore lags one tick behind KickPointsThisTick.
	/// </summary>
	public virtual IEnumerator QuarterTick(){
		while (true)
		{
			StartCoroutine(SmoothKicks(KickPointsLastTick));
			KickPointsLastTick = KickPointsThisTick;
			KickPointsThisTick = 0;
			yield return new WaitForSeconds(0.5f);
		}
	}
	/// <summary>
	/// Moves the displayed rate halfway toward Target, then snaps to Target after 0.25 seconds,
	/// inside the 0.5 second tick.
	/// </summary>
	public virtual IEnumerator SmoothKicks(Super Target){
		SmoothKicksPerSecond = Super.Lerp(SmoothKicksPerSecond, Target, 0.5f);
		PerformancePPS.text = (SmoothKicksPerSecond + YourPointsThisTick).ToString();
		OffenseHeaderValue.text = PerformancePPS.text + " "+Loc.L("PPS");

		yield return new WaitForSeconds(0.25f);
		SmoothKicksPerSecond = Target;
		PerformancePPS.text = (SmoothKicksPerSecond + YourPointsThisTick).ToString();
		OffenseHeaderValue.text = PerformancePPS.text + " "+Loc.L("PPS");

	}
	/// <summary>
	/// Spreads PointsThisTick over about one second of frames, adding PointsThisTick * deltaTime
	/// each frame. IsYou routes points through AddPoints; otherwise they go to ScoreOpp, and during
	/// play ScoreOpp is clamped at zero.
	/// </summary>
	public virtual IEnumerator SmoothPoints(bool IsYou, Super PointsThisTick){
		Super PointsToAdd		= 0;
		Super PointsAdded	= 0;
		for(float t = 0.0f; t < 1.0f; t += Time.deltaTime){
			PointsToAdd += PointsThisTick * Time.deltaTime;
			if(PointsToAdd >= 1.0f || PointsToAdd <= 1.0f){
				if(IsYou){
					AddPoints(PointsToAdd);
				} else {
					if(InGame)
						ScoreOpp = Super.Clamp(ScoreOpp + PointsToAdd, 0, Mathf.Infinity);
				}
				UpdateScore();
				PointsAdded += PointsToAdd;
				PointsToAdd = 0;
			}

			yield return null;
		}
		// Adds any shortfall left after the frame loop, so the total reaches PointsThisTick.
		if(PointsThisTick > PointsAdded){
			if(IsYou){
				AddPoints(PointsThisTick - PointsAdded);
			} else {
				ScoreOpp += PointsThisTick - PointsAdded;
			}
			UpdateScore();
			yield return null;
		}
	}
	/// <summary>
	/// During play, the score is clamped at zero. Outside play the points instead reduce
	/// ProgressRemaining, also clamped at zero, unless SeenThisGame is set.
	/// </summary>
	public virtual void AddPoints(Super PointsToAdd){
		if(InGame){
			ScoreYou = Super.Clamp(ScoreYou + PointsToAdd, 0, Mathf.Infinity);
		} else {
			if(!Saver.GetBoolean("SeenThisGame"))
				ProgressRemaining = Super.Clamp(ProgressRemaining - PointsToAdd, 0, Mathf.Infinity);
		}
	}
	/// <summary>
	/// Counts signed positions on both sides and grants the fullTeam achievement at 100 once every
	/// position is signed.
	/// </summary>
	public virtual void UpdatePanes(){
		UpdateScore();

		int NumberSigned = 0;
		foreach(CivObj Obj in offenseData){
			if(Obj.signed)
				NumberSigned++;
		}

		foreach(CivObj Obj in defenseData){
			if(Obj.signed)
				NumberSigned++;
		}
		if(NumberSigned == offenseData.Count + defenseData.Count)
			Menu.Achievement("fullTeam", 100);


		// Offense rows unlock over time: a row stays hidden while TotalWeek()+1 < positionIndex*2,
		// so positionIndex 3 needs TotalWeek() of at least 5. The first row always shows, and the
		// row after the kicker shows once more than one kicker is owned.
		CivObj PreviousCiv;
		if(ActivePane == "Offense"){
			PreviousCiv = null;
			foreach(CivObj Obj in offenseData){
				if(PreviousCiv != null && PreviousCiv.owned > 1 && PreviousCiv.id == "kicker"){
					Rows[Obj.id].Row.SetActive(true);
					UpdatePurchaseRow(Obj);
				} else if(PreviousCiv != null && TotalWeek() + 1 < Obj.positionIndex * 2){
					Rows[Obj.id].Row.SetActive(false);
				} else {
					Rows[Obj.id].Row.SetActive(true);
					UpdatePurchaseRow(Obj);
				}
				PreviousCiv = Obj;
			}
		}
		else if(ActivePane == "Defense"){
			DefenseHeaderValue.text = "-"+CalculateDefense().ToString()+" "+Loc.L("OPPS");
			PreviousCiv = null;
			foreach(CivObj Obj in defenseData){
				// Defense uses the same schedule, shifted later by DefenseAllowedWeek.
				if(PreviousCiv != null && TotalWeek() + 1 - DefenseAllowedWeek < Obj.positionIndex * 2){
					Rows[Obj.id].Row.SetActive(false);
				} else {
					Rows[Obj.id].Row.SetActive(true);
					UpdatePurchaseRow(Obj);
				}
				PreviousCiv = Obj;
			}
		}
		else if(ActivePane == "Store"){
			UpdateStore();
		}
		else if(ActivePane == "Profile"){
			UpdateStore();
		}
		else if(ActivePane == "Stadium"){
			UpdateStore();
			// Rows below NumberOfStadiumUpgrades are cash stadium upgrades, and the rest are
			// diamond ball textures indexed from zero.
			for(int i = 0; i < NumberOfStadiumUpgrades + BallTextures.Length; i++){
				RowData CurrentRow = Rows["StadiumRow"+i];
				if(i < NumberOfStadiumUpgrades){
					Super Cost = StadiumCost(i);
					CurrentRow.ReqAmounts[0].text = Super.SuperString(Cost);
					if(Saver.GetBoolean("StadiumStadiumRow"+i)){
						CurrentRow.PurchaseButton.gameObject.SetActive(false);
					} else {
						CurrentRow.PurchaseButton.gameObject.SetActive(true);
						if(Saver.GetSuper("Cash") >= Cost){
							CurrentRow.PurchaseButton.interactable = true;
							Color colorActive = CurrentRow.PurchaseValueText.color;
							colorActive.a = 1;
							CurrentRow.PurchaseValueText.color = colorActive;
							CurrentRow.ReqAmounts[0].color = SufficientCostColorCash;
						} else {
							CurrentRow.PurchaseButton.interactable = false;
							Color colorInactive = CurrentRow.PurchaseValueText.color;
							colorInactive.a = 0.5f;
							CurrentRow.PurchaseValueText.color = colorInactive;
							CurrentRow.ReqAmounts[0].color = InsufficientCostColor;
						}
					}
					// The upgrade at index i shows +(2i+1)% PPS, e.g. index 2 shows +5%.
					CurrentRow.Description.text = "+"+(i*2+1)+"% "+Loc.L("PPS");
					CurrentRow.PurchaseValueText.text = Loc.L("Get").ToUpper();
				} else {
					int Cost = BallCost(i - NumberOfStadiumUpgrades);
					CurrentRow.ReqAmounts[0].text = ToUnit(Cost);
					CurrentRow.ReqImages[0].sprite = RowDiamondIcon;
					CurrentRow.Description.text = "";
					Color colorText = CurrentRow.PurchaseValueText.color;
					colorText.a = 1;
					CurrentRow.PurchaseValueText.color = colorText;
					// && binds before ||, so a ball shows Use when it is owned, when it is the
					// last ball and ProPack is set, or when it is ball 0.
					if(Saver.GetBoolean("BallOwned"+(i - NumberOfStadiumUpgrades)) || (Saver.GetBoolean("ProPack") && i == NumberOfStadiumUpgrades + BallTextures.Length - 1 || i-NumberOfStadiumUpgrades == 0)){ //Owned or Use (Propack because there is an inexplicable bug)
						CurrentRow.PurchaseValueText.text = Loc.L("Use").ToUpper();
						CurrentRow.PurchaseButton.interactable = true;
						CurrentRow.ReqAmounts[0].gameObject.SetActive(false);
						CurrentRow.ReqImages[0].gameObject.SetActive(false);
					} else { //Purchase
						CurrentRow.PurchaseValueText.text = Loc.L("Get").ToUpper();
						CurrentRow.ReqAmounts[0].gameObject.SetActive(true);
						CurrentRow.ReqImages[0].gameObject.SetActive(true);
						if(Saver.GetInt("Currency") >= Cost){
							CurrentRow.PurchaseButton.interactable = true;
							Color colorActive = CurrentRow.PurchaseValueText.color;
							colorActive.a = 1;
							CurrentRow.PurchaseValueText.color = colorActive;
							CurrentRow.ReqAmounts[0].color = SufficientCostColorDiamonds;
						} else {
							CurrentRow.PurchaseButton.interactable = false;
							Color colorInactive = CurrentRow.PurchaseValueText.color;
							colorInactive.a = 0.5f;
							CurrentRow.PurchaseValueText.color = colorInactive;
							CurrentRow.ReqAmounts[0].color = InsufficientCostColor;
						}
					}
					// The last ball row is hidden entirely without ProPack.
					if(!Saver.GetBoolean("ProPack") && i == NumberOfStadiumUpgrades + BallTextures.Length - 1)
						CurrentRow.Row.SetActive(false);
					else
						CurrentRow.Row.SetActive(true);
				}	
			}
		}
	}
}
