/*
 * Empty subclass of BasePopup; several popups here derive from it instead of from BasePopup
 * directly.
 */
using UnityEngine;

public class Make7_BasePopup : BasePopup {
}
