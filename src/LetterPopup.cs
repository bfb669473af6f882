/*
 * Declares LetterPopup as a BasePopup subclass with no members of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class LetterPopup : BasePopup {
}
