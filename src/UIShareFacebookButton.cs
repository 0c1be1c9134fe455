/*
 * Hides its own GameObject whenever it is enabled, right after the base enable runs DoReset, so
 * the button stays inactive.
 */
using UnityEngine;
[AddComponentMenu("ELBERO/UI/UIShareFacebookButton")]
public class UIShareFacebookButton : UIBase {

	public string message;
	public bool   localize;
	public string link;
	public string linkName;
	public string imageLink;
	public string imageCaption;
	public UIShareFacebookButton () : base () {}

	protected override void OnEnable()
	{
		base.OnEnable();
		NGUITools.SetActive(this.gameObject, false);
	}
}
