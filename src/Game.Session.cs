/*
 * Two hand-written coroutine state machines on Game drive the session flow. One pays out a
 * collected cash pickup and animates it flying to the corner of the screen. The other advances the
 * practice and week counters held in Saver, slides the practice boxes to their new slots, and,
 * once the seventh slot is reached, shows the versus screen while an opponent request runs before
 * handing the reply to StartMatch. Each MoveNext resumes from the value in _state that
 * YieldDefault or Yield stored on the previous call, and state 1 means finished.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using UnityEngine;

public partial class Game : MonoBehaviour
{
	internal sealed partial class CountPickupGenerator : GenericGenerator<object>
	{
		/// <summary>
		/// Each MoveNext call is one frame: state 0 pays out and sets up the flight, state 2
		/// advances the flight, and state 1 returns false forever after.
		/// </summary>
		[Serializable]
		internal sealed class CollectPickupEnumerator : GenericGeneratorEnumerator<object>, IEnumerator
		{
			/// <summary>
			/// Payout before random jitter, with the skill, doubler and crew multipliers applied.
			/// </summary>
			internal Super totalAmount;

			internal Super cashAmount;

			internal Transform pickup;

			internal Vector3 screenPosition;

			internal Vector3 pickupScale;

			internal Vector3 starting;

			/// <summary>
			/// Flight progress from 0 to 1, rising 4 per second, so the flight lasts about a
			/// quarter of a second.
			/// </summary>
			internal float t;

			internal int PickupsIndex;

			internal Game self;

			public CollectPickupEnumerator(int Index, Game self_)
			{
				PickupsIndex = Index;
				self = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				case 2:
					t += Time.deltaTime * 4f;
					break;
				default:
					// Worked example: a base value of 100 with skill 1 at 50 gives 150, the
					// doubler gives 300, and a crew bonus of 10 gives 330. The random factor from
					// 0.8 to 1.2 then rounds this to something between 264 and 396.
					totalAmount = self.PickupValues[PickupsIndex];
					if (SkillActive[1])
					{
						totalAmount = totalAmount * (1f + SkillAmounts[1] * 0.01f);
					}
					if (Saver.GetBoolean("Doubler"))
					{
						totalAmount = totalAmount * 2f;
					}
					totalAmount = totalAmount * (1f + self.CrewBonusPercentage * 0.01f);
					cashAmount = Super.Round(totalAmount * UnityEngine.Random.Range(0.8f, 1.2f));
					Saver.Add("TotalCash", cashAmount);
					self.AddCash(cashAmount);
					// The pickup is marked not live as soon as it is paid, before the flight ends,
					// so it can't be paid again while it flies.
					self.PickupsLive[PickupsIndex] = false;
					pickup = self.Pickups[PickupsIndex].transform;
					// The pickup's screen point anchors the floating "+cash" label at the spot
					// where it was collected.
					screenPosition = self.camera.WorldToScreenPoint(pickup.position);
					self.PlusThing(cashAmount, new Vector2(screenPosition.x, screenPosition.y), true, new Color(0.69f, 1f, 0.28f));
					pickupScale = pickup.localScale;
					starting = pickup.position;
					t = 0f;
					break;
				}
				if (t < 1f)
				{
					// The target is recomputed every frame from the canvas scale factor: 120
					// scaled units from the left and 40 from the top, at depth 0.5 in front of the
					// camera.
					pickup.position = Vector3.Lerp(starting, self.camera.ScreenToWorldPoint(new Vector3(120f * Menus.MainCanvas.scaleFactor, Screen.height - 40f * Menus.MainCanvas.scaleFactor, 0.5f)), t);
					pickup.localScale = Vector3.Lerp(pickupScale, pickupScale * 0.2f, t);
					return YieldDefault(2);
				}
				// Once t reaches 1 the pickup is hidden, not destroyed, and the enumerator is set
				// to state 1.
				pickup.gameObject.SetActive(false);
				YieldDefault(1);
				return false;
			}
		}
	}

	/// <summary>
	/// Wraps one session advance; Progress is true when a practice was actually finished, and false
	/// when the screen is only being refreshed.
	/// </summary>
	[Serializable]
	internal sealed class AdvanceSessionGenerator : GenericGenerator<WaitForSeconds>
	{
		internal bool Progress;

		internal Game self;

		public AdvanceSessionGenerator(bool Progress, Game self_)
		{
			this.Progress = Progress;
			self = self_;
		}

		public override IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new AdvanceSessionEnumerator(Progress, self);
		}

		/// <summary>
		/// The resume states are: 2 fades out the previous practice box, 3 slides the boxes, 4
		/// waits for side menus to close, 5 follows a one-second wait, 6 waits for the popup, and 7
		/// loops on the versus loading screen.
		/// </summary>
		[Serializable]
		internal sealed class AdvanceSessionEnumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal bool weekAdvanced;

			internal int i;

			internal bool scrollingDown;

			/// <summary>
			/// Practice number read after any advance or week rollover; it indexes the box that
			/// becomes the current one.
			/// </summary>
			internal int oldPractice;

			internal float t;

			/// <summary>
			/// Start heights of each box, captured on the first frame of the slide so that every
			/// later frame lerps from the same origin.
			/// </summary>
			internal float[] oldPositions;

			/// <summary>
			/// Set when the match had to wait for a menu, so a one-second pause is added before the
			/// match starts.
			/// </summary>
			internal bool waitedForMenus;

			internal Color versusColor;

			internal float loadingTime;

			internal float pulseTime;

			internal float matchRate;

			internal float matchCount;

			internal int searchesDone;

			internal float searchStartDelay;

			internal int searchLimit;

			internal float nextSearchTime;

			internal float nextRateChange;

			internal WWWForm form;

			internal WWW request;

			internal string response;

			internal float targetY;

			internal Vector2 boxPosition;

			internal float lerpY;

			internal Vector2 slidePosition;

			internal float finalY;

			internal Vector2 finalPosition;

			internal float pulseAlpha;

			internal Color loadingColor;

			internal float loadingAlpha;

			internal Color titleColor;

			internal float titleAlpha;

			internal Color matchesColor;

			internal bool Progress;

			internal Game self;

			public AdvanceSessionEnumerator(bool Progress, Game self_)
			{
				this.Progress = Progress;
				self = self_;
			}

			public override bool MoveNext()
			{
				if (_state == 1)
				{
					return false;
				}
				// Any state outside 2 through 7 counts as a fresh start (0), which runs the setup
				// block below once.
				int resumeState = (_state >= 2 && _state <= 7) ? _state : 0;
				if (resumeState == 0)
				{
					self.SessionTransitioning = true;
					OpponentFound = false;
					if (Progress)
					{
						Saver.SetInt("SeasonPractice", Saver.GetInt("SeasonPractice") + 1);
						if (!Saver.GetBoolean("SeenThisGame"))
						{
							self.AdvanceSound.Play();
						}
					}
					// A refresh at slot 7 without progress drops back to slot 6, so the match slot
					// is only reached by progressing.
					if (Saver.GetInt("SeasonPractice") == 7 && !Progress)
					{
						Saver.SetInt("SeasonPractice", 6);
					}
					// Slot 8 rolls over into the next week at slot 1. A week equal to WeeksInYear
					// + 1 wraps to week 1 of the next year.
					if (Saver.GetInt("SeasonPractice") > 7)
					{
						weekAdvanced = true;
						Saver.SetInt("SeasonWeek", Saver.GetInt("SeasonWeek") + 1);
						if (civData["quarterback"].owned > 0)
						{
							Menus.HighScore("qbLevel", civData["quarterback"].owned);
						}
						Menus.HighScore("kLevel", civData["kicker"].owned);
						if (Saver.GetInt("SeasonWeek") == self.WeeksInYear + 1)
						{
							Saver.SetInt("SeasonWeek", 1);
							Saver.SetInt("SeasonYear", Saver.GetInt("SeasonYear") + 1);
						}
						Saver.SetInt("SeasonPractice", 1);
						Saver.Set("SeenThisGame", false);
						Saver.Save();
					}
					// At any slot but 7, a match already seen this week shows the rematch button
					// in place of the practice menu.
					if (Saver.GetInt("SeasonPractice") != 7)
					{
						if (Saver.GetBoolean("SeenThisGame"))
						{
							self.ScoreRematch.gameObject.SetActive(true);
							self.ScorePracticeMenu.SetActive(false);
						}
						else
						{
							self.ScoreRematch.gameObject.SetActive(false);
							self.ScorePracticeMenu.SetActive(true);
						}
						if (Progress)
						{
							self.Tutorial(2);
							// Starts eight DropCash coroutines on the same pickup index and
							// flashes the progress particles once for each.
							for (i = 0; i < 8; i++)
							{
								self.StartCoroutine_Auto(self.DropCash(self.PickupsIndex));
								self.FlashParticles(self.ScorePracticeProgress.GetComponent<RectTransform>(), self.ProgressParticles);
							}
						}
					}
					if (self.TotalWeek() + 1 == self.PlaysAllowedWeek - 1 && Progress)
					{
						Menus.SyncServerTime = true;
						self.StartCoroutine_Auto(Menu.SyncTime(false));
					}
					// When scrollingDown is set, the fade and slide animations below are skipped
					// and the boxes jump straight to their final places.
					if (self.FirstLoad || Saver.GetBoolean("SeenThisGame"))
					{
						scrollingDown = true;
					}
					self.FirstLoad = false;
					Saver.Save();
					for (i = 0; i < self.ScoreDots.Length; i++)
					{
						// Dot i shows only when i <= week - 2; in week 4, dots 0 to 2 show.
						if (i > Saver.GetInt("SeasonWeek") - 2)
						{
							self.ScoreDots[i].gameObject.SetActive(false);
						}
						else
						{
							self.ScoreDots[i].gameObject.SetActive(true);
						}
					}
					self.ScoreHeaderText.text = Loc.L("Week").ToUpper() + " " + Saver.GetInt("SeasonWeek") + ", " + (2015 + Saver.GetInt("SeasonYear"));
					oldPractice = Saver.GetInt("SeasonPractice");
					for (i = 0; i < self.ScorePracticeBoxCanvases.Length; i++)
					{
						// The box before, at and after index oldPractice start half visible, and
						// all others are hidden.
						if (i == oldPractice - 1 || i == oldPractice - 0 || i == oldPractice + 1)
						{
							self.ScorePracticeBoxCanvases[i].alpha = 0.5f;
						}
						else
						{
							self.ScorePracticeBoxCanvases[i].alpha = 0f;
						}
						// Places each box so that index oldPractice - 1 sits at -74.4, with each
						// further index 66.2 lower; with oldPractice 3, box 2 is at -74.4 and box
						// 3 at -140.6.
						targetY = -74.4f + (i - (oldPractice - 1)) * -66.2f;
						boxPosition = self.ScorePracticeBoxes[i].anchoredPosition;
						boxPosition.y = targetY;
						self.ScorePracticeBoxes[i].anchoredPosition = boxPosition;
					}
				}
				if (resumeState == 0 || resumeState == 2)
				{
					if (oldPractice - 1 >= 0)
					{
						if (!scrollingDown)
						{
							if (resumeState == 2)
							{
								t += Time.deltaTime * 2f;
							}
							else
							{
								t = 0f;
							}
							if (t < 1f)
							{
								// Fades the box that was just done from 0.5 to 0 over half a
								// second, yielding state 2 each frame.
								self.ScorePracticeBoxCanvases[oldPractice - 1].alpha = Mathf.Lerp(0.5f, 0f, t);
								return YieldDefault(2);
							}
						}
						self.ScorePracticeBoxCanvases[oldPractice - 1].alpha = 0f;
					}
				}
				// Resuming in state 4 or later means the match branch was already chosen on an
				// earlier frame.
				bool playMatch = resumeState >= 4;
				if (resumeState <= 3)
				{
					if (resumeState == 3)
					{
						t += Time.deltaTime * 2f;
					}
					else
					{
						oldPositions = new float[self.ScorePracticeBoxes.Length];
						if (!scrollingDown)
						{
							t = 0f;
						}
					}
					if (!scrollingDown && t < 1f)
					{
						for (i = 0; i < self.ScorePracticeBoxes.Length; i++)
						{
							if (oldPositions[i] == 0f)
							{
								oldPositions[i] = self.ScorePracticeBoxes[i].anchoredPosition.y;
							}
							// The target uses SeasonPractice rather than SeasonPractice - 1, so
							// each box rises one 66.2 slot and box oldPractice lands at -74.4.
							lerpY = Mathf.Lerp(oldPositions[i], -74.4f + (i - Saver.GetInt("SeasonPractice")) * -66.2f, t);
							slidePosition = self.ScorePracticeBoxes[i].anchoredPosition;
							slidePosition.y = lerpY;
							self.ScorePracticeBoxes[i].anchoredPosition = slidePosition;
						}
						self.ScorePracticeBoxCanvases[oldPractice].alpha = Mathf.Lerp(0.5f, 1f, t);
						if (oldPractice + 2 < self.ScorePracticeBoxes.Length)
						{
							// Fades in the box two slots ahead of the old one, which becomes the
							// next upcoming box, when it exists.
							self.ScorePracticeBoxCanvases[oldPractice + 2].alpha = Mathf.Lerp(0f, 0.5f, t);
						}
						return YieldDefault(3);
					}
					// Snaps to exact final heights, covering the skipped animation and any
					// overshoot of the lerp in the last frame.
					for (i = 0; i < self.ScorePracticeBoxes.Length; i++)
					{
						finalY = -74.4f + (i - Saver.GetInt("SeasonPractice")) * -66.2f;
						finalPosition = self.ScorePracticeBoxes[i].anchoredPosition;
						finalPosition.y = finalY;
						self.ScorePracticeBoxes[i].anchoredPosition = finalPosition;
					}
					self.ScorePracticeBoxCanvases[oldPractice].alpha = 1f;
					if (oldPractice + 2 < self.ScorePracticeBoxes.Length)
					{
						self.ScorePracticeBoxCanvases[oldPractice + 2].alpha = 0.5f;
					}
					if (Progress)
					{
						self.ProgressRemaining = self.PracticeLength();
						Saver.SetInt("CashDrops", 0);
					}
					Saver.Save();
					// Slots 1 to 6 are practices; at slot 1 after progress, the regular music
					// fades up and the boss music fades out.
					if (Saver.GetInt("SeasonPractice") <= 6)
					{
						if (Saver.GetInt("SeasonPractice") == 1 && Progress)
						{
							self.StartCoroutine_Auto(Menu.FadeAudio(self.MusicSource, 0.85f, 0.2f));
							self.StartCoroutine_Auto(Menu.FadeAudio(self.BossMusic, 0f, 0.2f));
						}
					}
					else
					{
						// Slot 7 is the weekly match: it flashes this week's dot, mutes the music
						// and marks the match as seen before going on to matchmaking.
						self.StartCoroutine("FlashDot", Saver.GetInt("SeasonWeek") - 1);
						self.StartCoroutine_Auto(Menu.FadeAudio(self.MusicSource, 0f, 0.2f));
						Saver.Set("SeenThisGame", true);
						Saver.Save();
						waitedForMenus = false;
						playMatch = true;
					}
				}
				if (playMatch)
				{
					if (resumeState <= 4)
					{
						// Waits one frame at a time while the crew, player or profile menu is
						// open.
						if (self.CrewMenu.activeSelf || self.PlayerMenu.activeSelf || self.ProfileMenu.activeSelf)
						{
							waitedForMenus = true;
							return YieldDefault(4);
						}
						if (waitedForMenus)
						{
							return Yield(5, new WaitForSeconds(1f));
						}
					}
					if (resumeState <= 5)
					{
						StartingGame = true;
						self.Tutorial(6);
						// From the defense week on, tutorial 22 is shown until it has been seen,
						// and tutorial 25 after that.
						if (self.TotalWeek() + 1 >= self.DefenseAllowedWeek)
						{
							if (!Saver.GetBoolean("SeenTutorial22"))
							{
								self.Tutorial(22);
							}
							else
							{
								self.Tutorial(25);
							}
						}
					}
					if (resumeState <= 6)
					{
						if (Menus.PopupMenu.activeSelf)
						{
							return YieldDefault(6);
						}
						self.VersusMenu.SetActive(true);
						self.VersusMatchup.SetActive(false);
						self.VersusLoading.gameObject.SetActive(true);
						self.VersusPlayoffs.SetActive(false);
						// Example with WeeksInYear 17 and PlayoffWeeks 3: weeks 1 to 14 read "WEEK
						// n/14", weeks 15 and 16 read "ROUND 1/3" and "ROUND 2/3", and week 17 is
						// the championship.
						if (Saver.GetInt("SeasonWeek") <= self.WeeksInYear - self.PlayoffWeeks)
						{
							self.VersusLoading.sprite = self.VersusLoadingSpriteWeek;
							self.VersusWeek.text = Loc.L("Week").ToUpper() + " " + Saver.GetInt("SeasonWeek") + "/" + (self.WeeksInYear - self.PlayoffWeeks);
							versusColor = new Color(0.38f, 0.56f, 0.86f);
						}
						else if (Saver.GetInt("SeasonWeek") < self.WeeksInYear)
						{
							self.VersusLoading.sprite = self.VersusLoadingSpritePlayoffs;
							self.VersusPlayoffs.SetActive(true);
							self.VersusWeek.text = Loc.L("Round").ToUpper() + " " + (Saver.GetInt("SeasonWeek") - (self.WeeksInYear - self.PlayoffWeeks)) + "/" + self.PlayoffWeeks;
							versusColor = new Color(0.96f, 0.8f, 0.29f);
						}
						else
						{
							self.VersusLoading.sprite = self.VersusLoadingSpriteChampionship;
							self.VersusWeek.text = Loc.L("Championship").ToUpper();
							versusColor = new Color(0.96f, 0.8f, 0.29f);
						}
						self.VersusWeek.gameObject.SendMessage("GradientColor", versusColor);
						self.VersusLoadingTitle.color = Color.Lerp(versusColor, Color.white, 0.5f);
						self.VersusLoadingMatches.color = self.VersusLoadingTitle.color;
						self.VersusCanvas.alpha = 1f;
						loadingTime = 0f;
						pulseTime = 0f;
						// These counters only animate the "searches/matches" text while the
						// request runs; none of them feed into the match.
						matchRate = UnityEngine.Random.Range(0f, 100f);
						matchCount = 0f;
						searchesDone = 0;
						searchStartDelay = UnityEngine.Random.Range(0.1f, 1f);
						searchLimit = UnityEngine.Random.Range(2, 20);
						self.VersusLoadingMatches.text = "0/0";
						nextSearchTime = UnityEngine.Random.Range(searchStartDelay, 1.5f);
						nextRateChange = UnityEngine.Random.Range(searchStartDelay, 1f);
						form = new WWWForm();
						form.AddField("DeviceID", Settings.DeviceID);
						// Posts the device ID; the reply text becomes the response passed to
						// StartMatch.
						request = new WWW("http://clicker-server.example/System/FootballClicker/FindOpponent.php", form);
					}
					// Stays on the loading screen until the request is done and at least two
					// seconds have passed.
					if (!request.isDone || loadingTime < 2f)
					{
						loadingTime += Time.deltaTime;
						pulseTime += Time.deltaTime;
						// searchesDone rises at random gaps of up to 2 seconds, up to searchLimit
						// + 1. matchCount grows by matchRate per second, and the rate is redrawn
						// every 0 to 0.5 seconds.
						if (loadingTime > searchStartDelay && searchesDone <= searchLimit)
						{
							if (loadingTime > nextSearchTime)
							{
								searchesDone++;
								nextSearchTime = loadingTime + UnityEngine.Random.Range(0f, 2f);
							}
							if (loadingTime > nextRateChange)
							{
								nextRateChange = loadingTime + UnityEngine.Random.Range(0f, 0.5f);
								matchRate = UnityEngine.Random.Range(0f, 100f);
							}
							matchCount += matchRate * Time.deltaTime;
						}
						self.VersusLoadingMatches.text = searchesDone + "/" + Mathf.Round(matchCount);
						// The pulse alpha moves between 0.3 and 1.0; the title and the matches
						// text copy it in a chain.
						pulseAlpha = 0.3f + Mathf.Abs(Mathf.Cos(loadingTime * 4f) * 0.7f);
						loadingColor = self.VersusLoading.color;
						loadingColor.a = pulseAlpha;
						self.VersusLoading.color = loadingColor;
						loadingAlpha = self.VersusLoading.color.a;
						titleColor = self.VersusLoadingTitle.color;
						titleColor.a = loadingAlpha;
						self.VersusLoadingTitle.color = titleColor;
						titleAlpha = self.VersusLoadingTitle.color.a;
						matchesColor = self.VersusLoadingMatches.color;
						matchesColor.a = titleAlpha;
						self.VersusLoadingMatches.color = matchesColor;
						return YieldDefault(7);
					}
					// On a request error the error is printed and StartMatch gets an empty
					// response.
					response = string.Empty;
					if (string.IsNullOrEmpty(request.error))
					{
						response = request.text;
					}
					else
					{
						MonoBehaviour.print(request.error);
					}
					self.StartCoroutine_Auto(self.StartMatch(response, false));
				}
				// Runs on every path that reaches the end: the practice label is updated for slots
				// 1 to 6, and the progress bar is reset for the match slot.
				if (Saver.GetInt("SeasonPractice") <= 6)
				{
					self.ScorePracticeSession.text = Loc.L("Training").ToUpper() + " " + Saver.GetInt("SeasonPractice") + "/6";
				}
				else
				{
					self.ProgressRemaining = self.PracticeLength();
				}
				// Clears the flag raised at the start, then the panes refresh before the
				// enumerator ends in state 1.
				self.SessionTransitioning = false;
				self.UpdatePanes();
				YieldDefault(1);
				return false;
			}
		}
	}
}
