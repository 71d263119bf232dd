using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class Game : MonoBehaviour
{
	// Crew coroutines, over their generator classes.
	public virtual IEnumerator CheckCrew()
	{
		return new CheckCrewGenerator(this).GetEnumerator();
	}

	public virtual IEnumerator CrewAdvance(int WeeklyEarned, int CareerEarned)
	{
		return new CrewAdvanceGenerator(WeeklyEarned, CareerEarned, this).GetEnumerator();
	}

	public virtual IEnumerator CrewUnfilled()
	{
		return new CrewUnfilledGenerator(this).GetEnumerator();
	}

	public virtual IEnumerator SearchCrew()
	{
		return new SearchCrewGenerator(this).GetEnumerator();
	}

	public virtual IEnumerator JoinCrew(int Index)
	{
		return new JoinCrewRoutine(Index, this).GetEnumerator();
	}

	public virtual IEnumerator CrewCreate()
	{
		return new CrewCreateRoutine(this).GetEnumerator();
	}

	public virtual IEnumerator CrewLeave()
	{
		return new CrewLeaveRoutine(this).GetEnumerator();
	}

	public virtual IEnumerator CrewKick(int Index)
	{
		return new CrewKickRoutine(Index, this).GetEnumerator();
	}

	public virtual IEnumerator CheckChat()
	{
		return new CheckChatRoutine(this).GetEnumerator();
	}

	public virtual IEnumerator ChatRefresh()
	{
		return new ChatRefreshRoutine(this).GetEnumerator();
	}

	public virtual IEnumerator CrewSendMessage()
	{
		return new CrewSendMessageRoutine(this).GetEnumerator();
	}

	public virtual IEnumerator ShowCrewBoards(int List)
	{
		return new ShowCrewBoardsRoutine(List, this).GetEnumerator();
	}

	int JoinCrewRowCount = 10;
	int CrewBoardsRowCount = 12;
	int ReReportCountdown;
	IEnumerator JoinCrewScroller;

	/// <summary>
	/// Builds the crew screens' rows from their templates (each template is row 0, the others are
	/// its copies under the same parent; the join rows hidden until crews are listed), the icon
	/// list with its chooser, and hooks the join, kick and icon buttons.
	/// </summary>
	public virtual void CrewStart()
	{
		GameObject[] rows = CopyRows(CrewJoinRow, JoinCrewRowCount);
		JoinCrewRows = rows;
		JoinCrewTops = RowTexts(rows, "CrewJoinTop");
		JoinCrewTops2 = RowTexts(rows, "CrewJoinTop2");
		JoinCrewNames = RowTexts(rows, "CrewJoinName");
		JoinCrewTags = RowTexts(rows, "CrewJoinTag");
		JoinCrewMembers = RowTexts(rows, "CrewJoinMembers");
		JoinCrewCareer = RowTexts(rows, "CrewJoinCareer");
		JoinCrewWeekly = RowTexts(rows, "CrewJoinWeekly");
		JoinCrewIcons = new Image[rows.Length];
		for (int i = 0; i < rows.Length; i++)
		{
			rows[i].SetActive(false);
			JoinCrewIcons[i] = (Image)rows[i].transform.Find("CrewJoinIcon").GetComponent(typeof(Image));
			Menus.AddButtonListener((Button)rows[i].GetComponent(typeof(Button)), index => StartCoroutine_Auto(JoinCrew(index)), i);
		}

		rows = CopyRows(CrewMineMembersRow, CrewMembersLimit);
		CrewMineMemberRows = new Image[rows.Length];
		for (int i = 0; i < rows.Length; i++)
			CrewMineMemberRows[i] = (Image)rows[i].GetComponent(typeof(Image));
		CrewMineMembersNames = RowTexts(rows, "CrewMineMembersName");
		CrewMineMembersWeekly = RowTexts(rows, "CrewMineMembersWeekly");
		CrewMineMembersCareer = RowTexts(rows, "CrewMineMembersCareer");

		rows = CopyRows(CrewBoardsMenu.transform.Find("CrewBoardsRow").gameObject, CrewBoardsRowCount);
		CrewBoardsRows = rows;
		CrewBoardsNumbers = RowTexts(rows, "CrewBoardsNumber");
		CrewBoardsNames = RowTexts(rows, "CrewBoardsName");
		CrewBoardsTags = RowTexts(rows, "CrewBoardsTag");
		CrewBoardsValues = RowTexts(rows, "CrewBoardsValue");
		CrewBoardsIcons = new Image[rows.Length];
		CrewBoardsValueBoxes = new Image[rows.Length];
		for (int i = 0; i < rows.Length; i++)
		{
			CrewBoardsIcons[i] = (Image)rows[i].transform.Find("CrewBoardsIcon").GetComponent(typeof(Image));
			CrewBoardsValueBoxes[i] = (Image)rows[i].transform.Find("CrewBoardsValueBox").GetComponent(typeof(Image));
		}

		rows = CopyRows(CrewKickMenu.transform.Find("CrewKickMember").gameObject, CrewMembersLimit);
		CrewKickButtons = new Button[rows.Length];
		CrewKickButtonTexts = new Text[rows.Length];
		for (int i = 0; i < rows.Length; i++)
		{
			CrewKickButtons[i] = (Button)rows[i].GetComponent(typeof(Button));
			CrewKickButtonTexts[i] = (Text)rows[i].GetComponentsInChildren(typeof(Text), true)[0];
			Menus.AddButtonListener(CrewKickButtons[i], index => StartCoroutine_Auto(CrewKick(index)), i);
		}

		// The icons are the placeholders CrewIcon0, CrewIcon1, ... that ship in Resources.
		CrewIcons = new List<Sprite>();
		for (Sprite icon = (Sprite)Resources.Load("CrewIcon0", typeof(Sprite)); icon != null; icon = (Sprite)Resources.Load("CrewIcon" + CrewIcons.Count.ToString(), typeof(Sprite)))
			CrewIcons.Add(icon);
		rows = CopyRows(CrewChooseIconButton, CrewIcons.Count);
		for (int i = 0; i < rows.Length; i++)
		{
			((Image)rows[i].GetComponent(typeof(Image))).sprite = CrewIcons[i];
			Menus.AddButtonListener((Button)rows[i].GetComponent(typeof(Button)), ChooseCrewIcon, i);
		}
		ChooseCrewIcon(0);

		CrewMineMessageRect = (RectTransform)CrewMineMessage.GetComponent(typeof(RectTransform));
		CrewMineMessageRect2 = (RectTransform)CrewMineMessage2.GetComponent(typeof(RectTransform));
		CrewCreateRequirement.text = Loc.L("Requires").ToUpper() + " " + CrewReq.ToString() + " " + Loc.L("Diamonds").ToUpper();
		ChangeNotInCrewCategory("0");
	}

	/// <summary>
	/// The template and Count - 1 copies of it beside it, named after it with their index.
	/// </summary>
	GameObject[] CopyRows(GameObject Template, int Count)
	{
		GameObject[] rows = new GameObject[Count];
		string name = Template.name;
		for (int i = 0; i < Count; i++)
		{
			rows[i] = i == 0 ? Template : (GameObject)Instantiate(Template);
			if (i > 0)
			{
				rows[i].transform.SetParent(Template.transform.parent);
				rows[i].transform.localScale = Vector3.one;
			}
			rows[i].name = name + i.ToString();
		}
		return rows;
	}

	static Text[] RowTexts(GameObject[] Rows, string Child)
	{
		Text[] texts = new Text[Rows.Length];
		for (int i = 0; i < Rows.Length; i++)
			texts[i] = (Text)Rows[i].transform.Find(Child).GetComponent(typeof(Text));
		return texts;
	}

	void ChooseCrewIcon(int Index)
	{
		CrewCreateIconIndex = Index;
		CrewCreateIconImage.sprite = CrewIcons[Index];
		CrewChooseIconMenu.SetActive(false);
	}

	Sprite CrewIcon(int Index)
	{
		return CrewIcons[Mathf.Clamp(Index, 0, CrewIcons.Count - 1)];
	}

	/// <summary>
	/// Each second: the crew timers, the conquest countdown, and sending again a CrewAdvance that
	/// failed, once a minute.
	/// </summary>
	public virtual void CrewTick()
	{
		TimeSinceLastCrewButton++;
		LastCrewChatUpdate++;
		LastConquestBoardUpdate++;
		LastCareerBoardUpdate++;
		// The weekly conquest ends at midnight starting Monday, on the server's clock.
		DateTime now = Menu.ServerTime();
		DateTime end = now.Date.AddDays(((int)DayOfWeek.Monday - (int)now.DayOfWeek + 7) % 7);
		if (end <= now)
			end = end.AddDays(7);
		ConquestSecondsRemaining = (int)end.Subtract(now).TotalSeconds;
		CrewBoardsConquestEnds.text = Loc.L("Ends in").ToUpper() + " " + SecondsToUnit(ConquestSecondsRemaining, false);
		if (ReReportWeekly == 0 && ReReportCareer == 0)
			return;
		ReReportCountdown--;
		if (ReReportCountdown > 0)
			return;
		int weekly = ReReportWeekly;
		int career = ReReportCareer;
		ReReportWeekly = 0;
		ReReportCareer = 0;
		StartCoroutine_Auto(CrewAdvance(weekly, career));
	}

	/// <summary>
	/// Keeps medals and trophies that the server did not take, to send again within a minute.
	/// </summary>
	public virtual void CrewAdvanceFailed(int Weekly, int Career)
	{
		ReReportWeekly += Weekly;
		ReReportCareer += Career;
		ReReportCountdown = 60;
	}

	// The server's replies hold crews and messages in these layouts; names, tags, mottos and
	// messages are URL-escaped, so they never hold a separator:
	//   <crew>:     ID|Name|Tag|Icon|Motto|InviteCode|IsPrivate(1/0)|Weekly|Career|FoundingDate|
	//               IndexAdmin|IndexYou|Members, Members being "Name,ID,Weekly,Career" joined by ';'
	//               (IndexYou is -1 when the asking device is not a member)
	//   crew list:  <crew> entries joined by '!', "" when empty
	//   <messages>: "Name,Text" entries joined by '|', "" when none
	/// <summary>
	/// Reads one crew; null when the text is not in the layout.
	/// </summary>
	Crew ParseCrew(string Text)
	{
		string[] fields = Text.Split('|');
		Crew crew = new Crew();
		int isPrivate;
		if (fields.Length != 13 || !int.TryParse(fields[0], out crew.ID) || !int.TryParse(fields[3], out crew.Icon)
			|| !int.TryParse(fields[6], out isPrivate) || !int.TryParse(fields[7], out crew.Weekly)
			|| !int.TryParse(fields[8], out crew.Career) || !int.TryParse(fields[10], out crew.IndexAdmin)
			|| !int.TryParse(fields[11], out crew.IndexYou))
			return null;
		crew.Name = Menus.NUnEscapeURL(fields[1]);
		crew.Tag = Menus.NUnEscapeURL(fields[2]);
		crew.Motto = Menus.NUnEscapeURL(fields[4]);
		crew.InviteCode = fields[5];
		crew.IsPrivate = isPrivate == 1;
		crew.FoundingDate = fields[9];
		string[] members = fields[12] == string.Empty ? new string[0] : fields[12].Split(';');
		crew.Members = new CrewMember[members.Length];
		for (int i = 0; i < members.Length; i++)
		{
			string[] parts = members[i].Split(',');
			CrewMember member = new CrewMember();
			if (parts.Length != 4 || !int.TryParse(parts[1], out member.ID) || !int.TryParse(parts[2], out member.Weekly) || !int.TryParse(parts[3], out member.Career))
				return null;
			member.Name = Menus.NUnEscapeURL(parts[0]);
			crew.Members[i] = member;
		}
		if (crew.IndexAdmin < 0 || crew.IndexAdmin >= members.Length || crew.IndexYou >= members.Length)
			return null;
		crew.AdminName = crew.Members[crew.IndexAdmin].Name;
		crew.IsAdmin = crew.IndexYou == crew.IndexAdmin;
		return crew;
	}

	/// <summary>
	/// Reads your crew into YourCrew and the save.
	/// </summary>
	public virtual bool ParseYourCrew(string Text)
	{
		Crew crew = ParseCrew(Text);
		if (crew == null)
			return false;
		YourCrew = crew;
		CrewMembers = crew.Members.Length;
		Saver.Set("CrewID", crew.ID);
		Saver.Set("CrewName", crew.Name);
		Saver.Set("CrewTag", crew.Tag);
		Saver.Set("CrewIcon", crew.Icon);
		Saver.Set("CrewInviteCode", crew.InviteCode);
		Saver.Set("CrewMembers", CrewMembers);
		Saver.Save();
		return true;
	}

	/// <summary>
	/// Reads a crew list into ParsedUnfilledCrew.
	/// </summary>
	public virtual bool ParseUnfilled(string Text)
	{
		ParsedUnfilledCrew = new List<Crew>();
		if (Text == string.Empty)
			return true;
		foreach (string entry in Text.Split('!'))
		{
			Crew crew = ParseCrew(entry);
			if (crew == null)
				return false;
			ParsedUnfilledCrew.Add(crew);
		}
		return true;
	}

	/// <summary>
	/// Adds the chat lines in Text and shows the latest ones, oldest first.
	/// </summary>
	public virtual void CrewShowMessages(string Text)
	{
		if (CrewChatPlayers == null)
		{
			CrewChatPlayers = new List<string>();
			CrewChatMessages = new List<string>();
		}
		if (CrewChatMessageObjects == null)
			CrewChatMessageObjects = new List<Text>();
		if (Text != string.Empty)
		{
			foreach (string entry in Text.Split('|'))
			{
				string[] parts = entry.Split(',');
				if (parts.Length != 2)
					continue;
				CrewChatPlayers.Add(Menus.NUnEscapeURL(parts[0]));
				CrewChatMessages.Add(Menus.NUnEscapeURL(parts[1]));
			}
		}
		int shown = Math.Min(CrewChatMessages.Count, 50);
		while (CrewChatMessageObjects.Count < shown)
		{
			GameObject line = (GameObject)Instantiate(CrewChatMessageObject);
			line.transform.SetParent(CrewChatMessageObject.transform.parent);
			line.transform.localScale = Vector3.one;
			CrewChatMessageObjects.Add((Text)line.GetComponent(typeof(Text)));
		}
		CrewChatMessageObject.SetActive(false);
		int first = CrewChatMessages.Count - shown;
		for (int i = 0; i < CrewChatMessageObjects.Count; i++)
		{
			CrewChatMessageObjects[i].gameObject.SetActive(i < shown);
			if (i < shown)
				CrewChatMessageObjects[i].text = CrewChatPlayers[first + i].ToUpper() + ": " + CrewChatMessages[first + i];
		}
	}

	/// <summary>
	/// Shows your crew; the creation cost is charged here, once, after a crew was created.
	/// </summary>
	public virtual void InCrew()
	{
		if (NeedToSubtractCost)
		{
			NeedToSubtractCost = false;
			AddCurrency(-CrewReq);
		}
		CrewLoadingWheel.SetActive(false);
		CrewOutMenu.SetActive(false);
		CrewInMenu.SetActive(true);
		CrewMineName.text = YourCrew.Name.ToUpper();
		CrewMineTag.text = YourCrew.Tag.ToUpper();
		CrewMineIcon.sprite = CrewIcon(YourCrew.Icon);
		CrewMineShowMotto();
		CrewMineDescription.text = Loc.L("Coach").ToUpper() + ": " + YourCrew.AdminName.ToUpper();
		CrewMineMembersValue.text = YourCrew.Members.Length.ToString() + "/" + CrewMembersLimit.ToString();
		CrewMineInviteCodeValue.text = YourCrew.InviteCode;
		CrewMineWeekly.text = ToUnit(YourCrew.Weekly);
		CrewMineCareer.text = ToUnit(YourCrew.Career);
		CrewMineProductionValue.text = "+" + CrewBonusPercentage.ToString() + "%";
		CrewMineProductionFormula.text = Loc.L("Cash pickups").ToUpper();
		for (int i = 0; i < CrewMineMemberRows.Length; i++)
		{
			bool member = i < YourCrew.Members.Length;
			CrewMineMemberRows[i].gameObject.SetActive(member);
			if (!member)
				continue;
			CrewMineMembersNames[i].text = YourCrew.Members[i].Name.ToUpper();
			CrewMineMembersWeekly[i].text = ToUnit(YourCrew.Members[i].Weekly);
			CrewMineMembersCareer[i].text = ToUnit(YourCrew.Members[i].Career);
			CrewMineMemberRows[i].color = i == YourCrew.IndexYou ? SufficientCostColorCash : Color.white;
		}
		CrewMineKickButton.gameObject.SetActive(YourCrew.IsAdmin && YourCrew.Members.Length > 1);
		CrewMineMottoButton.gameObject.SetActive(YourCrew.IsAdmin);
		for (int i = 0; i < CrewKickButtons.Length; i++)
		{
			CrewKickButtons[i].gameObject.SetActive(i < YourCrew.Members.Length && i != YourCrew.IndexAdmin);
			if (i < YourCrew.Members.Length)
				CrewKickButtonTexts[i].text = YourCrew.Members[i].Name.ToUpper();
		}
		ChangeInCrewCategory(InCrewCategory.ToString());
	}

	/// <summary>
	/// Fills the join rows with crews, remembers them, and scrolls the names too long for a row.
	/// </summary>
	public virtual void ListJoinableCrews(List<Crew> Crews, bool Searched)
	{
		if (Crews == null)
			Crews = new List<Crew>();
		ViewingSearchResults = Searched;
		ListedCrews = Crews;
		if (Searched)
			SearchedCrews = Crews;
		else
			UnfilledCrews = Crews;
		CrewLoadingWheel.SetActive(false);
		CrewInMenu.SetActive(false);
		CrewOutMenu.SetActive(true);
		CrewSearchCancelButton.interactable = Searched;
		for (int i = 0; i < JoinCrewRows.Length; i++)
		{
			JoinCrewRows[i].SetActive(i < Crews.Count);
			if (i >= Crews.Count)
				continue;
			Crew crew = Crews[i];
			JoinCrewTops[i].text = crew.Name.ToUpper();
			JoinCrewTops2[i].text = JoinCrewTops[i].text;
			JoinCrewNames[i].text = crew.Motto;
			JoinCrewTags[i].text = crew.Tag.ToUpper();
			JoinCrewIcons[i].sprite = CrewIcon(crew.Icon);
			JoinCrewMembers[i].text = crew.Members.Length.ToString() + "/" + CrewMembersLimit.ToString();
			JoinCrewCareer[i].text = ToUnit(crew.Career);
			JoinCrewWeekly[i].text = ToUnit(crew.Weekly);
		}
		if (JoinCrewScroller != null)
			StopCoroutine(JoinCrewScroller);
		JoinCrewScroller = new ListJoinableCrewsGenerator(this).GetEnumerator();
		StartCoroutine_Auto(JoinCrewScroller);
	}

	/// <summary>
	/// Fills the board rows and remembers the board and your rank. A board holds the top crews,
	/// then, when your crew ranks below them, the crew above yours and yours.
	/// </summary>
	public virtual void ShowBoards(List<Crew> Crews, int Rank)
	{
		if (Crews == null)
			Crews = new List<Crew>();
		if (BoardToShow == 0)
		{
			LastConquestMessage = Crews;
			LastConquestRank = Rank;
		}
		else
		{
			LastCareerMessage = Crews;
			LastCareerRank = Rank;
		}
		TopCrews = Crews;
		CrewLoadingWheel.SetActive(false);
		CrewInMenu.SetActive(true);
		CrewMineMenu.SetActive(false);
		CrewChatMenu.SetActive(false);
		CrewBoardsMenu.SetActive(true);
		CrewBoardsWeeklyBanner.SetActive(BoardToShow == 0);
		CrewBoardsCareerBanner.SetActive(BoardToShow == 1);
		for (int i = 0; i < CrewBoardsWeeklyPrizeAmounts.Length; i++)
			CrewBoardsWeeklyPrizeAmounts[i].text = Mathf.Round(Menus.Tune("TuneWeeklyPrize" + (i + 1).ToString())).ToString();
		for (int i = 0; i < CrewBoardsRows.Length; i++)
		{
			CrewBoardsRows[i].SetActive(i < Crews.Count);
			if (i >= Crews.Count)
				continue;
			Crew crew = Crews[i];
			int number = Rank > Crews.Count && i >= Crews.Count - 2 ? Rank - (Crews.Count - 1 - i) : i + 1;
			CrewBoardsNumbers[i].text = number.ToString();
			CrewBoardsNames[i].text = crew.Name.ToUpper();
			CrewBoardsTags[i].text = crew.Tag.ToUpper();
			CrewBoardsIcons[i].sprite = CrewIcon(crew.Icon);
			CrewBoardsValues[i].text = ToUnit(BoardToShow == 0 ? crew.Weekly : crew.Career);
			CrewBoardsValueBoxes[i].sprite = BoardToShow == 0 ? CrewBoardsWeeklyBox : CrewBoardsCareerBox;
			CrewBoardsNames[i].color = crew.ID == Saver.GetInt("CrewID") ? SufficientCostColorCash : Color.white;
		}
	}

	public virtual void CrewMineShowMotto()
	{
		CrewMineMessage.text = YourCrew.Motto;
		CrewMineMessage2.text = YourCrew.Motto;
	}

	/// <summary>
	/// The tabs out of a crew: 0 joins a crew, 1 creates one.
	/// </summary>
	public virtual void ChangeNotInCrewCategory(string Tab)
	{
		CrewCategory = int.Parse(Tab);
		CrewJoinMenu.SetActive(CrewCategory == 0);
		CrewCreateMenu.SetActive(CrewCategory == 1);
		for (int i = 0; i < CrewOutTabs.Length; i++)
			CrewOutTabs[i].interactable = i != CrewCategory;
		if (CrewCategory == 1)
			CrewCheckName();
	}

	/// <summary>
	/// The tabs in a crew: 0 your crew, 1 the boards (pressed again, it turns between the weekly
	/// and the career board), 2 the chat.
	/// </summary>
	public virtual void ChangeInCrewCategory(string Tab)
	{
		int tab = int.Parse(Tab);
		if (tab == 1 && InCrewCategory == 1 && CrewBoardsMenu.activeSelf)
			BoardToShow = 1 - BoardToShow;
		InCrewCategory = tab;
		for (int i = 0; i < CrewInTabs.Length; i++)
			CrewInTabs[i].interactable = i != tab || tab == 1;
		CrewMineMenu.SetActive(tab == 0);
		if (tab != 1)
			CrewBoardsMenu.SetActive(false);
		if (tab != 2)
			CrewChatMenu.SetActive(false);
		if (tab == 1)
			StartCoroutine_Auto(ShowCrewBoards(BoardToShow));
		else if (tab == 2)
			StartCoroutine_Auto(CheckChat());
	}

	public virtual void SearchCrewCancel()
	{
		CrewSearchInput.text = string.Empty;
		ListJoinableCrews(UnfilledCrews, false);
	}

	public virtual void CrewLeaveButtonEvent()
	{
		StartCoroutine_Auto(CrewLeave());
	}

	/// <summary>
	/// A crew name takes 3 to 20 letters, digits or spaces; creating also needs CrewReq diamonds.
	/// </summary>
	public virtual void CrewCheckName()
	{
		string name = CrewCreateName.text.Trim();
		CrewNameApproved = name.Length >= 3 && name.Length <= 20 && OnlyLettersAndDigits(name, true);
		CrewCreateNameError.text = CrewNameApproved ? string.Empty : Loc.L("3 to 20 letters or digits").ToUpper();
		CrewCheckTag();
	}

	/// <summary>
	/// A tag takes 2 to 4 letters or digits.
	/// </summary>
	public virtual void CrewCheckTag()
	{
		string tag = CrewCreateTag.text.Trim();
		CrewTagApproved = tag.Length >= 2 && tag.Length <= 4 && OnlyLettersAndDigits(tag, false);
		CrewCreateTagError.text = CrewTagApproved ? string.Empty : Loc.L("2 to 4 letters or digits").ToUpper();
		CrewCreateIconTag.text = tag.ToUpper();
		CrewCreateButton.interactable = CrewNameApproved && CrewTagApproved && Saver.GetInt("Currency") >= CrewReq;
	}

	/// <summary>
	/// An invite code is six letters or digits.
	/// </summary>
	public virtual void CrewCheckSearchCode()
	{
		string code = CrewSearchInput.text.Trim();
		CrewSearchButton.interactable = code.Length == 6 && OnlyLettersAndDigits(code, false);
		CrewSearchCancelButton.interactable = ViewingSearchResults || code != string.Empty;
	}

	static bool OnlyLettersAndDigits(string Text, bool Spaces)
	{
		foreach (char c in Text)
			if (!char.IsLetterOrDigit(c) && !(Spaces && c == ' '))
				return false;
		return true;
	}

	public virtual void CrewFormatError(string Code)
	{
		Menu.Popup(Loc.L("Error") + " " + Code);
		CrewLoadingWheel.SetActive(false);
	}

	public virtual void CrewConnectionError()
	{
		Menu.Popup(Loc.L("errorServer"));
		CrewLoadingWheel.SetActive(false);
	}
}
