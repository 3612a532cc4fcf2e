/*
 * Describes one conflict: a subject and either one threatening animal or a list of them. The
 * threat getter falls back to the first list entry when no single animal was given. animate turns
 * each pair toward each other and plays the Angry sound and animation on both animals.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ATThreat
{
    /// <summary>
    /// Set only by the list constructor; it is null for a single-animal threat.
    /// </summary>
    public List<ATAnimal> threats;
    /// <summary>
    /// Set by the single-animal constructor through the threat property.
    /// </summary>
    public ATAnimal _threat;
    public ATAnimal subject;

    public ATThreat(ATAnimal threat, ATAnimal subject) {
        this.threat = threat;
        this.subject = subject;
    }

    public ATThreat(List<ATAnimal> threats, ATAnimal subject) {
        this.threats = threats;
        this.subject = subject;
    }

    /// <summary>
    /// With no single animal set, returns the first list entry; First throws
    /// InvalidOperationException on an empty list.
    /// </summary>
    public ATAnimal threat {
        get {
            if(_threat == null) {
                return threats.First();
            }
            return _threat;
        }
        set { _threat = value; }
    }

    public override string ToString() {
        return threat.threatPriority + ":" + threat.animalType + " will attack " + subject.animalType;
    }

    public static void faceThreat(ATAnimal threat, ATAnimal subject) {
        // A threat to the right of the subject turns 180 and the subject stays at 0, so the two
        // face each other; the reverse positions swap the angles.
        threat.gameObject.transform.localEulerAngles = new Vector3(0f, threat.Position.x > subject.Position.x ? 180f : 0f, 0f);
        subject.gameObject.transform.localEulerAngles = new Vector3(0f, threat.Position.x > subject.Position.x ? 0f : 180f, 0f);
    }

    public void animate() {
        if(threats != null) {
            // In the list form the subject's sound and animation repeat once per member, and the
            // last member decides the subject's final facing.
            foreach(var threat in threats) {
                faceThreat(threat, subject);
                ATsSoundManager.Instance.Animal(threat.animalType, ATAnimalAnimations.Angry.ToString());
                threat.anim.Play(ATAnimalAnimations.Angry.ToString());
                ATsSoundManager.Instance.Animal(subject.animalType, ATAnimalAnimations.Angry.ToString());
                subject.anim.Play(ATAnimalAnimations.Angry.ToString());
            }
        } else if(threat != null) {
            faceThreat(threat, subject);
            ATsSoundManager.Instance.Animal(threat.animalType, ATAnimalAnimations.Angry.ToString());
            threat.anim.Play(ATAnimalAnimations.Angry.ToString());
            ATsSoundManager.Instance.Animal(subject.animalType, ATAnimalAnimations.Angry.ToString());
            subject.anim.Play(ATAnimalAnimations.Angry.ToString());
        }
    }
}
