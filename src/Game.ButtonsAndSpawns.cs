/*
 * Handles the game's UI button presses and defines the small callback objects and hand-built
 * coroutine state machines behind offline cash, ball spawning and falling cash pickups.
 * ButtonWasPressed tests menu prefixes with Menu.Begins before exact names, so the order of its
 * branches decides which nested checks can be reached. The handler classes hold a RowContext and
 * the owning Game, so a row's button can call back into Game with that row's data when invoked.
 * Each generator's Enumerator steps through a numbered _state in MoveNext, and several of them
 * read and write shared Game fields such as ball indices, kicked flags and pickup arrays.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang;

public partial class Game
{
	/// <summary>
	/// Dispatches on the pressed control's name, first narrowing by prefix with Menu.Begins and
	/// then matching exact names; a name that matches no branch does nothing.
	/// </summary>
	public virtual void ButtonWasPressed( string Name )
	{
		if( Menu.Begins( "MainButtons" ) )
		{
			if( Name == "MainButtonsOffense" )
			{
				PaneSelect( "Offense" );
			}
			else if( Name == "MainButtonsDefense" )
			{
				PaneSelect( "Defense" );
			}
			else if( Name == "MainButtonsSkills" )
			{
				PaneSelect( "Skills" );
			}
			else if( Name == "MainButtonsCrew" )
			{
				PaneSelect( "Crew" );
			}
			else if( Name == "MainButtonsStore" )
			{
				PaneSelect( "Store" );
			}
			else if( Name == "MainButtonsStadium" )
			{
				PaneSelect( "Stadium" );
			}
			else if( Name == "MainButtonsProfile" )
			{
				PaneSelect( "Profile" );
			}
		}
		else if( Menu.Begins( "Player" ) )
		{
			if( Name == "PlayerBack" )
			{
				// Stops the FlashButton coroutine, then puts the quarterback purchase button and
				// the back button back to full alpha, because the flash can stop while either one
				// is partly transparent.
				StopCoroutine( "FlashButton" );
				Color purchaseColor = Rows[ "quarterback" ].PurchaseButton.image.color;
				purchaseColor.a = 1f;
				Rows[ "quarterback" ].PurchaseButton.image.color = purchaseColor;
				Color backColor = PlayerBack.image.color;
				backColor.a = 1;
				PlayerBack.image.color = backColor;
				PlayerMenu.SetActive( false );
				return;
			}
			else if( Name == "PlayerButtonsStats" )
			{
				ShowPlayer( VisiblePlayer );
			}
			else if( Name == "PlayerButtonsSign" )
			{
				ShowSign( VisiblePlayer );
			}
			else if( Name == "PlayerButtonsShare" )
			{
				Menu.ShareFacebook( "http://evbebex.example/" + App.EvbebexURL + "/" );
				return;
			}
			else if( Name == "PlayerButtonsTweet" )
			{
				// Builds the share text from the visible player's fields; statAverage is formatted
				// with "F1" to one decimal, so 82.46 shows as "82.5".
				Menu.ShareTwitter( "My " + VisiblePlayer.abbreviation + " in " + App.Name + " - " + VisiblePlayer.nameFirst.ToUpper() + " " + VisiblePlayer.nameLast.ToUpper() + " - " + ConvertWeight( VisiblePlayer.weight ) + " - " + ConvertHeight( VisiblePlayer.height ) + " - " + VisiblePlayer.statAverage().ToString( "F1" ) + " overall. Play now for free! http://evbebex.example/" + App.EvbebexURL );
				return;
			}
		}
		else if( Name == "ScoreRematch" )
		{
			// Hiding the rematch button before starting NewSession stops it from being pressed
			// again while that coroutine runs.
			ScoreRematch.gameObject.SetActive( false );
			StartCoroutine_Auto( NewSession( true ) );
			return;
		}
		else if( Name == "ScoreProfile" )
		{
			ProfileFriendCode.text = Loc.L( "MY FRIEND CODE" ).ToUpper() + ": " + Saver.Get( "code" );
			ProfileMenu.SetActive( true );
			return;
		}
		else if( Menu.Begins( "Crew" ) )
		{
			if( Menu.Begins( "CrewOut" ) )
			{
				if( Menu.Begins( "CrewOutTab" ) )
				{
					// The text Menu.Trim returns is passed on as the category name for the tab
					// that was pressed.
					ChangeNotInCrewCategory( Menu.Trim() );
				}
			}
			else if( Menu.Begins( "CrewJoin" ) )
			{
				if( Name == "CrewJoinSearchCancel" )
				{
					SearchCrewCancel();
				}
				else if( Name == "CrewJoinSearchButton" )
				{
					StartCoroutine_Auto( SearchCrew() );
				}
			}
			else if( Menu.Begins( "CrewCreate" ) )
			{
				if( Name == "CrewCreateIcon" )
				{
					CrewChooseIconMenu.SetActive( true );
				}
				else if( Name == "CrewCreateButton" )
				{
					StartCoroutine_Auto( CrewCreate() );
				}
			}
			else if( Menu.Begins( "CrewIn" ) )
			{
				if( Menu.Begins( "CrewInTab" ) )
				{
					ChangeInCrewCategory( Menu.Trim() );
				}
			}
			else if( Menu.Begins( "CrewMine" ) )
			{
				if( Name == "CrewMineLeave" )
				{
					CrewLeaveButtonEvent();
				}
				else if( Name == "CrewMineKick" )
				{
					CrewKickMenu.SetActive( true );
				}
				else if( Name == "CrewMineMotto" )
				{
					CrewMottoMenu.SetActive( true );
					// Fills the motto dialog with the crew's current privacy flag and motto, so a
					// submit that changes nothing writes the same values back.
					CrewMottoPrivacy.isOn = YourCrew.IsPrivate;
					CrewMottoSubmitBox.text = YourCrew.Motto;
				}
				else if( Name == "CrewMineInviteEmail" )
				{
					string subject = "Join my team in " + App.Name;
					// The email body adds the output of Menus.GenerateAllLinks to the invite text,
					// while the text-message and tweet versions add a single link.
					string body = "Join my team in " + App.Name + " with invite code " + Saver.Get( "CrewInviteCode" ) + ". It's free!\n";
					body = body + Menus.GenerateAllLinks();
					Menus.SendEmail( subject, body );
				}
				else if( Name == "CrewMineInviteText" )
				{
					Menus.SendText( "Join my team in " + App.Name + " with invite code " + Saver.Get( "CrewInviteCode" ) + ". It's free! http://evbebex.example/" + App.EvbebexURL + "/" );
				}
				else if( Name == "CrewMineInviteTweet" )
				{
					Menu.ShareTwitter( "Join my team in " + App.Name + " with invite code " + Saver.Get( "CrewInviteCode" ) + ". It's free! http://evbebex.example/" + App.EvbebexURL + "/" );
				}
				else if( Name == "CrewMineInviteShare" )
				{
					Menu.ShareFacebook( "http://evbebex.example/" + App.EvbebexURL + "/" );
				}
			}
			else if( Name == "CrewChatSend" )
			{
				// Only an empty string or one single space is rejected; other whitespace, such as
				// two spaces, still reaches CrewSendMessage.
				if( CrewChatInput.text == "" || CrewChatInput.text == " " )
				{
					return;
				}
				else
				{
					StartCoroutine_Auto( CrewSendMessage() );
				}
			}
			else if( Name == "CrewMottoSubmit" )
			{
				StartCoroutine_Auto( CrewMottoSubmitComplete() );
			}
		}
		else if( Menu.Begins( "GameOver" ) )
		{
			if( Name == "GameOverBonusExit" )
			{
				GameOverMenu.SetActive( false );
			}
			else if( Name == "GameOverBonusVideo" )
			{
				WatchingVideo = true;
				// Counts the video in the saved TotalVideos total, re-enables the exit button and
				// copies the bonus payout labels over the normal ones.
				Saver.SetInt( "TotalVideos", Saver.GetInt( "TotalVideos" ) + 1 );
				Menu.RunVideo();
				GameOverBonusMenu.SetActive( false );
				GameOverExitButton.interactable = true;
				GameOverPayoutDiamonds.text = GameOverPayoutBonusDiamonds.text;
				GameOverPayoutTrophies.text = GameOverPayoutBonusTrophies.text;
				GameOverPayoutMedals.text = GameOverPayoutBonusMedals.text;
			}
		}
		else if( Menu.Begins( "Store" ) )
		{
			if( Name == "StoreVideo" )
			{
				// Sets the counter to half of StoreVideoTrigger, so a trigger of 10 gives 5, and
				// hides the video row until UpdatePanes runs again.
				StoreVideoCounter = StoreVideoTrigger / 2;
				StoreVideoRow.SetActive( false );
				UpdatePanes();
				Menu.RunVideo();
				return;
			}
			else if( Name == "StoreCash" )
			{
				AddCash( StoreCashPayout() );
				// The tuned diamond cost is rounded, negated and cast to int, so a tune of 49.6
				// becomes -50 and AddCurrency takes away 50.
				AddCurrency( (int)-Mathf.Round( Menus.Tune( "TuneStoreCashDiamondsRequired" ) ) );
				return;
			}
			else if( Name == "StoreDoubler" )
			{
				Saver.Set( "Doubler", true );
				AddCurrency( (int)-Mathf.Round( Menus.Tune( "TuneStoreDoublerDiamondsRequired" ) ) );
				UpdatePanes();
				return;
			}
			else if( Name == "StoreRefresh" )
			{
				// Charges the refresh cost, then sets every skill's use date to the same fixed
				// early timestamp and saves before redrawing the panes.
				AddCurrency( (int)-StoreRefreshCostDiamonds() );
				for( int skill = 0; skill < SkillSprites.Length; skill++ )
				{
					SetSkillUseDate( skill, "01/01/2011 01:01:01" );
				}
				Saver.Save();
				UpdatePanes();
				return;
			}
			else if( Name == "StoreRate" )
			{
				StartCoroutine_Auto( StoreRatePressed() );
				return;
			}
			else if( Name == "StoreFacebook" )
			{
				StartCoroutine_Auto( StoreFacebookPressed() );
				return;
			}
			else if( Name == "StoreTwitter" )
			{
				StartCoroutine_Auto( StoreTwitterPressed() );
				return;
			}
			else if( Menu.Begins( "StoreIAP" ) )
			{
				// The in-app product id is "diamonds" followed by the text Menu.Trim returns.
				Menu.Purchase( "diamonds" + Menu.Trim() );
			}
		}
		else if( Name == "BankBack" )
		{
			BankMenu.SetActive( false );
			ProfileMenu.SetActive( true );
			// Moves the IAP rows back from the bank to the end of the store; this mirrors
			// ProfileBank, so the rows keep their order. For example, bank [A,B,C] is taken from
			// index 0 each time and appended, giving store [...,A,B,C].
			for( int product = 0; product < App.IAPProducts.Count; product++ )
			{
				Transform Row = BankRowParent.GetChild( 0 );
				Row.SetParent( StoreRowParent );
				// SetParent keeps world placement by default, so scale and local z are reset after
				// each move to fit the new parent.
				Row.transform.localScale = Vector3.one;
				Vector3 localPosition = Row.transform.localPosition;
				localPosition.z = 0;
				Row.transform.localPosition = localPosition;
				Row.transform.SetSiblingIndex( StoreRowParent.childCount - 1 );
			}
		}
		else if( Name == "AchievementsBack" )
		{
			AchievementsMenu.SetActive( false );
			ProfileMenu.SetActive( true );
		}
		else if( Name == "DismissButton" )
		{
			// DismissActive is also read by pickup launches, which then keep new pickups within an
			// x offset of 0 to 0.1.
			PaneSelect( "None" );
			DismissActive = true;
		}
		else if( Menu.Begins( "Profile" ) )
		{
			if( Name == "ProfileBack" )
			{
				ProfileMenu.SetActive( false );
			}
			else if( Name == "ProfileLeaderboards" )
			{
				Menu.ShowLeaderboards();
			}
			else if( Name == "ProfileAchievements" )
			{
				AchievementsMenu.SetActive( true );
				ProfileMenu.SetActive( false );
				NotificationAchievements.SetActive( false );
				NotificationProfile.SetActive( false );
				UpdatePanes();
			}
			else if( Name == "ProfileBank" )
			{
				BankMenu.SetActive( true );
				ProfileMenu.SetActive( false );
				// Takes the last store child once for each IAP product and inserts it at index 0
				// of the bank, so store [...,A,B,C] becomes bank [A,B,C]. This assumes those rows
				// are the last children of StoreRowParent.
				for( int product = 0; product < App.IAPProducts.Count; product++ )
				{
					Transform Row = StoreRowParent.GetChild( StoreRowParent.childCount - 1 );
					Row.SetParent( BankRowParent );
					Row.transform.localScale = Vector3.one;
					Vector3 localPosition = Row.transform.localPosition;
					localPosition.z = 0;
					Row.transform.localPosition = localPosition;
					Row.transform.SetSiblingIndex( 0 );
				}
			}
			else if( Name == "ProfileMusic" )
			{
				// Flips the saved mute flag first, so ToggleMute acts on the new value.
				Saver.Set( "MuteMusic", !Saver.GetBoolean( "MuteMusic" ) );
				ToggleMute();
			}
			else if( Name == "ProfileSound" )
			{
				Saver.Set( "MuteSound", !Saver.GetBoolean( "MuteSound" ) );
				ToggleMute();
			}
			else if( Name == "ProfileName" )
			{
				// ProfileNameEntry is set before Login so that code handling the login can tell
				// this request came from the name button.
				ProfileNameEntry = true;
				Menu.Login();
				return;
			}
			else if( Name == "ProfileHelp" )
			{
				Application.OpenURL( "http://evbebex.example/" + App.EvbebexURL + "/support/" );
			}
			else if( Name == "ProfileMoreFootballShowdown2015" )
			{
				// Each "more" button maps to a fixed key, More0 through More7, which Menu.MoreLink
				// resolves.
				Menu.MoreLink( "More0" );
				return;
			}
			else if( Name == "ProfileMoreBasketballShowdown2015" )
			{
				Menu.MoreLink( "More1" );
				return;
			}
			else if( Name == "ProfileMoreSoccerShowdown2015" )
			{
				Menu.MoreLink( "More2" );
				return;
			}
			else if( Name == "ProfileMoreShootingShowdown2" )
			{
				Menu.MoreLink( "More3" );
				return;
			}
			else if( Name == "ProfileMoreCivCrafter" )
			{
				Menu.MoreLink( "More4" );
				return;
			}
			else if( Name == "ProfileMoreCivMiner" )
			{
				Menu.MoreLink( "More5" );
				return;
			}
			else if( Name == "ProfileMoreGuncrafter" )
			{
				Menu.MoreLink( "More6" );
				return;
			}
			else if( Name == "ProfileMoreMonsterCrafter" )
			{
				Menu.MoreLink( "More7" );
				return;
			}
		}
	}
	
	public virtual void Main()
	{
	}
	
	/// <summary>
	/// Combines the localized, uppercased label with the kicker's effectEfficiency value.
	/// </summary>
	internal string KickerTapPointsText()
	{
		return Loc.L( "Tap Points" ).ToUpper() + ": " + civData[ "kicker" ].effectEfficiency().ToString();
	}
	
	/// <summary>
	/// Holds one row's data and its id; the handler classes below keep a reference to it and read
	/// it only when Invoke runs.
	/// </summary>
	[Serializable]
	internal class RowContext
	{
		
		internal RowData Data;
		
		internal string Id;
	}
	
	/// <summary>
	/// Because Closure is a reference, Invoke uses whatever Data holds at call time, not what it
	/// held when the handler was built.
	/// </summary>
	[Serializable]
	internal class DoPurchaseHandler
	{
		
		internal Game.RowContext Closure;
		
		internal Game Owner;
		
		public DoPurchaseHandler( Game.RowContext Closure, Game Owner )
		{
			this.Closure = Closure;
			this.Owner = Owner;
		}
		
		public void Invoke()
		{
			Owner.doPurchase( Closure.Data.Obj, Closure.Data.PurchaseQuantity );
		}
	}
	
	[Serializable]
	internal class ShowPlayerHandler
	{
		
		internal Game Owner;
		
		internal Game.RowContext Closure;
		
		public ShowPlayerHandler( Game Owner, Game.RowContext Closure )
		{
			this.Owner = Owner;
			this.Closure = Closure;
		}
		
		public void Invoke()
		{
			Owner.ShowPlayer( Closure.Data.Obj );
		}
	}
	
	[Serializable]
	internal class PurchaseStadiumHandler
	{
		
		internal Game.RowContext Closure;
		
		internal Game Owner;
		
		public PurchaseStadiumHandler( Game.RowContext Closure, Game Owner )
		{
			this.Closure = Closure;
			this.Owner = Owner;
		}
		
		public void Invoke()
		{
			Owner.PurchaseStadium( Closure.Id );
		}
	}
	
	[Serializable]
	internal class SignNewHandler
	{
		
		internal Game.RowContext Closure;
		
		internal Game Owner;
		
		public SignNewHandler( Game.RowContext Closure, Game Owner )
		{
			this.Closure = Closure;
			this.Owner = Owner;
		}
		
		public void Invoke()
		{
			// The trailing character of the row's id selects the slot, so these row ids must end in
			// a single identifying character.
			Owner.SignNew( Closure.Id.Substring( Closure.Id.Length - 1 ) );
		}
	}
	
	[Serializable]
	internal class PurchaseAchievementHandler
	{
		
		internal Game Owner;
		
		internal Game.RowContext Closure;
		
		public PurchaseAchievementHandler( Game Owner, Game.RowContext Closure )
		{
			this.Owner = Owner;
			this.Closure = Closure;
		}
		
		public void Invoke()
		{
			// Same naming rule as SignNewHandler: the final character of the row's id identifies
			// the item.
			Owner.PurchaseAchievement( Closure.Data.PurchaseQuantity, Closure.Id.Substring( Closure.Id.Length - 1 ) );
		}
	}
	
	/// <summary>
	/// Passes the row's quantity and the last character of its id, so an id of "row7" passes "7";
	/// an empty id would make Substring throw.
	/// </summary>
	[Serializable]
	internal class PurchaseStatHandler
	{
		
		internal Game.RowContext Closure;
		
		internal Game Owner;
		
		public PurchaseStatHandler( Game.RowContext Closure, Game Owner )
		{
			this.Closure = Closure;
			this.Owner = Owner;
		}
		
		public void Invoke()
		{
			Owner.PurchaseStat( Closure.Data.PurchaseQuantity, Closure.Id.Substring( Closure.Id.Length - 1 ) );
		}
	}
	
	/// <summary>
	/// Wraps a one-shot coroutine that grants cash for time spent away and then briefly locks the
	/// resume dialog's exit button.
	/// </summary>
	[Serializable]
	internal sealed class ResumeCashGenerator : GenericGenerator< WaitForSeconds >
	{
		
		internal int SecondsAway;
		
		internal Game Self;
		
		public ResumeCashGenerator( int SecondsAway, Game self_ )
		{
			this.SecondsAway = SecondsAway;
			Self = self_;
		}
		
		public override IEnumerator< WaitForSeconds > GetEnumerator()
		{
			return new Game.ResumeCashGenerator.Enumerator( SecondsAway, Self );
		}
		
		[Serializable]
		internal sealed class Enumerator : GenericGeneratorEnumerator< WaitForSeconds >, IEnumerator
		{
			
			internal Super Cash;
			
			internal int SecondsAway;
			
			internal Game Self;
			
			public Enumerator( int SecondsAway, Game self_ ) : base()
			{
				this.SecondsAway = SecondsAway;
				Self = self_;
			}
			
			public override bool MoveNext()
			{
				// On the first call the default case yields once and moves to state 2, so the
				// award runs on the next step; state 3 runs after the 1.5-second wait, and state 1
				// means finished.
				switch( _state )
				{
				case 1:
					return false;
				case 2:
					// If a game is starting or in progress, the enumerator ends without showing
					// the dialog or awarding anything.
					if( Game.StartingGame || Game.InGame )
					{
						return false;
					}
					
					// Cash is TuneCostGrowth raised to (TotalPractice + 1), times SecondsAway
					// clamped to 0 to 600, times 0.2 and the resume scalar. With growth 1.1,
					// practice 1, 900 seconds away and scalar 1, that is 1.21 × 600 × 0.2 = 145.2.
					Cash = Super.Pow( Menus.Tune( "TuneCostGrowth" ), Self.TotalPractice() + 1 ) * Mathf.Clamp( SecondsAway, 0, 600 ) * 0.2f * Menus.Tune( "TuneResumeCashScalar" );
					Self.ResumeMenu.SetActive( true );
					Self.ResumeCashValue.text = "+" + Cash.ToString();
					if( Settings.Language != "English" )
					{
						Self.ResumeExplanation.SetActive( false );
					}
					
					Self.AddCash( Cash );
					// Exit stays disabled until state 3, after the 1.5-second wait.
					Self.ResumeExit.interactable = false;
					return Yield( 3, new WaitForSeconds( 1.5f ) );
				case 3:
					Self.ResumeExit.interactable = true;
					YieldDefault( 1 );
					return false;
				default:
					return YieldDefault( 2 );
				}
			}
		}
	}
	
	/// <summary>
	/// Wraps a coroutine that takes the next ball from the player's or the opponent's ring of balls
	/// and grows it onto the tee over roughly a third of a second.
	/// </summary>
	[Serializable]
	internal sealed class SpawnBallGenerator : GenericGenerator< object >
	{
		
		internal bool YourBall;
		
		internal Game Self;
		
		public SpawnBallGenerator( bool YourBall, Game self_ )
		{
			this.YourBall = YourBall;
			Self = self_;
		}
		
		public override IEnumerator< object > GetEnumerator()
		{
			return new Game.SpawnBallGenerator.Enumerator( YourBall, Self );
		}
		
		[Serializable]
		internal sealed class Enumerator : GenericGeneratorEnumerator< object >, IEnumerator
		{
			
			internal GameObject BallObject;
			
			internal int BallSlot;
			
			internal float Progress;
			
			internal bool YourBall;
			
			internal Game Self;
			
			public Enumerator( bool YourBall, Game self_ ) : base()
			{
				this.YourBall = YourBall;
				Self = self_;
			}
			
			/// <summary>
			/// The default case spawns the ball; if SpawnBall reports a first spawn, the ball is
			/// already in place and the enumerator finishes at once. Otherwise Progress starts at 0
			/// and grows by three times deltaTime each step.
			/// </summary>
			public override bool MoveNext()
			{
				switch( _state )
				{
				case 1:
					return false;
				case 2:
					Progress += Time.deltaTime * 3f;
					break;
				default:
					if( SpawnBall() )
					{
						return FinishSpawn();
					}
					
					Progress = 0f;
					break;
				}
				
				if( Progress < 1f )
				{
					if( BallWaiting() )
					{
						Vector3 Position = BallObject.transform.position;
						// The ball rises from 0.25 below tee height while it scales up, so at
						// Progress 0.5 it sits 0.125 below and has scale 0.05.
						Position.y = Self.Ball.position.y - ( 1f - Progress ) * 0.25f;
						BallObject.transform.position = Position;
						BallObject.transform.localScale = Vector3.Lerp( Vector3.zero, Vector3.one * 0.1f, Progress );
					}
					
					return YieldDefault( 2 );
				}
				
				// When Progress passes 1, the ball is snapped to exact tee height and full size,
				// unless it was kicked during the animation.
				if( BallWaiting() )
				{
					Vector3 Position = BallObject.transform.position;
					Position.y = Self.Ball.position.y;
					BallObject.transform.position = Position;
					BallObject.transform.localScale = Vector3.one * 0.1f;
				}
				
				return FinishSpawn();
			}
			
			private bool BallWaiting()
			{
				// && binds tighter than ||, so this reads the kicked flag from the array for the
				// side being spawned, at the recorded slot.
				return YourBall && !Self.BallsKicked[ BallSlot ] || !YourBall && !Self.BallsKickedOpp[ BallSlot ];
			}
			
			private bool SpawnBall()
			{
				if( YourBall )
				{
					// Advances the ring index and wraps it, so with three balls index 2 moves to
					// 0; that slot's kicked flag is cleared, and BallSlot records it in case the
					// index moves on again.
					Self.BallIndex++;
					if( Self.BallIndex >= Self.Balls.Length )
					{
						Self.BallIndex = 0;
					}
					
					BallObject = Self.Balls[ Self.BallIndex ].gameObject;
					Self.BallsKicked[ Self.BallIndex ] = false;
					BallSlot = Self.BallIndex;
				}
				else
				{
					Self.BallIndexOpp++;
					if( Self.BallIndexOpp >= Self.BallsOpp.Length )
					{
						Self.BallIndexOpp = 0;
					}
					
					BallObject = Self.BallsOpp[ Self.BallIndexOpp ].gameObject;
					Self.OppBallOnTee = true;
					Self.BallsKickedOpp[ Self.BallIndexOpp ] = false;
					BallSlot = Self.BallIndexOpp;
				}
				
				BallObject.gameObject.GetComponent< MeshFilter >().mesh = Self.BallMesh;
				// Making the ball kinematic, with no gravity and no collider, keeps physics from
				// moving it while it sits on the tee.
				BallObject.rigidbody.useGravity = false;
				BallObject.rigidbody.isKinematic = true;
				BallObject.collider.enabled = false;
				BallObject.transform.position = Self.Ball.position + new Vector3( 0, 1f, 0 );
				BallObject.transform.rotation = Self.Ball.rotation;
				BallObject.gameObject.SetActive( true );
				if( !YourBall )
				{
					Vector3 Position = BallObject.transform.position;
					// The opponent's ball is moved sideways by 0.25 times OpponentSide from the
					// player's tee position.
					Position.x = Position.x + 0.25f * Self.OpponentSide;
					BallObject.transform.position = Position;
				}
				
				// The player's first ball appears at full size and tee height with no grow-in
				// animation, and the true return value tells MoveNext to finish straight away.
				if( Self.FirstSpawn && YourBall )
				{
					Vector3 Position = BallObject.transform.position;
					Position.y = Self.Ball.position.y;
					BallObject.transform.position = Position;
					BallObject.transform.localScale = Vector3.one * 0.1f;
					return true;
				}
				
				return false;
			}
			
			private bool FinishSpawn()
			{
				// Clears the first-spawn flag for the side that just spawned, so later spawns for
				// that side use the animation.
				BallObject.transform.localScale = Vector3.one * 0.1f;
				if( YourBall )
				{
					Self.FirstSpawn = false;
				}
				else
				{
					Self.FirstSpawnOpp = false;
				}
				
				YieldDefault( 1 );
				return false;
			}
		}
	}
	
	/// <summary>
	/// Wraps a coroutine that launches one cash pickup, drifts and spins it down to the floor with
	/// a shadow under it, then starts counting it.
	/// </summary>
	[Serializable]
	internal sealed class SpawnPickupGenerator : GenericGenerator< object >
	{
		
		internal int Index;
		
		internal Game Self;
		
		public SpawnPickupGenerator( int Index, Game self_ )
		{
			this.Index = Index;
			Self = self_;
		}
		
		public override IEnumerator< object > GetEnumerator()
		{
			return new Game.SpawnPickupGenerator.Enumerator( Index, Self );
		}
		
		[Serializable]
		internal sealed class Enumerator : GenericGeneratorEnumerator< object >, IEnumerator
		{
			
			internal Super Value;
			
			internal Transform Pickup;
			
			internal float StartX;
			
			internal Transform Shadow;
			
			internal Material ShadowMaterial;
			
			internal float DriftX;
			
			internal Vector3 Spin;
			
			internal float Angle;
			
			internal float FallSpeed;
			
			internal int Index;
			
			internal Game Self;
			
			public Enumerator( int Index, Game self_ ) : base()
			{
				this.Index = Index;
				Self = self_;
			}
			
			public override bool MoveNext()
			{
				switch( _state )
				{
				case 1:
					return false;
				case 2:
					break;
				default:
					Launch();
					break;
				}
				
				// The pickup keeps falling while it is above -0.8 and still live; if
				// PickupsLive[Index] is cleared first, the enumerator ends without counting or
				// playing a sound.
				if( Pickup.position.y > -0.8f && Self.PickupsLive[ Index ] )
				{
					Fall();
					return YieldDefault( 2 );
				}
				
				if( Pickup.position.y <= -0.8f )
				{
					// On reaching the floor, CountPickup is started for this slot and the pop
					// sound plays with a slightly random pitch between 1 and 1.1.
					Self.StartCoroutine_Auto( Self.CountPickup( Index ) );
					Self.PopSource.pitch = UnityEngine.Random.Range( 1f, 1.1f );
					Self.PopSource.Play();
				}
				
				YieldDefault( 1 );
				return false;
			}
			
			private void Launch()
			{
				// Value is TuneCostGrowth raised to TotalPractice, times the cash scalar and the
				// extra-player multiplier, and never less than 1.
				Value = Super.Pow( Menus.Tune( "TuneCostGrowth" ), Self.TotalPractice() ) * new Super( Menus.Tune( "TuneCashScalar" ) );
				Value *= Self.ExtraPlayerMultiplier();
				Value = Super.Clamp( Value, 1f, float.PositiveInfinity );
				// Advances and wraps the shared PickupsIndex counter; this enumerator itself moves
				// the pickup at Index.
				Self.PickupsIndex++;
				if( Self.PickupsIndex >= Self.Pickups.Length )
				{
					Self.PickupsIndex = 0;
				}
				
				Self.PickupsLive[ Index ] = true;
				Self.PickupValues[ Index ] = Value;
				Pickup = Self.Pickups[ Index ].transform;
				Pickup.position = new Vector3( 0, Self.transform.position.y + 0.56f, Self.transform.position.z + 0.8f );
				StartX = Pickup.position.x;
				Pickup.localScale = Self.CashSize;
				
				Vector3 Position = Pickup.position;
				// The x offset is drawn from 0 to 0.1 while DismissActive is set and from 0 to
				// 0.33 otherwise; below, it is mirrored to the negative side half the time, and z
				// gets up to 0.4 added.
				if( Self.DismissActive )
				{
					Position.x = UnityEngine.Random.Range( 0f, 0.1f );
				}
				else
				{
					Position.x = UnityEngine.Random.Range( 0f, 0.33f );
				}
				
				Pickup.position = Position;
				Position = Pickup.position;
				Position.z = Position.z + UnityEngine.Random.Range( 0f, 0.4f );
				Pickup.position = Position;
				Pickup.gameObject.SetActive( true );
				// The loop keeps the last child it visits, so the shadow is the pickup's last
				// child transform.
				foreach( Transform Child in Pickup )
				{
					Shadow = Child;
					ShadowMaterial = Child.gameObject.renderer.material;
				}
				
				if( !( UnityEngine.Random.value <= 0.5f ) )
				{
					Position = Pickup.position;
					Position.x = Position.x * -1;
					Pickup.position = Position;
				}
				
				DriftX = UnityEngine.Random.Range( -0.2f, 0.2f );
				// A pickup more than 0.2 from centre is made to drift back toward it: at x 0.3, a
				// drift of 0.15 becomes -0.15.
				if( !( Pickup.position.x <= 0.2f ) )
				{
					DriftX = Mathf.Abs( DriftX ) * -1;
				}
				else if( !( Pickup.position.x >= -0.2f ) )
				{
					DriftX = Mathf.Abs( DriftX );
				}
				
				Spin = new Vector3( UnityEngine.Random.Range( -1f, 1f ), UnityEngine.Random.Range( -1f, 1f ), UnityEngine.Random.Range( -1f, 1f ) ) * 10f;
				Angle = 0f;
				// Spin components lie between -10 and 10, and FallSpeed scales the base fall rate
				// of 0.5 per second to between 0.35 and 0.5.
				FallSpeed = UnityEngine.Random.Range( 0.7f, 1f );
			}
			
			private void Fall()
			{
				Angle += Time.deltaTime * 20f;
				Vector3 Position = Pickup.position;
				Position.y = Position.y - Time.deltaTime * 0.5f * FallSpeed;
				Pickup.position = Position;
				Position = Pickup.position;
				Position.x = Position.x + Time.deltaTime * DriftX;
				Pickup.position = Position;
				// Rotation is rebuilt each step from a fixed -90 degree base plus Angle times each
				// spin component, so rotations do not build up from frame to frame.
				Pickup.eulerAngles = new Vector3( -90f, 0, 0 );
				Pickup.Rotate( new Vector3( 0, 0, Angle * Spin.z ) );
				Pickup.Rotate( new Vector3( 0, Angle * Spin.y, 0 ) );
				Pickup.Rotate( new Vector3( Angle * Spin.x, 0, 0 ) );
				Shadow.eulerAngles = new Vector3( 0, Angle * Spin.z, 0 );
				// The shadow stays at a fixed floor height and moves back in z by the pickup's
				// height above -0.8. Its size is 300 plus 2000 times the height above -0.87, so at
				// y = -0.8 it is 440.
				Shadow.position = new Vector3( Pickup.position.x, -0.8597317f, Pickup.position.z + ( Pickup.position.y + 0.8f ) );
				Shadow.localScale = Vector3.one * ( 300 + ( Pickup.position.y + 0.87f ) * 2000f );
				Vector3 Scale = Shadow.localScale;
				// Narrows the shadow's x scale between 0.2 and 1 times its size as the y spin
				// turns, using the cosine of the spin angle.
				Scale.x = Scale.x * ( Mathf.Abs( Mathf.Cos( Angle * Spin.y * Mathf.Deg2Rad ) ) * 0.8f + 0.2f );
				Shadow.localScale = Scale;
				Color ShadowColor = ShadowMaterial.color;
				// Alpha is 0.6 minus 0.6 times the height above -0.87, so the shadow is fainter
				// when the pickup is higher: about 0.56 at y = -0.8, and 0 at y = 0.13.
				ShadowColor.a = 0.6f - ( Pickup.position.y + 0.87f ) * 0.6f;
				ShadowMaterial.color = ShadowColor;
			}
		}
	}
	
	[Serializable]
	internal sealed partial class CountPickupGenerator : GenericGenerator< object >
	{
		
		internal int Index;
		
		internal Game Self;
		
		public CountPickupGenerator( int Index, Game self_ )
		{
			this.Index = Index;
			Self = self_;
		}
		
		/// <summary>
		/// Hands the pickup slot and the owning Game to CollectPickupEnumerator, which does the
		/// counting.
		/// </summary>
		public override IEnumerator< object > GetEnumerator()
		{
			return new Game.CountPickupGenerator.CollectPickupEnumerator( Index, Self );
		}
	}
}
