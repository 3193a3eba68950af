/// <summary>
/// Design screen shape for SetupScale; NAN means unset, which logs an error.
/// </summary>
public enum AspectRatioExtended
{
	NAN,
	iPhone,
	iPad
}
