/*
 * Enumerations naming the game's buttons, dialog screens and video zone kinds.
 */
using UnityEngine;

public enum ButtonName
{
	Pause = 0, 	Play = 1, 	Replay = 2, 	Back = 3, 
	MoneyPlus = 4,	Share = 5,	AxeShop = 6,	ClothShop = 7, 
	Menu = 8, MoreGame = 9, TapToStart = 10, Buy = 11, BuyCloth = 12, 
	EnterName = 13, BtnTweeter = 14, BtnFacebook = 15, BtnVideo = 16, BtnRate = 17, Credits = 18, Tutorial = 19
}

public enum DialogType
{
	/// <summary>
	/// Only MainGame is numbered; the rest count up from it, so Pause is 1 and Credits is 10.
	/// </summary>
	MainGame = 0, Pause, GameOver, Menu, None, StartPage, Shop, LeaderBoard, LevelUp, NeedMoney, Credits
}

public enum ADCVideoZoneType
{
	None = 0, Interstitial = 1, V4VC = 2
}
