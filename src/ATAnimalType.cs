/// <summary>
/// The kinds of animal named in each animal's threat and neutralizer lists.
/// </summary>
public enum ATAnimalType
{
    Mouse,
    Cat,
    Dog,
    Wolf,
    Lion,
    Monkey
}
