/*
 * Declares the program's shared enums and callback delegate types: game and car states, UI button
 * and layout options, in-app purchase and notification codes, ad and purchase callbacks, and tween
 * direction settings. It holds type declarations only, with no logic or state.
 */
using UnityEngine;

public enum MD5InitializerConstant: uint
{
	A = 0x67452301,
	B = 0xefcdab89,
	C = 0x98badcfe,
	D = 0x10325476
}

/// <summary>
/// Each value is a distinct power of two, so several buttons can be OR-ed into one value and tested
/// by mask. For example, No | Yes gives 6.
/// </summary>
public enum SHButton {Close = 1, No = 2, Yes = 4}
public enum SHDigitalType {currency, time}

public enum ValueKey: int {kCoins, kGolds}
public enum CarType : int {AI, OPERATE}

public enum TrackType{ INSIDE,OUTSIDE}
public enum ClockWise{CW,CCW}
public enum StrechType
{
	width,
	height,
	both
}
public delegate void SliderValueChanged(UISlider slider);
public delegate void SettingMusicChanged(bool isOn);

public enum ADLayout
{
	topLeft,
	topRight,
	bottomLeft,
	bottomRight
}

public delegate void TapjoyRewardReceived(int rewards);

public enum GameState{
	Prepare,
	CountDown,
	Playing,
	Crash,
	GameOver
}
public delegate void MoneyChanged();

public delegate void StretchFixedSizeChanged(UIWidget widget,Vector2 delta);
public delegate void SHLoadingBoxCancelled();
public delegate void SHMessageBoxDelegate(SHButton button);
public delegate void uploadTokenDidFinish(SHInterface net, SHRcv result);

public enum SHTypeDevice {
	deviceIphone,
	deviceIpad,
	deviceAndroid
}
public enum SHStatus{
	statusFailed,
	statusSuccess
}
public enum SHTypeIapVerify{
	iapError,
	iapValidate,
	iapInvalidate
}

/// <summary>
/// Numbering starts at 4, so goodsLife casts to 4, goodsBall to 5 and goodsTime to 6.
/// </summary>
public enum SHTypeIapGoods{ goodsLife = 4,
	goodsBall = 5,
	goodsTime = 6 }
/// <summary>
/// Only the first member is given a value, so lifeIsFull and other follow as 2 and 3.
/// </summary>
public enum SHTypeNotification{  longTimeNoSee = 1,
	lifeIsFull,
	other}

public delegate void AnimaionDidFinished(SHAnimationDigital ani);

namespace AnimationOrTween
{
	/// <summary>
	/// Forward and Reverse are +1 and -1, so a direction can act as a sign factor and be flipped by
	/// negation. Toggle sits between them at 0.
	/// </summary>
	public enum Direction
	{
		Reverse  = -1,
		Toggle   =  0,
		Forward  =  1,
	}

	/// <summary>
	/// The non-zero values equal Direction.Reverse and Direction.Forward, so a condition can be
	/// compared with a direction cast to int.
	/// </summary>
	public enum DisableCondition
	{
		DisableAfterReverse = -1,	// Works in reverse
		DoNotDisable = 0,			// Works both ways
		DisableAfterForward = 1,	// Works when playing forward
	}

	public enum EnableCondition
	{
		DoNothing  = 0,				// Works both ways
		EnableThenPlay = 1,			// Works when playing forward
	}
}
// Callback types
public delegate void DataChanged(string datasourceID);

public delegate void didShowInterstitial(string arg);
public delegate void didDismissInterstitial(string arg);

public delegate void purchaseDidFinished(string error, string receipt, string order);
public delegate void restoreDidFinished(string error, DDIAPItem[] items);
