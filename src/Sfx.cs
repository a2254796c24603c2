/// <summary>
/// Sound effect names; SoundController loads a Resources clip named after each value.
/// </summary>
public enum Sfx
{
	gem
}
