/*
 * Shared enumerations for store, game mode, tuning categories, menu locations, ad providers and
 * image-effect and shader settings. Enums without explicit numbers count up from zero in
 * declaration order.
 */
using UnityEngine;

public enum Market {
	GooglePlay, Amazon, AppStore
}

public enum Gamestate {
	FreeRide, Mission
}

/// <summary>
/// Nine members, the same count as the digits in the default parts string that
/// TuningController.LoadConfig falls back to.
/// </summary>
public enum CarPartCategories {
	BumperFront, BumperRear, Porog, Spoyler, HeadLights, RearLights, LowRide, Tinting, Wheels
}

public enum Direction {
	Up, Left, Right, Down
}

public enum Location {
	MainMenu, Garage, Loading, Pause, MissionEnd, InGame
}

public enum Ads {
	AdColony, UnityAds, Chartboost
}

public enum LightShaftsShadowmapMode {
	Dynamic = 0,
	Static = 1,
}

namespace UnitySampleAssets {
	public enum EdgeDetectMode {
		TriangleDepthNormals = 0,
		RobertsCrossDepthNormals = 1,
		SobelDepth = 2,
		SobelDepthThin = 3,
	}
}

namespace UnitySampleAssets.ImageEffects {
	public enum BloomScreenBlendMode {
		Screen = 0, Add = 1,
	}
	
	public enum HDRBloomMode {
		Auto = 0, On = 1, Off = 2,
	}
	
	/// <summary>
	/// FlagsAttribute marks these values as bits that can be OR-ed together and tested with bitwise
	/// AND.
	/// </summary>
	[System.FlagsAttribute]
	public enum BokehDestination {
		Background = 1,
		Foreground = 2,
		BackgroundAndForeground = 3, // Background | Foreground
	}
	
	/// <summary>
	/// Numbering starts at 2, so a default-initialized field of this type holds 0, which matches no
	/// named member; the same is true of the other enums here that start at 1.
	/// </summary>
	public enum DofResolution {
		High = 2,
		Medium = 3,
		Low = 4,
	}
	
	public enum DofBlurriness {
		Low = 1,
		High = 2,
		VeryHigh = 4,
	}
	
	public enum ShaftsScreenBlendMode {
		Screen = 0,
		Add = 1,
	}
	
	public enum SunShaftsResolution {
		Low = 0,
		Normal = 1,
		High = 2,
	}
	
	public enum Dof34QualitySetting {			
		OnlyBackground = 1,
		BackgroundAndForeground = 2,
	}
	
	public enum TweakMode34 {
		Basic = 0,
		Complex = 1,
	}
	
	public enum LensflareStyle34 {
		Ghosting = 0,
		Anamorphic = 1,
		Combined = 2,
	}
	
	public enum ColorCorrectionMode {
		Simple = 0,
		Advanced = 1,
	}
	
	public enum AAMode {
		FXAA2 = 0,
		FXAA3Console = 1,
		FXAA1PresetA = 2,
		FXAA1PresetB = 3,
		NFAA = 4,
		SSAA = 5,
		DLAA = 6,
	}
}

namespace ChartboostSDK {
	public enum CBLevelType
	{	
   		HIGHEST_LEVEL_REACHED = 1,
  		CURRENT_AREA = 2,	
		CHARACTER_LEVEL = 3,		
		OTHER_SEQUENTIAL = 4,
		OTHER_NONSEQUENTIAL = 5,
	}
	
	public enum CBClickError
	{
		UriInvalid,
		UriUnrecognized,
		AgeGateFailure,
		Internal,			
	}
	
	public enum CBStatusBarBehavior
	{
		Ignore = 0, 
		RespectButtons = 1, 
		Respect = 2, 
	}
}

namespace DCM {
	/// <summary>
	/// Member names mirror shader property names, so ToString gives text such as _MainTex directly;
	/// Other has no such counterpart.
	/// </summary>
	[System.Serializable]
	public enum CommonShaderProperties {
		_MainTex,
		_BumpMap,
		_Cube,
		_DecalTex,
		_Detail,
		_ParallaxMap,
		Other
	}
}
