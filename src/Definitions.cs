/// <summary>
/// String constants, among them the character file name that ES2 calls join with "&amp;tag=" names,
/// plus prompt text and text keys.
/// </summary>
public static class Definitions
{
	public const string AAEnKey = "s7Kq2vXe9TbL";
	public const string m_CharacterSavePath = "character.txt";
	public const string kConfirmLoadText = "Load your cloud save? Your progress on this device will be replaced.";
	public const string kLoad = "kLoad";
	public const string kCancel = "kCancel";
	public const string kShareTextText = "kShareText";
}
