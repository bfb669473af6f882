/*
 * Store-specific BasePopup type with nothing added; store panels use its inherited showPopup,
 * getActivePopup and closePopup.
 */
using UnityEngine;


public class StorePopup : BasePopup
{
}
