/// <summary>
/// Sound ducking choices (which sounds get ducked) and additive or subtractive pocket types.
/// </summary>
public enum SoundDuckingSetting
{
	DoNotDuck,
	OnlyDuckSFX,
	OnlyDuckMusic,
	DuckAll
}

public enum SoundPocketType
{
	Additive,
	Subtractive
}
