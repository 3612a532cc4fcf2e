/// <summary>
/// LeanTween event ids. TutorialSystem numbers its hints by event: 3 shows and 4 hides the
/// transport hint.
/// </summary>
public enum GameEvents
{
    ConfigureThirdHelpMessage = 3,
    ConfigureFourthHelpMessage = 4
}
