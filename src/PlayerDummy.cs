/*
 * Data-only component pairing an Animator with a CharacterType, with no behaviour of its own.
 */
using UnityEngine;

public class PlayerDummy : MonoBehaviour {

    public Animator animator;
    public CharacterType characterType;

}
