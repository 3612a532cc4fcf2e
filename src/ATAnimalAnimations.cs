/// <summary>
/// Animator state names of an animal.
/// </summary>
public enum ATAnimalAnimations
{
    Walk,
    Jump,
    Angry
}
