/// <summary>
/// The game's enums. Several tables index by their values, so the orders below are the tables'
/// orders.
/// </summary>
public enum WindowName
{
	NULL,
	PlayWin,
	MainWin,
	Head,
	SelectLevelWin,
	LevelInfoWin,
	SelectCharacterWin,
	CarData,
	CarUpdate,
	Setting,
	SaleWin,
	GetSaleObj,
	PopupWin,
	TurnTableWin,
	ExitWin,
	BuyEnergy,
	BuyDouble,
	TrainingWin,
	GameUI,
	Pause,
	RecordWin,
	GetObjectWin,
	RewardWin,
	DialogWin
}

/// <summary>Spaced by 100: QualityManager steps one grade down by subtracting 100.</summary>
public enum Quality
{
	Low = 100,
	Medium = 200,
	High = 300
}

/// <summary>In the order of GameData's car resources, car01 to car06.</summary>
public enum CarName
{
	BeachCar,
	BuggyCar,
	RallyCar,
	MuscleCar,
	SportsCar,
	RocketCar
}

/// <summary>In the order of GameData's character resources.</summary>
public enum CharacterName
{
	Lighting,
	Suger,
	Lunel,
	Stark,
	Calhoun,
	Shylock,
	Count
}

/// <summary>In the order of GameData's prop icon table, NULL first.</summary>
public enum PropType
{
	NULL,
	SpeedUpItem,
	InvincibleSpeedUp,
	UFO,
	Lightning,
	SeekerMissile,
	Shield,
	SimpleMissile,
	Charm,
	Invisible,
	Mine,
	ink,
	Balloon,
	banana,
	RoadBlock,
	Robber
}

public enum CarUpadeteType
{
	Acceleration,
	MaxSpeed,
	Handling,
	N2o,
	Weight
}

public enum GameType
{
	Racing,
	RacingSpeed,
	Knockout,
	Coin,
	Boss,
	Timing
}

/// <summary>In the order of TerrainManager.terrainShowPath.</summary>
public enum TerrainType
{
	LightSand,
	GreySand,
	Grass,
	Rock,
	Asphalt
}

public enum PointType
{
	Normal,
	Sand,
	Cliff
}

/// <summary>In the order of SettingWin's textures.</summary>
public enum ControlType
{
	Touch,
	Acceleration
}

public enum TutorialType
{
	Move,
	CarUpdate,
	StartProp,
	Coin,
	Knockout,
	Boss
}

public enum TutorialShowType
{
	ShowLine,
	ShowNormalLine,
	ShowSteeringType,
	ShowCarMove,
	ShowSteer,
	ShowBrake,
	ShowStartProp,
	ShowBossLine,
	ShowCar,
	ShowCarUpdateInfo,
	ShowAddDrop,
	ShowLevelUp,
	JumpLv2,
	GameStart
}

/// <summary>Consecutive, Finished last: FinishedCurrentTutorial steps by one.</summary>
public enum PlayerTutorialState
{
	NewComer,
	Level1,
	Finished
}

/// <summary>In the order of each boss's three lines in TutorialData.lines4.</summary>
public enum BossLineType
{
	Start,
	Win,
	Lose
}

public enum SceneMusicType
{
	UI,
	Light,
	Black
}

/// <summary>In the order of PopupWin's texts.</summary>
public enum PopWinContent
{
	LackCoin,
	LackGem,
	LackEnegy,
	LackGift,
	LackCarItem,
	CoinLvCD,
	Rate
}

public enum CarMessageType
{
	Ready,
	Go
}

public enum Transition
{
	NullTransition,
	StartRacing
}

public enum StateID
{
	NullStateID,
	Ready,
	Racing
}

public enum CharacterState
{
	Stand,
	MJ,
	Hello
}
