/*
 * Holds the state of the Game MonoBehaviour, split into three kinds of fields grouped by the
 * screen or feature they belong to. Public fields of Unity types are serialized and assigned in
 * the inspector, so they point at scene objects, prefabs, sprites, materials and audio before any
 * code runs. Private fields are not serialized and hold runtime state, starting at their
 * initializers or at the type default. Static fields marked NonSerialized are shared through the
 * class itself, so other code can read them without holding a Game reference.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public partial class Game : MonoBehaviour
{
	// VARIOUS REFERENCES
	[NonSerialized]
	public static Menus Menu;
	[NonSerialized]
	public static Game TheGame;
    
	// RARELY EDITED SCENE ELEMENTS
	public GameObject Cash;
	public GameObject Field;
	public Transform RainPart;
	public Transform SnowPart;
	public ParticleSystem RainBounce;
	public ParticleSystem RainPool;
	public ParticleSystem RainDrops;
	public ParticleSystem SnowFlakes;
	public Material FieldDefault;
	public Material FieldRain;
	public Material FieldSnowMedium;
	public Material FieldSnowFull;
	public Text DefenseHeaderTitle;
	/// <summary>
	/// Public arrays get their length and contents from the inspector, so an index that works
	/// depends on how many entries the scene assigns.
	/// </summary>
	public Texture2D[] BallTextures;
	public GameObject[] QualityObjects;
	public ParticleSystem ParticlesYou;
	public ParticleSystem ParticlesOpp;
	public ParticleSystem UpgradeParticles;
	public ParticleSystem ProgressParticles;
	public Camera LowerCamera;
	public Transform Ball;
	public Mesh BallMesh;
	public Mesh BallLODMesh;
	public Transform[] Balls;
	/// <summary>
	/// Private array with no initializer, so it is null until code allocates it. Unity does not
	/// serialize private fields, so the inspector can never fill it the way it fills the public
	/// Balls array.
	/// </summary>
	bool[] BallsKicked;
	public Transform[] BallsOpp;
	/// <summary>
	/// Same as BallsKicked but for the opponent. It stays null until code allocates it, and its
	/// length is not tied to BallsOpp by anything here.
	/// </summary>
	bool [] BallsKickedOpp;
	public GameObject OppTee;
	public GameObject RowPrefab;
	public GameObject RowPlayerPrefab;
	public GameObject RowSignPrefab;
	public GameObject RowStadiumPrefab;
	public GameObject RowAchievementsPrefab;
	public Texture BallStandardTexture;
	public Texture BallGoldTexture;
	public Material BallMat;
	public Material BallMatOpp;

	// AUDIO TRACKS
	public AudioSource MusicSource;
	public AudioSource BossMusic;
	public AudioClip[] BossSongs;
	public AudioSource GongSource;
	public AudioSource KickSource;
	public AudioSource BingSource;
	public AudioSource PopSource;
	public AudioClip TapSound;
	public AudioSource CompleteSound;
	public AudioSource AdvanceSound;
	public AudioSource LoseSound;
	public AudioSource UpgradeSound;
	public AudioSource CrowdSound;
	public Transform AudioSourceParent;

	// STANDARD UI
	List<GameObject> SoundSources;
	List<GameObject> MusicSources;
	public Sprite RowCashIcon; 
	public Sprite RowDiamondIcon; 
	public Sprite RowSprite; 
	public Sprite RowSuperstarSprite; 
	public Sprite StoreRowCash;
	public Sprite StoreRowDiamonds;

	// ACHIEVEMENTS UI
	public GameObject AchievementsMenu;
	public Transform AchievementsRowParent;
	public Sprite AchievementsStarUnfilled;
	public Sprite AchievementsStarFilled;

	// BANK MENU
	public GameObject BankMenu;
	public Transform BankRowParent;

	// CHAMPION MENU
	public GameObject ChampionMenu;
	public CanvasGroup ChampionCanvas;
	public Text ChampionTitleFirstLine;
	public GameObject ChampionRetiredRow;
	/// <summary>
	/// These four arrays are private and start null, unlike the public ChampionRetiredRow template
	/// above them. They exist only once code builds them.
	/// </summary>
	GameObject[] ChampionRetiredRows;
	Text[] ChampionRetiredRowNamesFirst;
	Text[] ChampionRetiredRowNamesLast;
	Text[] ChampionRetiredRowPositions;
	public GameObject ChampionRetiredNone;

	// COUNTDOWN MENU
	public GameObject CountdownMenu;
	public Image[] CountdownNumbers;

	// CREW MENU
	public GameObject CrewMenu;
	public GameObject CrewBoardsMenu;
    public GameObject CrewBoardsWeeklyBanner;
    public Text[] CrewBoardsWeeklyPrizeAmounts;
    public GameObject CrewBoardsCareerBanner;
    public Text CrewBoardsConquestEnds;
    public Sprite CrewBoardsWeeklyBox;
    public Sprite CrewBoardsCareerBox;
    public GameObject CrewOutMenu;
    public Button[] CrewOutTabs;
    public GameObject CrewChooseIconMenu;
    public GameObject CrewChooseIconButton;
	public GameObject CrewCreateMenu;
	public InputField CrewCreateName;
	public Text CrewCreateNameError;
	public InputField CrewCreateTag;
	public Text CrewCreateTagError;
	public InputField CrewCreateMotto;
	public Toggle CrewCreatePrivacy;
	public Button CrewCreateIcon;
	public Text CrewCreateIconTag;
	public Image CrewCreateIconImage;
	public Button CrewCreateButton;
	public Text CrewCreateRequirement;
    public GameObject CrewInMenu;
    public Button[] CrewInTabs;
    public GameObject CrewJoinMenu;
	public GameObject CrewJoinRow;
	public RectTransform CrewJoinPurchaseCenter;
	public RectTransform CrewJoinPurchaseCenterMessageMask;
    public GameObject CrewChatMenu;
    public InputField CrewChatInput;
    public GameObject CrewChatMessageObject;
    public GameObject CrewLoadingWheel;
    public GameObject CrewMottoMenu;
    public Toggle CrewMottoPrivacy;
    public InputField CrewMottoSubmitBox;
    public GameObject CrewKickMenu;
	public GameObject CrewRow;
	public Text CrewLockedValue;
	public Button CrewSearchButton;
	public Button CrewSearchCancelButton;
	public InputField CrewSearchInput;
	public Sprite CrewNoIcon;
    public GameObject CrewMineMenu;
    public GameObject CrewMineMembersRow;
    public Button CrewMineKickButton;
    public Button CrewMineMottoButton;
    public Text CrewMineTag;
    public Text CrewMineName;
    public Text CrewMineDescription;
    public Text CrewMineMembersValue;
    public Text CrewMineInviteCodeValue;
    public Image CrewMineIcon;
    public Text CrewMineCareer;
    public Text CrewMineWeekly;
    public Text CrewMineProductionValue;
    public Text CrewMineProductionFormula;
    public RectTransform CrewMineMessageParent;
    public Text CrewMineMessage;
    public Text CrewMineMessage2;

	// DEFENSE MENU
	public GameObject DefenseMenu;
	public Text DefenseHeaderValue;
	public GameObject DefenseScroll;

	// DISMISS MENU
	public GameObject DismissMenu;

	// GAMEOVER MENU
	public GameObject GameOverMenu;
	public CanvasGroup GameOverCanvas;
	public Button GameOverExitButton;
	public Image GameOverIconYou;
	public Text GameOverNameYou;
	public Text GameOverCrewYou;
	public Text GameOverScoreYou;
	public Image GameOverIconOpp;
	public Text GameOverNameOpp;
	public Text GameOverCrewOpp;
	public Text GameOverScoreOpp;
	public Text GameOverResult;
	public GameObject GameOverMedalInfo;
	public Text GameOverPayoutDiamonds;
	public Text GameOverPayoutTrophies;
	public Text GameOverPayoutMedals;
	public Text GameOverPayoutBonusDiamonds;
	public Text GameOverPayoutBonusTrophies;
	public Text GameOverPayoutBonusMedals;
	public GameObject GameOverBonusMenu;
	public Image GameOverBonusVideo;
	public Text GameOverVideoText;

	// OFFENSE MENU 
	public GameObject OffenseMenu;
	public Text OffenseHeaderValue;
	public GameObject OffenseScroll;

	// MAIN MENU
	public Button MainButtonOffense;
	public Button MainButtonDefense;
	public Button MainButtonSkills;
    public Button MainButtonCrew;
	public Button MainButtonStore;
	public Button MainButtonStadium;
	public Button MainButtonProfile;
    public Image MainButtonOffenseIcon;
    public Image MainButtonDefenseIcon;
    public Image MainButtonSkillsIcon;
    public Image MainButtonCrewIcon;
    public Image MainButtonStoreIcon;
    public Image MainButtonStadiumIcon;
    public Image MainButtonProfileIcon;
	public Image[] NotificationBadges;
	public GameObject NotificationDefense;
	public GameObject NotificationSkills;
    public GameObject NotificationStore;
    public GameObject NotificationStadium;
	public GameObject NotificationAchievements;
    public GameObject NotificationProfile;

	// PERFORMANCE MENU
	public GameObject PerformanceMenu;
	public Text PerformancePPS;

	// PLAYER MENU
	public GameObject PlayerMenu;
	public Button PlayerBack;
	public Text PlayerAge;
	public GameObject PlayerBackdrop;
	public GameObject PlayerSubHeader;
	public GameObject PlayerButtons;
	public Button PlayerButtonsStats;
	public Text PlayerButtonStatsText;
	public Button PlayerButtonsSign;
	public Text PlayerButtonsSignText;
	public Image PlayerImage;
	public GameObject PlayerStatsParent;
	public Text PlayerWeight;
	public Text PlayerHeight;
	public Text PlayerNameFirst;
	public Text PlayerNameLast;
	public Text PlayerHeaderName;
	public Text PlayerLevelValue;
	public GameObject PlayerLockMenu;
	public Text PlayerSkillValue;
	public GameObject PlayerSubHeaderStats;
	public GameObject PlayerSubHeaderSign;
	public GameObject PlayerSignParent;
	public GameObject PlayerSignSpacer;
	public Text PlayerSubHeaderBasePPS;
	public Text PlayerSubHeaderSkill;
	public Text PlayerSubHeaderTitle;
	public Text PlayerSubHeaderTotal;

	// PLUSES MENU
	public GameObject PlusesMenu;

	// PROFILE MENU
	public GameObject ProfileMenu;
    public GameObject ProfileMuteMusic;
    public GameObject ProfileMuteSound;
    public Text ProfileFriendCode; 

	// RESUPE MENU
	public GameObject ResumeMenu;
	public Text ResumeCashValue;
	public GameObject ResumeExplanation;
	public UnityEngine.UI.Button ResumeExit;

	// SCORE MENU
	public GameObject ScoreMenu;
	public GameObject ScoreDotsParent;
	/// <summary>
	/// Private, so it starts null and must be built at runtime, for example from the children of
	/// the public ScoreDotsParent.
	/// </summary>
	Image[] ScoreDots;
	public Text ScoreHeaderText;

	// SCORE MENU - MATCH
	public GameObject ScoreMatchMenu;
	public CanvasGroup ScoreMatchCanvas;
	public Text ScoreMatchOpp;
	public Text ScoreMatchYou;
	public Text ScoreMatchNameOpp;
	public Text ScoreMatchNameYou;
	public Text ScoreMatchTimer;

	// SCORE MENU - PRACTICE
	public GameObject ScorePracticeMenu;
	public CanvasGroup ScorePracticeCanvas;
	public Button ScoreRematch;
	public CanvasGroup ScoreRematchCanvas;
	public RectTransform[] ScorePracticeBoxes;
	/// <summary>
	/// Private counterpart to the public ScorePracticeBoxes. It is null until code allocates it.
	/// </summary>
	CanvasGroup[] ScorePracticeBoxCanvases;
	public Text ScorePracticeProgress;
	public Image ScorePracticeFill;
	public Text ScorePracticeSession;
	public Text ScoreCash;
	public Text ScoreDiamonds;
	public Text ScoreMedals;
	public Text ScoreTrophies;

	// SKILLS, MENU
	public GameObject SkillsMenu;
	/// <summary>
	/// Every skill array here is sized separately in the inspector. Nothing in these declarations
	/// keeps their lengths equal, so code that uses one index across several of them relies on the
	/// scene setup.
	/// </summary>
	public Button[] SkillRows;
	public Sprite[] SkillSprites;
	public Image[] SkillImages;
	public Image[] SkillOutlines;
	public Image[] SkillRowSolids;
	public Image[] SkillRowFills;
	public Text[] SkillRowTimers;
	public Text[] SkillRowTitles;
	public Text[] SkillRowDescriptions;
	public Text[] SkillRowDurations;
	public Text[] SkillRowCooldowns;
	public Text[] SkillRowRequirements;
	public CanvasGroup[] SkillRowTimeCanvases;

	// STADIUM MENU
	public GameObject StadiumMenu;
	public Transform StadiumRowParent;
	public Button[] StadiumPurchaseButtons;

	// STORE MENU
	public GameObject StoreMenu;
    public GameObject StoreVideoRow;
    public GameObject StoreNotificationVideo;
    public Text StoreVideoRowName;
    public Image StoreVideoRowSprite;
    public Text StoreSaleBanner;
    public GameObject[] StoreIAPNotifications;
	public Transform StoreRowParent;
	public Text[] StoreIAPTitles;
    public Text[] StoreIAPCosts;
    public Text[] StoreIAPDescriptions;
	public GameObject StoreRowRate;
	public Text StoreRateDescription;
	public GameObject StoreRowFacebook;
	public Text StoreFacebookDescription;
	public Text StoreRateTitle;
	public Text StoreFacebookTitle;
	public Text StoreTwitterTitle;
	public GameObject StoreRowTwitter;
	public Text StoreTwitterDescription;
    public Button StoreCashButton;
    public Text StoreCashCost;
    public Text StoreCashValue;
    public Text StoreCashName;
    public Button StoreDoublerButton;
    public Text StoreDoublerCost;
    public Text StoreDoublerValue;
    public CanvasGroup StoreDoublerCanvas;
    public Button StoreRefreshButton;
    public Text StoreRefreshCost;
    public Text StoreRefreshValue;
    public CanvasGroup StoreRefreshCanvas;

	// VERSUS MATCH
	public GameObject VersusMenu;
	public GameObject VersusPlayoffs;
	public GameObject VersusMatchup;
	public Text VersusWeek;
	public CanvasGroup VersusCanvas;
	public Image VersusLoading;
	public Sprite VersusLoadingSpriteWeek;
	public Sprite VersusLoadingSpritePlayoffs;
	public Sprite VersusLoadingSpriteChampionship;
	public Text VersusLoadingTitle;
	public Text VersusLoadingMatches;
	public Image VersusIconYou;
	public Text VersusNameYou;
	public Text VersusNameCrewYou;
	public Image VersusIconOpp;
	public Text VersusNameOpp;
	public Text VersusNameCrewOpp;

	// SPECIAL
	Vector2 Wobble;
	Vector2 Shake;
	[System.NonSerialized]
	public static Dictionary<string,CivObj> civData;
	List<CivObj> resourceData;
	List<CivObj> statData;
	[NonSerialized]
	public static List<CivObj> offenseData;
	[NonSerialized]
	public static List<CivObj> defenseData;
	List<CivObj> offenseDataOpp;
	List<CivObj> defenseDataOpp;
	List<CivObj> MatchDefenders;
	Vector3 StartingPosition;
	[NonSerialized]
	public static int[] SkillAmounts;
	int[] SkillDurations;
	int[] SkillCooldowns;
	[NonSerialized]
	public static bool[] SkillActive;
	Req[] SkillReqs;
	GameObject[] Pickups;
	Super[] PickupValues;
	/// <summary>
	/// Cursor into Pickups. The explicit 0 matches the int default.
	/// </summary>
	int PickupsIndex = 0;
	bool[] PickupsLive;
	Vector3 CashSize;
	/// <summary>
	/// Private field initializers run when Unity creates the component. Unity does not serialize
	/// private fields, so these values are never replaced by scene data.
	/// </summary>
	int NumberOfSignRows = 8;
	int NumberOfStadiumUpgrades = 8;
	string[] AchievementsSuffixes;
	bool[] AchievementsSeen;
	float RainX;
	float SnowX;
	float OpponentOffset;
	float LastTouchTime;
	bool DismissActive;
	/// <summary>
	/// Being private, this value is not exposed in the inspector. Changing it means editing this
	/// initializer.
	/// </summary>
	float VerticalLook = -0.55f;
	Super TotalKickPoints;
	/// <summary>
	/// Public, but Unity does not serialize Dictionary fields. It never appears in the inspector
	/// and stays null until code creates it.
	/// </summary>
	public Dictionary<string,RowData> Rows;
	[NonSerialized]
	public static int OffensePositionIndex;
	[NonSerialized]
	public static int DefensePositionIndex;
	/// <summary>
	/// Starts null. A StringBuilder must be constructed before any Append call.
	/// </summary>
	StringBuilder SavePiece;
	int SaveCounter;
	[NonSerialized]
	public static int ReVerifySubtraction;
	ParticleSystem FlashingParticles;
	bool ProfileNameEntry;
	bool PlayerStatsTutorialPrompt;
	int BallIndex;
	int BallIndexOpp;
	/// <summary>
	/// Starts true rather than false, so the first spawn for each side is detectable before any
	/// spawn has happened.
	/// </summary>
	bool FirstSpawn = true;
	bool FirstSpawnOpp = true;
	bool OppBallOnTee;
	Super ProgressRemaining;
	int KicksSinceCash;
	Super KickPointsThisTick;
	/// <summary>
	/// Starts true, so the first load differs from later ones until code clears it.
	/// </summary>
	bool FirstLoad = true;
	/// <summary>
	/// Plain private constants held as fields. Their values come only from these initializers.
	/// </summary>
	int WeeksInYear = 20;
	int PlayoffWeeks = 4;
	bool SessionTransitioning;
	/// <summary>
	/// Static flag that starts false. Because it is static, it keeps whatever value it last had
	/// across uses of any Game instance.
	/// </summary>
	[NonSerialized]
	public static bool OpponentFound;
	Super ScoreYou;
	Super ScoreOpp;
	float MatchTimeRemaining;
	/// <summary>
	/// Float, so it can be combined with MatchTimeRemaining in float time arithmetic without a
	/// cast.
	/// </summary>
	float MatchLength = 30;
	bool UseBot;
	int OpponentSide;
	int GameOverPayoutDiamondsValue;
	int GameOverPayoutTrophiesValue;
	int GameOverPayoutMedalsValue;
	bool WatchingVideo;
	CivObj VisiblePlayer;
	Super[] SignNameCosts;
	int[] SignNameDiamondCosts;
	/// <summary>
	/// Private ints set only by these initializers, so changing them means editing this line, not
	/// the scene.
	/// </summary>
	int CrewAllowedWeek = 7;
	int StoreAllowedWeek = 6;
	int StadiumAllowedWeek = 5;
	int PlaysAllowedWeek = 4;
	int DefenseAllowedWeek = 3;
	Super YourPointsThisTick;
	int SaleTimeRemaining;
	int TimeSinceLastAd;
	int CashNotificationCounter;
	bool StoreVideoCash;

	/// <summary>
	/// StoreVideoTrigger starts at 480, while StoreVideoCounter starts at the int default of 0.
	/// </summary>
	int StoreVideoTrigger = 480;
	int StoreVideoCounter;
	Super KickPointsLastTick;
	Super SmoothKicksPerSecond;
	/// <summary>
	/// Private int initialized to 20. Unity never overrides it because it is not serialized.
	/// </summary>
	int CashDropsPerLevel = 20;
	/// <summary>
	/// Array of DateTime structs, null until allocated. Once allocated, each element starts at
	/// DateTime.MinValue.
	/// </summary>
	DateTime[] SkillDates;
	[NonSerialized]
	public static bool InGame;
	[NonSerialized]
	public static bool StartingGame;
	/// <summary>
	/// Static Super shared through the class. Nothing here initializes it.
	/// </summary>
	[NonSerialized]
	public static Super Spare;
	/// <summary>
	/// Color takes red, green, blue and alpha in the 0 to 1 range. InsufficientCostColor is full
	/// red with low green and blue and is opaque. The three Sufficient colors are also opaque.
	/// </summary>
	Color InsufficientCostColor = new Color(1.0F, 0.3F, 0.3F, 1.0F);
	Color SufficientCostColor = new Color(0.93F, 0.93F, 0.93F, 1.0F);
	Color SufficientCostColorDiamonds = new Color(0.56F, 0.95F, 1.0F, 1.0F);
	Color SufficientCostColorCash = new Color(0.84F, 1.0F, 0.49F, 1.0F);
    bool GoldBallOnStadiumMenu;
	bool SeenCrewPopupThisSession;
	string ActivePane;
    /// <summary>
    /// Private ints whose values come only from these initializers. CrewMembers has none, so it
    /// starts at 0.
    /// </summary>
    int CrewBonusPercentage = 1;
    int CrewPietyRequirement = 50;
    int CrewMembersLimit = 20;
    int CrewMembers;
    /// <summary>
    /// Private, so it starts null. It must be assigned in code, unlike the public
    /// CrewMineMessageParent.
    /// </summary>
    RectTransform CrewMineMessageRect;
    RectTransform CrewMineMessageRect2;
    List<Sprite> CrewIcons;
    Crew YourCrew;
	List<Crew> ParsedUnfilledCrew;
	int CrewReq = 250;
	int CrewCategory;
    int InCrewCategory;
	/// <summary>
	/// Starts at 60 rather than 0, so the counter already holds a value at startup.
	/// </summary>
	int TimeSinceLastCrewButton = 60;
	bool SeenCrewAdvanceWarningThisSession;
	int ReReportWeekly;
	int ReReportCareer;
	bool ViewingSearchResults;
	List<Crew> SearchedCrews;
    List<Crew> ListedCrews;
    List<Crew> UnfilledCrews;
    bool NeedToSubtractCost;
    Text InCrewYourCareer;
    Text InCrewYourWeekly;
    /// <summary>
    /// LastCrewChatUpdate starts at 999, and both board counters start at 60, instead of the int
    /// default of 0.
    /// </summary>
    int LastCrewChatUpdate = 999;
    List<Text> CrewChatMessageObjects;
    List<string> CrewChatPlayers;
    List<string> CrewChatMessages;
    int CrewChatLastMessageID;
    int LastConquestBoardUpdate = 60;
    int LastCareerBoardUpdate = 60;
    List<Crew> TopCrews;
    /// <summary>
    /// Int that starts at 0 until code sets it.
    /// </summary>
    int BoardToShow;
    int LastConquestRank;
    int LastCareerRank;
    List<Crew> LastConquestMessage;
    List<Crew> LastCareerMessage;
    int ConquestSecondsRemaining;
    bool CrewNameApproved;
    bool CrewTagApproved;
    int CrewCreateIconIndex;
    /// <summary>
    /// Private UI arrays for crew kick, boards, join and member rows. They are null until code
    /// builds them, since only the row prefabs above are assigned in the inspector.
    /// </summary>
    Button[] CrewKickButtons;
    Text[] CrewKickButtonTexts;
    GameObject[] CrewBoardsRows;
    Text[] CrewBoardsNumbers;
    Text[] CrewBoardsNames;
    Text[] CrewBoardsValues;
    Image[] CrewBoardsValueBoxes;
    Image[] CrewBoardsIcons;
    Text[] CrewBoardsTags;
    GameObject[] JoinCrewRows;
    Text[] JoinCrewTops;
    Text[] JoinCrewTops2;
    Text[] JoinCrewNames;
    Image[] JoinCrewIcons;
    Text[] JoinCrewMembers;
    Text[] JoinCrewCareer;
    Text[] JoinCrewWeekly;
    Text[] JoinCrewTags;
    Image[] CrewMineMemberRows;
    Text[] CrewMineMembersNames;
    Text[] CrewMineMembersWeekly;
    Text[] CrewMineMembersCareer;
	
	/// <summary>
	/// Three bools that start false by default.
	/// </summary>
	bool StoreRatePressedYet;
	bool StoreFacebookPressedYet;
	bool StoreTwitterPressedYet;
	/// <summary>
	/// Async raid state: an int counter that starts at 0, string fields that start null, an int
	/// icon and a bool flag that start at their defaults.
	/// </summary>
	int AsyncRaidDataGrabCounter;
    string AsyncRaidPlayerName;
    string AsyncRaidCivName;
	string AsyncRaidTag;
	int AsyncRaidIcon;
	bool AsyncRaid;
	
	/// <summary>
	/// Pluses, PlusGradients and PlusRects are private arrays that start null. PlusesIndex starts
	/// at 0 until code advances it.
	/// </summary>
	Text[] Pluses;
	Gradienta[] PlusGradients;
	RectTransform[] PlusRects;
	int PlusesIndex;

	/// <summary>
	/// Both initializers restate the defaults of false and 0.
	/// </summary>
	bool IsCritical = false;
	int Combo = 0;
}
