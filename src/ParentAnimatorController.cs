/*
 * Holds animator, hash and input fields and defines no behaviour.
 */
using UnityEngine;

public class ParentAnimatorController : MonoBehaviour
{
	Animator animator;
	int leftHash;
	int rightHash;
	InputHandler input;
}
