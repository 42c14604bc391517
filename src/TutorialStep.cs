/// <summary>Analytics step numbers passed to FlurryManager.TutorialPass.</summary>
public class TutorialStep
{
	public const int TutorialPassAd = 1002;
}
