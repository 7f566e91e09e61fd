namespace FenveFen
{
	/// <summary>
	/// One value per scene in the build; SceneLoader loads a scene by the value's name.
	/// </summary>
	public enum Scenes
	{
		InitScene,
		OBTAVEL_Splash,
		Push,
		MainMenu,
		RateMeScene,
		NewAdsDemo,
		Cabinet,
		Corridor,
		Lift,
		WaitingRoom,
		OculistCabinet,
		CheckEyes,
		EyesDilator,
		DripEyes,
		EyesDilatorDelete,
		ChooiceContactLenses,
		CyberneticEye,
		Daltonism,
		BlurSymbol
	}
}
