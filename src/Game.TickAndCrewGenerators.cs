/*
 * Runs the game's timed loops and crew-server exchanges as coroutines on Game. Each is a generator
 * class whose GetEnumerator builds a new state-machine enumerator. In MoveNext, _state 1 means
 * finished, 2 means resuming after a yield, and any other value is the first run, where setup
 * happens. The badge pulse, half-second kick tick and one-second player tick never reach state 1,
 * so they loop until the coroutine stops. Crew routines post a form, yield the WWW until it
 * completes, then split the ':'-separated reply and pass the parts to Game's crew handlers, saving
 * "Secret" from each reply for the next request.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;


public partial class Game : MonoBehaviour
{
	/// <summary>
	/// Pulses notification badges every frame; the generator keeps only the Game it acts on and
	/// passes it to a new enumerator for each run.
	/// </summary>
	[System.Serializable]
	internal sealed class StartGenerator : Boo.Lang.GenericGenerator<object>
	{
		internal Game game;
		
		public StartGenerator(Game self_)
		{
			game = self_;
		}
		
		/// <summary>
		/// Each call returns an enumerator at its initial state, so starting the coroutine again
		/// restarts the pulse from scratch.
		/// </summary>
		public override System.Collections.Generic.IEnumerator<object> GetEnumerator()
		{
			return new Game.StartGenerator.StartEnumerator(game);
		}
		
		[System.Serializable]
		internal sealed class StartEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, System.Collections.IEnumerator
		{
			/// <summary>
			/// Phase angle in radians, advanced each frame and fed to Mathf.Sin for both opacity
			/// and size.
			/// </summary>
			internal float blink;
			internal int index;
			internal float alpha;
			internal Color badgeColor;
			internal Game game;
			
			public StartEnumerator(Game self_)
			{
				game = self_;
			}
			
			/// <summary>
			/// Runs once per frame for as long as the coroutine lives; it never sets state 1, so
			/// the pulse never ends on its own.
			/// </summary>
			public override bool MoveNext()
			{
				if ( _state == 1 )
				{
					return false;
				}
				// The first run hides every badge, so only badges activated afterwards are
				// animated.
				if ( _state != 2 )
				{
					blink = 0f;
					for ( index = 0; index < game.NotificationBadges.Length; index++ )
					{
						game.NotificationBadges[index].gameObject.SetActive(false);
					}
				}
				// At 4 radians per second, |sin| repeats every pi/4 seconds, about 0.79 s per
				// pulse.
				blink = blink + Time.deltaTime * 4f;
				for ( index = 0; index < game.NotificationBadges.Length; index++ )
				{
					// activeInHierarchy skips a badge whose own object or any parent is inactive.
					if ( game.NotificationBadges[index].gameObject.activeInHierarchy )
					{
						// Opacity swings between 0 and 1; for example, blink = 1 gives an alpha of
						// about 0.84.
						alpha = Mathf.Abs(Mathf.Sin(blink));
						badgeColor = game.NotificationBadges[index].color;
						badgeColor.a = alpha;
						game.NotificationBadges[index].color = badgeColor;
						// Scale runs from 0.5 at alpha 0 to 1.2 at alpha 1; an alpha of 0.84 gives
						// about 1.09.
						game.NotificationBadges[index].transform.localScale = Vector3.one * (Mathf.Abs(Mathf.Sin(blink)) * 0.7f + 0.5f);
					}
				}
				// Stores null as Current, which makes Unity resume next frame, and sets state 2 so
				// the setup is skipped from then on.
				return YieldDefault(2);
			}
		}
	}
	
	/// <summary>
	/// Half-second kick bookkeeping that moves kick points from the current bucket to the previous
	/// one.
	/// </summary>
	[System.Serializable]
	internal sealed class DecideTickGenerator : Boo.Lang.GenericGenerator<WaitForSeconds>
	{
		internal Game game;
		
		public DecideTickGenerator(Game self_)
		{
			game = self_;
		}
		
		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new Game.DecideTickGenerator.DecideTickEnumerator(game);
		}
		
		[System.Serializable]
		internal sealed class DecideTickEnumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator
		{
			internal Game game;
			
			public DecideTickEnumerator(Game self_)
			{
				game = self_;
			}
			
			/// <summary>
			/// Each pass animates KickPointsLastTick before overwriting it, so points gathered in
			/// one half-second window reach SmoothKicks only on the next pass, about 0.5 s later.
			/// </summary>
			public override bool MoveNext()
			{
				if ( _state == 1 )
				{
					return false;
				}
				game.StartCoroutine_Auto(game.SmoothKicks(game.KickPointsLastTick));
				game.KickPointsLastTick = game.KickPointsThisTick;
				// The new window starts at zero, so counts from separate windows are never merged.
				game.KickPointsThisTick = new Super(0f);
				// There is no exit path: it waits 0.5 s and repeats while the coroutine runs.
				return Yield(2, new WaitForSeconds(0.5f));
			}
			
		}
		
	}
	
	/// <summary>
	/// One-second main tick covering counters, store video and sale offers, offense income,
	/// week-based feature unlocks, saving and cash drops.
	/// </summary>
	[System.Serializable]
	internal sealed class PlayerTickGenerator : Boo.Lang.GenericGenerator<WaitForSeconds>
	{
		internal Game game;
		
		public PlayerTickGenerator(Game self_)
		{
			game = self_;
		}
		
		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new Game.PlayerTickGenerator.PlayerTickEnumerator(game);
		}
		
		[System.Serializable]
		internal sealed class PlayerTickEnumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator
		{
			/// <summary>
			/// Offense income for this tick, computed once and given both to the smoothing
			/// coroutine and to YourPointsThisTick.
			/// </summary>
			internal Super gain;
			internal int i;
			/// <summary>
			/// remaining, minutes, seconds and secString hold the sale countdown only while the
			/// banner text is built.
			/// </summary>
			internal int remaining;
			internal int minutes;
			internal int seconds;
			internal string secString;
			internal Game game;
			
			public PlayerTickEnumerator(Game self_)
			{
				game = self_;
			}
			
			public override bool MoveNext()
			{
				if ( _state == 1 )
				{
					return false;
				}
				// SaveCounter counts ticks and decides further down whether this tick saves or
				// ticks achievements.
				game.SaveCounter += 1;
				// A nonzero tuned conquest week that differs from the stored one resets weekly
				// rewards and stores the new week, so this runs once per change of the tuned
				// value.
				if ( Menus.Tune("TuneConquestWeek") != 0 && Menus.Tune("TuneConquestWeek") != Saver.GetInt("ConquestWeek") )
				{
					Saver.Set("WeeklyRewards", 0);
					Saver.SetInt("ConquestWeek", Menus.Tune("TuneConquestWeek"));
					game.AddWeekly(0);
				}
				// Each of these counters rises by one per tick, so it counts seconds while this
				// loop runs.
				game.TimeSinceLastAd += 1;
				game.AsyncRaidDataGrabCounter += 1;
				game.CashNotificationCounter += 1;
				// The store video counter advances only while a cached video exists, no match is
				// running or being set up, and the store is unlocked for the current week.
				if ( Game.Menu.CachedVideo() && !Game.InGame && !game.SessionTransitioning && !Game.OpponentFound && game.TotalWeek() + 1 >= game.StoreAllowedWeek )
				{
					game.StoreVideoCounter += 1;
				}
				// The check uses ==, so the offer appears only on the tick where the counter
				// equals the trigger.
				if ( game.StoreVideoCounter == game.StoreVideoTrigger )
				{
					// A cash offer and a diamond offer have even odds, and the choice sets the
					// row's colour and sprite.
					if ( UnityEngine.Random.value > 0.5f )
					{
						game.StoreVideoCash = true;
					}
					else
					{
						game.StoreVideoCash = false;
					}
					game.StoreVideoRow.SetActive(true);
					game.StoreNotificationVideo.SetActive(true);
					if ( game.StoreVideoCash )
					{
						game.StoreVideoRowName.color = new Color32(210, 255, 139, 255);
						game.StoreVideoRowSprite.sprite = game.StoreRowCash;
					}
					else
					{
						game.StoreVideoRowName.color = new Color32(154, 255, 251, 255);
						game.StoreVideoRowSprite.sprite = game.StoreRowDiamonds;
					}
					game.Tutorial(20);
					game.NotificationStore.SetActive(true);
				}
				// SmoothPoints spreads this gain over about one second, the same length as this
				// tick.
				gain = game.CalculateOffense(true);
				game.StartCoroutine_Auto(game.SmoothPoints(true, gain));
				game.YourPointsThisTick = gain;
				game.CrewTick();
				game.UpdatePanes();
				game.CheckSkills();
				// Each feature button shows once TotalWeek()+1 reaches its unlock week and stays
				// hidden before that; with TotalWeek() 2 and DefenseAllowedWeek 3, 3 >= 3, so
				// Defense shows. The Tutorial call repeats on every tick while the feature is
				// unlocked.
				if ( game.TotalWeek() + 1 >= game.DefenseAllowedWeek )
				{
					game.Tutorial(9);
					game.MainButtonDefense.gameObject.SetActive(true);
				}
				else
				{
					game.MainButtonDefense.gameObject.SetActive(false);
				}
				if ( game.TotalWeek() + 1 >= game.PlaysAllowedWeek )
				{
					game.Tutorial(10);
					game.MainButtonSkills.gameObject.SetActive(true);
				}
				else
				{
					game.MainButtonSkills.gameObject.SetActive(false);
				}
				if ( game.TotalWeek() + 1 >= game.StoreAllowedWeek )
				{
					game.Tutorial(14);
					game.MainButtonStore.gameObject.SetActive(true);
					// The sale interval counter advances only for languages other than German and
					// Russian; the countdown below still runs for any sale already open.
					if ( Settings.Language != "German" && Settings.Language != "Russian" )
					{
						Saver.SetInt("TimeSinceSale", Saver.GetInt("TimeSinceSale") + 1);
						// Once the stored count passes the tuned interval, it resets and opens a
						// 240-second sale, lighting the store and IAP notifications.
						if ( Saver.GetInt("TimeSinceSale") > Menus.Tune("TuneStoreSaleInterval") )
						{
							Saver.SetInt("TimeSinceSale", 0);
							game.SaleTimeRemaining = 240;
							game.NotificationStore.SetActive(true);
							game.Tutorial(15);
							for ( i = 0; i < game.StoreIAPNotifications.Length; i++ )
							{
								game.StoreIAPNotifications[i].SetActive(true);
							}
						}
					}
					// The countdown drops by one each tick. Set to 240, it falls to 239 on the
					// same tick, which is above 230, so the banner shows the localized "Sale". At
					// 125 the banner reads 2:05: 125/60 = 2, and 125 % 60 = 5 padded to "05".
					if ( game.SaleTimeRemaining > 0 )
					{
						game.SaleTimeRemaining = game.SaleTimeRemaining - 1;
						game.StoreSaleBanner.transform.parent.gameObject.SetActive(true);
						remaining = game.SaleTimeRemaining;
						// remaining / 60 is already integer division, so Floor only turns the
						// result back into a whole number.
						minutes = (int) Mathf.Floor(remaining / 60);
						seconds = remaining % 60;
						secString = seconds.ToString();
						if ( seconds < 10 )
						{
							secString = "0" + seconds.ToString();
						}
						if ( game.SaleTimeRemaining > 230 )
						{
							game.StoreSaleBanner.text = Loc.L("Sale").ToUpper();
						}
						else
						{
							game.StoreSaleBanner.text = minutes.ToString() + ":" + secString;
						}
					}
					else
					{
						// After the sale ends, the banner's parent and the IAP notifications are
						// hidden on every tick.
						game.StoreSaleBanner.transform.parent.gameObject.SetActive(false);
						for ( i = 0; i < game.StoreIAPNotifications.Length; i++ )
						{
							game.StoreIAPNotifications[i].SetActive(false);
						}
					}
				}
				else
				{
					game.MainButtonStore.gameObject.SetActive(false);
				}
				if ( game.TotalWeek() + 1 >= game.StadiumAllowedWeek )
				{
					game.Tutorial(11);
					game.MainButtonStadium.gameObject.SetActive(true);
				}
				else
				{
					game.MainButtonStadium.gameObject.SetActive(false);
				}
				// While SaveCounter is 1 or less, only achievements tick; after that the game
				// saves every tick and TickAchievements is not called here.
				if ( game.SaveCounter > 1 )
				{
					game.SaveGame();
				}
				else
				{
					game.TickAchievements();
				}
				// A new AsyncRaidDataGrab coroutine starts every second.
				game.StartCoroutine_Auto(game.AsyncRaidDataGrab());
				// A cash drop needs an idle state, at least one owned "quarterback", and either
				// SeasonPractice 6 with SeenThisGame set or SeasonPractice 7 alone.
				if ( !game.SessionTransitioning && !Game.OpponentFound && Game.civData["quarterback"].owned > 0 )
				{
					if ( (Saver.GetBoolean("SeenThisGame") && Saver.GetInt("SeasonPractice") == 6) || Saver.GetInt("SeasonPractice") == 7 )
					{
						game.StartCoroutine_Auto(game.DropCash(game.PickupsIndex));
					}
				}
				// Waits 1 s and repeats indefinitely; the sale countdown and the counters rely on
				// this one-second spacing.
				return Yield(2, new WaitForSeconds(1f));
			}
			
		}
		
	}
	
	/// <summary>
	/// Feeds one tick's points into the score over about one second, for the player when isYou is
	/// set and otherwise for the opponent.
	/// </summary>
	[System.Serializable]
	internal sealed class SmoothPointsGenerator : Boo.Lang.GenericGenerator<object>
	{
		internal bool isYou;
		internal Super pointsThisTick;
		internal Game game;
		
		public SmoothPointsGenerator(bool IsYou, Super PointsThisTick, Game self_)
		{
			isYou = IsYou;
			pointsThisTick = PointsThisTick;
			game = self_;
		}
		
		public override System.Collections.Generic.IEnumerator<object> GetEnumerator()
		{
			return new Game.SmoothPointsGenerator.SmoothPointsEnumerator(isYou, pointsThisTick, game);
		}
		
		[System.Serializable]
		internal sealed class SmoothPointsEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, System.Collections.IEnumerator
		{
			/// <summary>
			/// gain holds the points gathered since the last credit, and tally holds what has been
			/// credited so far, which is used to top up at the end.
			/// </summary>
			internal Super gain;
			internal Super tally;
			internal float elapsed;
			internal bool isYou;
			internal Super pointsThisTick;
			internal Game game;
			
			public SmoothPointsEnumerator(bool IsYou, Super PointsThisTick, Game self_)
			{
				isYou = IsYou;
				pointsThisTick = PointsThisTick;
				game = self_;
			}
			
			public override bool MoveNext()
			{
				if ( _state == 1 )
				{
					return false;
				}
				// The first run zeroes the accumulators; elapsed grows only on resumed frames, so
				// the first frame counts as time zero.
				if ( _state != 2 )
				{
					gain = default(Super);
					tally = default(Super);
					elapsed = 0f;
				}
				else
				{
					elapsed = elapsed + Time.deltaTime;
				}
				if ( elapsed < 1f )
				{
					// Each frame adds a share in proportion to its duration; at 60 fps, a
					// 120-point tick adds 2 per frame.
					gain += pointsThisTick * Time.deltaTime;
					if ( gain >= 1f || gain <= 1f )
					{
						// Player points go through AddPoints; opponent points change here only
						// during a match, and ScoreOpp is clamped to at least 0.
						if ( isYou )
						{
							game.AddPoints(gain);
						}
						else if ( Game.InGame )
						{
							game.ScoreOpp = Super.Clamp(game.ScoreOpp + gain, 0f, float.PositiveInfinity);
						}
						game.UpdateScore();
						tally += gain;
						gain = new Super(0f);
					}
					return YieldDefault(2);
				}
				// After one second, any shortfall is added in one step; for example, 120 requested
				// and 118 credited adds 2. A tally above pointsThisTick is left as it is.
				if ( pointsThisTick > tally )
				{
					if ( isYou )
					{
						game.AddPoints(pointsThisTick - tally);
					}
					else
					{
						game.ScoreOpp = game.ScoreOpp + (pointsThisTick - tally);
					}
					game.UpdateScore();
				}
				YieldDefault(1);
				return false;
			}
			
		}
		
	}
	
	/// <summary>
	/// Uses a play or skill by index: it records the use, applies the doubler rules, and for index
	/// 0 keeps kicking while the skill is active.
	/// </summary>
	[System.Serializable]
	internal sealed class PlaySkillGenerator : Boo.Lang.GenericGenerator<WaitForSeconds>
	{
		internal int index;
		internal Game game;
		
		public PlaySkillGenerator(int Index, Game self_)
		{
			index = Index;
			game = self_;
		}
		
		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new Game.PlaySkillGenerator.PlaySkillEnumerator(index, game);
		}
		
		[System.Serializable]
		internal sealed class PlaySkillEnumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator
		{
			internal int index;
			internal Game game;
			
			public PlaySkillEnumerator(int Index, Game self_)
			{
				index = Index;
				game = self_;
			}
			
			public override bool MoveNext()
			{
				if ( _state == 1 )
				{
					return false;
				}
				if ( _state != 2 )
				{
					// Without synced server time the use cannot be dated, so the routine shows an
					// error and ends before touching any saved data.
					if ( !Menus.ServerTimeSynced )
					{
						Game.Menu.Popup(Loc.L("errorServer"));
						return false;
					}
					// The use date is the server time as a string, and the TotalPlays increase is
					// saved at once.
					game.SetSkillUseDate(index, Game.Menu.ServerTime().ToString());
					Saver.SetInt("TotalPlays", Saver.GetInt("TotalPlays") + 1);
					Saver.Save();
					game.CheckSkills();
					game.StartCoroutine_Auto(game.FlashSkill(index));
					// Index 7 is never recorded as LastSkill, so it always acts on the last other
					// skill used.
					if ( index != 7 )
					{
						Saver.SetInt("LastSkill", index);
						Saver.Save();
					}
					// A pending doubler is used up by the next skill other than 6 or 7: that
					// skill's duration doubles, and FixDurationAfterDelay starts for the same
					// index.
					if ( index != 6 && index != 7 )
					{
						if ( Saver.GetBoolean("SkillDoublerActive") )
						{
							Saver.Set("SkillDoublerActive", false);
							game.SkillDurations[index] = game.SkillDurations[index] * 2;
							game.CheckSkills();
							game.StartCoroutine_Auto(game.FixDurationAfterDelay(index));
						}
					}
					// Index 6 arms the doubler and index 7 overwrites the use date of LastSkill
					// with a fixed string. Every non-zero index ends after this setup.
					if ( index != 0 )
					{
						if ( index == 6 )
						{
							Saver.Set("SkillDoublerActive", true);
							game.CheckSkills();
						}
						else if ( index == 7 )
						{
							game.SetSkillUseDate(Saver.GetInt("LastSkill"), "01/01/2011 01:01:01");
							game.CheckSkills();
						}
						YieldDefault(1);
						return false;
					}
				}
				// Only index 0 reaches this point; while SkillActive[0] stays true, each pass adds
				// kick points unless StartingGame is set.
				if ( Game.SkillActive[index] )
				{
					if ( !Game.StartingGame )
					{
						game.AddKickPoints(true);
					}
					game.KicksSinceCash = game.KicksSinceCash + 1;
					// Every sixth kick resets the counter and drops cash when SeenThisGame is set
					// and SeasonPractice is 6.
					if ( game.KicksSinceCash >= 6 )
					{
						if ( Saver.GetBoolean("SeenThisGame") && Saver.GetInt("SeasonPractice") == 6 )
						{
							game.StartCoroutine_Auto(game.DropCash(game.PickupsIndex));
						}
						game.KicksSinceCash = 0;
					}
					// The wait is 1/SkillAmounts[0] seconds, so a value of 4 gives a kick every
					// 0.25 s; the loop ends on the first pass after SkillActive turns false.
					return Yield(2, new WaitForSeconds(1f / Game.SkillAmounts[0]));
				}
				YieldDefault(1);
				return false;
			}
			
		}
		
	}
	
	/// <summary>
	/// Asks the crew server whether this device is in a crew, then routes the reply to the in-crew,
	/// unfilled-crew or error path.
	/// </summary>
	[System.Serializable]
	internal sealed class CheckCrewGenerator : Boo.Lang.GenericGenerator<UnityEngine.WWW>
	{
		internal Game game;
		
		public CheckCrewGenerator(Game self_)
		{
			game = self_;
		}
		
		public override System.Collections.Generic.IEnumerator<UnityEngine.WWW> GetEnumerator()
		{
			return new Game.CheckCrewGenerator.CheckCrewEnumerator(game);
		}
		
		[System.Serializable]
		internal sealed class CheckCrewEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WWW>, System.Collections.IEnumerator
		{
			internal WWWForm form;
			internal WWW check;
			internal string[] subCrewData;
			internal Game game;
			
			public CheckCrewEnumerator(Game self_)
			{
				game = self_;
			}
			
			public override bool MoveNext()
			{
				if ( _state == 1 )
				{
					return false;
				}
				if ( _state != 2 )
				{
					// Before the crew unlock week (TotalWeek()+1 < CrewAllowedWeek), only the
					// locked row with the required week is shown; debug builds skip this check.
					if ( game.TotalWeek() + 1 < game.CrewAllowedWeek && !Debug.isDebugBuild )
					{
						game.CrewLockedValue.text = game.CrewAllowedWeek.ToString();
						game.CrewRow.SetActive(true);
						game.CrewOutMenu.SetActive(false);
						game.CrewInMenu.SetActive(false);
						game.CrewLoadingWheel.SetActive(false);
						return false;
					}
					game.CrewRow.SetActive(false);
					// A TimeSinceLastCrewButton below 60 ends quietly without a request; otherwise
					// it resets to 0 and the loading wheel replaces the menus.
					if ( game.TimeSinceLastCrewButton < 60 )
					{
						YieldDefault(1);
						return false;
					}
					game.TimeSinceLastCrewButton = 0;
					game.CrewLoadingWheel.SetActive(true);
					game.CrewOutMenu.SetActive(false);
					game.CrewInMenu.SetActive(false);
					form = new WWWForm();
					// Only DeviceID is sent; yielding the request makes MoveNext resume once it
					// finishes.
					form.AddField("DeviceID", Settings.DeviceID);
					check = new WWW("http://crew-server.example/System/FootballClicker/CrewCheck.php", form);
					return Yield(2, check);
				}
				// The reply is fields joined by ':'. Field 0 is a status code, and once at least
				// two fields exist, field 1 is saved as the new Secret.
				if ( string.IsNullOrEmpty(check.error) )
				{
					MonoBehaviour.print(check.text.Split(':')[0]);
					subCrewData = Regex.Split(check.text, ":");
					if ( subCrewData.Length < 2 )
					{
						game.CrewFormatError("01");
					}
					else
					{
						Saver.Set("Secret", subCrewData[1]);
						// Status "0" and "00" give errors A1 and A2. Status "-1" means no crew: it
						// clears CrewID, CrewMembers and the chat message id, saves, and starts
						// CrewUnfilled.
						if ( subCrewData[0] == "0" )
						{
							game.CrewFormatError("A1");
						}
						else if ( subCrewData[0] == "00" )
						{
							game.CrewFormatError("A2");
						}
						else if ( subCrewData[0] == "-1" )
						{
							game.CrewChatLastMessageID = 0;
							Saver.Set("CrewID", 0);
							Saver.Set("CrewMembers", 0);
							Saver.Set("Secret", subCrewData[1]);
							Saver.Save();
							game.StartCoroutine_Auto(game.CrewUnfilled());
						}
						else if ( subCrewData[0] == "1" && subCrewData.Length > 2 && game.ParseYourCrew(subCrewData[1]) )
						{
							// For status "1" with at least three fields, field 1 is parsed as crew
							// data; only if that succeeds does field 2 replace the saved Secret
							// before InCrew runs. Any other reply gives error "1".
							Saver.Set("Secret", subCrewData[2]);
							game.InCrew();
						}
						else
						{
							game.CrewFormatError("1");
						}
					}
				}
				else
				{
					// A network error goes to CrewConnectionError without changing saved data.
					game.CrewConnectionError();
				}
				YieldDefault(1);
				return false;
			}
			
		}
		
	}
	
	/// <summary>
	/// Reports weekly and career progress to the crew server and credits it locally once a reply
	/// with at least two fields arrives.
	/// </summary>
	[System.Serializable]
	internal sealed class CrewAdvanceGenerator : Boo.Lang.GenericGenerator<UnityEngine.WWW>
	{
		internal int weeklyEarned;
		internal int careerEarned;
		internal Game game;
		
		public CrewAdvanceGenerator(int WeeklyEarned, int CareerEarned, Game self_)
		{
			weeklyEarned = WeeklyEarned;
			careerEarned = CareerEarned;
			game = self_;
		}
		
		public override System.Collections.Generic.IEnumerator<UnityEngine.WWW> GetEnumerator()
		{
			return new Game.CrewAdvanceGenerator.CrewAdvanceEnumerator(weeklyEarned, careerEarned, game);
		}
		
		[System.Serializable]
		internal sealed class CrewAdvanceEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WWW>, System.Collections.IEnumerator
		{
			internal string id;
			internal WWWForm form;
			internal WWW advance;
			internal string[] subCrewData;
			internal int weeklyEarned;
			internal int careerEarned;
			internal Game game;
			
			public CrewAdvanceEnumerator(int WeeklyEarned, int CareerEarned, Game self_)
			{
				weeklyEarned = WeeklyEarned;
				careerEarned = CareerEarned;
				game = self_;
			}
			
			public override bool MoveNext()
			{
				if ( _state == 1 )
				{
					return false;
				}
				if ( _state != 2 )
				{
					// id is built from nested Menus.Hash values over DeviceID, the escaped
					// PlayerName, 3*(weekly+career+7) and the saved Secret; weekly 10 and career
					// 20 put 111 into the hash input. The Secret hashed here is the same value
					// sent in the Secret field.
					id = Menus.Hash(Menus.Hash("<HASH_SALT_1>" + Settings.DeviceID + "<HASH_SALT_2>") + "<HASH_SALT_3>" + Menus.Hash(Menus.NEscapeURL(Menus.PlayerName) + "<HASH_SALT_4>" + (3 * (weeklyEarned + careerEarned + 7)) + Saver.Get("Secret")));
					form = new WWWForm();
					form.AddField("DeviceID", Settings.DeviceID);
					form.AddField("PlayerName", Menus.NEscapeURL(Menus.PlayerName));
					form.AddField("Progress", weeklyEarned.ToString());
					form.AddField("Progress2", careerEarned.ToString());
					form.AddField("Secret", Saver.Get("Secret"));
					form.AddField("CivName", "asdf");
					form.AddField("scra", id);
					advance = new WWW("http://crew-server.example/System/FootballClicker/CrewAdvance.php", form);
					return Yield(2, advance);
				}
				// With two or more fields, the new Secret is saved and both amounts are added
				// through AddWeekly and AddCareer; a "-1" status still calls CrewAdvanceFailed
				// afterwards.
				if ( string.IsNullOrEmpty(advance.error) )
				{
					MonoBehaviour.print(advance.text.Split(':')[0]);
					subCrewData = Regex.Split(advance.text, ":");
					if ( subCrewData.Length >= 2 )
					{
						Saver.Set("Secret", subCrewData[1]);
						game.AddWeekly(weeklyEarned);
						game.AddCareer(careerEarned);
						Saver.Save();
						if ( subCrewData[0] == "-1" )
						{
							game.CrewAdvanceFailed(weeklyEarned, careerEarned);
						}
					}
					else
					{
						// Short replies and network errors skip the local credit and pass both
						// amounts to CrewAdvanceFailed.
						game.CrewAdvanceFailed(weeklyEarned, careerEarned);
					}
				}
				else
				{
					game.CrewAdvanceFailed(weeklyEarned, careerEarned);
				}
				YieldDefault(1);
				return false;
			}
			
		}
		
	}
	
	/// <summary>
	/// Fetches the crews that have open places, with no form data sent.
	/// </summary>
	[System.Serializable]
	internal sealed class CrewUnfilledGenerator : Boo.Lang.GenericGenerator<UnityEngine.WWW>
	{
		internal Game game;
		
		public CrewUnfilledGenerator(Game self_)
		{
			game = self_;
		}
		
		public override System.Collections.Generic.IEnumerator<UnityEngine.WWW> GetEnumerator()
		{
			return new Game.CrewUnfilledGenerator.CrewUnfilledEnumerator(game);
		}
		
		[System.Serializable]
		internal sealed class CrewUnfilledEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WWW>, System.Collections.IEnumerator
		{
			internal WWW find;
			internal Game game;
			
			public CrewUnfilledEnumerator(Game self_)
			{
				game = self_;
			}
			
			public override bool MoveNext()
			{
				if ( _state == 1 )
				{
					return false;
				}
				if ( _state != 2 )
				{
					find = new WWW("http://crew-server.example/System/FootballClicker/CrewUnfilled.php");
					return Yield(2, find);
				}
				if ( string.IsNullOrEmpty(find.error) )
				{
					MonoBehaviour.print("CrewUnfilled(): " + find.text);
					// An empty body means there are no open crews: a popup shows, search controls
					// are disabled, the input is cleared and the out-of-crew menu is shown.
					if ( find.text == String.Empty )
					{
						Game.Menu.Popup("No available teams. Create your own!");
						game.CrewSearchButton.interactable = false;
						game.CrewSearchCancelButton.interactable = false;
						game.CrewSearchInput.text = String.Empty;
						game.CrewLoadingWheel.SetActive(false);
						game.CrewOutMenu.SetActive(true);
					}
					else if ( game.ParseUnfilled(find.text) )
					{
						// On a successful parse, ParsedUnfilledCrew is listed with the second
						// argument false, whereas SearchCrew passes true for a code match.
						game.CrewSearchButton.interactable = false;
						game.CrewSearchCancelButton.interactable = false;
						game.CrewSearchInput.text = String.Empty;
						game.ListJoinableCrews(game.ParsedUnfilledCrew, false);
					}
					else
					{
						// A body that cannot be parsed gives format error "0".
						game.CrewFormatError("0");
					}
				}
				else
				{
					game.CrewConnectionError();
				}
				YieldDefault(1);
				return false;
			}
			
		}
		
	}
	
	/// <summary>
	/// Looks up a crew by the invite code typed into CrewSearchInput.
	/// </summary>
	[System.Serializable]
	internal sealed class SearchCrewGenerator : Boo.Lang.GenericGenerator<UnityEngine.WWW>
	{
		internal Game game;
		
		public SearchCrewGenerator(Game self_)
		{
			game = self_;
		}
		
		public override System.Collections.Generic.IEnumerator<UnityEngine.WWW> GetEnumerator()
		{
			return new Game.SearchCrewGenerator.SearchCrewEnumerator(game);
		}
		
		[System.Serializable]
		internal sealed class SearchCrewEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WWW>, System.Collections.IEnumerator
		{
			internal string searchTerm;
			internal WWWForm form;
			internal WWW search;
			internal Game game;
			
			public SearchCrewEnumerator(Game self_)
			{
				game = self_;
			}
			
			public override bool MoveNext()
			{
				if ( _state == 1 )
				{
					return false;
				}
				if ( _state != 2 )
				{
					// Hides the out menu and disables the search button before the request, so
					// that button cannot start another search while this one waits.
					game.CrewOutMenu.SetActive(false);
					game.CrewLoadingWheel.SetActive(true);
					game.CrewSearchButton.interactable = false;
					searchTerm = game.CrewSearchInput.text;
					MonoBehaviour.print("SearchCrew(): " + searchTerm);
					form = new WWWForm();
					form.AddField("InviteCode", searchTerm);
					search = new WWW("http://crew-server.example/System/FootballClicker/CrewSearch.php", form);
					return Yield(2, search);
				}
				if ( !string.IsNullOrEmpty(search.error) )
				{
					game.CrewConnectionError();
				}
				else if ( search.text == "0" )
				{
					// Status "0" means no crew has that code: a popup shows and the earlier
					// UnfilledCrews list is shown again.
					Game.Menu.Popup(Loc.L("NoCode"));
					game.CrewSearchButton.interactable = false;
					game.ListJoinableCrews(game.UnfilledCrews, false);
				}
				else if ( game.ParseUnfilled(search.text) )
				{
					game.CrewSearchButton.interactable = false;
					// A parsed match is listed with true; any other text gives format error "2".
					game.ListJoinableCrews(game.ParsedUnfilledCrew, true);
				}
				else
				{
					game.CrewFormatError("2");
				}
				YieldDefault(1);
				return false;
			}
			
		}
		
	}
	
	[System.Serializable]
	internal sealed partial class ListJoinableCrewsGenerator : Boo.Lang.GenericGenerator<object>
	{
		internal Game game;
		
		public ListJoinableCrewsGenerator(Game self_)
		{
			game = self_;
		}
		
		/// <summary>
		/// As with the other generators, each run gets a new enumerator bound to the same Game.
		/// </summary>
		public override System.Collections.Generic.IEnumerator<object> GetEnumerator()
		{
			return new Game.ListJoinableCrewsGenerator.ListJoinableCrewsEnumerator(game);
		}
		
		[System.Serializable]
		internal sealed partial class ListJoinableCrewsEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, System.Collections.IEnumerator
		{
			/// <summary>
			/// State kept across yields of the crew listing: the tops and secondTops RectTransform
			/// arrays, the scrolls flags, the row counter and a position.
			/// </summary>
			internal RectTransform[] tops;
			internal RectTransform[] secondTops;
			internal bool[] scrolls;
			internal int row;
			internal Vector2 position;
			internal Game game;
			
			public ListJoinableCrewsEnumerator(Game self_)
			{
				game = self_;
			}
		}
	}
}
