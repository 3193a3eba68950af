/// <summary>
/// How SetupScale adapts a GUI's scale; ScaleToFill widens it on narrower screens.
/// </summary>
public enum ScaleModeExtended
{
	NAN,
	ScaleToFit,
	ScaleToFill
}
