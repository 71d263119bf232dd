/*
 * Builds the static game data and tuning table for the Game component. SetupCivData replaces
 * civData with a fresh dictionary of stat descriptors and player positions keyed by id string, and
 * positions refer to stats and to other positions only through those id strings. LocalizeCivData
 * then rewrites each entry's display name in place for Settings.Language, so it has to run after
 * SetupCivData and again after any rebuild. InitializeTune registers named tuning values with
 * Menus, and InputFieldChanged sends edits from named input fields to the crew checks.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public partial class Game : MonoBehaviour 
{
	/// <summary>
	/// Entries come in two groups: first the "Stat" descriptors, then the "Offense" and "Defense"
	/// positions, each position holding six Stat objects built from stat ids. Every id a position
	/// names in its stats or offensiveCovers is a key added in this method, so once it finishes a
	/// civData lookup by any of those ids finds an entry. Renaming an id means changing every
	/// string here that repeats it, along with any other code that looks it up by that string.
	/// </summary>
	public virtual void SetupCivData()
	{
		// A new dictionary, not a cleared one, so earlier entries and any names LocalizeCivData
		// already translated are dropped; anything still holding the old dictionary keeps the old
		// objects.
		civData = new Dictionary<string, CivObj>();
		// One variable is reused for every entry, but each block creates a new CivObj before
		// setting fields, so no two keys share an object.
		CivObj civ = null;
		
		// The constructor string is "Stat" for these entries and "Offense" or "Defense" for the
		// positions further down; Stat entries set only the id and the seven display names.
		civ = new CivObj("Stat");
		// The id is both the dictionary key and the string that Stat objects and offensiveCovers
		// use to refer to this entry, so it must be set before the store line that closes the
		// block.
		civ.id  						= "kickpower";
		civ.name  						= "Kick Power";
		civ.nameGerman  				= "Schlagkraft";
		civ.nameSpanish  				= "Potencia de tiro";
		civ.nameFrench  				= "Puissance des tirs";
		civ.nameJapanese  				= "キックパワー";
		civ.nameRussian  				= "Сила удара";
		civ.nameChinese					= "踢球力量";
		// The indexer adds or overwrites, so a repeated id would silently replace the earlier
		// entry instead of throwing as Dictionary.Add would.
		civData[civ.id] = civ;
		
		civ = new CivObj("Stat");
		civ.id  						= "kickaccuracy";
		civ.name  						= "Kick Accuracy";
		civ.nameGerman  				= "Schlaggenauigkeit";
		civ.nameSpanish  				= "Precisión de tiro";
		civ.nameFrench  				= "Précision des tirs";
		civ.nameJapanese  				= "キック精度";
		civ.nameRussian  				= "Точность удара";
		civ.nameChinese					= "踢球准确性";
		civData[civ.id] = civ;
		
		civ = new CivObj("Stat");
		civ.id  						= "range";
		civ.name  						= "Range";
		civ.nameGerman  				= "Reichweite";
		civ.nameSpanish  				= "Alcance";
		civ.nameFrench  				= "Portée";
		civ.nameJapanese  				= "ロングキック精度";
		civ.nameRussian  				= "Дальность";
		civ.nameChinese					= "范围";
		civData[civ.id] = civ;
		
		civ = new CivObj("Stat");
		civ.id  						= "clutch";
		civ.name  						= "Clutch";
		civ.nameGerman  				= "Stresskompetenz";
		civ.nameSpanish  				= "Juego bajo presión";
		civ.nameFrench  				= "Courage";
		civ.nameJapanese  				= "プレッシャー耐性";
		civ.nameRussian  				= "Стрессоустойчивость";
		civ.nameChinese					= "韧性";
		civData[civ.id] = civ;
		
		civ = new CivObj("Stat");
		civ.id  						= "stamina";
		civ.name  						= "Stamina";
		civ.nameGerman  				= "Ausdauer";
		civ.nameSpanish  				= "Energía";
		civ.nameFrench  				= "Endurance";
		civ.nameJapanese  				= "スタミナ";
		civ.nameRussian  				= "Выносливость";
		civ.nameChinese					= "体能";
		civData[civ.id] = civ;
		
		civ = new CivObj("Stat");
		civ.id  						= "awareness";
		civ.name  						= "Awareness";
		civ.nameGerman  				= "Scharfsinn";
		civ.nameSpanish  				= "Atención";
		civ.nameFrench  				= "Lucidité";
		civ.nameJapanese  				= "頭脳";
		civ.nameRussian  				= "Смекалка";
		civ.nameChinese					= "意识";
		civData[civ.id] = civ;
		
		civ = new CivObj("Stat");
		civ.id  						= "armstrength";
		civ.name  						= "Arm Strength";
		civ.nameGerman  				= "Armkraft";
		civ.nameSpanish  				= "Fuerza del brazo";
		civ.nameFrench  				= "Force des bras";
		civ.nameJapanese  				= "腕力";
		civ.nameRussian  				= "Сила броска";
		civ.nameChinese					= "臂力";
		civData[civ.id] = civ;
		
		civ = new CivObj("Stat");
		civ.id  						= "accuracy";
		civ.name  						= "Accuracy";
		civ.nameGerman  				= "Genauigkeit";
		civ.nameSpanish  				= "Precisión";
		civ.nameFrench  				= "Précision";
		civ.nameJapanese  				= "パス精度";
		civ.nameRussian  				= "Точность броска";
		civ.nameChinese					= "准确度";
		civData[civ.id] = civ;
		
		civ = new CivObj("Stat");
		civ.id  						= "speed";
		civ.name  						= "Speed";
		civ.nameGerman  				= "Geschwindigkeit";
		civ.nameSpanish  				= "Velocidad";
		civ.nameFrench  				= "Vitesse";
		civ.nameJapanese  				= "スピード";
		civ.nameRussian  				= "Скорость";
		civ.nameChinese					= "速度";
		civData[civ.id] = civ;
		
		civ = new CivObj("Stat");
		civ.id  						= "agility";
		civ.name  						= "Agility";
		civ.nameGerman  				= "Beweglichkeit";
		civ.nameSpanish  				= "Agilidad";
		civ.nameFrench  				= "Agilité";
		civ.nameJapanese  				= "敏捷性";
		civ.nameRussian  				= "Ловкость";
		civ.nameChinese					= "灵活性";
		civData[civ.id] = civ;
		
		civ = new CivObj("Stat");
		civ.id  						= "strength";
		civ.name  						= "Strength";
		civ.nameGerman  				= "Stärke";
		civ.nameSpanish  				= "Fuerza";
		civ.nameFrench  				= "Force";
		civ.nameJapanese  				= "強度";
		civ.nameRussian  				= "Сила";
		civ.nameChinese					= "力度";
		civData[civ.id] = civ;
		
		civ = new CivObj("Stat");
		civ.id  						= "acceleration";
		civ.name  						= "Acceleration";
		civ.nameGerman  				= "Beschleunigung";
		civ.nameSpanish  				= "Aceleración";
		civ.nameFrench  				= "Accélération";
		civ.nameJapanese  				= "加速";
		civ.nameRussian  				= "Ускорение";
		civ.nameChinese					= "加速度";
		civData[civ.id] = civ;
		
		civ = new CivObj("Stat");
		civ.id  						= "carrying";
		civ.name  						= "Carrying";
		civ.nameGerman  				= "Tragen";
		civ.nameSpanish  				= "Conducción";
		civ.nameFrench  				= "Porters";
		civ.nameJapanese  				= "ボール保持";
		civ.nameRussian  				= "Удержание мяча";
		civ.nameChinese					= "控球";
		civData[civ.id] = civ;
		
		civ = new CivObj("Stat");
		civ.id  						= "catching";
		civ.name  						= "Catching";
		civ.nameGerman  				= "Fangen";
		civ.nameSpanish  				= "Recepción";
		civ.nameFrench  				= "Réceptions";
		civ.nameJapanese  				= "ボールキャッチ";
		civ.nameRussian  				= "Прием мяча";
		civ.nameChinese					= "抢断";
		civData[civ.id] = civ;
		
		civ = new CivObj("Stat");
		civ.id  						= "routerunning";
		civ.name  						= "Route Running";
		civ.nameGerman  				= "Routenlauf";
		civ.nameSpanish  				= "Trayectoria de carrera";
		civ.nameFrench  				= "Courses";
		civ.nameJapanese  				= "ルートランニング";
		civ.nameRussian  				= "Следование плану";
		civ.nameChinese					= "路线跑";
		civData[civ.id] = civ;
		
		civ = new CivObj("Stat");
		civ.id  						= "passblocking";
		civ.name  						= "Pass Blocking";
		// German, French, Japanese and Chinese use one word for both blocking stats and tell them
		// apart only by the P suffix here and the R suffix on runblocking below.
		civ.nameGerman  				= "Blockierung P";
		civ.nameSpanish  				= "Bloqueo de pase";
		civ.nameFrench  				= "blocage P";
		civ.nameJapanese  				= "ブロッキング P";
		civ.nameRussian  				= "Блокирование паса";
		civ.nameChinese					= "阻挡 P";
		civData[civ.id] = civ;
		
		civ = new CivObj("Stat");
		civ.id  						= "runblocking";
		civ.name  						= "Run Blocking";
		civ.nameGerman  				= "Blockierung R";
		civ.nameSpanish  				= "Bloqueo de carrera";
		civ.nameFrench  				= "blocage R";
		civ.nameJapanese  				= "ブロッキング R";
		civ.nameRussian  				= "Блокирование игрока с мячом";
		civ.nameChinese					= "阻挡 R";
		civData[civ.id] = civ;
		
		civ = new CivObj("Stat");
		civ.id  						= "tackling";
		civ.name  						= "Tackling";
		civ.nameGerman  				= "Tackling";
		civ.nameSpanish  				= "Placaje";
		civ.nameFrench  				= "Placages";
		civ.nameJapanese  				= "タックル";
		civ.nameRussian  				= "Захват игрока";
		civ.nameChinese					= "铲断";
		civData[civ.id] = civ;
		
		civ = new CivObj("Stat");
		civ.id  						= "blockshedding";
		civ.name  						= "Block Shedding";
		civ.nameGerman  				= "Verteidigen";
		civ.nameSpanish  				= "Esquivar bloqueo";
		civ.nameFrench  				= "Esquives";
		civ.nameJapanese  				= "ブロックエスケープ";
		civ.nameRussian  				= "Уход от блокировки";
		civ.nameChinese					= "躲避阻挡";
		civData[civ.id] = civ;
		
		civ = new CivObj("Stat");
		civ.id  						= "pursuit";
		civ.name  						= "Pursuit";
		civ.nameGerman  				= "Verfolgen";
		civ.nameSpanish  				= "Persecución";
		civ.nameFrench  				= "Poursuite";
		civ.nameJapanese  				= "マーク";
		civ.nameRussian  				= "Преследование";
		civ.nameChinese					= "紧逼";
		civData[civ.id] = civ;
		
		civ = new CivObj("Stat");
		civ.id  						= "jumping";
		civ.name  						= "Jumping";
		civ.nameGerman  				= "Springen";
		civ.nameSpanish  				= "Salto";
		civ.nameFrench  				= "Sauts";
		civ.nameJapanese  				= "ジャンプ";
		civ.nameRussian  				= "Прыжок";
		civ.nameChinese					= "跳跃";
		civData[civ.id] = civ;
		
		civ = new CivObj("Stat");
		civ.id  						= "coverage";
		civ.name  						= "Coverage";
		civ.nameGerman  				= "Deckung";
		civ.nameSpanish  				= "Cobertura";
		civ.nameFrench  				= "Couverture";
		civ.nameJapanese  				= "掩護";
		civ.nameRussian  				= "прикрытие";
		civ.nameChinese					= "覆盖范围";
		civData[civ.id] = civ;
		
		// Positions add an abbreviation, weight and height ranges and their stat list to the id
		// and names that a Stat entry sets.
		civ = new CivObj("Offense");
		civ.id  						= "kicker";
		civ.name  						= "Kicker";
		civ.nameGerman  				= "Kicker";
		civ.nameSpanish  				= "pateador";
		civ.nameFrench  				= "botteur";
		civ.nameJapanese  				= "キッカー";
		civ.nameRussian  				= "Кикер";
		civ.nameChinese					= "踢球員";
		civ.abbreviation  				= "K";
		// Both ranges are two-element int arrays, and in every entry here the first value is the
		// smaller.
		civ.weightRange  				= new int[] { 180, 250 };
		civ.heightRange  				= new int[] { 62, 80 };
		// The kicker is the only entry that sets signed, initOwned, suffix, subType or effectText;
		// every other position leaves these at whatever CivObj starts them with.
		civ.signed  					= true;
		// Stat objects are created per position, so two positions listing the same id, such as
		// awareness, still get separate Stat instances.
		civ.stats  						= new Stat[] { new Stat("kickpower"), new Stat("kickaccuracy"), new Stat("range"), new Stat("clutch"), new Stat("stamina"), new Stat("awareness") };
		// Loc.L runs once, here, so the suffix is in the language active when SetupCivData runs;
		// LocalizeCivData changes only name and leaves the suffix as it is.
		civ.suffix						= Loc.L("PTS");
		civ.initOwned					= 1;
		civ.subType						= "specialTeams";
		// The kicker's row shows his tap points, the points that each kick earns.
		civ.effectText					= KickerTapPointsText;
		civData[civ.id] = civ;
		
		civ = new CivObj("Offense");
		civ.id  						= "quarterback";
		civ.name  						= "Quarterback";
		civ.nameGerman  				= "Quarterback";
		civ.nameSpanish  				= "mariscal de campo";
		civ.nameFrench  				= "Quart-arrière";
		civ.nameJapanese  				= "クォーターバック";
		civ.nameRussian  				= "Квотербек";
		civ.nameChinese					= "四分衛";
		civ.abbreviation  				= "QB";
		civ.weightRange  				= new int[] { 200, 260 };
		civ.heightRange  				= new int[] { 68, 80 };
		civ.stats  						= new Stat[] { new Stat("armstrength"), new Stat("accuracy"), new Stat("awareness"), new Stat("speed"), new Stat("agility"), new Stat("stamina") };
		civData[civ.id] = civ;
		
		civ = new CivObj("Offense");
		civ.id  						= "runningback";
		civ.name  						= "Runningback";
		civ.nameGerman  				= "Runningback";
		civ.nameSpanish  				= "corredor";
		civ.nameFrench  				= "Demi offensif";
		civ.nameJapanese  				= "ハーフバック";
		civ.nameRussian  				= "Тэйлбек";
		civ.nameChinese					= "中衛";
		civ.abbreviation  				= "RB";
		civ.weightRange  				= new int[] { 190, 240 };
		civ.heightRange  				= new int[] { 65, 74 };
		// The runningback and fullback share five stats; the runningback has catching where the
		// fullback has carrying.
		civ.stats  						= new Stat[] { new Stat("strength"), new Stat("speed"), new Stat("agility"), new Stat("acceleration"), new Stat("catching"), new Stat("awareness") };
		// costScale is set only on the runningback, to 5, and on wide receiver, tight end, slot
		// receiver and fullback, to 25; the other positions keep the CivObj value.
		civ.costScale 					= 5;
		civData[civ.id] = civ;
		
		civ = new CivObj("Offense");
		civ.id  						= "widereceiver";
		civ.name  						= "Wide Receiver";
		civ.nameGerman  				= "Wide Receiver";
		civ.nameSpanish  				= "Receptor";
		civ.nameFrench  				= "Receveur éloigné";
		// The Japanese, Russian and Chinese names carry 1 here and 2 on the slot receiver, which
		// has the same stat list; the other languages tell the two apart by wording.
		civ.nameJapanese  				= "ワイドレシーバー 1";
		civ.nameRussian  				= "Уайд ресивер 1";
		civ.nameChinese					= "外接員 1";
		civ.abbreviation  				= "WR";
		civ.weightRange  				= new int[] { 180, 220 };
		civ.heightRange  				= new int[] { 72, 82 };
		civ.stats  						= new Stat[] { new Stat("catching"), new Stat("speed"), new Stat("agility"), new Stat("routerunning"), new Stat("jumping"), new Stat("awareness") };
		civ.costScale 					= 25;
		civData[civ.id] = civ;
		
		civ = new CivObj("Offense");
		civ.id  						= "tightend";
		civ.name  						= "Tight End";
		civ.nameGerman  				= "Tight End";
		civ.nameSpanish  				= "ala cerrada";
		civ.nameFrench  				= "Demi inséré";
		civ.nameJapanese  				= "タイトエンド";
		civ.nameRussian  				= "Тайт-энд";
		civ.nameChinese					= "邊鋒";
		civ.abbreviation  				= "TE";
		civ.weightRange  				= new int[] { 240, 280 };
		civ.heightRange  				= new int[] { 72, 80 };
		civ.stats  						= new Stat[] { new Stat("runblocking"), new Stat("catching"), new Stat("speed"), new Stat("routerunning"), new Stat("acceleration"), new Stat("awareness") };
		civ.costScale 					= 25;
		civData[civ.id] = civ;
		
		civ = new CivObj("Offense");
		civ.id  						= "slotreceiver";
		civ.name  						= "Slot Receiver";
		civ.nameGerman  				= "Slot Receiver";
		civ.nameSpanish  				= "receptor slot";
		civ.nameFrench  				= "Receveur slot";
		civ.nameJapanese  				= "ワイドレシーバー 2";
		civ.nameRussian  				= "Уайд ресивер 2";
		civ.nameChinese					= "外接員 2";
		civ.abbreviation  				= "SR";
		civ.weightRange  				= new int[] { 180, 220 };
		civ.heightRange  				= new int[] { 66, 74 };
		civ.stats  						= new Stat[] { new Stat("catching"), new Stat("speed"), new Stat("agility"), new Stat("routerunning"), new Stat("jumping"), new Stat("awareness") };
		civ.costScale 					= 25;
		civData[civ.id] = civ;
		
		civ = new CivObj("Offense");
		civ.id  						= "fullback";
		civ.name  						= "Fullback";
		civ.nameGerman  				= "Fullback";
		civ.nameSpanish  				= "Corredor de poder";
		civ.nameFrench  				= "Centre arrière";
		civ.nameJapanese  				= "フルバック";
		civ.nameRussian  				= "Фуллбек";
		civ.nameChinese					= "全衛";
		civ.abbreviation  				= "FB";
		civ.weightRange  				= new int[] { 240, 280 };
		civ.heightRange  				= new int[] { 65, 74 };
		civ.stats  						= new Stat[] { new Stat("strength"), new Stat("speed"), new Stat("agility"), new Stat("acceleration"), new Stat("carrying"), new Stat("awareness") };
		civ.costScale 					= 25;
		civData[civ.id] = civ;
		
		// The five offensive linemen share weight and height ranges and the same six stats; the
		// tackles list passblocking first, while the guards and center list runblocking first.
		civ = new CivObj("Offense");
		civ.id  						= "offenserighttackle";
		civ.name  						= "Right Offensive Tackle";
		civ.nameGerman  				= "Right Offensive Tackle";
		civ.nameSpanish  				= "Tackle ofensivo derecho";
		civ.nameFrench  				= "tackle offensif droit";
		civ.nameJapanese  				= "右タックル";
		civ.nameRussian  				= "Оффенсив тэкл R";
		civ.nameChinese					= "絆鋒 R";
		civ.abbreviation  				= "ROT";
		civ.weightRange  				= new int[] { 290, 350 };
		civ.heightRange  				= new int[] { 68, 80 };
		civ.stats  						= new Stat[] { new Stat("passblocking"), new Stat("runblocking"), new Stat("strength"), new Stat("speed"), new Stat("agility"), new Stat("awareness") };
		civData[civ.id] = civ;
		
		civ = new CivObj("Offense");
		civ.id  						= "offenserightguard";
		civ.name  						= "Right Offensive Guard";
		civ.nameGerman  				= "Right Offensive Guard";
		civ.nameSpanish  				= "Guardia ofensivo derecho";
		civ.nameFrench  				= "Garde offensif droit";
		civ.nameJapanese  				= "右ガード";
		civ.nameRussian  				= "Оффенсив гард R";
		civ.nameChinese					= "哨鋒 R";
		civ.abbreviation  				= "ROG";
		civ.weightRange  				= new int[] { 290, 350 };
		civ.heightRange  				= new int[] { 68, 80 };
		civ.stats  						= new Stat[] { new Stat("runblocking"), new Stat("passblocking"), new Stat("strength"), new Stat("speed"), new Stat("agility"), new Stat("awareness") };
		civData[civ.id] = civ;
		
		civ = new CivObj("Offense");
		civ.id  						= "center";
		civ.name  						= "Center";
		civ.nameGerman  				= "Center";
		civ.nameSpanish  				= "Centro";
		civ.nameFrench  				= "Centre";
		civ.nameJapanese  				= "センター";
		civ.nameRussian  				= "Центр";
		civ.nameChinese					= "中鋒";
		civ.abbreviation  				= "C";
		civ.weightRange  				= new int[] { 290, 350 };
		civ.heightRange  				= new int[] { 68, 80 };
		civ.stats  						= new Stat[] { new Stat("runblocking"), new Stat("passblocking"), new Stat("strength"), new Stat("speed"), new Stat("agility"), new Stat("awareness") };
		civData[civ.id] = civ;
		
		civ = new CivObj("Offense");
		civ.id  						= "offenseleftguard";
		civ.name  						= "Left Offensive Guard";
		civ.nameGerman  				= "Left Offensive Guard";
		civ.nameSpanish  				= "Guardia ofensivo izquierdo";
		civ.nameFrench  				= "Garde offensif gauche";
		civ.nameJapanese  				= "左ガード";
		civ.nameRussian  				= "Оффенсив гард L";
		civ.nameChinese					= "哨鋒 L";
		civ.abbreviation  				= "LOG";
		civ.weightRange  				= new int[] { 290, 350 };
		civ.heightRange  				= new int[] { 68, 80 };
		civ.stats  						= new Stat[] { new Stat("runblocking"), new Stat("passblocking"), new Stat("strength"), new Stat("speed"), new Stat("agility"), new Stat("awareness") };
		civData[civ.id] = civ;
		
		civ = new CivObj("Offense");
		civ.id  						= "offenselefttackle";
		civ.name  						= "Left Offensive Tackle";
		civ.nameGerman  				= "Left Offensive Tackle";
		civ.nameSpanish  				= "Tackle ofensivo izquierdo";
		civ.nameFrench  				= "tackle offensif gauche";
		civ.nameJapanese  				= "左タックル";
		civ.nameRussian  				= "Оффенсив тэкл L";
		civ.nameChinese					= "絆鋒 L";
		civ.abbreviation  				= "LOT";
		civ.weightRange  				= new int[] { 290, 350 };
		civ.heightRange  				= new int[] { 68, 80 };
		civ.stats  						= new Stat[] { new Stat("passblocking"), new Stat("runblocking"), new Stat("strength"), new Stat("speed"), new Stat("agility"), new Stat("awareness") };
		civData[civ.id] = civ;
		
		// Only defense entries set offensiveCovers, a list of offense ids; no offense entry sets
		// it.
		civ = new CivObj("Defense");
		civ.id  						= "widecornerback";
		civ.name  						= "Cornerback";
		civ.nameGerman  				= "Cornerback";
		civ.nameSpanish  				= "Esquinero";
		civ.nameFrench  				= "Demi de coin éloigné";
		civ.nameJapanese  				= "コーナーバック";
		civ.nameRussian  				= "Корнербек";
		civ.nameChinese					= "角衛";
		civ.abbreviation  				= "CB";
		civ.weightRange  				= new int[] { 190, 230 };
		civ.heightRange  				= new int[] { 69, 75 };
		civ.stats  						= new Stat[] { new Stat("coverage"), new Stat("jumping"), new Stat("speed"), new Stat("agility"), new Stat("awareness"), new Stat("catching") };
		// The covered ids are plain strings checked by nothing here, so each must match an offense
		// key exactly, as widereceiver and quarterback do.
		civ.offensiveCovers 			= new string[] { "widereceiver", "quarterback" };
		civData[civ.id] = civ;
		
		civ = new CivObj("Defense");
		civ.id  						= "slotcornerback";
		civ.name  						= "Slot Cornerback";
		civ.nameGerman  				= "Slot Cornerback";
		civ.nameSpanish  				= "Esquinero slot";
		civ.nameFrench  				= "Demi de coin slot";
		civ.nameJapanese  				= "コーナーバック S";
		civ.nameRussian  				= "Корнербек S";
		civ.nameChinese					= "角衛 S";
		civ.abbreviation  				= "SCB";
		civ.weightRange  				= new int[] { 190, 230 };
		civ.heightRange  				= new int[] { 68, 74 };
		civ.stats  						= new Stat[] { new Stat("coverage"), new Stat("speed"), new Stat("catching"), new Stat("agility"), new Stat("acceleration"), new Stat("awareness") };
		civ.offensiveCovers 			= new string[] { "slotreceiver", "quarterback" };
		civData[civ.id] = civ;
		
		civ = new CivObj("Defense");
		civ.id  						= "strongsafety";
		civ.name  						= "Strong Safety";
		civ.nameGerman  				= "Strong Safety";
		civ.nameSpanish  				= "Profundo fuerte";
		civ.nameFrench  				= "Strong Safety";
		civ.nameJapanese  				= "ストロングセイフティ";
		civ.nameRussian  				= "Стронг сэйфти";
		civ.nameChinese					= "和強衛";
		civ.abbreviation  				= "SS";
		civ.weightRange  				= new int[] { 210, 240 };
		civ.heightRange  				= new int[] { 69, 75 };
		civ.stats  						= new Stat[] { new Stat("pursuit"), new Stat("strength"), new Stat("tackling"), new Stat("coverage"), new Stat("speed"), new Stat("awareness") };
		civ.offensiveCovers 			= new string[] { "runningback", "fullback" };
		civData[civ.id] = civ;
		
		civ = new CivObj("Defense");
		civ.id  						= "freesafety";
		civ.name  						= "Free Safety";
		civ.nameGerman  				= "Free Safety";
		civ.nameSpanish  				= "Profundo libre";
		civ.nameFrench  				= "Free Safety";
		civ.nameJapanese  				= "フリーセイフティ";
		civ.nameRussian  				= "Фри сэйфти";
		civ.nameChinese					= "和游衛";
		civ.abbreviation  				= "FS";
		civ.weightRange  				= new int[] { 200, 230 };
		civ.heightRange  				= new int[] { 69, 75 };
		civ.stats  						= new Stat[] { new Stat("coverage"), new Stat("speed"), new Stat("acceleration"), new Stat("jumping"), new Stat("awareness"), new Stat("catching") };
		civ.offensiveCovers 			= new string[] { "slotreceiver", "widereceiver" };
		civData[civ.id] = civ;
		
		civ = new CivObj("Defense");
		civ.id  						= "rightoutsidelinebacker";
		civ.name  						= "Right Outside Linebacker";
		civ.nameGerman  				= "Right Outside Linebacker";
		civ.nameSpanish  				= "Apoyador externo derecho";
		civ.nameFrench  				= "Linebacker extérieur droit";
		civ.nameJapanese  				= "右ラインバッカー";
		civ.nameRussian  				= "Аутсайд лайнбекер R";
		civ.nameChinese					= "外線衛 R";
		civ.abbreviation  				= "ROLB";
		civ.weightRange  				= new int[] { 210, 250 };
		civ.heightRange  				= new int[] { 68, 76 };
		civ.stats  						= new Stat[] { new Stat("tackling"), new Stat("pursuit"), new Stat("strength"), new Stat("speed"), new Stat("agility"), new Stat("awareness") };
		// Both outside linebackers list tightend and center, while the middle linebacker and
		// strong safety both list runningback and fullback.
		civ.offensiveCovers 			= new string[] { "tightend", "center" };
		civData[civ.id] = civ;
		
		civ = new CivObj("Defense");
		civ.id  						= "middlelinebacker";
		civ.name  						= "Middle Linebacker";
		civ.nameGerman  				= "Middle Linebacker";
		civ.nameSpanish  				= "Apoyador medio";
		civ.nameFrench  				= "Linebacker intérieur";
		civ.nameJapanese  				= "ラインバッカー";
		civ.nameRussian  				= "Миддл лайнбекер";
		civ.nameChinese					= "中線衛";
		civ.abbreviation  				= "MLB";
		civ.weightRange  				= new int[] { 210, 250 };
		civ.heightRange  				= new int[] { 68, 76 };
		civ.stats  						= new Stat[] { new Stat("strength"), new Stat("tackling"), new Stat("blockshedding"), new Stat("awareness"), new Stat("agility"), new Stat("speed") };
		civ.offensiveCovers 			= new string[] { "runningback", "fullback" };
		civData[civ.id] = civ;
		
		civ = new CivObj("Defense");
		civ.id  						= "leftoutsidelinebacker";
		civ.name  						= "Left Outside Linebacker";
		civ.nameGerman  				= "Left Outside Linebacker";
		civ.nameSpanish  				= "Apoyador externo izquierdo";
		civ.nameFrench  				= "Linebacker extérieur gauche";
		civ.nameJapanese  				= "左ラインバッカー";
		civ.nameRussian  				= "Аутсайд лайнбекер L";
		civ.nameChinese					= "外線衛 L";
		civ.abbreviation  				= "LOLB";
		civ.weightRange  				= new int[] { 210, 250 };
		civ.heightRange  				= new int[] { 68, 76 };
		civ.stats  						= new Stat[] { new Stat("tackling"), new Stat("pursuit"), new Stat("strength"), new Stat("speed"), new Stat("agility"), new Stat("awareness") };
		civ.offensiveCovers 			= new string[] { "tightend", "center" };
		civData[civ.id] = civ;
		
		civ = new CivObj("Defense");
		civ.id  						= "defenserightend";
		civ.name  						= "Right Defensive End";
		civ.nameGerman  				= "Right Defensive End";
		civ.nameSpanish  				= "ala defensivo derecho";
		civ.nameFrench  				= "ailier défensif droit";
		civ.nameJapanese  				= "右ディフェンシブエンド";
		civ.nameRussian  				= "Дефенсив энд R";
		civ.nameChinese					= "防守邊鋒 R";
		civ.abbreviation  				= "RDE";
		civ.weightRange  				= new int[] { 240, 330 };
		civ.heightRange  				= new int[] { 72, 80 };
		civ.stats  						= new Stat[] { new Stat("blockshedding"), new Stat("strength"), new Stat("awareness"), new Stat("tackling"), new Stat("speed"), new Stat("agility") };
		// Each defensive lineman names one offense id on its own side: right end to right tackle,
		// right tackle to right guard, and the left pair the same way.
		civ.offensiveCovers 			= new string[] { "offenserighttackle" };
		civData[civ.id] = civ;
		
		civ = new CivObj("Defense");
		civ.id  						= "defenserighttackle";
		civ.name  						= "Right Defensive Tackle";
		civ.nameGerman  				= "Right Defensive Tackle";
		civ.nameSpanish  				= "Tackle defensivo derecho";
		civ.nameFrench  				= "plaqueur défensif droit";
		civ.nameJapanese  				= "右ディフェンシブタックル";
		civ.nameRussian  				= "Дефенсив тэкл R";
		civ.nameChinese					= "防守絆鋒 R";
		civ.abbreviation  				= "RDT";
		civ.weightRange  				= new int[] { 260, 330 };
		civ.heightRange  				= new int[] { 72, 80 };
		civ.stats  						= new Stat[] { new Stat("strength"), new Stat("awareness"), new Stat("tackling"), new Stat("blockshedding"), new Stat("speed"), new Stat("agility") };
		civ.offensiveCovers 			= new string[] { "offenserightguard" };
		civData[civ.id] = civ;
		
		civ = new CivObj("Defense");
		civ.id  						= "defenselefttackle";
		civ.name  						= "Left Defensive Tackle";
		civ.nameGerman  				= "Left Defensive Tackle";
		civ.nameSpanish  				= "Tackle defensivo izquierdo";
		civ.nameFrench  				= "plaqueur défensif gauche";
		civ.nameJapanese  				= "左ディフェンシブタックル";
		civ.nameRussian  				= "Дефенсив тэкл L";
		civ.nameChinese					= "防守絆鋒 L";
		civ.abbreviation  				= "LDT";
		civ.weightRange  				= new int[] { 260, 330 };
		civ.heightRange  				= new int[] { 72, 80 };
		civ.stats  						= new Stat[] { new Stat("strength"), new Stat("awareness"), new Stat("tackling"), new Stat("blockshedding"), new Stat("speed"), new Stat("agility") };
		civ.offensiveCovers 			= new string[] { "offenseleftguard" };
		civData[civ.id] = civ;
		
		civ = new CivObj("Defense");
		civ.id  						= "defenseleftend";
		civ.name  						= "Left Defensive End";
		civ.nameGerman  				= "Left Defensive End";
		civ.nameSpanish  				= "ala defensivo izquierdo";
		civ.nameFrench  				= "ailier défensif gauche";
		civ.nameJapanese  				= "左ディフェンシブエンド";
		civ.nameRussian  				= "Дефенсив энд L";
		civ.nameChinese					= "防守邊鋒 L";
		civ.abbreviation  				= "LDE";
		civ.weightRange  				= new int[] { 240, 330 };
		civ.heightRange  				= new int[] { 72, 80 };
		civ.stats  						= new Stat[] { new Stat("blockshedding"), new Stat("strength"), new Stat("awareness"), new Stat("tackling"), new Stat("speed"), new Stat("agility") };
		civ.offensiveCovers 			= new string[] { "offenselefttackle" };
		// civData holds the full set only after this last store; an exception earlier in the
		// method would leave it partly filled.
		civData[civ.id] = civ;
	}
	
	/// <summary>
	/// Overwrites each entry's name with the field for Settings.Language, matched case-sensitively
	/// against six language names; any other value, English included, leaves names unchanged. The
	/// English text is overwritten and never written back here, so switching language later needs
	/// SetupCivData to rebuild civData before this runs again, while a second run with the same
	/// language changes nothing.
	/// </summary>
	public virtual void LocalizeCivData()
	{
		// Only fields of the CivObj values change, never the dictionary itself, so enumerating
		// Keys during the loop does not throw.
		foreach(string key in civData.Keys)
		{
			CivObj civ = civData[key];
			// Settings.Language is read again for each entry, and the else-if chain takes at most
			// one branch per entry.
			if(Settings.Language == "German")
			{
				// An empty localized name keeps the current name; the test is against string.Empty
				// only, so a null field would pass it. Every entry built in SetupCivData sets all
				// six fields, so for those the copy always happens.
				if(civ.nameGerman != string.Empty)
				{
					civ.name = civ.nameGerman;
				}
			}
			else if(Settings.Language == "Spanish")
			{
				if(civ.nameSpanish != string.Empty)
				{
					civ.name = civ.nameSpanish;
				}
			}
			else if(Settings.Language == "French")
			{
				if(civ.nameFrench != string.Empty)
				{
					civ.name = civ.nameFrench;
				}
			}
			else if(Settings.Language == "Japanese")
			{
				if(civ.nameJapanese != string.Empty)
				{
					civ.name = civ.nameJapanese;
				}
			}
			else if(Settings.Language == "Russian")
			{
				if(civ.nameRussian != string.Empty)
				{
					civ.name = civ.nameRussian;
				}
			}
			else if(Settings.Language == "Chinese")
			{
				if(civ.nameChinese != string.Empty)
				{
					civ.name = civ.nameChinese;
				}
			}
		}
	}
	
	/// <summary>
	/// Registers each tuning value under a string key with Menus.TuneAdd. Keys are plain strings,
	/// so code reading a value must spell its key exactly as here, including BallCostGrowthScalar,
	/// the one key without the Tune prefix.
	/// </summary>
	public virtual void InitializeTune()
	{
		// Every numeric value is passed as float, the whole numbers too.
		Menus.TuneAdd("TuneConquestWeek", 0);
		
		// IAP amounts
		Menus.TuneAdd("TuneIAPAmount0", 200);
		// The five IAP amounts are keyed 0 to 4 and rise from 200 to 20000.
		Menus.TuneAdd("TuneIAPAmount1", 600);
		Menus.TuneAdd("TuneIAPAmount2", 2500);
		Menus.TuneAdd("TuneIAPAmount3", 8000);
		Menus.TuneAdd("TuneIAPAmount4", 20000);

		// Practice Curve
		Menus.TuneAdd("TunePracticeCurveStart", 1.5f);
		Menus.TuneAdd("TunePracticeCurveMiddle", 1.75f);
		Menus.TuneAdd("TunePracticeCurveEnd", 2f);
		// TuneEffectGrowth at 1.08 is set below TuneCostGrowth at 1.12.
		Menus.TuneAdd("TuneEffectGrowth", 1.08f);

		// Costs Cash Equations
		Menus.TuneAdd("TuneCashScalar", 0.05f);
		Menus.TuneAdd("TuneCostGrowth", 1.12f);
		
		// Stat Upgrade Scalar
		Menus.TuneAdd("TuneStatUpgradeScalar", 2f);

		// Practice Scalar
		Menus.TuneAdd("TunePracticeScalar", 11f);

		// Weekly Prize
		Menus.TuneAdd("TuneWeeklyPrize1", 500);
		// The weekly prizes fall from 500 for key 1 to 10 for key 4.
		Menus.TuneAdd("TuneWeeklyPrize2", 100);
		Menus.TuneAdd("TuneWeeklyPrize3", 50);
		Menus.TuneAdd("TuneWeeklyPrize4", 10);

		// Stadium Upgrade Costs
		Menus.TuneAdd("TuneStadiumCostScalar", 10000);
		Menus.TuneAdd("TuneStadiumCostGrowth", 10f);

		// Store Equations
		Menus.TuneAdd("TuneStoreCashDiamondsRequired", 100);
		Menus.TuneAdd("TuneStoreCashPayoutScalar", 500);
		Menus.TuneAdd("TuneStoreActionPayout", 20);
		Menus.TuneAdd("TuneStoreDoublerDiamondsRequired", 2500);
		// A separate key, TuneStoreRefreshDiamondsRequiredFixed, is registered at the end with the
		// same 10; the two are distinct entries, so changing one leaves the other as it is.
		Menus.TuneAdd("TuneStoreRefreshDiamondsRequired", 10);
		Menus.TuneAdd("TuneStoreSaleInterval", 7200);

		// Achievements
		Menus.TuneAdd("TuneAchievement0", 1.5f);
		Menus.TuneAdd("TuneAchievement1", 1.5f);
		Menus.TuneAdd("TuneAchievement2", 1.5f);
		Menus.TuneAdd("TuneAchievement3", 1.5f);
		Menus.TuneAdd("TuneAchievement4", 1.5f);
		Menus.TuneAdd("TuneAchievement5", 1.5f);
		// Achievement 6 is the only one tuned to 3; the other eight use 1.5.
		Menus.TuneAdd("TuneAchievement6", 3f);
		Menus.TuneAdd("TuneAchievement7", 1.5f);
		Menus.TuneAdd("TuneAchievement8", 1.5f);
		
		// Tune Superstars
		Menus.TuneAdd("TuneSuperstarCost", 200);
		Menus.TuneAdd("TuneSuperstarBonus", 10);
		
		// Misc Tuning
		Menus.TuneAdd("TuneAsyncRaidNotification", 1f);
		Menus.TuneAdd("TuneResumeCashScalar", 1f);
		
		// Video Tuning
		Menus.TuneAdd("TuneVideoDiamonds", 5);
		Menus.TuneAdd("TuneVideoCashScalar", 0.2f);
		
		// Cost Scales
		Menus.TuneAdd("BallCostGrowthScalar", 5);
		Menus.TuneAdd("TuneSignBaseCostGrowth", 5f);
		
		// Game Tree Settings
		Menus.TuneAdd("TuneDefenseScalar", 0.85f);
		// The only value passed as a string rather than a number: twelve comma-separated numbers,
		// so it reaches TuneAdd through a string parameter, not as a float.
		Menus.TuneAdd("TuneOpponentCurve", "0,5.0,10,5.4,17,6.7,25,6.9,100,8.0,200,8.0");
		
		// Store refresh cost
		Menus.TuneAdd("TuneStoreRefreshDiamondsRequiredFixed", 10);
	}
	
	/// <summary>
	/// Called with the name of the input field that changed; names are matched exactly and
	/// case-sensitively, and an unmatched name does nothing. The new text is not passed on, so each
	/// crew check receives only the call.
	/// </summary>
	public virtual void InputFieldChanged(string Name)
	{
		// Crew
		if(Name == "CrewCreateName") 							CrewCheckName();
		else if(Name == "CrewCreateTag") 						CrewCheckTag();
		else if(Name == "CrewJoinSearchInput") 					CrewCheckSearchCode();
	}

}
