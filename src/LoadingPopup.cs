/*
 * Declares a BasePopup subclass with no members, so every behaviour it has comes from BasePopup.
 */
using UnityEngine;

public class LoadingPopup : BasePopup {

}
