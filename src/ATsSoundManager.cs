/*
 * Keeps one persistent instance that turns game events into fixed sound-effect names and passes
 * each name to SoundManager.PlaySFX. Awake registers the first object as the static Instance and
 * destroys any later duplicate. DontDestroyOnLoad keeps that object across scene loads, so callers
 * reach it through Instance once the first Awake has run. The play methods only choose a clip name
 * and keep no state of their own.
 */
using UnityEngine;

public class ATsSoundManager : MonoBehaviour
{
    public static ATsSoundManager Instance { get; private set; }
    void Awake()
    {
        // A later copy destroys its own GameObject and returns before touching Instance, so the
        // first registered object stays.
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Picks the clip name from the animal and the action: "Jump" with Cat plays "CatTap", and
    /// "Angry" with Cat plays "CatAngry". Matching is case-sensitive, so any other action or
    /// unlisted animal plays nothing, and a null action throws.
    /// </summary>
    public void Animal(ATAnimalType animal, string action)
    {
        if (action.Equals("Jump"))
        {
            switch (animal)
            {
                case ATAnimalType.Mouse:
                    SoundManager.PlaySFX("MouseTap");
                    break;
                case ATAnimalType.Cat:
                    SoundManager.PlaySFX("CatTap");
                    break;
                case ATAnimalType.Dog:
                    SoundManager.PlaySFX("DogTap");
                    break;
                case ATAnimalType.Wolf:
                    SoundManager.PlaySFX("WolfTap");
                    break;
                case ATAnimalType.Lion:
                    SoundManager.PlaySFX("LionTap");
                    break;
                case ATAnimalType.Monkey:
                    SoundManager.PlaySFX("MonkeyTap");
                    break;
            }
        }
        else if (action.Equals("Angry"))
        {
            switch (animal)
            {
                case ATAnimalType.Mouse:
                    SoundManager.PlaySFX("MouseAngry");
                    break;
                case ATAnimalType.Cat:
                    SoundManager.PlaySFX("CatAngry");
                    break;
                case ATAnimalType.Dog:
                    SoundManager.PlaySFX("DogAngry");
                    break;
                case ATAnimalType.Wolf:
                    SoundManager.PlaySFX("WolfAngry");
                    break;
                case ATAnimalType.Lion:
                    SoundManager.PlaySFX("LionAngry");
                    break;
                case ATAnimalType.Monkey:
                    SoundManager.PlaySFX("MonkeyAngry");
                    break;
            }
        }
    }

    public void Dock()
    {
        SoundManager.PlaySFX("dock");
    }

    /// <summary>
    /// Defaults to the start clip; passing false plays the stop clip instead.
    /// </summary>
    public void Transport(bool start = true)
    {
        if (start)
        {
            SoundManager.PlaySFX("powerup");
        }
        else
        {
            SoundManager.PlaySFX("powerdown");
        }
    }

    public void Move()
    {
        SoundManager.PlaySFX("vroom");
    }

    public void Click()
    {
        SoundManager.PlaySFX("click");
    }

    public void Beep()
    {
        SoundManager.PlaySFX("beep");
    }

    public void Cheer()
    {
        SoundManager.PlaySFX("yay");
    }

    public void Unlock()
    {
        SoundManager.PlaySFX("unlock");
    }
}
