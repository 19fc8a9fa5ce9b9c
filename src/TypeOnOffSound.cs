/// <summary>
/// Sound kind passed to SoundController.PlaySound, which does not read it.
/// </summary>
public enum TypeOnOffSound
{
	SoundSingle
}
